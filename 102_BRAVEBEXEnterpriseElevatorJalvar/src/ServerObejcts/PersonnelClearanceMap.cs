/*
 * Keeps elevator systems in step with personnel, clearance and credential data. Initialize
 * subscribes handlers to create, delete and change notices for Personnel, PersonnelClearancePair
 * and Credential objects, and Uninitialize removes the same handlers. Each handler decides whether
 * the change concerns an elevator system, raises PersonnelCrudEvent with an add/update or remove
 * notice, and often calls CLMPacketDispatching. That method rebuilds the per-elevator landing
 * matrices for the person from all of their clearances. Pair events that are part of a larger
 * transaction are held in a static map keyed by transaction identifier, guarded by
 * _sortpcObjectLock, and replayed in sorted order only once the whole transaction has arrived.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using System.Diagnostics.CodeAnalysis;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    /// <summary>
    /// Handles anything related to personnel clearance pair, clearance, landing matrix, etc.
    /// </summary>
    public class PersonnelClearanceMap
    {
        #region Members

        /// <summary>
        /// contains the objects of type Personnel
        /// </summary>
        private static List<Personnel> objectMap = new List<Personnel>();

        /// <summary>
        /// Dictionary to map the Personnel-Clearance-Credential Events.
        /// </summary>
        private static Dictionary<string, List<PersonnelClearanceSequence>> _personnelClearanceTransactionMap = new Dictionary<string, List<PersonnelClearanceSequence>>();

        /// <summary>
        /// SortPCObjectLock object locks the _sortpcObjectLock.
        /// </summary>
        private static readonly object _sortpcObjectLock = new object();

        #endregion Members

        #region Methods

        /// <summary>
        /// Raised only through OnPersonnelCrudEvent. IsDelete false means the person should be
        /// added or refreshed, and true means they should be removed. PCPairClearanceID is set only
        /// when one specific clearance caused the notice, as in pair creation, pair deletion and
        /// personnel deletion. Other notices leave it at its default.
        /// </summary>
        public event EventHandler<PersonnelCrudEventArgs> PersonnelCrudEvent;

        /// <summary>
        /// Overloaded method to get the list of personnel.
        /// </summary>
        /// <returns>Unsorted personnel list.</returns>
        public static Personnel[] GetAllPersonnel(int esObjectID)
        {
            // Narrows the data in four queries, each fed by the previous result. First come the
            // clearance IDs for the elevator object esObjectID. Next come the pairs holding those
            // clearances, then the credentials of those pairs' personnel, keeping only usable
            // credentials. Last come the personnel themselves, keeping only those not disabled.
            // For example, clearances {5, 7} might lead to pairs for persons {20, 21}. If only
            // person 20 has a usable credential, only person 20 is loaded, and person 20 is
            // returned only if not disabled.
            try
            {
                lock (objectMap)
                {
                    Helper.WriteTraceLog("Call is in GetAllPersonnel");
                    // The returned collection supplies the ClearanceID values for the next IN
                    // query. A null result ends the method with null.
                    var pIDs = JalvaroClearanceMap.FindAllJalvaroClearance(esObjectID);
                    if (pIDs != null)
                    {
                        // Builds an IN query that selects every PersonnelClearancePair whose
                        // ClearanceID appears in pIDs.
                        var pCPairCrit = new CollectionCriteria
                        {
                            TypeFullName = typeof (PersonnelClearancePair).FullName,
                            InStatementInfo = new InStatementInfo
                            {
                                InStatementPropertyName = "ClearanceID",
                                InStatementType = typeof (PersonnelClearancePair).FullName,
                                InStatementValues = pIDs.ToArray()
                            }
                        };
                        var pCPairDsc = ClientServerConnection.Instance.FindCollection(pCPairCrit) as DataServiceCollection;

                        // A null or empty pair collection gives null rather than an empty array.
                        if (pCPairDsc != null && pCPairDsc.Count > 0)
                        {
                            pCPairDsc.LoadContainerOnEnumeration = false;
                            // Deferred projection of each pair's PersonnelID, evaluated by ToArray
                            // in the credential criteria below. A person holding several matching
                            // clearances appears more than once, which does not change the rows an
                            // IN list selects.
                            var pcIDs = from a in pCPairDsc.ToShellArray() select a["PersonnelID"];
                            var credCrit = new CollectionCriteria
                                {
                                    TypeFullName = typeof(Credential).FullName,
                                    InStatementInfo = new InStatementInfo
                                        {
                                            InStatementPropertyName = "PersonnelID",
                                            InStatementType = typeof(Credential).FullName,
                                            InStatementValues = pcIDs.ToArray()
                                        }
                                };
                            var credColl = ClientServerConnection.Instance.FindCollection(credCrit) as DataServiceCollection;
                            if (credColl != null && credColl.Count > 0)
                            {
                                credColl.LoadContainerOnEnumeration = false;
                                // Convert.ToBoolean(0) is false, so a credential is kept only when
                                // Disabled, Lost, Stolen, IsExp and DisabledByInactivity are all
                                // false. A person with one lost card and one valid card is still
                                // kept through the valid card. A person whose only card is expired
                                // is dropped.
                                var perIds = (credColl.Cast<Credential>().ToList().Where(cred => cred.Disabled == Convert.ToBoolean(0) && cred.Lost == Convert.ToBoolean(0)
                                             && cred.Stolen == Convert.ToBoolean(0) && cred.IsExp == Convert.ToBoolean(0)
                                             && cred.DisabledByInactivity == Convert.ToBoolean(0))
                                             .Select(a => a["PersonnelID"])).ToArray();
                                // When no usable credential remains, control falls through to the
                                // return null after this block.
                                if (perIds.Any())
                                {
                                    var PerCriteria = new CollectionCriteria
                                        {
                                            TypeFullName = typeof(Personnel).FullName,
                                            InStatementInfo = new InStatementInfo
                                                {
                                                    InStatementPropertyName = "ObjectID",
                                                    InStatementType = typeof(Personnel).FullName,
                                                    InStatementValues = perIds.ToArray()
                                                },
                                        };
                                    var perColl = ClientServerConnection.Instance.FindCollection(PerCriteria) as DataServiceCollection;
                                    if (perColl != null && perColl.Count > 0)
                                    {
                                        perColl.LoadContainerOnEnumeration = false;
                                        // The last filter drops disabled personnel. The result
                                        // replaces the whole static list, so objectMap holds only
                                        // the outcome of the most recent call that reached this
                                        // point.
                                        objectMap = (from Personnel person in perColl 
                                                    where person.Disabled == Convert.ToBoolean(0) 
                                                    select person).ToList();
                                        return objectMap.ToArray();
                                    } 
                                }
                            }
                            // Every empty or missing step ends in null, never in an empty array,
                            // so callers must test for null.
                            return null;
                        }
                        return null;
                    }
                    return null;
                }
            }
            catch (DataServiceException e)
            {
                // Only DataServiceException is caught here. It is written to the error and trace
                // logs and the method then returns null. Other exception types propagate to the
                // caller.
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.GetAllPersonnel()." +
                                                                 "Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }

            return null;
        }


        /// <summary>
        /// Initialize the PersonnelClearance registering for events for each object.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Personnel create, delete and change notices go to ObjectCreationHandler,
                // ObjectDeletionHandler and ObjectChangeHandler.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectCreatedEventArgs),
                                                                           new[]
                                                                               {typeof (Personnel).FullName},
                                                                           ObjectCreationHandler, NotificationReturn.Once);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectDeletedEventArgs),
                                                                           new[]
                                                                               {typeof (Personnel).FullName},
                                                                           ObjectDeletionHandler, NotificationReturn.Once);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectChangedEventArgs),
                                                                           new[]
                                                                               {typeof (Personnel).FullName},
                                                                           ObjectChangeHandler, NotificationReturn.Once);
                // Pair creation and deletion notices go to handlers that either act at once or
                // buffer the pair through SortPersonnelClearanceObjectSequence.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectCreatedEventArgs),
                                                                           new[]
                                                                               {
                                                                                   typeof (PersonnelClearancePair).
                                                                                       FullName
                                                                               },
                                                                           OnPersonnelClearancePairObjectCreated);

                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectDeletedEventArgs),
                                                                           new[]
                                                                               {
                                                                                   typeof (PersonnelClearancePair).
                                                                                       FullName
                                                                               },
                                                                           OnPersonnelClearancePairObjectDeleted);

                // Credential creation and deletion share
                // UpdatePersonnelToESOnCredentialInsertDelete, which differs between the two only
                // by its isDeleted flag.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectCreatedEventArgs),
                                                                           new[]
                                                                               {typeof (Credential).FullName},
                                                                           OnCredentialObjectCreated,NotificationReturn.Once);

                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectDeletedEventArgs),
                                                                           new[]
                                                                               {typeof (Credential).FullName},
                                                                           OnCredentialObjectDeleted, NotificationReturn.Once);
                // Credential property changes go to ObjectCredentialChangeHandler, which inspects
                // which properties changed.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs),
                                                                           new[]
                                                                               {
                                                                                   typeof(Credential).FullName
                                                                               },
                                                                           ObjectCredentialChangeHandler, NotificationReturn.Once);
            }
            catch (DataServiceException e)
            {
                // The registrations run in sequence inside one try. A DataServiceException on one
                // call skips every later registration, while those already made stay in place.
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.Initialize()." +
                                                                 "Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }
        }

        /// <summary>
        /// Uninitialize the PersonnelClearance registering for events for each object.
        /// </summary>
        public void Uninitialize()
        {
            // Removes the same eight handlers, each under the event args type it was registered
            // with. This call sits outside any try, so a failure here propagates to the caller.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof (ObjectCreatedEventArgs),
                                                                     ObjectCreationHandler);

            ClientServerConnection.Instance.UnregisterClientCallback(typeof (ObjectDeletedEventArgs),
                                                                     ObjectDeletionHandler);

            ClientServerConnection.Instance.UnregisterClientCallback(typeof (ObjectChangedEventArgs),
                                                                     ObjectChangeHandler);

            ClientServerConnection.Instance.UnregisterClientCallback(typeof (ObjectCreatedEventArgs),
                                                                     OnPersonnelClearancePairObjectCreated);

            ClientServerConnection.Instance.UnregisterClientCallback(typeof (ObjectDeletedEventArgs),
                                                                     OnPersonnelClearancePairObjectDeleted);

            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs),
                                                                     OnCredentialObjectCreated);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs),
                                                                     OnCredentialObjectDeleted);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs),
                                                                     ObjectCredentialChangeHandler);
        }

        /// <summary>
        /// Used to determine if a credential is added after change state.
        /// </summary>
        /// <param name="sender">Credential object.</param>
        /// <param name="credArgs">contains the args, which has the transactionType.</param>
        private void OnCredentialObjectCreated(object sender, EventArgs credArgs)
        {
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.OnCredentialObjectCreated()"));
            // A created credential is passed as not deleted. The person therefore always gets an
            // add/update notice and a landing matrix dispatch.
            UpdatePersonnelToESOnCredentialInsertDelete(sender, credArgs, false);
        }

        /// <summary>
        /// Used to determine if credential is deleted after change state.
        /// </summary>
        /// <param name="sender">Credential object.</param>
        /// <param name="credArgs">contains the args, which has the transactionType.</param>
        private void OnCredentialObjectDeleted(object sender, EventArgs credArgs)
        {
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.OnCredentialObjectDeleted()"));
            // A deleted credential may turn into a remove notice, depending on whether the person
            // still has other credentials.
            UpdatePersonnelToESOnCredentialInsertDelete(sender, credArgs, true);
        }

        /// <summary>
        /// Handles the insert and delete events for personnel received from from SQL with the change state,credential objects.
        /// </summary>
        /// <param name="sender">Has the credential object.</param>
        /// <param name="credArgs">Event handler args.</param>
        /// <param name="isDeleted">Whether it is delete operation or not.</param>
        private void UpdatePersonnelToESOnCredentialInsertDelete(object sender, EventArgs credArgs, bool isDeleted)
        {
            // Resolves the credential's Personnel. It then raises one notice and, unless that
            // notice removes the person, rebuilds their landing matrices. A sender that is not a
            // Credential, or a credential with no Personnel, is ignored.
            try
            {
                if (sender != null)
                {
                    var credentialObject = sender as Credential;
                    if (credentialObject != null)
                    {
                        var personnelObject = credentialObject.Personnel as Personnel;
                        if (personnelObject != null)
                        {
                            // Starts as an add/update notice. Only the deletion path below can
                            // switch it to a remove notice.
                            var personnelCrudEventArgs = new PersonnelCrudEventArgs
                                {
                                    IsDelete = false,
                                    PersonnelRecord = personnelObject
                                };
                            if (isDeleted)
                            {
                                var perLst = new object[] {personnelObject.ObjectID};
                                // After a deletion, re-reads the credentials still stored for this
                                // person. For example, a person with two cards who loses one still
                                // has one card, so IsDelete stays false and matrices are
                                // dispatched. Deleting the last card leaves none, so IsDelete
                                // becomes true.
                                var credColl = ClientServerConnection.Instance.FindCollection(typeof(Credential),"PersonnelId = ?",perLst) as DataServiceCollection;
                                if(credColl == null || (credColl!= null && credColl.Count == 0))
                                {
                                    personnelCrudEventArgs.IsDelete = true;
                                }
                            }
                            // The notice is raised before any dispatch, so subscribers see the
                            // person's state before new matrices are sent.
                            OnPersonnelCrudEvent(personnelCrudEventArgs);
                            //Send CLM to Elevator, when Credential is created or deleted.
                            if (!personnelCrudEventArgs.IsDelete)
                            {
                                // No matrices are rebuilt for a person being removed.
                                CLMPacketDispatching(personnelObject.ObjectID);
                            }
                        }
                    }
                }
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is caught and logged. Other exceptions reach the data
                // service callback.
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.UpdatePersonnelToESOnCredentialInsertDelete()." +
                                 "Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }
        }
        
        /// <summary>
        /// find the clearance from JalvaroClearanceObject based on clearance object id for the received event
        /// </summary>
        /// <param name="ObjClearanceID">clearance object id from the event received</param>
        /// <returns>the jalvaro clearance object</returns>
        public static JalvaroClearanceObject[] FindClearanceMapfromElevator(int ObjClearanceID)
        {
            // Looks up JalvaroClearanceObject rows whose ClearanceID equals the given ID. Callers
            // treat a non-null result as proof that the clearance is configured for an elevator
            // system. An empty result becomes null.
            var propertyNames = new[] { "ClearanceID" };
            var propertyValues = new object[] {ObjClearanceID};
            var clmColl = ClientServerConnection.Instance.FindCollection(typeof(JalvaroClearanceObject), "ClearanceID = ?",propertyValues,propertyNames)as DataServiceCollection;
            if (clmColl != null && clmColl.Count > 0)
            {
                return (clmColl.Cast<JalvaroClearanceObject>().ToArray());
            }
            return null;
        }

        /// <summary>
        /// find the clearance from JalvaroClearanceMatrixObject based on clearance object id for the received event
        /// </summary>
        /// <param name="ObjClearanceID">clearance object id from the event received</param>
        /// <returns>the jalvaro clearance matrix object</returns>
        public static JalvaroClearanceLandingMatrixObject[] FindClearanceMapfromCLM(int ObjClearanceID)
        {
            // Same pattern for landing matrix rows, matched on their ClearanceIndex column against
            // the given clearance ID. The pair handlers pass the pair's ClearanceID here, and a
            // non-null result means at least one landing matrix uses that clearance.
            var propertyNames = new[] { "ClearanceIndex" };
            var propertyValues = new object[] { ObjClearanceID };
            var clmColl = ClientServerConnection.Instance.FindCollection(typeof(JalvaroClearanceLandingMatrixObject), "ClearanceIndex = ?", propertyValues, propertyNames) as DataServiceCollection;
            if (clmColl != null && clmColl.Count > 0)
            {
                return (clmColl.Cast<JalvaroClearanceLandingMatrixObject>().ToArray());
            }
            return null;
        }

        /// <summary>
        /// Handles the delete events received from SQL  for the PersonnelClearancePair tables.
        /// </summary>
        /// <param name="sender">The PersonnelClearancePair object.</param>
        /// <param name="args">The event arguments.</param>
        private void OnPersonnelClearancePairObjectDeleted(object sender, EventArgs args)
        {
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.OnPersonnelClearancePairObjectDeleted()"));
            // Anything other than a CoreDSO sender is ignored, because the transaction fields
            // below are read through its indexer.
            var source = sender as CoreDSO;
            if (source == null)
            {
                return;
            }

            var total = 0;
            var processingOrder = 0;

            var objectDeleted = args as ObjectDeletedEventArgs;

            // A missing ProcessingOrder counts as 0. A missing NumberOfChangesThisTransaction
            // counts as 1, which sends the deletion down the immediate path.
            processingOrder = source["ProcessingOrder"] == null ? 0 : (int)source["ProcessingOrder"];
            total = source["NumberOfChangesThisTransaction"] == null ? 1 : (int)source["NumberOfChangesThisTransaction"];
            // A deletion that is part of a larger transaction is buffered and only handled when
            // its whole transaction has arrived. A lone deletion is handled at once in the else
            // branch.
            if (total > 1)
            {
                // The buffered record keeps the raw sender and args. CreationFlag false makes the
                // replay in SortPersonnelClearanceObjectSequence take its deletion branch.
                var personnelClearanceSequenceObject = new PersonnelClearanceSequence();
                personnelClearanceSequenceObject.CreationFlag = false;
                personnelClearanceSequenceObject.DeletionObject = sender;
                personnelClearanceSequenceObject.DeletionArgs = objectDeleted;
                personnelClearanceSequenceObject.ProcessingOrder = processingOrder;

                // The transaction identifier comes from the args. When the args are not
                // ObjectDeletedEventArgs, the record is not buffered and the deletion is not
                // handled.
                if (objectDeleted != null)
                {
                    SortPersonnelClearanceObjectSequence(
                        objectDeleted.TransactionIdentifier, total,
                        personnelClearanceSequenceObject, source);

                }
            }
            else
            {
                // The lone deletion is handled in three steps: an update notice, then a matrix
                // dispatch, then a remove notice for the clearance.
                var pCPair = source.ToDataServiceObject() as PersonnelClearancePair;
                if (pCPair != null)
                {
                    var personnel = pCPair.Personnel as Personnel;
                    if (personnel != null)
                    {
                        // A non-blank string from CheckIfPersonnelMappedToElevatorSystem means the
                        // person is mapped to an elevator system. The same value gates both the
                        // update notice and the dispatch below.
                        var perMappedToES = JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(personnel.ObjectID);
                        if (!string.IsNullOrWhiteSpace(perMappedToES))
                        {
                            // The add/update notice refreshes the still-existing person before
                            // their lost clearance is removed.
                            var personnelCrudEventArgs = new PersonnelCrudEventArgs
                            {
                                IsDelete = false,
                                PersonnelRecord = personnel
                            };

                            OnPersonnelCrudEvent(personnelCrudEventArgs);
                        }
                        // The matrices that used the deleted clearance are passed with the
                        // deletion flag. Elevators reached only through this clearance can then
                        // receive an empty matrix for the person.
                        var clms = FindClearanceMapfromCLM(pCPair.ClearanceID);
                        if (clms != null && !string.IsNullOrWhiteSpace(perMappedToES))
                        {
                            CLMPacketDispatching(personnel.ObjectID, true, clms);
                        }
                        // The remove notice carries the clearance ID, so a subscriber can drop
                        // that one clearance rather than the whole person.
                        if (FindClearanceMapfromElevator(pCPair.ClearanceID) != null)
                        {
                            var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                            {
                                IsDelete = true,
                                PersonnelRecord = personnel,
                                PCPairClearanceID = pCPair.ClearanceID
                            };
                            OnPersonnelCrudEvent(personnelCrudEventArgs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the creation events for personnel clearance.
        /// </summary>
        /// <param name="sender">The PersonnelClearancePair object.</param>
        /// <param name="args">Event arguments.</param>
        private void OnPersonnelClearancePairObjectCreated(object sender, EventArgs args)
        {
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.OnPersonnelClearancePairObjectCreated()"));
            try
            {
                // Same front end as the deletion handler. A non-CoreDSO sender is ignored, and a
                // missing transaction count counts as 1.
                var source = sender as CoreDSO;
                if (source == null)
                {
                    return;
                }

                var objectCreated = args as ObjectCreatedEventArgs;

                var total = source["NumberOfChangesThisTransaction"] == null ? 1 : (int)source["NumberOfChangesThisTransaction"];
                var processingOrder = source["ProcessingOrder"] == null ? 0 : (int)source["ProcessingOrder"];

                // A creation that is one of several changes is buffered with CreationFlag true, to
                // be replayed once all of its transaction has arrived.
                if (total > 1)
                {
                    var personnelClearanceSequenceObject = new PersonnelClearanceSequence();
                    personnelClearanceSequenceObject.CreationFlag = true;
                    personnelClearanceSequenceObject.CreationObject = sender;
                    personnelClearanceSequenceObject.CreationArgs = objectCreated;
                    personnelClearanceSequenceObject.ProcessingOrder = processingOrder;

                    // Without ObjectCreatedEventArgs there is no transaction identifier, and the
                    // record is not buffered.
                    if (objectCreated != null)
                    {
                        SortPersonnelClearanceObjectSequence(
                            objectCreated.TransactionIdentifier, total,
                            personnelClearanceSequenceObject, source);
                    }
                }
                else
                {
                    // Set when the clearance belongs to an elevator system. This forces a dispatch
                    // even when no landing matrix row uses the clearance.
                    var createCLM = false;
                    var pCPair = source.ToDataServiceObject() as PersonnelClearancePair;
                    if (pCPair != null)
                    {
                        var personnel = pCPair.Personnel as Personnel;
                        if (personnel != null)
                        {
                            // A clearance known to an elevator system gives an add/update notice
                            // tagged with that clearance ID.
                            if (FindClearanceMapfromElevator(pCPair.ClearanceID) != null)
                            {
                                var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                                {
                                    IsDelete = false,
                                    PersonnelRecord = personnel,
                                    PCPairClearanceID = pCPair.ClearanceID
                                };
                                OnPersonnelCrudEvent(personnelCrudEventArgs);
                                createCLM = true;
                            }
                            /*The personnel has to be sent with the CLM/CL
                             * which will be used to send out an event to ES*/
                            if (FindClearanceMapfromCLM(pCPair.ClearanceID) != null || createCLM)
                            {
                                // Dispatch happens only for a person mapped to an elevator system.
                                // For example, a new pair with clearance 7 that appears only in a
                                // landing matrix, for a mapped person, dispatches without any
                                // notice. The same pair for an unmapped person does nothing.
                                if (!string.IsNullOrWhiteSpace(JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(personnel.ObjectID)))
                                {
                                    CLMPacketDispatching(personnel.ObjectID);
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentException e)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.ObjectCreationHandler()." +
                                                                 "Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }
        }

        /// <summary>
        /// Sort the PersonnelClearancePair object based on the ProcessingOrder.
        /// </summary>
        /// <param name="transactionIdentifier">Identifier for a transaction.</param>
        /// <param name="total">Number of  changes in this transaction.</param>
        /// <param name="obj">PersonnelClearanceSequence object.</param>
        /// <param name="pair">PersonnelClearancePair object.</param>
        private void SortPersonnelClearanceObjectSequence(string transactionIdentifier, int total,
                                                          PersonnelClearanceSequence obj, CoreDSO pair)
        {
            // Collects the events of one transaction. When the number collected equals total, it
            // replays them in sorted order with the same logic as the lone creation and deletion
            // paths. All map access happens under _sortpcObjectLock.
            try
            {
                // personnelSequenceList is replaced by the completed transaction's list only when
                // addChange is set, so the fresh empty list is never replayed.
                var addChange = false;
                var personnelSequenceList = new List<PersonnelClearanceSequence>();
                lock (_sortpcObjectLock)
                {
                    // The first event of a transaction creates its list.
                    if (!_personnelClearanceTransactionMap.ContainsKey(transactionIdentifier))
                    {
                        _personnelClearanceTransactionMap[transactionIdentifier] = new
                                                                                       List
                                                                                       <PersonnelClearanceSequence>();
                    }
                    // An entry equal to one already held is not added a second time. Only distinct
                    // entries count toward total.
                    if (!_personnelClearanceTransactionMap[transactionIdentifier].Contains(obj))
                    {
                        _personnelClearanceTransactionMap[transactionIdentifier].Add(obj);
                        // List.Sort uses the default comparison of PersonnelClearanceSequence.
                        // Sorting after every insert keeps the list in that order whatever order
                        // the events arrived in.
                        _personnelClearanceTransactionMap[transactionIdentifier].Sort();
                    }
                    // The transaction is complete when the list size reaches the announced total.
                    // For example, with total 3 the first two events are only stored. The third
                    // makes the count 3 and triggers the replay.
                    if (_personnelClearanceTransactionMap[transactionIdentifier].Count == total)
                    {
                        addChange = true;
                        personnelSequenceList = _personnelClearanceTransactionMap[transactionIdentifier];
                        // The entry is removed before replay, so a later event with the same
                        // identifier would start a new list.
                        _personnelClearanceTransactionMap.Remove(transactionIdentifier);
                    }
                    if (addChange)
                    {
                        // The replay runs while the lock is still held. Notices, queries and
                        // dispatches for this transaction therefore finish before any other pair
                        // event can touch the map.
                        foreach (var personnelClearanceSequence in personnelSequenceList)
                        {
                            // Creation records repeat the logic of the lone creation path: an add
                            // notice when the clearance belongs to an elevator system, then a
                            // dispatch when a landing matrix uses it or the notice was raised, for
                            // a mapped person only.
                            if (personnelClearanceSequence.CreationFlag)
                            {
                                if (personnelClearanceSequence.CreationObject != null)
                                {
                                    var createCLM = false;
                                    var pCPair = ((personnelClearanceSequence.CreationObject as CoreDSO)
                                                                     .ToDataServiceObject()) as PersonnelClearancePair; ;
                                    if (pCPair != null)
                                    {
                                        var personnel = pCPair.Personnel as Personnel;
                                        if (personnel != null)
                                        {
                                            if (FindClearanceMapfromElevator(pCPair.ClearanceID) != null)
                                            {
                                                var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                                                {
                                                    IsDelete = false,
                                                    PersonnelRecord = personnel,
                                                    PCPairClearanceID = pCPair.ClearanceID
                                                };
                                                OnPersonnelCrudEvent(personnelCrudEventArgs);
                                                createCLM = true;
                                            }
                                            /*The personnel has to be sent with the CLM/CL
                                             * which will be used to send out an event to ES*/
                                            if (FindClearanceMapfromCLM(pCPair.ClearanceID) != null || createCLM)
                                            {
                                                if (!string.IsNullOrWhiteSpace(JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(personnel.ObjectID)))
                                                {
                                                    CLMPacketDispatching(personnel.ObjectID);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Deletion records send the matrix dispatch first and the
                                // clearance remove notice second. Unlike the lone deletion path,
                                // no add/update notice precedes them.
                                if (personnelClearanceSequence.DeletionObject != null)
                                {
                                    var pCPair = ((personnelClearanceSequence.DeletionObject as CoreDSO)
                                                                     .ToDataServiceObject()) as PersonnelClearancePair; ;
                                    if (pCPair != null)
                                    {
                                        var personnel = pCPair.Personnel as Personnel;
                                        if (personnel != null)
                                        {
                                            var clms = FindClearanceMapfromCLM(pCPair.ClearanceID);
                                            if (clms != null && personnel != null && !string.IsNullOrWhiteSpace(JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(personnel.ObjectID)))
                                            {
                                                // The flag and matrices let CLMPacketDispatching
                                                // send empty matrices to elevators that this
                                                // clearance alone reached.
                                                CLMPacketDispatching(personnel.ObjectID,true,clms);
                                            }
                                           
                                            if (FindClearanceMapfromElevator(pCPair.ClearanceID) != null)
                                            {
                                                var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                                                    {
                                                        IsDelete = true,
                                                        PersonnelRecord = personnel,
                                                        PCPairClearanceID = pCPair.ClearanceID
                                                    };
                                                OnPersonnelCrudEvent(personnelCrudEventArgs);
                                            }         
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is caught, and it is logged with the same message text as
                // the creation handler.
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.ObjectCreationHandler()." +
                                                                 "Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }
        }

        /// <summary>
        /// Handles the Object Credential Change Handler events received from SQL with respect to change state.
        /// </summary>
        /// <param name="sender">Credential Object.</param>
        /// <param name="e">Event handler args.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ObjectCredentialChangeHandler(object sender, EventArgs e)
        {
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.ObjectCredentialChangeHandler()"));
            // One flag covers every changed property in this event. If any property calls for a
            // dispatch, every queued person is dispatched.
            var serverCall = false;
            if (sender == null)
            {
                return;
            }
            // A sender that is not a Credential leaves credentialObject null, so every case below
            // skips its work and nothing is raised.
            var credentialObject = sender as Credential;
            var objectChanged = e as ObjectChangedEventArgs;

            // Keyed by personnel ID, so several changed properties on one credential still yield a
            // single notice for its owner.
            var dicPerCrudEvent = new Dictionary<int, PersonnelCrudEventArgs>();

            if (objectChanged != null)
            {
                foreach (var propertyChanged in objectChanged.ChangedProperties)
                {
                    var property = propertyChanged.Property;

                    switch (property)
                    {
                        // Status flag changes always queue an add/update notice. Whether matrices
                        // are rebuilt depends on the credential's current flags and on the
                        // person's other credentials.
                        case "Lost":
                        case "Stolen":
                        case "Disabled":
                        case "IsExp":
                        case "DisabledByInactivity":
                            if (credentialObject != null)
                            {
                                var personnelObject = credentialObject.Personnel as Personnel;
                                if (personnelObject == null)
                                {
                                    break;
                                }
                                var personnelCrudEventArgs = new PersonnelCrudEventArgs
                                    {
                                        IsDelete = false,
                                        PersonnelRecord = personnelObject
                                    };
                                dicPerCrudEvent[personnelObject.ObjectID] = personnelCrudEventArgs;
                                //Code added for supporting multiple credentials
                                if (credentialObject.Lost || credentialObject.Stolen || credentialObject.Disabled
                                    || credentialObject.DisabledByInactivity)
                                {
                                    // The credential is now blocked. The person's other
                                    // credentials are read, and matrices are rebuilt only if one
                                    // of them still works. For example, a person whose card is
                                    // marked Lost but who has a second unblocked card gets
                                    // serverCall true. A person with only that one card gets a
                                    // notice but no dispatch.
                                    var perLst = new object[] { personnelObject.ObjectID };
                                    var credColl = ClientServerConnection.Instance.FindCollection(typeof(Credential),
                                                        "PersonnelId = ?",
                                                        perLst) as DataServiceCollection;
                                    if (credColl != null)
                                    {
                                        // With one credential or none, the loop is skipped and
                                        // serverCall keeps its earlier value.
                                        if (credColl.Count > 1)
                                        {
                                            var counter = 0;
                                            foreach (var item in credColl)
                                            {
                                                // No more than three credentials of the collection
                                                // are examined. A usable one found within them ends
                                                // the search early.
                                                if (counter >= 3)
                                                {
                                                    break;
                                                }
                                                var cred = item as Credential;
                                                // IsExp is not tested here. An expired but otherwise
                                                // unblocked credential counts as usable in this
                                                // check.
                                                if (cred != null && (!cred.Lost && !cred.Disabled && !cred.Stolen &&
                                                    !cred.DisabledByInactivity))
                                                {
                                                    serverCall = true;
                                                    break;
                                                }
                                                counter++;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Reached when none of Lost, Stolen, Disabled or
                                    // DisabledByInactivity is set, for instance when a flag was
                                    // cleared or only IsExp changed. The person's matrices are
                                    // always rebuilt in that case.
                                    serverCall = true;
                                }
                            }
                            break;
                        // Changes to card identity or validity dates always queue a notice and
                        // request a dispatch, as long as the credential has a Personnel.
                        case "FacilityCode":
                        case "IssueCode":
                        case "CardNumber":
                        case "ActivationDateTime":
                        case "ExpirationDateTime":
                            if (credentialObject != null)
                            {
                                var personnelObject = credentialObject.Personnel as Personnel;
                                if (personnelObject != null)
                                {
                                    var personnelCrudEventArgs = new PersonnelCrudEventArgs
                                        {
                                            IsDelete = false,
                                            PersonnelRecord = personnelObject
                                        };
                                    dicPerCrudEvent[personnelObject.ObjectID] = personnelCrudEventArgs;
                                    serverCall = true;
                                }
                            }
                            break;
                    }
                }

                // Notices are raised only after all changed properties have been examined. Each
                // queued person gets one notice, followed by a dispatch when any property set
                // serverCall.
                if (dicPerCrudEvent.Count() > 0)
                {
                    foreach (var item in dicPerCrudEvent)
                    {
                        OnPersonnelCrudEvent(item.Value);
                        if (serverCall)
                        {
                            CLMPacketDispatching(item.Key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the change events for personnel type, facility code, card number, site codes and issue code.
        /// </summary>
        /// <param name="personnelClearanceObject">The updated object.</param>
        /// <param name="e">Event handler arguments.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ObjectChangeHandler(object personnelClearanceObject, EventArgs e)
        {
            // Reacts to changes on a Personnel object. Name changes and re-enabling always queue
            // an update. Disabling raises an immediate remove notice. Type and user-defined field
            // changes queue an update only when an elevator object refers to that field. The
            // queued notices and dispatches run after the loop.
            try
            {
                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.ObjectChangeHandler()"));
                var serverCall = false;
                var personDisabled = false;
                if (personnelClearanceObject == null)
                {
                    return;
                }
                // A sender that is not Personnel leaves person null, so no case below queues
                // anything.
                var person = personnelClearanceObject as Personnel;
                var dicPerCrudEvent = new Dictionary<int, PersonnelCrudEventArgs>();
                // Built lazily, at most once per event, the first time a property reaches the
                // default case.
                Dictionary<string, FieldDescriptor> udfMapping = null;
                var objectChanged = e as ObjectChangedEventArgs;

                if (objectChanged != null)
                {
                    foreach (var propertyChanged in objectChanged.ChangedProperties)
                    {
                        switch (propertyChanged.Property)
                        {
                            // Name changes always matter to the elevator side, so they queue an
                            // update and request a dispatch.
                            case "FirstName":
                            case "LastName":
                                if (person != null)
                                {
                                    serverCall = true;
                                    var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                                        {
                                            IsDelete = false,
                                            PersonnelRecord = person
                                        };
                                    dicPerCrudEvent[person.ObjectID] = personnelCrudEventArgs;
                                }
                                break;
                            // The current value decides the outcome. A disabled person gets a
                            // remove notice raised at once and is marked so that no queued update
                            // follows. A re-enabled person is queued for an update and dispatch.
                            case "Disabled":
                                if (person != null)
                                {
                                    if (person.Disabled)
                                    {
                                        var personnelCrudEventArgs = new PersonnelCrudEventArgs
                                            {
                                                IsDelete = true,
                                                PersonnelRecord = person
                                            };
                                        OnPersonnelCrudEvent(personnelCrudEventArgs);
                                        personDisabled = true;
                                    }
                                    else
                                    {   
                                        serverCall = true;
                                        var personnelCrudEventArgs = new PersonnelCrudEventArgs
                                            {
                                                IsDelete = false,
                                                PersonnelRecord = person
                                            };
                                        dicPerCrudEvent[person.ObjectID] = personnelCrudEventArgs;
                                    }
                                }
                                break;
                            // These fields are queued only when an elevator object refers to them.
                            // PersonnelTypeID is checked one way, and the numbered Text and Int
                            // fields another way.
                            case "PersonnelTypeID":
                            case "Text1":
                            case "Text2":
                            case "Text3":
                            case "Text4":
                            case "Text5":
                            case "Text6":
                            case "Text7":
                            case "Text8":
                            case "Text9":
                            case "Text10":
                            case "Text20":
                            case "Text11":
                            case "Text21":
                            case "Text12":
                            case "Text22":
                            case "Text13":
                            case "Text23":
                            case "Text14":
                            case "Text24":
                            case "Text15":
                            case "Text25":
                            case "Text16":
                            case "Text17":
                            case "Text18":
                            case "Text19":
                            case "Int1":
                            case "Int2":
                            case "Int3":
                            case "Int4":
                            case "Int5":
                            case "Int6":
                            case "Int7":
                            case "Int8":
                            case "Int9":
                                if (person != null)
                                {
                                    IDataServiceCollection searchColl;
                                    if (propertyChanged.Property == "PersonnelTypeID")
                                    {
                                        // Searches elevator objects whose CompanyName holds the
                                        // literal text PersonnelType. Any match means the type
                                        // field is in use, so the change is queued and dispatched.
                                        searchColl = ClientServerConnection.Instance.FindCollection(
                                            typeof (JalvaroElevatorObject), "CompanyName = ?",
                                            new[] {"PersonnelType"},
                                            new[] {"ObjectID"}) as IDataServiceCollection;
                                        if (searchColl != null && searchColl.Count > 0)
                                        {
                                            serverCall = true;
                                            var personnelCrudEventArgs = new PersonnelCrudEventArgs
                                                {
                                                    IsDelete = false,
                                                    PersonnelRecord = person
                                                };
                                            dicPerCrudEvent[person.ObjectID] = personnelCrudEventArgs;
                                        }
                                    }
                                    else
                                    {
                                        // The changed property name itself is looked up in three
                                        // elevator object columns. For example, if Text3 changes
                                        // and some elevator object's HomeFloor holds Text3, the
                                        // person is queued for an update and dispatch. With no
                                        // match the change is ignored.
                                        searchColl =
                                            ClientServerConnection.Instance.FindCollection(
                                                typeof (JalvaroElevatorObject),
                                                "PhoneNumber = ? OR HomeFloor = ? OR CompanyName = ?",
                                                new[]
                                                    {propertyChanged.Property, propertyChanged.Property, propertyChanged.Property}
                                                , new[] {"ObjectID"}) as
                                            IDataServiceCollection;
                                        if (searchColl != null && searchColl.Count > 0)
                                        {
                                            serverCall = true;
                                            var personnelCrudEventArgs = new PersonnelCrudEventArgs
                                                {
                                                    IsDelete = false,
                                                    PersonnelRecord = person
                                                };
                                            dicPerCrudEvent[person.ObjectID] = personnelCrudEventArgs;
                                        }
                                    }
                                }
                                break;
                            // Any other property is matched against the Personnel user-defined
                            // fields whose UserSelectableParam is 0.
                            default:
                                if (udfMapping == null)
                                {
                                    udfMapping =
                                        new Dictionary<string, FieldDescriptor>();
                                    // Keyed by FieldName. Dictionary.Add throws ArgumentException
                                    // on a repeated name, and the catch below then logs it and
                                    // ends handling of this event.
                                    foreach (
                                        var fd in
                                            DataTypeService.Instance.GetTypeDescription(
                                                typeof (Personnel).FullName).Where(
                                                    field =>
                                                    field.IsUdf &&
                                                    field.UserSelectable.UserSelectableParam ==
                                                    0))
                                    {
                                        udfMapping.Add(fd.FieldName, fd);
                                    }
                                }
                                if (person != null)
                                {
                                    // Scans every mapped field for one whose name equals the
                                    // changed property. The search below uses that field's source
                                    // column rather than its field name.
                                    foreach (var item in udfMapping.Values)
                                    {
                                        if (item.FieldName == propertyChanged.Property)
                                        {
                                            var sourceColumn = item.PersistentProperty.SourceColumn;
                                            // A field with no source column cannot be referred to
                                            // by an elevator object, so it is skipped.
                                            if (string.IsNullOrEmpty(sourceColumn))
                                            {
                                                continue;
                                            }
                                            var searchColl =
                                                ClientServerConnection.Instance.FindCollection(
                                                    typeof (JalvaroElevatorObject),
                                                    "PhoneNumber = ? OR HomeFloor = ? OR CompanyName = ?",
                                                    new[] {sourceColumn, sourceColumn, sourceColumn}
                                                    , new[] {"ObjectID"}) as
                                                IDataServiceCollection;
                                            if (searchColl != null && searchColl.Count > 0)
                                            {
                                                serverCall = true;
                                                var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                                                    {
                                                        IsDelete = false,
                                                        PersonnelRecord = person
                                                    };
                                                dicPerCrudEvent[person.ObjectID] = personnelCrudEventArgs;
                                            }
                                        }
                                    }

                                }
                                break;
                        }
                    }
                }
                // Notices are raised after all changed properties have been examined. One person
                // yields at most one queued notice. A person disabled in this event gets only the
                // remove notice raised directly by the Disabled case.
                if (personDisabled)
                {
                    // The person already got a remove notice in the Disabled case, so an update
                    // queued by another property in the same event is dropped. personDisabled is
                    // set only when person is not null.
                    dicPerCrudEvent.Remove(person.ObjectID);
                }
                if (dicPerCrudEvent.Any())
                {
                    foreach (var item in dicPerCrudEvent)
                    {
                        OnPersonnelCrudEvent(item.Value);
                        if (serverCall)
                        {
                            // When serverCall is false, notices are still raised but no matrices
                            // are rebuilt.
                            CLMPacketDispatching(item.Key);
                        }
                    }
                }
            }
            catch (ArgumentException ex)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.ObjectChangeHandler()." +
                                                                 "Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);

            }
        }

        /// <summary>
        /// Executes CLM Packets for each jalvaro elevator and sends to message subscription component.
        /// </summary>
        /// <param name="PersonnelObjectID">Personnel object id.</param>
        /// <param name="isPCpairDeleted">if true, send NULL CLM for all the jalvaro elevators which has clearances from delleted personnel clearance pair object</param>
        /// <param name="SchCLMs">Clearance Landing matrix objects.</param>
        public void CLMPacketDispatching(int PersonnelObjectID, bool isPCpairDeleted = false,
            JalvaroClearanceLandingMatrix[] SchCLMs = null)
        {
            // Collects, for each elevator, the distinct clearance indexes the person holds, and
            // asks SchedulesObject to aggregate one matrix per elevator. With the deletion flag
            // and the old matrices, it also sends an empty matrix to each elevator that no
            // remaining clearance reaches.
            try
            {
                // Maps an elevator object ID to the clearance indexes of the person's landing
                // matrices on that elevator, with no index listed twice.
                var CLM_dic = new Dictionary<int, List<int>>();
                // No pairs for the person leaves the map empty, so no aggregation runs, though the
                // empty matrix step below can still run.
                var schPCPairs = FindAllClearanceForPersonnel(PersonnelObjectID);
                if (schPCPairs != null)
                {
                    foreach (var PCPair in schPCPairs)
                    {
                        // For example, pairs with clearances 5 and 7 might give matrices 5 on
                        // elevator 10, and 7 on elevators 10 and 11. The map then becomes {10: [5,
                        // 7], 11: [7]}.
                        var CLMs = JalvaroZoneMatrix.FindAllCLMByClearanceIndex(PCPair.ClearanceID);
                        if (CLMs != null)
                        {
                            foreach (var CLM in CLMs)
                            {
                                var schCLM = (CLM.ToDataServiceObject()) as JalvaroClearanceLandingMatrix;
                                if (schCLM != null)
                                {
                                    // An elevator already in the map gains the index only when the
                                    // index is not yet listed.
                                    if (CLM_dic.Count > 0 && CLM_dic.ContainsKey(schCLM.ElevatorObjectID))
                                    {
                                        List<int> CLM_indexList;
                                        CLM_dic.TryGetValue(schCLM.ElevatorObjectID, out CLM_indexList);
                                        if (CLM_indexList.Count > 0 && !CLM_indexList.Contains(schCLM.ClearanceIndex))
                                        {
                                            CLM_indexList.Add(schCLM.ClearanceIndex);
                                            CLM_dic[schCLM.ElevatorObjectID] = CLM_indexList;
                                        }
                                    }
                                    else
                                    {
                                        // The first matrix seen for an elevator starts its list.
                                        CLM_dic[schCLM.ElevatorObjectID] = new List<int>() { schCLM.ClearanceIndex };
                                    }
                                }
                                else
                                {
                                    CLM_dic[schCLM.ElevatorObjectID] = new List<int>() { schCLM.ClearanceIndex };
                                }
                            }
                        }
                    }
                }
                if (CLM_dic.Count > 0)
                {
                    foreach (var Elevator in CLM_dic)
                    {
                        // One aggregation call per elevator, carrying every clearance index the
                        // person holds there.
                        SchedulesObject.AggregateLandingMatricesForSchedules(Elevator.Key, Elevator.Value, null, PersonnelObjectID, true);
                    }
                }

                /*This code would execute, when a personnel clearance is deleted, this would send NULL clearance - matrix 
                 * to the jalvaro elevators with which the personnel clearance is deleted.
                 * This would not execute, when cardholder details are changed or title is deleted.*/
                if (isPCpairDeleted && SchCLMs != null)
                {
                    // Lists each elevator at most once, even when several of the old matrices
                    // point to it.
                    var schIdsForNullCLM = new List<int>();
                    foreach (var schCLM in SchCLMs)
                    {
                        // An elevator the person still reaches through other clearances is in
                        // CLM_dic and has just received its aggregated matrix, so it gets no empty
                        // one.
                        if (!schIdsForNullCLM.Contains(schCLM.ElevatorObjectID) && !CLM_dic.ContainsKey(schCLM.ElevatorObjectID))
                        {
                            schIdsForNullCLM.Add(schCLM.ElevatorObjectID);
                        }
                    }
                    foreach (var schObjId in schIdsForNullCLM)
                    {
                        // The empty matrix is sent only where the person is mapped to that
                        // elevator.
                        if (!string.IsNullOrWhiteSpace(JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(schObjId, PersonnelObjectID)))
                        {
                            SchedulesObject.AggregateLandingMatricesForSchedules(schObjId, null, null, PersonnelObjectID, false, true);
                        }
                    }
                }
            }
            catch (DataServiceException e)
            {
                // Only DataServiceException is caught and logged. A failure midway leaves the
                // elevators already aggregated as they are.
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: CLMPacketDispatching()." +
                                                                 "Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }

        }

        public static PersonnelClearancePair[] FindAllClearanceForPersonnel(int personnelID)
        {
            try
            {
                // The query selects pairs by PersonnelID and names the three properties these
                // callers use.
                var propertyToSort = new[] { "ObjectID", "PersonnelID", "ClearanceID" };
                var propertyValues = new object[] { personnelID };
                var pcColl = ClientServerConnection.Instance.FindCollection(typeof (PersonnelClearancePair), "PersonnelID = ?",
                                                                            propertyValues, propertyToSort) as DataServiceCollection;

                if (pcColl != null && pcColl.Count > 0)
                {
                    // Orders the pairs by ascending ClearanceID, so CLMPacketDispatching lists
                    // indexes in that order for each elevator.
                    return pcColl.Cast<PersonnelClearancePair>().OrderBy(delegate(PersonnelClearancePair pcPairs) { return pcPairs.ClearanceID; }).ToArray();
                }
                // No pairs gives null, and so does a DataServiceException below.
                return null;
            }
            catch (DataServiceException e)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: FindAllClearanceForPersonnel()." +
                                                                 "Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
                return null;
            }
        }

        /// <summary>
        /// Used during the PC pair sorting to compare two different PC pair objects based
        /// upon the clearance id.
        /// </summary>
        /// <param name="x">First PC pair object.</param>
        /// <param name="y">Second PC pair object.</param>
        /// <returns>The compare result.</returns>
        private static int ComparePCPairByClearanceId(PersonnelClearancePair x, PersonnelClearancePair y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    return x.ClearanceID.CompareTo(y.ClearanceID);
                }
            }
        }

        /// <summary>
        /// Handles the creation events for personnel.
        /// </summary>
        /// <param name="personnelClearanceObject">The PersonnelClearance object.</param>
        /// <param name="e">Event arguments.</param>
        private void ObjectCreationHandler (object personnelClearanceObject, EventArgs e)
        {
            try
            {
                // A created person gets an add notice, followed by a landing matrix dispatch for
                // their ID.
                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.ObjectCreationHandler()"));
                if (personnelClearanceObject == null)
                {
                    return;
                }
                var person = personnelClearanceObject as Personnel;

                // The notice is raised only when the sender is a Personnel.
                var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                    {
                        IsDelete = false,
                        PersonnelRecord = person
                    };
                if (person != null)
                {
                    OnPersonnelCrudEvent(personnelCrudEventArgs);
                }
                CLMPacketDispatching(person.ObjectID);
            }
            catch (ArgumentException ex)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.ObjectCreationHandler()." +
                                 "Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }
        }

        /// <summary>
        /// Handles the delete events received from SQL for personnel clearance.
        /// </summary>
        /// <param name="personnelClearanceObject">The deleted object.</param>
        /// <param name="e">Event handler arguments.</param>
        private void ObjectDeletionHandler(object personnelClearanceObject, EventArgs e)
        {
            // A deleted person gets one remove notice for each clearance listed in the deleted
            // Clearances property. Without that property, or without deleted properties at all, no
            // notice is raised.
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Received Event: PersonnelClearanceMap.ObjectDeletionHandler()"));
            try
            {
                if (personnelClearanceObject == null)
                {
                    return;
                }
                var person = personnelClearanceObject as Personnel;
                var objectDeleted = e as ObjectDeletedEventArgs;
                if (person != null)
                {
                    // Without ObjectDeletedEventArgs there are no deleted properties to read, so
                    // nothing is raised.
                    if (objectDeleted == null)
                    {
                        return;
                    }
                    var deletedProperties = objectDeleted.DeletedProperties;
                    if (deletedProperties != null && deletedProperties.Count() > 0)
                    {
                        var personnelCrudEventArgs = new PersonnelCrudEventArgs()
                        {
                            IsDelete = true,
                            PersonnelRecord = person
                        };
                        foreach (var proplist in deletedProperties)
                        {
                            if (proplist.Property == "Clearances")
                            {
                                // The Clearances value is read as an object array, and each
                                // element is cast to int as a clearance ID.
                                var pcPairID = ((object[])proplist.Value);
                                // If the array is empty, the loop raises nothing and the value
                                // stays int.MinValue.
                                personnelCrudEventArgs.PCPairClearanceID = int.MinValue;
                                foreach (var id in pcPairID)
                                {
                                    // One args instance is raised once per clearance, with
                                    // PCPairClearanceID overwritten each time. Each handler sees
                                    // the right ID only during its own call. For example, IDs {5,
                                    // 7} raise two remove notices, tagged 5 and then 7.
                                    personnelCrudEventArgs.PCPairClearanceID = (int)id;
                                    //This event is to notify the EL with respect to deleted personnel.
                                    OnPersonnelCrudEvent(personnelCrudEventArgs);
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentException ex)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.ObjectDeletionHandler()." +
                                                                 "Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(exceptionDetails);
                Helper.WriteTraceLog(exceptionDetails);
            }
        }

        /// <summary>
        /// Notifies the event to jalvaro elevator.
        /// </summary>
        /// <param name="e">Event handler parameter.</param>
        protected virtual void OnPersonnelCrudEvent(PersonnelCrudEventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null to invoke. With no subscribers, nothing is raised.
            EventHandler<PersonnelCrudEventArgs> handler = PersonnelCrudEvent;
            if (handler != null) handler(this, e);
        }

        #endregion Methods
    }
}
