/*
 * Handles personnel and personnel-clearance-pair change events on one background task. Events
 * placed in XfireEventsCollection, which wraps XfireLocalCallBackQueue and so is taken in FIFO
 * order, are taken one at a time by the task that Start launches, and ProcessXfireEvent passes
 * each one by EventType to its handler. Start must run before any event is added, since it creates
 * both the queue and the collection. Stop clears the continue flag and cancels the token, which
 * the consumer checks as it takes each item.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities
{
    /// <summary>
    /// One queued event: its type picks the handler, and Sender and Args are passed to it
    /// unchanged.
    /// </summary>
    internal class LocalXfireEvents
    {
        /// <summary>
        /// ProcessXfireEvent handles four of these values; events of any other type are taken off
        /// the queue and dropped with no action.
        /// </summary>
        internal enum XfireEventType
        {
            PersonnelCreated,

            PersonnelDeleted,

            CredentialCreated,

            CredentialUpdated,

            CredentialDeleted,

            PersonnelClearancePairCreated,

            PersonnelClearancePairDeleted,

            ReaderCreated,

            ReaderDeleted,

            ClearanceCreated,

            ClearanceDeleted,

            DoorCreated,

            DoorDeleted,

            GroupMemberCreated,

            GroupMemberDeleted
        }

        public XfireEventType EventType { get; set; }

        public object Sender { get; set; }

        public EventArgs Args { get; set; }
    }

    internal class XfireEventsProcessing
    {
        /// <summary>
        /// Backing store for XfireEventsCollection; both are replaced by each call to Start.
        /// </summary>
        internal static ConcurrentQueue<LocalXfireEvents> XfireLocalCallBackQueue;

        internal static BlockingCollection<LocalXfireEvents> XfireEventsCollection;

        /// <summary>
        /// Volatile so that a false value set by Stop on another thread is seen by the consumer
        /// loop.
        /// </summary>
        private static volatile bool _uploadContinue;

        private static CancellationTokenSource CanceltokenSource = new CancellationTokenSource();

        public static void Start()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Enter:  Veldadex.XfireEventsProcessing.Start()"));

                // New containers on every Start, so events still held in an earlier collection are
                // not carried over.
                XfireLocalCallBackQueue = new ConcurrentQueue<LocalXfireEvents>();
                XfireEventsCollection = new BlockingCollection<LocalXfireEvents>(XfireLocalCallBackQueue);
                CanceltokenSource = new CancellationTokenSource();

                _uploadContinue = true;
                // The token only keeps the task from starting if it is already cancelled; stopping
                // the running loop relies on the checks inside it.
                Task.Factory.StartNew(ProcessXfireEventsCallbackQueue, CanceltokenSource.Token);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  Veldadex.XfireEventsProcessing.Start().  Exception Details: {1}", ex.GetType().Name, ex.Message));
            }
        }

        public static void Stop()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Enter:  Veldadex.XfireEventsProcessing.Stop()"));

                _uploadContinue = false;

                // Cancelling does not wake the consumer by itself; it sees the flag and the token
                // when it next takes an item.
                CanceltokenSource.Cancel();
                // The source is disposed here; Start makes a new one.
                CanceltokenSource.Dispose();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  Veldadex.XfireEventsProcessing.Stop().  Exception Details: {1}", ex.GetType().Name, ex.Message));
            }
        }

        private static void ProcessXfireEventsCallbackQueue()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Enter:  ProcessXfireEventsCallbackQueue"));

                //// Rasing XFire Events Callback is Auto Locking Thread
                foreach (var xfireEvent in XfireEventsCollection.GetConsumingEnumerable())
                {
                    if (!_uploadContinue || CanceltokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    try
                    {
                        ProcessXfireEvent(xfireEvent);
                    }
                    catch (AggregateException ae)
                    {
                        foreach (var ex in ae.InnerExceptions)
                        {
                            if (ex is TaskCanceledException)
                            {
                                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  XfireEventsCollection.GetConsumingEnumerable().  Exception Details: {1}", ((TaskCanceledException)ex).GetType().Name, ((TaskCanceledException)ex).Message));
                            }
                            else
                            {
                                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  XfireEventsCollection.GetConsumingEnumerable().  Exception Details: {1}", ex.GetType().Name, ex.Message));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  XfireEventsCollection.GetConsumingEnumerable().  Exception Details: {1}", ex.GetType().Name, ex.Message));
                    }

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  ProcessXfireEventsCallbackQueue.  Exception Details: {1}", ex.GetType().Name, ex.Message));
            }
        }

        /// <summary>
        /// Process XFire Event
        /// </summary>
        /// <param name="localevent">BaseClass object as argument represents event SenderName</param>
        private static void ProcessXfireEvent(LocalXfireEvents localevent)
        {
            // Other event types match no case and are dropped without any action.
            switch (localevent.EventType)
            {
                case LocalXfireEvents.XfireEventType.PersonnelCreated:
                    {
                        XfirekonePersonnel.OnPersonnelObjectCreated(localevent.Sender, localevent.Args);
                        break;
                    }

                case LocalXfireEvents.XfireEventType.PersonnelDeleted:
                    {
                        XfirekonePersonnel.OnPersonnelObjectDeleted(localevent.Sender, localevent.Args);
                        break;
                    }

                case LocalXfireEvents.XfireEventType.PersonnelClearancePairCreated:
                    {
                        PersonnelClearancePairObject.OnPersonnelClearancePairObjectCreated(localevent.Sender, localevent.Args);
                        break;
                    }

                case LocalXfireEvents.XfireEventType.PersonnelClearancePairDeleted:
                    {
                        PersonnelClearancePairObject.OnPersonnelClearancePairObjectDeleted(localevent.Sender, localevent.Args);
                        break;
                    }
            }
        }
    }
}
