/*
 * Keeps panel users in step with Personnel records. It registers handlers for Personnel create,
 * change and delete events, updates the user cache, and pushes access codes, user attributes and
 * partition assignments to each online panel the person is mapped to. GetPanelsForPersonnel turns
 * the Itv2IntrusionUsers rows that carry the person's GUID into a panel-to-user-index map, and
 * every panel write path walks that map, skipping panels that are missing or offline. Each panel
 * write is sent as ENTERCONFIG, a write command, then EXITCONFIG, and every command sent here with
 * true as its third argument is preceded by a queued success-and-continue response.
 * RegisterCallbacks must run before any events are handled, and Uninitialize removes the same
 * three handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    /// <summary>
    /// All members are static and the class holds no per-instance state; the shared state is the
    /// batch processor reference and the caches reached through
    /// ServerComponentKnownObjects.Instance.
    /// </summary>
    public class PersonnelObject
    {
        private const int UpdatetUserBatchCount = 10;
        /// <summary>
        /// Singleton batch processor for Personnel. A Disabled change is handed to it instead of
        /// being written to panels directly when both Personnel system flags checked in
        /// Itv2PersonnelObjectChanged are true. The null check before Enqueue covers Instance
        /// having returned null.
        /// </summary>
        private static UpdateEventActionBatchProcessor<Personnel> UpdateUserBatchDataProcessor = UpdateEventActionBatchProcessor<Personnel>.Instance;

        /// <summary>
        /// Subscribes the three handlers to created, changed and deleted notifications, filtered to
        /// the Personnel type's full name so other object types do not reach them. A failure while
        /// registering is logged to both the error and trace logs and is not rethrown, so the
        /// caller continues with whatever handlers were registered before the exception.
        /// </summary>
        public static void RegisterCallbacks()
        {
            try
            {
                //Personnel
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new[] { typeof(Personnel).FullName }, Itv2PersonnelObjectCreated);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(Personnel).FullName }, Itv2PersonnelObjectChanged);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new[] { typeof(Personnel).FullName }, Itv2PersonnelObjectDeleted);
            }
            catch (Exception e)
            {
                string strException = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelObject.LoadCacheAndRegisterCallbacks().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(strException);
                ITV2ServerHelper.WriteTraceLog(strException);
            }
        }

        /// <summary>
        /// Reverses RegisterCallbacks by removing the same three handler methods for the same event
        /// types; unlike registration, exceptions here are not caught and reach the caller.
        /// </summary>
        public static void Uninitialize()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs), Itv2PersonnelObjectCreated);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), Itv2PersonnelObjectChanged);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), Itv2PersonnelObjectDeleted);
        }

        /// <summary>
        /// Itv2s the personnel object created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void Itv2PersonnelObjectCreated(object sender, EventArgs eventArgs)
        {
            // A created Personnel only enters the user cache; no panel write happens on creation.
            // Any exception is logged and swallowed, so it does not propagate to whoever raised
            // the callback.
            try
            {
                // A null sender or null arguments, or a sender that is not a Personnel, end the
                // call silently with nothing cached.
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                Personnel personnelObject = sender as Personnel;

                if (personnelObject == null)
                {
                    return;
                }

                // The type check is a second filter on top of the registration filter; other event
                // argument types are ignored.
                if (eventArgs is ObjectCreatedEventArgs)
                {
                    //update user cache
                    ServerComponentKnownObjects.Instance.Itv2Cache.User.AddOrUpdate(personnelObject);
                }
            }
            catch (Exception e)
            {
                string strException = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelObject.Itv2PersonnelObjectCreated().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(strException);
                ITV2ServerHelper.WriteTraceLog(strException);
            }
        }

        /// <summary>
        /// Itv2s the personnel object changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void Itv2PersonnelObjectChanged(object sender, EventArgs eventArgs)
        {
            // The user cache is refreshed first. The person's panel map is then built once and
            // reused for every changed property in the event. When the person is mapped to no
            // panel, only the cache is updated.
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                Personnel personnelObject = sender as Personnel;

                if (personnelObject == null)
                {
                    return;
                }

                // Only ObjectChangedEventArgs carries ChangedProperties; other argument types
                // leave even the cache untouched.
                ObjectChangedEventArgs objectChangedEventArgs = eventArgs as ObjectChangedEventArgs;
                if (objectChangedEventArgs != null)
                {
                    //update user cache
                    ServerComponentKnownObjects.Instance.Itv2Cache.User.AddOrUpdate(personnelObject);
                    ServerComponentKnownObjects.Instance.Itv2Cache.User.Get(personnelObject.ObjectID);
                    //first get all panels this user is mapped to
                    Dictionary<int, int> panelsForPersonnel = GetPanelsForPersonnel(personnelObject);
                    // This flag is set after the first PIN, DecodedPIN, ImportedDecodedPIN or Name
                    // change is pushed. An event that changes PIN and Name together therefore
                    // writes the panels once, not twice.
                    bool accessCodeUpdatedToPanels = false;
                    if (panelsForPersonnel.Count > 0)
                    {
                        // Properties are handled in the order the event lists them; any exception
                        // aborts the remaining ones and is logged by the outer catch.
                        foreach (PropertyChangedEventArgs propertyChanged in objectChangedEventArgs.ChangedProperties)
                        {
                            ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PersonnelObjectChanged: [PERSONNELOBJECTUPDATE] update for ITv2 user recieved at server for property {0}", propertyChanged.Property));
                            switch (propertyChanged.Property)
                            {
                                case "Disabled":
                                    ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PersonnelObjectChanged: [PERSONNELOBJECTUPDATE]ITv2 user recieved at server for property {0}", propertyChanged.Property));
                                    // With both Personnel system flags on, a Disabled change is
                                    // only queued on the batch processor, and no panel or database
                                    // write happens in this handler.
                                    if (CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly") && panelsForPersonnel.Count > 0)
                                    {
                                        if (UpdateUserBatchDataProcessor != null)
                                        {
                                            UpdateUserBatchDataProcessor.Enqueue(personnelObject);
                                            ITV2ServerHelper.WriteTraceLog("Itv2PersonnelObjectChanged : UpdateUserBatchDataProcessor Enqueue for user with property " + personnelObject.Name.ToString());
                                        }

                                    }
                                    else
                                    {
                                        // NewValue is unboxed directly, so a null or non-bool
                                        // value throws, and the outer catch ends processing of the
                                        // whole event.
                                        bool isDisable = (bool)propertyChanged.NewValue;
                                        // Access codes are written first, or reset to default when
                                        // disabling. Partition assignments are restored next, but
                                        // only on enable. The Itv2IntrusionUsers Enabled flags are
                                        // persisted last, after the panel writes have been
                                        // attempted.
                                        WriteUserAccessCodeToPanels(panelsForPersonnel, isDisable);
                                        if (!isDisable)
                                        {
                                            // Partition assignments are rewritten only when the
                                            // person is re-enabled; a disable sends no partition
                                            // command.
                                            WritePartitionUserMapping(personnelObject, panelsForPersonnel);
                                        }

                                        UpdateUsersForDisabledPersonnel(panelsForPersonnel, isDisable);
                                    }

                                    break;
                                case "PIN":
                                case "DecodedPIN":
                                case "ImportedDecodedPIN":
                                case "Name":
                                    ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PersonnelObjectChanged: [PERSONNELOBJECTUPDATE] ITv2 user recieved at server for property {0}", propertyChanged.Property));
                                    // Name and PIN changes reach the panels only when four
                                    // conditions hold: both Personnel system flags are on, the
                                    // person is not disabled, and no earlier property in this
                                    // event has already triggered the write. Otherwise the change
                                    // is logged as ignored and the panels keep their previous
                                    // values.
                                    if (CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly") && panelsForPersonnel.Count > 0 && !accessCodeUpdatedToPanels && personnelObject != null && !personnelObject.Disabled)
                                    {
                                        UpdateUserNameAndPINAttributesToPanel(personnelObject, panelsForPersonnel);
                                        accessCodeUpdatedToPanels = true;
                                    }
                                    else
                                    {
                                        ITV2ServerHelper.WriteTraceLog("PIN update for ITv2 User ignored At server");
                                    }

                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string strException = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelObject.Itv2PersonnelObjectChanged().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(strException);
                ITV2ServerHelper.WriteTraceLog(strException);
            }
        }

        /// <summary>
        /// Overload without a Personnel. For each online panel that is not synchronizing or
        /// importing, it writes the access code for the mapped user index, then rewrites that
        /// user's attributes from the profile cache. Unlike the overload that takes a Personnel, it
        /// does not compare anything against the panel's own access code.
        /// </summary>
        private static void WriteUserAccessCodeToPanels(Dictionary<int, int> panelsForPersonnel, bool isDisable, int userAccessCode = 0)
        {
            foreach (KeyValuePair<int, int> panelPair in panelsForPersonnel)
            {
                Itv2IntrusionPanel itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelPair.Key);
                // Missing and offline panels are skipped and only traced; this method does not
                // retry them.
                if (itv2Panel == null || itv2Panel.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAccessCodeToPanels Panel Not Online");
                    continue;
                }
                // Panels being synchronized or with an import in progress are skipped without a
                // trace entry.
                if (itv2Panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing && itv2Panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing && itv2Panel.ImportStatus != ImportStatusEnum.InProgress)
                {
                    WriteUserAccessCodeToSpecificPanel(isDisable, itv2Panel, panelPair.Value, userAccessCode);
                    // Attributes are written only when the profile cache holds a user for this
                    // user index and panel; the panel's own AccessCode is passed as the
                    // programming code.
                    Itv2User cachedUser = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(panelPair.Value, itv2Panel.ObjectID);
                    if (cachedUser != null)
                    {
                        WriteUserAttributesToPanel(cachedUser, cachedUser.UserIndex, itv2Panel, itv2Panel.AccessCode);
                    }
                }
            }
        }
        /// <summary>
        /// Checks whether the personnel pin is already used by another user of the panel
        /// </summary>
        /// <param name="personnelPin"></param>
        /// <param name="panelId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        internal static bool IsDuplicateUserPin(string personnelPin, string panelId, int userId)
        {
            // The PIN is encrypted with EncryptDecryptEngine, and the encrypted form is matched
            // against UserPin on the given panel. PageSize int.MaxValue fetches all matches as a
            // single page.
            string encryptedPin = EncryptDecryptEngine.Encrypt(personnelPin, true);
            CollectionCriteria itv2IntrusionUsersCriteria = new CollectionCriteria(typeof(Itv2IntrusionUsers))
            {
                WhereClause = "UserPin = ? and DeviceID = ?",
                Arguments = new object[] { encryptedPin, panelId },
                PageNumber = 1,
                PageSize = int.MaxValue,
            };

            var itv2UsersWithSamePin = new List<string> { };
            // objectId ends up equal to userId in every case, so the row whose ObjectID is userId
            // is excluded from the match. UpdateUserNameAndPinToITv2Users passes the row being
            // updated, so that row never counts as its own duplicate.
            var objectId = Int32.MinValue;
            if (userId != objectId)
            {
                objectId = userId;
            }

            var dbDataServiceCollection = ClientServerConnection.Instance.FindCollection(itv2IntrusionUsersCriteria) as DataServiceCollection;
            if (dbDataServiceCollection != null)
            {
                dbDataServiceCollection.LoadContainerOnEnumeration = false;
            }

            if (dbDataServiceCollection != null && dbDataServiceCollection.Count > 0)
            {
                // Example: rows with ObjectIDs 7 and 12 share the PIN on panel 3. Called with
                // userId 7, row 12 remains and the method returns true. Called with userId 99,
                // both rows remain and it also returns true.
                var userPinList = from Itv2IntrusionUsers
                                  in dbDataServiceCollection.Cast<Itv2IntrusionUsers>().Cast<Itv2IntrusionUsers>()
                                  where Itv2IntrusionUsers.ObjectID != objectId
                                  select Itv2IntrusionUsers;
                foreach (var userInfo in userPinList)
                {
                    // The result depends only on whether at least one row passes the ObjectID
                    // filter; the distinct list is only tested with Any().
                    if (!itv2UsersWithSamePin.Contains(userInfo.UserPin))
                    {
                        itv2UsersWithSamePin.Add(userInfo.UserPin);
                    }
                }
                dbDataServiceCollection.Dispose();
            }

            if (itv2UsersWithSamePin.Any())
            {
                return true;
            }
            return false;
        }

        private static void UpdateUserNameAndPINAttributesToPanel(Personnel itv2Personnel, Dictionary<int, int> panelsForPersonnel)
        {
            // A null personnel does nothing. Otherwise the database user rows and the profile
            // cache are updated first, and only then are the panel writes made, which read the
            // user from the profile cache.
            if (itv2Personnel != null)
            {
                UpdateUserNameAndPinToITv2Users(panelsForPersonnel, itv2Personnel);
                // isDisable is false here, so the overload's check that the personnel PIN differs
                // from each panel's access code applies.
                WriteUserAccessCodeToPanels(itv2Personnel, panelsForPersonnel, false, 0);
            }
        }

        /// <summary>
        /// Itv2s the personnel object deleted.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void Itv2PersonnelObjectDeleted(object sender, EventArgs eventArgs)
        {
            // On deletion the person leaves the user cache and every mapped panel user index is
            // reset to the default access code. The Itv2IntrusionUsers rows are then deleted and
            // their partition mappings removed.
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                Personnel personnelObject = sender as Personnel;

                if (personnelObject == null)
                {
                    return;
                }

                //remove it from cache
                ServerComponentKnownObjects.Instance.Itv2Cache.User.Remove(personnelObject);
                // The panel map must be built before the loop below deletes the Itv2IntrusionUsers
                // rows. GetPanelsForPersonnel reads those same rows by PersonnelGUID and would
                // find none afterwards.
                Dictionary<int, int> panelsForPersonnel = GetPanelsForPersonnel(personnelObject);
                // With isDisable true, DefaultUserProgramming is sent for each user index and the
                // PIN-equals-access-code check is skipped.
                WriteUserAccessCodeToPanels(personnelObject, panelsForPersonnel, true);
                // The mapping is queried again rather than reusing the map. The map keeps only the
                // first row per panel, as plain integers, and holds no objects to delete.
                IDataServiceCollection panelConfigs = GetPanelPersonnelMapping(personnelObject);
                List<Itv2IntrusionUsers> mappedUsers = new List<Itv2IntrusionUsers>();
                if (panelConfigs != null)
                {
                    foreach (DataServiceObject panelTimeModeConfig in panelConfigs)
                    {
                        Itv2IntrusionUsers mappedUser = panelTimeModeConfig as Itv2IntrusionUsers;
                        if (mappedUser != null)
                        {
                            mappedUsers.Add(mappedUser);
                        }
                        // Every row is deleted by key, including rows that fail the
                        // Itv2IntrusionUsers cast; those are simply not added to mappedUsers.
                        ClientServerConnection.Instance.DeleteObject(panelTimeModeConfig.ObjectKey);
                    }
                }

                // Partition mappings are deleted only for the panel users found in the mapping read above.
                Itv2PanelWriteHelper panelWriter = new Itv2PanelWriteHelper();
                // An exception in any earlier step skips this loop entirely and is only logged.
                foreach (Itv2IntrusionUsers mappedUser in mappedUsers)
                {
                    panelWriter.DeletePartitionUserMappingForDeletedUser(mappedUser);
                }
            }
            catch (Exception e)
            {
                string strException = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelObject.Itv2PersonnelObjectDeleted().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(strException);
                ITV2ServerHelper.WriteTraceLog(strException);
            }
        }

        /// <summary>
        /// Personnel-aware overload with the same per-panel flow as the other
        /// WriteUserAccessCodeToPanels. When not disabling, it also skips any panel whose
        /// AccessCode equals the person's DecodedPIN as a string. userAccessCode is passed through
        /// to WriteUserAccessCodeToSpecificPanel unchanged.
        /// </summary>
        private static void WriteUserAccessCodeToPanels(Personnel itv2Personnel, Dictionary<int, int> panelsForPersonnel, bool isDisable, int userAccessCode = 0)
        {
            ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAccessCodeToPanels Enter");
            foreach (KeyValuePair<int, int> panelPair in panelsForPersonnel)
            {
                Itv2IntrusionPanel itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelPair.Key);
                if (itv2Panel == null || itv2Panel.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAccessCodeToPanels Panel Not Online");
                    continue;
                }
                if (itv2Panel != null && itv2Personnel != null && !isDisable)
                {
                    // Example: DecodedPIN 1234 with panel AccessCode "1234" skips the panel, while
                    // AccessCode "01234" does not match and the write proceeds.
                    if (itv2Personnel.DecodedPIN.ToString() == itv2Panel.AccessCode)
                    {
                        ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAccessCodeToPanels Failed due to invalid personnel pin");
                        continue;
                    }
                }

                if (itv2Panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing && itv2Panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing && itv2Panel.ImportStatus != ImportStatusEnum.InProgress)
                {
                    WriteUserAccessCodeToSpecificPanel(isDisable, itv2Panel, panelPair.Value, userAccessCode);
                    Itv2User cachedUser = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(panelPair.Value, itv2Panel.ObjectID);
                    if (cachedUser != null)
                    {
                        WriteUserAttributesToPanel(cachedUser, cachedUser.UserIndex, itv2Panel, itv2Panel.AccessCode);
                    }
                }
            }
            ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAccessCodeToPanels Exit");
        }
        /// <summary>
        /// Writes the person's name and PIN into each Itv2IntrusionUsers row mapped to an online
        /// panel. A PIN that equals the panel access code, or already exists on that panel, is
        /// rejected first. Each rejection is journaled as an access code failure under
        /// DuplicatePinExists. A null panel map does nothing.
        /// </summary>
        private static void UpdateUserNameAndPinToITv2Users(Dictionary<int, int> panelsForPersonnel, Personnel itv2Personnel)
        {
            if (panelsForPersonnel != null)
            {

                // Only a DecodedPIN above zero is written. Zero is journaled below as an empty
                // PIN, and any other value reaches neither block.
                if (itv2Personnel != null && itv2Personnel.DecodedPIN > 0)
                {
                    string personnelAccessCode = string.Empty;
                    // The base name is LastName_FirstName. With LastName "L", FirstName "F", panel
                    // "P1" and UserIndex 4, the stored user name becomes "L_F_P1_4".
                    string personnelName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", itv2Personnel.LastName, itv2Personnel.FirstName);
                    personnelAccessCode = itv2Personnel.DecodedPIN.ToString();
                    foreach (KeyValuePair<int, int> panelPair in panelsForPersonnel)
                    {
                        string panelName = string.Empty;
                        Itv2IntrusionPanel itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelPair.Key);
                        if (itv2Panel == null || itv2Panel.OnlineStatus != OnlineStatusEnum.Online)
                        {
                            ITV2ServerHelper.WriteTraceLog("PersonnelObject.UpdateUserNameAndPinToITv2Users Panel Not Online");
                            continue;
                        }
                        panelName = itv2Panel.Name;

                        var whereClauseArgs = new object[] { panelPair.Value, panelPair.Key };
                        // The row is found by UserIndex and DeviceID from the panel map; a panel
                        // with no matching row is skipped without logging.
                        Itv2IntrusionUsers itv2User = ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "UserIndex = ? and DeviceID = ?", whereClauseArgs) as Itv2IntrusionUsers;
                        if (itv2User != null)
                        {
                            if (itv2Personnel.DecodedPIN.ToString() != itv2Panel.AccessCode)
                            {
                                // The duplicate check looks only at this panel and excludes this
                                // row's own ObjectID.
                                bool isDuplicatePinExist = IsDuplicateUserPin(personnelAccessCode, panelPair.Key.ToString(), itv2User.ObjectID);
                                if (isDuplicatePinExist)
                                {
                                    var message = string.Format(CultureInfo.InvariantCulture, "Personnel: {0} and ITV2 User: {1}", personnelName, itv2User.Name);
                                    // The journal entry names both the person and the existing
                                    // panel user, and the row is left unchanged.
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAccessCodeOperationFailed(itv2Panel, message, PersistMessage.DuplicatePinExists);
                                    ITV2ServerHelper.WriteTraceLog($"Duplicate Pin exists in panel {panelName} : Access code And Name Update is not successful for User at user index:{itv2User.UserIndex} ");
                                }
                                else
                                {
                                    string userName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", personnelName, panelName, itv2User.UserIndex);
                                    itv2User.LastModifiedTime = DateTime.Now;
                                    // Only Name and UserPin are sent in the update. The local
                                    // object and the profile cache change only when the call
                                    // returns non-null, so a failed update leaves the cache as it
                                    // was.
                                    var isSuccess = ClientServerConnection.Instance.UpdateObject(itv2User.ObjectKey, new string[] { "Name", "UserPin" }, new object[] { userName, personnelAccessCode });
                                    if (isSuccess != null)
                                    {
                                        ITV2ServerHelper.WriteTraceLog($"Access code And Name Update  successful for User at user index : {itv2User.UserIndex}  for panel {panelName}" );
                                        itv2User.Name = userName;
                                        itv2User.UserPin = personnelAccessCode;
                                        ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(itv2User);
                                    }
                                }

                            }
                            else if (itv2Personnel.DecodedPIN.ToString() == itv2Panel.AccessCode)
                            {
                                var message = string.Format(CultureInfo.InvariantCulture, "Personnel: {0} and ITV2 User: {1}", personnelName, itv2User.Name);
                                Itv2ServerComponent.Itv2JournalHelperObject.JournalAccessCodeOperationFailed(itv2Panel, message, PersistMessage.DuplicatePinExists);
                                ITV2ServerHelper.WriteTraceLog( $"Access code And Name Update  failed for User at user index :  {itv2User.UserIndex}  for panel {panelName} - Personnel PIN is same as panel master code");
                            }
                            else
                            {
                                ITV2ServerHelper.WriteTraceLog($"Access code And Name Update  failed for User at user index :  {itv2User.UserIndex}  for panel {panelName} - Personnel PIN is invalid");
                            }
                        }
                    }
                }

                // A zero PIN writes nothing. For each online panel with a matching user row, a
                // failure is journaled, again under DuplicatePinExists.
                if (itv2Personnel != null && itv2Personnel.DecodedPIN == 0)
                {
                    foreach (KeyValuePair<int, int> panelPair in panelsForPersonnel)
                    {
                        Itv2IntrusionPanel itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelPair.Key);
                        if (itv2Panel == null || itv2Panel.OnlineStatus != OnlineStatusEnum.Online)
                        {
                            ITV2ServerHelper.WriteTraceLog("PersonnelObject.UpdateUserNameAndPinToITv2Users Panel Not Online");
                            continue;
                        }

                        var whereClauseArgs = new object[] { panelPair.Value, panelPair.Key };
                        Itv2IntrusionUsers itv2User = ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "UserIndex = ? and DeviceID = ?", whereClauseArgs) as Itv2IntrusionUsers;
                        if (itv2User != null)
                        {
                            var message = string.Format(CultureInfo.InvariantCulture, "Personnel: {0} pin is Empty", itv2Personnel.Name);
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalAccessCodeOperationFailed(itv2Panel, message, PersistMessage.DuplicatePinExists);
                            ITV2ServerHelper.WriteTraceLog("Personnel PIN is empty: Access code And Name Update is not successful for User ");
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Sets Enabled to the opposite of isDisabled on each mapped user row, stamps
        /// LastModifiedTime, persists the row and refreshes the profile cache. Unlike the panel
        /// writers, this runs for every mapped panel regardless of its online state.
        /// </summary>
        private static void UpdateUsersForDisabledPersonnel(Dictionary<int, int> panelsForPersonnel, bool isDisabled)
        {
            if (panelsForPersonnel != null)
            {
                foreach (KeyValuePair<int, int> panelPair in panelsForPersonnel)
                {
                    Itv2IntrusionUsers itv2User = null;
                    // The where-clause arguments follow the placeholder order: user index first,
                    // then panel ObjectID.
                    object[] whereClauseArgs = new object[] { panelPair.Value, panelPair.Key };
                    itv2User = ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "UserIndex = ? and DeviceID = ?", whereClauseArgs) as Itv2IntrusionUsers;
                    if (itv2User != null)
                    {
                        itv2User.Enabled = !isDisabled;
                        itv2User.LastModifiedTime = DateTime.Now;
                        ClientServerConnection.Instance.PersistObject(itv2User);
                        ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(itv2User);
                    }
                }
            }
        }

        /// <summary>
        /// Restores a re-enabled user's partition assignments on each online panel that has a
        /// controller. It opens configuration mode, sends the distinct partition group numbers from
        /// PartitionUserMapping for the user's index, and closes configuration mode in a finally
        /// block.
        /// </summary>
        private static void WritePartitionUserMapping(Personnel itv2Personnel, Dictionary<int, int> panelsForPersonnel)
        {
            // foreach panel update the partition assignments
            foreach (KeyValuePair<int, int> panelPair in panelsForPersonnel)
            {
                Itv2IntrusionPanel itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelPair.Key);

                if (itv2Panel == null || itv2Panel.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog("PersonnelObject.WritePartitionUserMapping Panel Not Online");
                    continue;
                }

                // A panel without a controller is skipped without logging.
                Itv2PanelController panelController = Itv2ServerComponent.GetController(itv2Panel.ObjectID);
                if (panelController != null)
                {
                    //Panel re-attaches when PC down for a while (update partition user mapping and enable/disable)
                    panelController.WasConfigurationWriteDone = true;

                    // Both controller properties are set before ENTERCONFIG is sent and are not
                    // reset by this method.
                    panelController.CurrentOperation = OperationEnums.Synchronization;

                    Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();
                    dataToPrepare.Add(DefaultAccessFields.Partition.ToString(), 1);
                    dataToPrepare.Add(DefaultAccessFields.ProgrammingType.ToString(), ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                    dataToPrepare.Add(DefaultAccessFields.ProgrammingAccessCode.ToString(), itv2Panel.AccessCode);
                    dataToPrepare.Add(DefaultAccessFields.ReadWriteAccess.ToString(), ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                    // The success-and-continue response is queued before the command that expects
                    // it is sent; the assignment write below follows the same pattern.
                    panelController.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.STATUS_CODE_RESPONSE_COMMAND_SUCCESSFUL_AND_CONTINUE);
                    panelController.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
                    try
                    {

                    // The profile cache is keyed by user index and panel ObjectID. With no cached
                    // user, only ENTERCONFIG and EXITCONFIG go out.
                    Itv2User itv2User = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(panelPair.Value, panelPair.Key);
                    if (itv2User != null)
                    {
                        IDataServiceCollection partitionRelations = ClientServerConnection.Instance.FindCollection(typeof(PartitionUserMapping), "UserObjectID = ? and DeviceID = ?", new object[] { itv2User.ObjectID, itv2Panel.ObjectID }) as IDataServiceCollection;
                        if (partitionRelations != null)
                        {
                            partitionRelations.LoadContainerOnEnumeration = false;

                            List<int> partitionsAssigned = new List<int>();
                            // Each mapping's PartitionGUID is parsed and resolved to a partition,
                            // and each GroupNumber is kept once: mappings to partitions with group
                            // numbers 1, 2 and 2 give [1, 2]. A malformed GUID or an unknown
                            // partition throws here, and after the finally block runs the
                            // exception ends the loop over the remaining panels.
                            partitionsAssigned.AddRange((from mapObject in partitionRelations.Cast<DataServiceObject>()
                                                         let partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByGuid(Guid.Parse(mapObject["PartitionGUID"].ToString()))
                                                         select partition).Select(partitionToAssign => partitionToAssign.GroupNumber).Distinct());

                            Dictionary<string, object> userDataToPrepare = new Dictionary<string, object>();
                            // The write covers exactly one user code, starting at the user's
                            // index.
                            userDataToPrepare.Add(DefaultAccessFields.UserCodeStartIndex.ToString(), itv2User.UserIndex);
                            userDataToPrepare.Add(DefaultAccessFields.UserCodeCount.ToString(), 1);
                            userDataToPrepare.Add(DefaultAccessFields.PartitionBitMaskLengthPerUsers.ToString(), 1);
                            userDataToPrepare.Add(DefaultAccessFields.Partitions.ToString(), partitionsAssigned.ToArray());
                            panelController.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.STATUS_CODE_RESPONSE_COMMAND_SUCCESSFUL_AND_CONTINUE);
                            panelController.SendItv2Command("USERWRITEACCESSCODESASSIGNMENT", userDataToPrepare, true, 10000);
                        }
                    }
                    }
                    finally
                    {
                        // EXITCONFIG is sent even when no user or mappings were found, or when a mapping's
                        // partition lookup throws, so every ENTERCONFIG gets closed.
                        panelController.SendItv2Command("EXITCONFIG", dataToPrepare, false, 10000);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one user's access code at userNumber on one panel. A disable asks for default
        /// user programming; otherwise the code comes from the profile cache. With no controller,
        /// nothing is sent. With no cached user, an enable still sends all three commands, just
        /// without an AccessCodeList.
        /// </summary>
        private static void WriteUserAccessCodeToSpecificPanel(bool isDisable, Itv2IntrusionPanel panel, int userNumber, int userAccessCode = 0)
        {
            Itv2PanelController panelController = Itv2ServerComponent.GetController(panel.ObjectID);
            if (panelController != null)
            {
                // AccessCodeLength is half the panel access code's character count, rounded down:
                // a 4-character code gives 2, a 5-character code gives 2 and an 8-character code
                // gives 4. A null panel AccessCode throws here.
                int passwordLength = (panel.AccessCode.Length / 2);

                Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();
                dataToPrepare.Add(DefaultAccessFields.Partition.ToString(), 1);
                dataToPrepare.Add(DefaultAccessFields.ProgrammingType.ToString(), ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                dataToPrepare.Add(DefaultAccessFields.ProgrammingAccessCode.ToString(), panel.AccessCode);
                dataToPrepare.Add(DefaultAccessFields.ReadWriteAccess.ToString(), ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                dataToPrepare.Add(DefaultAccessFields.UserNumberStart.ToString(), userNumber);
                dataToPrepare.Add(DefaultAccessFields.NumberOfUsers.ToString(), 1);
                dataToPrepare.Add(DefaultAccessFields.AccessCodeLength.ToString(), passwordLength);

                if (isDisable)
                {
                    ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAccessCodeToSpecificPanel() : Access code removed as personnel is disabled at user index: " + userNumber);
                    // With this entry in place and no AccessCodeList added, a disabled user's code
                    // is not sent to the panel.
                    dataToPrepare.Add("DefaultUserProgramming", "Default");
                }
                else
                {
                    ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAccessCodeToSpecificPanel() : Access code exists for user at user index: " + userNumber);
                    Itv2User cachedUser = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(userNumber, panel.ObjectID);
                    if (cachedUser != null)
                    {
                        int userAccessCodeAsInt = 0;
                        // A null or unparsable UserCode leaves 0: "1234" sends [1234], while
                        // "12a4" sends [0].
                        int.TryParse(cachedUser.UserCode, out userAccessCodeAsInt);
                        dataToPrepare.Add("AccessCodeList", new int[] { userAccessCodeAsInt });
                    }
                }
                SendAccessCodeWriteCommands(panelController, dataToPrepare);
            }
        }

        /// <summary>
        /// Builds a map from panel ObjectID (DeviceID) to the person's user index on that panel.
        /// When a person has several rows for one panel, the first row enumerated wins: rows (5,
        /// 3), (5, 7) and (9, 2), given as (DeviceID, UserIndex), produce {5: 3, 9: 2}. A null
        /// query result gives an empty map, which callers treat as no panels.
        /// </summary>
        private static Dictionary<int, int> GetPanelsForPersonnel(Personnel itv2Personnel)
        {
            Dictionary<int, int> panelObjectIdAndUserNumber = new Dictionary<int, int>();
            IDataServiceCollection dbDataServiceCollection = GetPanelPersonnelMapping(itv2Personnel);
            if (dbDataServiceCollection != null)
            {
                foreach (DataServiceObject userObject in dbDataServiceCollection)
                {
                    // Convert.ToInt32 turns a null field into 0 and throws on a non-numeric value,
                    // which aborts the calling handler.
                    int panelObjectId = Convert.ToInt32(userObject["DeviceID"]);
                    if (!panelObjectIdAndUserNumber.ContainsKey(panelObjectId))
                    {
                        panelObjectIdAndUserNumber.Add(panelObjectId, Convert.ToInt32(userObject["UserIndex"]));
                    }
                }
            }
            return panelObjectIdAndUserNumber;
        }

        /// <summary>
        /// Queries every Itv2IntrusionUsers row whose PersonnelGUID is the person's GUID; a null
        /// personnel throws on personnel.GUID. The result may be null, and both callers check for
        /// that.
        /// </summary>
        private static IDataServiceCollection GetPanelPersonnelMapping(Personnel personnel)
        {

            object[] whereClauseArgs = new object[] { personnel.GUID };
            IDataServiceCollection dbDataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionUsers), "PersonnelGUID = ?", whereClauseArgs) as IDataServiceCollection;
            if (dbDataServiceCollection != null)
            {
                dbDataServiceCollection.LoadContainerOnEnumeration = false;
            }
            return dbDataServiceCollection;
        }

        /// <summary>
        /// Sends ENTERCONFIG, USERWRITEACCESSCODES and EXITCONFIG with one shared dictionary,
        /// queuing a success-and-continue response before each command.
        /// </summary>
        private static void SendAccessCodeWriteCommands(Itv2PanelController controller, Dictionary<string, object> dataToPrepare)
        {
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.STATUS_CODE_RESPONSE_COMMAND_SUCCESSFUL_AND_CONTINUE);
            controller.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.STATUS_CODE_RESPONSE_COMMAND_SUCCESSFUL_AND_CONTINUE);
            controller.SendItv2Command("USERWRITEACCESSCODES", dataToPrepare, true, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.STATUS_CODE_RESPONSE_COMMAND_SUCCESSFUL_AND_CONTINUE);
            controller.SendItv2Command("EXITCONFIG", dataToPrepare, true, 10000);
        }

        /// <summary>
        /// Packs the user's attribute flags into one byte and writes it to the user index on the
        /// panel, using the given programming access code. Exceptions are logged and swallowed, and
        /// the exit trace is written either way.
        /// </summary>
        private static void WriteUserAttributesToPanel(Itv2User userObject, int userNumber, Itv2IntrusionPanel panel, string accessCode)
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAttributesToPanel() Enter: User Attribues update for panel for at user index: " + userNumber);
                Itv2PanelController panelController = Itv2ServerComponent.GetController(panel.ObjectID);
                if (panelController != null)
                {
                    List<byte> userAttributesMask = new List<byte>();
                    // BitArray.CopyTo puts index 0 in the least significant bit. For example,
                    // supervisor and one-time use set with everything else clear give 0b10000001,
                    // which is byte 129.
                    BitArray userAttributes = new BitArray(8);
                    userAttributes[0] = Convert.ToBoolean(userObject.IsSupervisor);
                    userAttributes[1] = Convert.ToBoolean(userObject.IsDuressCode);
                    userAttributes[2] = Convert.ToBoolean(userObject.IsZoneBypass);
                    userAttributes[3] = Convert.ToBoolean(userObject.IsRemoteAccess);
                    // Bits 4 and 5 are always sent clear.
                    userAttributes[4] = false;
                    userAttributes[5] = false;
                    userAttributes[6] = Convert.ToBoolean(userObject.IsBellSquawk);
                    userAttributes[7] = Convert.ToBoolean(userObject.IsOneTimeUse);

                    byte[] userAttributesInArray = new byte[1];
                    userAttributes.CopyTo(userAttributesInArray, 0);
                    userAttributesMask.Add(userAttributesInArray[0]);
                    Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();
                    dataToPrepare.Add(DefaultAccessFields.Partition.ToString(), 1);
                    dataToPrepare.Add(DefaultAccessFields.ProgrammingType.ToString(), ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                    dataToPrepare.Add(DefaultAccessFields.ProgrammingAccessCode.ToString(), accessCode);
                    dataToPrepare.Add(DefaultAccessFields.ReadWriteAccess.ToString(), ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                    dataToPrepare.Add(DefaultAccessFields.UserNumberStart.ToString(), userNumber);
                    dataToPrepare.Add(DefaultAccessFields.NumberOfUsers.ToString(), 1);
                    dataToPrepare.Add(DefaultAccessFields.AttributeLength.ToString(), 1);
                    dataToPrepare.Add(DefaultAccessFields.UserAttributes.ToString(), userAttributesMask);
                    // Only ENTERCONFIG has a queued response; the attribute write and EXITCONFIG
                    // are sent with false as the third argument and no queued response.
                    panelController.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.STATUS_CODE_RESPONSE_COMMAND_SUCCESSFUL_AND_CONTINUE);
                    panelController.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
                    panelController.SendItv2Command("USERWRITEUSERATTRIBUTE", dataToPrepare, false, 10000);
                    panelController.SendItv2Command("EXITCONFIG", dataToPrepare, false, 10000);
                }
            }
            catch (Exception e)
            {
                string strException = string.Format(CultureInfo.InvariantCulture, "Exception: PersonnelObject.WriteUserAttributesPiece().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(strException);
                ITV2ServerHelper.WriteTraceLog(strException);
            }

            ITV2ServerHelper.WriteTraceLog("PersonnelObject.WriteUserAttributesToPanel() Exit: User Attribues update for panel for at user index: " + userNumber);
        }
    }
}
