/*
 * Turns card-swipe notifications and elevator-system events into routing calls on the elevator
 * systems and into journal entries. Initialize creates the personnel map and registers CardSwiped
 * for MessageProxyEventArgs notifications, and UnInitialize removes that registration. CardSwiped
 * keeps admit, admit-override and reject messages. ProcessCardSwipes then drops swipes older than
 * the configured interval, resolves the door to an EDA, kiosk or COP mapping and hands the swipe
 * to the matching ElevatorSystem. The public Jornal and Journal methods look up the elevator,
 * floor and cached personnel object and pass formatted messages to
 * VeldadexServerComponent.Instance. Each static method wraps its body in a try/catch that writes
 * the exception message to the error log, so no exception reaches its caller.
 */
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.EventServer;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Shared;
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.Globalization;
    using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
    using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;
    using BRAVEBEX.Enterprise.Common.ElevatorObjects;
    using BRAVEBEX.Enterprise.Common.VeldadexObjects;
    using BRAVEBEX.Enterprise.Elevator.Helper;
    using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
    using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;

    /// <summary>
    /// Journal Events
    /// </summary>
    public class JournalEvents
    {
        /// <summary>
        /// State code and DSO type cache
        /// </summary>
        private static ConcurrentDictionary<uint, ContainerforPersonnelData> _dictPersonnelDSOMap;

        /// <summary>
        /// Initializes the journal events
        /// </summary>
        public static void Initialize()
        {
            // The map is created before the callback is registered, so it exists before any swipe
            // arrives and before ClearPersonnelDsoMapById tries to lock it. A second call replaces
            // the map with a new empty one and runs the registration again.
            try
            {
                // Trace output is controlled by VeldadexServerComponent.Traceverbose, so these entry
                // lines cost nothing when verbose tracing is off.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  JournalEvents.Initialize()"));

                // Keyed by user ID. ClearPersonnelDsoMapById locks this exact instance, so until
                // this line has run that method sees a null field, its lock statement throws, and
                // its own catch logs the error.
                _dictPersonnelDSOMap = new ConcurrentDictionary<uint, ContainerforPersonnelData>();

                // Subscribes CardSwiped to MessageProxyEventArgs notifications with
                // NotificationReturn.Object and a null second argument. UnInitialize must pass the
                // same type and method to remove it.
                ClientServerConnection.Instance.RegisterTypeClientCallback(
                    typeof(MessageProxyEventArgs),
                    null,
                    CardSwiped,
                    NotificationReturn.Object);
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, not the stack trace. If the registration throws, the
                // map has already been created but no callback is in place.
                var message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.Initialize().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Unitializes the journal events
        /// </summary>
        public static void UnInitialize()
        {
            // Removes only the callback registration. The personnel map keeps its entries and is
            // not reset or set to null here.
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  JournalEvents.UnInitialize()"));

                // A delegate for the same static method compares equal to the one built in
                // Initialize, which is what lets this call name the registration without keeping a
                // stored reference.
                ClientServerConnection.Instance.UnregisterClientCallback(
                    typeof(MessageProxyEventArgs),
                    CardSwiped);
            }
            catch (Exception ex)
            {
                var message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.UnInitialize().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Card swiped.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event Argument.</param>
        private static void CardSwiped(object sender, EventArgs e)
        {
            // Runs for each registered notification. It filters by message type and passes the
            // work to ProcessCardSwipes with the current UTC tick count as the call start time.
            // Any other message type is ignored without a trace line.
            try
            {
                // A null event argument ends processing before any cast or trace.
                if (e == null)
                {
                    return;
                }

                // The as cast yields null when e is some other EventArgs type. That case is not
                // returned here; it reaches the verbose trace in the else branch below.
                var args = e as MessageProxyEventArgs;

                // A null sender ends processing. A non-null sender that is not a CoreDSO still
                // passes and leaves dso null, so any path in ProcessCardSwipes that reads dso's
                // key then throws into that method's catch.
                if (sender == null)
                {
                    return;
                }

                var dso = sender as CoreDSO;

                if (args != null)
                {
                    // MessageType is compared as text with enum names using string equality, which
                    // is exact and case-sensitive. Both CardSwipeAdmit and CardSwipeAdmitOverride
                    // are passed on as CardSwipeAdmit, so an override is routed exactly like a
                    // normal admit.
                    if (args.MessageType == JournalLogMessageTypes.CardSwipeAdmit.ToString() || args.MessageType == JournalLogMessageTypes.CardSwipeAdmitOverride.ToString())
                    {
                        // The tick count taken here becomes initCallTime, the start time that the
                        // ElevatorSystem methods receive later.
                        ProcessCardSwipes(dso, args, JournalLogMessageTypes.CardSwipeAdmit, System.DateTime.UtcNow.Ticks);
                    }
                    else if (args.MessageType == CardSwipe.CardRejected.ToString())
                    {
                        // A rejection is recognised by the CardSwipe.CardRejected name, an enum
                        // separate from the admit types, and is passed on as CardSwipeReject. No
                        // other message type calls ProcessCardSwipes.
                        ProcessCardSwipes(dso, args, JournalLogMessageTypes.CardSwipeReject, System.DateTime.UtcNow.Ticks);
                    }
                }
                else
                {
                    // Reached only when e was not a MessageProxyEventArgs. Nothing else happens
                    // beyond this optional trace line.
                    if (VeldadexServerComponent.Traceverbose)
                    {
                        Trace.WriteLine(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "CardSwiped MessageProxyEventArgs callback is null"));
                    }
                }
            }
            catch (Exception ex)
            {
                var message =
                   string.Format(
                       CultureInfo.InvariantCulture,
                       "Exception: JournalEvents.CardSwiped().Exception Details: {0}",
                       ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Processes card swipe
        /// </summary>
        /// <param name="dso">dso</param>
        /// <param name="args">args</param>
        /// <param name="cardSwipeMessageType">cardSwipeMessageType</param>
        /// <param name="initCallTime">initCallTime</param>
        private static void ProcessCardSwipes(
            CoreDSO dso,
            MessageProxyEventArgs args,
            JournalLogMessageTypes cardSwipeMessageType,
            long initCallTime)
        {
            // All lookup results start as null. userID stays 0 on the reject path, and doorID
            // stays -1 whenever no door object can be read, so the door lookups below then run
            // with -1.
            VeldadexESDOP kioskObject = null;
            VeldadexESFloor floorObject = null;
            ElevatorSystem elevSys = null;
            uint userID = 0;
            int doorID = -1;
            VeldadexESCOP copObject = null;
            VeldadexESElevatorDirectCall edaObject = null;
            VeldadexESElevatorDirectDoorMap edaDoorMapObject = null;

            try
            {
                // The process-queue counter is raised on entry. This method lowers it again only
                // on the unmapped-door return, in the old-swipe branch and in the catch; on the
                // dispatch paths it leaves the counter raised.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Increment();
                    // NextValue is called after each counter change, and its return value is
                    // discarded.
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }

                // DateTime.Now is local server time. The string is used only in the trace lines
                // below, next to the swipe's own message time.
                string ccureESUtcTime = System.DateTime.Now.ToString();

                // handle only if the card swipe is within the configured interval from server time
                if (System.DateTime.UtcNow - args.MessageTime < AppConfigReader.IgnoreTransactionsInterval)
                {
                    // This point is reached only when the age check above passes. If the interval
                    // were 30 seconds, a swipe stamped 45 seconds ago would go to the old-swipe
                    // else branch, while one stamped 10 seconds ago would arrive here.
                    if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                    {
                        // Admits and rejects both count toward the per-second swipe counter.
                        // Swipes rejected for age use a separate counter instead.
                        if (ESPerformanceCounters._CardSwipesPerSecond != null)
                        {
                            ESPerformanceCounters._CardSwipesPerSecond.Increment();
                        }

                        // For an admit, the first key value of the sender becomes userID.
                        // Convert.ToUInt32 throws for a negative or non-convertible value, and
                        // that goes to the catch.
                        userID = Convert.ToUInt32(dso.ObjectIdentifier.Key.Values[0]);
                        // Get Door Object
                        if (args.SecondaryObject is CoreDSO == true)
                        {
                            // The door ID comes from the first key value of the secondary object.
                            // If that object is missing or is not a CoreDSO, doorID stays -1.
                            doorID = (int)(((CoreDSO)args.SecondaryObject).ObjectIdentifier.Key.Values[0]);
                        }

                        // Gated by VeldadexDataSwitch, a different switch from Traceverbose. The
                        // line records when the swipe happened against when it was reported, along
                        // with the person and door.
                        Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, "Veldadex: Card Swiped at : " + args.MessageTime.ToString() + " And reported at : " + ccureESUtcTime + " For Person ID : " + userID.ToString() + " at Door ID : " + doorID.ToString()));
                    }
                    else if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeReject)
                    {
                        if (ESPerformanceCounters._CardSwipesPerSecond != null)
                        {
                            ESPerformanceCounters._CardSwipesPerSecond.Increment();
                        }

                        // For a reject with no secondary object, the sender itself supplies the
                        // door ID, whereas the admit path reads the sender's key as the person.
                        // userID stays 0 on the whole reject path.
                        if (args.SecondaryObject == null)
                        {
                            doorID = (int)(dso.ObjectIdentifier.Key.Values[0]);
                        }
                        else
                        {
                            // A secondary object that exists but is not a CoreDSO leaves doorID at
                            // -1.
                            if (args.SecondaryObject is CoreDSO == true)
                            {
                                doorID = (int)(((CoreDSO)args.SecondaryObject).ObjectIdentifier.Key.Values[0]);
                            }
                        }
                    }

                    // get kiosk
                    kioskObject = KioskObject.FindKioskObjectByDoorID(doorID);

                    // All three mappings are looked up for the same door and more than one can be
                    // found. The branches below decide which ones act on the swipe.
                    copObject = COPObject.FindCopObjectByDoorIdFromCache(doorID);
                    // The EDA object is reached in two steps: first the door map, then the EDA
                    // object found by the map's ElevatorDirectCallObjectID. Without a door map,
                    // edaObject stays null.
                    edaDoorMapObject = EDADoorMap.FindEdaObjectByDoorID(doorID);

                    if (edaDoorMapObject != null)
                    {
                        edaObject = EDAObject.FindEdaObjectByObjectID(edaDoorMapObject.ElevatorDirectCallObjectID);
                    }

                    // check if its a valid kiosk , cop or eda else return 
                    if (kioskObject == null && copObject == null && edaObject == null)
                    {
                        // A door counts as unmapped only when all three lookups are null. The
                        // queue counter is lowered before returning so that the increment made on
                        // entry does not stay in place.
                        Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Veldadex: Door not mapped to Kiosk, DoorId=" + doorID.ToString()));
                        if (ESPerformanceCounters._ProcessQueueCounter != null)
                        {
                            ESPerformanceCounters._ProcessQueueCounter.Decrement();
                            ESPerformanceCounters._ProcessQueueCounter.NextValue();
                        }

                        return;
                    }

                    // An EDA mapping takes precedence. When it is present, kiosk and COP mappings
                    // for the same door are not processed even if they exist. Only admits are
                    // passed on, so a reject at an EDA door ends here.
                    if (edaObject != null)
                    {
                        // get ES object
                        elevSys = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(edaObject.ElevatorGUID);
                        // If no elevator system matches the EDA object's GUID, the swipe is
                        // dropped without a trace line.
                        if (elevSys != null)
                        {
                            if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                            {
                                // Receives the person ID, both EDA objects, the start ticks and a
                                // DataServiceObject built from the sender, which on this path is
                                // the person.
                                elevSys.ProcessEelvatorDirectAccess(userID, edaObject, edaDoorMapObject, cardSwipeMessageType, initCallTime, (DataServiceObject)dso.ToDataServiceObject());
                            }
                        }
                    }
                    else
                    {
                        // for kiosk
                        if (kioskObject != null)
                        {
                            // get elevator
                            elevSys = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kioskObject.ElevatorGUID);

                            // get landing
                            if (elevSys != null)
                            {
                                // The kiosk's landing GUID selects the floor. Kiosks are the only
                                // mapping where a reject also reaches the elevator system.
                                floorObject = FloorObject.FindFloorObjectByLandingGuid(kioskObject.LandingGUID);
                                // An admit goes to the landing matrix together with the kiosk, the
                                // floor and the sender converted to a DataServiceObject.
                                if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                                {
                                    elevSys.ProcessLandingMatrix(userID, kioskObject, floorObject, cardSwipeMessageType, initCallTime, (DataServiceObject)dso.ToDataServiceObject());
                                }
                                else
                                {
                                    // BitConverter returns bytes in host order, and index 1 is the
                                    // second byte. On a little-endian host a KioskIndex of 515
                                    // (0x0203) gives bytes 03 02 ..., so the reader address is 2.
                                    int btCurrentKioskReaderAddress = BitConverter.GetBytes(kioskObject.KioskIndex)[1];
                                    // The denial is sent to that reader address at the floor's
                                    // LandingIndex, with a final argument of 1. floorObject is
                                    // read here, so a kiosk whose landing GUID finds no floor
                                    // throws into the catch.
                                    elevSys.SendAccessDenied(btCurrentKioskReaderAddress, floorObject.LandingIndex, 1);

                                }
                            }
                        }

                        // for cop
                        if (copObject != null)
                        {
                            // get elevator
                            elevSys = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(copObject.ElevatorGUID);

                            // get landing
                            if (elevSys != null)
                            {
                                // The kiosk and COP blocks are not exclusive. When both mappings
                                // exist, one admit can reach two elevator systems, or the same
                                // system twice. The COP path does no floor lookup and ignores
                                // rejects.
                                if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                                {
                                    elevSys.ProcessLandingMatrixForCop(userID, copObject, cardSwipeMessageType, initCallTime, (DataServiceObject)dso.ToDataServiceObject());
                                }
                            }
                        }                        
                    }
                }
                else
                {
                    // Old swipes are counted as rejected, traced with person and door, and the
                    // queue counter is lowered. Nothing is sent to any elevator system.
                    if (BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ESPerformanceCounters._rejectedCardOldSwipe != null)
                    {
                        BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ESPerformanceCounters._rejectedCardOldSwipe.Increment();
                        BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ESPerformanceCounters._rejectedCardOldSwipe.NextValue();
                    }
                    // This branch reads the sender's key as userID for admits and rejects alike,
                    // unlike the in-time reject path, which never sets userID.
                    userID = Convert.ToUInt32(dso.ObjectIdentifier.Key.Values[0]);
                    if (args.SecondaryObject is CoreDSO == true)
                    {
                        doorID = (int)(((CoreDSO)args.SecondaryObject).ObjectIdentifier.Key.Values[0]);
                    }

                    // The server time shown here is the local-time string captured at entry, next
                    // to the message's own time, which shows how old the rejected swipe was.
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Veldadex: Old Transaction being rejected For Person ID: " + userID.ToString() +
                        "  at Door ID :" + doorID.ToString() +
                        " Server Utc " + ccureESUtcTime +
                        " Incoming Message Time : " + args.MessageTime.ToString()
                        ));

                    if (ESPerformanceCounters._ProcessQueueCounter != null)
                    {
                        ESPerformanceCounters._ProcessQueueCounter.Decrement();
                        ESPerformanceCounters._ProcessQueueCounter.NextValue();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while routing, including one from an ElevatorSystem call,
                // ends up here. The counter raised on entry is lowered after logging.
                var message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.ProcessCardSwipes().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);

                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
            }
        }

        /// <summary>
        /// Journals the landing selection
        /// </summary>
        /// <param name="UserID">User Id</param>
        /// <param name="sourceFloorId">Souce Floor Id</param>
        /// <param name="DestinationLanding">Destination Floor Id</param>
        /// <param name="PrimaryIPAddress">IP address</param>
        /// <param name="FrontRearFlag">Front Real Flag</param>
        /// <param name="timeOut">Timeout</param>
        public static void JornalLandingSelection(uint UserID, int sourceFloorId, byte DestinationLanding, string PrimaryIPAddress, byte FrontRearFlag, byte timeOut)
        {
            // Journals a destination chosen at a landing kiosk. The order is: reject user 0,
            // resolve the elevator and destination floor, fetch the cached personnel object
            // (stopping if it is missing), turn the flag byte into a side name, then write either
            // timeout entries or selection entries.
            try
            {
                // User ID 0 is treated as invalid. Only a verbose trace is written and nothing is
                // journalled.
                if (UserID == 0)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Invaild User Id received from KGC(DOP CLOSED),UserId=" + UserID.ToString()));
                    return;
                }

                // PrimaryIPAddress must match a known elevator system. A null result makes the
                // Elevator.GUID read on the next line throw, and the catch logs it.
                VeldadexES Elevator = ElevatorSystem.FindElevatorSystemByPrimaryIP(PrimaryIPAddress);
                // Floor is looked up by landing number and elevator GUID. It is used only as a
                // null test that chooses which message form is written.
                VeldadexESFloor Floor = FloorObject.FindFloorObjectByLanding(DestinationLanding, Elevator.GUID);

                // Each call builds a fresh container with state code Admit and fills it from the
                // shared journal cache, not from the static map in this class.
                ContainerforPersonnelData containerData = new ContainerforPersonnelData();
                containerData.StateCode = "Admit";
                // The cache is keyed by int, so UserID is cast. In an unchecked context, a value
                // above int.MaxValue wraps around; for example, 4294967295 becomes -1.
                DataServiceObject Cachedvalue = BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ManageCache.GetJournalDsoObjectFromCache((int)UserID);
                // Without a cached personnel object, no entry is written and only a verbose trace
                // records the stop.
                if (Cachedvalue != null)
                {
                    containerData.dso = Cachedvalue;
                }
                else
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Journal Floor selection could not be completed due to Personnel found as null"));
                    return;
                }

                // Stays empty when neither known bit is set.
                string frontRearFlag = "";

                if (FrontRearFlag != 0)
                {
                    // Bit 0 is tested before bit 1. A flag of 1 gives Front, 2 gives Rear, 3 gives
                    // Front, and 4 gives an empty string.
                    if ((FrontRearFlag & 1) != 0)
                    {
                        frontRearFlag = "Front";
                    }
                    else if ((FrontRearFlag & 2) != 0)
                    {
                        frontRearFlag = "Rear";
                    }
                }

                // Only a timeOut of exactly 1 counts as a timeout. Any other value, including 2,
                // is treated as a selection.
                if (timeOut == 1)
                {
                    // Two timeout entries are written, both naming the source floor, which is
                    // looked up once for each entry. If that floor is not found, .Name throws
                    // before the first entry is written.
                    VeldadexServerComponent.Instance.LandingSelectionTimeOut(containerData.dso, FloorObject.FindFloorObjectByFloorId(sourceFloorId, Elevator.ObjectID).Name, containerData.StateCode);
                    VeldadexServerComponent.Instance.LandingSelectionTimeOutJournal(containerData.dso, FloorObject.FindFloorObjectByFloorId(sourceFloorId, Elevator.ObjectID).Name);
                }
                else
                {
                    // The source floor is looked up by floor ID and the elevator's ObjectID, not
                    // its GUID as used for Floor above.
                    VeldadexESFloor sourceFloor = FloorObject.FindFloorObjectByFloorId(sourceFloorId, Elevator.ObjectID);

                    if (sourceFloor != null)
                    {


                        // With a known destination, a single message carries both floor names. The
                        // destination name comes from a fresh lookup by floor ID using
                        // DestinationLanding, not from Floor itself.
                        if (Floor != null)
                        {
                            VeldadexServerComponent.Instance.LandingSelectionMessageByFloorName(containerData.dso, sourceFloor.Name,
                              FloorObject.FindFloorObjectByFloorId(DestinationLanding, Elevator.ObjectID).Name, frontRearFlag, containerData.StateCode);
                        }
                        else
                        {
                            // Without a floor object, the raw landing number is written as text
                            // (landing 7 appears as "7"), and a separate journal message follows
                            // with the same values but no state code.
                            VeldadexServerComponent.Instance.VELDADEXLandingSelectionMessage(containerData.dso, sourceFloor.Name, DestinationLanding.ToString(), frontRearFlag.ToString(), containerData.StateCode);
                            VeldadexServerComponent.Instance.VeldadexLandingSelectionJournalMessage(containerData.dso, sourceFloor.Name, DestinationLanding.ToString(), frontRearFlag.ToString());
                        }
                    }
                    else
                    {
                        // An unknown source floor writes nothing beyond this verbose trace.
                        Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Journal Landing Selection : Invalid Source Floor Id received from KGC"));
                    }
                }


            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalLandingSelection().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Journals the transportation request
        /// </summary>
        /// <param name="UserID">User Id</param>
        /// <param name="elevtorId">Elevator Id</param>
        /// <param name="userType">User type</param>
        /// <param name="DestinationLanding">Destination landing</param>
        /// <param name="PrimaryIPAddress">IP address</param>
        /// <param name="FrontRearFlag">Front Real Flag</param>
        public static void JornalTransportationMessage(uint UserID, byte elevtorId, string userType, byte DestinationLanding,
            string PrimaryIPAddress, byte FrontRearFlag)
        {
            try
            {

                // Journals a transportation request. There is no user 0 check here, so ID 0 goes
                // to the cache lookup and stops only if nothing is cached for it. An unmatched IP
                // throws on the next line and is logged.
                VeldadexES Elevator = ElevatorSystem.FindElevatorSystemByPrimaryIP(PrimaryIPAddress);
                VeldadexESFloor Floor = FloorObject.FindFloorObjectByLanding(DestinationLanding, Elevator.GUID);

                // The container is filled only from the journal cache. A missing personnel object
                // ends the call before any message is written.
                ContainerforPersonnelData containerData = new ContainerforPersonnelData();

                containerData.StateCode = "Admit";
                DataServiceObject Cachedvalue = BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ManageCache.GetJournalDsoObjectFromCache((int)UserID);
                if (Cachedvalue != null)
                {
                    containerData.dso = Cachedvalue;
                }
                else
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Journal Floor selection could not be completed due to Personnel found as null"));
                    return;
                }

                string frontRearFlag = "";
                string elevatorId = "";


                // This flag is read as a plain value, not as bits. 0 gives Front, 1 gives Rear,
                // and any other value an empty string. The landing-selection methods read the
                // same-named parameter as a bit field instead.
                if (FrontRearFlag == 0)
                {
                    frontRearFlag = "Front";
                }
                else if (FrontRearFlag == 1)
                {
                    frontRearFlag = "Rear";
                }

                // Elevator ID 0 becomes an empty string; any other ID becomes its decimal text, so
                // 3 gives "3".
                if (elevtorId != 0)
                {
                    elevatorId = elevtorId.ToString();
                }

                // Both branches write the same pair, a message followed by a journal entry, with
                // the same arguments. Only the destination text differs: a floor name from a
                // lookup by floor ID, or the raw landing number.
                if (Floor != null)
                {
                    VeldadexServerComponent.Instance.VeldadexTransportationMessage(containerData.dso,
                        elevatorId, userType, FloorObject.FindFloorObjectByFloorId(DestinationLanding, Elevator.ObjectID).Name,
                        frontRearFlag, containerData.StateCode);
                    VeldadexServerComponent.Instance.JournalVeldadexTransportationMessage(containerData.dso,
                       elevatorId, userType, FloorObject.FindFloorObjectByFloorId(DestinationLanding, Elevator.ObjectID).Name,
                       frontRearFlag, containerData.StateCode);
                }
                else
                {
                    //When Floor is Null i.e from EDA door
                    VeldadexServerComponent.Instance.VeldadexTransportationMessage(containerData.dso, elevatorId,
                        userType, DestinationLanding.ToString(), frontRearFlag, containerData.StateCode);

                    VeldadexServerComponent.Instance.JournalVeldadexTransportationMessage(containerData.dso, elevatorId,
                     userType, DestinationLanding.ToString(), frontRearFlag, containerData.StateCode);

                }


            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalTransportationMessage().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Journals the COP Landing selection
        /// </summary>
        /// <param name="UserID">User Id</param>
        /// <param name="sourceFloorId">Source Floor Id</param>
        /// <param name="DestinationLanding">Destination Floor Id</param>
        /// <param name="PrimaryIPAddress">IP address</param>
        /// <param name="FrontRearFlag">Front Real Flag</param>
        /// <param name="timeOut">Timeout</param>
        public static void JornalCopLandingSelection(uint UserID, int sourceFloorId, byte DestinationLanding,
            string PrimaryIPAddress, byte FrontRearFlag, byte timeOut)
        {
            // Journals a destination chosen at a COP. Unlike JornalLandingSelection there is no
            // user 0 check, and the COP and floor lookups run before the cache check, so a failed
            // lookup throws even when no personnel object is cached.
            try
            {
                VeldadexES Elevator = ElevatorSystem.FindElevatorSystemByPrimaryIP(PrimaryIPAddress);
                // The COP is found from sourceFloorId and the elevator GUID. Its Name labels every
                // entry below, so a null result throws into the catch as soon as Name is read.
                VeldadexESCOP CopObject = COPObject.FindCopObjectByelevatorId(sourceFloorId, Elevator.GUID);
                VeldadexESFloor Floor = FloorObject.FindFloorObjectByLanding(DestinationLanding, Elevator.GUID);

                ContainerforPersonnelData containerData = new ContainerforPersonnelData();

                containerData.StateCode = "Admit";
                // Same int-keyed cache lookup as the other journal methods. A missing personnel
                // object stops the call after a trace.
                DataServiceObject Cachedvalue = BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ManageCache.GetJournalDsoObjectFromCache((int)UserID);
                if (Cachedvalue != null)
                {
                    containerData.dso = Cachedvalue;
                }
                else
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Journal Floor selection could not be completed due to Personnel found as null"));
                    return;
                }

                string frontRearFlag = "";

                if (FrontRearFlag != 0)
                {
                    // Same bit rule as JornalLandingSelection: bit 0 is tested first, so 3 gives
                    // Front and 2 gives Rear.
                    if ((FrontRearFlag & 1) != 0)
                    {
                        frontRearFlag = "Front";
                    }
                    else if ((FrontRearFlag & 2) != 0)
                    {
                        frontRearFlag = "Rear";
                    }
                }

                // A timeout writes a single entry named after the COP, whereas the kiosk version
                // writes both a message and a journal entry.
                if (timeOut == 1)
                {
                    VeldadexServerComponent.Instance.LandingSelectionTimeOut(containerData.dso, CopObject.Name, containerData.StateCode);
                }
                else
                {
                    // Both branches write a message and then a journal entry, and the journal
                    // calls leave out the state code. The destination text is either a looked-up
                    // floor name or the raw landing number.
                    if (Floor != null)
                    {
                        VeldadexServerComponent.Instance.VeldadexCopLandingSelectionMessageByElevatorName(containerData.dso,
                            CopObject.Name, FloorObject.FindFloorObjectByFloorId(DestinationLanding, Elevator.ObjectID).Name,
                            frontRearFlag, containerData.StateCode);
                        VeldadexServerComponent.Instance.VeldadexCopLandingSelectionMessageJournal(containerData.dso,
                            CopObject.Name, FloorObject.FindFloorObjectByFloorId(DestinationLanding, Elevator.ObjectID).Name,
                            frontRearFlag);
                    }
                    else
                    {
                        VeldadexServerComponent.Instance.VeldadexCopLandingSelectionMessage(containerData.dso, CopObject.Name,
                        DestinationLanding.ToString(), frontRearFlag, containerData.StateCode);

                        VeldadexServerComponent.Instance.VeldadexCopLandingSelectionJournalMessage(containerData.dso, CopObject.Name,
                        DestinationLanding.ToString(), frontRearFlag);

                    }
                }
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalCopLandingSelection().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Elevator communication state changed
        /// </summary>
        /// <param name="primaryDsoObject">Primary DSO Object</param>
        /// <param name="commStatusName">Communication Status Name</param>
        public static void JournalElevatorState(object primaryDsoObject, string commStatusName)
        {
            try
            {
                // Only VeldadexES objects are journalled. Any other object is ignored without a trace.
                VeldadexES Elevator = primaryDsoObject as VeldadexES;

                if (Elevator != null)
                {
                    // commStatusName selects which status property is read. The match is exact and
                    // case-sensitive, so only names spelled like "CommunicationStatus" write
                    // anything.
                    switch (commStatusName)
                    {
                        case "CommunicationStatus":

                            // For each property, only the Online and Offline values write an
                            // entry. Each passes its own format key together with the matching
                            // enum value.
                            switch (Elevator.CommunicationStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString1",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString2",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        // The backup link uses its own pair of keys, so primary and backup
                        // transitions are journalled with different texts.
                        case "BackupCommunicationStatus":

                            switch (Elevator.BackupCommunicationStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString3",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString4",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        // The three Server...ELI cases each read their own property and use the
                        // key pairs 22/23, 24/25 and 26/27.
                        case "ServerCELICommStatus":

                            switch (Elevator.ServerCELICommStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString22",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString23",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        case "ServerDELICommStatus":

                            switch (Elevator.ServerDELICommStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString24",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString25",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        case "ServerEELICommStatus":

                            switch (Elevator.ServerEELICommStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString26",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString27",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        // The EDA primary and backup keys interleave: primary uses 11 and 13,
                        // backup uses 12 and 14.
                        case "EDAPrimaryCommunicationStatus":

                            switch (Elevator.EDAPrimaryCommunicationStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString11",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString13",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        case "EDABackupCommunicationStatus":

                            switch (Elevator.EDABackupCommunicationStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString12",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString14",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        // The three Server...EDA cases follow the same pattern as the ELI cases,
                        // with keys 28 to 33 in pairs.
                        case "ServerEDACCommStatus":

                            switch (Elevator.ServerEDACCommStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString28",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString29",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        case "ServerEDADCommStatus":

                            switch (Elevator.ServerEDADCommStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString30",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString31",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;

                        case "ServerEDAECommStatus":

                            switch (Elevator.ServerEDAECommStatus)
                            {
                                case CommunicationStateEnum.Online:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString32",
                                        CommunicationStateEnum.Online);
                                    break;

                                case CommunicationStateEnum.Offline:
                                    VeldadexServerComponent.Instance.ElevatorCommunicationELIandEDA(primaryDsoObject, "JournalVeldadexMessageFormatString33",
                                        CommunicationStateEnum.Offline);
                                    break;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JournalElevatorState().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Elevator system status
        /// </summary>
        /// <param name="elevatorobject">Elevator Object</param>
        /// <param name="commServerName">Communication server name</param>
        /// <param name="commStatus">Communication status</param>
        public static void JornalElevatorSystemStatus(VeldadexES elevatorobject, string commServerName, CommunicationStateEnum commStatus)
        {
            // A thin wrapper: the arguments pass through unchanged, and only the catch-and-log is
            // added.
            try
            {
                VeldadexServerComponent.Instance.JournalElevatorSystemStatus(elevatorobject, commServerName, commStatus);
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalElevatorPrimaryOnline().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Elevator Illegal DOP
        /// </summary>
        /// <param name="elevatorobject">Elevator Object</param>
        /// <param name="dopName">Dop name</param>
        public static void JornalElevatorIllegalDOP(VeldadexES elevatorobject, string dopName)
        {
            // Writes a message and then a journal entry. If the first call throws, the second is
            // skipped.
            try
            {
                VeldadexServerComponent.Instance.ElevatorIllegalDOP(elevatorobject, dopName);
                VeldadexServerComponent.Instance.ElevatorIllegalDopJournal(elevatorobject, dopName);

            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalElevatorIllegalDOP().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Elevator Illegal Floor
        /// </summary>
        /// <param name="elevatorobject">Elevator Object</param>
        /// <param name="floorName">Floor name</param>
        public static void JornalElevatorIllegalFloor(VeldadexES elevatorobject, string floorName)
        {
            // Same two-step pattern as JornalElevatorIllegalDOP: a message, then a journal entry,
            // with the second skipped if the first throws.
            try
            {
                VeldadexServerComponent.Instance.ElevatorIllegalFloor(elevatorobject, floorName);
                VeldadexServerComponent.Instance.ElevatorIllegalFloorJournal(elevatorobject, floorName);

            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalElevatorIllegalFloor().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Manual Action
        /// </summary>
        /// <param name="manualAction">Manual action object</param>
        /// <param name="secondaryObjectKey">Secondary Object key</param>
        /// <param name="manualActionStatus">Manual action status</param>
        /// <param name="journalLogActionCode">Journal action code</param>
        /// <param name="journalLogActionSubCode">Journal action sub code</param>
        /// <param name="dateTime">Date Time</param>
        public static void ManualAction(ManualAction manualAction, ObjectKey secondaryObjectKey, ManualActionStatus manualActionStatus, JournalLogActionCode journalLogActionCode, JounalLogActionSubCode journalLogActionSubCode, DateTime dateTime)
        {
            try
            {
                // A pure pass-through of all six arguments; only the exception handling is added.
                VeldadexServerComponent.Instance.ManualAction(manualAction, secondaryObjectKey, manualActionStatus, journalLogActionCode, journalLogActionSubCode, dateTime);
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalElevatorIllegalFloor().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Floor lock
        /// </summary>
        /// <param name="floor">Floor Object</param>
        public static void JornalFloorLock(VeldadexESFloor floor)
        {
            try
            {
                // The floor passes through unchanged. JornalFloorStatus writes a separate status
                // entry through another path.
                VeldadexServerComponent.Instance.FloorLock(floor);
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalFloorLock().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Floor unlock
        /// </summary>
        /// <param name="floor">Floor Object</param>
        public static void JornalFloorUnlock(VeldadexESFloor floor)
        {
            try
            {
                VeldadexServerComponent.Instance.FloorUnlock(floor);
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalFloorUnlock().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Floor normal
        /// </summary>
        /// <param name="floor">Floor Object</param>
        public static void JornalFloorNormal(VeldadexESFloor floor)
        {
            try
            {
                VeldadexServerComponent.Instance.FloorNormal(floor);
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalFloorNormal().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Floor Status
        /// </summary>
        /// <param name="primaryDsoObject">Floor Object</param>
        public static void JornalFloorStatus(object primaryDsoObject)
        {
            try
            {
                // Only VeldadexESFloor objects are journalled. A floor status other than Lock, Unlock
                // or Normal writes nothing.
                VeldadexESFloor floor = primaryDsoObject as VeldadexESFloor;

                if (floor != null)
                {
                    // The cast targets the FloorStatus aliased from the Helper namespace at the
                    // top of the file, so both the case labels and the values passed on belong to
                    // that enum.
                    switch ((FloorStatus)floor.FloorStatus)
                    {
                        case FloorStatus.Lock:
                            // Each status passes its own format key and the matching enum value:
                            // Lock uses key 19, Unlock 17 and Normal 18.
                            VeldadexServerComponent.Instance.VeldadexLandingJournal(primaryDsoObject, 
                                "JournalVeldadexMessageFormatString19", FloorStatus.Lock);

                            break;

                        case FloorStatus.Unlock:
                            VeldadexServerComponent.Instance.VeldadexLandingJournal(primaryDsoObject,
                                "JournalVeldadexMessageFormatString17", FloorStatus.Unlock);

                            break;

                        case FloorStatus.Normal:
                            VeldadexServerComponent.Instance.VeldadexLandingJournal(primaryDsoObject,
                                "JournalVeldadexMessageFormatString18", FloorStatus.Normal);                        

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JournalElevatorEliBackupState().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Journal Transportation Response Message
        /// </summary>
        /// <param name="UserID">User Id</param>
        /// <param name="stringResponse">Response Message</param>
        public static void JornalTransportationResponseMessage(uint UserID, string stringResponse)
        {
            try
            {
                // Needs only the cached personnel object. There is no elevator or floor lookup,
                // and no user 0 check.
                ContainerforPersonnelData containerData = new ContainerforPersonnelData();
                containerData.StateCode = "Admit";
                DataServiceObject Cachedvalue = BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ManageCache.GetJournalDsoObjectFromCache((int)UserID);
                if (Cachedvalue != null)
                {
                    containerData.dso = Cachedvalue;
                }
                else
                {
                    // The trace text is shared with the floor-selection methods even though this
                    // call journals a response.
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Journal Floor selection could not be completed due to Personnel found as null"));
                    return;
                }

                // The response text passes through unchanged with state code Admit.
                VeldadexServerComponent.Instance.VeldadexTransportationResponseMessage(containerData.dso, stringResponse, containerData.StateCode);


            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalTransportationResponseMessage().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Clears Personnel DSO
        /// </summary>
        /// <param name="userId">User ID</param>
        public static void ClearPersonnelDsoMapById(uint userId)
        {
            try
            {
                // Locks the dictionary instance itself, which serialises callers on different
                // threads around the check-and-remove. Before Initialize has run, the field is
                // null, lock throws, and the catch logs it.
                lock (_dictPersonnelDSOMap)
                {
                    // An ID that is not in the map is a no-op with no trace line.
                    if (_dictPersonnelDSOMap.ContainsKey(userId))
                    {
                        // The removed container is discarded. Only the verbose trace records the
                        // removal.
                        _dictPersonnelDSOMap.TryRemove(userId, out ContainerforPersonnelData dso);
                        if (VeldadexServerComponent.Traceverbose)
                        {
                            Trace.WriteLine(
                                string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Card swipe callback Personnel map removed from local Cache for Id : '{0}' ",
                                    userId));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.ClearPersonnelDSOMapById().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Journal Veldadex Server Initialize
        /// </summary>
        public static void JornalVeldadexServerInitialize()
        {
            try
            {
                // Writes the initializing entries in a fixed order, the server entry first and
                // then the communication entry. If the first call throws, the second is skipped.
                VeldadexServerComponent.Instance.VeldadexServerInitialize();
                VeldadexServerComponent.Instance.VeldadexServerComInitializing();
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalVeldadexServerInitialize().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Journal Veldadex Server Initialized
        /// </summary>
        public static void JornalVeldadexServerInitialized()
        {
            try
            {
                // Written after initialization completes, mirroring the two entries in
                // JornalVeldadexServerInitialize.
                VeldadexServerComponent.Instance.VeldadexServerInitialized();
                VeldadexServerComponent.Instance.VeldadexServerComInitialized();

            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JournalEvents.JornalVeldadexServerInitialized().Exception Details: {0}",
                        ex.Message);

                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Used to Store DSO Type
        /// </summary>
        private struct ContainerforPersonnelData
        {
            /// <summary>
            /// Property Data Service Object
            /// </summary>
            public DataServiceObject dso { get; set; }

            /// <summary>
            /// Property State Code
            /// </summary>
            public string StateCode { get; set; }
        }
    }
}
