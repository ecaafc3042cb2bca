/*
 * Turns incoming message-proxy notifications about card reads into elevator call dispatches.
 * Initialize registers CardSwiped as a callback for MessageProxyEventArgs, and UnInitialize
 * removes it. CardSwiped picks the message type and hands the swipe, with a tick timestamp taken
 * on arrival, to ProcessCardSwipes. That method bumps a process-queue performance counter, drops
 * messages older than Helper.IgnoreTransactionsInterval, then resolves the person from the sender,
 * the door from the secondary object, and the call type and elevator system from caches before
 * calling the elevator dispatch interface. Where a swipe is dropped after a failed lookup, a
 * rejected age check or an ArgumentException, the counter is decremented again.
 */
using System;
using LanneDex.CrossFire.Common;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;

#pragma warning disable 1591

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public static class CallType
    {
        /// <summary>
        /// Registers CardSwiped for MessageProxyEventArgs with pooled notification; an
        /// ArgumentException from registration is logged and swallowed, so startup goes on without
        /// swipe handling.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Register a callback...
                ClientServerConnection.Instance.RegisterTypeClientCallback(
                    typeof(MessageProxyEventArgs), null, new EventHandler(CardSwiped),
                    NotificationReturn.Pooled);
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: JournalEvents.Initialize().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Removes the callback by passing a new delegate to the same static method; an
        /// ArgumentException is logged and not rethrown.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                ClientServerConnection.Instance.UnregisterClientCallback(
                    typeof(MessageProxyEventArgs), new EventHandler(CardSwiped));
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: JournalEvents.UnInitialize().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// The sender is expected to be the cardholder's CoreDSO, since ProcessCardSwipes reads the
        /// personnel ID from its object key, and the event data must be MessageProxyEventArgs to be
        /// handled at all.
        /// </summary>
        private static void CardSwiped(object sender, EventArgs e)
        {
            try
            {
                // A null event carries no message type, so it is ignored without logging.
                if (e == null)
                {
                    return;
                }

                MessageProxyEventArgs args = e as MessageProxyEventArgs;
                CoreDSO dso = sender as CoreDSO;

                // Both valid-card and LPRFacility messages are processed as CardValid, so both
                // kinds of read can lead to an elevator dispatch.
                if (args != null && (args.MessageType == JournalLogMessageTypes.CardValid.ToString() || args.MessageType == JournalLogMessageTypes.LPRFacility.ToString()))  //Checking cardswiped must be validcard
                {

                    // The tick count is taken here, on arrival, and travels through to
                    // DispatchCallTypeData as initCallTime.
                    ProcessCardSwipes(dso, args, JournalLogMessageTypes.CardValid, DateTime.UtcNow.Ticks);


                    
                }

                else if(args != null && args.MessageType == CardSwipe.CardSwipeValidationResult.ToString())
                {                   
                    // Swipe validation results are passed as CardSwipe, which ProcessCardSwipes
                    // only counts in and straight back out without dispatching.
                    ProcessCardSwipes(dso, args, JournalLogMessageTypes.CardSwipe, DateTime.UtcNow.Ticks);                   
                }

            }
            catch (System.ArgumentException argException)
            {
                // Only ArgumentException is caught here; any other exception leaves this callback.
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: JournalEvents.CardSwiped().  Exception Details: {0} \n {1}", argException.Message, argException.StackTrace);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Counts the swipe into ProcessQueueCounter first, then either dispatches it or takes it
        /// back out of the counter; the dispatch branch leaves the counter raised, and the
        /// decrements on the other branches undo the increment made here.
        /// </summary>
        private static void ProcessCardSwipes(CoreDSO dso, MessageProxyEventArgs args, JournalLogMessageTypes cardSwipeMessageType, Int64 initCallTime)
        {
            try
            {
                // The counters may be null, so every use is guarded; NextValue is called after
                // each change to sample the counter.
                if (PerformanceCounters.ProcessQueueCounter != null)
                {
                    PerformanceCounters.ProcessQueueCounter.Increment();
                    PerformanceCounters.ProcessQueueCounter.NextValue();
                }

                string serverUtcTime = DateTime.UtcNow.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // A message is fresh when its age is below the configured interval; for example,
                // with an interval of 30 seconds, a message stamped 45 seconds ago goes to the
                // rejection branch.
                if ((DateTime.UtcNow - args.MessageTime) < Helper.IgnoreTransactionsInterval)
                {                    
                    // Only CardValid swipes are dispatched; CardSwipe messages go to the else
                    // branch and are decremented.
                    if (cardSwipeMessageType == JournalLogMessageTypes.CardValid)
                    {
                        if (PerformanceCounters.CardSwipesPerSecond != null)
                        {
                            PerformanceCounters.CardSwipesPerSecond.Increment();
                        }
                        // The personnel ID is the first value of the sender's object key,
                        // converted to Int32 with invariant culture.
                        var personnelId = Convert.ToInt32(new ObjectKey(dso.ObjectIdentifier).Values[0], System.Globalization.CultureInfo.InvariantCulture);

                        // The message's state code is used as the touch ID, traced and then passed
                        // to the dispatch call.
                        string touchID = args.StateCode;

                        Helper.WriteTraceLog(touchID);

                        //Card is swiped on reader and request is received
                        CoreDSO _coreDso = args.SecondaryObject as CoreDSO;
                        if (_coreDso != null)
                        {
                            // The door ID is unboxed directly from the door object's first key
                            // value, so that value must already be an Int32; the call type is
                            // looked up in the cache by that door.
                            JalvaroCallTypeObject callType = JalvaroCallTypeServerObject.FindTerminalIDObjectByDoorID((Int32)new ObjectKey(_coreDso.ObjectIdentifier).Values[0]);//Getting the door ID
                            if (callType != null)
                            {
                                // The call type's elevator system must also be in cache; if it is
                                // not, the swipe is dropped and uncounted.
                                var elevatorObject = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(callType.ElevatorObjectID);//getting the elevator object from cache
                                if (elevatorObject != null)
                                {
                                    // Hands the person, call type, touch ID and arrival ticks to
                                    // the elevator interface.
                                    ElevatorDriver.ElevatorInterface.DispatchCallTypeData(personnelId, callType, touchID,
                                                                                          initCallTime);//sending the message to dispatch interface
                                }
                                else
                                {
                                    // No elevator system for this call type: the swipe leaves the
                                    // queue count here.
                                    if (PerformanceCounters.ProcessQueueCounter != null)
                                    {
                                        PerformanceCounters.ProcessQueueCounter.Decrement();
                                        PerformanceCounters.ProcessQueueCounter.NextValue();
                                    }
                                }
                            }
                            else
                            {
                                // No call type is mapped to this door, so the swipe is dropped and
                                // taken back out of the count.
                                if (PerformanceCounters.ProcessQueueCounter != null)
                                {
                                    PerformanceCounters.ProcessQueueCounter.Decrement();
                                    PerformanceCounters.ProcessQueueCounter.NextValue();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (PerformanceCounters.ProcessQueueCounter != null)
                        {
                            PerformanceCounters.ProcessQueueCounter.Decrement();
                            PerformanceCounters.ProcessQueueCounter.NextValue();
                        }
                    }
                       
                }
                else    //Transaction Being Old Rejected
                {
                    // In the rejection branch the personnel ID is read as UInt32 and only used for
                    // the trace line.
                    uint personnelId = Convert.ToUInt32(new ObjectKey(dso.ObjectIdentifier).Values[0], System.Globalization.CultureInfo.InvariantCulture);
                    //Card is swiped on reader and request is received
                    CoreDSO _coreDso = args.SecondaryObject as CoreDSO;
                    if (_coreDso != null)
                    {
                        int doorId = (int)new ObjectKey(_coreDso.ObjectIdentifier).Values[0];
                        // Logs person, door, server UTC time and the message time so rejected old
                        // swipes can be traced.
                        Helper.WriteTraceLog("Old Transaction being rejected For Person ID: " + personnelId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "  at Door ID :" + doorId.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                             " Server Utc " + serverUtcTime + " Incoming Message Time : " + args.MessageTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Rejected old messages are decremented whether or not a door object was
                    // present.
                    if (PerformanceCounters.ProcessQueueCounter != null)
                    {
                        PerformanceCounters.ProcessQueueCounter.Decrement();
                        PerformanceCounters.ProcessQueueCounter.NextValue();
                    }
                }
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: JournalEvents.ProcessCardSwipes().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                // A swipe that fails with ArgumentException after the increment is taken back out
                // of the count here too.
                if (PerformanceCounters.ProcessQueueCounter != null)
                {
                    PerformanceCounters.ProcessQueueCounter.Decrement();
                    PerformanceCounters.ProcessQueueCounter.NextValue();
                }
            }
        }
    }
}
