/*
 * Static entry points load the non-template elevator-system records from the data-service cache,
 * build an ElevatorSystem for each one, and tear them all down at shutdown. Instance methods open
 * and close the TCP managers for up to five configured controller addresses on two channel
 * families, ELI and EDA. Each manager is held both in a named field and in a keyed map under a
 * fixed string such as "ServerIPAddress". The terminate methods walk that map and clear the field
 * whose manager has the same IP string. The three Process methods find the live instance by object
 * ID, send a landing-matrix mask through one chosen manager or through every manager present, and
 * then advance the instance's sender message ID. Initialize must run before those methods can find
 * any instance, and UnInitialize closes the channels, marks them Disconnected, stops the heartbeat
 * timers and unloads the cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Timers;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using static BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass;
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{   
    public partial class ElevatorSystem 
    {
        #region Public Members - Static

        /// <summary>
        /// This method will call the respective KGC to set/reset(based on the flag set in the DefaultLandingMatrix property) the COP Default Landing Matrix in the KGC.
        /// </summary>
        /// <param name="elevatorId">This crossFire assigned ElevatorId for the KGC</param>
        /// <param name="groupId">This crossFire assigned groupId for the KGC</param>
        /// <param name="defaultLm">List of all floors[in 24 bit value] that are set to Default</param>
        /// <param name="esObject">The instance of the ElevatorSystem.</param>
        /// <param name="openEvents">The event number that is specified by each open event to the field controller in its respective event mask.</param>
        /// <param name="bVal"> True,If BundleCode for COP is Accepted; False, if BundleCode for COP is Reset</param>
        /// <param name="cop"> this parameter provides the info related to Cabin ops</param>
        public static void ProcessCOPDefaultLandingMatrix(int elevatorId, int groupId, uint[] defaultLm,
            VeldadexES esObject, int openEvents, bool bVal, VeldadexESCOP cop, ElevatorChannelType channel = ElevatorChannelType.None)
        {
            // Only AggregateException is caught here, so any other exception from the lookup or
            // from a send goes on to the caller without being logged.
            try
            {
                // A zero elevator ID or group ID ends the call before the lookup, so nothing is
                // sent and the sender message ID stays as it was.
                if (elevatorId == 0 || groupId == 0)
                    return;

                // A null mask returns silently here, while ProcessCreatedGlobalLandingMatrix
                // throws ArgumentNullException for the same input.
                if (defaultLm == null)
                    return;

                // The channel managers and the message counter used below belong to the
                // ElevatorSystem found by the record's ObjectID, not to esObject itself.
                var elevator = ElevatorSystem.FindElevatorSystemObject(esObject.ObjectID);

                // With no live instance for this record, nothing is sent and no message ID is
                // used.
                if (elevator == null) return;
                // If there is no primary manager and the Primary channel was requested, nothing is
                // sent.
                if (elevator._tcpClientCommManager_Primary == null && channel == ElevatorChannelType.Primary) 
                    return;

                // The channel picks the manager that gets the frame. None, which is the default
                // argument, and any value not listed here fall to the default branch, which sends
                // to every manager present.
                switch (channel)
                {
                    case ElevatorChannelType.Primary:
                        // In the default unchecked context the IDs are narrowed to their low 8
                        // bits and openEvents to its low 16 bits. For example, elevatorId 300 is
                        // sent as 44 and openEvents 70000 is sent as 4464.
                        elevator._tcpClientCommManager_Primary.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                            bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        break;
                    case ElevatorChannelType.Backup:
                        // For Backup and for servers C to E, a missing manager only skips the
                        // send. Unlike the Primary case, the method still goes on to advance the
                        // message ID.
                        if(elevator._tcpClientCommManager_Backup != null)
                        elevator._tcpClientCommManager_Backup.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                            bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        break;
                    case ElevatorChannelType.ServerC:
                        if (elevator._tcpClientCommManager_ELIServerC != null)
                            elevator._tcpClientCommManager_ELIServerC.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                                bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        break;
                    case ElevatorChannelType.ServerD:
                        if (elevator._tcpClientCommManager_ELIServerD != null)
                            elevator._tcpClientCommManager_ELIServerD.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                                bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        break;
                    case ElevatorChannelType.ServerE:
                        if (elevator._tcpClientCommManager_ELIServerE != null)
                            elevator._tcpClientCommManager_ELIServerE.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                                bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        break;
                    // Sends go in the order Primary, Backup, C, D, E, and every present manager
                    // gets the same mask with the same message ID. Each null manager is skipped,
                    // so with only Primary and Backup connected, two frames go out.
                    default:
                        if (elevator._tcpClientCommManager_Primary != null)
                            elevator._tcpClientCommManager_Primary.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                                bVal, (byte)elevatorId, (byte)groupId, defaultLm,(ushort)openEvents, cop,esObject);
                        // send Default Mask Info to All the Servers in the Cluster
                        if(elevator._tcpClientCommManager_Backup != null)
                        elevator._tcpClientCommManager_Backup.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                            bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        if (elevator._tcpClientCommManager_ELIServerC != null)
                            elevator._tcpClientCommManager_ELIServerC.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                                bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        if (elevator._tcpClientCommManager_ELIServerD != null)
                            elevator._tcpClientCommManager_ELIServerD.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                                bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        if (elevator._tcpClientCommManager_ELIServerE != null)
                            elevator._tcpClientCommManager_ELIServerE.SendCOPDefaultMaskToKGC(elevator.GetSenderMessageID,
                                bVal, (byte)elevatorId, (byte)groupId, defaultLm, (ushort)openEvents, cop, esObject);
                        break;
                }
               
                // The counter advances once per call, after all the sends, so a broadcast to five
                // managers uses one ID. For example, ID 7 is stamped on every frame and the
                // instance then holds 8 for the next call.
                elevator.GetSenderMessageID = ++elevator.GetSenderMessageID;
            }
            catch (AggregateException ae)
            {
                // Each inner exception is logged on its own with its full ToString text, which
                // keeps the stack trace that the other methods here leave out.
                foreach (Exception ex in ae.InnerExceptions)
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        
        /// <summary>
        /// This method will call the respective KGC to set/reset(based on the flag set in the DefaultLandingMatrix property) the Default Landing Matrix in the KGC.
        /// </summary>
        /// <param name="defaultLm">List of all floors[in 24 bit value] that are set to Default</param>
        /// <param name="esObject">The instance of the ElevatorSystem.</param>
        /// <param name="openEvents">The event number that is specified by each open event to the field controller in its respective event mask.</param>
        /// <param name="bVal"> True,If BundleCode for COP is Accepted; False, if BundleCode for COP is Reset</param>
        public static void ProcessCreatedGlobalLandingMatrix(uint[] defaultLm,
            VeldadexES esObject, int openEvents, bool bVal, ElevatorChannelType channel = ElevatorChannelType.None)
        {
            // This check sits outside the try, so the ArgumentNullException reaches the caller and
            // is not logged here.
            if (defaultLm == null) throw new ArgumentNullException("defaultLm");
            // Inside the try, any failure in the lookup or in a send is logged with its Message
            // only and is not rethrown.
            try
            {
                // The instance is looked up by the record's ObjectID, and its managers and counter
                // are used for every send below.
                var elevator = ElevatorSystem.FindElevatorSystemObject(esObject.ObjectID);
                // With no live instance, the method returns before anything is sent or counted.
                if (elevator == null) return;
                // Only an explicit Primary request with no Primary manager ends the call early. An
                // explicit request for a missing Backup or server C to E manager still advances
                // the counter.
                if (elevator._tcpClientCommManager_Primary == null && channel == ElevatorChannelType.Primary) 
                    return;

                // This call carries no elevator or group ID, only the mask, the accept or reset
                // flag, and openEvents narrowed to 16 bits.
                switch (channel)
                {
                    case ElevatorChannelType.Primary:
                        // The Primary manager is known to be non-null here, because of the early
                        // return above.
                        elevator._tcpClientCommManager_Primary.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,bVal, defaultLm, (ushort)openEvents);
                        break;
                    case ElevatorChannelType.Backup:
                        if(elevator._tcpClientCommManager_Backup != null)
                        elevator._tcpClientCommManager_Backup.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,bVal, defaultLm, (ushort)openEvents);
                        break;
                    case ElevatorChannelType.ServerC:
                        if (elevator._tcpClientCommManager_ELIServerC != null)
                            elevator._tcpClientCommManager_ELIServerC.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;
                    case ElevatorChannelType.ServerD:
                        if (elevator._tcpClientCommManager_ELIServerD != null)
                            elevator._tcpClientCommManager_ELIServerD.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;
                    case ElevatorChannelType.ServerE:
                        if (elevator._tcpClientCommManager_ELIServerE != null)
                            elevator._tcpClientCommManager_ELIServerE.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;
                    // Broadcast when no channel is named: every non-null manager gets the DOP
                    // global mask under the same message ID.
                    default:
                        if (elevator._tcpClientCommManager_Primary != null)
                            elevator._tcpClientCommManager_Primary.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID, bVal, defaultLm, (ushort)openEvents);
                        // send Default Mask Info to All the Servers in the Cluster
                        if(elevator._tcpClientCommManager_Backup != null)
                        elevator._tcpClientCommManager_Backup.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID, bVal, defaultLm, (ushort)openEvents);
                        if (elevator._tcpClientCommManager_ELIServerC != null)
                            elevator._tcpClientCommManager_ELIServerC.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        if (elevator._tcpClientCommManager_ELIServerD != null)
                            elevator._tcpClientCommManager_ELIServerD.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        if (elevator._tcpClientCommManager_ELIServerE != null)
                            elevator._tcpClientCommManager_ELIServerE.SendDOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;
                }
                // One increment per call, so all frames of a broadcast share the ID that was read
                // before it.
                elevator.GetSenderMessageID = ++elevator.GetSenderMessageID;
            }
            catch (Exception ex)
            {                
                // Only ex.Message is logged, so the stack trace of a failed send is lost.
                string strLogMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.ProcessCreatedGlobalLandingMatrix().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strLogMessage, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Sends the COP global mask with the same routing and counter rules as
        /// ProcessCreatedGlobalLandingMatrix, but it calls SendCOPGlobalMaskToKGC and returns
        /// silently, rather than throwing, when the mask is null.
        /// </summary>
        public static void ProcessCOPGlobalLandingMatrix(uint[] defaultLm,
            VeldadexES esObject, int openEvents, bool bVal, ElevatorChannelType channel = ElevatorChannelType.None)
        {                     
            // A null mask ends the call before the lookup, with no log entry and no change to the
            // counter.
            if (defaultLm == null)
                return;

            try
            {
                // The managers and counter come from the live instance matched by ObjectID. If
                // there is none, the next line returns without sending.
                var elevator = ElevatorSystem.FindElevatorSystemObject(esObject.ObjectID);
                if (elevator == null) return;
                // An explicit Primary request with no Primary manager returns before the
                // increment. For other explicit channels, a missing manager only skips the send.
                if (elevator._tcpClientCommManager_Primary == null && channel == ElevatorChannelType.Primary) 
                    return;

                // None, the default argument, falls through to the broadcast branch at the end of
                // the switch.
                switch (channel)
                {
                    case ElevatorChannelType.Primary:
                        elevator._tcpClientCommManager_Primary.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,bVal, defaultLm, (ushort)openEvents);
                        break;
                    case ElevatorChannelType.Backup:
                        if(elevator._tcpClientCommManager_Backup != null)
                        elevator._tcpClientCommManager_Backup.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,bVal, defaultLm, (ushort)openEvents);
                        break;                   
                    case ElevatorChannelType.ServerC:
                        if (elevator._tcpClientCommManager_ELIServerC != null)
                            elevator._tcpClientCommManager_ELIServerC.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;                  
                    case ElevatorChannelType.ServerD:
                        if (elevator._tcpClientCommManager_ELIServerD != null)
                            elevator._tcpClientCommManager_ELIServerD.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;                  
                    case ElevatorChannelType.ServerE:
                        if (elevator._tcpClientCommManager_ELIServerE != null)
                            elevator._tcpClientCommManager_ELIServerE.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;
                    // Every non-null manager, from Primary through server E, receives the same COP
                    // global mask and message ID.
                    default:
                        if (elevator._tcpClientCommManager_Primary != null)
                            elevator._tcpClientCommManager_Primary.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID, bVal, defaultLm, (ushort)openEvents);
                        // send Default Mask Info to All the Servers in the Cluster
                        if(elevator._tcpClientCommManager_Backup != null)
                        elevator._tcpClientCommManager_Backup.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID, bVal, defaultLm, (ushort)openEvents);
                        if (elevator._tcpClientCommManager_ELIServerC != null)
                            elevator._tcpClientCommManager_ELIServerC.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        if (elevator._tcpClientCommManager_ELIServerD != null)
                            elevator._tcpClientCommManager_ELIServerD.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        if (elevator._tcpClientCommManager_ELIServerE != null)
                            elevator._tcpClientCommManager_ELIServerE.SendCOPGlobalMaskToKGC(elevator.GetSenderMessageID,
                                bVal, defaultLm, (ushort)openEvents);
                        break;
                }
                // The counter moves forward once, however many of the five managers were sent to.
                elevator.GetSenderMessageID = ++elevator.GetSenderMessageID;
            }
            catch (Exception ex)
            {                
                // The log text names the method so that entries can be traced. Only the exception
                // message is kept.
                string strLogMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.ProcessCOPGlobalLandingMatrix().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strLogMessage, System.Diagnostics.EventLogEntryType.Error);
            }                 
        }

        /// <summary>
        /// This Method will initialize the ElevatorSystem via DataService[This is the entry point for the Elevator.ServerComponent functionality.]
        /// </summary>
        public static void Initialize()
        {
            // Only failures in building the filter or in LoadCache reach this catch, because
            // InitializeES logs its own exceptions.
            try
            {
                // The filter selects every non-template VeldadexES record. Page 1 with a page size
                // of int.MaxValue returns all matches in one page.
                CacheFilter cacheFilter = new CacheFilter();
                // The filter selects records whose stored type is VeldadexES.
                cacheFilter.TypeFullName = typeof(VeldadexES).FullName;
                // The placeholder is bound to the first entry of Arguments, so only records with
                // Template equal to false are selected.
                cacheFilter.WhereClause = "Template=?";
                cacheFilter.Arguments = new object[] { false };
                cacheFilter.PageNumber = 1;
                cacheFilter.PageSize = int.MaxValue;
                cacheFilter.KeepLive = true;
                // The three callbacks are handed to the cache together with the filter. What calls
                // them, and when, is decided by the cache layer.
                cacheFilter.customCreatedCallback = ElevatorSystem.customCreatedCallback;
                cacheFilter.customChangedCallback = ElevatorSystem.customChangedCallback;
                cacheFilter.customDeletedCallback = ElevatorSystem.customDeletedCallback;
                // The cache must be loaded before InitializeES, which reads the records back out
                // of it.
                BaseServerComponent.LoadCache(cacheFilter);

                // Instances are built here without opening any TCP channel. ELI and EDA channels
                // need a separate call to the Initialize...ChannelTCPCommunication methods.
                InitializeES();
            }
            catch (Exception ex)
            {
                // The log text names InitializeElevatorSystems, so search for that string when
                // tracing failures of this method.
                string strLogMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.InitializeElevatorSystems().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strLogMessage, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Initializes all pre-existing elevatorSystems in the cache applying filtering criteria.
        /// </summary>
        public static void InitializeES()
        {
            try
            {                
                // A null result from the cache means no instances are built and no error is
                // logged.
                CoreDSO[] coreES = FindAllElevatorSystemsInCache();
                if (coreES != null)
                {
                    foreach (CoreDSO core in coreES)
                    {
                        // A record whose data-service object is not a VeldadexES becomes null
                        // after the as-cast and is skipped.
                        VeldadexES esDataServiceObject = (core.ToDataServiceObject() as VeldadexES);

                        if (esDataServiceObject != null)
                        {
                            // Template records are skipped here as well as by the cache filter in
                            // Initialize.
                            if (!esDataServiceObject.Template)
                            {
                                // One ElevatorSystem is built per non-template record. Unlike
                                // ElevatorSystemCreated, no ELI channel is opened here.
                                ElevatorSystem elevator = new ElevatorSystem(esDataServiceObject);                     
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any record stops the loop, so the records after it get no
                // instance.
                string strLogMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.InitializeES().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strLogMessage, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Initializes the TCP communication between this.VeldadexES.ServerComponent and the specified
        /// KCE/GC(depends on the primary & backUp IP Address of this.KGC object.
        /// </summary>
        public void InitializeELIChannelTCPCommunication(List<string> lstServers = null)
        {
            // A null list is treated as an empty one, and an empty list opens every address that
            // parses.
            lstServers = lstServers ?? new List<string>();
            // The parsed address is only used to validate the string. Each manager is built from
            // the original string.
            IPAddress iipAddress;
            // The same key strings act as filter names and as map keys. For example, the list
            // ["BackupIPAddress"] opens only the backup channel and leaves the other fields
            // untouched.
            if (lstServers.Count == 0 || lstServers.Contains("ServerIPAddress"))
            {
                // An empty or unparsable address skips this channel, so its field and map entry
                // keep whatever they held before.
                if (IPAddress.TryParse(PrimaryIPAddress, out iipAddress))
                {
                    // A new manager always replaces the field, even when one was already held.
                    _tcpClientCommManager_Primary = new TCPCommunicationManager(this, PrimaryIPAddress);
                    // ELI channels are started with InitializeCommunication, and the EDA method
                    // below uses InitializeEDACommunication instead.
                    _tcpClientCommManager_Primary.InitializeCommunication();
                    // TryAdd does not replace an entry already stored under this key. The
                    // terminate methods later find managers by this key.
                    _KCEGCControllersELIAddresses.TryAdd("ServerIPAddress", _tcpClientCommManager_Primary);
                }
            }
            if (lstServers.Count == 0 || lstServers.Contains("BackupIPAddress"))
            {
                if (IPAddress.TryParse(BackUpIPAddress, out iipAddress))
                {
                    _tcpClientCommManager_Backup = new TCPCommunicationManager(this, BackUpIPAddress);
                    _tcpClientCommManager_Backup.InitializeCommunication();
                    _KCEGCControllersELIAddresses.TryAdd("BackupIPAddress", _tcpClientCommManager_Backup);
                }
            }
            // The key is "ServerCELIIPAddress", while the address comes from ELIServerC. Callers
            // must pass the key form in lstServers.
            if (lstServers.Count == 0 || lstServers.Contains("ServerCELIIPAddress"))
            {
                if (IPAddress.TryParse(ELIServerC, out iipAddress))
                {
                    _tcpClientCommManager_ELIServerC = new TCPCommunicationManager(this, ELIServerC);
                    _tcpClientCommManager_ELIServerC.InitializeCommunication();
                    _KCEGCControllersELIAddresses.TryAdd("ServerCELIIPAddress", _tcpClientCommManager_ELIServerC);
                }
            }
            if (lstServers.Count == 0 || lstServers.Contains("ServerDELIIPAddress"))
            {
                if (IPAddress.TryParse(ELIServerD, out iipAddress))
                {
                    _tcpClientCommManager_ELIServerD = new TCPCommunicationManager(this, ELIServerD);
                    _tcpClientCommManager_ELIServerD.InitializeCommunication();
                    _KCEGCControllersELIAddresses.TryAdd("ServerDELIIPAddress", _tcpClientCommManager_ELIServerD);
                }
            }
            if (lstServers.Count == 0 || lstServers.Contains("ServerEELIIPAddress"))
            {
                if (IPAddress.TryParse(ELIServerE, out iipAddress))
                {
                    _tcpClientCommManager_ELIServerE = new TCPCommunicationManager(this, ELIServerE);
                    _tcpClientCommManager_ELIServerE.InitializeCommunication();
                    _KCEGCControllersELIAddresses.TryAdd("ServerEELIIPAddress", _tcpClientCommManager_ELIServerE);
                }
            }

        }
        /// <summary>
        /// Initializes the TCP communication between this.VeldadexES.ServerComponent and the specified
        /// KCE/GC(depends on the primary & backUp IP Address of this.KGC object.
        /// </summary>
        public void InitializeEDAChannelTCPCommunication(List<string> lstServers = null)
        {
            // Same filter rule as the ELI method: null or empty opens all five addresses.
            lstServers = lstServers ?? new List<string>();
            // Used only as the out target of TryParse, and its value is not read.
            IPAddress iipAddress;
            // The EDA channels use the same key strings as ELI, so one list of names can be passed
            // to both methods.
            if (lstServers.Count == 0 || lstServers.Contains("ServerIPAddress"))
            {
                // An address that does not parse leaves this EDA channel unopened and its field
                // unchanged.
                if (IPAddress.TryParse(PrimaryIPAddress, out iipAddress))
                {
                    // EDA managers are kept in their own fields, separate from the ELI ones, even
                    // when the IP string is the same.
                    _tcpEdaClientCommManager_Primary = new TCPCommunicationManager(this, PrimaryIPAddress);
                    // InitializeEDACommunication is what sets this manager up as an EDA channel
                    // rather than an ELI one.
                    _tcpEdaClientCommManager_Primary.InitializeEDACommunication();
                    // Stored in the EDA map, which TerminateTCPClientCommunication_EDA walks. An
                    // existing entry under this key is left in place.
                    _KCEGCControllersEDAAddresses.TryAdd("ServerIPAddress", _tcpEdaClientCommManager_Primary);
                }
            }
            if (lstServers.Count == 0 || lstServers.Contains("BackupIPAddress"))
            {
                if (IPAddress.TryParse(BackUpIPAddress, out iipAddress))
                {
                    _tcpEdaClientCommManager_Backup = new TCPCommunicationManager(this, BackUpIPAddress);
                    _tcpEdaClientCommManager_Backup.InitializeEDACommunication();
                    _KCEGCControllersEDAAddresses.TryAdd("BackupIPAddress", _tcpEdaClientCommManager_Backup);
                }
            }
            // The EDA map uses the ELI-style key "ServerCELIIPAddress" even though the field is
            // named ServerC.
            if (lstServers.Count == 0 || lstServers.Contains("ServerCELIIPAddress"))
            {
                if (IPAddress.TryParse(ELIServerC, out iipAddress))
                {
                    // The address string comes from ELIServerC, the same source that the ELI
                    // channel uses.
                    _tcpEdaClientCommManager_ServerC = new TCPCommunicationManager(this, ELIServerC);
                    _tcpEdaClientCommManager_ServerC.InitializeEDACommunication();
                    _KCEGCControllersEDAAddresses.TryAdd("ServerCELIIPAddress", _tcpEdaClientCommManager_ServerC);
                }
            }
            if (lstServers.Count == 0 || lstServers.Contains("ServerDELIIPAddress"))
            {
                if (IPAddress.TryParse(ELIServerD, out iipAddress))
                {
                    _tcpEdaClientCommManager_ServerD = new TCPCommunicationManager(this, ELIServerD);
                    _tcpEdaClientCommManager_ServerD.InitializeEDACommunication();
                    _KCEGCControllersEDAAddresses.TryAdd("ServerDELIIPAddress", _tcpEdaClientCommManager_ServerD);
                }
            }
            if (lstServers.Count == 0 || lstServers.Contains("ServerEELIIPAddress"))
            {
                if (IPAddress.TryParse(ELIServerE, out iipAddress))
                {
                    _tcpEdaClientCommManager_ServerE = new TCPCommunicationManager(this, ELIServerE);
                    _tcpEdaClientCommManager_ServerE.InitializeEDACommunication();
                    _KCEGCControllersEDAAddresses.TryAdd("ServerEELIIPAddress", _tcpEdaClientCommManager_ServerE);
                }
            }
        }
        /// <summary>
        /// Terminates the communication between this.VeldadexES.ServerComponent and the specified
        /// KGC(depends on the primary & backUp IP Address of this.KGC object)
        /// </summary>
        public void TerminateTCPClientCommunication_ELI
            (ReasonOfDisconnect reason, string server=null)
        {
            // Receives each removed manager so that its IP can be matched against the named
            // fields.
            TCPCommunicationManager tcpCommunication = null;
            // A null or empty server name closes every ELI channel. Any other value closes only
            // the manager stored under that key.
            if (string.IsNullOrEmpty(server))
            {
                // The filter drops null entries. It is evaluated lazily while the foreach below
                // runs.
                var connectedKCEGCTCPComms = _KCEGCControllersELIAddresses.Values.Where(tcpCommManager =>
                {
                    if (tcpCommManager != null)
                        return true;
                    else
                        return false;
                });

                // Each manager is told the shutdown reason together with its own IP address.
                foreach (TCPCommunicationManager tcpCommManager in connectedKCEGCTCPComms)
                { tcpCommManager.TerminateELICommunication(reason, tcpCommManager.IPAddress); }
                // The keys are copied into a list first, so removing entries does not change what
                // the loop walks.
                var keys = _KCEGCControllersELIAddresses.Keys.ToList();
               
                for (int i = 0; i < keys.Count; i++)
                {
                    // TryRemove returns false when the key has already gone, and that entry is
                    // then skipped.
                    if (_KCEGCControllersELIAddresses.TryRemove(keys[i], out tcpCommunication))
                    {
                        // The IP is kept so that the field holding this manager can be found after
                        // the local is cleared.
                        string primaryIP = tcpCommunication.IPAddress;
                        tcpCommunication = null;
                        // Only the first field in the order Primary, Backup, C, D, E whose IP
                        // matches is cleared for each removed entry. If Primary and Backup hold
                        // the same IP string, the first removal clears Primary. The second then
                        // fails the Primary null check and clears Backup.
                        if (_tcpClientCommManager_Primary != null && _tcpClientCommManager_Primary.IPAddress == primaryIP)
                        {
                            _tcpClientCommManager_Primary = null;
                        }
                        else if (_tcpClientCommManager_Backup != null && _tcpClientCommManager_Backup.IPAddress == primaryIP)
                        {
                            _tcpClientCommManager_Backup = null;
                        }
                        else if (_tcpClientCommManager_ELIServerC != null && _tcpClientCommManager_ELIServerC.IPAddress == primaryIP)
                        {
                            _tcpClientCommManager_ELIServerC = null;
                        }
                        else if (_tcpClientCommManager_ELIServerD != null && _tcpClientCommManager_ELIServerD.IPAddress == primaryIP)
                        {
                            _tcpClientCommManager_ELIServerD = null;
                        }
                        else if (_tcpClientCommManager_ELIServerE != null && _tcpClientCommManager_ELIServerE.IPAddress == primaryIP)
                        {
                            _tcpClientCommManager_ELIServerE = null;
                        }
                    }
                }
                // The snapshot of keys is dropped once every entry has been handled.
                keys = null;
            }
            else if (_KCEGCControllersELIAddresses.TryGetValue(server, out tcpCommunication) && tcpCommunication != null)
            {
                // The key must be a map key such as "BackupIPAddress". An unknown key or a null
                // entry leaves everything as it was.
                tcpCommunication.TerminateELICommunication(reason, tcpCommunication.IPAddress);
                // The entry is removed only after the manager has been told to end communication.
                _KCEGCControllersELIAddresses.TryRemove(server, out tcpCommunication);
                // The IP of the removed manager picks which named field to clear.
                string primaryIP = tcpCommunication.IPAddress;
                tcpCommunication = null;
                // The same first-match chain as above clears exactly one field, or none if no
                // field holds that IP.
                if (_tcpClientCommManager_Primary != null && _tcpClientCommManager_Primary.IPAddress == primaryIP)
                {
                    _tcpClientCommManager_Primary = null;
                }
                else if (_tcpClientCommManager_Backup != null && _tcpClientCommManager_Backup.IPAddress == primaryIP)
                {
                    _tcpClientCommManager_Backup = null;
                }
                else if (_tcpClientCommManager_ELIServerC != null && _tcpClientCommManager_ELIServerC.IPAddress == primaryIP)
                {
                    _tcpClientCommManager_ELIServerC = null;
                }
                else if (_tcpClientCommManager_ELIServerD != null && _tcpClientCommManager_ELIServerD.IPAddress == primaryIP)
                {
                    _tcpClientCommManager_ELIServerD = null;
                }
                else if (_tcpClientCommManager_ELIServerE != null && _tcpClientCommManager_ELIServerE.IPAddress == primaryIP)
                {
                    _tcpClientCommManager_ELIServerE = null;
                }                
            }
        }
        /// <summary>
        /// Terminates the communication between this.VeldadexES.ServerComponent and the specified
        /// KGC(depends on the primary & backUp IP Address of this.KGC object)
        /// </summary>
        public void TerminateTCPClientCommunication_EDA(ReasonOfDisconnect reason , string server=null)
        {
            // Mirrors the ELI method, but works on the EDA map and the _tcpEdaClientCommManager
            // fields.
            TCPCommunicationManager tcpCommunication = null;
            // A null or empty server name ends every EDA channel. Otherwise only the named key is
            // handled.
            if (string.IsNullOrEmpty(server))
            {
                // Null entries are filtered out lazily, during the foreach that follows.
                var connectedKCEGCTCPComms = _KCEGCControllersEDAAddresses.Values.Where(tcpCommManager =>
                {
                    if (tcpCommManager != null)
                        return true;
                    else
                        return false;
                });

                // Each EDA manager is told the reason and its own IP through
                // TerminateEDACommunication.
                foreach (TCPCommunicationManager tcpCommManager in connectedKCEGCTCPComms)
                { tcpCommManager.TerminateEDACommunication(reason, tcpCommManager.IPAddress); }
                // The key snapshot keeps the removal loop independent of changes to the map.
                var keys = _KCEGCControllersEDAAddresses.Keys.ToList();
                
                for (int i = 0; i < keys.Count; i++)
                {
                    // Keys removed in the meantime make TryRemove return false, and they are
                    // skipped.
                    if (_KCEGCControllersEDAAddresses.TryRemove(keys[i], out tcpCommunication))
                    {
                        string primaryIP = tcpCommunication.IPAddress;
                        tcpCommunication = null;
                        // First-match chain over the EDA fields. Each removed entry clears at most
                        // one field whose IP matches.
                        if (_tcpEdaClientCommManager_Primary != null && _tcpEdaClientCommManager_Primary.IPAddress == primaryIP)
                        {
                            _tcpEdaClientCommManager_Primary = null;
                        }
                        else if (_tcpEdaClientCommManager_Backup != null && _tcpEdaClientCommManager_Backup.IPAddress == primaryIP)
                        {
                            _tcpEdaClientCommManager_Backup = null;
                        }
                        else if (_tcpEdaClientCommManager_ServerC != null && _tcpEdaClientCommManager_ServerC.IPAddress == primaryIP)
                        {
                            _tcpEdaClientCommManager_ServerC = null;
                        }
                        else if (_tcpEdaClientCommManager_ServerD != null && _tcpEdaClientCommManager_ServerD.IPAddress == primaryIP)
                        {
                            _tcpEdaClientCommManager_ServerD = null;
                        }
                        else if (_tcpEdaClientCommManager_ServerE != null && _tcpEdaClientCommManager_ServerE.IPAddress == primaryIP)
                        {
                            _tcpEdaClientCommManager_ServerE = null;
                        }
                    }
                }
                keys = null;
            }
            else if (_KCEGCControllersEDAAddresses.TryGetValue(server, out tcpCommunication) && tcpCommunication != null)
            {
                // A named EDA channel is ended before its entry is removed from the map.
                tcpCommunication.TerminateEDACommunication(reason, tcpCommunication.IPAddress);
                _KCEGCControllersEDAAddresses.TryRemove(server, out tcpCommunication);
                string primaryIP = tcpCommunication.IPAddress;
                tcpCommunication = null;
                // Clears the EDA field, if any, that holds the IP of the manager just removed.
                if (_tcpEdaClientCommManager_Primary != null && _tcpEdaClientCommManager_Primary.IPAddress == primaryIP)
                {
                    _tcpEdaClientCommManager_Primary = null;
                }
                else if (_tcpEdaClientCommManager_Backup != null && _tcpEdaClientCommManager_Backup.IPAddress == primaryIP)
                {
                    _tcpEdaClientCommManager_Backup = null;
                }
                else if (_tcpEdaClientCommManager_ServerC != null && _tcpEdaClientCommManager_ServerC.IPAddress == primaryIP)
                {
                    _tcpEdaClientCommManager_ServerC = null;
                }
                else if (_tcpEdaClientCommManager_ServerD != null && _tcpEdaClientCommManager_ServerD.IPAddress == primaryIP)
                {
                    _tcpEdaClientCommManager_ServerD = null;
                }
                else if (_tcpEdaClientCommManager_ServerE != null && _tcpEdaClientCommManager_ServerE.IPAddress == primaryIP)
                {
                    _tcpEdaClientCommManager_ServerE = null;
                }
            }
        }

        /// <summary>
        /// This method is responsible for stopping the heartbeat timer
        /// </summary>
        public void TerminateHeartBeatTimer()
        {
            // The flag is cleared before the null check, so it is reset even when no timer exists.
            _syncheartbeatInitialized = false;
            if (_heartBeatTimer != null)
            {
                // Disabling first stops further Elapsed events from being raised before the timer
                // is released.
                _heartBeatTimer.Enabled = false;
                // Stop the existing timer and disable.
                _heartBeatTimer.Close();
                // Clean up the resources used by the timer.
                _heartBeatTimer.Dispose();
            }
        }

        /// <summary>
        /// This method is responsible for stopping the HeartBeatTimeout timer
        /// </summary>
        public void TerminateHbTimeOutTimer()
        {
            // The flag is reset whether or not a timeout timer was ever created.
            _syncheartbeatTimeoutInitialized = false;
            if (_heartBeatTimeoutTimer != null)
            {
                // Disabling stops further Elapsed events before Close and Dispose release the
                // timer.
                _heartBeatTimeoutTimer.Enabled = false;
                // Stop the existing timer and disple.
                _heartBeatTimeoutTimer.Close();
                // Clean up the resources used by the timer.
                _heartBeatTimeoutTimer.Dispose();
            }
        }

        /// <summary>
        /// Terminates the communication between this.VeldadexES.ServerComponent and the specified KGC
        /// </summary>
        public static void UnInitialize()
        {
            // One try wraps the whole loop, so an exception for one elevator skips the remaining
            // elevators and UnLoadCache, and is only logged.
            try
            {
                // A null result skips straight to unloading the cache.
                var elevatorSystems = ElevatorSystem.FindAllObjectsES();
                if (elevatorSystems != null)
                {
                    foreach (ElevatorSystem elevator in elevatorSystems)
                    {
                        // With no server name, every ELI channel of this elevator is ended with
                        // the ShutDown reason and removed from the map.
                        elevator.TerminateTCPClientCommunication_ELI(ReasonOfDisconnect.ShutDown);
                        // The status is written on the cached record found by ObjectID, with an
                        // empty server string, and is marked Disconnected.
                        ElevatorSystem.SetELIServerCommunicationStatus(
                        ElevatorSystem.FindElevatorSystemObjectfromCache(elevator.ObjectID),
                        string.Empty,
                        CommunicationStateEnum.Disconnected);
                        // EDA channels are closed after the ELI ones, and their status is then
                        // marked Disconnected the same way.
                        elevator.TerminateTCPClientCommunication_EDA(ReasonOfDisconnect.ShutDown);
                        ElevatorSystem.SetEDAServerCommunicationStatus(
                        ElevatorSystem.FindElevatorSystemObjectfromCache(elevator.ObjectID),
                        string.Empty,
                        CommunicationStateEnum.Disconnected);
                        // Heartbeat and timeout timers are stopped after both channel families
                        // have been closed.
                        elevator.TerminateHeartBeatTimer();
                        elevator.TerminateHbTimeOutTimer();
                    }
                }
                // After this call no further cache callbacks arrive for VeldadexES.
                BaseServerComponent.UnLoadCache(typeof(VeldadexES));
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. Whatever shutdown steps had already run
                // stay done.
                string strLogMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strLogMessage, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion

        #region Private Members - Static
        /// <summary>
        /// This method will called when ever a new Elevator instance is created.
        /// </summary>
        private static void ElevatorSystemCreated(object sender, EventArgs e)
        {
            // Only DataServiceException is caught here. Any other exception goes back to whatever
            // raised this handler.
            try
            {
                // A null sender is ignored, with no log entry.
                if (sender != null)
                {
                    // The sender is cast to CoreDSO and converted to its data-service object, and
                    // anything that is not a VeldadexES becomes null.
                    VeldadexES elevatorSystemDSO =
                        (sender as CoreDSO).ToDataServiceObject() as VeldadexES;
                    if (elevatorSystemDSO != null)
                    {
                        // Template records never get an instance, which matches the filter used in
                        // Initialize.
                        if (!elevatorSystemDSO.Template)
                        {
                            // Unlike InitializeES, a record created at runtime gets its channels
                            // opened straight away on the next line.
                            ElevatorSystem elevator = new ElevatorSystem(elevatorSystemDSO);                            
                            // The ELI channels to all five configured addresses are opened,
                            // because no list is passed. EDA channels are not started here.
                            elevator.InitializeELIChannelTCPCommunication();
                        }
                    }
                }
            }
            catch (DataServiceException dsException)
            {
                // A data-service failure is logged with its message, and no instance is kept for
                // the record.
                string strLogMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.ElevatorSystemCreated().Exception Details: {0}", dsException.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(strLogMessage, System.Diagnostics.EventLogEntryType.Error);
            }
        }        
        #endregion        
    }
}
