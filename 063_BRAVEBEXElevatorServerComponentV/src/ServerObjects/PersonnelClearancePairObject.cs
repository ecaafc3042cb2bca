/*
 * Mirrors personnel-to-clearance pairs into a cache as pair objects are created and deleted, and
 * keeps the changes of a multi-object transaction in their intended order. Initialize registers
 * two server callbacks that only enqueue the event into XfireEventsCollection; the internal
 * OnPersonnelClearancePairObjectCreated and OnPersonnelClearancePairObjectDeleted methods handle
 * queued events. An event whose object reports more than one change in its transaction is buffered
 * under the transaction id and replayed in ProcessingOrder once the expected count has arrived,
 * while a single change is applied at once. Applying a change calls ManageCache with the pair's
 * PersonnelID and ClearanceID, adding on creation and removing on deletion.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.XfireEventsProcessing;


namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    public class PersonnelClearancePairObject
    {
        #region Fields

        /// <summary>
        /// Maps a transaction id to the created and deleted pairs received so far for it. It is
        /// only read or written under _sortpcObjectLock, and an entry is removed when its list
        /// reaches the expected count.
        /// </summary>
        private static Dictionary<string, List<PersonnelClearanceSequence>> _personnelClearanceTransactionMap =
            new Dictionary<string, List<PersonnelClearanceSequence>>();

        private static readonly object _sortpcObjectLock = new object();

        #endregion

        #region Personnel Clearance Pair objects Initialization function.

        public static void Initialize()
        {
            // Uninitialize removes these callbacks by the same method groups, so the handler names
            // must stay in step between the two methods.
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ObjectCreatedEventArgs),
                new[] { typeof(PersonnelClearancePairBase).FullName },
                PersonnelClearancePairObjectCreated, NotificationReturn.RaiseAfterNotification);
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ObjectDeletedEventArgs),
                new[] { typeof(PersonnelClearancePairBase).FullName },
                PersonnelClearancePairObjectDeleted, NotificationReturn.RaiseAfterNotification);
        }

        public static void Uninitialize()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs),
                PersonnelClearancePairObjectCreated);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs),
                PersonnelClearancePairObjectDeleted);
        }

        #endregion

        #region Personnel Clearance Pair objects Event Handler.

        static void PersonnelClearancePairObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "Received XFire Call back for New PersonnelClearancePairObjectCreated");
            var successNotification = false;
            // TryAdd is retried with no pause until the queue accepts the event. This callback
            // therefore returns only after the event is enqueued, and the real processing happens
            // later, on the side that reads the queue.
            while (!successNotification)
            {
                successNotification = XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.PersonnelClearancePairCreated
                });
            }

            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "XFire Call back for PersonnelClearancePairObjectCreated - added to the XFireEventCallback Queue");
        }

        #endregion

        #region Personnel Clearance Pair objects Event Pipeline Call back Functions.

        /// <summary>
        ///     LocalXfireEvent Callback for Person Clearance create pair
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        internal static void OnPersonnelClearancePairObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "Received Call back from the LocalXfireEvent Queue PersonnelClearancePairObject - PersonnelClearancePairObjectCreated");

            try
            {
                if (sender == null)
                {
                    return;
                }

                // A null sender or one that is not a CoreDSO ends processing without a trace.
                var objectChanged = sender as CoreDSO;
                if (objectChanged == null)
                {
                    return;
                }

                if (args == null)
                {
                    return;
                }

                var objectCreatedEventArgs = args as ObjectCreatedEventArgs;
                // A missing NumberOfChangesThisTransaction counts as 1 and a missing
                // ProcessingOrder as 0, so objects without transaction data are applied directly.
                // Both casts require boxed ints, and a different type throws into the catch.
                var numChangesThisTransaction = objectChanged["NumberOfChangesThisTransaction"] == null
                    ? 1
                    : (int)objectChanged["NumberOfChangesThisTransaction"];

                var processingOrder = objectChanged["ProcessingOrder"] == null
                    ? 0
                    : (int)objectChanged["ProcessingOrder"];
                if (objectCreatedEventArgs == null)
                {
                    return;
                }

                // The object's own TransactionIdentifier is used first, with the event's
                // identifier as the fallback. All objects of one transaction must resolve to the
                // same string to be grouped together.
                var transactionIdentifier = objectChanged["TransactionIdentifier"] != null
                    ? (string)objectChanged["TransactionIdentifier"]
                    : objectCreatedEventArgs.TransactionIdentifier;

                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace
                        .WriteLine(string.Format(CultureInfo.InvariantCulture,
                            "PersonObject.ProcessPairObjectCreated transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.",
                            transactionIdentifier, objectChanged["ObjectID"], numChangesThisTransaction, processingOrder));
                }

                // For example, the events of a three-change transaction are buffered here until
                // the third one arrives, while a count of 1 or less goes straight to the cache.
                if (numChangesThisTransaction > 1)
                {
                    PersonnelClearanceSequence clearanceSequences = new PersonnelClearanceSequence();
                    // Only the Creation members are filled here; CreationFlag tells the replay
                    // which pair of members to read.
                    clearanceSequences.CreationFlag = true;
                    clearanceSequences.CreationObject = sender;
                    clearanceSequences.CreationArgs = objectCreatedEventArgs;
                    clearanceSequences.ProcessingOrder = processingOrder;
                    SortPersonnelClearanceObjectSequence(transactionIdentifier, numChangesThisTransaction,
                        clearanceSequences);
                }
                else
                {
                    OnPcPairCreated(sender, objectCreatedEventArgs);
                }
            }
            catch (Exception ex)
            {
                // Exceptions in this path, including bad casts of the transaction fields, are
                // traced even when verbose tracing is off.
                Trace.WriteLine("PersonnelObject.ProcessPairObjectCreated got exception as " + ex.Message);
            }
        }

        /// <summary>
        ///     Collects the pairs of one transaction and processes them in order once all have arrived.
        /// </summary>
        /// <param name="transactionIdentifier"></param>
        /// <param name="total"></param>
        /// <param name="clearanceSequence"></param>
        static void SortPersonnelClearanceObjectSequence(string transactionIdentifier, int total,
            PersonnelClearanceSequence clearanceSequence)
        {
            try
            {
                var transactionComplete = false;
                List<PersonnelClearanceSequence> sequences = null;
                // The whole collect, sort and replay sequence runs under one static lock. Replays
                // of different transactions therefore never interleave, and a slow cache update
                // holds back every other buffered event.
                lock (_sortpcObjectLock)
                {
                    // The first event seen for a transaction creates its list.
                    if (!_personnelClearanceTransactionMap.ContainsKey(transactionIdentifier))
                    {
                        _personnelClearanceTransactionMap[transactionIdentifier] =
                            new List<PersonnelClearanceSequence>();
                    }

                    var transactionSequences = _personnelClearanceTransactionMap[transactionIdentifier];
                    // Contains uses the default equality, which is reference equality because
                    // PersonnelClearanceSequence does not override Equals. After each add the list
                    // is re-sorted ascending by ProcessingOrder through CompareTo.
                    if (!transactionSequences.Contains(clearanceSequence))
                    {
                        transactionSequences.Add(clearanceSequence);
                        transactionSequences.Sort();
                    }

                    // Completion is judged against the total carried by the current event.
                    // Example: with total 3 and orders arriving as 2, 0, 1, the list grows [2],
                    // [0,2], [0,1,2]. The third arrival matches 3, removes the entry and replays
                    // in order 0, 1, 2. Entries stay buffered until their count matches.
                    if (transactionSequences.Count == total)
                    {
                        transactionComplete = true;
                        sequences = transactionSequences;
                        _personnelClearanceTransactionMap.Remove(transactionIdentifier);
                        if (VeldadexServerComponent.Traceverbose)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                                "PersonObject.SortPersonnelClearanceObjectSequence transaction ID = {0}, pair count = {1}, total count = {2}.",
                                transactionIdentifier, total, _personnelClearanceTransactionMap.Count));
                        }
                    }

                    if (transactionComplete)
                    {
                        // The replay uses each sequence's stored sender and args, not the current
                        // call's.
                        foreach (var sequence in sequences)
                        {
                            if (sequence.CreationFlag)
                            {
                                // Creations and deletions of one transaction share this list, so a
                                // transaction that mixes both replays them interleaved by
                                // ProcessingOrder.
                                OnPcPairCreated(sequence.CreationObject, sequence.CreationArgs);
                            }
                            else
                            {
                                OnPcPairDeleted(sequence.DeletionObject, sequence.DeletionArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are traced only when verbose tracing is on. If a replay throws, the
                // remaining sequences of that transaction are not applied, and the map entry has
                // already been removed.
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                        "PersonnelObject.SortPersonnelClearanceObjectSequence got exception as {0}.", e.Message));
                }
            }
        }

        /// <summary>
        ///     LocalXfireEvent Callback for Person Clearance Delete pair
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void OnPcPairDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "Received Call from OnPersonnelClearancePairObjectDeleted - OnPcPairDeleted");
            try
            {
                if (sender == null)
                {
                    return;
                }

                var objectChanged = sender as CoreDSO;
                if (objectChanged == null)
                {
                    return;
                }

                // A DSO that does not convert to PersonnelClearancePairBase is ignored without a
                // trace.
                var pcPair = objectChanged.ToDataServiceObject() as PersonnelClearancePairBase;

                if (pcPair != null)
                {
                    RemovePcPairs(pcPair);
                }
            }
            catch (Exception e)
            {
                var exception =
                    string.Format(CultureInfo.InvariantCulture,
                        "Exception:  '{0}' occurred in the notification callback for PersonnelClearancePairObjectDeleted",
                        e.Message);
                Trace.WriteLine( string.Format(CultureInfo.InvariantCulture, "OnPcPairDeleted {0}.", exception));

            }
        }

        /// <summary>
        ///     LocalXfireEvent Callback for Person Clearance Create pair
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        internal static void OnPcPairCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "Received Call from OnPersonnelClearancePairObjectCreated - OnPcPairCreated");
            try
            {
                if (sender == null)
                {
                    return;
                }

                var objectChanged = sender as CoreDSO;
                if (objectChanged == null)
                {
                    return;
                }

                var pcPair = objectChanged.ToDataServiceObject() as PersonnelClearancePairBase;
                if (pcPair != null)
                {
                    // The cache is keyed only by PersonnelID and ClearanceID; no other field of
                    // the pair is passed on.
                    ManageCache.AddorUpdatePcPairCache(pcPair.PersonnelID, pcPair.ClearanceID);
                }
                // A pair that does not convert is traced only when verbose tracing is on.
                if (pcPair == null)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        "Couldn't update cache as pcpair instance is null - OnPcPairCreated");
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "Exception:  '{0}' occurred in the notification callback for PersonnelClearancePairObjectCreated",
                    ex.Message));
            }
        }

        #endregion

        #region Personnel Clearance Pair objects Event Handler.

        private static void PersonnelClearancePairObjectDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "Received XFire Call back for  PersonnelClearancePairObjectDeleted");
            var successNotification = false;
            while (successNotification == false)
            {
                // This uses the same enqueue-and-retry as the creation callback, tagged with the
                // deletion event type.
                successNotification = XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.PersonnelClearancePairDeleted
                });
            }

            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "XFire Call back for PersonnelClearancePairObjectDeleted - added to the XFireEventCallback Queue");
        }

        internal static void OnPersonnelClearancePairObjectDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                "Received Call back from the LocalXfireEvent Queue PersonnelClearancePairObject - OnPersonnelClearancePairObjectDeleted");
            try
            {
                // A null sender also yields null from this cast and returns, so it gets the same
                // treatment as the explicit null check in the create path.
                var objectChanged = sender as CoreDSO;
                if (objectChanged == null)
                {
                    return;
                }

                var numChanges = 0;
                var processingOrder = 0;
                var deletedEventArgs = args as ObjectDeletedEventArgs;
                // The defaults match creation, with a missing order giving 0 and a missing count
                // giving 1. Both are read before the args type is checked, so a bad cast here
                // still reaches the catch.
                processingOrder = objectChanged["ProcessingOrder"] == null
                    ? 0
                    : (int)objectChanged["ProcessingOrder"];
                numChanges = objectChanged["NumberOfChangesThisTransaction"] == null
                    ? 1
                    : (int)objectChanged["NumberOfChangesThisTransaction"];
                if (deletedEventArgs == null)
                {
                    return;
                }

                var transactionIdentifier = objectChanged["TransactionIdentifier"] != null
                    ? (string)objectChanged["TransactionIdentifier"]
                    : deletedEventArgs.TransactionIdentifier;

                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace
                        .WriteLine(string.Format(CultureInfo.InvariantCulture,
                            "PersonObject.ProcessPairObjectDeleted transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.",
                            transactionIdentifier, objectChanged["ObjectID"], numChanges, processingOrder));
                }

                // Deletions are buffered in the same per-transaction list as creations, so their
                // relative order comes only from ProcessingOrder.
                if (numChanges > 1)
                {
                    PersonnelClearanceSequence clearanceSequences = new PersonnelClearanceSequence();
                    clearanceSequences.CreationFlag = false;
                    clearanceSequences.DeletionObject = sender;
                    clearanceSequences.DeletionArgs = deletedEventArgs;
                    clearanceSequences.ProcessingOrder = processingOrder;
                    SortPersonnelClearanceObjectSequence(transactionIdentifier, numChanges, clearanceSequences);
                }
                else
                {
                    OnPcPairDeleted(sender, deletedEventArgs);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "AAPersonnelClearancePair.OnPersonnelClearancePairObjectDeleted got exception as {0}.",
                    ex.Message));
            }
        }

        /// <summary>
        ///     RemovePcPairs to Pc Cache
        /// </summary>
        /// <param name="pcPair"></param>
        public static void RemovePcPairs(PersonnelClearancePairBase pcPair)
        {
            try
            {
                // A null pcPair throws inside the try and is only traced.
                BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.ManageCache.RemovePcpairCache(pcPair.PersonnelID, pcPair.ClearanceID);
            }
          
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "AAPersonnelClearancePair.RemovePcPairs got exception as {0}.", ex.Message));
            }
        }
        #endregion
    }
}
