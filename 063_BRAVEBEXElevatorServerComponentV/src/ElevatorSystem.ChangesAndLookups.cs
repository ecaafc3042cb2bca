/*
 * Reacts to elevator system records being changed or deleted, and offers lookups for those records
 * and for the live ElevatorSystem objects kept in _ESCollection. ElevatorSystemChanged walks the
 * changed properties and sets local flags or lists, then acts on them once after the loop: landing
 * matrix pushes, enabling, and reconnecting the server addresses that changed. ELI status
 * transitions go to ProcessPropertyChangeCommunicationStatus, which writes journal entries and,
 * when a channel comes online, sends the landing matrices again and reprocesses schedules and
 * manual actions. Deletion closes both connections, stops the timers, marks every status Inactive
 * and removes the live object. Lookups read from the shared cache, from _ESCollection, or from the
 * data service, and return null when nothing is found or on error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using System.Collections.Concurrent;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using Quartz;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    public partial class ElevatorSystem
    {
        #region Methods
        /// <summary>
        /// Handlers the changed call.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        static private void ElevatorSystemChanged(Object sender, EventArgs eventArgs)
        {
            // These flags stay set across the whole property loop, so each follow-up action runs
            // at most once after the loop even when several related properties change in one
            // event. For example, if SendToCOP and SendToDOP both turn on together, both set the
            // same two flags, and each ProcessGlobalLM call after the loop still runs only once.
            Boolean enableElevatorSystem = false,
                updateGlobalLandingMatrix = false,
                updateOldGlobalLandingMatrixDict = false,
                updateBothDict = false;

            // Holds the names of the address properties that changed, so the code after the loop
            // disconnects and reconnects only those channels instead of every server.
            List<string> serverIPChanged = new List<string>();

            // Any exception is written to the error log and not rethrown. Properties later in the
            // list and the steps after the loop are then skipped for this event.
            try
            {
                // The sender is cast straight to CoreDSO. A sender of another type throws
                // InvalidCastException, which the catch below logs.
                if (sender != null && eventArgs != null)
                {
                    VeldadexES keES = ((CoreDSO)sender).ToDataServiceObject() as VeldadexES;
                    // Template records are not live systems, so changes to them are ignored.
                    if (keES != null && !keES.Template)
                    {
                        #region Update When Any Property Changed
                        ElevatorSystem elevatorSystem = FindElevatorSystemObject(keES.ObjectID);
                        // Only ObjectChangedEventArgs carries a property list. With any other
                        // event args the loop is skipped, every flag stays false and
                        // serverIPChanged stays empty, so nothing after the loop runs.
                        ObjectChangedEventArgs changedEventArgs = eventArgs as ObjectChangedEventArgs;
                        if (changedEventArgs != null)
                        {
                            foreach (PropertyChangedEventArgs eventArgp in changedEventArgs.ChangedProperties)
                            {
                                switch (eventArgp.Property)
                                {
                                    // A changed address is only recorded here. Disconnecting and
                                    // reconnecting happen after the loop, so all changed addresses
                                    // go into a single InitializeELIChannelTCPCommunication call.
                                    case "ServerIPAddress":
                                    case "BackupIPAddress":
                                    case "ServerCELIIPAddress":
                                    case "ServerDELIIPAddress":
                                    case "ServerEELIIPAddress":
                                        serverIPChanged.Add(eventArgp.Property);
                                        break;

                                    case "PollTime":
                                        // The local copy is updated before the heartbeat timers
                                        // are stopped and started again, so the new value is
                                        // already in place when the timers restart.
                                        elevatorSystem.PollTimeLocal = keES.PollTime;

                                        elevatorSystem.TerminateHeartBeatTimer();
                                        elevatorSystem.StartHeartBeatTimers();
                                        break;

                                    case "ExemptionGroup":
                                        elevatorSystem.ExemptionGroup = keES.ExemptionGroup;
                                        break;

                                    case "NumberOfFloors":
                                        // The floor count is copied before the matrices are
                                        // processed. Both the global and the DL landing matrix are
                                        // then sent with both boolean flags set and no specific
                                        // channel.
                                        elevatorSystem.NumberOfFloors = keES.NumberOfFloors;
                                        ProcessGlobalLM(keES, true, true,
                                            ElevatorChannelType.None, false);
                                        ProcessDLLandingMatrix(keES, true, true, ElevatorChannelType.None);
                                        break;


                                    case "Enabled":
                                        // NewValue is cast to bool, so a non-bool value throws and
                                        // is logged by the outer catch. Enabling is deferred until
                                        // after the loop. Disabling acts at once: both channels
                                        // are closed, and every ELI and EDA status is reset to
                                        // Unknown, because an empty server name means all servers.
                                        if ((bool)eventArgp.NewValue == true)
                                        {
                                            enableElevatorSystem = true;
                                        }
                                        else
                                        {
                                            elevatorSystem.TerminateTCPClientCommunication_ELI(
                                                CommonUtilClass.ReasonOfDisconnect.LowerLevelRequest);

                                            elevatorSystem.TerminateTCPClientCommunication_EDA(
                                                CommonUtilClass.ReasonOfDisconnect.LowerLevelRequest);

                                            SetELIServerCommunicationStatus(FindElevatorSystemObjectfromCache(elevatorSystem.ObjectID),
                                                string.Empty, CommunicationStateEnum.Unknown);

                                            SetEDAServerCommunicationStatus(FindElevatorSystemObjectfromCache(elevatorSystem.ObjectID),
                                                string.Empty, CommunicationStateEnum.Unknown);

                                            // Clearing the retry watchers after the disconnect
                                            // leaves no pending retries once the system is
                                            // disabled.
                                            elevatorSystem.ClearRetrytWatcherDict();
                                        }
                                        break;

                                    case "CommunicationStatus":
                                    case "BackupCommunicationStatus":
                                    case "ServerCELICommStatus":
                                    case "ServerDELICommStatus":
                                    case "ServerEELICommStatus":

                                        // The old and new values are parsed from their string
                                        // form, so they can arrive either as enum values or as
                                        // member names. A text that names no
                                        // CommunicationStateEnum member throws, and the outer
                                        // catch logs it.
                                        ProcessPropertyChangeCommunicationStatus((CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), eventArgp.OldValue.ToString()),
                                                                                    (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), eventArgp.NewValue.ToString()),
                                                                                    keES, eventArgp.Property);
                                        break;

                                    case "ServerEDACCommStatus":
                                    case "ServerEDADCommStatus":
                                    case "ServerEDAECommStatus":
                                    case "EDAPrimaryCommunicationStatus":
                                    case "EDABackupCommunicationStatus":

                                        // EDA status names go to a separate handler that only
                                        // writes journal entries and resends no matrices.
                                        ProcessPropertyChangeEDACommunicationStatus((CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), eventArgp.OldValue.ToString()),
                                                                                    (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), eventArgp.NewValue.ToString()),
                                                                                    keES, eventArgp.Property);
                                        break;


                                    case "GlobalConnectedLandingMatrixID":
                                        // There are three cases. A change to a non-zero ID sets
                                        // the flag, for example 5 to 7. The same non-zero ID does
                                        // nothing, for example 7 to 7. A new value of zero clears
                                        // the global matrix at once through the last argument
                                        // true, for example 7 to 0, and 0 to 0 also lands there.
                                        if ((Int32)(eventArgp.OldValue) != (Int32)(eventArgp.NewValue)
                                            && ((Int32)eventArgp.NewValue) != 0)
                                        {
                                            updateGlobalLandingMatrix = true;
                                        }
                                        else if ((Int32)(eventArgp.NewValue) != 0)
                                        {
                                            // This break leaves only the switch, so the foreach
                                            // goes on with the next changed property.
                                            break;
                                        }
                                        else
                                        {

                                            //Need to make it as Global Landing Matrix to none in DLL
                                            ProcessGlobalLM(keES, true, false, ElevatorChannelType.None, true);
                                        }

                                        break;

                                    case "GlobalDisconnectedLandingMatrixID":
                                        // A disconnected matrix change is not pushed here. The
                                        // check after the loop decides whether it leads to a push.
                                        updateBothDict = true;
                                        break;

                                    case "GlobalDisconnectedMaskID":
                                        updateBothDict = true;
                                        break;

                                    case "SendToCOP":
                                    case "SendToDOP":
                                        // Only turning either flag on schedules both pushes.
                                        // Turning it off sends nothing from this handler.
                                        if ((bool)eventArgp.NewValue == true)
                                        {
                                            updateGlobalLandingMatrix = true;
                                            updateOldGlobalLandingMatrixDict = true;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        // A change to the disconnected matrix or mask only leads to a push when a
                        // disconnected setting is actually in use: the mask is Open or Lock, or
                        // the matrix ID is above zero. Clearing both therefore sends nothing.
                        if (updateBothDict)
                        {
                            if (keES.GlobalDisconnectedMaskID == DOPDisconnectLock.Open
                                    || keES.GlobalDisconnectedMaskID == DOPDisconnectLock.Lock
                                        || keES.GlobalDisconnectedLandingMatrixID > 0)
                                updateOldGlobalLandingMatrixDict = true;
                        }

                        if (updateGlobalLandingMatrix)
                        {
                            // When both flags are set, this push runs before the one below. The
                            // two calls differ only in which of the two boolean arguments is true.
                            ProcessGlobalLM(keES, true, false, ElevatorChannelType.None, false);
                        }

                        if (updateOldGlobalLandingMatrixDict)
                        {
                            ProcessGlobalLM(keES, false, true, ElevatorChannelType.None, false);
                        }

                        // Enabling runs after the matrix updates. The ELI channels are initialized
                        // with a null list, and EDA is initialized only when an EDA object is
                        // linked to this elevator system.
                        if (enableElevatorSystem)
                        {
                            elevatorSystem.InitializeELIChannelTCPCommunication(null);

                            if (EDAObject.FindEdaObjectByElevatorObjectID(elevatorSystem.ObjectID) != null)
                            {
                                elevatorSystem.InitializeEDAChannelTCPCommunication(null);
                            }
                        }

                        // For each changed address, that ELI connection is closed and its status
                        // is reset to Unknown before the reconnect. For example, if
                        // ServerIPAddress and ServerCELIIPAddress both change, two connections are
                        // closed, CommunicationStatus and ServerCELICommStatus are set to Unknown,
                        // and one initialize call receives both names.
                        if (serverIPChanged.Count > 0)
                        {
                            foreach (string ipAddressName in serverIPChanged)
                            {
                                elevatorSystem.TerminateTCPClientCommunication_ELI(CommonUtilClass.ReasonOfDisconnect.LowerLevelRequest, ipAddressName);

                                SetELIServerCommunicationStatus(FindElevatorSystemObjectfromCache(elevatorSystem.ObjectID),
                                    ipAddressName, CommunicationStateEnum.Unknown);
                            }
                            elevatorSystem.InitializeELIChannelTCPCommunication(serverIPChanged);

                            // EDA gets the same per-address close, status reset and reconnect, but
                            // only when an EDA object is linked to this elevator system.
                            if (EDAObject.FindEdaObjectByElevatorObjectID(elevatorSystem.ObjectID) != null)
                            {
                                //reset EDA comm status value 
                                foreach (string ipAddressName in serverIPChanged)
                                {
                                    elevatorSystem.TerminateTCPClientCommunication_EDA(CommonUtilClass.ReasonOfDisconnect.LowerLevelRequest, ipAddressName);

                                    SetEDAServerCommunicationStatus(FindElevatorSystemObjectfromCache(elevatorSystem.ObjectID),
                                        ipAddressName, CommunicationStateEnum.Unknown);

                                }
                                elevatorSystem.InitializeEDAChannelTCPCommunication(serverIPChanged);
                            }
                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, formatted with the invariant culture, and
                // the stack trace is dropped.
                string strERR = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.ElevatorSystemChanged.Exception Details: {0}",
                                ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strERR, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Acts only on real transitions: Offline or Unknown to Online, or Online or Unknown to
        /// Offline. Any other pair, including Online to Unknown, does nothing.
        /// </summary>
        static private void ProcessPropertyChangeCommunicationStatus(CommunicationStateEnum oldValue, CommunicationStateEnum newValue, VeldadexES elevatorSystem, string strCommunicationStatusName)
        {
            if ((oldValue == CommunicationStateEnum.Offline || oldValue == CommunicationStateEnum.Unknown)
                && newValue == CommunicationStateEnum.Online)
            {
                // The channel is derived from the property name. An unrecognized name stays None.
                ElevatorChannelType channelType = ElevatorChannelType.None;
                switch (strCommunicationStatusName)
                {
                    case "CommunicationStatus":
                        channelType = ElevatorChannelType.Primary;
                        break;
                    case "BackupCommunicationStatus":
                        channelType = ElevatorChannelType.Backup;
                        break;
                    case "ServerCELICommStatus":
                        channelType = ElevatorChannelType.ServerC;
                        break;
                    case "ServerDELICommStatus":
                        channelType = ElevatorChannelType.ServerD;
                        break;
                    case "ServerEELICommStatus":
                        channelType = ElevatorChannelType.ServerE;
                        break;
                    default:
                        break;
                }

                // The global matrix is sent only for a recognized channel, while the DL landing
                // matrix below is sent in every online case, even when the channel is None.
                if (channelType != ElevatorChannelType.None)
                {
                    ProcessGlobalLM(elevatorSystem, true, true, channelType, false);
                }

                ProcessDLLandingMatrix(elevatorSystem, true, true, channelType);

                // After the matrices have been sent, active event schedules and manual actions are
                // processed again, and scheduled actions for this elevator run. Only then are the
                // journal entries written.
                EventServerObject.ProcessActiveEventSchedules();

                ManualActionServerObject.ProcessActiveManualAction();

                //New Elevator System GUI - auto actions should be supported
                VeldadexElevatorActionObject.DoAction4ScheduleOnElevator(elevatorSystem.ObjectID, elevatorSystem.GUID);
                JournalEvents.JornalElevatorSystemStatus(elevatorSystem, strCommunicationStatusName, newValue);

                #region Journal event implementation for Veldadex Elevator State
                JournalEvents.JournalElevatorState(elevatorSystem, strCommunicationStatusName);
                #endregion
            }

            else if ((oldValue == CommunicationStateEnum.Online || oldValue == CommunicationStateEnum.Unknown)
                && newValue == CommunicationStateEnum.Offline)
            {

                JournalEvents.JornalElevatorSystemStatus(elevatorSystem, strCommunicationStatusName, newValue);

                #region Journal event implementation for Veldadex Elevator State
                JournalEvents.JournalElevatorState(elevatorSystem, strCommunicationStatusName);
                #endregion
            }
        }

        /// <summary>
        /// Uses the same transition rules as the ELI handler: Offline or Unknown to Online, or
        /// Online or Unknown to Offline. In both cases it only writes journal entries, and any
        /// other pair does nothing.
        /// </summary>
        static private void ProcessPropertyChangeEDACommunicationStatus(CommunicationStateEnum oldValue, CommunicationStateEnum newValue, VeldadexES elevatorSystem, string strCommunicationStatusName)
        {
            if ((oldValue == CommunicationStateEnum.Offline || oldValue == CommunicationStateEnum.Unknown)
                && newValue == CommunicationStateEnum.Online)
            {
                JournalEvents.JornalElevatorSystemStatus(elevatorSystem, strCommunicationStatusName, newValue);

                #region Journal event implementation for Veldadex Elevator State
                JournalEvents.JournalElevatorState(elevatorSystem, strCommunicationStatusName);
                #endregion
            }

            else if ((oldValue == CommunicationStateEnum.Online || oldValue == CommunicationStateEnum.Unknown)
                && newValue == CommunicationStateEnum.Offline)
            {

                JournalEvents.JornalElevatorSystemStatus(elevatorSystem, strCommunicationStatusName, newValue);

                #region Journal event implementation for Veldadex Elevator State
                JournalEvents.JournalElevatorState(elevatorSystem, strCommunicationStatusName);
                #endregion
            }
        }

        /// <summary>
        /// Only DataServiceException is caught here. Any other exception leaves this handler and
        /// reaches whoever raised the event.
        /// </summary>
        static private void ElevatorSystemDeleted(Object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    VeldadexES keES = ((CoreDSO)sender).ToDataServiceObject() as VeldadexES;
                    if (keES != null && !keES.Template)
                    {
                        #region Stop communication
                        ElevatorSystem elevatorSystem = FindElevatorSystemObject(keES.ObjectID);

                        // When no live object exists for the ID, there is nothing to stop, so the
                        // handler returns without touching statuses or the dictionary.
                        if (elevatorSystem == null)
                            return;

                        // Both connections are closed before the timers are stopped and the
                        // statuses are written, and the live object is removed last. Statuses are
                        // set to Inactive here, while disabling uses Unknown, so the two cases can
                        // be told apart.
                        elevatorSystem.TerminateTCPClientCommunication_ELI(CommonUtilClass.ReasonOfDisconnect.LowerLevelRequest);
                        elevatorSystem.TerminateTCPClientCommunication_EDA(CommonUtilClass.ReasonOfDisconnect.LowerLevelRequest);

                        //Normal EDA Events - elevator
                        elevatorSystem.TerminateHeartBeatTimer();
                        elevatorSystem.TerminateHbTimeOutTimer();


                        SetELIServerCommunicationStatus(FindElevatorSystemObjectfromCache(elevatorSystem.ObjectID),
                            string.Empty, CommunicationStateEnum.Inactive);

                        SetEDAServerCommunicationStatus(FindElevatorSystemObjectfromCache(elevatorSystem.ObjectID),
                            string.Empty, CommunicationStateEnum.Inactive);

                        // The entry is removed only after every step that uses the live object has
                        // run.
                        RemoveFromDictionary(keES.ObjectID);
                        #endregion
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string strERR = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.ElevatorSystemDeleted().Exception Details: {0}",
                                ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strERR, EventLogEntryType.Error);
                return;
            }
        }

        #region Find Elevator System Object
        /// <summary> Get a ElevatorSystemObject from Cache</summary>
        /// <param name="objectID">ObjectID of object</param>
        /// <returns>ElevatorSystemObject from cache, or null if not found in cache</returns>
        static public VeldadexES FindElevatorSystemObjectfromCache(int objectID)
        {            
            // A cache error makes FindAnyObjectFromCache return null, so both an error and a
            // missing record come back as null. When several records match, only the first is
            // used.
            CoreDSO[] objects = FindAnyObjectFromCache(typeof(VeldadexES), new string[] { "ObjectID" }, new object[] { objectID });

            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexES;
            }
            return null;
        }

        /// <summary>
        /// Find Object By passed parameter from Cache
        /// </summary>
        /// <param name="typeObject">Type of object that want to search in cache</param>
        /// <param name="property">String array of property name</param>
        /// <param name="propertyValues"> object array of value which want to search in cache</param>
        /// <returns>CoreDSO[]</returns>
        static public CoreDSO[] FindAnyObjectFromCache(Type typeObject, string[] property, object[] propertyValues)
        {
            try
            {
                return BaseServerComponent.GetObjectFromCache(typeObject, property, propertyValues);
            }
            catch (Exception exp)
            {
                string strERR = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.FindAnyObjectFromCache().Exception Details: {0} in type:{1}",
                                exp.Message, typeObject);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strERR, EventLogEntryType.Error);
            }

            return null;
        }
                

        static public ElevatorSystem FindElevatorSystemObject(int objectID)
        {
            // Any exception from the collection lookup, such as one raised for an unknown ID, is
            // written to trace and becomes a null return.
            try
            {
                return _ESCollection[objectID];
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
            }
            return null;
        }

        /// <summary> Find first ElevatorSystem object from database</summary>
        /// <param name="iPAddress">IPAddress of the ElevatorSystem to be found</param>
        /// <returns>ElevatorSystem object, or null if not found</returns>
        static public VeldadexES FindElevatorSystemByIPAddress(string iPAddress)
        {
            // Matches a record whose primary or backup address equals the given address, so the
            // same value is bound to both placeholders. This query goes to the data service,
            // unlike FindElevatorSystemByPrimaryIP, which searches only the cache and only the
            // primary address.
            string query = "ServerIPAddress = ? or BackupIPAddress = ?";
            object[] parameters = new object[] { iPAddress, iPAddress };

            DataServiceCollection dsoCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexES), query, parameters) as DataServiceCollection;
            if (dsoCollection != null && dsoCollection.Count > 0)
            {
                // Only a collection with at least one entry is read.
                return dsoCollection[0] as VeldadexES;
            }
            return null;
        }

        /// <summary> Find first ElevatorSystem object from cache with primary IP</summary>
        /// <param name="primaryIPAddress">PrimaryIP of the ElevatorSystem to be found</param>
        /// <returns>ElevatorSystem object, or null if not found</returns>
        static public VeldadexES FindElevatorSystemByPrimaryIP(string primaryIPAddress)
        {
            // Searches the cache on the primary address alone, so a system reachable only through
            // its backup address is not found here.
            CoreDSO[] objects = FindAnyObjectFromCache(typeof(VeldadexES), new string[] { "ServerIPAddress" }, new object[] { primaryIPAddress });

            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexES;
            }
            return null;
        }

        /// <summary> Find ElevatorSystem object by elevator GUID</summary>
        /// <param name="ElevatorGuid">Elevator Guid</param>
        /// <returns>ElevatorSystem object, or null if not found</returns>
        static public VeldadexES FindElevatorSystemByElevatorGUID(Guid ElevatorGuid)
        {
            // The GUID is matched in the cache, and the first match is returned.
            CoreDSO[] objects = FindAnyObjectFromCache(typeof(VeldadexES), new string[] { "GUID" }, new object[] { ElevatorGuid });

            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexES;
            }
            return null;
        }

        /// <summary>
        /// Returns every elevator system record held in the cache. On a cache error the exception
        /// is logged and null is returned.
        /// </summary>
        static public CoreDSO[] FindAllElevatorSystemsInCache()
        {
            try
            {
                return BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexES));
            }
            catch (Exception exp)
            {
                string strERR = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.FindAllElevatorSystems().Exception Details: {0}",
                                exp.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strERR, EventLogEntryType.Error);
                return null;
            }
        }

        static public ElevatorSystem[] FindAllObjectsES()
        {
            try
            {
                // ToArray takes a copy, so later additions to or removals from _ESCollection do
                // not show in the returned array.
                return _ESCollection.Values.ToArray();
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
            }
            return null;
        }

        /// <summary> Find ElevatorSystem object by Global Landing Matrix Id</summary>
        /// <param name="globalLandingMatrixId">globalLandingMatrixId</param>
        /// <returns>ElevatorSystem object, or null if not found</returns>
        static public VeldadexES FindGlobalLandingMatrixObject(int globalLandingMatrixId)
        {
            // Several records can share one connected matrix ID, but only the first cache match is
            // returned. FindAllGlobalLandingMatrixObjects returns them all.
            CoreDSO[] objects = FindAnyObjectFromCache(typeof(VeldadexES), new string[] { "GlobalConnectedLandingMatrixID" }, new object[] { globalLandingMatrixId });

            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexES;
            }
            return null;
        }

        /// <summary> Find ElevatorSystem objects by Global Landing Matrix Id</summary>
        /// <param name="globalLandingMatrixId">globalLandingMatrixId</param>
        /// <returns>ElevatorSystem object, or null if not found</returns>
        static public CoreDSO[] FindAllGlobalLandingMatrixObjects(int globalLandingMatrixId)
        {
            // Finds records that use the ID as either their connected or their disconnected
            // matrix, with the same value bound to both placeholders.
            string query = "GlobalConnectedLandingMatrixID = ? or GlobalDisconnectedLandingMatrixID = ?";
            object[] parameters = new object[] { globalLandingMatrixId, globalLandingMatrixId };

            DataServiceCollection dsoCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexES), query, parameters) as DataServiceCollection;
            // An empty result gives an empty array, not null. Null comes back only when the query
            // result is not a DataServiceCollection. Each record is wrapped in a new CoreDSO so
            // the return type matches the cache lookups.
            if (dsoCollection != null)
            {
                
                List<CoreDSO> eSs = new List<CoreDSO>();
                foreach (DataServiceObject dataServiceObject in dsoCollection)
                {
                    CoreDSO coreDSO = new CoreDSO(dataServiceObject);
                    eSs.Add(coreDSO);
                }
                return eSs.ToArray();
            }
            return null;
        }
        
        //Checks for existence of an elevator in an ES
        static public ElevatorSystem GetESfromDictionaryOnElevatorGUID(Guid elevatorGUID)
        {
            try
            {
                // This is a linear scan comparing each live object's Guid, and the first match
                // wins. Any exception during the scan is swallowed without logging, and null is
                // returned.
                KeyValuePair<int, ElevatorSystem>[] es = _ESCollection.Where(kvp => kvp.Value.Guid == elevatorGUID).ToArray();

                if (es != null && es.Count() > 0)
                {
                    return es[0].Value;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Sets the ELI Server communication status.
        /// </summary>
        /// <param name="elevator">The elevator system object.</param>
        /// <param name="server">The server address property name, or empty for all servers.</param>
        /// <param name="status">The communication status to set.</param>
        #region Set Communication Status
        static public void SetELIServerCommunicationStatus(VeldadexES elevator, string server, CommunicationStateEnum status)
        {
            // Declared outside the try so the catch can include the property name in its trace
            // message.
            string parameterChanged = string.Empty;
            try
            {
                // With a named address, only the matching status property is written, and only
                // when it differs from the requested status. An unrecognized name leaves
                // parameterChanged empty, so no update is sent.
                if (!string.IsNullOrEmpty(server))
                {
                    switch (server)
                    {
                        case "ServerIPAddress":
                            if (elevator.CommunicationStatus != status)
                                parameterChanged = "CommunicationStatus";
                            break;

                        case "BackupIPAddress":
                            if (elevator.BackupCommunicationStatus != status)
                                parameterChanged = "BackupCommunicationStatus";
                            break;

                        case "ServerCELIIPAddress":
                            if (elevator.ServerCELICommStatus != status)
                                parameterChanged = "ServerCELICommStatus";
                            break;

                        case "ServerDELIIPAddress":
                            if (elevator.ServerDELICommStatus != status)
                                parameterChanged = "ServerDELICommStatus";
                            break;

                        case "ServerEELIIPAddress":
                            if (elevator.ServerEELICommStatus != status)
                                parameterChanged = "ServerEELICommStatus";
                            break;
                    }

                    if (!string.IsNullOrEmpty(parameterChanged))
                    {
                        ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(VeldadexES), elevator.ObjectID),
                                            new string[] { parameterChanged },
                                            new object[] { status });
                    }
                }
                else
                {
                    // With no address given, all five statuses are written in one update, and the
                    // names and values line up by position. For example, if only ServerIPAddress
                    // and BackupIPAddress are set and the status is Inactive, the values are
                    // Inactive, Inactive, Unknown, Unknown and Unknown.
                    string[] communicationStatus = new string[] { "CommunicationStatus", "BackupCommunicationStatus", "ServerCELICommStatus", "ServerDELICommStatus", "ServerEELICommStatus" };
                    
                    List<object> statuses = new List<object>();
                    statuses.Add(string.IsNullOrEmpty(elevator.ServerIPAddress) ? CommunicationStateEnum.Unknown : status);
                    statuses.Add(string.IsNullOrEmpty(elevator.BackupIPAddress) ? CommunicationStateEnum.Unknown : status);
                    statuses.Add(string.IsNullOrEmpty(elevator.ServerCELIIPAddress) ? CommunicationStateEnum.Unknown : status);
                    statuses.Add(string.IsNullOrEmpty(elevator.ServerDELIIPAddress) ? CommunicationStateEnum.Unknown : status);
                    statuses.Add(string.IsNullOrEmpty(elevator.ServerEELIIPAddress) ? CommunicationStateEnum.Unknown : status);
                    ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(VeldadexES), elevator.ObjectID),
                    communicationStatus, statuses.ToArray());
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced, and only when verbose tracing is on. The message uses
                // the current culture, unlike the other handlers in this class.
                string strERR = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetELIServerCommunicationStatus Elevator {3} = {0} \nexception = {1}\n{2}",
                    new object[] { status.ToString(), ex.Message, ex.StackTrace, parameterChanged });
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, strERR);
            }
        }
        #endregion
        #endregion
    }
}
