/*
 * Sends user access codes, attribute bytes and partition assignments to ITV2 intrusion panels
 * through a panel controller, and keeps the related stored user and partition mapping records in
 * step. Each panel write fills a string-keyed dictionary of programming parameters and sends
 * ENTERCONFIG, one write command, then EXITCONFIG, enqueuing an expected COMMANDSUCCESS on the
 * controller before each send. The batch writers look up the panel by object id, stop unless it is
 * Online, fetch its controller from Itv2ServerComponent, and split lists of more than ten users
 * into groups of ten with getBatchUsersForWriting. The persistence methods store a user's
 * partition mapping through AccessCodePartitionAssignmentHandler, copy a personnel PIN onto a user
 * after a duplicate check, and delete a deleted user's mapping records. The class keeps no state
 * of its own; all data comes from the arguments and the shared ServerComponentKnownObjects,
 * ClientServerConnection and Itv2ServerComponent instances.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
    //  Included for Import Phase2  --8A
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;

    /// <summary>
    /// Holds no fields, so one instance can serve any panel and any caller; each method works only
    /// on its arguments and on the shared singletons it reads from.
    /// </summary>
    public class Itv2PanelWriteHelper
    {
        /// <summary>
        /// send write command to send data
        /// </summary>       
        internal void SendAccessCodeWriteCommands(Itv2PanelController controller, Dictionary<string, object> dataToPrepare)
        {
            // An expected COMMANDSUCCESS is enqueued right before each send, so the controller's
            // expected responses line up one for one, in order, with the three commands; keep
            // every enqueue directly before its send when changing this sequence.
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            // The same dictionary instance goes to all three commands, each sent with true as the
            // third argument and 10000 as the last; the attribute and partition writers further
            // down pass false for their second and third commands instead.
            controller.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            // Every access code writer in this class ends by calling this method, so a change to
            // this three-step sequence changes the single-user, batch, sync and default-reset
            // writes alike.
            controller.SendItv2Command("USERWRITEACCESSCODES", dataToPrepare, true, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            controller.SendItv2Command("EXITCONFIG", dataToPrepare, true, 10000);
        }

        /// <summary>
        /// Creating a dictionary and persisting the data in the database.
        /// This method is called during the import.
        /// </summary>
        internal void PersistPartitionUserMapping(Itv2IntrusionPanel panel, int userIndex)
        {
            // A null panel makes the whole method do nothing, not even the enter trace.
            if (panel != null)
            {
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PersistPartitionUserMapping Enter");
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper.PersistPartitionUserMapping IMPORTQUEUE Panel-{0} - User{1} ", panel.ObjectID, userIndex));

                // Reads every partition stored under the panel GUID; the null check that follows
                // only writes a trace line and does not change the flow.
                DataServiceObject[] partitionCollecion = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionsByPanelGuid(panel.GUID);
                if (partitionCollecion != null)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PersistPartitionUserMapping partitionCollection  Exists ");
                }
                AccessCodePartitionAssignmentHandler partitionUserAssignment = new AccessCodePartitionAssignmentHandler();
                Dictionary<string, object> dataDictionary = new Dictionary<string, object>();
                // Outer key is the user index, inner key the partition group number, value the
                // selection flag; here the outer map always holds exactly one user.
                Dictionary<int, Dictionary<int, bool>> partitionUserMapping = new Dictionary<int, Dictionary<int, bool>>();

                Dictionary<int, bool> partitionColection = new Dictionary<int, bool>();

                // Every partition of the panel is marked selected, so the user is mapped to all of
                // them. Example: partitions with group numbers 1, 2 and 4 give {1: true, 2: true,
                // 4: true}. Two partitions with the same GroupNumber would make Dictionary.Add
                // throw ArgumentException, and this method has no catch.
                foreach (Itv2IntrusionPartition partitionObject in partitionCollecion)
                {
                    partitionColection.Add(partitionObject.GroupNumber, true);
                }
                //Dictionary is  < User Index, < partition object group number , Select Status> >
                partitionUserMapping.Add(userIndex, partitionColection);
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PersistPartitionUserMapping   Add group number complete");
                // The mapping is the only entry in the dictionary handed to the handler, stored
                // under the key UserPartitionAssignmentMappingData.
                dataDictionary.Add("UserPartitionAssignmentMappingData", partitionUserMapping);
                // The handler takes an Itv2LocalPanel, so only the key, object id, GUID, account
                // number and name are copied over from the persistence object; no other panel
                // property reaches the handler.
                Itv2LocalPanel itv2LocalPanel = new Itv2LocalPanel
                {
                    ObjectKey = panel.ObjectKey,
                    ObjectId = panel.ObjectID,
                    Guid = panel.GUID,
                    PanelAccountNumber = panel.PanelAccountNumber,
                    Name = panel.Name
                };
                // Handle runs synchronously; any exception it throws goes straight to the caller,
                // since this method has no try block.
                partitionUserAssignment.Handle(itv2LocalPanel, dataDictionary);
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PersistPartitionUserMapping Exit ");
            }
        }

        /// <summary>
        /// Writing user access code from the entered access code
        /// </summary>
        /// <param name="isDisable">it it true if user is deleted or deactivated</param>
        internal void WriteUserAccessCodeToSpecificPanel(bool isDisable, Itv2IntrusionPanel panel, int userNumber, string userAccessCode = "0")
        {
            // A missing or offline panel ends the call after a trace line; nothing is queued for
            // later, and as the method returns void the caller gets no sign that no write
            // happened.
            if ((panel == null) || (panel.OnlineStatus != OnlineStatusEnum.Online))
            {
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.WriteUserAccessCodeToSpecificPanel IMPORTQUEUE Panel Not Online");
                return;
            }
            ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper WriteUserAccessCodeToSpecificPanel IMPORTQUEUE in Progress for: Panel-{0}- with userIndex-{1}", panel.ObjectID, userNumber.ToString()));
            //////////////////////////////////       To get the controller and check whether its valid.
            Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);

            // A null controller also ends the call quietly, after the start trace has already been
            // written.
            if (controller != null)
            {

                #region Send Dictionary

                // Code length is half the character count of the panel's own access code, by
                // integer division: a 4-character code gives 2, a 6-character code 3, and a
                // 5-character code 2. The one value applies to the user code written in this
                // request.
                var AccessCodeLength = (panel.AccessCode.Length) / 2;
                Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();

                // Partition is fixed at 1 and exactly one slot is written, starting at userNumber,
                // so NumberOfUsers is always 1 here.
                dataToPrepare.Add("Partition", 1);
                dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
                dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                dataToPrepare.Add("UserNumberStart", userNumber);
                dataToPrepare.Add("NumberOfUsers", 1);
                dataToPrepare.Add("AccessCodeLength", AccessCodeLength);

                // Disabling sends no AccessCodeList at all; the request carries
                // DefaultUserProgramming set to Default for the slot instead.
                if (isDisable == true)
                {
                    ITV2ServerHelper.WriteTraceLog("Access code removed as User is disabled at user index: IMPORTQUEUE " + userNumber.ToString());
                    dataToPrepare.Add("DefaultUserProgramming", "Default");
                }
                else
                {
                    // TryParse leaves code at 0 when userAccessCode is null, empty or not a whole
                    // number, so such a value reaches the panel as 0, the same as the default
                    // argument "0". Leading zeros are lost: "4821" becomes 4821, "0123" becomes
                    // 123, "48a1" becomes 0.
                    int code = 0;
                    int.TryParse(userAccessCode, out code);
                    dataToPrepare.Add("AccessCodeList", new int[] { code });
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteUserAccessCodeToSpecificPanel:IMPORTQUEUE  Access Code Valid ");
                }

                // The three sends run on this thread; the end trace below follows once they
                // return, without any check of their outcome.
                SendAccessCodeWriteCommands(controller, dataToPrepare);

                #endregion
                ////////////////////////////////////////////////////////////////////////////////   Send Import data to panel  

                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteUserAccessCodeToSpecificPanel IMPORTQUEUE  Write End " + userNumber.ToString());
            }
        }

        /// <summary>
        /// New Mehod writing to panel
        /// Writing specific panel batch users
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="userNumber"></param>
        /// <param name="users"></param>
        internal void WriteUserAccessCodesBatchToSpecificPanel(int panelId, List<int> userNumber, List<Itv2IntrusionUsers> users)
        {
            // An empty users or userNumber list makes the call a no-op. userNumber is used only
            // for the first entry in the trace lines; the slots written come from
            // users[0].UserIndex and the order of users.
            if ((users.Count > 0) && (userNumber.Count > 0))
            {
                //Added panel.ID or Panel object not getting properly
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                // The null-conditional makes a missing panel compare as not Online, so a lookup
                // miss and an offline panel take the same early return.
                if (panel?.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.WriteUserAccessCodesBatchToSpecificPanel ProcessBatchAsync Panel Not Online");
                    return;
                }
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper WriteUserAccessCodesBatchToSpecificPanel ProcessBatchAsync in Progress for: Panel-{0}- with start userIndex-{1}", panel.ObjectID, userNumber[0].ToString()));
                ////////////////////////////////////////////////////////////////////////////   To get the controller and check whether its valid.

                Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
                if (controller != null)
                {
                    // Computed once per call and shared by every batch; a 6-character panel code
                    // gives 3 for all of them.
                    var AccessCodeLength = (panel.AccessCode.Length) / 2;
                    #region Send Dictionary
                    //Added to set batch size of users for write , based on site
                    if (users.Count <= 10)
                    {
                        // Ten users or fewer go out as a single request built from the whole list.
                        PrepareAccessCodesAndSendToPanel(users, panel, controller, AccessCodeLength);
                    }
                    else
                    {
                        // Larger lists are split into groups of ten plus a remainder, each sent as
                        // its own ENTERCONFIG, write, EXITCONFIG exchange. Example: 23 users give
                        // requests of 10, 10 and 3 users, starting at the first, eleventh and
                        // twenty-first entries of the list.
                        List<List<Itv2IntrusionUsers>> batchedUsersForWriting = getBatchUsersForWriting(users, 10);
                        foreach (var userList in batchedUsersForWriting)
                        {
                            PrepareAccessCodesAndSendToPanel(userList, panel, controller, AccessCodeLength);
                        }
                    }
                    #endregion
                    //////////////////////////////////////////////// Send Import data to panel  
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteUserAccessCodesBatchToSpecificPanel ProcessBatchAsync  Write End " + userNumber[0].ToString());
                }
            }
        }

        /// <summary>
        /// New Mehod writing to panel
        /// Writing specific panel batch users
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="userNumber"></param>
        /// <param name="users"></param>
        internal void WriteUserAccessCodesBatchToSpecificPanelDuringSync(int panelId, List<int> userNumber, List<Itv2IntrusionUsers> users)
        {
            // Same guard, panel lookup, online check and ten-user batching as
            // WriteUserAccessCodesBatchToSpecificPanel; only the batch builder differs,
            // PrepareAccessCodesForSyncAndSendToPanel checking each user's enabled and personnel
            // state before using the PIN.
            if ((users.Count > 0) && (userNumber.Count > 0))
            {
                //Added panel.ID or Panel object not getting properly
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                if (panel?.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.WriteUserAccessCodesBatchToSpecificPanel ProcessBatchAsync Panel Not Online");
                    return;
                }
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper WriteUserAccessCodesBatchToSpecificPanel ProcessBatchAsync in Progress for: Panel-{0}- with start userIndex-{1}", panel.ObjectID, userNumber[0].ToString()));
                ////////////////////////////////////////////////////////////////////////////   To get the controller and check whether its valid.

                Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
                // As in the import variant, a null controller ends the call after the start trace.
                if (controller != null)
                {
                    var AccessCodeLength = (panel.AccessCode.Length) / 2;
                    #region Send Dictionary
                    //Added to set batch size of users for write , based on site
                    if (users.Count <= 10)
                    {
                        PrepareAccessCodesForSyncAndSendToPanel(users, panel, controller, AccessCodeLength);
                    }
                    else
                    {
                        // Batches are built and sent one after another on this thread, so a
                        // failure in one group stops the groups after it.
                        List<List<Itv2IntrusionUsers>> batchedUsersForWriting = getBatchUsersForWriting(users, 10);
                        foreach (var userList in batchedUsersForWriting)
                        {
                            PrepareAccessCodesForSyncAndSendToPanel(userList, panel, controller, AccessCodeLength);
                        }
                    }
                    #endregion
                    //////////////////////////////////////////////// Send Import data to panel  
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteUserAccessCodesBatchToSpecificPanel ProcessBatchAsync  Write End " + userNumber[0].ToString());
                }
            }
        }

        /// <summary>
        /// Builds one access code request for a batch in list order and sends it. Each user adds
        /// exactly one entry to AccessCodeList, so its length always equals NumberOfUsers: an
        /// enabled user with a numeric PIN gets that PIN, while a user missing from the cache,
        /// disabled in the cache, linked to disabled personnel, or with a non-numeric PIN gets the
        /// panel's own access code. users must be non-empty, since users[0] is read.
        /// </summary>
        private void PrepareAccessCodesForSyncAndSendToPanel(List<Itv2IntrusionUsers> users, Itv2IntrusionPanel panel, Itv2PanelController controller, int accessCodeLength)
        {
            Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();

            dataToPrepare.Add("Partition", 1);
            dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
            dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
            dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
            // The request carries no per-entry index beyond this first one, so each code lands by
            // its position after the start index, following the order of users.
            dataToPrepare.Add("UserNumberStart", users[0].UserIndex);
            dataToPrepare.Add("NumberOfUsers", users.Count);
            dataToPrepare.Add("AccessCodeLength", accessCodeLength);
            List<int> access = new List<int>();
            foreach (var user in users)
            {
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  PrepareAccessCodesForSyncAndSendToPanel: Access Code for user = " + user.UserIndex.ToString());
                //Changes regarding delete assignned default to deleted and new added users
                Itv2User UserObject = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(user.ObjectID);
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PrepareAccessCodesForSyncAndSendToPanel Intrusionuser enabled state  -8A " + user.Enabled);
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PrepareAccessCodesForSyncAndSendToPanel Cache User  enabled state  -8A " + UserObject?.IsEnabled);
                // A user with no cached profile gets the panel code before any personnel lookup is
                // made.
                if (UserObject == null)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PrepareAccessCodesForSyncAndSendToPanel USERENABLED -5A ");
                    access.Add(Convert.ToInt32(panel.AccessCode));
                    continue;
                }
                bool personnelDisabled = false;
                // Personnel are only consulted when a GUID is linked; an empty GUID, or a GUID
                // with no Personnel found, leaves personnelDisabled false so the cache flag alone
                // decides.
                if (user.PersonnelGUID != Guid.Empty)
                {
                    string whereClausePersonnel = "GUID = ?";
                    // One query per linked user through ClientServerConnection, so a batch of ten
                    // can add up to ten lookups.
                    var PersonnelObject = ClientServerConnection.Instance.FindObject(typeof(Personnel), whereClausePersonnel, new object[] { user.PersonnelGUID }) as Personnel;
                    if (PersonnelObject != null)
                    {
                        personnelDisabled = PersonnelObject.Disabled;
                    }
                }

                // Either flag is enough to withhold the PIN. Example: cache IsEnabled true but
                // linked personnel Disabled true still puts the panel code in this slot.
                if (!UserObject.IsEnabled || personnelDisabled)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PrepareAccessCodesForSyncAndSendToPanel USERENABLED -6A ");

                    access.Add(Convert.ToInt32(panel.AccessCode));
                    continue;
                }

                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PrepareAccessCodesForSyncAndSendToPanel USERENABLED -7A ");
                int accessCode = 0;
                // A PIN that does not parse gets the panel's own access code in its slot, as for
                // disabled users, so every code stays in its user's slot.
                if (Int32.TryParse(user.UserPin, out accessCode))
                {

                    access.Add(accessCode);
                }
                else
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.PrepareAccessCodesForSyncAndSendToPanel ACCESSCODEFAILED -1A ");
                    access.Add(Convert.ToInt32(panel.AccessCode));
                }
            }

            // ToArray gives an int[], the same type the single-user writer stores under
            // AccessCodeList.
            dataToPrepare.Add("AccessCodeList", access.ToArray());
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  PrepareAccessCodesForSyncAndSendToPanel:ProcessBatchAsync  Access Code for user Added");

            SendAccessCodeWriteCommands(controller, dataToPrepare);
        }

        /// <summary>
        /// Import variant: sends each user's PIN as stored, with no enabled or personnel check.
        /// An unparsable PIN gets the panel's own access code in its slot, as in the sync variant.
        /// </summary>
        private void PrepareAccessCodesAndSendToPanel(List<Itv2IntrusionUsers> users, Itv2IntrusionPanel panel,Itv2PanelController controller, int accessCodeLength)
        {
            Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();

            dataToPrepare.Add("Partition", 1);
            dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
            dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
            dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
            dataToPrepare.Add("UserNumberStart", users[0].UserIndex);
            dataToPrepare.Add("NumberOfUsers", users.Count);
            dataToPrepare.Add("AccessCodeLength", accessCodeLength);
            List<int> access = new List<int>();
            // No cache or personnel lookups happen here, so each user costs no store query.
            // Example: PINs "1111", "abc" and "0222" with panel code "5555" give [1111, 5555,
            // 222].
            foreach (var user in users)
            {
                int accessCode = 0;
                if (Int32.TryParse(user.UserPin, out accessCode))
                {

                    access.Add(accessCode);
                }
                else
                {
                    access.Add(Convert.ToInt32(panel.AccessCode));
                }
            }

            dataToPrepare.Add("AccessCodeList", access.ToArray());
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteUserAccessCodesBatchToSpecificPanel:ProcessBatchAsync  Access Code for user Added");

            SendAccessCodeWriteCommands(controller, dataToPrepare);
        }

        /// <summary>
        /// Resets a batch of slots to default on the panel instead of writing codes: the request
        /// holds the start index, the count and DefaultUserProgramming, but no AccessCodeList.
        /// Guard, online check and controller lookup match the other batch writers, but there is no
        /// ten-user split, so the whole list goes out as one request whatever its size.
        /// </summary>
        internal void WriteDeletedUserAccessCodesBatchToSpecificPanel(int panelId, List<int> userNumber, List<Itv2IntrusionUsers> users)
        {
            if ((users.Count > 0) && (userNumber.Count > 0))
            {
                //Added panel.ID or Panel object not getting properly
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                if (panel?.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.WriteDeletedUserAccessCodesBatchToSpecificPanel ProcessBatchAsync Panel Not Online");
                    return;
                }
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper WriteDeletedUserAccessCodesBatchToSpecificPanel ProcessBatchAsync in Progress for: Panel-{0}- with start userIndex-{1}", panel.ObjectID, userNumber[0].ToString()));
                ////////////////////////////////////////////////////////////////////////////   To get the controller and check whether its valid.

                Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
                if (controller != null)
                {
                    // Code length follows the same halving rule as the other writers, though no
                    // code list is sent with it.
                    var AccessCodeLength = (panel.AccessCode.Length) / 2;
                    Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();

                    dataToPrepare.Add("Partition", 1);
                    dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                    dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
                    dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                    dataToPrepare.Add("UserNumberStart", users[0].UserIndex);
                    dataToPrepare.Add("NumberOfUsers", users.Count);
                    dataToPrepare.Add("AccessCodeLength", AccessCodeLength);

                    // The outer Count > 0 check already guarantees users is non-empty, so this
                    // branch always runs and the Default entry is always present.
                    if (users.Any())
                    {
                        dataToPrepare.Add("DefaultUserProgramming", "Default");
                        ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteDeletedUserAccessCodesBatchToSpecificPanel:ProcessBatchAsync  Access Code for user Added");
                    }

                    SendAccessCodeWriteCommands(controller, dataToPrepare);

                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteDeletedUserAccessCodesBatchToSpecificPanel ProcessBatchAsync  Write End " + userNumber[0].ToString());
                }
            }
        }

        /// <summary>
        /// Same default-reset request as WriteDeletedUserAccessCodesBatchToSpecificPanel, for
        /// DefaultITv2User entries; from the users list only the first entry's UserIndex and the
        /// count are read, and the whole list is sent in one request.
        /// </summary>
        internal void WriteDeletedDefaultUserAccessCodesBatchToSpecificPanel(int panelId, List<int> userNumber, List<DefaultITv2User> users)
        {
            if ((users.Count > 0) && (userNumber.Count > 0))
            {
                //Added panel.ID or Panel object not getting properly
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                if (panel?.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper.WriteDeletedUserAccessCodesBatchToSpecificPanel ProcessBatchAsync Panel Not Online");
                    return;
                }
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper WriteDeletedUserAccessCodesBatchToSpecificPanel ProcessBatchAsync in Progress for: Panel-{0}- with start userIndex-{1}", panel.ObjectID, userNumber[0].ToString()));
                ////////////////////////////////////////////////////////////////////////////   To get the controller and check whether its valid.

                Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
                if (controller != null)
                {
                    var AccessCodeLength = (panel.AccessCode.Length) / 2;
                    Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();

                    dataToPrepare.Add("Partition", 1);
                    dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                    dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
                    dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                    dataToPrepare.Add("UserNumberStart", users[0].UserIndex);
                    dataToPrepare.Add("NumberOfUsers", users.Count);
                    dataToPrepare.Add("AccessCodeLength", AccessCodeLength);

                    if (users.Any())
                    {
                        dataToPrepare.Add("DefaultUserProgramming", "Default");
                        ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteDeletedUserAccessCodesBatchToSpecificPanel:ProcessBatchAsync  Access Code for user Added");
                    }

                    SendAccessCodeWriteCommands(controller, dataToPrepare);

                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WriteDeletedUserAccessCodesBatchToSpecificPanel ProcessBatchAsync  Write End " + userNumber[0].ToString());
                }
            }
        }

        /// <summary>
        /// Writes one attribute byte per user for a batch whose slots start at users[0].UserIndex.
        /// The caller supplies both the controller and the programming access code, so there is no
        /// panel lookup or online check here, unlike the access code writers. Any exception is
        /// written to the error and trace logs and swallowed, and the end trace follows either way.
        /// </summary>
        internal void WriteUserAttributesBatchToPanel(Itv2User UserObject, int userNumber, Itv2PanelController controller, string accessCode, List<Itv2IntrusionUsers> users, bool IsSyncToPanel)
        {
            try
            {
                if (users.Count > 0)
                {
                    ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper WriteUserAttributesBatchToPanel in Progress for userIndex-{0}", userNumber.ToString()));

                    ///////////////////////////////////////////Preparing the bit mask for attributes at userIndex
                    List<byte> listOfAttributesUser = GetAttributesforUserBatch(users);

                    // GetAttributesforUserBatch gives a cleared byte to users whose panel or cache
                    // profile is missing, so the list matches NumberOfUsers.
                    #region PreparingDictionary

                    Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();

                    dataToPrepare.Add("Partition", 1);
                    dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                    dataToPrepare.Add("ProgrammingAccessCode", accessCode);
                    dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                    dataToPrepare.Add("UserNumberStart", users[0].UserIndex);
                    dataToPrepare.Add("NumberOfUsers", users.Count);
                    // AttributeLength 1 matches the single byte built per user; UserAttributes is
                    // passed as the List<byte> itself, not an array.
                    dataToPrepare.Add("AttributeLength", 1);
                    dataToPrepare.Add("UserAttributes", listOfAttributesUser);
                    ///////////////////////////////////////         sending user attributes to panel
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                    // ENTERCONFIG goes with true as the third argument and the two commands after
                    // it with false, unlike the access code sequence where all three pass true.
                    controller.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                    controller.SendItv2Command("USERWRITEUSERATTRIBUTE", dataToPrepare, false, 10000);
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                    controller.SendItv2Command("EXITCONFIG", dataToPrepare, false, 10000);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                string excepString = string.Format(CultureInfo.InvariantCulture, "Exception: Itv2PanelWriteHelper.WriteUserAttributesBatchToPanel().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(excepString);
                ITV2ServerHelper.WriteTraceLog(excepString);
            }
            // Written after the try and catch, so it appears for empty lists, successful sends and
            // caught exceptions alike.
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper WriteUserAttributesBatchToPanel ProcessBatchAsync  Write End " + userNumber.ToString());
        }

        /// <summary>
        /// Builds one attribute byte per user, looked up by UserIndex and panel ObjectID. A user
        /// without a stored panel or cache profile gets a cleared byte.
        /// </summary>
        private static List<byte> GetAttributesforUserBatch(List<Itv2IntrusionUsers> users)
        {
            List<byte> listOfAttributesUser = new List<byte>();
            foreach (var user in users)
            {
                // Starts at 0, so a user whose panel or cached profile cannot be found still adds
                // a cleared byte and the list stays the same length as users.
                byte attributes = 0;
                //Changed Needs to check each user
                //Added platform independent mapping
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(user.DeviceID);
                if (panel != null)
                {
                    //Findout user is new or existing one
                    Itv2User currentuser = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(user.UserIndex, panel.ObjectID);                   
                   
                    if (currentuser != null)
                    {
                        // Bit i of the BitArray becomes bit i of the byte, counting from the least
                        // significant bit; bits 4 and 5 are always cleared. Example: supervisor
                        // and bell squawk set, all else clear, gives bits 0 and 6, that is 1 + 64
                        // = 65 (0x41); adding duress on bit 1 gives 67.
                        BitArray bitArrayOfAtttributes = new BitArray(8);
                        bitArrayOfAtttributes[0] = Convert.ToBoolean(currentuser.IsSupervisor);
                        bitArrayOfAtttributes[1] = Convert.ToBoolean(currentuser.IsDuressCode);
                        bitArrayOfAtttributes[2] = Convert.ToBoolean(currentuser.IsZoneBypass);

                        bitArrayOfAtttributes[3] = Convert.ToBoolean(currentuser.IsRemoteAccess);
                        bitArrayOfAtttributes[4] = false;
                        bitArrayOfAtttributes[5] = false;
                        bitArrayOfAtttributes[6] = Convert.ToBoolean(currentuser.IsBellSquawk);
                        bitArrayOfAtttributes[7] = Convert.ToBoolean(currentuser.IsOneTimeUse);

                        byte[] convertFromBitArray = new byte[1];
                        bitArrayOfAtttributes.CopyTo(convertFromBitArray, 0);
                        attributes = convertFromBitArray[0];
                    }
                }
                listOfAttributesUser.Add(attributes);
            }
            return listOfAttributesUser;
        }

        /// <summary>
        /// New Mehod writing to panel
        /// Writing specific user attributes
        /// </summary>
        /// <param name="UserObject"></param>
        /// <param name="userNumber"></param>
        /// <param name="controller"></param>
        /// <param name="accessCode"></param>
        internal void WriteUserAttributesToPanel(Itv2User UserObject, int userNumber, Itv2PanelController controller, string accessCode)
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Itv2PanelWriteHelper WriteUserAttributesToPanel IMPORTQUEUE in Progress for:  userIndex-{0}", userNumber.ToString()));

                ///////////////////////////////////////////Preparing the bit mask for attributes at userIndex
                List<byte> listOfAttributesUser = new List<byte>();
                // The byte is only built when the user's panel exists; otherwise the list stays
                // empty and the Count check below sends nothing. The lookup is only an existence
                // check, as the programming code comes from the accessCode argument.
                if (ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(UserObject.PanelId) != null)
                {
                    // Same bit layout as GetAttributesforUserBatch, but read straight from
                    // UserObject rather than from the cache.
                    BitArray bitArrayOfAtttributes = new BitArray(8);
                    bitArrayOfAtttributes[0] = Convert.ToBoolean(UserObject.IsSupervisor);
                    bitArrayOfAtttributes[1] = Convert.ToBoolean(UserObject.IsDuressCode);
                    bitArrayOfAtttributes[2] = Convert.ToBoolean(UserObject.IsZoneBypass);

                    bitArrayOfAtttributes[3] = Convert.ToBoolean(UserObject.IsRemoteAccess);
                    bitArrayOfAtttributes[4] = false;
                    bitArrayOfAtttributes[5] = false;
                    bitArrayOfAtttributes[6] = Convert.ToBoolean(UserObject.IsBellSquawk);
                    bitArrayOfAtttributes[7] = Convert.ToBoolean(UserObject.IsOneTimeUse);

                    byte[] convertFromBitArray = new byte[1];
                    bitArrayOfAtttributes.CopyTo(convertFromBitArray, 0);
                    listOfAttributesUser.Add(convertFromBitArray[0]);
                }

                if (listOfAttributesUser.Count > 0)
                {
                    #region PreparingDictionary

                    Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();

                    dataToPrepare.Add("Partition", 1);
                    dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                    dataToPrepare.Add("ProgrammingAccessCode", accessCode);
                    dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                    // The slot is userNumber, not UserObject.UserIndex, and exactly one user is
                    // written.
                    dataToPrepare.Add("UserNumberStart", userNumber);
                    dataToPrepare.Add("NumberOfUsers", 1);
                    dataToPrepare.Add("AttributeLength", 1);
                    dataToPrepare.Add("UserAttributes", listOfAttributesUser);
                    ///////////////////////////////////////         sending user attributes to panel
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                    // Same enqueue-then-send order and argument pattern as the batch attribute
                    // writer.
                    controller.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                    controller.SendItv2Command("USERWRITEUSERATTRIBUTE", dataToPrepare, false, 10000);
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                    controller.SendItv2Command("EXITCONFIG", dataToPrepare, false, 10000);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                string excepString = string.Format(CultureInfo.InvariantCulture, "Exception: Itv2PanelWriteHelper.WriteUserAttributesPiece().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(excepString);
                ITV2ServerHelper.WriteTraceLog(excepString);
            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper WriteUserAttributesToPanel IMPORTQUEUE End " + userNumber.ToString());
        }

        /// <summary>
        /// Writes every partition passed in to one user slot. The slot comes from the cached
        /// profile found for userIndex and PanelObjectId; nothing is sent when the controller or
        /// that profile is missing or the collection is empty. The panel's online status is not
        /// checked, and if no panel is stored for PanelObjectId, reading panel.ObjectID throws and
        /// the catch logs it like any other error.
        /// </summary>
        internal void WritePartitionUserMapping(int userIndex, int PanelObjectId, DataServiceObject[] partitionColleciton)
        {            
            try
            {
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMapping IMPORTQUEUE Begin -1A" + userIndex.ToString());
                //Changed as now both hosts use common component
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(PanelObjectId);
                Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
                if (controller != null)
                {
                    // Looked up by slot index and panel, so userIndex is the panel slot number,
                    // not an object id.
                    Itv2User UserObject = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(userIndex, PanelObjectId);
                    if (UserObject != null)
                    {
                        List<int> partitionListOfUsers = new List<int>();
                        // Group numbers go out in collection order, one entry per partition.
                        // Example: partitions with group numbers 2 and 1 send [2, 1].
                        foreach (Itv2IntrusionPartition partitionObject in partitionColleciton)
                        {
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper: WritePartitionUserMapping IMPORTQUEUE  PartitionObjectGroup Number = " + partitionObject.GroupNumber.ToString());
                            partitionListOfUsers.Add(partitionObject.GroupNumber);
                        }
                        //No point sending 0 Partitions always one partition is assigned
                        if (partitionListOfUsers.Count > 0)
                        {
                            ///////////////////////////////////////////////////////////////////////////// Partition data
                            Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();
                            dataToPrepare.Add("Partition", 1);
                            dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
                            dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
                            dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
                            // Partition requests use UserCodeStartIndex and UserCodeCount, not the
                            // UserNumberStart and NumberOfUsers keys of the access code and
                            // attribute requests.
                            dataToPrepare.Add("UserCodeStartIndex", UserObject.UserIndex);
                            dataToPrepare.Add("UserCodeCount", 1);
                            dataToPrepare.Add("PartitionBitMaskLengthPerUsers", 1);
                            // The payload holds group numbers as plain ints, not a precomputed bit
                            // mask.
                            dataToPrepare.Add("Partitions", partitionListOfUsers.ToArray());
                            ////////////////////////////////////////////////     Send Import data to panel

                            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                            controller.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
                            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                            controller.SendItv2Command("USERWRITEACCESSCODESASSIGNMENT", dataToPrepare, false, 10000);
                            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
                            controller.SendItv2Command("EXITCONFIG", dataToPrepare, false, 10000);
                        }

                    }
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMapping IMPORTQUEUE END -1A" + userIndex.ToString());
                }
            }
            catch (Exception ex)
            {
                // Only the error log receives the exception text here; the trace log gets just the
                // exit line below.
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Itv2PanelWriteHelper.WritePartitionUserMapping .  Exception Details: {0}", ex.Message));

            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMapping  IMPORTQUEUE Exit " + userIndex.ToString());

        }


        /// <summary>
        /// Writes each user's own stored partition assignments, read from PartitionUserMapping
        /// records, in batches of up to ten. Work starts only when users is non-empty, the
        /// controller is set, a cached profile exists for userNumber on the panel, and the panel
        /// has at least one partition. The panel comes from UserObject.PanelId, so every user in
        /// the list is written to that one panel. Exceptions are logged and swallowed.
        /// </summary>
        internal void WritePartitionUserMappingForPartitionUpdatedUser(Itv2User UserObject, int userNumber, Itv2PanelController controller, string accessCode, List<Itv2IntrusionUsers> users, bool IsSyncToPanel)
        {
            try
            {
                if (users.Count > 0)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser IMPORTQUEUE Begin " + userNumber.ToString());
                    //Changed as now both hosts use common component
                    Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(UserObject.PanelId);
                    // The controller comes from the caller and is only null-checked; the panel's
                    // online status is not consulted.
                    if (controller != null)
                    {
                        //All partitions on current panel
                        DataServiceObject[] partitionCollecion = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionsByPanelGuid(panel.GUID);
                        if ((ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(userNumber, panel.ObjectID) != null) && (partitionCollecion.Length > 0))
                        {
                            if (users.Count <= 10)
                            {
                                List<int> partitionListOfUsers = new List<int>();
                                foreach (var user in users)
                                {
                                    // FetchAssignedPartitionsForUser never returns null, so one of
                                    // the two branches always runs. A user with partitions gets
                                    // them sorted ascending and followed by 33; a user with none
                                    // adds 33 alone. Example: users with partitions {3, 1} and {}
                                    // give [1, 3, 33, 33].
                                    var list = FetchAssignedPartitionsForUser(panel, user);
                                    if(list!= null && list.Count > 0)
                                    {
                                        list.Sort();
                                        list.Add(33);
                                    partitionListOfUsers.AddRange(list);
                                    }
                                    else if(list != null)
                                    {
                                        list.Add(33);
                                        partitionListOfUsers.AddRange(list);
                                    }
                                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser:ProcessBatchAsync  Partition Code for user = " + user.UserIndex.ToString());
                                }

                                // Every processed user adds at least one entry, so this holds
                                // whenever the loop ran.
                                if (partitionListOfUsers.Count > 0 && users.Count > 0)
                                {
                                    //If partitions are in list of users
                                    EnquePartitionToPanelController(controller, users, panel, partitionListOfUsers);
                                }
                            }
                            else
                            {
                                // Same per-user building as the branch above, with the list reset
                                // for each group of ten so each request carries only its own
                                // users' entries.
                                List<List<Itv2IntrusionUsers>> batchedUsersForWriting = getBatchUsersForWriting(users, 10);
                                //////////////////////////////////////////////// Send Import data to panel  

                                foreach (var userList in batchedUsersForWriting)
                                {
                                    List<int> partitionListOfUsers = new List<int>();
                                    foreach (var user in userList)
                                    {
                                        var list = FetchAssignedPartitionsForUser(panel, user);
                                        if(list != null && list.Count > 0)
                                        {
                                            list.Sort();
                                            list.Add(33);
                                        partitionListOfUsers.AddRange(list);
                                        }
                                        else if(list != null)
                                        {
                                            list.Add(33);
                                            partitionListOfUsers.AddRange(list);
                                        }
                                        ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser:ProcessBatchAsync  Partition Code for user = " + user.UserIndex.ToString());
                                    }
                                    if (partitionListOfUsers.Count > 0 && userList.Count > 0)
                                    {
                                        EnquePartitionToPanelController(controller, userList, panel, partitionListOfUsers);
                                    }
                                }
                            }
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser Write Partition data to panel Complete ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Itv2PanelWriteHelper.WritePartitionUserMappingForBatchUser .  Exception Details: {0}", ex.Message));

            }
            // Logged after the try and catch, so it is written whether the writes ran, were
            // skipped or failed.
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser  IMPORTQUEUE Exit " + userNumber.ToString());

        }

        /// <summary>
        /// Assigns every partition of the panel to every user in the list, in batches of up to ten.
        /// Unlike WritePartitionUserMappingForPartitionUpdatedUser there is no sort, no 33 after
        /// each user, and no check that the panel has partitions; with none, the lists stay empty
        /// and nothing is sent. Work starts only when a cached profile exists for userNumber on the
        /// panel found from UserObject.PanelId.
        /// </summary>
        internal void WritePartitionUserMappingForBatchUser(Itv2User UserObject, int userNumber, Itv2PanelController controller, string accessCode, List<Itv2IntrusionUsers> users, bool IsSyncToPanel)
        {
            try
            {
                if (users.Count > 0)
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser IMPORTQUEUE Begin " + userNumber.ToString());
                    //Changed as now both hosts use common component
                    Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(UserObject.PanelId);
                    if (controller != null)
                    {
                        DataServiceObject[] partitionCollecion = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionsByPanelGuid(panel.GUID);
                        if (ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(userNumber, panel.ObjectID) != null)
                        {
                            List<int> partitionListOfUsers = new List<int>();

                            // Read once and then repeated for each user. Example: panel partitions
                            // 1 and 2 with three users give [1, 2, 1, 2, 1, 2].
                            foreach (Itv2IntrusionPartition partitionObject in partitionCollecion)
                            {
                                partitionListOfUsers.Add(partitionObject.GroupNumber);
                            }
                            if (users.Count <= 10)
                            {
                                List<int> partitionListOfAllUsersInCurrentBatch = new List<int>();
                                foreach (var user in users)
                                {
                                    foreach (int previousPartition in partitionListOfUsers)
                                    {
                                        partitionListOfAllUsersInCurrentBatch.Add(previousPartition);
                                    }
                                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser:ProcessBatchAsync  Partition Code for user = " + user.UserIndex.ToString());
                                }

                                if (partitionListOfAllUsersInCurrentBatch.Count > 0 && users.Count > 0)
                                {
                                    //If partitions are in list of users
                                    EnquePartitionToPanelController(controller, users, panel, partitionListOfAllUsersInCurrentBatch);
                                }
                            }
                            else
                            {

                                // Each group of ten gets its own fresh list holding the same panel
                                // partitions once per user in that group.
                                List<List<Itv2IntrusionUsers>> batchedUsersForWriting = getBatchUsersForWriting(users, 10);
                                //////////////////////////////////////////////// Send Import data to panel  

                                foreach (var userList in batchedUsersForWriting)
                                {
                                    List<int> partitionListOfAllUsersInCurrentBatch = new List<int>();
                                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper: WritePartitionUserMappingForBatchUser partitionListOfUsers -2A Greater Than 5 = " + userList.Count.ToString());

                                    foreach (var user in userList)
                                    {
                                        foreach (int previousPartition in partitionListOfUsers)
                                        {
                                            partitionListOfAllUsersInCurrentBatch.Add(previousPartition);
                                        }
                                        ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser:ProcessBatchAsync  Partition Code for user = " + user.UserIndex.ToString());
                                    }
                                    if (partitionListOfAllUsersInCurrentBatch.Count > 0 && userList.Count > 0)
                                    {
                                        EnquePartitionToPanelController(controller, userList, panel, partitionListOfAllUsersInCurrentBatch);
                                    }
                                }
                            }
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser Write Partition data to panel Complete ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Itv2PanelWriteHelper.WritePartitionUserMappingForBatchUser .  Exception Details: {0}", ex.Message));

            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper  WritePartitionUserMappingForBatchUser  IMPORTQUEUE Exit " + userNumber.ToString());

        }
     

        /// <summary>
        /// Enqueue to write send partitions to panel controller
        /// </summary>
        /// <param name="controller"></param>
        private static void EnqueEachuserPartitionToPanelController(Itv2PanelController controller, Itv2IntrusionUsers users, Itv2IntrusionPanel panel, List<int> partitionListOfUsers)
        {
            // Single-user form of EnquePartitionToPanelController: the slot is the one user's
            // UserIndex and UserCodeCount is fixed at 1.
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper: WritePartitionUserMappingForBatchUser partitionListOfUsers -2A Less Than 20= " + partitionListOfUsers.Count.ToString());

            ///////////////////////////////////////////////////////////////////////////// Partition data
            Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();
            dataToPrepare.Add("Partition", 1);
            dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
            dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
            dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
            dataToPrepare.Add("UserCodeStartIndex", users.UserIndex);
            dataToPrepare.Add("UserCodeCount", 1);
            dataToPrepare.Add("PartitionBitMaskLengthPerUsers", 1);
            dataToPrepare.Add("Partitions", partitionListOfUsers.ToArray());
            ////////////////////////////////////////////////     Send Import data to panel


            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            controller.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            controller.SendItv2Command("USERWRITEACCESSCODESASSIGNMENT", dataToPrepare, false, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            controller.SendItv2Command("EXITCONFIG", dataToPrepare, false, 10000);

        }

        /// <summary>
        /// Sends one partition assignment request for a group, starting at users[0].UserIndex with
        /// users.Count slots. partitionListOfUsers holds every user's entries joined in list order,
        /// so callers build it in the same order as users. users must be non-empty.
        /// </summary>
        private static void EnquePartitionToPanelController(Itv2PanelController controller, List<Itv2IntrusionUsers> users, Itv2IntrusionPanel panel, List<int> partitionListOfUsers)
        {
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper: WritePartitionUserMappingForBatchUser partitionListOfUsers -2A Less Than 20= " + partitionListOfUsers.Count.ToString());

            ///////////////////////////////////////////////////////////////////////////// Partition data
            Dictionary<string, object> dataToPrepare = new Dictionary<string, object>();
            dataToPrepare.Add("Partition", 1);
            dataToPrepare.Add("ProgrammingType", ServerComponentHelpers.ProgrammingTypeEnum.AccessCodeProgramming);
            dataToPrepare.Add("ProgrammingAccessCode", panel.AccessCode);
            dataToPrepare.Add("ReadWriteAccess", ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly);
            dataToPrepare.Add("UserCodeStartIndex", users[0].UserIndex);
            dataToPrepare.Add("UserCodeCount", users.Count);
            dataToPrepare.Add("PartitionBitMaskLengthPerUsers", 1);
            dataToPrepare.Add("Partitions", partitionListOfUsers.ToArray());
            ////////////////////////////////////////////////     Send Import data to panel


            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            controller.SendItv2Command("ENTERCONFIG", dataToPrepare, true, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            controller.SendItv2Command("USERWRITEACCESSCODESASSIGNMENT", dataToPrepare, false, 10000);
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDSUCCESS);
            controller.SendItv2Command("EXITCONFIG", dataToPrepare, false, 10000);

        }

        /// <summary>
        /// Splits users into consecutive slices of exactly batch users plus a final shorter slice,
        /// keeping order. Example with batch 10: 23 users give [0..9], [10..19], [20..22]; 20 users
        /// give two slices and no remainder. With fewer users than batch the loop never runs and
        /// the remainder is not added, so the result is empty; every caller here only calls it with
        /// more than ten users. A batch of zero makes the division throw DivideByZeroException.
        /// </summary>
        private static List<List<Itv2IntrusionUsers>> getBatchUsersForWriting(List<Itv2IntrusionUsers> users, int batch)
        {
            int UserBatchCount = users.Count / batch;
            int remainingUsers = users.Count % batch;

            List<List<Itv2IntrusionUsers>> listOfUsers = new List<List<Itv2IntrusionUsers>>();
            int firstElement = 0;
            for (int index = 0; index < UserBatchCount; index++)
            {
                int count = batch;
                listOfUsers.Add(users.GetRange(firstElement, count));
                firstElement += count;
            }
            // listOfUsers.Any() and firstElement > 0 both hold exactly when at least one full
            // slice was taken.
            if (listOfUsers.Any() && remainingUsers > 0 && firstElement > 0)
            {
                listOfUsers.Add(users.GetRange(firstElement, remainingUsers));
            }
            return listOfUsers;
        }

        /// <summary>
        /// Returns the group numbers of the partitions mapped to this user slot on this panel, in
        /// the order the records are enumerated. The list is never null: no records, or records
        /// whose partition GUID no longer resolves, leave it empty or shorter. Records are matched
        /// by UserNumber, the slot index, and DeviceID, not by the user's ObjectID as in
        /// DeletePartitionUserMappingForDeletedUser.
        /// </summary>
        private static List<int> FetchAssignedPartitionsForUser(Itv2IntrusionPanel panel, Itv2IntrusionUsers userObject)
        {
            IDataServiceCollection userPartitionMapping = ClientServerConnection.Instance.FindCollection(typeof(PartitionUserMapping), "UserNumber = ? and DeviceID = ?", new object[] { userObject.UserIndex, panel.ObjectID }) as IDataServiceCollection;
            List<int> assignedPartitions = new List<int>();
            if (userPartitionMapping != null)
            {
                // Set before the Count check and the enumeration, as every collection in this
                // class is before it is iterated.
                userPartitionMapping.LoadContainerOnEnumeration = false;
                if (userPartitionMapping.Count > 0)
                {
                    foreach (var partitionUserObject in userPartitionMapping)
                    {
                        PartitionUserMapping mapping = partitionUserObject as PartitionUserMapping;
                        if (mapping != null)
                        {
                            // One partition lookup by GUID per mapping record, so a user mapped to
                            // four partitions costs four lookups.
                            Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByGuid(mapping.PartitionGUID);
                            if (partition != null)
                            {
                                assignedPartitions.Add(partition.GroupNumber);

                            }
                        }
                    }
                }
                // Disposed whenever the collection was returned, including when it held no
                // records.
                userPartitionMapping.Dispose();
            }
            return assignedPartitions;
        }

        //Current user update handle
        /// <summary>
        /// Replaces users pin number if exists other wise adds new pin number for users
        /// </summary>
        internal void UpdateUsersForAssociatedPersonnel(Personnel itv2Personnel, Itv2IntrusionUsers userDso, bool isPersonnelDisabled)
        {
            // Three outcomes. Enabled personnel with a positive PIN different from the panel code:
            // the PIN is written to the user unless another user on the panel holds it, else the
            // failure is journaled; the method returns either way. A PIN equal to the panel code:
            // journaled and refused. Anything else, such as disabled personnel, a PIN of zero or
            // less, or no stored panel: only the new Enabled flag and modified time are persisted.
            if ((itv2Personnel != null) && (userDso != null))
            {
                Itv2IntrusionPanel userDevice = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(userDso.DeviceID);
                if (userDso != null)
                {
                    // Set on the in-memory object first, so it has already changed even on the
                    // journaled paths that return without persisting.
                    userDso.Enabled = !isPersonnelDisabled;
                    if (itv2Personnel.DecodedPIN > 0 && !isPersonnelDisabled && userDevice != null && itv2Personnel != null)
                    {
                        // Compared as strings, so a panel code with leading zeros never matches:
                        // panel "0123" and PIN 123 give "0123" != "123", and the PIN goes on to
                        // the duplicate check.
                        if (itv2Personnel.DecodedPIN.ToString() != userDevice.AccessCode)
                        {
                            // DeviceID is passed as a string and the user's own ObjectID is
                            // excluded, so the user's current PIN does not count as a duplicate.
                            if (!IsDuplicateUserPin(itv2Personnel.DecodedPIN.ToString(), userDso.DeviceID.ToString(), userDso.ObjectID))
                            {
                                userDso.UserPin = itv2Personnel.DecodedPIN.ToString();
                                userDso.LastModifiedTime = DateTime.Now;
                                // Only the UserPin and Enabled fields are written to the store,
                                // and the cache is refreshed only when UpdateObject returns
                                // non-null.
                                if (ClientServerConnection.Instance.UpdateObject(userDso.ObjectKey, new[] { "UserPin", "Enabled" }, new object[] { itv2Personnel.DecodedPIN.ToString(), !isPersonnelDisabled }) != null)
                                {
                                    ITV2ServerHelper.WriteTraceLog(string.Format("Access code Update  successful for User at user index:{0} during personnel state change ", userDso.UserIndex));
                                    ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(userDso);

                                }
                            }
                            else
                            {
                                string journalMessage = string.Format(CultureInfo.InvariantCulture, "Personnel: {0} and ITV2 User: {1}", itv2Personnel.Name, userDso.Name);
                                // The journal entry names the personnel and the user, and no store
                                // or cache change is made for this user on this path.
                                Itv2ServerComponent.Itv2JournalHelperObject.JournalAccessCodeOperationFailed(userDevice, journalMessage, BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.UserAccessCodeOperationFailed);
                                ITV2ServerHelper.WriteTraceLog(string.Format("Duplicate Pin exists in panel: Access code And Name Update is not successful for User at user index:{0} during Personnel state change ", userDso.UserIndex));
                            }
                            return;
                        }
                    }
                    // A personnel PIN equal to the panel's own access code is refused and
                    // journaled. Disabled personnel skip this check so their state is persisted below.
                    if (!isPersonnelDisabled && userDevice != null && itv2Personnel.DecodedPIN.ToString() == userDevice.AccessCode)
                    {
                        ITV2ServerHelper.WriteTraceLog("PersonnelObject.UpdateUsersForAssociatedPersonnel Panel access code is same as Personnel pin | User pin update restricted");
                        string journalMessage = string.Format(CultureInfo.InvariantCulture, "Personnel: {0} and ITV2 User: {1}", itv2Personnel.Name, userDso.Name);
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalAccessCodeOperationFailed(userDevice, journalMessage, BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.UserAccessCodeOperationFailed);
                        return;
                    }
                    // Reached when the personnel is disabled, the PIN is zero or less, or the
                    // user's panel was not found; the whole object is persisted with its new
                    // Enabled value and the cache updated without checking the persist result.
                    ITV2ServerHelper.WriteTraceLog(string.Format("Access code Update unsuccessful for User at user index:{0} during personnel state change : Personnel state {1}", userDso.UserIndex, isPersonnelDisabled));
                    userDso.LastModifiedTime = DateTime.Now;
                    ClientServerConnection.Instance.PersistObject(userDso, null);
                    ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(userDso);
                }
            }
        }

        internal void DeletePartitionUserMappingForDeletedUser(Itv2IntrusionUsers itv2User)
        {
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper DeletePartitionUserMappingForDeletedUser started");

            // Mappings are matched by the user's ObjectID and DeviceID; the records are removed
            // from the store only, no panel command is sent.
            string whereClause = "UserObjectID = ? and DeviceID = ?";
            object[] args = new object[] { itv2User.ObjectID, itv2User.DeviceID };
            var partitionUsers = ClientServerConnection.Instance.FindCollection(typeof(PartitionUserMapping), whereClause, args) as IDataServiceCollection;
            if (partitionUsers != null)
            {
                partitionUsers.LoadContainerOnEnumeration = false;


            }
            else
            {
                ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper DeletePartitionUserMappingForDeletedUser PartitionUserMapping is Null");
            }
            if (partitionUsers != null)
            {
                // Each record is deleted by its ObjectKey while the collection fetched above is
                // enumerated, with one DeleteObject call and one trace line per mapping.
                foreach (var partitionUser in partitionUsers)
                {
                    ClientServerConnection.Instance.DeleteObject(partitionUser.ObjectKey);
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper DeletePartitionUserMappingForDeletedUser Deleted for User = " + itv2User.UserIndex.ToString() + "For panel = " + itv2User.DeviceID.ToString());
                }
            }
            // Dispose runs only when the collection held records; an empty returned collection is
            // left undisposed.
            if ((partitionUsers != null) && (partitionUsers.Count > 0))
            { partitionUsers.Dispose(); }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelWriteHelper DeletePartitionUserMappingForDeletedUser Completed");
        }

        /// <summary>
        /// Returns true when at least one other user on the panel already has the same PIN. The
        /// query compares stored UserPin values with the text returned by
        /// EncryptDecryptEngine.Encrypt, so the match relies on Encrypt giving the same output for
        /// the same PIN.
        /// </summary>
        internal static bool IsDuplicateUserPin(string personnelPin, string panelId, int userId)
        {
            var userPin = EncryptDecryptEngine.Encrypt(personnelPin, true);
            CollectionCriteria c = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null);
            c.WhereClause = "UserPin = ? and DeviceID = ?";
            c.Arguments = new object[] { userPin, panelId };
            c.PageNumber = 1;
            // Page 1 with a page size of int.MaxValue fetches every match in a single page.
            c.PageSize = int.MaxValue;

            List<string> userPins = new List<string>();
            // objectId ends up equal to userId in every case: when userId is int.MinValue the
            // assignment is skipped, but the value is already the same.
            int objectId = int.MinValue;
            if (userId != objectId)
            {
                objectId = userId;
            }

            DataServiceCollection userColl = ClientServerConnection.Instance.FindCollection(c) as DataServiceCollection;
            if (userColl != null)
            {
                userColl.LoadContainerOnEnumeration = false;
            }
            if ((userColl != null) && (userColl.Count > 0))
            {
                // Rows whose ObjectID equals userId are dropped, so re-saving a user's existing
                // PIN is not a duplicate. userPins only collects distinct values, and any entry at
                // all makes the result true.
                foreach (Itv2IntrusionUsers user in (from pType in userColl.Cast<Itv2IntrusionUsers>().Cast<Itv2IntrusionUsers>() where pType.ObjectID != objectId select pType))
                {
                    if (!userPins.Contains(user.UserPin))
                    {
                        userPins.Add(user.UserPin);
                    }
                }
                // Disposed only when the collection had rows; the message string built below is
                // not returned or logged.
                userColl.Dispose();
            }
            if (userPins.Any())
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Access code exists for User for the Panel");
                return true;
            }
            return false;
        }
    }
}
