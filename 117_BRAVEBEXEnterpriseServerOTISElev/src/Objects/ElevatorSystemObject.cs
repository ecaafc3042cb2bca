/*
 * Keeps the driver's in-memory set of elevator systems in step with a live cache of OTISES records
 * that are not templates. Initialize loads that cache with three static callbacks attached and
 * then seeds the driver's dictionary from what was loaded. Each later create, change or delete of
 * a record reaches one of these callbacks, which adds or removes ElevatorSystem entries, starts or
 * drops unicast connections, and reacts to primary or backup link status changes with schedule
 * processing, journal entries and kiosk updates. Static lookups return the first cached match or
 * null, and SetOnlineStatus writes one status field back to the stored record.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.ElevatorObjects;
    using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

    /// <summary>
    /// Holds no instance state: the callbacks and lookups are static, and the instance methods only
    /// start and stop the cache and seed the driver's dictionary.
    /// </summary>
    public class ElevatorSystemObject
    {
        #region Private Members
        /// <summary>
        /// The three delegates are built once per process, so every Initialize call hands the cache
        /// the same handler instances.
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = ElevatorSystemCreated;
        private static readonly EventHandler CustomChangedCallback = ElevatorSystemChanged;
        private static readonly EventHandler CustomDeletedCallback = ElevatorSystemDeleted;
        #endregion
        /// <summary>
        /// LoadCache must run before InitializeEs, because InitializeEs reads the records that this
        /// load puts in the cache.
        /// </summary>
        public void Initialize()
        {
            try
            {
                CacheFilter cacheFilterES = new CacheFilter();
                cacheFilterES.TypeFullName = typeof(OTISES).FullName;
                // The single placeholder is bound to the false in Arguments, so template records
                // are never loaded into this cache.
                cacheFilterES.WhereClause = "Template=?";
                cacheFilterES.Arguments = new object[] { false };
                // One page whose size is Int32.MaxValue brings in every matching record at once,
                // with no paging.
                cacheFilterES.PageNumber = 1;
                cacheFilterES.PageSize = Int32.MaxValue;
                // KeepLive keeps the cache subscribed after loading, which is what makes the three
                // callbacks below fire on later edits.
                cacheFilterES.KeepLive = true;
                cacheFilterES.customCreatedCallback = CustomCreatedCallback;
                cacheFilterES.customChangedCallback = CustomChangedCallback;
                cacheFilterES.customDeletedCallback = CustomDeletedCallback;
                BaseServerComponent.LoadCache(cacheFilterES);
                InitializeEs();
            }
            catch (Exception exception)
            {
                // Errors are traced only and never rethrown. If LoadCache throws, InitializeEs is
                // skipped and the dictionary stays unseeded.
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.Initialize()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// Every enabled cached system is added here, as ElevatorSystemCreated and the Enabled
        /// handling add only enabled systems; the cache holds no templates. A null result from the
        /// cache adds nothing.
        /// </summary>
        public void InitializeEs()
        {
            CoreDSO[] elevatorSystems = FindAllElevatorSystemsInCache();
            if (elevatorSystems != null)
            {
                foreach (CoreDSO knownDevice in elevatorSystems)
                {
                    OTISES elevatorSystem = knownDevice.ToDataServiceObject() as OTISES;
                    if (elevatorSystem.Enabled)
                    {
                        // This seeding path only adds entries. Unlike ElevatorSystemCreated, it
                        // does not call InitializeUnicastcommunication itself.
                        ElevatorDriver.ElevatorInterface.AddToEsDictionary(new ElevatorSystem(elevatorSystem));
                    }
                }
            }
        }

        /// <summary>
        /// Same query as FindAllElevatorObjectInCache but with no try block, so a cache error
        /// reaches the caller. From Initialize, that means its catch.
        /// </summary>
        public CoreDSO[] FindAllElevatorSystemsInCache()
        {
            return BaseServerComponent.GetObjectFromCacheByType(typeof(OTISES));
        }

        /// <summary>
        /// Unloads the OTISES cache, which stops the live callbacks. Entries already in the
        /// driver's dictionary are left in place here.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(OTISES));
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.UnInitialize()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// Runs when a record is added to the live cache. The Template check is repeated here
        /// because the handler is given any object as sender.
        /// </summary>
        private static void ElevatorSystemCreated(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    OTISES elevatorSystem = ((CoreDSO)sender).ToDataServiceObject() as OTISES;
                    if ((elevatorSystem != null) && (!elevatorSystem.Template))
                    {
                        if (elevatorSystem.Enabled)
                        {
                            ElevatorDriver.ElevatorInterface.AddToEsDictionary(new ElevatorSystem(elevatorSystem));
                        }

                        ElevatorDriver.ElevatorInterface.CommunicationManager.InitializeUnicastcommunication(elevatorSystem.ObjectID);
                    }
                }
            }
            catch (DataServiceException exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindElevatorSystemObject()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// Walks every changed property of one record. Enabled, status and address changes are
        /// handled in the same pass, and any reconnection is put off until after the loop.
        /// </summary>
        private static void ElevatorSystemChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                if ((sender == null) || (eventArgs == null))
                {
                    return;
                }

                OTISES es = ((CoreDSO)sender).ToDataServiceObject() as OTISES;
                if (es == null)
                {
                    return;
                }

                // The properties are walked only when the event arguments are
                // ObjectChangedEventArgs. With other arguments, or for a template, the loop is
                // skipped, updateConnection stays false and nothing happens.
                ObjectChangedEventArgs ochanged = eventArgs as ObjectChangedEventArgs;
                // Gathered across the whole loop, so a change to both addresses in one event
                // deletes both old connections but re-initializes communication only once.
                bool updateConnection = false;
                if ((!es.Template) && (ochanged != null))
                {
                    foreach (PropertyChangedEventArgs property in ochanged.ChangedProperties)
                    {
                        // Enabling adds a fresh ElevatorSystem built from the current record, with
                        // its unicast heartbeat clients.
                        // Disabling first writes Offline to both status fields and only then drops
                        // the dictionary entry, so the stored status does not stay Online for a
                        // system the driver no longer tracks.
                        if (property.Property == "Enabled")
                        {
                            // Enabled or disabled.
                            if ((property.NewValue != null) && (bool)property.NewValue)
                            {
                                ElevatorDriver.ElevatorInterface.AddToEsDictionary(new ElevatorSystem(es));
                                ElevatorDriver.ElevatorInterface.CommunicationManager.InitializeUnicastcommunication(es.ObjectID);
                            }
                            else
                            {
                                SetOnlineStatus(es, CommunicationStateEnum.Offline, ElevatorServerType.Primary);
                                SetOnlineStatus(es, CommunicationStateEnum.Offline, ElevatorServerType.Backup);
                                ElevatorDriver.ElevatorInterface.RemoveFromEsDictionary(es.ObjectID);
                            }
                        }
                        else if (property.Property == "CommunicationStatus")
                        {
                            // Offline to Online and Unknown to Online on the primary link lead to
                            // the same steps. Active event schedules and manual actions are
                            // processed, scheduled actions are sent to this elevator, and it is
                            // journaled online. The backup link's state is not checked.
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Offline)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Online))
                            {
                                EventServerObject.ProcessActiveEventSchedules();
                                ManualActionServerObject.ProcessActiveManualAction();
                                OtisActionObject.DoAction4ScheduleOnElevator(es.ObjectID, es.GUID);
                                JournalEvents.JornalElevatorOnline(es);
                            }
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Unknown)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Online))
                            {
                                EventServerObject.ProcessActiveEventSchedules();
                                ManualActionServerObject.ProcessActiveManualAction();
                                OtisActionObject.DoAction4ScheduleOnElevator(es.ObjectID, es.GUID);
                                JournalEvents.JornalElevatorOnline(es);
                            }
                            // A primary drop from Online to Offline counts as the system going
                            // offline only if the backup link is Offline or Unknown too. For
                            // example, if the primary drops while the backup is Online, nothing is
                            // journaled and the kiosk is not updated.
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Online)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Offline))
                            {
                                if (es.BackupCommunicationStatus == CommunicationStateEnum.Offline
                                    || es.BackupCommunicationStatus == CommunicationStateEnum.Unknown)
                                {
                                    JournalEvents.JornalElevatorOffline(es);
                                    KioskObject.UpdateKioskStatus(es, CommunicationStateEnum.Offline);

                                    // A system that was never added, for example because it was
                                    // disabled, has no entry and no cached data to clear.
                                    ElevatorDriver.ElevatorInterface._dictElevatorSystem.TryGetValue(es.ObjectID, out ElevatorSystem esys);

                                    if (esys != null)
                                    {
                                        esys.ClearData();
                                    }
                                }
                            }
                            // Unknown to Offline gets the same journal and kiosk handling as
                            // Online to Offline, but it does not clear the ElevatorSystem's data.
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Unknown)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Offline))
                            {
                                if (es.BackupCommunicationStatus == CommunicationStateEnum.Offline
                                    || es.BackupCommunicationStatus == CommunicationStateEnum.Unknown)
                                {
                                    JournalEvents.JornalElevatorOffline(es);
                                    KioskObject.UpdateKioskStatus(es, CommunicationStateEnum.Offline);
                                }
                            }
                        }
                        else if (property.Property == "BackupCommunicationStatus")
                        {
                            // Mirrors the primary handling for the backup link. Coming online does
                            // not depend on the primary's state.
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Offline)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Online))
                            {
                                EventServerObject.ProcessActiveEventSchedules();
                                ManualActionServerObject.ProcessActiveManualAction();
                                OtisActionObject.DoAction4ScheduleOnElevator(es.ObjectID, es.GUID);
                                JournalEvents.JornalElevatorOnline(es);
                            }
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Unknown)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Online))
                            {
                                EventServerObject.ProcessActiveEventSchedules();
                                ManualActionServerObject.ProcessActiveManualAction();
                                OtisActionObject.DoAction4ScheduleOnElevator(es.ObjectID, es.GUID);
                                JournalEvents.JornalElevatorOnline(es);
                            }
                            // A backup drop is journaled only when the primary is also Offline or
                            // Unknown. Unlike a primary drop, it never clears the ElevatorSystem's
                            // data.
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Online)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Offline))
                            {
                                if (es.CommunicationStatus == CommunicationStateEnum.Offline
                                    || es.CommunicationStatus == CommunicationStateEnum.Unknown)
                                {
                                    JournalEvents.JornalElevatorOffline(es);
                                    KioskObject.UpdateKioskStatus(es, CommunicationStateEnum.Offline);
                                }
                            }
                            if ((property.NewValue != null) && (((CommunicationStateEnum)property.OldValue) == CommunicationStateEnum.Unknown)
                                && ((CommunicationStateEnum)property.NewValue == CommunicationStateEnum.Offline))
                            {
                                if (es.CommunicationStatus == CommunicationStateEnum.Offline
                                    || es.CommunicationStatus == CommunicationStateEnum.Unknown)
                                {
                                    JournalEvents.JornalElevatorOffline(es);
                                    KioskObject.UpdateKioskStatus(es, CommunicationStateEnum.Offline);
                                }
                            }
                        }
                        else if ((property.Property == "ServerIPAddress"))
                        {
                            // The connection to the old address is deleted before the new address
                            // is applied. A null OldValue means there was no old address, so
                            // nothing is deleted.
                            string old = property.OldValue != null ? property.OldValue.ToString() : null;
                            // Only marks a reconnect here. The new address is read from the record
                            // after the loop.
                            updateConnection = true;
                            if (old != null) ElevatorDriver.ElevatorInterface.CommunicationManager.DeleteUnicastConnection(old);
                        }
                        else if ((property.Property == "BackupIPAddress"))
                        {
                            // Handled the same way as ServerIPAddress: the old backup connection
                            // is deleted at once and the reconnect is put off.
                            string old = property.OldValue != null ? property.OldValue.ToString() : null;
                            updateConnection = true;
                            if (old != null) ElevatorDriver.ElevatorInterface.CommunicationManager.DeleteUnicastConnection(old);
                        }
                    }
                }

                // Runs once after all properties are handled, so the entry takes both current
                // addresses even if only one of them changed.
                if (updateConnection)
                {
                    ElevatorDriver.ElevatorInterface._dictElevatorSystem.TryGetValue(es.ObjectID, out ElevatorSystem esys);

                    if (esys != null)
                    {
                        // PrimaryServer and SecondaryServer are copied from the record as it is
                        // now, not from the event's NewValue.
                        esys.PrimaryServer = es.ServerIPAddress;
                        esys.SecondaryServer = es.BackupIPAddress;

                        // The existing instance is passed back to AddToEsDictionary after its
                        // addresses are updated.
                        ElevatorDriver.ElevatorInterface.AddToEsDictionary(esys);
                    }

                    // Called even when the dictionary has no entry for this system, for example
                    // when it is disabled.
                    ElevatorDriver.ElevatorInterface.CommunicationManager.InitializeUnicastcommunication(es.ObjectID);
                }
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindElevatorSystemObject()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// Drops the unicast connection while the dictionary entry is still present, then removes
        /// the entry. Template records are ignored.
        /// </summary>
        private static void ElevatorSystemDeleted(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    OTISES elevatorSystem = ((CoreDSO)sender).ToDataServiceObject() as OTISES;
                    if ((elevatorSystem != null) && (!elevatorSystem.Template))
                    {
                        ElevatorDriver.ElevatorInterface.CommunicationManager.DisconnectUnicastConnection(elevatorSystem.ObjectID);
                        ElevatorDriver.ElevatorInterface.RemoveFromEsDictionary(elevatorSystem.ObjectID);
                    }
                }
            }
            catch (DataServiceException exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindElevatorSystemByGuid()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// Each lookup builds a new Helper and returns the first match converted to OTISES. It
        /// returns null when nothing matches, when the match is not an OTISES, or when an exception
        /// is caught and traced.
        /// </summary>
        public static OTISES FindElevatorSystemByGuid(Guid elevatorGuid)
        {
            BRAVEBEX.Enterprise.Elevator.Common.Helper esHelper = new BRAVEBEX.Enterprise.Elevator.Common.Helper();
            try
            {
                CoreDSO[] elevators = esHelper.FindAnyObjectFromCache(typeof(OTISES), new string[] { "GUID" }, new object[] { elevatorGuid });
                if ((elevators != null) && elevators.Length > 0)
                {
                    return elevators[0].ToDataServiceObject() as OTISES;
                }
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindElevatorSystemByGuid()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }

            return null;
        }

        /// <summary>
        /// Looks up a record by ObjectID, the same key SetOnlineStatus uses to build its ObjectKey.
        /// </summary>
        public static OTISES FindElevatorSystemObject(int objectId)
        {
            BRAVEBEX.Enterprise.Elevator.Common.Helper esHelper = new BRAVEBEX.Enterprise.Elevator.Common.Helper();
            try
            {
                CoreDSO[] elevators = esHelper.FindAnyObjectFromCache(typeof(OTISES), new string[] { "ObjectID" }, new object[] { objectId });
                if ((elevators != null) && elevators.Length > 0)
                {
                    return elevators[0].ToDataServiceObject() as OTISES;
                }
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindElevatorSystemObject()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }

            return null;
        }

        /// <summary>
        /// Matches on the primary address field only. See FindElevatorSystemObjecByIpAddressBackup
        /// for the backup field.
        /// </summary>
        public static OTISES FindElevatorSystemObjecByIpAddressPrimary(string ipAddress)
        {
            BRAVEBEX.Enterprise.Elevator.Common.Helper esHelper = new BRAVEBEX.Enterprise.Elevator.Common.Helper();
            try
            {
                CoreDSO[] elevators = esHelper.FindAnyObjectFromCache(typeof(OTISES), new string[] { "ServerIPAddress" }, new object[] { ipAddress });
                if ((elevators != null) && elevators.Length > 0)
                {
                    return elevators[0].ToDataServiceObject() as OTISES;
                }
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindElevatorSystemObjecByIpAddressPrimary()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }

            return null;
        }

        public static OTISES FindElevatorSystemObjecByIpAddress(string ipAddress)
        {
            BRAVEBEX.Enterprise.Elevator.Common.Helper esHelper = new BRAVEBEX.Enterprise.Elevator.Common.Helper();
            try
            {
                // The same address is passed as the value for both ServerIPAddress and
                // BackupIPAddress. How the helper combines the two conditions decides which
                // records match.
                CoreDSO[] elevators = esHelper.FindAnyObjectFromCache(typeof(OTISES), new string[] { "ServerIPAddress", "BackupIPAddress" }, new object[] { ipAddress, ipAddress });
                if ((elevators != null) && elevators.Length > 0)
                {
                    return elevators[0].ToDataServiceObject() as OTISES;
                }
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindElevatorSystemObjecByIpAddress()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }

            return null;
        }

        /// <summary>
        /// Unlike the other lookups, this one has no try block, so a cache or helper exception
        /// reaches the caller instead of becoming null.
        /// </summary>
        public static OTISES FindElevatorSystemObjecByIpAddressBackup(string ipAddress)
        {
            BRAVEBEX.Enterprise.Elevator.Common.Helper esHelper = new BRAVEBEX.Enterprise.Elevator.Common.Helper();
            CoreDSO[] elevators = esHelper.FindAnyObjectFromCache(typeof(OTISES), new string[] { "BackupIPAddress" }, new object[] { ipAddress });
            if ((elevators != null) && elevators.Length > 0)
            {
                return elevators[0].ToDataServiceObject() as OTISES;
            }

            return null;
        }
        /// <summary>
        /// Same cache query as the instance method FindAllElevatorSystemsInCache, but it returns
        /// null instead of letting an exception out.
        /// </summary>
        public static CoreDSO[] FindAllElevatorObjectInCache()
        {
            try
            {
                return BaseServerComponent.GetObjectFromCacheByType(typeof(OTISES));
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.FindAllElevatorObjectInCache()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }

            return null;
        }
        /// <summary>
        /// Callers pass property names and values in matching order, as the lookups above do. Any
        /// exception is traced together with the queried type, and null is returned.
        /// </summary>
        public static CoreDSO[] FindAnyObjectFromCache(Type typeObject, string[] property, object[] propertyValues)
        {
            try
            {
                return BaseServerComponent.GetObjectFromCache(typeObject, property, propertyValues);
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindElevatorSystem()." +
                    "Exception Details: {0} in type:{1}", exception.Message, typeObject);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }

            return null;
        }

        /// <summary>
        /// Selects which of the two status fields SetOnlineStatus writes: CommunicationStatus for
        /// Primary, BackupCommunicationStatus for Backup.
        /// </summary>
        public enum ElevatorServerType
        {
            Primary,
            Backup
        }

        /// <summary>
        /// Writes a single status field to the stored record, keyed by the elevator's ObjectID,
        /// through ClientServerConnection. A null elevator writes nothing, and update errors are
        /// traced, not thrown.
        /// </summary>
        public static void SetOnlineStatus(OTISES elevator, CommunicationStateEnum status, ElevatorServerType estype)
        {
            try
            {
                switch (estype)
                {
                    case ElevatorServerType.Primary:
                        if (elevator != null)
                        {
                            ClientServerConnection.Instance.UpdateObject(
                              new ObjectKey(typeof(OTISES), new object[] { elevator.ObjectID }),
                              new string[] { "CommunicationStatus" },
                              new object[] { status });
                        }
                        break;
                    case ElevatorServerType.Backup:
                        if (elevator != null)
                        {
                            ClientServerConnection.Instance.UpdateObject(
                              new ObjectKey(typeof(OTISES), new object[] { elevator.ObjectID }),
                              new string[] { "BackupCommunicationStatus" },
                              new object[] { status });
                        }
                        break;
                    // Reached only for values outside the two declared members, and then nothing
                    // is written.
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception:  ElevatorSystemObject.SetOnlineStatus()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }
    }
}
