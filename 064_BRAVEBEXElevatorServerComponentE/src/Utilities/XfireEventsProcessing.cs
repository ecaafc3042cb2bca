/*
 * Runs one background consumer that takes object notifications off a first-in first-out queue and
 * routes each one by its event type to the matching server-object handler, so handlers run one at
 * a time in the order the callbacks arrived. Start builds the queue, the blocking collection over
 * it and a new cancellation source, then launches the consumer task. Producers add to
 * XfireEventsCollection, which is null until Start has run. Stop clears the continue flag and
 * cancels the token. The consumer checks both only after it has taken the next event, so it ends
 * when that event arrives and does not process it.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    internal class XfireEventsProcessing
    {
        /// <summary>
        /// Created again on every Start; Stop cancels and disposes it.
        /// </summary>
        private static CancellationTokenSource CanceltokenSource = new CancellationTokenSource();
        /// <summary>
        /// Backing store for XfireEventsCollection. Wrapping a ConcurrentQueue keeps the collection
        /// first-in first-out.
        /// </summary>
        internal static ConcurrentQueue<LocalXfireEvents> XfireLocalCallBackQueue;
        internal static BlockingCollection<LocalXfireEvents> XfireEventsCollection;
        /// <summary>
        /// Declared volatile so the consumer thread sees the write made by Stop without a lock. The
        /// consumer checks it together with the token before handling each event.
        /// </summary>
        private static volatile bool _uploadContinue;

        public static void Start()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Enter:  TK.XfireEventsProcessing.Start()"));

                XfireLocalCallBackQueue = new ConcurrentQueue<LocalXfireEvents>();
                XfireEventsCollection = new BlockingCollection<LocalXfireEvents>(XfireLocalCallBackQueue);
                CanceltokenSource = new CancellationTokenSource();
                _uploadContinue = true;

                // The token passed to StartNew only stops the task from starting if it is already
                // cancelled. The running loop sees cancellation only through its own checks.
                Task.Factory.StartNew(ProcessXfireEventsCallbackQueue, CanceltokenSource.Token);
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  TK.XfireEventsProcessing.Start().  Exception Details: {1}", exception.GetType().Name, exception.Message));
            }
        }

        public static void Stop()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Enter:  TK.XfireEventsProcessing.Stop()"));
                _uploadContinue = false;

                // GetConsumingEnumerable was obtained without this token, so cancelling does not
                // wake a consumer that is waiting on an empty queue; it keeps waiting until
                // another event is added.
                CanceltokenSource.Cancel();
                CanceltokenSource.Dispose();
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  TK.XfireEventsProcessing.Stop().  Exception Details: {1}", exception.GetType().Name, exception.Message));
            }
        }

        /// <summary>
        /// Consumes events until a stop is seen. Each event is handled in its own try, so a failing
        /// handler is traced and the loop moves on to the next event. An AggregateException is
        /// unpacked so that each inner exception is traced.
        /// </summary>
        private static void ProcessXfireEventsCallbackQueue()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Enter:  ProcessXfireEventsCallbackQueue"));

                // GetConsumingEnumerable removes each item as it yields it and blocks while the
                // queue is empty.
                foreach (LocalXfireEvents xfireEvent in XfireEventsCollection.GetConsumingEnumerable())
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
                        foreach (Exception ex in ae.InnerExceptions)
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
                    catch (Exception exception)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  XfireEventsCollection.GetConsumingEnumerable().  Exception Details: {1}", exception.GetType().Name, exception.Message));
                    }
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  ProcessXfireEventsCallbackQueue.  Exception Details: {1}", exception.GetType().Name, exception.Message));
            }
        }

        /// <summary>
        /// Maps event types to handlers. Seven of the fifteen event types have a case; the others,
        /// such as reader, clearance, door and group-member events, match no case and are dropped
        /// without a trace. The personnel-clearance cases go to the entry points that group changes
        /// by transaction.
        /// </summary>
        private static void ProcessXfireEvent(LocalXfireEvents localevent)
        {
            switch (localevent.EventType)
            {
                case LocalXfireEvents.XfireEventType.CredentialCreated:
                    ServerObjects.XFireTkCredential.OnCreated(localevent.Sender, localevent.Args);
                    break;

                case LocalXfireEvents.XfireEventType.CredentialDeleted:
                    ServerObjects.XFireTkCredential.OnDeleted(localevent.Sender, localevent.Args);
                    break;

                case LocalXfireEvents.XfireEventType.CredentialUpdated:
                    ServerObjects.XFireTkCredential.OnChanged(localevent.Sender, localevent.Args);
                    break;

                case LocalXfireEvents.XfireEventType.PersonnelCreated:
                    ServerObjects.XfireTkPersonnel.OnPersonnelObjectCreated(localevent.Sender, localevent.Args);
                    break;

                case LocalXfireEvents.XfireEventType.PersonnelDeleted:
                    ServerObjects.XfireTkPersonnel.OnPersonnelObjectDeleted(localevent.Sender, localevent.Args);
                    break;

                case LocalXfireEvents.XfireEventType.PersonnelClearancePairCreated:
                    BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects.PersonnelClearancePairObject.OnPersonnelClearancePairObjectCreated(localevent.Sender, localevent.Args);
                    break;

                case LocalXfireEvents.XfireEventType.PersonnelClearancePairDeleted:
                    BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects.PersonnelClearancePairObject.OnPersonnelClearancePairObjectDeleted(localevent.Sender, localevent.Args);
                    break;
            }
        }
    }
}
