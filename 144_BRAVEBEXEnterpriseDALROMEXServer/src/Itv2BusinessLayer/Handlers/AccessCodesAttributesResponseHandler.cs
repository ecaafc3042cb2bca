/*
 * Writes six boolean attribute fields of stored panel users from the attribute lists the panel
 * reports. Each value entry is keyed by a user index string and holds an array of
 * Itv2UserAttributesEnum. For each user found in storage and in the profile cache,
 * GetUdfFieldNames supplies all six flags as false, and flags present in the array are set true.
 * All six are then written in one UpdateObject call, so an attribute missing from the report is
 * cleared on the stored user.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class AccessCodesAttributesResponseHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                foreach (var child in values)
                {
                    int key;
                    // Non-numeric keys parse to 0 and are skipped along with index 0: "5" is
                    // processed, "abc" is not.
                    int.TryParse(child.Key, out key);
                    if (key == 0) continue;

                    Itv2IntrusionUsers user = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.User.FindUsersbyPanelIdAndUserIndex(panel.ObjectId, Convert.ToInt32(child.Key));
                    // Only users already stored for this panel and index are updated; unknown
                    // indices are not created here.
                    if (user == null) continue;

                    // The user must also be in the profile cache, though the update below targets
                    // the stored object's key.
                    var cachedUser = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(user.ObjectID);
                    if (cachedUser == null) continue;

                    // A fresh dictionary per user keeps one user's true flags from carrying over
                    // to the next.
                    var fieldNames = GetUdfFieldNames();

                    // The value must be this exact array type. Otherwise the cast throws and the
                    // catch ends processing for all remaining entries.
                    var value = (ITV2ProtocolLibrary.Itv2UserAttributesEnum[])child.Value;
                    foreach (ITV2ProtocolLibrary.Itv2UserAttributesEnum item in value)
                    {
                        // Enum members other than these six change nothing, and duplicates just
                        // set the same flag true again.
                        switch (item)
                        {
                            case ITV2ProtocolLibrary.Itv2UserAttributesEnum.Supervisor_:
                                fieldNames["IsSupervisor"] = true;
                                break;
                            case ITV2ProtocolLibrary.Itv2UserAttributesEnum.Duress_Code_:
                                fieldNames["IsDuressCode"] = true;
                                break;
                            case ITV2ProtocolLibrary.Itv2UserAttributesEnum.Zone_Bypass_:
                                fieldNames["IsZoneBypass"] = true;
                                break;
                            case ITV2ProtocolLibrary.Itv2UserAttributesEnum.Remote_Access_:
                                fieldNames["IsRemoteAccess"] = true;
                                break;
                            case ITV2ProtocolLibrary.Itv2UserAttributesEnum.One_Time_Use_:
                                fieldNames["IsOneTimeUse"] = true;
                                break;
                            case ITV2ProtocolLibrary.Itv2UserAttributesEnum.Bell_Squawk_:
                                // Every key here must match one returned by GetUdfFieldNames
                                // exactly. Otherwise the indexer adds an extra field name to the
                                // update.
                                fieldNames["IsBellSquack"] = true;
                                break;
                        }
                    }

                    // Keys and Values of the same unmodified Dictionary enumerate in matching
                    // order. Position i in both arrays therefore pairs a field name with its
                    // value, e.g. IsSupervisor with true.
                    var keyCollection = new string[fieldNames.Count];
                    int index = 0;
                    foreach (string fieldName in fieldNames.Keys)
                    {
                        keyCollection[index] = fieldName;
                        index++;
                    }

                    var valueCollection = new object[fieldNames.Count];
                    index = 0;
                    foreach (bool fieldValue in fieldNames.Values)
                    {
                        valueCollection[index] = fieldValue;
                        index++;
                    }
                    // The update result is not checked; a failed write goes unlogged.
                    ClientServerConnection.Instance.UpdateObject(user.ObjectKey, keyCollection, valueCollection);
                }
            }
            catch (Exception e)
            {
                e.LogException("AccessCodesAttributesResponseHandler.Handle().", panel.Name);
            }
            return MessageHandlingReturnType.ProceedToNext;
        }

        /// <summary>
        /// Returns a new instance on every call, with all six flags false. These names are the full
        /// set of fields each update writes.
        /// </summary>
        private Dictionary<string, bool> GetUdfFieldNames()
        {
            var fieldNames = new Dictionary<string, bool>
            {
                {"IsBellSquack", false},
                {"IsOneTimeUse", false},
                {"IsSupervisor", false},
                {"IsDuressCode", false},
                {"IsZoneBypass", false},
                {"IsRemoteAccess", false}
            };

            return fieldNames;
        }

        /// <summary>
        /// Always ProceedToNext, so later handlers also receive the message.
        /// </summary>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
