/*
 * Keeps the local credential cache (through ManageCache) in line with credential create, change
 * and delete notifications from the CrossFire server. The server callbacks registered by
 * Initialize do no work themselves: each one wraps its notification in a LocalXfireEvents item and
 * pushes it onto XfireEventsProcessing.XfireEventsCollection. The internal OnCreated, OnChanged
 * and OnDeleted handlers do the real work for each event. Creates and deletes from a transaction
 * with more than one change are buffered per transaction identifier in a shared static map. They
 * are sorted by the processing order stamped on each object and replayed only when the whole
 * transaction has arrived. Single-change creates and deletes, and all changes, are applied at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;


namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    /// <summary>
    /// All members are static apart from the nested sequence type, so the class works as a holder
    /// for the callbacks, the handlers and the transaction buffer that they all share.
    /// </summary>
    public class XFireTkCredential
    {
        #region Sequential order event callback processing queue

        // Credential and personnel clearance pair events are delivered out of sequential order.
        // Sequential processing is guaranteed within a xfsconnectiond.exe transaction.
        // However, a transaction could contain the same object id and processed out of order.
        // Therefore, each xfsconnectiond.exe transaction must be handled separately.

        internal sealed class CredentialSequence : IComparable
        {
            /// <summary>
            /// True when this entry carries a create (CreationObject and CreationArgs), false when
            /// it carries a delete (DeletionObject and DeletionArgs). SortCredentialObjectSequence
            /// reads it to pick which handler to replay, so only the matching pair of properties is
            /// filled.
            /// </summary>
            private bool _creationFlag;
            private object _creationObject;
            private ObjectCreatedEventArgs _creationArgs;

            private object _deletionObject;
            private ObjectDeletedEventArgs _deletionArgs;

            /// <summary>
            /// Position of this object within its transaction, read from the object's
            /// "ProcessingOrder" field, and the only key CompareTo uses.
            /// </summary>
            private int _processingOrder;

            public bool CreationFlag
            {
                get { return _creationFlag; }
                set { _creationFlag = value; }
            }

            public object CreationObject
            {
                get { return _creationObject; }
                set { _creationObject = value; }
            }

            public ObjectCreatedEventArgs CreationArgs
            {
                get { return _creationArgs; }
                set { _creationArgs = value; }
            }

            public object DeletionObject
            {
                get { return _deletionObject; }
                set { _deletionObject = value; }
            }

            public ObjectDeletedEventArgs DeletionArgs
            {
                get { return _deletionArgs; }
                set { _deletionArgs = value; }
            }

            public int ProcessingOrder
            {
                get { return _processingOrder; }
                set { _processingOrder = value; }
            }

            /// <summary>
            /// Orders entries ascending by ProcessingOrder: it returns 1 when this entry's order is
            /// greater, 0 when equal, and -1 when smaller or when obj is null. For example, entries
            /// that arrive with orders 2, 0, 1 sort to 0, 1, 2.
            /// </summary>
            public int CompareTo(object obj)
            {
                int result = -1;

                CredentialSequence item = (CredentialSequence)obj;

                if (item != null)
                {
                    if (item.ProcessingOrder < _processingOrder)
                        result = 1;
                    else if (item.ProcessingOrder == _processingOrder)
                        result = 0;
                }

                return result;
            }
        }

        /// <summary>
        /// Per-transaction buffers keyed by transaction identifier and shared by every thread, so
        /// every access happens under _sortCredentialObjectLock. A list is removed only when its
        /// count equals the total announced for that transaction.
        /// </summary>
        private static Dictionary<string, List<CredentialSequence>> _credentialTransactionMap = new Dictionary<string, List<CredentialSequence>>();
        private static readonly object _sortCredentialObjectLock = new object();
        
        #endregion

        #region Initialization and termination

        /// <summary>
        /// Must run before any credential notifications can arrive. Each registration is filtered
        /// to the Credential type's full name. The delete callback uses a different
        /// NotificationReturn mode from the create and change callbacks.
        /// </summary>
        public static void Initialize()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new string[] { typeof(Credential).FullName }, CredentialObjectCreated, NotificationReturn.DoNotWaitForResult);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new string[] { typeof(Credential).FullName }, CredentialObjectChanged, NotificationReturn.DoNotWaitForResult);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new string[] { typeof(Credential).FullName }, CredentialObjectDeleted, NotificationReturn.WaitForProcessingToComplete);
        }

        /// <summary>
        /// Passes the same method groups that Initialize registered, so the three matching
        /// callbacks are removed.
        /// </summary>
        public static void Uninitialize()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs), CredentialObjectCreated);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), CredentialObjectChanged);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), CredentialObjectDeleted);
        }
        #endregion

        #region Xfire CallBack
        /// <summary>
        /// Only queues the notification as a CredentialCreated event; the cache is not touched on
        /// the server's callback thread.
        /// </summary>
        private static void  CredentialObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for New CredentialObjectCreated");
            var addedToQueue = false;
            // Retries with no delay or limit until TryAdd accepts the item, so the callback thread
            // stays in this loop for as long as TryAdd returns false.
            while (!addedToQueue)
            {
                addedToQueue =
                   XfireEventsProcessing.XfireEventsCollection.TryAdd(
                       new LocalXfireEvents
                       {
                           Args = args,
                           Sender = sender,
                           EventType = LocalXfireEvents.XfireEventType.CredentialCreated
                       });
            }
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "XFire Call back for CredentialObjectCreated - added to the Queue");
        }

        /// <summary>
        /// Queues the notification as CredentialUpdated; the queued event is later applied by
        /// OnChanged.
        /// </summary>
        private static void CredentialObjectChanged(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for CredentialObjectChanged");
            var addedToQueue = false;
            while (!addedToQueue)
            {
                addedToQueue =
                   XfireEventsProcessing.XfireEventsCollection.TryAdd(
                       new LocalXfireEvents
                       {
                           Args = args,
                           Sender = sender,
                           EventType = LocalXfireEvents.XfireEventType.CredentialUpdated
                       });
            }
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "XFire Call back for CredentialObjectChanged - added to the Queue");
        }

        /// <summary>
        /// Queues the notification as CredentialDeleted, using the same retry loop as the other two
        /// callbacks.
        /// </summary>
        private static void CredentialObjectDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for CredentialObjectDeleted");

            var addedToQueue = false;
            while (!addedToQueue)
            {
                addedToQueue =
                   XfireEventsProcessing.XfireEventsCollection.TryAdd(
                       new LocalXfireEvents
                       {
                           Args = args,
                           Sender = sender,
                           EventType = LocalXfireEvents.XfireEventType.CredentialDeleted
                       });
            }
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "XFire Call back for CredentialObjectDeleted - added to the Queue");
        }
        #endregion

        #region onCallback from LocalXfireEvents
        
        /// <summary>
        /// Decides whether a create must wait for the rest of its transaction. Senders that are not
        /// Credential objects, and args that are not ObjectCreatedEventArgs, are ignored without
        /// any trace.
        /// </summary>
        internal static void OnCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call back from the LocalXfireEvent Queue CredentialObject - OnCreated");
            try
            {
                Credential objCredential = sender as Credential;

                if (objCredential != null)
                {
                    // number of changes in transaction. if greater 1 then process using normal sequence, else only chache and forget as no order is important
                    int total = (int)(objCredential["NumberOfChangesThisTransaction"] ?? 1);

                    // processing order of object as issued by xfsconnectiond.exe
                    int processingOrder = (int)(objCredential["ProcessingOrder"] ?? 0);

                    // A missing change count defaults to 1, which takes the direct path. For
                    // example, a count of 3 sends the object to the buffer, while a count of 1 (or
                    // none) caches it at once.
                    bool processWithNormalSequence = (total > 1);

                    ObjectCreatedEventArgs createdEventArgs = args as ObjectCreatedEventArgs;

                    if (createdEventArgs != null)
                    {
                        // The transaction identifier stored on the object wins over the one in the
                        // event args, so creates and deletes from one transaction share a key even
                        // when their args differ.
                        string transactionId = objCredential["TransactionIdentifier"] != null ? (string)objCredential["TransactionIdentifier"] : createdEventArgs.TransactionIdentifier;
                        
                        if (ElleTia.TRACEVERBOSE)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Credential.OnCreated transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.", transactionId, objCredential["ObjectID"], total, processingOrder));
                        }

                        if (processWithNormalSequence)
                        {
                            var item = new CredentialSequence
                                {
                                    CreationFlag = true,
                                    CreationObject = sender,
                                    CreationArgs = createdEventArgs,
                                    ProcessingOrder = processingOrder
                                };

                            // Buffered entries are not applied here; they are applied only when
                            // SortCredentialObjectSequence sees the final entry of the
                            // transaction.
                            SortCredentialObjectSequence(transactionId, total, item);
                        }
                        else //no sort required
                        {
                            OnCredentialCreated(sender, args);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced and not rethrown, so one bad event does not stop the
                // code that called the handler.
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.OnCreated got exception as {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Accepts any CoreDSO sender, while OnCreated needs a Credential. The conversion to
        /// Credential happens later, in OnCredentialDeleted.
        /// </summary>
        internal static void OnDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call back from the LocalXfireEvent Queue CredentialObject - OnDeleted");
            
            try
            {
                CoreDSO objCredential = sender as CoreDSO;

                if (objCredential == null)
                {
                    return;
                }

                int total = 0;
                int processingOrder = 0;

                // Missing values fall back to the same defaults that OnCreated uses.
                processingOrder = (int) (objCredential["ProcessingOrder"] ?? 0);
                total = (int) (objCredential["NumberOfChangesThisTransaction"] ?? 1);
                
                // number of changes in transaction. if greater 1 then process using normal sequence, else only cache and forget
                
                // processing order of object as issued by xfsconnectiond.exe

                ObjectDeletedEventArgs deletedEventArgs = args as ObjectDeletedEventArgs;

                // Uses the same preference as OnCreated: the identifier on the object comes first,
                // then the one on the deleted-event args.
                string transactionId = objCredential["TransactionIdentifier"] != null ? (string)objCredential["TransactionIdentifier"] : deletedEventArgs.TransactionIdentifier;

                if (ElleTia.TRACEVERBOSE && deletedEventArgs != null)
                {
                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.ProcessObjectDeleted transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.", transactionId, objCredential["ObjectID"], total, processingOrder));
                }

                // The same total feeds both paths. For example, a delete in a 2-change transaction
                // waits for its partner, while a lone delete is removed from the cache at once.
                if (total > 1) // process using normal sequence
                {
                    var item = new CredentialSequence
                                   {
                                       CreationFlag = false,
                                       DeletionObject = sender,
                                       DeletionArgs = deletedEventArgs,
                                       ProcessingOrder = processingOrder
                                   };


                    // A buffered delete is queued only when the args are ObjectDeletedEventArgs;
                    // otherwise the entry is dropped and never counts toward the transaction
                    // total.
                    if (deletedEventArgs != null)
                    {
                        SortCredentialObjectSequence(transactionId, total, item);
                    }
                }
                else // no sort required
                {
                    OnCredentialDeleted(sender, args);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.OnDeleted got exception as {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Collects the entries of one transaction and replays them in processing order once
        /// exactly total entries are present. Both adding and replaying happen under one lock, so
        /// two transactions cannot interleave their cache updates.
        /// </summary>
        private static void SortCredentialObjectSequence(string transactionIdentifier, int total, CredentialSequence obj)
        {
            try
            {
                bool processTransactionCredentialList = false;
                List<CredentialSequence> transactionCredentialList = null;

                lock (_sortCredentialObjectLock)
                {
                    if (!_credentialTransactionMap.ContainsKey(transactionIdentifier))
                    {
                        _credentialTransactionMap[transactionIdentifier] = new List<CredentialSequence>();
                    }
                    // List.Contains compares by reference here, because CredentialSequence does
                    // not override Equals. Each caller builds a new entry, so this check skips
                    // only a second add of the very same instance.
                    if (!_credentialTransactionMap[transactionIdentifier].Contains(obj))
                    {
                        _credentialTransactionMap[transactionIdentifier].Add(obj);
                        // Sorting after every add keeps the list ascending by ProcessingOrder.
                        // List.Sort is unstable, so entries with equal orders may replay in either
                        // order.
                        _credentialTransactionMap[transactionIdentifier].Sort();
                    }
                    // The check is equality, not "at least". For example, with total 3 the list is
                    // released on the third entry; a fourth entry with the same identifier would
                    // start a new list.
                    if (_credentialTransactionMap[transactionIdentifier].Count == total)
                    {
                        // transaction list is complete, ready to process
                        processTransactionCredentialList = true;

                        transactionCredentialList = _credentialTransactionMap[transactionIdentifier];

                        // The entry is removed before the replay, so a later event that reuses
                        // this identifier starts from an empty list.
                        _credentialTransactionMap.Remove(transactionIdentifier);
                        if (ElleTia.TRACEVERBOSE)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.SortCredentialObjectSequence transaction ID = {0}, pair count = {1}, total count = {2}.", transactionIdentifier, total, _credentialTransactionMap.Count));
                        }
                    }
                    // The replay runs while the lock is still held, so other threads calling this
                    // method wait until every cache update of this transaction is finished.
                    if (processTransactionCredentialList)
                    {
                        // go thorough list of pairs and process accordingly
                        foreach (var pair in transactionCredentialList)
                        {
                            if (pair.CreationFlag)
                            {
                                OnCredentialCreated(pair.CreationObject, pair.CreationArgs);
                            }
                            else
                            {
                                OnCredentialDeleted(pair.DeletionObject, pair.DeletionArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.SortCredentialObjectSequence got exception as {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Adds the credential to the cache, then makes sure its owner is also cached. If the
        /// personnel record is missing, it loads the record and that person's clearance pairs from
        /// the server.
        /// </summary>
        internal static void OnCredentialCreated(object sender, EventArgs args)
        {
            try
            {
                Credential objCredential = sender as Credential;

                if (objCredential != null)
                {
                    // Copies the credential's fields into a TkCredentialObject, so the cache keeps
                    // its own object rather than the server-side Credential.
                    ManageCache.AddorUpdateCredentialCache(new TkCredentialObject(
                                                           objCredential.ObjectID,
                                                           objCredential.PersonnelID,
                                                           objCredential.GUID,
                                                           objCredential.AccessType,
                                                           objCredential.CHUIDFormatID,
                                                           objCredential.FacilityCode,
                                                           objCredential.CardNumber,
                                                           objCredential.IssueCode,
                                                           objCredential.DecodedPIN,
                                                           objCredential.ActivationDateTime,
                                                           objCredential.ExpirationDateTime,
                                                           objCredential.Stolen,
                                                           objCredential.Lost,
                                                           objCredential.Disabled,
                                                           objCredential.LastModifiedTime,
                                                           objCredential.Active,
                                                           objCredential.IsExp,
                                                           objCredential.DisabledByInactivity,
                                                           objCredential.CHUID
                        ));
                }
                if (objCredential != null)
                {
                    Trace.WriteLineIf(ElleTia.TRACEVERBOSE, string.Format(CultureInfo.InvariantCulture, "Added Credential{0} to Cache and total credentials in Cache are:{1}", objCredential.GUID, ManageCache.CredentialCacheDictionary.Count));
                    // The cache is checked first; the server is queried only when the personnel ID
                    // is not cached yet.
                    var personnel = ManageCache.GetTkPersonnelObject4MCache(objCredential.PersonnelID);
                    if (personnel == null)
                    {
                        Trace.WriteLineIf(ElleTia.TRACEVERBOSE, string.Format(CultureInfo.InvariantCulture, "Didn't find Personnel object for Credential{0} in Cache and will look into DB", objCredential.GUID));
                        // FindObject is looked up by ObjectKey. A result that is not a Personnel
                        // becomes null through "as", and is then handled like a missing record.
                        var personnelObject = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Personnel), objCredential.PersonnelID)) as Personnel;
                        if (personnelObject != null)
                        {
                            personnel = new TkPersonnelObject(personnelObject.ObjectID,
                                                              personnelObject.Name,
                                                              personnelObject.PIN,
                                                              personnelObject.DecodedPIN,
                                                              personnelObject.Disabled,
                                                              personnelObject.Noticed,
                                                              personnelObject.AlternateShunt,
                                                              personnelObject.ObjectKey);
                            // The personnel entry is cached before its pairs are loaded, so the
                            // pairs refer to a person who is already in the cache.
                            ManageCache.AddorUpdatePersonnelCache(personnel);
                            // Loads every personnel-clearance pair whose PersonnelId matches,
                            // passing the ID as a bound query parameter rather than building it
                            // into the text.
                            var personnelclearancepairs = ClientServerConnection.Instance.FindCollection(typeof(PersonnelClearancePairBase), "PersonnelId = ?",
                                                                                                          new object[] { personnel.ObjectID })
                                                                                                          as DataServiceCollection;
                            if (personnelclearancepairs == null)
                            {
                                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "PersonnelClearancePairObjectCreated- Didn't find any pcpair for personnelid in DB as well" + personnel.ObjectID.ToString());

                            }
                            else
                            {
                                // Each pair adds only its personnel and clearance IDs to the pair
                                // cache; no other fields of the pair are kept.
                                foreach (DataServiceObject dataserviceObject in personnelclearancepairs)
                                {
                                    var pc = (PersonnelClearancePairBase) dataserviceObject;
                                    if (pc != null)
                                    {
                                        ManageCache.AddorUpdatePcPairCache(pc.PersonnelID, pc.ClearanceID);
                                    }
                                }
                            }
                        }

                    }
                    // Reached only when neither the cache nor the server had the person. The
                    // credential stays cached anyway, and only a trace records the gap.
                    if (personnel == null)
                        Trace.WriteLineIf(ElleTia.TRACEVERBOSE, string.Format(CultureInfo.InvariantCulture, "Didn't find Personnel object for Credential{0} in DB as well and would not be added to Download Queue for Processing", objCredential.GUID));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception:  '{0}' occurred in the notification callback for CredentialObjectCreated", ex.Message));
            }
        }
        /// <summary>
        /// Converts the CoreDSO sender back to a Credential before removing it, since the cache
        /// removal needs ObjectID, CHUID and DecodedPIN.
        /// </summary>
        internal static void OnCredentialDeleted(object sender, EventArgs args)
        {
            try
            {
                var objCredential = (sender as CoreDSO).ToDataServiceObject() as Credential;

                if (objCredential != null)
                {
                    ManageCache.RemoveCredentialCache(objCredential.ObjectID, objCredential.CHUID);
                    
                    // A decoded PIN of 0 means the credential has no PIN, so there is no PIN-cache
                    // entry to remove.
                    if (objCredential.DecodedPIN != 0)
                    {
                        ManageCache.RemoveCredentialPinCache(objCredential.DecodedPIN);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, string.Format(CultureInfo.InvariantCulture, "Exception is  :{0}", ex.Message));               
            }
        }
        /// <summary>
        /// Updates a credential that is already cached, field by field. Credentials that are not in
        /// the cache are ignored, so a change never creates a cache entry.
        /// </summary>
        internal static void OnChanged(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call back from the LocalXfireEvent Queue CredentialObject - OnChanged");
            try
            {
                Credential objCredential = sender as Credential;
                ObjectChangedEventArgs objCredChangedArgs = args as ObjectChangedEventArgs;
                if (objCredential != null)
                {
                    var objCredentialCache = ManageCache.GetTkCredentialObject4MCache(objCredential.ObjectID);
                        
                    if (objCredentialCache != null)
                    {
                        objCredentialCache.AccessType = objCredential.AccessType;
                        objCredentialCache.IssueCode = (int)objCredential.IssueCode;
                        objCredentialCache.ChuidFormatID = objCredential.CHUIDFormatID;
                        objCredentialCache.CardNumber = objCredential.CardNumber;
                        objCredentialCache.FacilityCode = objCredential.FacilityCode;
                        objCredentialCache.ActivationDateTime = objCredential.ActivationDateTime;
                        objCredentialCache.ExpirationDateTime = objCredential.ExpirationDateTime;
                        objCredentialCache.Lost = objCredential.Lost;
                        objCredentialCache.Stolen = objCredential.Stolen;
                        objCredentialCache.Disabled = objCredential.Disabled;
                        if (objCredChangedArgs.Contains("PIN") && objCredentialCache.DecodedPIN != 0)
                        {
                            ManageCache.RemoveCredentialPinCache(objCredentialCache.DecodedPIN);
                        }
                        // The CHUID entry is always dropped, even when the CHUID did not change.
                        // The updated object is then passed back to AddorUpdateCredentialCache.
                        ManageCache.RemoveCredentialChuidCache(objCredentialCache.CHUID);
                        objCredentialCache.DecodedPIN = objCredential.DecodedPIN;
                        objCredentialCache.CHUID = objCredential.CHUID;
                        ManageCache.AddorUpdateCredentialCache(objCredentialCache);
                    }

                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception:  '{0}' occurred in the notification callback for CredentialObjectChanged", ex.Message));
            }
        }
        #endregion
    }
}
