using System;
using System.Collections.Concurrent;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.Shared;

using BRAVEBEX.Enterprise.Elevator.Common;
using static BRAVEBEX.Enterprise.Elevator.Common.Enums;

namespace BRAVEBEX.Enterprise.Server.CardSwipeActivity
{
    /// <summary>
    /// Handles card swipes as received from the card readers.
    /// </summary>
    public class CardSwipeActivity
    {
        /// <summary>
        /// Maps personnel ID to the cached DSO and state code. LoadCache replaces it with a new
        /// empty dictionary, and the public setter can swap it, so ProcessCardSwipes must not run
        /// before one of them has set it.
        /// </summary>
        private ConcurrentDictionary<uint, ContainerforPersonnelData> dictPersonnelDsoMap;
        private readonly AppConfigReader appConfig;
        private readonly ElevatorSystemPerformanceCounters performanceCounters;
        /// <summary>
        /// When null, no event is treated as a duplicate.
        /// </summary>
        private readonly Type ignoreType;

        /// <summary>
        /// Delegate for receiving card swipes.
        /// </summary>
        /// <param name="personalID"></param>
        /// <param name="doorID"></param>
        /// <param name="cardSwipeMessageType"></param>
        /// <param name="initCallTime"></param>
        public delegate void HandlerCardSwipeActivity(uint personalID,
            int doorID, JournalLogMessageTypes cardSwipeMessageType, long initCallTime);

        public event HandlerCardSwipeActivity CardSwipeReceived;

        public ConcurrentDictionary<uint, ContainerforPersonnelData> PersonnelDsoMapdictionary
        {
            get { return dictPersonnelDsoMap; }
            set { dictPersonnelDsoMap = value; }
        }

        /// <summary>
        /// Container for the personnel data object and state code.
        /// </summary>
        public struct ContainerforPersonnelData
        {
            public DataServiceObject Dso { get; set; }
            public string StateCode { get; set; }
        }

        public CardSwipeActivity(AppConfigReader reader,
            ElevatorSystemPerformanceCounters perfCounters)
        {
            appConfig = reader;
            performanceCounters = perfCounters;
        }

        /// <summary>
        /// igType names the card reader type whose events are skipped as already read.
        /// </summary>
        public CardSwipeActivity(Type igType,
            AppConfigReader reader,
            ElevatorSystemPerformanceCounters perfCounters)
        {
            ignoreType = igType;
            appConfig = reader;
            performanceCounters = perfCounters;
        }

        /// <summary>
        /// Load the cache dictionary and set up the event handlers.
        /// </summary>
        public void LoadCache()
        {
            try
            {
                dictPersonnelDsoMap
                    = new ConcurrentDictionary<uint, ContainerforPersonnelData>();

                // Callbacks run on separate threads, so CardSwiped and ProcessCardSwipes may run
                // concurrently. That is why the cache is a ConcurrentDictionary.
                ClientServerConnection.Instance.RegisterTypeClientCallback(
                    typeof(MessageProxyEventArgs), (string[])null, CardSwiped, NotificationReturn.CallbackImmediatelyOnSeparateThread);
            }
            catch (Exception ex)
            {
                // An exception with an InnerException is rethrown as that inner exception, and with
                // it the outer exception's details are dropped; one without is rethrown itself.
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Tear down the event handlers.
        /// </summary>
        public void UnLoadCache()
        {
            try
            {
                ClientServerConnection.Instance.UnregisterClientCallback(
                    typeof(MessageProxyEventArgs), CardSwiped);
            }
            catch (Exception ex)
            {
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Event handler that fires whenever the Journal receives
        /// information regarding card swipe activity.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CardSwiped(object sender, EventArgs e)
        {
            MessageProxyEventArgs mpea;
            CoreDSO currentPersonnelDso;
            try
            {
                // A null or non-MessageProxyEventArgs argument is ignored without touching the
                // counters.
                if (e == null) return;
                mpea = e as MessageProxyEventArgs;
                // The sender may not be a CoreDSO, in which case this is null. On the granted path
                // that leads to an exception when the personnel key is read.
                currentPersonnelDso = sender as CoreDSO;
                if (mpea == null) return;

                if (mpea.MessageType
                    == JournalLogMessageTypes.DoorAccessGranted.ToString()
                    || mpea.MessageType
                    == JournalLogMessageTypes.LegacyDoorAccessGranted.ToString())
                {
                    // LegacyDoorAccessGranted is folded into DoorAccessGranted, so subscribers
                    // only ever see CardAdmitted (the admit the driver handles) or DoorAccessCancelExit.
                    ProcessCardSwipes(currentPersonnelDso, mpea,
                        JournalLogMessageTypes.CardAdmitted, DateTime.UtcNow.Ticks);
                }
                else if (mpea.MessageType == CardSwipe.CardSwipedLocal.ToString())
                {
                    // A local card swipe is passed on as DoorAccessCancelExit. On that path the
                    // personnel ID stays 0, and the door comes from the secondary object or the
                    // sender.
                    ProcessCardSwipes(currentPersonnelDso, mpea,
                        JournalLogMessageTypes.DoorAccessCancelExit, DateTime.UtcNow.Ticks);
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Processor for the door access granted and local card swipe messages.
        /// </summary>
        /// <param name="dso"></param>
        /// <param name="args"></param>
        /// <param name="cardSwipeMessageType"></param>
        /// <exception cref="Exception"></exception>
        private void ProcessCardSwipes(CoreDSO dso, MessageProxyEventArgs args,
            JournalLogMessageTypes cardSwipeMessageType, long initCallTime)
        {
            int intDoorId;
            // Both IDs start at 0, so subscribers get 0 for any value a path does not set.
            uint uintPersonnelId = 0;

            intDoorId = 0;

            try
            {
                // We enter here when directed by the CardSwiped()
                // call back, so we're at the top of the event queue now.
                if (performanceCounters is not null
                    && performanceCounters.ProcessQueueCounter is not null)
                {
                    // Each increment here is paired with a decrement in the stale-event branch and
                    // in the catch block. Reordering these steps would leave the queue count
                    // wrong. Events that are processed or found to be duplicates keep their
                    // increment.
                    performanceCounters.ProcessQueueCounter.Increment();
                    performanceCounters.ProcessQueueCounter.NextValue();
                }

                // Only events younger than IgnoreTransactionsInterval are processed. Example: with
                // a 30 s interval, a message stamped 45 s ago goes to the else branch, which
                // undoes the queue increment made above.
                if ((DateTime.UtcNow - args.MessageTime) < appConfig.IgnoreTransactionsInterval)
                {
                    bool isDuplicateCardSwipeEvent = false;

                    // Ignore? If ignoreType == null,
                    // we're going to process the transactions.
                    if (ignoreType is not null)
                    {
                        if (args.SecondaryObject is CoreDSO cardReaderDso)
                        {
                            if (cardReaderDso.TypeFullName == ignoreType.FullName)
                            {
                                // The "ignore type" match indicates that we already
                                // read this transaction from the Journal once,
                                // so don't work with it again.
                                isDuplicateCardSwipeEvent = true;
                            }
                        }
                    }

                    if (!isDuplicateCardSwipeEvent)
                    {
                        if (cardSwipeMessageType == JournalLogMessageTypes.CardAdmitted)
                        {
                            // Door Access Granted = unambiguous entry/exit
                            //   and the door settings contain all the info
                            //   we need.

                            if (performanceCounters is not null
                                && performanceCounters.CardSwipesPerSecond is not null)
                            {
                                performanceCounters.CardSwipesPerSecond.Increment();
                            }

                            // => Create the key for the personnel record.
                            uintPersonnelId = Convert.ToUInt32(new ObjectKey
                                (dso.ObjectIdentifier).Values[0]);

                            // Defend against race conditions, which
                            // occurred when there were multiple instances of
                            // the same personnel key.
                            while (!dictPersonnelDsoMap.TryAdd(uintPersonnelId, new ContainerforPersonnelData()
                                {
                                    Dso = dso.ToDataServiceObject(),
                                    StateCode = args.StateCode
                                }))
                            {
                                // If the key exists already, we're good.
                                if (dictPersonnelDsoMap.ContainsKey(uintPersonnelId))
                                {
                                    break;
                                }
                                else
                                {
                                    // This can spin, but next iteration works.
                                    System.Threading.Thread.Sleep(1);
                                }
                            }

                            // We don't need the personnel dso here.
                            // The elevator calling code knows
                            // this personnel is swiping. We just need
                            // the door ID. It's in the card reader DSO.
                            if (args.SecondaryObject is CoreDSO cardReaderDso)
                            {
                                // Door ID from the card reader.
                                intDoorId = (int)
                                    new ObjectKey
                                    (cardReaderDso.ObjectIdentifier).Values[0];
                            }
                        }
                        else if (cardSwipeMessageType == JournalLogMessageTypes.DoorAccessCancelExit)
                        {
                            // Local card swipe = request to exit (REX).

                            if (performanceCounters is not null
                                && performanceCounters.CardSwipesPerSecond is not null)
                            {
                                performanceCounters.CardSwipesPerSecond.Increment();
                            }

                            // With no secondary object, the sender itself is taken as the
                            // receiver, and its key gives the door ID.
                            if (args.SecondaryObject is null)
                            {
                                // => Create the key for the receiver
                                intDoorId = (int)
                                    new ObjectKey
                                    (dso.ObjectIdentifier).Values[0];
                            }
                            else
                            {
                                // A secondary object that is not a CoreDSO leaves the door ID at
                                // 0.
                                if (args.SecondaryObject is CoreDSO receiverDso)
                                {
                                    intDoorId = (int)
                                        new ObjectKey
                                        (receiverDso.ObjectIdentifier).Values[0];
                                }
                            }
                        }

                        // Duplicates and stale events never reach subscribers. Every other granted
                        // or local swipe is raised here, even when the door ID stays 0.
                        if (CardSwipeReceived is not null)
                        {
                            //For timing diagnostics
                            CardSwipeReceived(
                                uintPersonnelId,
                                intDoorId,
                                cardSwipeMessageType,
                                initCallTime);
                        }
                    } // duplicate
                } // in interval
                else
                {
                    // Not processed.
                    if (performanceCounters is not null
                        && performanceCounters.ProcessQueueCounter is not null)
                    {
                        performanceCounters.ProcessQueueCounter.Decrement();
                        performanceCounters.ProcessQueueCounter.NextValue();
                    }
                }
            }
            catch (Exception ex)
            {
                if (performanceCounters is not null
                    && performanceCounters.ProcessQueueCounter is not null)
                {
                    // This matches the increment at the start, so a failed event does not stay
                    // counted in the queue.
                    performanceCounters.ProcessQueueCounter.Decrement();
                    performanceCounters.ProcessQueueCounter.NextValue();
                }
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }
    }
}
