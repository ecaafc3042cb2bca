namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

    /// <summary>
    /// Call back handler for CRUD operation on Personnel Clearance Pair Objects (NppPersonnelClearancePair). 
    /// This is created to be compatible with sites where the clearance assignment to personnel will be a flat file instead of EDM.
    /// </summary>
    public class PersonnelClearancePairObject
    {
        #region Private Fields

        /// <summary>
        /// Pending multi-pair transactions keyed by transaction identifier. An entry stays here
        /// until its pair count reaches the transaction total, then it is removed and replayed in
        /// order. All access goes through _sortpcObjectLock.
        /// </summary>
        private static Dictionary<string, List<PersonnelClearanceSequence>>
            personnelClearanceTransactionMap =
                new Dictionary<string, List<PersonnelClearanceSequence>>();

        /// <summary>
        /// Guards personnelClearanceTransactionMap and the replay of a completed transaction, so
        /// two completions cannot interleave their cache updates.
        /// </summary>
        private static readonly object _sortpcObjectLock = new object();

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// This method registers the call back for Personnel Clearance Pair CRUD operations with xfire
        /// </summary>
        public static void Initialize()
        {
            // Create and delete notifications for clearance pairs are both routed to handlers that
            // only enqueue. The real work happens later on the queue-draining thread, in
            // OnPersonnelClearancePairObjectCreated and OnPersonnelClearancePairObjectDeleted.
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ObjectCreatedEventArgs),
                new[] { typeof(PersonnelClearancePairBase).FullName },
                PersonnelClearancePairObjectCreated,
                NotificationReturn.Normal);

            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ObjectDeletedEventArgs),
                new[] { typeof(PersonnelClearancePairBase).FullName },
                PersonnelClearancePairObjectDeleted,
                NotificationReturn.Normal);
        }

        /// <summary>
        /// This method unregisters the call back for Personnel Clearance Pair CRUD operations with xfire
        /// </summary>
        public static void Uninitialize()
        {
            // The handler delegates must match the ones registered in Initialize, or they stay
            // subscribed.
            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(ObjectCreatedEventArgs),
                PersonnelClearancePairObjectCreated);

            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(ObjectDeletedEventArgs),
                PersonnelClearancePairObjectDeleted);
        }

        /// <summary>
        /// Calculate personnel clearance matrix on the basis of transaction identifier.
        /// </summary>
        /// <param name="transactionIdentifier">
        /// Unique identifier for transaction.
        /// </param>
        /// <param name="total">
        /// Total number of pair in the transaction identified by transaction ID.
        /// </param>
        /// <param name="obj">
        /// Personnel clearance object to be sorted against its order in the transaction.
        /// </param>
        private static void SortPersonnelClearanceObjectSequence(string transactionIdentifier, int total, PersonnelClearanceSequence obj)
        {
            try
            {
                bool isReady = false;
                List<PersonnelClearanceSequence> personnelClearanceSequenceObjectList = null;

                lock (_sortpcObjectLock)
                {
                    // The first pair seen for a transaction opens its buffer.
                    if (!personnelClearanceTransactionMap.ContainsKey(transactionIdentifier))
                    {
                        personnelClearanceTransactionMap[transactionIdentifier] =
                            new List<PersonnelClearanceSequence>();
                    }

                    // Contains falls back to reference equality because PersonnelClearanceSequence
                    // does not override Equals. A duplicate check only stops the same instance
                    // from being added twice, not two notifications for the same pair.
                    if (!personnelClearanceTransactionMap[transactionIdentifier].Contains(obj))
                    {
                        personnelClearanceTransactionMap[transactionIdentifier].Add(obj);
                        // The list is re-sorted after every add so it is always in ProcessingOrder
                        // order. For example, pairs arriving with orders 3, 1, 2 replay as 1, 2,
                        // 3.
                        personnelClearanceTransactionMap[transactionIdentifier].Sort();
                    }

                    // The transaction completes only when the count equals total exactly. If a
                    // pair never arrives, its entry stays in the map for good. If total is smaller
                    // than what arrived, the list grows past it and never matches.
                    if (personnelClearanceTransactionMap[transactionIdentifier].Count == total)
                    {
                        isReady = true;
                        personnelClearanceSequenceObjectList = personnelClearanceTransactionMap[transactionIdentifier];
                        // The entry is removed before replay, so a late duplicate for this
                        // transaction identifier opens a new buffer instead of joining this one.
                        personnelClearanceTransactionMap.Remove(transactionIdentifier);

                        if (Diagnostics.TraceXfireCallback)
                        {
                            Trace.WriteLine(
                                string.Format(
                                    CultureInfo.InvariantCulture,
                                    "PersonObject.SortPersonnelClearanceObjectSequence transaction ID = {0}, pair count = {1}, total count = {2}.",
                                    transactionIdentifier,
                                    total,
                                    personnelClearanceTransactionMap.Count));
                        }
                    }

                    // Replay runs inside the lock, so creates and deletes are applied to the cache
                    // in transaction order even if several transactions complete concurrently.
                    if (isReady)
                    {
                        foreach (PersonnelClearanceSequence currentObject in personnelClearanceSequenceObjectList)
                        {
                            if (currentObject.CreationFlag)
                            {
                                OnPcPairCreated(currentObject.CreationObject, currentObject.CreationArgs);
                            }
                            else
                            {
                                OnPcPairDeleted(currentObject.DeletionObject, currentObject.DeletionArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (Diagnostics.TraceXfireCallback)
                {
                    Trace.WriteLine(string.Format(
                        CultureInfo.InvariantCulture,
                        "PersonnelObject.SortPersonnelClearanceObjectSequence got exception as {0}.",
                        exception.Message));
                }
            }
        }

        /// <summary>
        /// This is the actual callback which will be called when the personnel clearance pair has been deleted in xFire.
        /// </summary>
        /// <param name="sender">The person object that has been deleted</param>
        /// <param name="args">Arguments specific to the deletion which has occured</param>
        private static void OnPcPairDeleted(object sender, EventArgs args)
        {

            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "Received Call from OnPersonnelClearancePairObjectDeleted - OnPcPairDeleted");

            try
            {
                // The sender is not a PersonnelClearancePairBase when the cast fails, and in that
                // case the delete is ignored with no trace.
                if (sender != null)
                {
                    var pcPair = sender as PersonnelClearancePairBase;
                    if (pcPair != null)
                    {
                        RemovePcPairs(pcPair);
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  '{0}' occurred in the notification callback for PersonnelClearancePairObjectDeleted",
                    exception.Message);
                Trace.WriteLine(string.Format(
                    CultureInfo.InvariantCulture,
                    "OnPcPairDeleted {0}.",
                    errorMessage));
            }
        }

        /// <summary>
        /// This is the actual callback which will be called when a new personnel clearance pair is created in xfire.
        /// </summary>
        /// <param name="sender">The perosnnel clearance pair object that has been created.</param>
        /// <param name="args">Event arguments.</param>
        internal static void OnPcPairCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "Received Call from OnPersonnelClearancePairObjectCreated - OnPcPairCreated");

            try
            {
                if (sender != null)
                {
                    var pcobjectadded = sender as PersonnelClearancePairBase;
                    if (pcobjectadded != null)
                    {
                        // The cache is keyed by the personnel and clearance pair taken from the
                        // created object.
                        ManageCache.AddorUpdatePcPairCache(pcobjectadded.PersonnelID, pcobjectadded.ClearanceID);
                    }
                }

                if (sender == null)
                {
                    Trace.WriteLineIf(
                        Diagnostics.TraceXfireCallback,
                        "Couldn't update cache as pcpair instance is null - OnPcPairCreated");
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  '{0}' occurred in the notification callback for PersonnelClearancePairObjectCreated",
                    exception.Message));
            }
        }

        /// <summary>
        /// This is the call back that is called when a persnnel clearance pair has been deleted.
        /// This will add up the event to the LocalXFireEvent queue and the processing of the event is dealt in the DrainCallbacks() thread
        /// </summary>
        /// <param name="sender">The person object that has been created</param>
        /// <param name="args">Arguments specific to the creation which has occured</param>
        private static void PersonnelClearancePairObjectDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "Received XFire Call back for  PersonnelClearancePairObjectDeleted");
            bool wasSuccess = false;
            // This spins until the queue accepts the event. If the collection stays full or has
            // been completed, the notification thread never returns.
            while (!wasSuccess)
            {
                wasSuccess = XfireEventsProcessing.XfireEventsCollection.TryAdd(
                    new LocalXfireEvents
                    {
                        Args = args,
                        Sender = sender,
                        EventType =
                            LocalXfireEvents.XfireEventType
                            .PersonnelClearancePairDeleted
                    });
            }

            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "XFire Call back for PersonnelClearancePairObjectDeleted - added to the XFireEventCallback Queue");
        }

        /// <summary>
        /// This event is invoked from the LocalXfireEvent thread for deleting the pc pair.
        /// This method will identify the deleted pair and remove it from the cache
        /// </summary>
        /// <param name="sender">Personnel clearance paair instance.</param>
        /// <param name="args1">Call back args.</param>
        internal static void OnPersonnelClearancePairObjectDeleted(object sender, EventArgs args1)
        {
            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "Received Call back from the LocalXfireEvent Queue PersonnelClearancePairObject - OnPersonnelClearancePairObjectDeleted");

            try
            {
                if (sender != null)
                {
                    var personnelClearancePair = sender as PersonnelClearancePairBase;
                    if (personnelClearancePair != null)
                    {
                        int totalEvent = 0;
                        int sort = 0;
                        var args = args1 as ObjectDeletedEventArgs;
                        // A missing ProcessingOrder defaults to 0. A missing
                        // NumberOfChangesThisTransaction defaults to 1, which means the pair is
                        // applied immediately instead of being buffered.
                        sort = personnelClearancePair["ProcessingOrder"] == null
                                   ? 0x0
                                   : (int)personnelClearancePair["ProcessingOrder"];
                        totalEvent = personnelClearancePair["NumberOfChangesThisTransaction"] == null
                                         ? 0x1
                                         : (int)personnelClearancePair["NumberOfChangesThisTransaction"];

                        // The object's own TransactionIdentifier takes precedence. The event args
                        // are used only when it is null, and that path throws if the args are not
                        // ObjectDeletedEventArgs.
                        string transactionId = personnelClearancePair["TransactionIdentifier"] != null
                                                   ? (string)personnelClearancePair["TransactionIdentifier"]
                                                   : args.TransactionIdentifier;

                        if (Diagnostics.TraceXfireCallback && args != null)
                        {
                            Trace.WriteLine(string.Format(
                                CultureInfo.InvariantCulture,
                                "PersonObject.ProcessPairObjectDeleted transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.",
                                transactionId,
                                personnelClearancePair["ObjectID"],
                                totalEvent,
                                sort));
                        }

                        // Only multi-change transactions are buffered, so that deletes and creates
                        // within one transaction reach the cache in ProcessingOrder.
                        if (totalEvent > 1)
                        {
                            PersonnelClearanceSequence personnelObject = new PersonnelClearanceSequence();
                            personnelObject.CreationFlag = false;
                            personnelObject.DeletionObject = sender;
                            personnelObject.DeletionArgs = args;
                            personnelObject.ProcessingOrder = sort;

                            // Without typed args the buffered path drops the event entirely, and
                            // the cache is left unchanged.
                            if (args != null)
                            {
                                SortPersonnelClearanceObjectSequence(
                                    transactionId, totalEvent, personnelObject);
                            }
                        }
                        else
                        {
                            OnPcPairDeleted(sender, args);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format(
                    CultureInfo.InvariantCulture,
                    "AAPersonnelClearancePair.OnPersonnelClearancePairObjectDeleted got exception as {0}.",
                    exception.Message));
            }
        }

        /// <summary>
        /// Remove/update pc pair entry from cache.
        /// </summary>
        /// <param name="pcPair">
        /// Personnel clearance instance.
        /// </param>
        public static void RemovePcPairs(PersonnelClearancePairBase pcPair)
        {
            try
            {
                ManageCache.RemovePcpairCache(pcPair.PersonnelID, pcPair.ClearanceID);
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format(
                    CultureInfo.InvariantCulture,
                    "AAPersonnelClearancePair.RemovePcPairs got exception as {0}.",
                    exception.Message));
            }
        }

        /// <summary>
        /// This is the call back that is called when a persnnel clearance pair has been mapped.
        /// This will add up the event to the LocalXFireEvent queue and the processing of the event is dealt in the DrainCallbacks() thread
        /// </summary>
        /// <param name="sender">The personnel clearance pair mapped</param>
        /// <param name="args">Arguments specific to the creation which has occured</param>
        private static void PersonnelClearancePairObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "Received XFire Call back for New PersonnelClearancePairObjectCreated");
            bool wasSuccess = false;

            // This has the same unbounded retry as the delete callback. It blocks the caller until
            // the event is queued.
            while (!wasSuccess)
            {
                wasSuccess = XfireEventsProcessing.XfireEventsCollection.TryAdd(
                    new LocalXfireEvents
                    {
                        Args = args,
                        Sender = sender,
                        EventType =
                            LocalXfireEvents.XfireEventType.PersonnelClearancePairCreated
                    });
            }

            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "XFire Call back for PersonnelClearancePairObjectCreated - added to the XFireEventCallback Queue");
        }

        /// <summary>
        /// This method is invoked from the LocalXfireThread when a personnel clearance pair has been created.
        /// This will identify the personnel and the respective clearance and add it to the cache
        /// </summary>
        /// <param name="sender">Personnel clearance instance.</param>
        /// <param name="args">Call back args.</param>
        internal static void OnPersonnelClearancePairObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(
                Diagnostics.TraceXfireCallback,
                "Received Call back from the LocalXfireEvent Queue PersonnelClearancePairObject - PersonnelClearancePairObjectCreated");

            try
            {
                if (sender != null)
                {
                    var personnelClearancePair = sender as PersonnelClearancePairBase;
                    if (personnelClearancePair != null)
                    {
                        ObjectCreatedEventArgs currentArgs = args as ObjectCreatedEventArgs;
                        // The defaults here match the delete path: a count of 1 with order 0, so a
                        // pair without transaction data is applied at once.
                        int totalEvent = personnelClearancePair["NumberOfChangesThisTransaction"] == null
                                             ? 0x1
                                             : (int)personnelClearancePair["NumberOfChangesThisTransaction"];
                        int sort = personnelClearancePair["ProcessingOrder"] == null
                                       ? 0x0
                                       : (int)personnelClearancePair["ProcessingOrder"];
                        string transactionId = personnelClearancePair["TransactionIdentifier"] != null
                                                   ? (string)personnelClearancePair["TransactionIdentifier"]
                                                   : currentArgs.TransactionIdentifier;

                        if (Diagnostics.TraceXfireCallback)
                        {
                            Trace.WriteLine(
                                string.Format(
                                    CultureInfo.InvariantCulture,
                                    "PersonObject.ProcessPairObjectCreated transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.",
                                    transactionId,
                                    personnelClearancePair["ObjectID"],
                                    totalEvent,
                                    sort));
                        }

                        if (totalEvent > 1)
                        {
                            var personnelObject = new PersonnelClearanceSequence();
                            personnelObject.CreationFlag = true;
                            personnelObject.CreationObject = sender;
                            personnelObject.CreationArgs = currentArgs;
                            personnelObject.ProcessingOrder = sort;

                            // Buffered creates are dropped when args is not
                            // ObjectCreatedEventArgs.
                            if (currentArgs != null)
                            {
                                SortPersonnelClearanceObjectSequence(
                                    transactionId,
                                    totalEvent,
                                    personnelObject);
                            }
                        }
                        else
                        {
                            OnPcPairCreated(sender, currentArgs);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(
                    "PersonnelObject.ProcessPairObjectCreated got exception as "
                    + exception.Message);
            }
        }

        #endregion Public Methods

    }
}
