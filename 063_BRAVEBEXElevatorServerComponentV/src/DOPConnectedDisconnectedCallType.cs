/*
 * Keeps each elevator system's door-operating-panel (DOP) configuration in step with cached
 * connected/disconnected landing-matrix records. Initialize loads every record of that type into a
 * live cache and attaches the three static handler fields; UnInitialize releases it. Each handler
 * turns the cached record into a data object, finds its kiosk through DOPObjectID, then the
 * kiosk's elevator system through ElevatorGUID, and stops quietly when any step gives null. A
 * create sends the full configuration, a change sends one message per changed property, and a
 * delete falls back in turn to another landing matrix, a schedule, or clearing the masks. The Find
 * methods query either the local cache or the server.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Shared;

using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// Stateless apart from the three handler delegates at the bottom; static field initializers
    /// run before Initialize first reads them, so their position in the class does not matter.
    /// </summary>
    public class DOPConnectedDisconnectedCallType
    {
        /// <summary>
        /// This Method will initialize the Edoor ESDOPConnectedDisconnectedLandingMatrix related information
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // A single page of int.MaxValue rows loads every record at once. KeepLive keeps
                // the cache loaded, and the handlers passed here are how later create, change and
                // delete events reach this class.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(new BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter
                {
                    TypeFullName = typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = _customCreatedCallback,
                    customChangedCallback = _customChangedCallback,
                    customDeletedCallback = _customDeletedCallback
                });
            }
            catch(Exception ex)
            {
                // Failures are logged and not rethrown, so the caller carries on without the cache
                // and is not told that loading failed.
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DOPConnectedDisconnectedCallType.Initialize().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This Method will uninitialize the Edoor ESDOPConnectedDisconnectedLandingMatrix related information
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Unloads by the same type that Initialize registered, which removes the cache
                // this class set up.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.UnLoadCache(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix));
              
            }
            catch(Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DOPConnectedDisconnectedCallType.UnInitialize().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This is the event that is fired when a ESDOPConnectedDisconnectedLandingMatrix object is created
        /// in the cache.
        /// </summary>
        /// <param name="sender">Object that has been created</param>
        /// <param name="e">Event Arguments</param>
        private static void DopLandingMatrixCreated(object sender, EventArgs e)
        {
            // Creation has no per-property detail, so ProcessCallback sends the whole
            // configuration, with both the connected and the disconnected flags set.
            ProcessCallback(sender);
        }

        /// <summary>
        /// This is the event that is fired when a ESDOPConnectedDisconnectedLandingMatrix object is changed
        /// in the cache.
        /// </summary>
        /// <param name="sender">Object that has been changed</param>
        /// <param name="eventArgs">Event Arguments</param>
        private static void DopLandingMatrixChanged(object sender, EventArgs eventArgs)
        {
            // Every exception in this handler is caught and logged, so a bad record or a failed
            // send never leaves the handler.
            try
            {
                if (sender == null)
                {
                    return;
                }

                // The sender must be a CoreDSO; any other type throws an InvalidCastException
                // here, which the catch below logs.
                var dopLM = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                if(dopLM == null)
                {
                    return;
                }

                // The record's DOPObjectID serves as the kiosk ID for this lookup; a record whose
                // panel has no kiosk is ignored.
                var dopKiosk = KioskObject.FindKioskObjectByKioskID(dopLM.DOPObjectID);
                if (dopKiosk == null)
                {
                    return;
                }
                var ev = eventArgs as ObjectChangedEventArgs;

                // Binds the kiosk found above to kiosk for the rest of the handler.
                if (dopKiosk is not null and var kiosk)
                {
                    // ChangedProperties lists each property touched by this change, identified by
                    // its Property name.
                    var properties = ev.ChangedProperties;
                    // find elevator system
                    ElevatorSystem es = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                    if (es != null)
                    {
                        // One change can touch several properties, and each matching name sends
                        // its own message. For example, if ConnectedLandingMatrixID and CallType
                        // both change, the connected half is sent first and then the full
                        // configuration.
                        foreach (var property in properties)
                        {
                            // Matches are exact, case-sensitive string comparisons; properties
                            // with other names send nothing.
                            if (property.Property == "ConnectedLandingMatrixID")
                            {
                                // Asks the server, not the cache, whether this DOP still has any
                                // record with a nonzero connected matrix.
                                var kisokCallTypeObject = FindAllKisokCallTypeForConnectedDLM(kiosk.ObjectID);
                                if (kisokCallTypeObject != null && kisokCallTypeObject.Length > 0)
                                {
                                    // At least one connected record remains, so the connected
                                    // configuration is resent (connected true, disconnected
                                    // false).
                                    es.SendESConfiguration(kiosk.ObjectID, true, false, Enums.ElevatorChannelType.None, false);
                                }
                                else
                                {
                                    // No connected record remains, so the connected mask is
                                    // cleared. The call type of the record that triggered the
                                    // event is narrowed to a byte for the message.
                                    es.SendDOPClearMaskConfiguration(kiosk.ObjectID, true, false, Enums.ElevatorChannelType.None, (byte)dopLM.CallType);
                                }

                            }
                            else if (property.Property == "DisconnectedLandingMatrixID")
                            {
                                // Mirrors the connected branch, using records whose disconnected
                                // matrix is nonzero.
                                var kisokCallTypeObject = FindAllKisokCallTypeForDisConnectedDLM(kiosk.ObjectID);
                                if (kisokCallTypeObject != null && kisokCallTypeObject.Length > 0)
                                {
                                    // Resends only the disconnected configuration (connected
                                    // false, disconnected true).
                                    es.SendESConfiguration(kiosk.ObjectID, false, true, Enums.ElevatorChannelType.None, false);
                                }
                                else
                                {
                                    es.SendDOPClearMaskConfiguration(kiosk.ObjectID, false, true, Enums.ElevatorChannelType.None, (byte)dopLM.CallType);
                                }
                            }
                            else if (property.Property == "CallType")
                            {
                                // A call type change affects both halves, so both flags are set.
                                es.SendESConfiguration(kiosk.ObjectID, true, true, Enums.ElevatorChannelType.None, false);
                            }
                        }

                    }
                }
                

            }
            catch (Exception ex)
            {
                // Written to the debug output as well as the error log.
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DOPConnectedDisconnectedCallType.DopLandingMatrixChanged.Exception Details: {0}", ex.Message);
                Debug.WriteLine(DebugInfo.GetCurrentMethod(),msg);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This is the event that is fired when a ESDOPConnectedDisconnectedLandingMatrix object is deleted
        /// in the cache.
        /// </summary>
        /// <param name="sender">Object that has been deleted</param>
        /// <param name="e">Event Arguments</param>
        private static void DopLandingMatrixDeleted(object sender, EventArgs e)
        {
            // Follows the same null and lookup chain as the change handler before choosing what to
            // send.
            try
            {
                if (sender == null)
                {
                    return;
                }

                var dopLM = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                if (dopLM == null)
                {
                    return;
                }
                var dopKiosk = KioskObject.FindKioskObjectByKioskID(dopLM.DOPObjectID);
                if (dopKiosk == null)
                {
                    return;
                }


                if (dopKiosk is not null and var kiosk)
                {
                    // find elevator system
                    ElevatorSystem es = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                    if (es != null)
                    {
                        // Looked up in the local cache by kiosk ID. The checks below run in
                        // priority order: landing matrix, then schedule, then clear.
                        var lmObject = FindLandingMatrixDopObject(kiosk.ObjectID);
                        var schObject= SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kiosk.ObjectID);
                        if (lmObject != null)
                        {
                            // Another landing-matrix record still covers this DOP, so the full
                            // configuration is rebuilt from what remains.
                            es.SendESConfiguration(kiosk.ObjectID, true, true, Enums.ElevatorChannelType.None, false);
                        }
                        else if (schObject != null)
                        {
                            // With no landing matrix left, a schedule takes over. Whether the
                            // DOP's schedule is active, as Helper.CheckDOPSchActive reports it,
                            // goes with the schedule configuration.
                            var isDopActive = Helper.CheckDOPSchActive(kiosk.ObjectID);
                            es.SendSchDopConfiguration(kiosk.ObjectID, Enums.ElevatorChannelType.None, isDopActive);
                        }
                        else
                        {
                            // Neither a landing matrix nor a schedule remains, so both masks are
                            // cleared using the deleted record's call type narrowed to a byte.
                            es.SendDOPClearMaskConfiguration(kiosk.ObjectID, true, true, Enums.ElevatorChannelType.None, (byte)dopLM.CallType);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DOPConnectedDisconnectedCallType.DopLandingMatrixDeleted.Exception Details: {0}", ex.Message);
                Debug.WriteLine(DebugInfo.GetCurrentMethod(), msg);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Processes created callback for a ESDOPConnectedDisconnectedLandingMatrix object.
        /// This method will be called from the created callback.
        /// </summary>
        /// <param name="sender">Cache object which fired the event</param>
        private static void ProcessCallback(object sender)
        {
            // Shared body for the create path; apart from logging, its only output is the full
            // configuration send.
            try
            {
                if (sender == null)
                {
                    return;
                }

                var dopLM = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                if (dopLM == null)
                {
                    return;
                }
                var dopKiosk = KioskObject.FindKioskObjectByKioskID(dopLM.DOPObjectID);
                if (dopKiosk == null)
                {
                    return;                   
                }


                if (dopKiosk is not null and var kiosk)
                {
                    // find elevator system
                    ElevatorSystem es = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                    if (es != null)
                    {
                        es.SendESConfiguration(kiosk.ObjectID, true, true, Enums.ElevatorChannelType.None, false);
                    }
                }
            }
            catch (DataServiceException ex)
            {
                // Only DataServiceException is caught here, so other exceptions, such as a failed
                // cast of the sender, escape to whoever raised the callback.
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Find ESDOPConnectedDisconnectedLandingMatrix object associated with DOP Object
        /// </summary>
        /// <param name="dopObjectId">Unique descriptor of the DOP Object</param>
        public static CoreDSO[] FindLandingMatrixDopObject(int dopObjectId)
        {
            CoreDSO[] dsoResults = null;

            try
            {
                // Cache-only lookup of every record whose DOPObjectID equals the argument; several
                // records can match one DOP.
                dsoResults = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), new[] { "DOPObjectID" }, new object[] { dopObjectId });
                // An empty result is turned into null, so callers only need to test for null.
                if (dsoResults != null && dsoResults.Length > 0)
                {
                    return dsoResults;
                }
                return null;
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
                // A failed lookup also returns null, so callers cannot tell "no records" from
                // "lookup failed".
                return null;
            }
        }

        /// <summary>
        /// Find ESDOPConnectedDisconnectedLandingMatrix object associated with KOPDOPMAP
        /// </summary>
        /// <param name="objectID">KOPDOPMAP OBJECT ID</param>
        public static VeldadexESDOPConnectedDisconnectedLandingMatrix? FindCallTypeObject(int objectID)
        {
            // Matches the argument against DOPObjectID. It has no try/catch, so cache exceptions
            // reach the caller.
            var mapResults = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), new[] { "DOPObjectID" }, new object[] { objectID });
            if (mapResults != null && mapResults.Length > 0)
            {
                // Only the first match is returned; any further records for the same DOP are
                // ignored.
                return mapResults[0].ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
            }
            return null;
        }


        
        /// <summary>
        /// Find list of Kiosk object associated with Landing Matrix
        /// </summary>
        /// <param name="LandingMatrixtID">Landing Matrixt ID</param>
        public static CoreDSO[] FindAllKisokCallTypeForDLM(int LandingMatrixtID)
        {
            // Each "?" placeholder is bound by position to filterElementValues, so the same ID
            // fills both slots and a record matches when either matrix equals it.
            var filterConditionClause = "ConnectedLandingMatrixID = ? or DisconnectedLandingMatrixID = ?";
            var filterElementValues = new object[] { LandingMatrixtID, LandingMatrixtID };
            // Goes to the server, not the cache. Any result that is not a DataServiceCollection,
            // null included, yields null, but an empty collection yields an empty array, which is
            // why callers also check Length.
            if (ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), filterConditionClause, filterElementValues) is DataServiceCollection dsoResults)
            {
                List<CoreDSO> cdresults = new();
                foreach (DataServiceObject ds in dsoResults)
                {
                    // Each server object is wrapped in a CoreDSO, so results have the same element
                    // type as the cache lookups.
                    CoreDSO cd = new CoreDSO(ds);
                    cdresults.Add(cd);
                }
                return cdresults.ToArray();
            }
            return null;
        }


        /// <summary>
        /// Find list of ESDOPConnectedDisconnectedLandingMatrix object associated with DOP Object
        /// </summary>
        /// <param name="dopObjectId">DOP Object ID</param>
        public static CoreDSO[] FindAllKisokCallTypeForConnectedDLM(int dopObjectId)
        {
            // Zero stands for "no connected matrix". For example, a dopObjectId of 12 returns
            // records where DOPObjectID is 12 and ConnectedLandingMatrixID is anything but 0; the
            // placeholders take 0 and then the ID, in that order.
            var filterConditionClause = "ConnectedLandingMatrixID != ? and DOPObjectID = ?";
            var filterElementValues = new object[] { 0, dopObjectId };
            if (ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), filterConditionClause, filterElementValues) is DataServiceCollection dsoResults)
            {
                List<CoreDSO> cdresults = new();
                foreach (DataServiceObject ds in dsoResults)
                {
                    CoreDSO cd = new CoreDSO(ds);
                    cdresults.Add(cd);
                }
                // An empty match produces an empty array rather than null.
                return cdresults.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Find list of ESDOPConnectedDisconnectedLandingMatrix object associated with DOP Object
        /// </summary>
        /// <param name="dopObjectId">DOP Object ID</param>
        public static CoreDSO[] FindAllKisokCallTypeForDisConnectedDLM(int dopObjectId)        {
            // Same query shape as the connected version, tested against
            // DisconnectedLandingMatrixID instead.
            var filterConditionClause = "DisconnectedLandingMatrixID != ? and DOPObjectID = ?";
            var filterElementValues = new object[] { 0 , dopObjectId };
            if (ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), filterConditionClause, filterElementValues) is DataServiceCollection dsoResults)
            {
                List<CoreDSO> cdresults = new();
                foreach (DataServiceObject ds in dsoResults)
                {
                    CoreDSO cd = new CoreDSO(ds);
                    cdresults.Add(cd);
                }
                // As with the connected query, no matching records gives an empty array and only a
                // non-collection result gives null.
                return cdresults.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Callback used when a ESDOPConnectedDisconnectedLandingMatrix object is created in the cache.
        /// </summary>
        private static EventHandler _customCreatedCallback = new EventHandler(DopLandingMatrixCreated);

        /// <summary>
        /// Callback used when a ESDOPConnectedDisconnectedLandingMatrix object is changed in the cache.
        /// </summary>
        private static EventHandler _customChangedCallback = new EventHandler(DopLandingMatrixChanged);

        /// <summary>
        /// Callback used when a ESDOPConnectedDisconnectedLandingMatrix object is deleted in the cache.
        /// </summary>
        private static EventHandler _customDeletedCallback = new EventHandler(DopLandingMatrixDeleted);

    }
}
