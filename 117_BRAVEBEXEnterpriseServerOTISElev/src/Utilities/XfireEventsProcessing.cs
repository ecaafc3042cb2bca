// 117's own class (063 and 064 hold classes of the same name for their own drivers;
// this one follows 063's and dispatches the events 117's objects queue): host object events
// (personnel, credentials, personnel-clearance pairs) are queued by their callbacks and processed in
// order on one task, so the caches change one event at a time.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
    /// <summary>One host object event waiting to be processed.</summary>
    public class LocalXfireEvents
    {
        /// <summary>
        /// Each value selects exactly one static handler in ProcessXfireEvent. A value with no case
        /// there is taken off the queue and ignored.
        /// </summary>
        public enum XfireEventType
        {
            PersonnelCreated,
            PersonnelDeleted,
            CredentialCreated,
            CredentialUpdated,
            CredentialDeleted,
            PersonnelClearancePairCreated,
            PersonnelClearancePairDeleted,
        }

        public XfireEventType EventType { get; set; }
        /// <summary>
        /// Sender and Args are passed to the handler unchanged, exactly as the queuing callback
        /// stored them.
        /// </summary>
        public object Sender { get; set; }
        public EventArgs Args { get; set; }
    }

    public static class XfireEventsProcessing
    {
        /// <summary>
        /// Null until Start runs. Producers add to it from the host callbacks, and Start replaces
        /// it with a new, empty collection each time it is called.
        /// </summary>
        public static BlockingCollection<LocalXfireEvents> XfireEventsCollection;

        private static CancellationTokenSource _cancel;

        public static void Start()
        {
            try
            {
                // The ConcurrentQueue backing makes the collection first-in, first-out and
                // unbounded, so events reach their handlers in the order they were added.
                XfireEventsCollection = new BlockingCollection<LocalXfireEvents>(new ConcurrentQueue<LocalXfireEvents>());
                _cancel = new CancellationTokenSource();
                // The task gets local copies of the collection and token, so it keeps draining the
                // ones created here even if a later Start replaces the static fields.
                var collection = XfireEventsCollection;
                var token = _cancel.Token;
                // LongRunning fits a consumer that blocks for as long as the service runs. Any
                // exception thrown while setting up is traced and not rethrown.
                Task.Factory.StartNew(() => Process(collection, token), TaskCreationOptions.LongRunning);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  OTIS.XfireEventsProcessing.Start().  Exception Details: {1}", ex.GetType().Name, ex.Message));
            }
        }

        public static void Stop()
        {
            try
            {
                // Stop before Start does nothing. Cancelling wakes the blocked consumer, which
                // then ends; events still queued are not processed, and the collection is never
                // marked complete.
                if (_cancel != null)
                    _cancel.Cancel();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  OTIS.XfireEventsProcessing.Stop().  Exception Details: {1}", ex.GetType().Name, ex.Message));
            }
        }

        private static void Process(BlockingCollection<LocalXfireEvents> collection, CancellationToken token)
        {
            try
            {
                // GetConsumingEnumerable blocks until an event arrives or the token is cancelled.
                // Cancellation surfaces as OperationCanceledException, which the outer catch
                // swallows to end the task quietly.
                foreach (var xfireEvent in collection.GetConsumingEnumerable(token))
                {
                    try
                    {
                        // Each event is handled to completion before the next one is taken, so at
                        // most one handler runs at a time.
                        ProcessXfireEvent(xfireEvent);
                    }
                    catch (Exception ex)
                    {
                        // Only the type and message are traced, and the loop goes on with the next
                        // event, so one failing handler does not stop processing.
                        Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}:  OTIS.XfireEventsProcessing.  Exception Details: {1}", ex.GetType().Name, ex.Message));
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private static void ProcessXfireEvent(LocalXfireEvents localevent)
        {
            switch (localevent.EventType)
            {
                case LocalXfireEvents.XfireEventType.PersonnelCreated:
                    XfirePersonnel.OnPersonnelObjectCreated(localevent.Sender, localevent.Args);
                    break;
                case LocalXfireEvents.XfireEventType.PersonnelDeleted:
                    XfirePersonnel.OnPersonnelObjectDeleted(localevent.Sender, localevent.Args);
                    break;
                case LocalXfireEvents.XfireEventType.CredentialCreated:
                    XFireCredential.OnCreated(localevent.Sender, localevent.Args);
                    break;
                case LocalXfireEvents.XfireEventType.CredentialUpdated:
                    XFireCredential.OnChanged(localevent.Sender, localevent.Args);
                    break;
                case LocalXfireEvents.XfireEventType.CredentialDeleted:
                    XFireCredential.OnDeleted(localevent.Sender, localevent.Args);
                    break;
                case LocalXfireEvents.XfireEventType.PersonnelClearancePairCreated:
                    PersonnelClearancePairObject.OnPersonnelClearancePairObjectCreated(localevent.Sender, localevent.Args);
                    break;
                case LocalXfireEvents.XfireEventType.PersonnelClearancePairDeleted:
                    PersonnelClearancePairObject.OnPersonnelClearancePairObjectDeleted(localevent.Sender, localevent.Args);
                    break;
            }
        }
    }
}
