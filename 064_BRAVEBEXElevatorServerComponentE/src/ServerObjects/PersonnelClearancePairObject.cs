/*
 * Receives create and delete notifications for personnel-clearance pairs, puts them on the shared
 * event queue, and later applies them to the pair cache in transaction order. Initialize registers
 * two callbacks that only enqueue, and the queue consumer calls back into
 * OnPersonnelClearancePairObjectCreated and OnPersonnelClearancePairObjectDeleted. A change that
 * stands alone goes straight to the cache. Changes that belong to a multi-change transaction wait
 * in a static map keyed by transaction identifier until all of them have arrived, and are then
 * sorted by processing order and applied together. XfireEventsProcessing.Start must run before any
 * callback arrives, because the queue is only created there.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using Utilities;

    /// <summary>
    /// Handles the Xfire Callbacks for the PersonnelClearance Object.
    /// </summary>
    public class PersonnelClearancePairObject
    {
        /// <summary>
        /// Pending changes of unfinished transactions, keyed by transaction identifier. A list
        /// stays here until its count reaches the transaction's total and is then removed, so a
        /// transaction whose changes do not all arrive keeps its entry. The map is read and written
        /// only under _sortpcObjectLock.
        /// </summary>
        private static Dictionary<string, List<PersonnelClearanceSequence>> _personnelClearanceTransactionMap = new Dictionary<string, List<PersonnelClearanceSequence>>();
        /// <summary>
        /// Guards _personnelClearanceTransactionMap. The dispatch of a completed transaction also
        /// runs while this lock is held.
        /// </summary>
        private static readonly object _sortpcObjectLock = new object();

        public PersonnelClearancePairObject()
        {
        }

        /// <summary>
        /// Subscribes to creation and deletion notifications filtered to the full name of
        /// PersonnelClearancePairBase. Uninitialize removes the same two handlers.
        /// </summary>
        public static void Initialize()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new string[] { typeof(PersonnelClearancePairBase).FullName }, PersonnelClearancePairObjectCreated, NotificationReturn.ReturnPropertyChanges);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new string[] { typeof(PersonnelClearancePairBase).FullName }, PersonnelClearancePairObjectDeleted, NotificationReturn.ReturnPropertyChanges);
        }

        public static void Uninitialize()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs), PersonnelClearancePairObjectCreated);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), PersonnelClearancePairObjectDeleted);
        }

        /// <summary>
        /// Runs on the notification thread and only enqueues the event, tagged
        /// PersonnelClearancePairCreated, so that the single consumer task applies it in arrival
        /// order relative to other object events. It retries TryAdd until the add succeeds.
        /// </summary>
        private static void PersonnelClearancePairObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for New PersonnelClearancePairObjectCreated");
            bool addCompleted = false;

            while (!addCompleted)
            {
                addCompleted = BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.XfireEventsProcessing.XfireEventsCollection.TryAdd(new LocalXfireEvents { Args = args, Sender = sender, EventType = LocalXfireEvents.XfireEventType.PersonnelClearancePairCreated });
            }

            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "XFire Call back for PersonnelClearancePairObjectCreated - added to the XFireEventCallback Queue");
        }

        /// <summary>
        /// Called from the queue consumer. It reads three transaction fields from the CoreDSO:
        /// NumberOfChangesThisTransaction defaults to 1, ProcessingOrder defaults to 0, and
        /// TransactionIdentifier falls back to the one on the event args. With a total of 1 the
        /// pair goes to the cache at once; with a larger total it is wrapped in a sequence entry
        /// and handed to SortPersonnelClearanceObjectSequence. A sender that is not a CoreDSO is
        /// ignored, and exceptions are traced rather than rethrown.
        /// </summary>
        internal static void OnPersonnelClearancePairObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call back from the LocalXfireEvent Queue PersonnelClearancePairObject - PersonnelClearancePairObjectCreated");

            try
            {
                CoreDSO core = sender as CoreDSO;
                if (core == null)
                {
                    return;
                }

                ObjectCreatedEventArgs createArgs = args as ObjectCreatedEventArgs;
                int total = (core["NumberOfChangesThisTransaction"] == null) ? 1 : (int)core["NumberOfChangesThisTransaction"];
                int order = (core["ProcessingOrder"] == null) ? 0 : (int)core["ProcessingOrder"];
                string transactionIdentifier = (core["TransactionIdentifier"] != null) ? (string)core["TransactionIdentifier"] : createArgs.TransactionIdentifier;

                if (ElleTia.TRACEVERBOSE)
                {
                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "PersonObject.ProcessPairObjectCreated transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.", transactionIdentifier, core["ObjectID"], total, order));
                }

                if (total > 1)
                {
                    PersonnelClearanceSequence clearanceSequence = new PersonnelClearanceSequence();
                    clearanceSequence.CreationFlag = true;
                    clearanceSequence.CreationObject = sender;
                    clearanceSequence.CreationArgs = createArgs;
                    clearanceSequence.ProcessingOrder = order;

                    // The entry is queued only when args are ObjectCreatedEventArgs; otherwise
                    // this change is not applied at all.
                    if (createArgs != null)
                    {
                        SortPersonnelClearanceObjectSequence(transactionIdentifier, total, clearanceSequence);
                    }
                }
                else
                {
                    OnPcPairCreated(sender, createArgs);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("PersonnelObject.ProcessPairObjectCreated got exception as " + e.Message);
            }
        }

        /// <summary>
        /// Collects the changes of one transaction and applies them once all have arrived. Example:
        /// total 3, with orders arriving as 2, 0, 1. The list is re-sorted after each add, so after
        /// the third add it reads 0, 1, 2 and its count equals 3. The list is then taken out of the
        /// map, and its entries are applied in that order: creations through OnPcPairCreated and
        /// deletions through OnPcPairDeleted. Creations and deletions with the same identifier
        /// share one list, so their relative order follows ProcessingOrder.
        /// </summary>
        private static void SortPersonnelClearanceObjectSequence(string transactionIdentifier, int total, PersonnelClearanceSequence obj)
        {
            try
            {
                bool send = false;
                List<PersonnelClearanceSequence> sortedList = null;
                lock (_sortpcObjectLock)
                {
                    if (!_personnelClearanceTransactionMap.ContainsKey(transactionIdentifier))
                    {
                        _personnelClearanceTransactionMap[transactionIdentifier] = new List<PersonnelClearanceSequence>();
                    }

                    // Contains compares by reference, because PersonnelClearanceSequence does not
                    // override Equals, so this only skips the very same entry object.
                    if (!_personnelClearanceTransactionMap[transactionIdentifier].Contains(obj))
                    {
                        _personnelClearanceTransactionMap[transactionIdentifier].Add(obj);
                        _personnelClearanceTransactionMap[transactionIdentifier].Sort();
                    }

                    // The count is compared with the total passed by this call, which is the
                    // NumberOfChangesThisTransaction of the change that just arrived.
                    if (_personnelClearanceTransactionMap[transactionIdentifier].Count == total)
                    {
                        send = true;

                        sortedList = _personnelClearanceTransactionMap[transactionIdentifier];
                        // Removing the key before dispatch means a later change with the same
                        // identifier starts a new list.
                        _personnelClearanceTransactionMap.Remove(transactionIdentifier);

                        if (ElleTia.TRACEVERBOSE)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "PersonObject.SortPersonnelClearanceObjectSequence transaction ID = {0}, pair count = {1}, total count = {2}.", transactionIdentifier, total, _personnelClearanceTransactionMap.Count));
                        }
                    }

                    if (send)
                    {
                        // This loop runs while the lock is held, so two completed transactions are
                        // never applied interleaved.
                        foreach (PersonnelClearanceSequence seq in sortedList)
                        {
                            if (seq.CreationFlag)
                            {
                                OnPcPairCreated(seq.CreationObject, seq.CreationArgs);
                            }
                            else
                            {
                                OnPcPairDeleted(seq.DeletionObject, seq.DeletionArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (ElleTia.TRACEVERBOSE)
                {
                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "PersonnelObject.SortPersonnelClearanceObjectSequence got exception as {0}.", e.Message));
                }
            }
        }

        /// <summary>
        /// Gets called when any Personnel-Clearance PersonnelClearancePairObject get deleted.
        /// <param name="sender">The event sender</param>
        /// <param name="args">The event args</param>
        /// </summary>
        private static void OnPcPairDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call from OnPersonnelClearancePairObjectDeleted - OnPcPairDeleted");

            try
            {
                // Converts the sender to its data service object. A result that is not a
                // PersonnelClearancePairBase is skipped without a trace, and exceptions end in the
                // trace below.
                PersonnelClearancePairBase pcPair = (sender as CoreDSO).ToDataServiceObject() as PersonnelClearancePairBase;
                if (pcPair != null)
                {
                    RemovePcPairs(pcPair);
                }
            }
            catch (Exception exception)
            {
                string reason = string.Format(CultureInfo.InvariantCulture, "Exception:  '{0}' occurred in the notification callback for PersonnelClearancePairObjectDeleted", exception.Message);
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "OnPcPairDeleted {0}.", reason));
            }
        }

        /// <summary>
        /// Applies one creation to the cache by adding or updating the entry for the pair's
        /// PersonnelID and ClearanceID. It serves both single changes and each creation in a
        /// completed transaction. A result that is not a PersonnelClearancePairBase leaves the
        /// cache unchanged and is traced only when verbose tracing is on. Exceptions are traced
        /// rather than rethrown.
        /// </summary>
        internal static void OnPcPairCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call from OnPersonnelClearancePairObjectCreated - OnPcPairCreated");

            try
            {
                PersonnelClearancePairBase pcPair = (sender as CoreDSO).ToDataServiceObject() as PersonnelClearancePairBase;

                if (pcPair != null)
                {
                    ManageCache.AddorUpdatePcPairCache(pcPair.PersonnelID, pcPair.ClearanceID);
                }

                if (pcPair == null)
                {
                    Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Couldn't update cache as pcpair instance is null - OnPcPairCreated");
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception:  '{0}' occurred in the notification callback for PersonnelClearancePairObjectCreated", exception.Message));
            }
        }

        /// <summary>
        /// Gets called when any PersonnelClearancePairObject get deleted.
        /// <param name="sender">The event sender</param>
        /// <param name="args">The event args</param>
        /// </summary>
        private static void PersonnelClearancePairObjectDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for  PersonnelClearancePairObjectDeleted");
            // Uses the same enqueue-and-retry pattern as the creation callback, tagged
            // PersonnelClearancePairDeleted so that the consumer routes it to
            // OnPersonnelClearancePairObjectDeleted.
            bool removeCompleted = false;

            while (!removeCompleted)
            {
                removeCompleted = BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.XfireEventsProcessing.XfireEventsCollection.TryAdd(new LocalXfireEvents { Args = args, Sender = sender, EventType = LocalXfireEvents.XfireEventType.PersonnelClearancePairDeleted });
            }

            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "XFire Call back for PersonnelClearancePairObjectDeleted - added to the XFireEventCallback Queue");
        }

        /// <summary>
        /// Deletion counterpart of OnPersonnelClearancePairObjectCreated, with the same defaults. A
        /// missing NumberOfChangesThisTransaction counts as 1 and goes straight to OnPcPairDeleted.
        /// A larger total is parked as a sequence entry with CreationFlag false, so the sorted
        /// dispatch routes it to OnPcPairDeleted. The verbose trace is written only when args are
        /// ObjectDeletedEventArgs.
        /// </summary>
        internal static void OnPersonnelClearancePairObjectDeleted(object sender, EventArgs args1)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call back from the LocalXfireEvent Queue PersonnelClearancePairObject - OnPersonnelClearancePairObjectDeleted");

            try
            {
                CoreDSO core = sender as CoreDSO;
                if (core == null)
                {
                    return;
                }

                int total = 0;
                int order = 0;
                ObjectDeletedEventArgs args = args1 as ObjectDeletedEventArgs;
                order = (core["ProcessingOrder"] == null) ? 0 : (int)core["ProcessingOrder"];
                total = (core["NumberOfChangesThisTransaction"] == null) ? 1 : (int)core["NumberOfChangesThisTransaction"];
                string transactionIdentifier = (core["TransactionIdentifier"] != null) ? (string)core["TransactionIdentifier"] : args.TransactionIdentifier;

                if (ElleTia.TRACEVERBOSE)
                {
                    if (args != null)
                    {
                        Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "PersonObject.ProcessPairObjectDeleted transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.", transactionIdentifier, core["ObjectID"], total, order));
                    }
                }

                if (total > 1)
                {
                    PersonnelClearanceSequence clearanceSequence = new PersonnelClearanceSequence();
                    clearanceSequence.CreationFlag = false;
                    clearanceSequence.DeletionObject = sender;
                    clearanceSequence.DeletionArgs = args;
                    clearanceSequence.ProcessingOrder = order;

                    // As on the creation side, a larger total whose args are not
                    // ObjectDeletedEventArgs is not queued and so is not applied.
                    if (args != null)
                    {
                        SortPersonnelClearanceObjectSequence(transactionIdentifier, total, clearanceSequence);
                    }
                }
                else
                {
                    OnPcPairDeleted(sender, args);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "AAPersonnelClearancePair.OnPersonnelClearancePairObjectDeleted got exception as {0}.", e.Message));
            }
        }

        /// <summary>
        /// Removes the cache entry for the pair's PersonnelID and ClearanceID. A failure is traced
        /// and not passed back to the caller.
        /// </summary>
        public static void RemovePcPairs(PersonnelClearancePairBase pcPair)
        {
            try
            {
                ManageCache.RemovePcpairCache(pcPair.PersonnelID, pcPair.ClearanceID);
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "AAPersonnelClearancePair.RemovePcPairs got exception as {0}.", e.Message));
            }
        }
    }
}
