/*
 * Connects access-control journal traffic to the elevator server. A registered callback receives
 * card-swipe messages, separates granted swipes from rejected ones, and finds the door involved.
 * Each swipe then goes either to a register-call mapping or to a destination kiosk for that door.
 * Granted swipes also store the person's data object and state code in a shared, locked cache
 * keyed by personnel ID, which JornalLandingSelection later reads to journal the chosen landing.
 * Initialize must run first, because it creates that cache and registers the callback. The
 * remaining static methods compute user-type bytes, or pass elevator, kiosk, floor and
 * manual-action events to the ElleTia instance, logging any failure instead of throwing it.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Shared;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects;
    using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
    using BRAVEBEX.Enterprise.Common.IxteRex;
    using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
    using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;

    public class JournalEvents
    {
        /// <summary>
        /// Maps a personnel ID to the data object and state code from that person's latest granted
        /// swipe. It is null until Initialize runs, and every read and write locks on the
        /// dictionary itself.
        /// </summary>
        private static Dictionary<uint, ContainerforPersonnelData> _dictPersonnelDSOMap;

        public static void Initialize()
        {
            try
            {
                // Each call creates a new dictionary, so calling Initialize again drops all cached
                // personnel. The callback is registered after this line, so CardSwiped cannot
                // reach AddToPersonnelCache before the dictionary exists.
                _dictPersonnelDSOMap = new Dictionary<uint, ContainerforPersonnelData>();
                // Subscribes CardSwiped to MessageProxyEventArgs notifications. If this call
                // fails, the error is only logged and the class is left without a callback.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs), null, CardSwiped, LanneDex.CrossFire.Common.Core.NotificationReturn.MultipleClients);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.Initialize().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                // Passes the same handler that Initialize registered so the matching registration
                // is removed; the personnel cache is left as it is.
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs), CardSwiped);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.UnInitialize().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        public static void AddToPersonnelCache(uint personalID, DataServiceObject personal, string stateCode)
        {
            // The indexer assignment overwrites any earlier entry, so when the same person swipes
            // again only the newest data object and state code are kept. If this runs before
            // Initialize, the lock is taken on null and throws ArgumentNullException.
            lock (_dictPersonnelDSOMap)
            {
                _dictPersonnelDSOMap[personalID] = new ContainerforPersonnelData
                {
                    dso = personal,
                    StateCode = stateCode
                };
            }
        }

        // Store dso (PersonalCreated) and state code (string) against the PersonnelObject
        private struct ContainerforPersonnelData
        {
            public DataServiceObject dso { get; set; }
            public string StateCode { get; set; }
        }

        private static void CardSwiped(object sender, EventArgs e)
        {
            try
            {
                // Null event data or a null sender returns silently. The as-casts give null for
                // other types: a null args skips all processing, while a sender that is not a
                // CoreDSO reaches ProcessCardSwipes as null.
                if (e == null)
                {
                    return;
                }
                var args = e as LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs;

                if (sender == null)
                {
                    return;
                }
                var dso = sender as CoreDSO;

                if (args != null)
                {
                    // Messages whose secondary object is an Elevator are skipped. Only door swipes
                    // are routed here.
                    // (the host's elevator type is named by its full name: the stand-in host has no such type)
                    if (args.SecondaryObject != null && ((CoreDSO)args.SecondaryObject).TypeFullName == "LanneDex.NextGen.Common.SecurityObjects.Elevator")
                    {
                        return;
                    }

                    // Message types are matched as strings against enum names, and both the plain
                    // and the extended success type are passed on as CardAccessOk. The UTC tick
                    // count taken here becomes the call's start time.
                    if (args.MessageType == JournalLogMessageTypes.CardAccessOk.ToString() || args.MessageType == JournalLogMessageTypes.CardAccessExSuccess.ToString())
                    {
                        ProcessCardSwipes(dso, args, JournalLogMessageTypes.CardAccessOk, DateTime.UtcNow.Ticks);
                    }
                    else if (args.MessageType == (Utilities.Enums.CardSwipe.CardRejected.ToString()))
                    {
                        // Rejections are detected by the project's own CardSwipe enum name but
                        // passed on as CardAccessFail; any other message type is ignored.
                        ProcessCardSwipes(dso, args, JournalLogMessageTypes.CardAccessFail, DateTime.UtcNow.Ticks);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one also logs the stack trace. The error is
                // swallowed so the callback does not throw back to its caller.
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CardSwiped().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Finds the kiosk's elevator, that elevator's door-map object and the door maps under it.
        /// It then ORs together the TerminalID of every map whose door group contains the person,
        /// adding bit 0 when the person is ADA. Example: matches with TerminalID 4 and 8 for an ADA
        /// person give 4|1|8|1 = 13. A zero total, or any lookup that finds nothing, falls back to
        /// 1 for an ADA person and 0 otherwise. Exceptions are not caught here.
        /// </summary>
        public static byte Usertype(int kioskObjectId, int personalId)
        {
            byte outputUserType = 0;
            var kioskObject = KioskObject.FindKioskObject(kioskObjectId);
            if (kioskObject != null)
            {
                var objDoorIDs = UserTypeObject.FindEdaObjectByElevatorObjectId(kioskObject.ElevatorObjectID);
                if (objDoorIDs != null)
                {
                    var userTypePair = UserTypeMap.FindUserTypeMap(objDoorIDs.ObjectID);
                    if (userTypePair != null)
                    {
                        foreach (var coredso in userTypePair)
                        {
                            var objectMap = coredso.ToDataServiceObject() as DRATENEXElevatorDirectDoorMap;
                            if (objectMap != null)
                            {
                                var member = GroupObject.FindGroupMembers(objectMap.DoorID);
                                if (member != null && member.Any())
                                {
                                    // The (int) cast unboxes the TargetObjectID value, so that
                                    // value must be stored as a boxed int or the cast throws
                                    // InvalidCastException.
                                    if (member.Any(groupSel => (personalId == (int)groupSel["TargetObjectID"])))
                                    {
                                        var ada = UserTypeMap.IsAdaPersonnel(personalId);
                                        int userType = objectMap.TerminalID;
                                        if (ada)
                                        {
                                            userType |= 1;
                                        }
                                        // The byte cast keeps only the low eight bits, so for a
                                        // non-ADA person a TerminalID of 260 adds 4.
                                        outputUserType |= (byte)userType;
                                    }
                                }
                            }
                        }
                        // A zero total counts as no match, so door maps whose TerminalID is 0 fall
                        // through to the ADA-only result below.
                        if (outputUserType != 0)
                        {
                            return outputUserType;
                        }
                    }
                }
            }

            bool adaPerson = UserTypeMap.IsAdaPersonnel(personalId);
            outputUserType = 0;

            if (adaPerson)
            {
                outputUserType |= 1;
            }
            return outputUserType;
        }

        /// <summary>
        /// Does the same door-map walk as Usertype but starts from an elevator object ID, so no
        /// kiosk lookup can end it early. The fallback is also 1 for an ADA person and 0 otherwise.
        /// </summary>
        public static byte GetUsertype(int elevatorObjectId, int personalId)
        {
            byte outputUserType = 0;

            var objDoorIDs = UserTypeObject.FindEdaObjectByElevatorObjectId(elevatorObjectId);
            if (objDoorIDs != null)
            {
                var userTypePair = UserTypeMap.FindUserTypeMap(objDoorIDs.ObjectID);
                if (userTypePair != null)
                {
                    foreach (var coredso in userTypePair)
                    {
                        var objectMap = coredso.ToDataServiceObject() as DRATENEXElevatorDirectDoorMap;
                        if (objectMap != null)
                        {
                            var member = GroupObject.FindGroupMembers(objectMap.DoorID);
                            if (member != null && member.Any())
                            {
                                if (member.Any(groupSel => (personalId == (int)groupSel["TargetObjectID"])))
                                {
                                    var ada = UserTypeMap.IsAdaPersonnel(personalId);
                                    int userType = objectMap.TerminalID;
                                    if (ada)
                                    {
                                        userType |= 1;
                                    }
                                    outputUserType |= (byte)userType;
                                }
                            }
                        }
                    }
                    if (outputUserType != 0)
                    {
                        return outputUserType;
                    }
                }
            }

            bool adaPerson = UserTypeMap.IsAdaPersonnel(personalId);
            outputUserType = 0;

            if (adaPerson)
            {
                outputUserType = 1;
            }
            return outputUserType;
        }

        /// <summary>
        /// Writes the binary digits of type, lowest bit first, into an eight-character buffer, then
        /// parses that buffer as highest bit first. This reverses the bit order: type 1 gives 128,
        /// type 3 gives 192, and type 6 gives 96.
        /// </summary>
        public static byte ProcessUserType(int type, bool ada)
        {
            try
            {
                char[] charArray = Convert.ToString(type, 2).ToCharArray();
                char[] array = new char[] { '0', '0', '0', '0', '0', '0', '0', '0' };
                Array.Reverse(charArray);
                // A type above 255, or a negative one whose two's-complement form has 32 digits,
                // does not fit in eight characters. Array.Copy then throws and the catch returns
                // 0.
                Array.Copy(charArray, array, charArray.Length);
                // ADA clears the first character and sets the second, which turns result bit 7 off
                // and bit 6 on, so type 1 with ADA gives 64.
                if (ada)
                {
                    array[0] = '0';
                    array[1] = '1';
                }

                // Convert the char[] to a string and use Convert.ToByte
                return Convert.ToByte(new string(array), 2);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Finds the door from the swipe, then sends the swipe to a register call if the door has a
        /// register-call mapping, and otherwise to a kiosk landing matrix. Rejected swipes leave
        /// personnelId at 0 and are not cached.
        /// </summary>
        private static void ProcessCardSwipes(CoreDSO dso, LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs args, JournalLogMessageTypes cardSwipeMessageType, long initCallTime)
        {
            BelreRenESKiosk kiosk = null;
            ElevatorSystem elevator = null;
            uint personnelId = 0;
            int selectionId = -1;
            byte accessSelection = 0;
            DRATENEXRegisterCallObject registerCall = null;
            TKRegisterCallMapObject registerCallDoorMap = null;

            try
            {
                // Counts a swipe entering processing. Each early return below, and the catch,
                // decrement the counter again.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Increment();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }

                // Only recent messages are acted on. If IgnoreTransactionsInterval were 30
                // seconds, a message stamped 45 seconds ago would take the else branch and be
                // dropped.
                if (DateTime.UtcNow - args.MessageTime < AppConfigReader.IgnoreTransactionsInterval)
                {
                    if (ESPerformanceCounters._CardSwipesPerSecond != null)
                    {
                        ESPerformanceCounters._CardSwipesPerSecond.Increment();
                    }
                    if (cardSwipeMessageType == JournalLogMessageTypes.CardAccessOk)
                    {
                        // The first key value of the sender is the personnel ID. Caching the
                        // person here is what lets a later JornalLandingSelection for this person
                        // succeed.
                        personnelId = Convert.ToUInt32(new ObjectKey(dso.ObjectIdentifier).Values[0]);
                        AddToPersonnelCache(personnelId, dso.ToDataServiceObject(), args.StateCode);
                        // The secondary object is the door, and accessSelection 0 marks a granted
                        // swipe.
                        selectionId = (int)new ObjectKey((args.SecondaryObject as CoreDSO).ObjectIdentifier).Values[0];
                        accessSelection = 0;
                    }
                    else if (cardSwipeMessageType == JournalLogMessageTypes.CardAccessFail)
                    {
                        // With no secondary object, the sender's own key is used as the door and
                        // the swipe is coded 2. With a door present, it is coded 1.
                        if (args.SecondaryObject == null)
                        {
                            selectionId = (int)new ObjectKey(dso.ObjectIdentifier).Values[0];
                            accessSelection = 2;
                        }
                        else
                        {
                            accessSelection = 1;
                            selectionId = (int)new ObjectKey((args.SecondaryObject as CoreDSO).ObjectIdentifier).Values[0];
                        }
                    }
                    // Both lookups use the same door ID. When a register call is found, it takes
                    // priority and the kiosk is not used.
                    kiosk = KioskObject.FindKioskObjectByDoorID(selectionId);

                    registerCallDoorMap = RegisterCallDoorMap.FindRegisterCallMapObjectByDoorID(selectionId);

                    if (registerCallDoorMap != null)
                    {
                        registerCall = RegisterCallObject.FindRegisterCallObjectByObjectID(registerCallDoorMap.ElevatorRegisterCallObjectID);
                    }

                    // A door linked to neither a kiosk nor a register call has no elevator to
                    // serve, so the swipe is dropped.
                    if (kiosk == null && registerCall == null)
                    {
                        if (ESPerformanceCounters._ProcessQueueCounter != null)
                        {
                            ESPerformanceCounters._ProcessQueueCounter.Decrement();
                            ESPerformanceCounters._ProcessQueueCounter.NextValue();
                        }
                        return;
                    }

                    if (registerCall != null)
                    {
                        // A missing or disabled elevator system ends processing without any
                        // message.
                        elevator = BelreRenServerBusinessLogic.GetESByElevatorGUID(registerCall.ElevatorGUID);
                        if (elevator != null)
                        {
                            if (elevator.Enabled)
                            {
                                // The port key is built as group:floor:terminal:side. For example,
                                // group 2, floor 5 and terminal 1 give "2:5:1:" followed by the
                                // side from Helper.SetKioskSide, and Helper.SetKioskID turns this
                                // key into the port ID.
                                int portId = Helper.SetKioskID(elevator.GroupNumber.ToString() + ":" + registerCallDoorMap.FloorID.ToString() + ":" + registerCallDoorMap.TerminalID.ToString() + ":" + Helper.SetKioskSide(registerCallDoorMap.SourceSide.ToString()).ToString());
                                elevator.ProcessRegisterCall(personnelId, portId, cardSwipeMessageType, accessSelection, initCallTime);
                            }
                        }
                    }
                    else
                    {
                        elevator = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);
                        if (elevator != null)
                        {
                            if (elevator.Enabled)
                            {
                                // Sending to a kiosk also requires the kiosk to be connected;
                                // otherwise the swipe is ignored.
                                if (kiosk.CommunicationStatus == CommunicationStateEnum.Connected)
                                {
                                    elevator.ProcessLandingMatrix(personnelId, kiosk.KioskIndex, kiosk.ObjectID, kiosk.DefaultLandingMatrixID, cardSwipeMessageType, accessSelection, initCallTime);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (ESPerformanceCounters._ProcessQueueCounter != null)
                    {
                        ESPerformanceCounters._ProcessQueueCounter.Decrement();
                        ESPerformanceCounters._ProcessQueueCounter.NextValue();
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                // This also catches failures from the key reads above. For example, a granted
                // swipe with no secondary object dereferences null when its door key is read.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }

                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.ProcessCardSwipes().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Journals the landing a person chose. The person must already be in the cache from a
        /// granted swipe. An unknown UserID throws KeyNotFoundException, so it is only logged. This
        /// read is taken under the cache lock.
        /// </summary>
        public static void JornalLandingSelection(uint UserID, byte DestinationLanding, byte GroupID, byte FrontRearFlag)
        {
            try
            {
                // If no elevator system is returned for the group, reading its GUID throws and the
                // catch logs the error.
                BelreRenES elevatorobject = ElevatorSystem.FindElevatorSystemByGroupID(GroupID);
                BelreRenESFloor floorobj = FloorObject.FindFloorObjectByLanding(DestinationLanding, elevatorobject.GUID);
                ContainerforPersonnelData containerforpersonnelData;
                lock (_dictPersonnelDSOMap)
                {
                    containerforpersonnelData = _dictPersonnelDSOMap[UserID];
                }
                // A landing that has a floor object is journalled with that floor; otherwise only
                // the landing number is sent as text. A FrontRearFlag of 1 means Front, and any
                // other value means Rear.
                if (floorobj != null)
                    ElleTia.Instance.LandingSelection(containerforpersonnelData.dso, floorobj, FrontRearFlag == 1 ? "Front" : "Rear", containerforpersonnelData.StateCode);
                else
                    ElleTia.Instance.LandingSelectionMessage(containerforpersonnelData.dso, DestinationLanding.ToString(), FrontRearFlag == 1 ? "Front" : "Rear", containerforpersonnelData.StateCode);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalLandingSelection().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Each of these journal wrappers passes one event to the ElleTia instance and logs any
        /// exception instead of passing it on, so callers need no error handling of their own.
        /// </summary>
        public static void JornalElevatorOnline(BelreRenES elevatorobject)
        {
            try
            {
                ElleTia.Instance.ElevatorOnline(elevatorobject);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalElevatorOnline().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        public static void JornalElevatorOffline(BelreRenES elevatorobject)
        {
            try
            {
                ElleTia.Instance.ElevatorOffline(elevatorobject);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalElevatorOffline().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        public static void JornalKioskOnline(BelreRenESKiosk kioskobject, BelreRenES elevator)
        {
            try
            {
                ElleTia.Instance.KioskOnline(kioskobject, elevator);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalKioskOnline().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        public static void JornalKioskOffline(BelreRenESKiosk kioskobject, BelreRenES elevator)
        {
            try
            {
                ElleTia.Instance.KioskOffline(kioskobject, elevator);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalKioskOffline().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Unlike the wrappers above, this one and the floor wrappers below write only to the error
        /// log, not to the trace output.
        /// </summary>
        public static void ManualAction(ManualAction manualAction, ObjectKey secondaryObjectKey, ManualActionStatus manualActionStatus, JournalLogActionCode journalLogActionCode, JounalLogActionSubCode journalLogActionSubCode, DateTime dateTime)
        {
            try
            {
                ElleTia.Instance.ManualAction(manualAction, secondaryObjectKey, manualActionStatus, journalLogActionCode, journalLogActionSubCode, dateTime);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.ManualAction().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Floor lock, unlock and normal events each go to the matching ElleTia method, with the
        /// same log-only error handling.
        /// </summary>
        public static void JornalFloorLock(BelreRenESFloor floor)
        {
            try
            {
                ElleTia.Instance.FloorLock(floor);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalFloorLock().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        public static void JornalFloorUnlock(BelreRenESFloor floor)
        {
            try
            {
                ElleTia.Instance.FloorUnlock(floor);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalFloorUnlock().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        public static void JornalFloorNormal(BelreRenESFloor floor)
        {
            try
            {
                ElleTia.Instance.FloorNormal(floor);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JornalFloorNormal().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }
    }
}
