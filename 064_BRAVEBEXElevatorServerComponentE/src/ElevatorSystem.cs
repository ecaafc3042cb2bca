/*
 * Represents one configured elevator system on the server side. It learns the system's address
 * from heartbeats, tracks its online state, parses incoming protocol messages, and sends
 * configuration, card-swipe and register-call messages back to that address. Bytes enter through
 * HeartbeatReceived and MessageReceived; MessageReceived acks or naks each non-AckNak message it
 * can parse, then dispatches by command code, and ES status messages trigger a configuration push
 * plus auto-discovery of landings and kiosks. Discovered objects wait in two locked caches until a
 * five-second timer persists them. Static members load the ES cache and use its create, change and
 * delete callbacks to add or remove instances and write communication status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Threading;
using LanneDex.CrossFire.Common.Objects;
using System.Globalization;
using System.Diagnostics;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages.TKMessages;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using MonotonicClockLibrary;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages;
using BRAVEBEX.Enterprise.Common.IxteRex;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using System.Threading.Tasks;
using BRAVEBEX.Enterprise.Elevator.Helper;
using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    /// <summary>
    /// Instances are built from ES data objects and held in BelreRenServerBusinessLogic's
    /// dictionary. Only identity values are kept here; most other state lives in the data-service
    /// cache and is re-read on each property access.
    /// </summary>
    public class ElevatorSystem
    {
        #region Attributes

        /// <summary>
        /// The key for every cache lookup of this system's data object. GroupNumber, Enabled and
        /// both server-address properties re-query the cache by it on every read.
        /// </summary>
        private int _objectID;
        private Guid _guid;
        private int _partitionID;
        /// <summary>
        /// Static, so SetCommunicationMode switches every instance at once. Broadcast accepts
        /// heartbeats from any sender; Unicast accepts them only from an address listed on the ES
        /// configured for the same group.
        /// </summary>
        private static CommunicationModeEnumClass.CommunicationModeEnum communicationMode = CommunicationModeEnumClass.CommunicationModeEnum.Broadcast;

        /// <summary>
        /// Empty until the first accepted heartbeat. It is the destination for every message this
        /// class sends, including each ack and nak.
        /// </summary>
        private string _ipAddress = string.Empty;
        /// <summary>
        /// In-memory copy of the online state. The property setter also pushes each assignment to
        /// the data service; the GroupID change handler writes this field directly, which skips
        /// that push.
        /// </summary>
        private CommunicationStateEnum _communicationStatus;
        private string _serverBroadcastIPAddress = string.Empty;
        private string _serverBroadcastIPSubnetMask = string.Empty;
        /// <summary>
        /// Taken from a monotonic clock, so elapsed-time comparisons are not shifted by wall-clock
        /// changes. It is reset on every heartbeat accepted under the current communication mode.
        /// </summary>
        private MonotonicClockTimeSpan _lastHBRxedTime = MonotonicClockTimeSpan.Now();
        private long init_call_time;
        /// <summary>
        /// 255 has two roles here: it fills every unused slot of a 32-byte landing matrix, and it
        /// is the landing number an ES reports in a status that must be ignored.
        /// </summary>
        private const int ELEVATOR_LANDING_NUM = 255;
        #endregion

        #region AutoDiscovery

        /// <summary>
        /// Created by the first ES status with a valid landing. Each later status pushes its due
        /// time five seconds out, and FlushKioskData parks it after persisting.
        /// </summary>
        System.Threading.Timer _timerForAutoDiscovery = null;
        /// <summary>
        /// Landings created by auto-discovery but not yet persisted, keyed by landing index. The
        /// dictionary is also its own lock object, shared by the timer thread and the receive path.
        /// </summary>
        private Dictionary<int, BelreRenESFloor> _landingsCacheForAutoDiscovery = new Dictionary<int, BelreRenESFloor>();
        /// <summary>
        /// Kiosks awaiting persistence, keyed by kiosk index. Each flush persists them after the
        /// landing cache.
        /// </summary>
        private Dictionary<int, BelreRenESKiosk> _kioskCacheForAutoDiscovery = new Dictionary<int, BelreRenESKiosk>();

        #endregion
        #region Constructor

        /// <summary>
        /// Copies only the identity values. Group, enabled flag and server addresses are read from
        /// the cache when needed, so later cache changes are seen through those properties. The
        /// heartbeat time starts at now, so a new instance counts as just heard from.
        /// </summary>
        public ElevatorSystem(BelreRenES esObject)
        {
            this._objectID = esObject.ObjectID;
            this._guid = esObject.GUID;
            this._partitionID = esObject.PartitionID;
            this._lastHBRxedTime = MonotonicClockTimeSpan.Now();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Looked up in the cache on every read. Returns 0 when the ES is no longer cached for this
        /// object ID.
        /// </summary>
        public int GroupNumber
        {
            get
            {
                BelreRenES esObject = FindElevatorSystemObject(this._objectID);
                if (esObject != null)
                {
                    return esObject.GroupID;
                }
                return 0;
            }
        }

        public int ObjectID
        {
            get
            {
                return this._objectID;
            }
            set
            {
                this._objectID = value;
            }
        }

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// False when the cache holds no object for this ID, which makes MessageReceived drop every
        /// message.
        /// </summary>
        public bool Enabled
        {
            get
            {
                BelreRenES esObject = FindElevatorSystemObject(this._objectID);
                if (esObject != null)
                {
                    return esObject.Enabled;
                }
                return false;
            }
        }

        /// <summary>
        /// Falls back to a fixed default address when the cache holds no object for this ID. In
        /// this class it is only read to build trace text.
        /// </summary>
        public string ServerIPAddress
        {
            get
            {
                BelreRenES esObject = FindElevatorSystemObject(this._objectID);
                if (esObject != null)
                {
                    return esObject.ServerIPAddress;
                }
                return "192.168.0.1";
            }
        }

        /// <summary>
        /// Same fallback pattern as ServerIPAddress, returning a fixed default mask when the object
        /// is missing.
        /// </summary>
        public string ServerIPSubnetMask
        {
            get
            {
                BelreRenES esObject = FindElevatorSystemObject(this._objectID);
                if (esObject != null)
                {
                    return esObject.ServerIPAddressSubnetMask; 
                }
                return "255.255.255.0";
            }
        }

        public MonotonicClockTimeSpan LastHBRxedTime
        {
            get
            {
                return this._lastHBRxedTime;
            }
            set
            {
                this._lastHBRxedTime = value;
            }
        }

        public int PartitionID
        {
            get
            {
                return this._partitionID;
            }
        }

        public CommunicationStateEnum CommunicationStatus
        {
            get { return _communicationStatus; }
            // Every assignment, even of an unchanged value, calls SetOnlineStatus by group. That
            // call writes and journals only when the cached status differs from the new one.
            set
            {
                _communicationStatus = value;
                SetOnlineStatus(GroupNumber, _communicationStatus);
            }
        }

        #region Communication Mode variables and Methods

        /// <summary>
        /// Returns the first ES of the given group that lists IPAddress in any of its five address
        /// slots, or null. Every cached ES is converted to its data object before filtering, so the
        /// cost grows with the number of systems. HeartbeatReceived and its callees may call it
        /// several times for one unicast heartbeat.
        /// </summary>
        public static BelreRenES GetElevatorSystemByGroupAndIP(int GroupNumber, string IPAddress)
        {
            return FindAllElevatorSystems().Select(dso => dso.ToDataServiceObject()).Cast<BelreRenES>().ToList().Where(item => item.GroupID == GroupNumber && (item?.IpAddress1 == IPAddress || item?.IpAddress2 == IPAddress || item?.IpAddress3 == IPAddress || item?.IpAddress4 == IPAddress || item?.IpAddress5 == IPAddress)).FirstOrDefault();
        }

        #endregion

        #endregion
        #region Public Methods
        /// <summary>
        /// Used to update the Elevator System's last heart beat received time.
        /// </summary>
        public void HeartbeatReceived(string IPAddress, byte[] hbBytes, int size)
        {
            // Three steps run in order: refresh the heartbeat time, learn the sender's address,
            // then bring the status online. In Unicast mode each step requires the sender to be
            // listed on this group's ES. A heartbeat from an unlisted sender changes neither time
            // nor address, and when the status is not already On it sets the status Off.
            try
            {
                // Update the Heart Beat Timer no matter what the comm mode is.
                // if ES not in our domain then do not accept the heart beat
                if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                {
                    _lastHBRxedTime = MonotonicClockTimeSpan.Now();
                }
                else if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast && GetElevatorSystemByGroupAndIP(this.GroupNumber, IPAddress) != null)
                {
                    _lastHBRxedTime = MonotonicClockTimeSpan.Now();
                }

                // The address is relearned whenever a heartbeat comes from a different sender. For
                // example, if heartbeats move from address A to address B, every later send and
                // ack goes to B, provided the current mode accepts B.
                if (string.IsNullOrWhiteSpace(_ipAddress) || _ipAddress != IPAddress)
                {
                    if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                    {
                        _ipAddress = IPAddress;
                    }
                    else if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast && GetElevatorSystemByGroupAndIP(this.GroupNumber, IPAddress) != null)
                    {
                        _ipAddress = IPAddress;
                    }

                    // Skips the write while no address has ever been accepted. If a previously
                    // learned address exists and Unicast rejects the new sender, the old address
                    // is written again.
                    if (!String.IsNullOrWhiteSpace(_ipAddress))
                    {
                        SetElevatorIPAddress(GroupNumber, _ipAddress);
                    }
                }

                //If communication status is already online then no need for further processing
                if (CommunicationStatus != CommunicationStateEnum.On)
                {
                    // Broadcast trusts any sender. Unicast defers to
                    // SetOnlineStatusWhenCommModeIsUnicast, which writes On for the matched ES
                    // before the property setter below runs.
                    if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                    {
                        CommunicationStatus = CommunicationStateEnum.On;
                    }
                    else if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast)
                    {
                        //Status will be made online only if unicast comm mode and ES is part of the group Else set the status offline
                        if (SetOnlineStatusWhenCommModeIsUnicast(IPAddress, GroupNumber, CommunicationStateEnum.On))
                        {
                            CommunicationStatus = CommunicationStateEnum.On;
                        }
                        else
                        {
                            CommunicationStatus = CommunicationStateEnum.Off;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.HeartbeatReceived().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Entry point for every non-heartbeat datagram from this ES. The command code is read as
        /// an unsigned 16-bit value at byte offset 4, in the machine's byte order. AckNak replies
        /// from the ES are neither validated nor dispatched here. Every other command is acked or
        /// naked by ValidateMsgNSendAckNak before its handler runs, and unknown codes are acked and
        /// then ignored.
        /// </summary>
        public void MessageReceived(byte[] msgBytes, int size)
        {
            try
            {
                // A disabled system drops messages without sending any ack or nak.
                if (!this.Enabled)
                {
                    return;
                }

                if (msgBytes != null)
                {
                    TKCommands cmd = TKCommands.None;
                    try
                    {
                        cmd = (TKCommands)BitConverter.ToUInt16(msgBytes, 4);
                    }
                    catch (Exception)
                    {
                        // Replies with the packet ID taken from the first four bytes. Any
                        // exception raised while doing so reaches the outer catch.
                        ElleTia.Businesslogic.SendAckNak(_ipAddress, BitConverter.ToUInt32(msgBytes, 0), TKErrorCodes.INVALID_MESSAGE_PROTOCOL);
                    }

                    if (cmd != TKCommands.AckNak)
                    {
                        if (ValidateMsgNSendAckNak(msgBytes))
                        {
                            switch (cmd)
                            {
                                case TKCommands.ESStatus:
                                    {
                                        Trace.WriteLineIf(ElleTia._elevatorTraceSwitchEsStatus.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Received ES status Message from server :" + ServerIPAddress));
                                        ProcessEsStatus(msgBytes);
                                        break;
                                    }
                                case TKCommands.PinEntry:
                                    {
                                        Trace.WriteLineIf(ElleTia._elevatorTraceSwitchEsStatus.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Received Pin Entry Message  from server :" + ServerIPAddress));
                                        ProcessPintEntryMessage(msgBytes);
                                        break;
                                    }
                                case TKCommands.DispatchEvent:
                                    {
                                        ProcessDispatchEvent(msgBytes);
                                        break;
                                    }
                                case TKCommands.ESEvent:
                                    {
                                        ProcessESEvent(msgBytes);
                                        break;
                                    }
                                case TKCommands.SWVersionResponse:
                                    {
                                        ProcessSWVersionResponse(msgBytes);
                                        break;
                                    }
                                default: break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.MessageReceived().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Parses only the header and replies once. It sends OUT_OF_RANGE when any checked field is
        /// out of bounds and NO_ERROR otherwise. Besides the landing range, object number must be
        /// 1–30 and the front/rear flag must be 1 or 2. For example, landing 40, object 31, flag 1
        /// is naked because of the object number. If the header cannot be parsed, no reply is sent
        /// and false is returned.
        /// </summary>
        private bool ValidateMsgNSendAckNak(byte[] msgBytes)
        {
            bool isDataValid = false;
            try
            {
                TKMessageHeader msgHeader = new TKMessageHeader(TKCommands.None);
                msgHeader.DeSerialize(msgBytes);

                // The landing number in this case has to be validated between 1 - 128.
                // This also rejects the invalid landing 255 an ES may send after a reboot.
                if ((msgHeader.LandingNumber > 128) || (msgHeader.LandingNumber < 1) ||
                    (msgHeader.ObjectNumber > 30) || (msgHeader.ObjectNumber < 1) ||
                    ((msgHeader.FrontRearFlag != 2) && (msgHeader.FrontRearFlag != 1)))
                {
                    ElleTia.Businesslogic.SendAckNak(_ipAddress, msgHeader.PacketID, TKErrorCodes.OUT_OF_RANGE);
                }
                else
                {
                    ElleTia.Businesslogic.SendAckNak(_ipAddress, msgHeader.PacketID, TKErrorCodes.NO_ERROR);
                    isDataValid = true;
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ValidateMsgNSendAckNak().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }

            return isDataValid;
        }

        /// <summary>
        /// Configuration is sent before discovery, for the kiosk whose object ID is in the header.
        /// SendESConfiguration sends nothing while that kiosk is unknown or not Connected. So a
        /// first-ever status from a kiosk only discovers it, and a later status can configure it.
        /// </summary>
        private void ProcessEsStatus(byte[] rxData)
        {
            try
            {
                ESStatus objESStatus = new ESStatus();
                objESStatus.DeSerialize(rxData);
                SendESConfiguration(objESStatus.TkMessageHeader.ObjectID);

                // Landing Number of 255 means that this is an invalid status update Ignore it.
                if (!(objESStatus.TkMessageHeader.LandingNumber.Equals(ELEVATOR_LANDING_NUM)))
                {
                    AutoDiscover(objESStatus);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessEsStatus().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Has no try block of its own, so parse failures surface in MessageReceived's catch. The
        /// pin is processed on a thread-pool task, so the receive path returns without waiting for
        /// it. Nothing happens when the kiosk is not found or the pin is null or empty.
        /// </summary>
        private void ProcessPintEntryMessage(byte[] rxData)
        {
            PinEntry pinEntryOp = new PinEntry();
            pinEntryOp.DeSerialize(rxData);

            byte[] pincode = pinEntryOp.pincode;
            // Passes the header's object ID, the same value auto-discovery stores as a kiosk's
            // KioskIndex.
            BelreRenESKiosk kiosk = KioskObject.FindKioskObjectByKioskID(Convert.ToInt32(pinEntryOp.TkMessageHeader.ObjectID));
            if (pincode != null && kiosk != null && pincode.Length > 0)
            {
                ServerObjects.ProcessPinCodeOperation pinProcessObj = new ServerObjects.ProcessPinCodeOperation();
                Task.Run(() =>
                {
                    pinProcessObj.Process(kiosk.ObjectID, pincode, kiosk);
                });
            }
        }

        /// <summary>
        /// Journals the destination a user selected. The group number comes from the message
        /// header, not from this instance.
        /// </summary>
        private void ProcessDispatchEvent(byte[] rxData)
        {
            DispatchEvent dispatchEvent = new DispatchEvent();
            try
            {
                dispatchEvent.DeSerialize(rxData);
                JournalEvents.JornalLandingSelection(dispatchEvent.UserID, dispatchEvent.DestinationLanding, dispatchEvent.TkMessageHeader.GroupNumber, dispatchEvent.DestinationSide);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessDispatchEvent().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Parse failures are logged and swallowed here, so they never reach MessageReceived.
        /// </summary>
        private void ProcessESEvent(byte[] rxData)
        {
            ESEvent objESEvent = new ESEvent();
            try
            {
                objESEvent.DeSerialize(rxData);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessESEvent().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Parse failures are logged and swallowed here, like ProcessESEvent.
        /// </summary>
        private void ProcessSWVersionResponse(byte[] rxData)
        {
            SWVersionResponse swVersionResponse = new SWVersionResponse();
            try
            {
                swVersionResponse.DeSerialize(rxData);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessSWVersionResponse().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Clears the entry that a send registered with AddToSharedTimer, matched on the
        /// acknowledged packet ID.
        /// </summary>
        private void ProcessAcknowledgement(byte[] rxData)
        {
            try
            {
                AckNak objAcknowledgement = new AckNak();
                objAcknowledgement.DeSerialize(rxData);
                SharedTimerLogic.Instance.RemoveFromSharedTimer(objAcknowledgement.PacketID);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessAcknowledgement().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Builds the full landing matrix for one kiosk and sends it to the ES, but only when the
        /// kiosk exists and reports Connected. The matrix is the kiosk's default matrix merged with
        /// its schedules, then overlaid with active manual actions for the kiosk's elevator.
        /// DedMode carries the kiosk's active operation mode. Each send gets a fresh packet ID and
        /// is registered with the shared timer under it, where ProcessAcknowledgement can clear it.
        /// </summary>
        public void SendESConfiguration(uint objectID)
        {
            try
            {
                // Thirty-two bytes of 255 form the all-unused matrix. The kiosk branch replaces it
                // with the aggregated matrix before anything is sent.
                byte[] LandingMatrix = new byte[32];
                for (int i = 0; i < 32; i++)
                {
                    LandingMatrix[i] = ELEVATOR_LANDING_NUM;
                }
                BelreRenESKiosk kioskObject = KioskObject.FindKioskObjectByKioskID(Convert.ToInt32(objectID));
                if (kioskObject != null && kioskObject.CommunicationStatus == CommunicationStateEnum.Connected)
                {
                    BelreRenESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(kioskObject.DefaultLandingMatrixID);
                    var sch = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kioskObject.ObjectID);
                    LandingMatrix = Utilities.Helper.AggregateLandingMatricesForSchedules(sch, defaultLandingMatrix);
                    
                    // Apply Manual action to the entire Elevator except for the uploaded floor
                    LandingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(LandingMatrix, kioskObject.ElevatorObjectID);

                    // The header object ID is the kiosk index exactly as received in the status
                    // message.
                    ESConfiguration objESConfig = new ESConfiguration
                    {
                        TkMessageHeader = { ObjectID = objectID, PacketID = BelreRenServerBusinessLogic.GetPacketID },
                        DedMode = (byte)ScheduleOperationMode.FindActiveOperationMode(kioskObject.ObjectID, GroupingType.None),
                        LandingMatrix = LandingMatrix
                    };
                    byte[] b = objESConfig.Serialize();
                    CommunicationManager.SendMessageToES(this._ipAddress, b);
                    // Registered after the send with the same bytes and packet ID, so the entry
                    // can be matched to the ES's AckNak for that packet.
                    SharedTimerLogic.Instance.AddToSharedTimer(_ipAddress, b, objESConfig.TkMessageHeader.PacketID);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.SendESConfiguration().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }
        /// <summary>
        /// Same flow as SendESConfiguration(uint), except that the operation mode is looked up with
        /// the given schedule ID as well as the kiosk.
        /// </summary>
        public void SendScheduledESConfiguration(uint objectID, int scheduleId)
        {
            try
            {
                byte[] LandingMatrix = new byte[32];
                for (int i = 0; i < 32; i++)
                {
                    LandingMatrix[i] = ELEVATOR_LANDING_NUM;
                }
                BelreRenESKiosk kioskObject = KioskObject.FindKioskObjectByKioskID(Convert.ToInt32(objectID));
                if (kioskObject != null && kioskObject.CommunicationStatus == CommunicationStateEnum.Connected)
                {
                    BelreRenESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(kioskObject.DefaultLandingMatrixID);
                    var sch = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kioskObject.ObjectID);
                    LandingMatrix = Utilities.Helper.AggregateLandingMatricesForSchedules(sch, defaultLandingMatrix);

                    // Apply Manual action to the entire Elevator except for the uploaded floor
                    LandingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(LandingMatrix, kioskObject.ElevatorObjectID);

                    ESConfiguration objESConfig = new ESConfiguration
                    {
                        TkMessageHeader = { ObjectID = objectID, PacketID = BelreRenServerBusinessLogic.GetPacketID },
                        DedMode = (byte)ScheduleOperationMode.FindActiveOperationMode(kioskObject.ObjectID, scheduleId, GroupingType.None),
                        LandingMatrix = LandingMatrix
                    };
                    byte[] b = objESConfig.Serialize();
                    CommunicationManager.SendMessageToES(this._ipAddress, b);
                    SharedTimerLogic.Instance.AddToSharedTimer(_ipAddress, b, objESConfig.TkMessageHeader.PacketID);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.SendESConfiguration().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }
        /// <summary>
        /// Variant that applies one landing's override. Unlike the other two senders, it does not
        /// require the kiosk to be Connected. After the manual-action overlay it calls
        /// GetOverrideStatusLandingMatrix for landingIndex and actionType, so that override is the
        /// last change made to the matrix.
        /// </summary>
        public void SendESConfiguration(uint objectID, int landingIndex, BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus actionType)
        {
            try
            {
                byte[] LandingMatrix = new byte[32];
                for (int i = 0; i < 32; i++)
                {
                    LandingMatrix[i] = ELEVATOR_LANDING_NUM;
                }
                BelreRenESKiosk kioskObject = KioskObject.FindKioskObjectByKioskID(Convert.ToInt32(objectID));
                if (kioskObject != null)
                {
                    BelreRenESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(kioskObject.DefaultLandingMatrixID);
                    var sch = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kioskObject.ObjectID);
                    LandingMatrix = Utilities.Helper.AggregateLandingMatricesForSchedules(sch, defaultLandingMatrix);
                    // Apply Manual action to the entire Elevator except for the uploaded floor
                    LandingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(LandingMatrix, kioskObject.ElevatorObjectID);
                    LandingMatrix = ManualActionServerObject.GetOverrideStatusLandingMatrix(LandingMatrix, landingIndex, actionType);

                    ESConfiguration objESConfig = new ESConfiguration();
                    objESConfig.TkMessageHeader.ObjectID = objectID;
                    objESConfig.TkMessageHeader.PacketID = BelreRenServerBusinessLogic.GetPacketID;
                    objESConfig.DedMode = (byte)ScheduleOperationMode.FindActiveOperationMode(kioskObject.ObjectID, GroupingType.None);
                    objESConfig.LandingMatrix = LandingMatrix;
                    byte[] b = objESConfig.Serialize();
                    CommunicationManager.SendMessageToES(this._ipAddress, b);
                    SharedTimerLogic.Instance.AddToSharedTimer(_ipAddress, b, objESConfig.TkMessageHeader.PacketID);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.SendESConfiguration().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Sends one card-swipe reply carrying the caller's landing matrix. SwipeValidity is passed
        /// through as given, and special features are looked up for the user at kiosk
        /// kioskobjectId. Unlike the configuration sends, the shared-timer entry is tagged as
        /// CardSwipe and carries initCallTime.
        /// </summary>
        public void SendCardSwipe(uint UserID, byte SwipeValidity, int KioskID, byte[] LandingMatrix, long initCallTime, int kioskobjectId)
        {
            try
            {
                CardSwipe objCardSwipe = new CardSwipe()
                {
                    LandingMatrix = LandingMatrix,
                    SwipeValidity = SwipeValidity,
                    UserID = UserID,
                    TkMessageHeader = { ObjectID = Convert.ToUInt32(KioskID) },
                    SpecialFeatures = JournalEvents.Usertype(kioskobjectId,Convert.ToInt32(UserID)),
                    SelectedElevator = 0x00,
                    CarPreference = 0x00
                };
                // The packet ID is assigned after the initializer, just before serializing, so
                // each swipe gets its own ID.
                objCardSwipe.TkMessageHeader.PacketID = BelreRenServerBusinessLogic.GetPacketID;
                byte[] b = objCardSwipe.Serialize();

                CommunicationManager.SendMessageToES(this._ipAddress, b);
                SharedTimerLogic.Instance.AddToSharedTimer(_ipAddress, b, objCardSwipe.TkMessageHeader.PacketID, Enums.MessageType.CardSwipe, initCallTime);

                // The queue counter is decremented only after the send and registration complete.
                // If either throws, the catch below logs the error without decrementing.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.SendCardSwipe().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Register-call counterpart of SendCardSwipe. Instead of a matrix, it sends one
        /// destination landing and side, plus a walk time from configuration. Unlike SendCardSwipe,
        /// it decrements the queue counter first, before anything in the send can fail.
        /// </summary>
        public void SendRegisterCallCardSwipe(uint UserID, byte SwipeValidity, int KioskID, byte DestinationFloor, byte DestinationSide, long initCallTime, int elevatorobjectId)
        {
            try
            {
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }

                // WalkTime is cast to a byte without a range check, so the configured seconds must
                // lie in 0–255. The cast keeps the low eight bits; for example, 300 becomes 44.
                RegisterCall objCardSwipe = new RegisterCall()
                {
                    SwipeValidity = SwipeValidity,
                    UserID = UserID,
                    TkMessageHeader = { ObjectID = Convert.ToUInt32(KioskID) },
                    DestinationLanding = DestinationFloor,
                    DestinationSide = DestinationSide,
                    SpecialFeatures = JournalEvents.GetUsertype(elevatorobjectId, Convert.ToInt32(UserID)),
                    SelectedElevator = 0x00,
                    CarPreference = 0x00,
                    WalkTime = (byte)AppConfigReader.WalkTimeInSeconds,
                    SubGroup = 0x00,
                };
                objCardSwipe.TkMessageHeader.PacketID = BelreRenServerBusinessLogic.GetPacketID;
                byte[] b = objCardSwipe.Serialize();

                CommunicationManager.SendMessageToES(this._ipAddress, b);
                SharedTimerLogic.Instance.AddToSharedTimer(_ipAddress, b, objCardSwipe.TkMessageHeader.PacketID, Enums.MessageType.CardSwipe, initCallTime);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.SendCardSwipe().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// No packet ID is assigned and nothing is registered with the shared timer, so no
        /// acknowledgement is tracked for this request. The ES's SWVersionResponse is handled in
        /// MessageReceived.
        /// </summary>
        public void SendRequestSWVersion()
        {
            try
            {
                RequestSWVersion reqSwVersion = new RequestSWVersion();
                CommunicationManager.SendMessageToES(this._ipAddress, reqSwVersion.Serialize());
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.SendRequestSWVersion().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread every five seconds while discovery is
        /// active. Landings are persisted before kiosks. CreateKiosk only caches a kiosk whose
        /// landing was still cached, so that landing reaches the data service in the same flush or
        /// an earlier one. Afterwards the timer is parked until AutoDiscover restarts it.
        /// </summary>
        private void FlushKioskData(Object objectStateInfo)
        {
            try
            {
                // Each cache stays locked for its whole persist-and-clear pass. An entry added
                // concurrently from the receive path waits for the lock, so it is never cleared
                // before being persisted.
                lock (_landingsCacheForAutoDiscovery)
                {
                    foreach (BelreRenESFloor landing in this._landingsCacheForAutoDiscovery.Values)
                    {
                        ClientServerConnection.Instance.PersistObject(landing, null);
                    }
                    this._landingsCacheForAutoDiscovery.Clear();
                }

                lock (_kioskCacheForAutoDiscovery)
                {
                    foreach (BelreRenESKiosk kiosk in this._kioskCacheForAutoDiscovery.Values)
                    {
                        ClientServerConnection.Instance.PersistObject(kiosk, null);
                    }
                    this._kioskCacheForAutoDiscovery.Clear();
                }

                //stop the timer for now, it will be restarted on the next ES status...
                _timerForAutoDiscovery.Change(Timeout.Infinite, Timeout.Infinite);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FlushKioskData().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// The first landing for an index wins. A second one with the same LandingIndex is dropped
        /// rather than replacing the one already waiting to be persisted.
        /// </summary>
        private void AddLandingToCache(BelreRenESFloor landing)
        {
            lock (_landingsCacheForAutoDiscovery)
            {
                if (!this._landingsCacheForAutoDiscovery.ContainsKey(landing.LandingIndex))
                {
                    this._landingsCacheForAutoDiscovery[landing.LandingIndex] = landing;
                }
            }
        }

        /// <summary>
        /// The first kiosk per KioskIndex wins, and a later kiosk with the same index is dropped
        /// while the first is still pending.
        /// </summary>
        private void AddKioskToCache(BelreRenESKiosk kiosk)
        {
            lock (_kioskCacheForAutoDiscovery)
            {
                if (!this._kioskCacheForAutoDiscovery.ContainsKey(kiosk.KioskIndex))
                {
                    this._kioskCacheForAutoDiscovery[kiosk.KioskIndex] = kiosk;
                }
            }
        }

        /// <summary>
        /// Returns the pending, not-yet-persisted landing for this number, or null. AutoDiscover
        /// checks it after the data-service lookup, so a landing reported again within the flush
        /// window is not created twice.
        /// </summary>
        public BelreRenESFloor GetLandingFromCache(int landingNumber)
        {
            lock (_landingsCacheForAutoDiscovery)
            {
                if (this._landingsCacheForAutoDiscovery.ContainsKey(landingNumber))
                {
                    return this._landingsCacheForAutoDiscovery[landingNumber];
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the pending kiosk for this index, or null. DiscoverKiosk checks it after the
        /// data-service lookup to avoid creating a second kiosk before the flush.
        /// </summary>
        public BelreRenESKiosk GetKioskFromCache(int kioskIndex)
        {
            lock (_kioskCacheForAutoDiscovery)
            {
                if (this._kioskCacheForAutoDiscovery.ContainsKey(kioskIndex))
                {
                    return this._kioskCacheForAutoDiscovery[kioskIndex];
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Same lookup as GetLandingFromCache. CreateKiosk uses it to decide whether the kiosk must
        /// wait for its landing's flush.
        /// </summary>
        private BelreRenESFloor FindLandingInCache(int landingIndex)
        {
            lock (_landingsCacheForAutoDiscovery)
            {
                if (this._landingsCacheForAutoDiscovery.ContainsKey(landingIndex))
                {
                    return this._landingsCacheForAutoDiscovery[landingIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// Each valid ES status resets the flush timer to five seconds, so a burst of statuses is
        /// flushed once, five seconds after the last one. The landing is looked up in the data
        /// service by this elevator's GUID and landing number, then in the pending cache, and is
        /// created and cached unpersisted only when both miss. The kiosk is then discovered against
        /// that landing.
        /// </summary>
        private void AutoDiscover(ESStatus objESStatus)
        {
            try
            {
                //start the timer - if it isn't already running
                if (_timerForAutoDiscovery == null)
                {
                    _timerForAutoDiscovery = new Timer(FlushKioskData, null, 5000, 5000);
                }
                else
                {
                    // Change(5000, 5000) both restarts a parked timer and postpones a pending
                    // tick. For example, statuses at 0 s, 2 s and 4 s produce one flush at 9 s.
                    _timerForAutoDiscovery.Change(5000,5000);
                }

                int landingNumber = Convert.ToInt32(objESStatus.TkMessageHeader.LandingNumber);

                BelreRenESFloor landing = FloorObject.FindFloorObjectByElevatorGUIDAndLanding(this.Guid, landingNumber);
                if (landing == null)
                {
                    //See if the landing was created in the recent past...
                    landing = this.GetLandingFromCache(landingNumber);
                    if (landing == null)
                    {
                        landing = this.CreateLanding(objESStatus);

                        //Cache the landing...
                        AddLandingToCache(landing);
                    }
                }

                if (landing != null)
                {
                    this.DiscoverKiosk(landing, objESStatus);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.AutoDiscover().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Creates the data object in memory only; the caller caches it and FlushKioskData persists
        /// it. The name is the landing number as text, so landing 12 becomes "12", and the folder
        /// is the elevator's object ID. Returns null if creation throws.
        /// </summary>
        private BelreRenESFloor CreateLanding(ESStatus objESStatus)
        {
            BelreRenESFloor esfloor = null;
            try
            {
                esfloor = ClientServerConnection.Instance.CreateObject(typeof(BelreRenESFloor)) as BelreRenESFloor;
                esfloor.LandingIndex = Convert.ToInt32(objESStatus.TkMessageHeader.LandingNumber);
                esfloor.Name = objESStatus.TkMessageHeader.LandingNumber.ToString();
                esfloor.ElevatorGUID = this.Guid;
                esfloor.ElevatorObjectID = this.ObjectID;
                esfloor.PartitionID = this.PartitionID;
                esfloor.FolderID = this.ObjectID;
                esfloor.GUID = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.CreateLanding().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
            return esfloor;
        }

        /// <summary>
        /// A kiosk already in the data service only gets its online status refreshed from the
        /// status message. A pending cached kiosk is left untouched, and an unknown one is created.
        /// </summary>
        private void DiscoverKiosk(BelreRenESFloor landing, ESStatus objESStatus)
        {
            try
            {
                int kioskIndex = Convert.ToInt32(objESStatus.TkMessageHeader.ObjectID);
                BelreRenESKiosk kiosk = KioskObject.FindAllKioskObjectsByElevatorAndLandingGuid(this.Guid, landing.GUID, kioskIndex);
                if (kiosk == null)
                {
                    // Check kiosk is available in cache
                    kiosk = GetKioskFromCache(kioskIndex);
                    if (kiosk == null)
                    {
                        // Create kiosk
                        kiosk = CreateKiosk(objESStatus, landing);
                    }
                }
                else
                {
                    // The status is mapped by GetCommunicationStatus from the ES status field and
                    // applied with the header's group number.
                    KioskObject.SetOnlineStatus(Convert.ToInt32(objESStatus.TkMessageHeader.ObjectID), Utilities.Helper.GetCommunicationStatus(objESStatus.Status), (int)objESStatus.TkMessageHeader.GroupNumber);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.DiscoverKiosk().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// The name encodes group, landing, object number and side. For example, group 3, landing
        /// 12, object 4, flag 1 gives Kiosk_3.12.4.F, and any flag other than 1 gives R. DeviceGUID
        /// is set to the elevator's GUID, and the kiosk starts Enabled with the status reported by
        /// the ES.
        /// </summary>
        private BelreRenESKiosk CreateKiosk(ESStatus objESStatus, BelreRenESFloor belreRenESFloor)
        {
            BelreRenESKiosk esKiosk = null;
            try
            {
                esKiosk = ClientServerConnection.Instance.CreateObject(typeof(BelreRenESKiosk)) as BelreRenESKiosk;
                esKiosk.Name = "Kiosk_" + objESStatus.TkMessageHeader.GroupNumber + "." +
                               objESStatus.TkMessageHeader.LandingNumber + "." + objESStatus.TkMessageHeader.ObjectNumber +
                               "." + (objESStatus.TkMessageHeader.FrontRearFlag == 1
                               ? "F" : "R");
                esKiosk.KioskIndex = Convert.ToInt32(objESStatus.TkMessageHeader.ObjectID);
                esKiosk.ElevatorGUID = this.Guid;
                esKiosk.LandingGUID = belreRenESFloor.GUID;

                esKiosk.LandingObjectID = belreRenESFloor.ObjectID;
                esKiosk.Enabled = true;
                esKiosk.ElevatorObjectID = this.ObjectID;
                esKiosk.PartitionID = this.PartitionID;
                esKiosk.DeviceGUID = this.Guid;
                esKiosk.CommunicationStatus = Utilities.Helper.GetCommunicationStatus(objESStatus.Status);
                // A kiosk whose landing is still pending is cached, so both are persisted in one
                // flush with the landing first. Otherwise the landing already exists and the kiosk
                // is persisted at once.
                if (FindLandingInCache(belreRenESFloor.LandingIndex) != null)
                {
                    AddKioskToCache(esKiosk);
                }
                else
                {
                    ClientServerConnection.Instance.PersistObject(esKiosk, null);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.CreateKiosk().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
            return esKiosk;
        }

        /// <summary>
        /// Queues swipe processing on ElleTia's high-priority scheduler and returns. This catch
        /// sees only scheduling failures; errors in the work itself are handled inside ProcessLM.
        /// </summary>
        public void ProcessLandingMatrix(uint personalID, int KioskIndex, int kioskObjectID, int DefaultLandingID, JournalLogMessageTypes cardSwipeMessageType, byte messageTypeByte, long initCallTime)
        {
            try
            {
                Task.Factory.StartNew(() => ProcessLM(personalID, KioskIndex, kioskObjectID, DefaultLandingID, cardSwipeMessageType, messageTypeByte, initCallTime), System.Threading.CancellationToken.None,
                      TaskCreationOptions.None, ElleTia.HighPriorityTask);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLandingMatrix().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }
        /// <summary>
        /// Same scheduling as ProcessLandingMatrix, for register calls handled by ProcessRC.
        /// </summary>
        public void ProcessRegisterCall(uint personalID, int KioskIndex, JournalLogMessageTypes cardSwipeMessageType, byte messageTypeByte, long initCallTime)
        {
            try
            {
                Task.Factory.StartNew(() => ProcessRC(personalID, KioskIndex, cardSwipeMessageType, messageTypeByte, initCallTime), System.Threading.CancellationToken.None,
                      TaskCreationOptions.None, ElleTia.HighPriorityTask);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessRegisterCall().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Builds the landing matrix for one card swipe and sends it. For a Clearance swipe it
        /// merges the person's clearance matrices on this elevator with the kiosk's default matrix,
        /// then applies the kiosk's schedules; for other swipe types all three inputs are passed as
        /// null. Members of the elevator's exemption group get the unsecure overlay and everyone
        /// else gets the manual-action overlay. Without a cached elevator, no overlay is applied.
        /// messageTypeByte becomes the swipe validity byte.
        /// </summary>
        private void ProcessLM(uint personalID, int KioskIndex, int kioskObjectID, int DefaultLandingID, JournalLogMessageTypes cardSwipeMessageType, byte messageTypeByte, long initCallTime)
        {
            try
            {
                bool IsException = false;
                CoreDSO[] clearance = null;
                CoreDSO[] schedule = null;
                BelreRenESDefaultLandingMatrix DefaultLanding = null;
                if (ESPerformanceCounters._CPUDatabasePerformanceAggregate != null)
                {
                    ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                }
                if (cardSwipeMessageType == JournalLogMessageTypes.Clearance)
                {
                    clearance = ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixForPersonnel(personalID, _objectID);
                    DefaultLanding = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(DefaultLandingID);
                    schedule = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kioskObjectID);
                }

                byte[] LandingMatrix = Utilities.Helper.AggregateLandingMatrices(clearance, DefaultLanding);
                byte[] LandingMatrixWithSchedule = Utilities.Helper.AggregateLandingMatricesForSchedules(schedule, LandingMatrix);
                // Apply Manual action to the entire Elevator except for the uploaded floor
                BelreRenES elevator = ElevatorSystem.FindElevatorSystemObject(_objectID);
                if (elevator!=null)
                {
                    if (elevator.ExemptionGroup > 0)
                    {
                        CoreDSO[] grp = GroupObject.FindGroupMembers(elevator.ExemptionGroup);
                        if (grp != null && grp.Count() >= 1)
                        {
                            // Membership means personalID equals a member's TargetObjectID. One
                            // match is enough, and further matches change nothing.
                            foreach (var groups in grp.Where(groupSel => personalID == (int)groupSel["TargetObjectID"]))
                            {
                                IsException = true;
                            }
                        }
                    }

                    if (!IsException)
                    {
                        LandingMatrixWithSchedule = ManualActionServerObject.GetActiveManualActionLandingMatrix(LandingMatrixWithSchedule, elevator.ObjectID);
                    }
                    else
                    {
                        LandingMatrixWithSchedule = ManualActionServerObject.GetActiveUnSecureLandingMatrix(LandingMatrixWithSchedule, elevator.ObjectID);
                    }
                }
                

                if (ESPerformanceCounters._CPUDatabasePerformanceAggregate != null)
                {
                    if (ESPerformanceCounters._AverageDurationBaseForCPUDatabase != null)
                    {
                        // Elapsed time is DateTime.UtcNow.Ticks minus initCallTime, so
                        // initCallTime must be in UTC ticks. One millisecond is 10,000 ticks, so a
                        // 15 ms lookup adds 150,000.
                        ESPerformanceCounters._CPUDatabasePerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                        ESPerformanceCounters._AverageDurationBaseForCPUDatabase.Increment();
                        ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                    }
                }

                SendCardSwipe(personalID, messageTypeByte, KioskIndex, LandingMatrixWithSchedule, initCallTime, kioskObjectID);

                if (ESPerformanceCounters._NetworkPerformanceAggregate != null)
                {
                    if (ESPerformanceCounters._AverageDurationBaseForCLMFetch != null)
                    {
                        // Measured after SendCardSwipe, so this aggregate covers the lookups plus
                        // the send.
                        ESPerformanceCounters._NetworkPerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime); ;
                        ESPerformanceCounters._AverageDurationBaseForCLMFetch.Increment();
                        ESPerformanceCounters._NetworkPerformanceAggregate.NextValue();
                    }
                }
            }
            catch (Exception ex)
            {
                // Releases the queue counter when ProcessLM itself throws before the swipe is
                // sent.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLM().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }
        /// <summary>
        /// Register-call counterpart of ProcessLM. It sends only when the elevator is cached and
        /// the person has at least one clearance record, so non-Clearance swipes send nothing. The
        /// destination is the home floor and side of the first clearance record whose HomeFloor is
        /// nonzero. If there is none, landing 0 is sent with the side derived from side value 0.
        /// </summary>
        private void ProcessRC(uint personalID, int KioskIndex, JournalLogMessageTypes cardSwipeMessageType, byte messageTypeByte, long initCallTime)
        {
            try
            {
                CoreDSO[] clearance = null;
                int homefloor = 0;
                int homefloorside = 0;
                int destinationside = 0;
                bool IsException = false;
              
                if (ESPerformanceCounters._CPUDatabasePerformanceAggregate != null)
                {
                    ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                }
                if (cardSwipeMessageType == JournalLogMessageTypes.Clearance)
                {
                    clearance = ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixForPersonnel(personalID, _objectID);
                }
                var elevator = ElevatorSystem.FindElevatorSystemObject(_objectID);
                if (elevator != null)
                {
                    if (clearance != null && clearance.Count() >= 1)
                    {
                        // Records with HomeFloor 0 are skipped. The query is lazy and is evaluated
                        // by FirstOrDefault below.
                        var clearanceFloor = clearance.Where(des => (((BelreRenESClearanceLandingMatrix)des.ToDataServiceObject()).HomeFloor != 0));
                        if (clearanceFloor != null)
                        {
                            var singleClearanceFloor = clearanceFloor.FirstOrDefault();
                            if (singleClearanceFloor != null)
                            {
                                homefloor = ((BelreRenESClearanceLandingMatrix) singleClearanceFloor.ToDataServiceObject()).HomeFloor;
                                homefloorside = (int)((BelreRenESClearanceLandingMatrix) singleClearanceFloor.ToDataServiceObject()).HomeFloorSide;
                            }
                        }
                        
                        if (elevator.ExemptionGroup > 0)
                        {
                            CoreDSO[] grp = GroupObject.FindGroupMembers(elevator.ExemptionGroup);
                            if (grp != null && grp.Count()>=1)
                            {
                                foreach (var groups in grp.Where(groupSel => personalID == (int)groupSel["TargetObjectID"]))
                                {
                                    IsException = true;
                                }
                            }
                        }

                        // Only non-exempt people have their home floor checked against manual
                        // actions. When CheckFloor matches, the call goes out with landing 0 and
                        // validity byte 1; exempt people keep their home floor and validity byte.
                        if (!IsException)
                        {
                            var floor = FloorObject.FindFloorObjectByLanding(homefloor, elevator.GUID);
                            if ((floor != null) && (ManualActionServerObject.CheckFloor(homefloor, floor.ObjectID)))
                            {
                                // If the Landing Matrix doesn't have permission to this Landing, enable Call Registration
                                messageTypeByte = 0x1;
                                homefloor = 0;
                            }
                        }
                        
                        if (ESPerformanceCounters._CPUDatabasePerformanceAggregate != null)
                        {
                            if (ESPerformanceCounters._AverageDurationBaseForCPUDatabase != null)
                            {
                                ESPerformanceCounters._CPUDatabasePerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                                ESPerformanceCounters._AverageDurationBaseForCPUDatabase.Increment();
                                ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                            }
                        }
                        // The numeric side is turned into its FloorSide name, and SetKioskSide
                        // maps that name to the value the message carries.
                        destinationside = Utilities.Helper.SetKioskSide(((FloorSide)homefloorside).ToString());

                        SendRegisterCallCardSwipe(personalID, messageTypeByte, KioskIndex, (byte)homefloor, (byte)destinationside, initCallTime, elevator.ObjectID);
                        if (ESPerformanceCounters._NetworkPerformanceAggregate != null)
                        {
                            if (ESPerformanceCounters._AverageDurationBaseForCLMFetch != null)
                            {
                                ESPerformanceCounters._NetworkPerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                                ESPerformanceCounters._AverageDurationBaseForCLMFetch.Increment();
                                ESPerformanceCounters._NetworkPerformanceAggregate.NextValue();
                            }
                        }
                    }
                }   
            }
            catch (Exception ex)
            {
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLM().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }

        }
        
        #endregion

        #region SiteMinder Event Handlers
        /// <summary>
        /// Created once and held statically, so the same delegate instances are handed to the cache
        /// filter in Initialize.
        /// </summary>
        private static EventHandler customCreatedCallback = new EventHandler(ElevatorSystemCreated);
        private static EventHandler customChangedCallback = new EventHandler(ElevatorSystemChanged);
        private static EventHandler customDeletedCallback = new EventHandler(ElevatorSystemDeleted);

        /// <summary>
        /// Because the field is static, this applies to every instance. Later heartbeats and IP
        /// updates use the new mode.
        /// </summary>
        public static void SetCommunicationMode(CommunicationModeEnumClass.CommunicationModeEnum currentCommunicationMode)
        {
            communicationMode = currentCommunicationMode;
        }

        /// <summary>
        /// Loads every non-template ES into the server cache in a single page and keeps it live, so
        /// the three callbacks fire on later creates, changes and deletes. InitializeES must run
        /// after LoadCache, because it builds one instance per system read from that cache.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                CacheFilter filter = new CacheFilter();
                filter.TypeFullName = typeof(BelreRenES).FullName;
                filter.WhereClause = "Template=?";
                filter.Arguments = new object[] { false };
                filter.PageNumber = 1;
                filter.PageSize = Int32.MaxValue;
                filter.KeepLive = true;

                filter.customCreatedCallback = customCreatedCallback;
                filter.customChangedCallback = customChangedCallback;
                filter.customDeletedCallback = customDeletedCallback;

                BaseServerComponent.LoadCache(filter);

                //Inialize Elevator objects at cache setup..
                InitializeES();
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.InitializeElevatorSystems().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Adds an instance for every cached ES without checking Enabled, unlike
        /// ElevatorSystemCreated, which adds only enabled ones. Disabled instances then drop
        /// messages through the Enabled check.
        /// </summary>
        public static void InitializeES()
        {
            try
            {
                CoreDSO[] GroupESObjects = FindAllElevatorSystems();
                if (GroupESObjects != null)
                {
                    foreach (CoreDSO dso in GroupESObjects)
                    {
                        ElevatorSystem tempESObject = new ElevatorSystem(dso.ToDataServiceObject() as BelreRenES);
                        BelreRenServerBusinessLogic.AddToESDictionary(tempESObject);
                    }
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.InitializeES().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Releases the ES cache loaded by Initialize. Instances already in the business-logic
        /// dictionary are not removed here.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(BelreRenES));
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.UnInitialize().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Adds an instance only for a non-template, enabled system. Only DataServiceException is
        /// caught here; other exceptions leave the handler.
        /// </summary>
        private static void ElevatorSystemCreated(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    BelreRenES tempESObject = ((CoreDSO)sender).ToDataServiceObject() as BelreRenES;
                    if (tempESObject != null && tempESObject.Template == false && tempESObject.Enabled)
                    {
                        ElevatorSystem esObject = new ElevatorSystem(tempESObject);
                        BelreRenServerBusinessLogic.AddToESDictionary(esObject);
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}",ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Handles each changed property in turn. Address changes restart heartbeat handling,
        /// Enabled adds or removes the instance, GroupID and disabling force the status Off, and an
        /// Off-to-On or Unknown-to-On status change replays active event schedules, manual actions
        /// and this elevator's schedule actions. Template objects are ignored.
        /// </summary>
        private static void ElevatorSystemChanged(object sender, System.EventArgs eventArgs)
        {
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                BelreRenES tempESObject = ((CoreDSO)sender).ToDataServiceObject() as BelreRenES;
                if (tempESObject == null)
                {
                    return;
                }
                ObjectChangedEventArgs args = eventArgs as ObjectChangedEventArgs;
                if (!tempESObject.Template)
                {
                    foreach (PropertyChangedEventArgs property in args.ChangedProperties)
                    {
                        if (property.Property == "ServerIPAddress" || property.Property == "ServerIPAddressSubnetMask")
                        {
                            // A null new value does not restart the heartbeat.
                            if (property.NewValue != null)
                            {
                                //restart the heartbeat with the new masterIP address
                                BelreRenServerBusinessLogic.ReInitializeHeartBeat();
                            }
                        }
                        else if (property.Property == "IpAddress1"
                                || property.Property == "IpAddress2"
                                || property.Property == "IpAddress3"
                                || property.Property == "IpAddress4"
                                ||property.Property =="IpAddress5")
                        {
                            if (property.NewValue != null)
                            {
                                BelreRenServerBusinessLogic.ReInitializeHeartBeat();
                            }
                        }
                        else if (property.Property == "Enabled")
                        {
                            // Re-enabling creates a fresh instance, so its learned IP and
                            // in-memory status start over.
                            if ((bool)property.NewValue)
                            {
                                ElevatorSystem esObject = new ElevatorSystem(tempESObject);
                                BelreRenServerBusinessLogic.AddToESDictionary(esObject);
                            }
                            else
                            {
                                // The stored status is forced Off first. SetOnlineStatus then
                                // journals the offline event and marks the kiosks Off, and finally
                                // the instance is removed from the dictionary.
                                ClientServerConnection.Instance.UpdateObject(tempESObject.ObjectKey, new string[] { "CommunicationStatus" }, new object[] { Convert.ToInt32(CommunicationStateEnum.Off) });
                                SetOnlineStatus(tempESObject, CommunicationStateEnum.Off);
                                BelreRenServerBusinessLogic.RemoveFromESDictionary(tempESObject.ObjectID);
                            }
                        }
                        else if (property.Property == "GroupID")
                        {
                            // A group change forces the system offline, the running system's own status
                            // too. Heartbeats are matched by group, so the new group brings it back online.
                            ClientServerConnection.Instance.UpdateObject(tempESObject.ObjectKey, new string[] { "CommunicationStatus" }, new object[] { Convert.ToInt32(CommunicationStateEnum.Off) });
                            SetOnlineStatus(tempESObject, CommunicationStateEnum.Off);
                            ElevatorSystem movedES = BelreRenServerBusinessLogic.GetESByObjectID(tempESObject.ObjectID);
                            if (movedES != null)
                            {
                                movedES._communicationStatus = CommunicationStateEnum.Off;
                            }
                        }
                        else if (property.Property == "CommunicationStatus")
                        {
                            // Both transitions to On run the same three catch-up calls. A change
                            // from On to On, or any change to Off, runs none of them.
                            if ((CommunicationStateEnum)(property.OldValue) == CommunicationStateEnum.Off && (CommunicationStateEnum)property.NewValue == CommunicationStateEnum.On)
                            {
                                EventServerObject.ProcessActiveEventSchedules();
                                ManualActionServerObject.ProcessActiveManualAction();
                                ElevatorAction.DoAction4ScheduleOnElevator(tempESObject.ObjectID, tempESObject.GUID);
                            }

                            if ((CommunicationStateEnum)(property.OldValue) == CommunicationStateEnum.Unknown && (CommunicationStateEnum)property.NewValue == CommunicationStateEnum.On)
                            {
                                EventServerObject.ProcessActiveEventSchedules();
                                ManualActionServerObject.ProcessActiveManualAction();
                                ElevatorAction.DoAction4ScheduleOnElevator(tempESObject.ObjectID, tempESObject.GUID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemChanged.  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        private static void ElevatorSystemDeleted(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    BelreRenES tempESObject = ((CoreDSO)sender).ToDataServiceObject() as BelreRenES;
                    if (tempESObject != null && tempESObject.Template == false)
                    {
                        BelreRenServerBusinessLogic.RemoveFromESDictionary(tempESObject.ObjectID);
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemDeleted().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        #endregion

        #region DataService Methods
        /// <summary>
        /// Looks up the cache by ObjectID as text and returns the first match or null. On error it
        /// logs and also returns null, so callers cannot tell a missing system from a failed
        /// lookup.
        /// </summary>
        public static BelreRenES FindElevatorSystemObject(int objectID)
        {
            CoreDSO[] esObjects = null;
            string[] property = new string[1];
            string[] propertyValues = new string[1];
            try
            {
                property[0] = "ObjectID";
                propertyValues[0] = objectID.ToString();

                esObjects = BaseServerComponent.GetObjectFromCache(typeof(BelreRenES), property, propertyValues);
                if (esObjects != null && esObjects.Length > 0)
                {
                    return esObjects[0].ToDataServiceObject() as BelreRenES;
                }
                return null;
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindElevatorSystem().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);

                return null;
            }
        }

        /// <summary>
        /// Returns the first cached ES with this group ID. If several systems share a group, which
        /// one comes first depends on the cache.
        /// </summary>
        public static BelreRenES FindElevatorSystemByGroupID(int groupID)
        {
            CoreDSO[] esObjects = null;
            string[] property = new string[1];
            string[] propertyValues = new string[1];
            try
            {
                property[0] = "GroupID";
                propertyValues[0] = groupID.ToString();

                esObjects = BaseServerComponent.GetObjectFromCache(typeof(BelreRenES), property, propertyValues);
                if (esObjects != null && esObjects.Length > 0)
                {
                    return esObjects[0].ToDataServiceObject() as BelreRenES;
                }
                return null;
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindElevatorSystem().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);

                return null;
            }
        }

        /// <summary>
        /// Looks up the cache by GUID text and returns the first match or null, logging and
        /// returning null on error.
        /// </summary>
        public static BelreRenES FindElevatorSystemByGUID(Guid elevatorGuid)
        {
            CoreDSO[] esObjects = null;
            string[] property = new string[1];
            string[] propertyValues = new string[1];
            try
            {
                property[0] = "GUID";
                propertyValues[0] = elevatorGuid.ToString();

                esObjects = BaseServerComponent.GetObjectFromCache(typeof(BelreRenES), property, propertyValues);
                if (esObjects != null && esObjects.Length > 0)
                {
                    return esObjects[0].ToDataServiceObject() as BelreRenES;
                }
                return null;
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindElevatorSystemByGUID().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);

                return null;
            }
        }

        /// <summary>
        /// Returns every cached ES object, or null after logging an error.
        /// </summary>
        public static CoreDSO[] FindAllElevatorSystems()
        {
            try
            {
                return BaseServerComponent.GetObjectFromCacheByType(typeof(BelreRenES));
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindAllElevatorSystems().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);

                return null;
            }
        }

        /// <summary>
        /// Queries the data service directly rather than the cache, and returns null instead of an
        /// empty array when no member matches.
        /// </summary>
        public static GroupMember[] FindGroupByGroupID(int groupId)
        {
            string whereFilter = "GroupID = ?";
            object[] parameters = new object[] { groupId };
            var response = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), whereFilter, parameters) as DataServiceCollection;
            if (response != null && response.Count > 0)
            {
                return (response.Cast<GroupMember>()).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Generic cache query with any property/value pairs. It returns null after logging on
        /// error; the log text names the requested type.
        /// </summary>
        public static CoreDSO[] FindAnyObjectFromCache(Type typeObject, string[] property, object[] propertyValues)
        {
            try
            {
                return BaseServerComponent.GetObjectFromCache(typeObject, property, propertyValues);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindElevatorSystem()" +
                "Exception Details: {0}" + " in type:{1}", ex.Message, typeObject);
                ElleTia._errorHandler.WriteLogEntry(trace, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
            return null;
        }
        #endregion

        #region OnlineOffline Status Methods

        /// <summary>
        /// Writes the status to the data service, then journals On or Off. Off also pushes Off to
        /// every kiosk of the elevator. Any other state is written without a journal entry. Errors
        /// are only traced, not written to the event log.
        /// </summary>
        public static void SetOnlineStatus(BelreRenES elevator, CommunicationStateEnum status)
        {
            try
            {
                if (elevator == null)
                {
                    return;
                }

                ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(BelreRenES), elevator.ObjectID), new string[] { "CommunicationStatus" }, new object[] { status });

                if (status == CommunicationStateEnum.On)
                {
                    JournalEvents.JornalElevatorOnline(elevator);
                }
                else if (status == CommunicationStateEnum.Off)
                {
                    JournalEvents.JornalElevatorOffline(elevator);

                    UpdateKioskStatus(elevator.GUID, status);
                }

                string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetOnlineStatus Elevator status = {0}.", status.ToString());
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetOnlineStatus Elevator status = {0}\nexception = {1}\n{2}", status.ToString(), ex.Message, ex.StackTrace);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Resolves the group's ES and writes only when the cached status differs. Repeated
        /// heartbeats therefore journal one online event, not one per heartbeat.
        /// </summary>
        public static void SetOnlineStatus(int elevatorGroupID, CommunicationStateEnum status)
        {
            try
            {
                BelreRenES esObject = ElevatorSystem.FindElevatorSystemByGroupID(elevatorGroupID);

                // Check if Elevator System is Online / Offline, if yes then do not process events
                if (esObject != null && esObject.CommunicationStatus != status)
                {
                    ElevatorSystem.SetOnlineStatus(esObject, status);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetOnlineStatus Elevator status = {0}\nexception = {1}\n{2}", status.ToString(), ex.Message, ex.StackTrace);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Returns true, after writing the status, only when the group's ES lists
        /// elevatorIPAddress. It returns false otherwise, including on error, and HeartbeatReceived
        /// then sets the instance status Off.
        /// </summary>
        public static bool SetOnlineStatusWhenCommModeIsUnicast(string elevatorIPAddress, int elevatorGroupID, CommunicationStateEnum status)
        {
            try
            {

                BelreRenES esObject = GetElevatorSystemByGroupAndIP(elevatorGroupID, elevatorIPAddress);

                if (esObject != null)
                {
                    ElevatorSystem.SetOnlineStatus(esObject, status);
                    return true;
                }
                else
                {
                    ElevatorSystem.SetOnlineStatus(esObject, CommunicationStateEnum.Off);
                    return false;
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetOnlineStatusWhenCommModeIsUnicast Elevator status = {0}\nexception = {1}\n{2}", status.ToString(), ex.Message, ex.StackTrace);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
                return false;
            }
        }

        /// <summary>
        /// Stores the sender address as MasterIPAddress. Broadcast writes it to the first ES of the
        /// group. Unicast writes only when the address is one of that ES's five configured
        /// addresses, so an unlisted sender never overwrites it.
        /// </summary>
        public static void SetElevatorIPAddress(int elevatorGroupID, string elevatorIPAddress)
        {
            try
            {
                if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                {
                    BelreRenES esObject = ElevatorSystem.FindElevatorSystemByGroupID(elevatorGroupID);

                    if (esObject != null)
                    {
                        ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(BelreRenES), esObject.ObjectID), new string[] { "MasterIPAddress" }, new object[] { elevatorIPAddress });
                        string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetElevatorIPAddress Elevator IPAddress = {0}.", elevatorIPAddress);
                        Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
                    }
                }
                else if (communicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast)
                {
                    // Get ES Object
                    BelreRenES esObject = ElevatorSystem.GetElevatorSystemByGroupAndIP(elevatorGroupID, elevatorIPAddress);

                    if (esObject != null)
                    {
                        ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(BelreRenES), esObject.ObjectID), new string[] { "MasterIPAddress" }, new object[] { elevatorIPAddress });
                    }

                    string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetElevatorIPAddress Elevator IPAddress = {0}.", elevatorIPAddress);
                    Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
                }
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.SetElevatorIPAddress Elevator IPAddress = {0}\nexception = {1}\n{2}", elevatorIPAddress, ex.Message, ex.StackTrace);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        /// <summary>
        /// Updates every kiosk of the elevator. Each kiosk first gets KioskObject.SetOnlineStatus
        /// with Off and the elevator's group ID, then all stored statuses are written in one
        /// BulkUpdateObject call. Each bulk row holds an object key, the property names and their
        /// values.
        /// </summary>
        public static void UpdateKioskStatus(Guid elevatorGUID, CommunicationStateEnum status)
        {
            try
            {
                BelreRenES esObject = ElevatorSystem.FindElevatorSystemByGUID(elevatorGUID);

                CoreDSO[] KioskObject1 = KioskObject.FindKioskObjectByElevatorGuID(elevatorGUID);
                int KioskCount = KioskObject1.Count();

                object[][] bulkInput = new object[KioskCount][];
                for (int i = 0; KioskCount > i; i++)
                {
                    BelreRenESKiosk kiosk = KioskObject1[i].ToDataServiceObject() as BelreRenESKiosk;
                    // The kiosk-level call always passes Off, while the bulk row uses status.
                    // SetOnlineStatus calls this method only when the status is Off.
                    KioskObject.SetOnlineStatus(kiosk.KioskIndex, CommunicationStateEnum.Off, esObject.GroupID);
                    bulkInput[i] = new object[] { kiosk.ObjectKey, new string[] { "CommunicationStatus" }, new object[] { status } };
                }

                // Optimized to process events together rather than individually....
                ClientServerConnection.Instance.BulkUpdateObject(bulkInput, true);
            }
            catch (Exception ex)
            {
                string trace = string.Format(CultureInfo.CurrentCulture, "ElevatorSystem.UpdateKioskStatus Elevator status = {0}\nexception = {1}\n{2}", status.ToString(), ex.Message, ex.StackTrace);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, trace);
            }
        }

        #endregion
    }

}
