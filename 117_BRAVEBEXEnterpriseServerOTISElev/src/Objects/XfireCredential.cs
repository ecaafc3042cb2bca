/*
 * Keeps a local credential cache in step with credential create, change and delete notifications
 * from the server connection. Initialize registers three callbacks, and each one only wraps its
 * sender and args in a LocalXfireEvents item and retries TryAdd on XfireEventsCollection until the
 * item is accepted. The cache work is done by OnCreated, OnChanged and OnDeleted, whose traces say
 * they are called from that local event queue. When a credential reports more than one change in
 * its transaction, OnCreated and OnDeleted park a CredentialSequence in a static map keyed by
 * transaction id. Once the expected count has arrived, SortCredentialObjectSequence replays the
 * batch in ProcessingOrder through OnCredentialCreated and OnCredentialDeleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using static BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.XfireEventsProcessing;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// This class is used to manage events from the credential object
    /// </summary>
    public class XFireCredential
    {

        /// <summary>
        /// Dictionary to simply adding credential from crossfire
        /// </summary>
        private static Dictionary<string, List<XFireCredential.CredentialSequence>> _credentialTransactionMap = new Dictionary<string, List<XFireCredential.CredentialSequence>>();

        /// <summary>
        /// Guards _credentialTransactionMap. It is held for both the insert and the replay, so one
        /// transaction's batch is fully applied to the cache before any other event can add to the
        /// map.
        /// </summary>
        private static readonly object _sortCredentialObjectLock = new object();

        /// <summary>
        /// One pending create or delete that belongs to a multi-change transaction. CreationFlag
        /// selects which object and args pair is used on replay, and the unused pair stays null.
        /// Instances sort by ProcessingOrder through CompareTo.
        /// </summary>
        internal sealed class CredentialSequence : IComparable
        {
            private bool _creationFlag = false;
            private object _creationObject = null;
            private LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs _creationArgs = null;
            private object _deletionObject = null;
            private LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs _deletionArgs = null;
            private int _processingOrder = 0;

            public bool CreationFlag
            {
                get
                {
                    return _creationFlag;
                }

                set
                {
                    _creationFlag = value;
                }
            }

            public object CreationObject
            {
                get
                {
                    return _creationObject;
                }

                set
                {
                    _creationObject = value;
                }
            }

            public LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs CreationArgs
            {
                get
                {
                    return _creationArgs;
                }

                set
                {
                    _creationArgs = value;
                }
            }

            public object DeletionObject
            {
                get
                {
                    return _deletionObject;
                }

                set
                {
                    _deletionObject = value;
                }
            }

            public LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs DeletionArgs
            {
                get
                {
                    return _deletionArgs;
                }

                set
                {
                    _deletionArgs = value;
                }
            }

            public int ProcessingOrder
            {
                get
                {
                    return _processingOrder;
                }

                set
                {
                    _processingOrder = value;
                }
            }

            /// <summary>
            /// Orders ascending by ProcessingOrder. For example, this = 3 and other = 1 returns 1,
            /// equal orders return 0, and a larger other order returns -1. A null obj also yields
            /// -1. A non-null object of another type throws InvalidCastException at the cast.
            /// </summary>
            public int CompareTo(object obj)
            {
                // Starts at -1 so that both the null case and the "other has a higher order" case
                // fall through to it unchanged.
                int ret = -1;
                CredentialSequence o = (CredentialSequence)obj;
                if (o != null)
                {
                    if (o.ProcessingOrder < _processingOrder)
                    {
                        ret = 1;
                    }
                    else if (o.ProcessingOrder == _processingOrder)
                    {
                        ret = 0;
                    }
                }
                return ret;
            }
        }


        /// <summary>
        /// RegisterCredentialCallbacks().
        /// </summary>
        /// <returns>void.</returns>
        public static void Initialize()
        {
            //If there is a created then it means that there is a new credential added to the system
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs),
                new String[] { typeof(Credential).FullName },
                new EventHandler(CredentialObjectCreated), 
                NotificationReturn.Immediately);

            //If there is a change in the credential object then we need to update the cache
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs),
                new String[] { typeof(Credential).FullName },
                new EventHandler(CredentialObjectChanged), 
                NotificationReturn.Immediately);

            //If there is a change happening to the Credential object or the Credential object being deleted then we need to modify the cache
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs),
                new String[] { typeof(Credential).FullName },
                new EventHandler(CredentialObjectDeleted), 
                NotificationReturn.ImmediatelyAndWaitForCallbackCompletion);
        }

        /// <summary>
        /// UnregisterCredentialCallbacks().
        /// </summary>
        /// <returns>void.</returns>
        public static void Uninitialize()
        {
            // Fresh EventHandler instances are passed here. Delegates over the same static method
            // compare equal, so these can match the ones created in Initialize.
            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs),
                new EventHandler(CredentialObjectCreated));
            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs),
                new EventHandler(CredentialObjectChanged));
            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs),
                new EventHandler(CredentialObjectDeleted));

        }
        /// <summary>
        /// private static void CredentialObjectCreated(object sender, System.EventArgs args)
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="args">EventArgs args</param>
        private static void CredentialObjectCreated(object sender, System.EventArgs args)
        {
            // Runs on the notification thread and does no cache work itself. It only hands the
            // event to the local queue as a CredentialCreated item.
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received XFire Call back for New CredentialObjectCreated");
            bool result = false;

            // Keeps calling TryAdd until it returns true, so the event is never dropped. The
            // callback does not return until the queue accepts the item.
            while (!result)
            {

                result = XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.CredentialCreated

                });
            }
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "XFire Call back for CredentialObjectCreated - added to the Queue");
        }


        /// <summary>
        /// private static void CredentialObjectChanged(object sender, System.EventArgs args)
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="args">EventArgs args</param>
        private static void CredentialObjectChanged(object sender, System.EventArgs args)
        {
            // Same hand-off as the created callback, but tagged CredentialUpdated, which later
            // leads to OnChanged.
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received XFire Call back for CredentialObjectChanged");
            bool result = false;

            // Retries until the queue accepts the item, so the change is not lost.
            while (!result)
            {

                result = XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.CredentialUpdated

                });
            }
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "XFire Call back for CredentialObjectChanged - added to the Queue");

        }

        /// <summary>
        /// private static void CredentialObjectDeleted(object sender, System.EventArgs args)
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="args">EventArgs args</param>
        private static void CredentialObjectDeleted(object sender, System.EventArgs args)
        {
            // Same hand-off, tagged CredentialDeleted. Unlike create and change, this callback is
            // registered with ImmediatelyAndWaitForCallbackCompletion.
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received XFire Call back for CredentialObjectDeleted");
            bool result = false;

            // Retries TryAdd until it succeeds, as in the other two callbacks.
            while (!result)
            {

                result = XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.CredentialDeleted

                });
            }
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "XFire Call back for CredentialObjectDeleted - added to the Queue");
        }


        /// <summary>
        /// OnCreated()
        /// </summary> 
        internal static void OnCreated(object sender, System.EventArgs args)
        {
            // Decides whether a created credential is applied at once or held until the rest of
            // its transaction arrives. Nothing happens when the sender is not a Credential or the
            // args are not ObjectCreatedEventArgs.
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received Call back from the LocalXfireEvent Queue CredentialObject - OnCreated");
            try
            {
                int total = 0;
                int order = 0;
                Credential cred = sender as Credential;
                if (cred != null)
                {

                    // A missing change count defaults to 1, which counts as a single change, and a
                    // missing ProcessingOrder defaults to 0. A value that is not an int throws at
                    // the cast, and the catch below only traces it.
                    total = ((int?)(object)cred["NumberOfChangesThisTransaction"]).GetValueOrDefault(1);
                    order = ((int?)(object)cred["ProcessingOrder"]).GetValueOrDefault();
                    // Batching is used only when the transaction carries two or more changes. A
                    // count of 0 or 1 goes straight to OnCredentialCreated.
                    bool bUseSorting = total > 1 ? true : false;

                    LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs castArgs = args as LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs;

                    if (castArgs != null)
                    {
                        // The credential's own TransactionIdentifier wins. The one in the event
                        // args is used only when that property is null.
                        string transactionId = cred["TransactionIdentifier"] != null ? (string)(object)cred["TransactionIdentifier"] : (string)castArgs.TransactionIdentifier;
                        if (Diagnostics.TraceXfireCallback)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                           "Credential.OnCreated transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.",
                           transactionId, cred["ObjectID"], total, order));
                        }

                        // For example, with total = 3 and order = 2, this create is stored under
                        // its transaction id and stays there until three entries for that id
                        // exist.
                        if (bUseSorting)
                        {
                            CredentialSequence seq = new CredentialSequence
                            {
                                CreationFlag = true,
                                CreationObject = sender,
                                CreationArgs = castArgs,
                                ProcessingOrder = order

                            };
                            SortCredentialObjectSequence(transactionId, total, seq);
                        }
                        else
                        {
                            // Single-change path: the original sender and args go straight to the
                            // cache update, skipping the sequence map.
                            OnCredentialCreated(sender, args);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a bad cast of the transaction properties, is only traced,
                // and the event is dropped.
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.OnCreated got exception as {0}.", e.Message));
            }
        }


        /// <summary>
        /// OnDeleted()
        /// Transaction nodes are sorted before real creation processing
        /// </summary>
        internal static void OnDeleted(object sender, EventArgs args)
        {
            // Mirror of OnCreated for deletions. Here the sender is read as a CoreDSO, not a
            // Credential, and a non-CoreDSO sender is ignored.
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received Call back from the LocalXfireEvent Queue CredentialObject - OnDeleted");
            try
            {
                CoreDSO dso = sender as CoreDSO;
                if (dso == null)
                {
                    return;
                }

                int total = 0;
                int order = 0;
                // Missing values fall back to the same defaults that OnCreated uses.
                order = ((int?)(object)dso["ProcessingOrder"]).GetValueOrDefault();
                // Uses the same defaults as OnCreated: a missing count means a single change, and
                // a missing order means 0.
                total = ((int?)(object)dso["NumberOfChangesThisTransaction"]).GetValueOrDefault(1);

                LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs castArgs = args as LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs;
                // The transaction id from the DSO is preferred. When that is null, the id is read
                // from the deletion args.
                string transactionId = dso["TransactionIdentifier"] != null ? (string)dso["TransactionIdentifier"] : castArgs.TransactionIdentifier;

                if (Diagnostics.TraceXfireCallback && castArgs != null)
                {
                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                            "CredentialObject.ProcessObjectDeleted transaction ID = {0}, objectID = {1}, total transaction = {2}, processing order = {3}.",
                                 transactionId, dso["ObjectID"], total, order));
                }

                // A count above 1 sends the delete into the same per-transaction list as creates,
                // so a create and a delete of one transaction replay in ProcessingOrder.
                if (total > 1)
                {
                    CredentialSequence seq = new CredentialSequence
                    {
                        CreationFlag = false,
                        DeletionObject = sender,
                        DeletionArgs = castArgs,
                        ProcessingOrder = order

                    };

                    // The sequence is handed over only when the args are ObjectDeletedEventArgs.
                    // Otherwise this delete is not added to the transaction's list, so that list
                    // falls one short of its total.
                    if (castArgs != null)
                    {
                        SortCredentialObjectSequence(transactionId, total, seq);
                    }
                }
                else
                {
                    // Single-change deletes remove the credential from the cache immediately.
                    OnCredentialDeleted(sender, args);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.OnDeleted got exception as {0}.", e.Message));
            }
        }

        /// <summary>
        /// Collects the entries of one transaction and, when the last one arrives, replays them all
        /// in order. For example, with total = 2, a delete with order 1 followed by a create with
        /// order 0 sorts to [create, delete], and both are applied on the second call.
        /// </summary>
        private static void SortCredentialObjectSequence(string transactionIdentifier, int total, CredentialSequence obj)
        {
            try
            {
                bool bReady = false;
                List<CredentialSequence> seqList = null;
                lock (_sortCredentialObjectLock)
                {
                    // The first entry of a transaction creates its list.
                    if (!_credentialTransactionMap.ContainsKey(transactionIdentifier))
                    {
                        _credentialTransactionMap[transactionIdentifier] = new List<CredentialSequence>();
                    }

                    // Contains falls back to reference equality, because CredentialSequence does
                    // not override Equals. Only re-adding the very same instance is skipped, and
                    // each caller builds a new instance.
                    if (!_credentialTransactionMap[transactionIdentifier].Contains(obj))
                    {
                        _credentialTransactionMap[transactionIdentifier].Add(obj);
                        // Re-sorting after every add keeps the list ascending by ProcessingOrder.
                        // List.Sort is not stable, so entries with equal orders may end up in
                        // either order.
                        _credentialTransactionMap[transactionIdentifier].Sort();
                    }
                    // The batch is released only when the count equals total exactly. Until then,
                    // entries wait in the map.
                    if (_credentialTransactionMap[transactionIdentifier].Count == total)
                    {
                        bReady = true;
                        seqList = _credentialTransactionMap[transactionIdentifier];
                        // The list is taken out of the map before replay, so a later event with
                        // the same transaction id starts a new, empty list.
                        _credentialTransactionMap.Remove(transactionIdentifier);

                        if (Diagnostics.TraceXfireCallback)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                           "CredentialObject.SortCredentialObjectSequence transaction ID = {0}, pair count = {1}, total count = {2}.",
                           transactionIdentifier, total, _credentialTransactionMap.Count));
                        }
                    }

                    // Replay happens inside the lock, so a create or delete from another
                    // transaction cannot interleave with this batch's cache updates.
                    if (bReady)
                    {
                        foreach (CredentialSequence credSequence in seqList)
                        {
                            if (credSequence.CreationFlag)
                            {
                                // Created entries carry the Credential and ObjectCreatedEventArgs
                                // that OnCreated stored.
                                OnCredentialCreated(credSequence.CreationObject, credSequence.CreationArgs);
                            }
                            else
                            {
                                // Deleted entries carry the CoreDSO sender and
                                // ObjectDeletedEventArgs that OnDeleted stored.
                                OnCredentialDeleted(credSequence.DeletionObject, credSequence.DeletionArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception part-way through the replay stops the remaining entries of the
                // batch, because the list has already been removed from the map.
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "CredentialObject.SortCredentialObjectSequence got exception as {0}.", e.Message));
            }
        }


        /// <summary>
        /// internal static void OnCredentialCreated(object sender, System.EventArgs args)
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="args">EventArgs args</param>
        internal static void OnCredentialCreated(object sender, System.EventArgs args)
        {
            // Adds the created credential to the credential cache. Before that, it makes sure the
            // owning personnel is cached, and loads the personnel and its clearance pairs from the
            // server when the cache misses.
            try
            {

                // A sender that is not a Credential skips both blocks, so nothing is cached.
                Credential objCreateCredential = sender as Credential;
                if (objCreateCredential != null)
                {

                    Trace.WriteLineIf(Diagnostics.TraceXfireCallback,
                           string.Format(CultureInfo.InvariantCulture,
                           "Added Credential{0} to Cache and total credentials in Cache are:{1}",
                     objCreateCredential.GUID,
                     ManageCache.CredentialCacheDictionary.Count));
                    //In case the created credential doesnt exist in the cache because the Personnel was never created. Or 
                    //theres something wrong with the message being sent by crossire

                    OtisPersonnelObject personnel = ManageCache.GetOtisPersonnelObject4MCache(objCreateCredential.PersonnelID);

                    // A cache miss on the personnel falls back to a server lookup by the
                    // credential's PersonnelID.
                    if (personnel == null)
                    {
                        Trace.WriteLineIf(Diagnostics.TraceXfireCallback, string.Format(CultureInfo.InvariantCulture, "Didn't find Personnel object for Credential{0} in Cache and will look into DB", objCreateCredential.GUID));
                        //we cant use the credential.Personnel object for some reason, so we will be fetching the personnel object for the guid
                        //There is a probability that the time the credential object is created in the filter the personnel pointed to it's not created
                        //in which case we wont be able to add to the mapping. 
                        Personnel objPersonnel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Personnel), objCreateCredential.PersonnelID)) as Personnel;
                        if (objPersonnel != null)
                        {
                            // The server Personnel is copied into an OtisPersonnelObject with the
                            // same fields that OnPersonnelObjectCreated uses, then added to the
                            // personnel cache.
                            personnel = new OtisPersonnelObject(
                                      objPersonnel.ObjectID,
                                      objPersonnel.Name,
                                      objPersonnel.PIN,
                                      objPersonnel.DecodedPIN,
                                      objPersonnel.Disabled,
                                      objPersonnel.Noticed,
                                      objPersonnel.AlternateShunt,
                                      objPersonnel.ObjectKey);
                            // add this to cache if cache misses..
                            ManageCache.AddorUpdatePersonnelCache(personnel);


                            // On that first load, every personnel-clearance pair for this
                            // personnel id is also fetched and added to the pair cache, so the new
                            // personnel's clearances are present.
                            DataServiceCollection pairResults = ClientServerConnection.Instance.FindCollection(
                                                                               typeof(PersonnelClearancePairBase),
                                                                               "PersonnelId = ?",
                                                                               new object[] { personnel.ObjectID }) as DataServiceCollection;
                            if (pairResults == null)
                            {
                                Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "PersonnelClearancePairObjectCreated- Didn't find any pcpair for personnelid in DB as well" + personnel.ObjectID.ToString());
                            }
                            else
                            {
                                foreach (PersonnelClearancePairBase pair in pairResults)
                                {
                                    // Null entries in the returned collection are skipped.
                                    if (pair != null)
                                    {
                                        ManageCache.AddorUpdatePcPairCache(pair.PersonnelID, pair.ClearanceID);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Trace.WriteLineIf(Diagnostics.TraceXfireCallback,
                               string.Format(CultureInfo.InvariantCulture,
                               "Didn't find Personnel object for Credential{0} in DB as well and would not be added to Cache  for Processing",
                               objCreateCredential.GUID));
                            // When the personnel exists neither in the cache nor on the server,
                            // the credential is left out of the cache entirely.
                            return;
                        }
                    }
                }

                // Reached only when the personnel was already cached or was just loaded.
                if (objCreateCredential != null)
                {
                    // The cached credential copies the Credential's fields into a new
                    // OtisCredentialObject, and AddorUpdateCredentialCache stores it.
                    ManageCache.AddorUpdateCredentialCache(
                           new OtisCredentialObject(
                           objCreateCredential.ObjectID,
                           objCreateCredential.PersonnelID,
                              objCreateCredential.GUID,
                              objCreateCredential.AccessType,
                              objCreateCredential.CHUIDFormatID,
                     objCreateCredential.FacilityCode,
                            objCreateCredential.CardNumber,
                            objCreateCredential.IssueCode,
                     objCreateCredential.DecodedPIN,
                            objCreateCredential.ActivationDateTime,
                            objCreateCredential.ExpirationDateTime,
                            objCreateCredential.Stolen,
                            objCreateCredential.Lost,
                            objCreateCredential.Disabled,
                            objCreateCredential.LastModifiedTime,
                            objCreateCredential.Active,
                     objCreateCredential.IsExp,
                     objCreateCredential.DisabledByInactivity,
                              objCreateCredential.CHUID));
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is traced and the credential stays uncached.
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception:  '{0}' occurred in the notification callback for CredentialObjectCreated", ex.Message));
            }
        }


        /// <summary>
        /// internal static void OnCredentialDeleted(object sender, System.EventArgs args)
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="args">EventArgs args</param>
        internal static void OnCredentialDeleted(object sender, System.EventArgs args)
        {
            try
            {
                // The sender must be a CoreDSO. Otherwise ds is null, the next call throws, and
                // the failure is traced only when TraceXfireCallback is set.
                CoreDSO ds = sender as CoreDSO;
                Credential objActualCredential = ds.ToDataServiceObject() as Credential;
                if (objActualCredential != null)
                {
                    // The entry is removed by both ObjectID and CHUID.
                    ManageCache.RemoveCredentialCache(objActualCredential.ObjectID,objActualCredential.CHUID);

                    // A DecodedPIN of 0 is treated as "no PIN", so the PIN cache is touched only
                    // for non-zero values.
                    if (objActualCredential.DecodedPIN != 0)
                    {
                        ManageCache.RemoveCredentialPinCache(objActualCredential.DecodedPIN);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.TraceXfireCallback, string.Format(CultureInfo.InvariantCulture, "Exception is  :{0}", ex.Message));
            }
        }





        /// <summary>
        /// private static void OnChanged(object sender, System.EventArgs args)
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="args">EventArgs args</param>
        internal static void OnChanged(object sender, System.EventArgs args)
        {
            // Updates an already cached credential in place from the changed Credential.
            // Credentials that are not in the cache are ignored, so a change never adds a new
            // entry.
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received Call back from the LocalXfireEvent Queue CredentialObject - OnChanged");
            try
            {
                LanneDex.NextGen.Common.SecurityObjects.Credential credObj = sender as LanneDex.NextGen.Common.SecurityObjects.Credential;
                // castArgs is dereferenced below without a null check. Args of another type throw
                // there, and the exception is only traced.
                ObjectChangedEventArgs castArgs = args as ObjectChangedEventArgs;

                if (credObj != null)
                {
                    //Get the match from cache if exists, if not return credentials. 
                    OtisCredentialObject otisChanged = ManageCache.GetOtisCredentialObject4MCache(credObj.ObjectID);

                    // A cache miss ends the handler silently. A credential that has never been
                    // cached is not added on change.
                    if (otisChanged != null)
                    {
                        //update all fields that could be changed..
                        otisChanged.AccessType = credObj.AccessType;
                        // IssueCode is cast to int to fit the cached object's field type.
                        otisChanged.IssueCode = (int)credObj.IssueCode;
                        otisChanged.ChuidFormatID = credObj.CHUIDFormatID;
                        otisChanged.CardNumber = credObj.CardNumber;
                        otisChanged.FacilityCode = credObj.FacilityCode;
                        otisChanged.ActivationDateTime = credObj.ActivationDateTime;
                        otisChanged.ExpirationDateTime = credObj.ExpirationDateTime;
                        otisChanged.Lost = credObj.Lost;
                        otisChanged.Stolen = credObj.Stolen;
                        otisChanged.Disabled = credObj.Disabled;
                        otisChanged.DisabledByInactivity = credObj.DisabledByInactivity;

                        //intel data does not get flushed out, and machine data is a store server set value in client cache only so we wont update that value..

                        if (castArgs.Contains("PIN"))
                        {
                            // When the change set includes PIN, the old PIN is removed from the
                            // PIN cache before it is overwritten. As in OnCredentialDeleted, 0
                            // means there is no PIN to remove.
                            if (otisChanged.DecodedPIN != 0)
                            {
                                ManageCache.RemoveCredentialPinCache(otisChanged.DecodedPIN);
                            }

                        }

                        // MAY have to remove if we can't depend on intel code not changing.
                        ManageCache.RemoveCredentialChuidCache(otisChanged.CHUID);


                        // The new PIN and CHUID are assigned only after the old ones have been
                        // removed from their lookup caches. Reversing this order would remove the
                        // new keys and leave the old ones behind.
                        otisChanged.DecodedPIN = credObj.DecodedPIN;
                        otisChanged.CHUID = credObj.CHUID;


                        // Re-stores the updated object, which registers it under its new PIN and
                        // CHUID values.
                        ManageCache.AddorUpdateCredentialCache(otisChanged);

                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure leaves the cached credential with whatever fields were assigned
                // before the exception.
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception:  '{0}' occurred in the notification callback for CredentialObjectChanged", ex.Message));
            }
        }
    }
}
