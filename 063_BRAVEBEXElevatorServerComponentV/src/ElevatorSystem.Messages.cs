/*
 * Builds landing matrices for car and landing panels and sends them, along with card-swipe,
 * direct-call and access-denied messages, to every configured communication manager. The
 * configuration methods look up the panel and its elevator system, then pick a default or
 * schedule-based matrix. They apply active manual actions and, where asked, an override for one
 * landing, copy the bytes into a uint array sized for the floors, and hand it to a processing
 * method. Each send method fans one message out to up to five managers and then advances the
 * shared sender message ID under its lock. The static Process methods only queue matrix processing
 * on the high-priority task scheduler and return at once.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    public partial class ElevatorSystem
    {
        #region properties

        /// <summary>
        /// Message ID stamped on every outgoing message; the read/write lock lets many readers
        /// share it while a write is exclusive. Each get and each set takes the lock on its own, so
        /// the `++` used by the send methods is a separate read followed by a separate write.
        /// </summary>
        internal uint GetSenderMessageID
        {
            get
            {
                try
                {
                    // The lock is entered inside the try, so the finally always pairs an exit with
                    // the enter; the value is read while the read lock is held.
                    _readWriteLockMessageID.EnterReadLock();
                    return _senderMessageID;
                }
                finally
                {
                    _readWriteLockMessageID.ExitReadLock();
                }
            }
            set
            {
                try
                {
                    // Writers take the exclusive lock, so no reader sees the field while it is
                    // being replaced.
                    _readWriteLockMessageID.EnterWriteLock();
                    _senderMessageID = value;
                }
                finally
                {
                    _readWriteLockMessageID.ExitWriteLock();
                }
            }
        }
        public UInt32 SenderResponseID { get; set; }
        public UInt16 DopOpenTimeOut { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Rebuilds the connected and/or disconnected landing matrix for one car panel and passes
        /// it to ProcessCOPDefaultLandingMatrix. Both flags may be true, in which case two matrices
        /// are processed in turn. Nothing happens if the panel or its elevator system cannot be
        /// found.
        /// </summary>
        internal void SendESCOPConfiguration(int copObjectID, int landingIndex, FloorStatus actionType, bool isConnectedMask, bool isDisconnectedMask, ElevatorChannelType channel)
        {
            VeldadexESCOP copObject = COPObject.FindCopObjectByObjectID(copObjectID);
            // The elevator system lookup runs only when the panel was found, so a missing panel
            // leaves both references null and the method does nothing.
            VeldadexES elevatorSystemObject = copObject != null ? FindElevatorSystemByElevatorGUID(copObject.ElevatorGUID) : null;
            if (copObject != null && elevatorSystemObject != null)
            {
                // Default Connected landing matrix process
                if (isConnectedMask)
                {
                    VeldadexESDefaultLandingMatrix defaultCMObject = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(copObject.DefaultLandingMatrixID);
                    // Schedule matrices are looked up by the panel's object ID, while the default
                    // matrix comes from the panel's DefaultLandingMatrixID; either one alone is
                    // enough to build a matrix.
                    CoreDSO[] schObject = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(copObject.ObjectID);
                    if ((defaultCMObject != null) || (schObject != null))
                    {
                        // Three steps run inside out: the schedule matrices are merged with the
                        // default, active manual actions for this elevator system are applied, and
                        // then the override for landingIndex and actionType is laid on top.
                        byte[] landingMatrix = ManualActionServerObject.GetOverrideStatusLandingMatrix(ManualActionServerObject.GetActiveManualActionLandingMatrix(Helper.AggregateCopLandingMatricesForSchedules(schObject,defaultCMObject), elevatorSystemObject), landingIndex, actionType);
                        // Resize the landing matrix based on floor count
                        uint[] flooresArray = new uint[copObject.NumberOfFloors];
                        // Array.Copy widens each byte to uint. No padding is done on this path, so
                        // the matrix must hold at least NumberOfFloors entries or the copy throws;
                        // entries past the floor count are dropped.
                        Array.Copy(landingMatrix, flooresArray, copObject.NumberOfFloors);
                        // isConnectedMask is true inside this branch, so the connected matrix is
                        // flagged as connected; the disconnected branch below passes false.
                        ProcessCOPDefaultLandingMatrix(copObject.ElevatorID, elevatorSystemObject.GroupID, flooresArray,
                                               elevatorSystemObject, flooresArray.Length, isConnectedMask, copObject,channel);
                    }
                    
                }

                // Default Disconnected landing matrix process
                if (isDisconnectedMask)
                {
                    // The disconnected matrix uses only the panel's default disconnected matrix;
                    // schedules play no part in it.
                    DefaultLandingMatrix defaultDCMObject = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(copObject.DefaultDisconnectedLandingMatrixID);
                    if (defaultDCMObject != null)
                    {
                        // The same manual-action and override steps as the connected path are
                        // applied, starting from the raw default values cast to bytes.
                        byte[] landingMatrix = ManualActionServerObject.GetOverrideStatusLandingMatrix(ManualActionServerObject.GetActiveManualActionLandingMatrix((byte[])defaultDCMObject.LandingMatrixValues, elevatorSystemObject), landingIndex, actionType);
                        // Resize the landing matrix based on floor count
                        uint[] flooresArray = new uint[copObject.NumberOfFloors];
                        Array.Copy(landingMatrix, flooresArray, copObject.NumberOfFloors);
                        ProcessCOPDefaultLandingMatrix(copObject.ElevatorID, elevatorSystemObject.GroupID, flooresArray, elevatorSystemObject, flooresArray.Length, false, copObject,channel);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the connected and/or disconnected landing matrix for one landing kiosk and passes
        /// it to ProcessCreatedDefaultLandingMatrixForEliV1. The kiosk's index is split into a
        /// floor ID and a mask byte. Returns early when the kiosk or its elevator system is
        /// missing.
        /// </summary>
        internal void SendESConfigurationForEliV1(int kioskObjectID, int landingIndex, FloorStatus actionType, bool isConnectedMask, bool isDisconnectedMask,ElevatorChannelType channel)
        {
            int distmask = 0;
            int floorid = 0;
            VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskID(kioskObjectID);
            if (kiosk == null) return;
            VeldadexES elevatorSystemObject = FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
            if (elevatorSystemObject == null) return;
            // On a little-endian machine byte 0 is the lowest byte of KioskIndex. For example,
            // index 0x0205 gives floorid 5 and distmask 2; any higher bytes are ignored.
            byte[] index = BitConverter.GetBytes(kiosk.KioskIndex);
            distmask = index[1];
            floorid = index[0];
            // The kiosk's floor is looked up within this elevator system only. The result is
            // passed along as is, even when no floor matches.
            VeldadexESFloor kioskFloor = FloorObject.FindFloorObjectByFloorId(floorid, elevatorSystemObject.ObjectID);

            if (kiosk != null && elevatorSystemObject != null)
            {
                if (isConnectedMask)
                {
                    CoreDSO[] DSODOPLM = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kiosk.ObjectID);
                    // DOP call-type entries and schedule entries are both keyed by the kiosk's
                    // object ID; either list being present is enough to continue.
                    CoreDSO[] DSOCOPLM = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kiosk.ObjectID);

                    if ((DSODOPLM != null) || (DSOCOPLM != null))
                    {
                        //Take respective LM based on the call type and forward only 
                        VeldadexESDefaultLandingMatrix defaultLMObject = null;
                        if(DSODOPLM != null)
                        {
                            // Entries that are not connected/disconnected landing-matrix objects
                            // are skipped. Each match overwrites defaultLMObject, so the last
                            // matching entry decides which default matrix is used.
                            foreach(var item in DSODOPLM)
                            {
                                VeldadexESDOPConnectedDisconnectedLandingMatrix ConnLM = item.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;

                                if (ConnLM != null)
                                {
                                    defaultLMObject = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(ConnLM.ConnectedLandingMatrixID);
                                }
                            }
                        }

                        byte[] landingMatrix = null;

                        // The schedule matrices are merged with the chosen default, then active
                        // manual actions and the landing override are applied in that order, each
                        // step replacing the array.
                        landingMatrix = Helper.AggregateLandingMatricesForSchedulesEliV1(DSOCOPLM, defaultLMObject);
                        landingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(landingMatrix, elevatorSystemObject);
                        landingMatrix = ManualActionServerObject.GetOverrideStatusLandingMatrix(landingMatrix, landingIndex, actionType);
                        // Resize the landing matrix based on floor count
                        uint[] flooresArray = new uint[elevatorSystemObject.NumberOfFloors];

                        // Padding with zeros to 255 entries means the copy below never runs short
                        // as long as the system has at most 255 floors. For example, a 40-byte
                        // matrix for a 60-floor system gets floors 41 to 60 as 0.
                        if (landingMatrix.Length < 255)
                        {
                            Array.Resize(ref landingMatrix, 255);
                        }

                        // Only the first NumberOfFloors entries are kept, widened from byte to
                        // uint.
                        Array.Copy(landingMatrix, flooresArray, elevatorSystemObject.NumberOfFloors);
                        // The array's length, which is the floor count here, is passed as the
                        // count of entries to process.
                        ProcessCreatedDefaultLandingMatrixForEliV1(distmask, floorid, flooresArray, elevatorSystemObject, flooresArray.Length, isConnectedMask, kiosk, kioskFloor, channel);
                    }

                }

                // Default Disconnected landing matrix process
                if (isDisconnectedMask)
                {

                    // The disconnected path reads only the DOP call-type entries; schedules are
                    // not merged in.
                    CoreDSO[] DSODOPLM = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kiosk.ObjectID);

                    if (DSODOPLM != null)
                    {
                        DefaultLandingMatrix defaultLMObject = null;

                        // As in the connected path, the last matching entry's disconnected matrix
                        // ID decides which default matrix is used.
                        foreach (var item in DSODOPLM)
                        {
                            VeldadexESDOPConnectedDisconnectedLandingMatrix ConnLM = item.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;

                            if (ConnLM != null)
                            {
                                defaultLMObject = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(ConnLM.DisconnectedLandingMatrixID);
                            }
                        }


                        byte[] landingMatrix = null;

                        landingMatrix = (byte[])defaultLMObject.LandingMatrixValues;
                        landingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(landingMatrix, elevatorSystemObject);
                        landingMatrix = ManualActionServerObject.GetOverrideStatusLandingMatrix(landingMatrix, landingIndex, actionType);
                        // Unlike the connected path, this array is fixed at 255 entries rather
                        // than sized to the floor count.
                        uint[] flooresArray = new uint[255];

                        // After padding, the matrix holds at least 255 entries; copying its whole
                        // length into the 255-entry array also requires it to hold no more than
                        // 255.
                        if (landingMatrix.Length < 255)
                        {
                            Array.Resize(ref landingMatrix, 255);
                        }

                        Array.Copy(landingMatrix, flooresArray, landingMatrix.Length);
                        // 255 is passed as the entry count here, and the connected flag is false.
                        ProcessCreatedDefaultLandingMatrixForEliV1(distmask, floorid, flooresArray, elevatorSystemObject, flooresArray.Length, false, kiosk, kioskFloor,channel);
                    }
                }
            }
        }

       /// <summary>
       /// Sends one card-swipe DOP open with its clearance call types to each configured
       /// communication manager, using the current sender message ID for each. It then advances the
       /// ID once and lowers the processing-queue counter.
       /// </summary>
       public void SendCardSwipe( uint UserID, int KioskID, int KioskFloorID, ConcurrentDictionary<int , ClearanceCallTypeStructure> clearanceCallType , long initCallTime, VeldadexESFloor KioskFloorDetails, VeldadexESDOP kiosk)
        {
            #region send card swipe;
            try
            {
                // Each manager is tried independently; a null one is skipped, so any subset of the
                // five may be configured.
                if (_tcpClientCommManager_Primary != null)
                {
                    _tcpClientCommManager_Primary.SendDopOpenCalltypeToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, clearanceCallType, initCallTime, KioskFloorDetails, kiosk);
                }
                if (_tcpClientCommManager_Backup != null)
                {
                    _tcpClientCommManager_Backup.SendDopOpenCalltypeToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, clearanceCallType, initCallTime, KioskFloorDetails, kiosk);
                }
                if (_tcpClientCommManager_ELIServerC != null)
                {
                    _tcpClientCommManager_ELIServerC.SendDopOpenCalltypeToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, clearanceCallType, initCallTime, KioskFloorDetails, kiosk);
                }
                if (_tcpClientCommManager_ELIServerD != null)
                {
                    _tcpClientCommManager_ELIServerD.SendDopOpenCalltypeToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, clearanceCallType, initCallTime, KioskFloorDetails, kiosk);
                }
                if (_tcpClientCommManager_ELIServerE != null)
                {
                    _tcpClientCommManager_ELIServerE.SendDopOpenCalltypeToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, clearanceCallType, initCallTime, KioskFloorDetails, kiosk);
                }
                // The ID is advanced only after every configured manager has been called, so the
                // copies sent by one call read the same stored value.
                GetSenderMessageID++;
                // The queue counter is lowered only after the sends complete without throwing;
                // NextValue then samples the counter after the change.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
            }
            catch (AggregateException ex)
            {
                // Only AggregateException is caught, and each inner exception is logged on its
                // own; any other exception type reaches the caller, and the ID and counter are
                // then left unchanged.
                foreach (var item in ex.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(item.ToString(), EventLogEntryType.Error);
                }
            }
            #endregion
        }
        /// <summary>
        /// Same fan-out as SendCardSwipe, but it sends an explicit landing matrix and number of
        /// opens instead of clearance call types.
        /// </summary>
        public void SendCardSwipeELIV1(uint UserID, int KioskID, int KioskFloorID, int NumberOfOpens, uint[] LandingMatrix, long initCallTime, VeldadexESFloor KioskFloorDetails, VeldadexESDOP kiosk)
        {
            #region send card swipe;

            
            try
            {
                if (_tcpClientCommManager_Primary != null)
                {
                    // The casts keep only the low bits in the default unchecked context; for
                    // example, KioskID 300 becomes byte 44 and NumberOfOpens 70000 becomes 4464.
                    _tcpClientCommManager_Primary.SendDopOpenToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, KioskFloorDetails, kiosk);
                }
                if (_tcpClientCommManager_Backup != null)
                {
                    _tcpClientCommManager_Backup.SendDopOpenToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, KioskFloorDetails, kiosk);
                }
                if (_tcpClientCommManager_ELIServerC != null)
                {
                    _tcpClientCommManager_ELIServerC.SendDopOpenToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, KioskFloorDetails, kiosk);
                }   
                if (_tcpClientCommManager_ELIServerD != null)
                {
                    _tcpClientCommManager_ELIServerD.SendDopOpenToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, KioskFloorDetails, kiosk);
                }
                if (_tcpClientCommManager_ELIServerE != null)
                {
                    _tcpClientCommManager_ELIServerE.SendDopOpenToKGC(GetSenderMessageID, UserID, (byte)KioskID, (ushort)KioskFloorID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, KioskFloorDetails, kiosk);
                }
                GetSenderMessageID++;
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
            }
            catch (AggregateException ex)
            {
                foreach (var item in ex.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(item.ToString(), EventLogEntryType.Error);
                }
            }
            #endregion
        }
        /// <summary>
        /// Sends the landing matrix for a scheduled kiosk. When isActive is true it builds the
        /// matrix from the connected default and schedules. When it is false it sends an empty
        /// matrix, which clears the default for a deactivated kiosk.
        /// </summary>
        internal void SendSchDopConfiguration(int kioskObjectID, ElevatorChannelType channel, bool isActive)
        {
            int distmask = 0;
            int floorid = 0;
            VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskID(kioskObjectID);
            if (kiosk == null) return;
            VeldadexES elevatorSystemObject = FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
            if (elevatorSystemObject == null) return;
            // Same split as in SendESConfigurationForEliV1: on little-endian hardware byte 0
            // becomes floorid and byte 1 becomes distmask.
            byte[] index = BitConverter.GetBytes(kiosk.KioskIndex);
            distmask = index[1];
            floorid = index[0];
            VeldadexESFloor kioskFloor = FloorObject.FindFloorObjectByFloorId(floorid, elevatorSystemObject.ObjectID);

            if (kiosk != null && elevatorSystemObject != null)
            {
                if (isActive)
                {
                    CoreDSO[] defaultLMObjectArray = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kiosk.ObjectID);
                    CoreDSO[] DSOCOPLM = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kiosk.ObjectID);
                    if ((defaultLMObjectArray != null) || (DSOCOPLM != null))
                        
                    {
                        VeldadexESDefaultLandingMatrix defaultLMObject = null;
                        if (defaultLMObjectArray != null)
                        {
                            // OfType drops entries that are not connected/disconnected
                            // landing-matrix objects, and the last match sets the default matrix.
                            foreach (VeldadexESDOPConnectedDisconnectedLandingMatrix item in defaultLMObjectArray.Select(t => t.ToDataServiceObject()).OfType<VeldadexESDOPConnectedDisconnectedLandingMatrix>())
                            {
                                defaultLMObject = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(item.ConnectedLandingMatrixID);
                            }
                        }

                        byte[] landingMatrix = null;

                        // No landing override is applied on this path, only active manual actions
                        // over the merged schedule and default matrices.
                        landingMatrix = Helper.AggregateLandingMatricesForSchedulesEliV1(DSOCOPLM, defaultLMObject);
                        landingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(landingMatrix, elevatorSystemObject);

                        // A fixed 255-entry array is used, and the full padded matrix is copied
                        // into it, so the matrix must not exceed 255 entries.
                        uint[] flooresArray = new uint[255];

                        if (landingMatrix.Length < 255)
                        {
                            Array.Resize(ref landingMatrix, 255);
                        }

                        Array.Copy(landingMatrix, flooresArray, landingMatrix.Length);
                        // The array holds 255 entries, but NumberOfFloors is passed as the count,
                        // so only that many leading entries are meant to be used.
                        ProcessCreatedDefaultLandingMatrixForEliV1(distmask, floorid, flooresArray, elevatorSystemObject, elevatorSystemObject.NumberOfFloors, true, kiosk, kioskFloor, channel);
                    }
                }
                else
                {
                    // empty the default LM for deactivated SCH DOP
                    uint[] flooresArray = new uint[0];
                    // A zero-length array with count 0 and the connected flag set is what marks
                    // the kiosk's default matrix as empty.
                    ProcessCreatedDefaultLandingMatrixForEliV1(distmask, floorid, flooresArray, elevatorSystemObject, flooresArray.Length, true, kiosk, kioskFloor, channel);
                }

            }
        }

        /// <summary>
        /// Sends one elevator direct-access call to each configured EDA communication manager, then
        /// advances the sender message ID and lowers the queue counter. It uses the separate EDA
        /// manager set, not the DOP/COP managers.
        /// </summary>
        public void SendElevatorDirectAccess(int terminalid, int destinationCallType, int callState, uint userId, int sourceFloor, int sourceSide, int destinationFloor, int destinationSide, int numberOfPassengers, int lifts, long initCallTime, VeldadexESElevatorDirectCall eda)
        {
            #region send card swipe;

            try
            {
                if (_tcpEdaClientCommManager_Primary != null)
                {                    
                    // Terminal and call type are cut to 16 bits; call state, floors, sides,
                    // passenger count and lifts are cut to 8 bits. A floor of 256 would therefore
                    // be sent as 0.
                    _tcpEdaClientCommManager_Primary.SendEDAToKGC(GetSenderMessageID, (ushort)terminalid, (ushort)destinationCallType, (byte)callState, userId, (byte)sourceFloor, (byte)sourceSide,  (byte)destinationFloor, (byte)destinationSide, (byte)numberOfPassengers,  (byte) lifts, initCallTime, eda);
                }
                if (_tcpEdaClientCommManager_Backup != null)
                {
                    _tcpEdaClientCommManager_Backup.SendEDAToKGC(GetSenderMessageID, (ushort) terminalid, (ushort)destinationCallType, (byte)callState, userId, (byte)sourceFloor, (byte)sourceSide, (byte)destinationFloor, (byte)destinationSide, (byte)numberOfPassengers,  (byte) lifts, initCallTime, eda);
                }
                if (_tcpEdaClientCommManager_ServerC != null)
                {
                    _tcpEdaClientCommManager_ServerC.SendEDAToKGC(GetSenderMessageID, (ushort) terminalid, (ushort)destinationCallType, (byte)callState, userId, (byte)sourceFloor, (byte)sourceSide, (byte)destinationFloor, (byte)destinationSide, (byte)numberOfPassengers, (byte)lifts, initCallTime, eda);
                }
                if (_tcpEdaClientCommManager_ServerD != null)
                {
                    _tcpEdaClientCommManager_ServerD.SendEDAToKGC(GetSenderMessageID, (ushort) terminalid, (ushort)destinationCallType, (byte)callState, userId, (byte)sourceFloor, (byte)sourceSide, (byte)destinationFloor, (byte)destinationSide, (byte)numberOfPassengers,  (byte) lifts, initCallTime, eda);
                }
                if (_tcpEdaClientCommManager_ServerE != null)
                {
                    _tcpEdaClientCommManager_ServerE.SendEDAToKGC(GetSenderMessageID, (ushort) terminalid, (ushort)destinationCallType,  (byte)callState, userId, (byte)sourceFloor, (byte)sourceSide, (byte)destinationFloor, (byte)destinationSide, (byte)numberOfPassengers,  (byte) lifts, initCallTime, eda);
                }
                // One ID increment covers all five EDA sends, matching the other send methods.
                GetSenderMessageID++;
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
            }
            catch (AggregateException ex)
            {
                foreach (var item in ex.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(item.ToString(), EventLogEntryType.Error);
                }
            }
            #endregion
        }

        /// <summary>
        /// Sends a card swipe at a car panel, with its landing matrix and number of opens, to each
        /// configured manager.
        /// </summary>
        public void SendCardSwipeForCop( uint UserID,  int NumberOfOpens, uint[] LandingMatrix, long initCallTime, VeldadexES esObject, VeldadexESCOP cop)
        {
            #region send card swipe;

            try
            {
                if (_tcpClientCommManager_Primary != null)
                {
                    // The panel's ElevatorID and the system's GroupID are both cut to a byte, so
                    // values above 255 wrap.
                    _tcpClientCommManager_Primary.SendCopOpenToKGC(GetSenderMessageID, UserID, (byte)cop.ElevatorID, (byte)esObject.GroupID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, esObject, cop);
                }
                if (_tcpClientCommManager_Backup != null)
                {
                    _tcpClientCommManager_Backup.SendCopOpenToKGC(GetSenderMessageID, UserID, (byte)cop.ElevatorID, (byte)esObject.GroupID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, esObject, cop);
                }
                if (_tcpClientCommManager_ELIServerC != null)
                {
                    _tcpClientCommManager_ELIServerC.SendCopOpenToKGC(GetSenderMessageID, UserID, (byte)cop.ElevatorID, (byte)esObject.GroupID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, esObject, cop);
                }
                if (_tcpClientCommManager_ELIServerD != null)
                {
                    _tcpClientCommManager_ELIServerD.SendCopOpenToKGC(GetSenderMessageID, UserID, (byte)cop.ElevatorID, (byte)esObject.GroupID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, esObject, cop);
                }
                if (_tcpClientCommManager_ELIServerE != null)
                {
                    _tcpClientCommManager_ELIServerE.SendCopOpenToKGC(GetSenderMessageID, UserID, (byte)cop.ElevatorID, (byte)esObject.GroupID, LandingMatrix, (ushort)NumberOfOpens, initCallTime, esObject, cop);
                }
                GetSenderMessageID++;
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
            }
            catch (AggregateException ex)
            {
                foreach (var item in ex.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(item.ToString(), EventLogEntryType.Error);
                }
            }
            #endregion
        }

        /// <summary>
        /// Sends a DOP display message, such as an access denial, to each configured manager. It
        /// advances the sender message ID but, unlike the card-swipe senders, does not touch the
        /// queue counter.
        /// </summary>
        public void SendAccessDenied(int KioskID, int KioskFloorID, int DOPMessageID)
        {
            try
            {
                #region send card denied
                if (_tcpClientCommManager_Primary != null)
                {
                    _tcpClientCommManager_Primary.SendDOPMessageToKGC(GetSenderMessageID, (byte)KioskID, (ushort)KioskFloorID, (ushort)DOPMessageID);
                }
                if (_tcpClientCommManager_Backup != null)
                {
                    _tcpClientCommManager_Backup.SendDOPMessageToKGC(GetSenderMessageID, (byte)KioskID, (ushort)KioskFloorID, (ushort)DOPMessageID);
                }
                if (_tcpClientCommManager_ELIServerC != null)
                {
                    _tcpClientCommManager_ELIServerC.SendDOPMessageToKGC(GetSenderMessageID, (byte)KioskID, (ushort)KioskFloorID, (ushort)DOPMessageID);
                }
                if (_tcpClientCommManager_ELIServerD != null)
                {
                    _tcpClientCommManager_ELIServerD.SendDOPMessageToKGC(GetSenderMessageID, (byte)KioskID, (ushort)KioskFloorID, (ushort)DOPMessageID);
                }
                if (_tcpClientCommManager_ELIServerE != null)
                {
                    _tcpClientCommManager_ELIServerE.SendDOPMessageToKGC(GetSenderMessageID, (byte)KioskID, (ushort)KioskFloorID, (ushort)DOPMessageID);
                }
                GetSenderMessageID++;
                #endregion
            }
            catch (AggregateException ex)
            {
                // AggregateException is unpacked so every inner exception gets its own log entry;
                // the general handler below catches every other exception.
                foreach (var item in ex.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(item.ToString(), EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without the stack trace.
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.SendAccessDenied().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Queues ProcessDefaultLandingMatrix on the high-priority scheduler and returns without
        /// waiting for it.
        /// </summary>
        public static void ProcessDLLandingMatrix(VeldadexES ESObject, bool isConnected, bool isDisconnected, ElevatorChannelType channel)
        {
            #region Default LandingMatrix
            try
            {
                // The returned Task is not kept, so an exception thrown inside the work is stored
                // on that Task and never reaches this catch. The catch only sees failures to start
                // the task.
                Task.Factory.StartNew(() =>
                {
                    ProcessDefaultLandingMatrix(ESObject, isConnected, isDisconnected,channel);
                }, System.Threading.CancellationToken.None, TaskCreationOptions.None, VeldadexServerComponent.HighPriorityTask);
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessDLLandingMatrix().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
            }
            #endregion
        }
        /// <summary>
        /// Same queuing as ProcessDLLandingMatrix, but it runs the EliV1 default matrix processing.
        /// </summary>
        public static void ProcessDLLandingMatrixForELIV1(VeldadexES ESObject, bool isConnected, bool isDisconnected, ElevatorChannelType channel)
        {
            #region Default LandingMatrix
            try
            {
                Task.Factory.StartNew(() =>
                {
                    ProcessDefaultLandingMatrixForEliV1(ESObject, isConnected, isDisconnected, channel);
                }, System.Threading.CancellationToken.None, TaskCreationOptions.None, VeldadexServerComponent.HighPriorityTask);
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessDLLandingMatrix().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
            }
            #endregion
        }
        /// <param name="isBlank">isBlank flag indicates explicitly that no need to check ESObject.LandingMatrixModeTypeStatus or any other fabricated scenarios
        /// its a direct load to default LM Table in KGS </param>
        public static void ProcessGlobalLM(VeldadexES ESObject, bool isConnected, bool isDisconnected, ElevatorChannelType channel,bool isBlank = false)
        {
            #region Default LandingMatrix
            try
            {
                // The lambda captures the parameters, including isBlank, and
                // ProcessGlobalLandingMatrix runs later on the high-priority scheduler.
                Task.Factory.StartNew(() =>
                {
                    ProcessGlobalLandingMatrix(ESObject, isConnected, isDisconnected, channel,isBlank);
                }, System.Threading.CancellationToken.None, TaskCreationOptions.None, VeldadexServerComponent.HighPriorityTask);
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessDLLandingMatrix().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
            }
            #endregion
        }
       #endregion
    }
}
