/*
 * Reconciles stored panel users with the access codes the panel reports, one value entry per user
 * index. A code containing "AA" marks the slot as removed. Any other code creates the user if
 * missing, or updates it when the stored pin differs. Existing users whose PartitionID differs
 * from the panel's are queued and sent in one bulk update after the loop. For a removed slot, a
 * user linked to personnel while both Personnel system variables are on is kept and re-persisted,
 * enabled unless the person is disabled. Any other removed user is deleted with its partition
 * mappings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class AccessCodesResponseHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                //BulkupdateInfo
                var bulkupdate = new List<object[]>();

                // Read once for the partition comparison. A null panel only stops partition
                // syncing, since CreateUsers and UpdateUser fetch the panel themselves.
                Itv2IntrusionPanel panelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                foreach (var child in values)
                {
                    int key;
                    // Non-numeric keys and index 0 are skipped.
                    if (!int.TryParse(child.Key, out key) || key == 0) continue;

                    // Null when no stored user has this index on this panel, which selects the
                    // create path below.
                    var user = FindUser(panel, Convert.ToInt32(child.Key));
                    // A null value throws here. The catch then logs it and the remaining entries
                    // and the bulk update are skipped.
                    var passCode = child.Value.ToString();
                    // Substring test, not equality: "AAAA" and "12AA" are both treated as removal.
                    // An equal pin, e.g. stored "1234" and reported "1234", writes nothing.
                    if (!passCode.Contains("AA"))
                    {
                        if (user == null)
                        {
                            ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.Handle: CREATE USER ");
                            CreateUsers(panel, key, passCode, 1);
                        }

                        // update the existing code's code
                        else if (!string.Equals(user.UserPin, passCode))
                        {
                            ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.Handle: UPDATE USER" + user.UserIndex);
                            UpdateUser(panel, user, key, passCode);
                        }

                        // Uses the user fetched before create or update. A user created in this
                        // pass is therefore not queued, and an updated one is compared using its
                        // pre-update PartitionID.
                        if (panelObject != null && user != null && panelObject.PartitionID != user.PartitionID)
                        {
                            if (user != null)
                                bulkupdate.Add(new object[]
                                {
                                    user.ObjectKey,
                                    new[] {"PartitionID"},
                                    new object[] {panelObject.PartitionID
                                    }
                                });
                        }
                    }
                    else if (user != null)
                        //if AAAA => then remove the user
                    {
                        // Kept rather than deleted only when the user is linked to a personnel
                        // record and both system variables are true.
                        if (user.PersonnelGUID != Guid.Empty && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly"))
                        {
                            // Enabled starts true and is switched off only when the linked person
                            // is found and disabled, e.g. a missing person leaves the user
                            // enabled.
                            user.LastModifiedTime = DateTime.Now;
                            user.Enabled = true;
                            var objectIdentifier = new object[] { user.PersonnelGUID };
                            var person = ClientServerConnection.Instance.FindObject(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), "GUID = ?", objectIdentifier)
                                as LanneDex.NextGen.Common.SecurityObjects.Personnel;

                            if (person != null && person.Disabled)
                            {
                                user.Enabled = false;
                                ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.Handle: AAAA USER | USER DISABLED | MAPPED PERSONNEL" + user.UserIndex);
                            }
                            // A non-null persist result is treated as success, and only then is
                            // the cached profile refreshed.
                            if (ClientServerConnection.Instance.PersistObject(user) != null)
                            {
                                ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(user);
                                ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.Handle: User Disabled : Persist object success");
                            }
                        }
                        else
                        {
                            ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.Handle: AAAA USER | USER DELETED " + user.UserIndex);
                            // The delete result is not checked, and the cached profile is not
                            // touched on this path.
                            ClientServerConnection.Instance.DeleteObject(user.ObjectKey);

                            //delete partition mapping too                          
                            var partitionMappings = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionUserMapsByUserNumberAndPanelId(key, panel.ObjectId);

                            // Select is lazy, and ToArray materialises the identifiers for a
                            // single delete call. No mappings gives an empty array.
                            var mappingKeys = partitionMappings.Select(m => m.ObjectKey.ObjectIdentifier);
                            ClientServerConnection.Instance.DeleteObjectsById(mappingKeys.ToArray());
                        }
                    }
                }
                // Sent once after the loop. Each entry is the object key, the field names and
                // their values. An exception in the loop jumps past this, so queued updates are
                // not sent.
                if (bulkupdate.Count > 0)
                {
                    ClientServerConnection.Instance.BulkUpdateObject(bulkupdate.ToArray(), true);
                }
            }
            catch (Exception exception)
            {
                exception.LogException("AccessCodesResponseHandler.Handle().", panel.Name);
            }
            return MessageHandlingReturnType.ProceedToNext;
        }

        /// <summary>
        /// Linear scan returning the first user with a matching UserIndex. A null collection,
        /// non-user items or no match give null.
        /// </summary>
        private Itv2IntrusionUsers FindMapping(DataServiceCollection userCollection, int userIndex)
        {
            if (userCollection != null)
            {
                foreach (DataServiceObject dataServiceObject in userCollection)
                {
                    var user = dataServiceObject as Itv2IntrusionUsers;
                    if (user != null)
                    {
                        if (user.UserIndex == userIndex)
                        {
                            return user;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Single lookup by UserIndex and DeviceID. Null means no stored user for that slot on this
        /// panel.
        /// </summary>
        private Itv2IntrusionUsers FindUser(Itv2LocalPanel panel, int userIndex)
        {
            var objectIdentifier = new object[] { userIndex, panel.ObjectId };
            return ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "UserIndex = ? and DeviceID = ?", objectIdentifier) as Itv2IntrusionUsers;
        }

        /// <summary>
        /// Among users with this pin, returns the one with the lowest ObjectID, or null when none
        /// match.
        /// </summary>
        private Itv2IntrusionUsers GetUser(string pin)
        {
            var collection = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionUsers), "UserPin =?", new object[] { pin }) as DataServiceCollection;
            var users = collection?.OrderBy(p => ((Itv2IntrusionUsers)p).ObjectID).ToList();
            Itv2IntrusionUsers user = null;
            if (users != null && users.Any())
            {
                user = users[0] as Itv2IntrusionUsers;
            }
            return user;
        }

        private void CreateUsers(Itv2LocalPanel panel, int key, string value, int partitionId)
        {
            Itv2IntrusionPanel panelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
            // New, unsaved object; if creation fails nothing is stored.
            var user = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionUsers)) as Itv2IntrusionUsers;
            if (user == null) return;
            // A literal "AAAA" code is stored as "0000"; other values are kept as given.
            if (string.Equals("AAAA", value.ToString(CultureInfo.InvariantCulture)))
                value = "0000";
            user.UserPin = value;
            // Indices of 1 or below stop here, so no user is persisted or cached for them.
            if (key <= 1) return;
            // Key 5 on a panel named "P1" gives "User_5_P1".
            user.Name = "User_" + key + "_" + panel.Name;
            user.UserIndex = key;
            user.DeviceID = panel.ObjectId;
            user.Enabled = true;
            user.LastModifiedTime = DateTime.Now;
            // With no panel record, DeviceGUID and PartitionID are left unset on the new user.
            if (panelObject != null)
            {
                user.DeviceGUID = panelObject.GUID;
                user.PartitionID = panelObject.PartitionID;
            }
            // The cache is updated only when persistence returns a result.
            if (ClientServerConnection.Instance.PersistObject(user) != null)
            {
                ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(user);
                ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.CreateUsers: Persist object success");
            }
        }

        private void UpdateUser(Itv2LocalPanel panel, Itv2IntrusionUsers user, int key, string value)
        {
            Itv2IntrusionPanel panelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
            var objectIdentifier = new object[] { user.ObjectID, user.DeviceID };
            // Reloads the user by ObjectId and DeviceID and persists that fresh copy instead of
            // the instance passed in. If it is gone, nothing happens.
            var userTemp = ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "ObjectId = ? and DeviceID = ?", objectIdentifier) as Itv2IntrusionUsers;

            if (userTemp == null) return;
            if (string.Equals("AAAA", value.ToString(CultureInfo.InvariantCulture)))
                value = "0000";

            // Linked users keep their stored pin and name. Only Enabled, the timestamp and the
            // panel fields are refreshed, so a differing pin from the panel is not written here.
            if (userTemp.PersonnelGUID != Guid.Empty && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly"))
            {
                userTemp.Enabled = true;
                var objectIdentifierLocal = new object[] { userTemp.PersonnelGUID };
                var person = ClientServerConnection.Instance.FindObject(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), "GUID = ?", objectIdentifierLocal)
                    as LanneDex.NextGen.Common.SecurityObjects.Personnel;
                if (person != null && person.Disabled)
                {
                    ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.Handle: PIN USER | USER MAPPED TO DISABLED PERSONNEL | USER DISABLED " + user.UserIndex);
                    userTemp.Enabled = false;
                }
                // The panel GUID and PartitionID are copied only when the panel record exists.
                userTemp.LastModifiedTime = DateTime.Now;
                if (panelObject != null)
                {
                    userTemp.DeviceGUID = panelObject.GUID;
                    userTemp.PartitionID = panelObject.PartitionID;
                }
                if (ClientServerConnection.Instance.PersistObject(userTemp) != null)
                {
                    ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(userTemp);
                    ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.UpdateUser: Existing User with  PersonnelGuid : Persist object success");
                }
            }
            else
            {
                ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.Handle: PIN USER | USER NOT MAPPED TO PERSONNEL | USER ENABLED " + user.UserIndex);
                // Unlinked users take the reported pin and a regenerated name, and are always
                // enabled.
                userTemp.UserPin = value;
                userTemp.Name = "User_" + key + "_" + panel.Name;
                userTemp.Enabled = true;
                userTemp.LastModifiedTime = DateTime.Now;
                if (panelObject != null)
                {
                    userTemp.DeviceGUID = panelObject.GUID;
                    userTemp.PartitionID = panelObject.PartitionID;
                }
                // As in CreateUsers, the cache is updated only when persistence returns a result.
                if (ClientServerConnection.Instance.PersistObject(userTemp) != null)
                {
                    ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.AddOrUpdate(userTemp);
                    ITV2ServerHelper.WriteTraceLog("AccessCodesResponseHandler.UpdateUser Persist object success -1");
                }
            }
        }
        /// <summary>
        /// Always ProceedToNext, so the message also continues to later handlers.
        /// </summary>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
