/*
 * Helpers for importing users onto intrusion panels, run as queries against the data service
 * through the shared ClientServerConnection instance. They find duplicate PINs on a panel, look up
 * personnel by a chosen field, find existing panel users by external ID, and pick the next free
 * user index on a panel. GetPanelsForPersonnel builds a panel-to-user-index map from
 * GetPanelPersonnelMapping, and FindPersonnelUserMapping checks that map for one panel. No state
 * is kept between calls, and each method issues its own queries.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    public static class ImportUserActionHelper
    {   
        internal static bool CheckDuplicatUserObject(string userCode, int panelId)
        {
            // The lookup compares stored UserPin values with the encrypted form of userCode, so a
            // row matches only if its PIN was stored as that same encrypted value on the given
            // DeviceID.
            var duplicateObject = ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "UserPin = ? and DeviceID = ?", new object[] { EncryptDecryptEngine.Encrypt(userCode, true), panelId });
            // A null result, or an object of any other type, gives false.
            return (duplicateObject is Itv2IntrusionUsers) ? true : false;
        }

        internal static bool FindPersonnelUserMapping(Guid personnelObjGuid, int SourceDeviceID)
        {
            var isUserPersonnelMapExists = false;
            // The map is keyed by DeviceID, so the loop below reports true exactly when the
            // personnel already has a mapping on SourceDeviceID. An empty or missing map gives
            // false.
            var personnelAssociatedPanelsUserIndex = GetPanelsForPersonnel(personnelObjGuid);

            if (personnelAssociatedPanelsUserIndex != null && personnelAssociatedPanelsUserIndex.Count > 0)
            {
                foreach (var pair in personnelAssociatedPanelsUserIndex)
                {
                    if (pair.Key == SourceDeviceID)
                    {
                        isUserPersonnelMapExists = true;
                        break;
                    }
                }
            }

            return isUserPersonnelMapExists;
        }

        internal static IDataServiceCollection GetPanelPersonnelMapping(Guid personnelID)
        {
            IDataServiceCollection PanelMappingList = ClientServerConnection.Instance.FindCollection(typeof (Itv2IntrusionUsers), "PersonnelGUID = ?", new object[] { personnelID }) as IDataServiceCollection;
            return PanelMappingList;
        }

        /// <summary>
        /// Returns true and sets userindex to the lowest unused index on the panel. It returns
        /// false, leaving userindex empty, when the panel's MaxUsers is zero or unknown, or when
        /// too many indexes are already taken.
        /// </summary>
        internal static bool GetNextUserIndex(int panelID, out string userindex, IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB)
        {
            userindex = string.Empty;
            int deviceId = panelID;
            List<int> UserIndexList = new List<int>();
            {
                // All users of the panel are read in one page so that every index already in use
                // is seen.
                var collectionCriteria = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null)
                {
                    WhereClause = "DeviceID = ?",
                    Arguments = new object[] { deviceId },
                    PageNumber = 1,
                    PageSize = Int32.MaxValue
                };

                var readerList = ClientServerConnection.Instance.FindCollection(collectionCriteria) as DataServiceCollection;
                if (readerList != null)
                {
                    readerList.LoadContainerOnEnumeration = false;
                }
                // Only the UserIndex values are kept, as the set of indexes to exclude.
                UserIndexList = readerList.ToList().Select(item => item as Itv2IntrusionUsers).ToList().Select(user => user.UserIndex).ToList();
            }

            var panelUserMax = 0;
            var PanelName = string.Empty;
            // A panel missing from ValidPanelMapFromDB keeps panelUserMax at 0, which leads to the
            // MaxUsers == 0 trace below.
            if(ValidPanelMapFromDB.TryGetValue(panelID, out IntrusionPanelDataModel intrusionpanelModel))
            {
                panelUserMax = intrusionpanelModel.MaxUsers;
                PanelName = intrusionpanelModel.PanelAccountNumber;
            }

            // For example, with MaxUsers 10 and used indexes {2, 3, 5}: 3 < 9, Range(2, 11) yields
            // 2..12, and Except leaves 4 as the first value. Indexes below 2 are never handed out.
            // With MaxUsers 1, the check 0 < 0 fails and the else branch is logged.
            if (UserIndexList.Count < (panelUserMax - 1))
            {
                var nextIndex = (from s in Enumerable.Range(2, panelUserMax + 1) select s).Except(UserIndexList).First();
                userindex = nextIndex.ToString(CultureInfo.InvariantCulture);
                return true;
            }
            else if (panelUserMax == 0)
            {
                // Only a trace line is written. The caller learns of the failure from the false
                // return value.
                Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "{0} -  Panel {1} User creation is not possible - MaxUsers == 0", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PanelName));
            }
            else
            {
                Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "{0} -  Panel {1} User creation is not possible - User index is greater than panel.MaxUsers", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PanelName));
            }
            return false;
        }

        /// <summary>
        /// The field name is put directly into the where clause. The query runs only when field
        /// appears in _personnelRecordTextField; otherwise the result is null and
        /// duplicatePersonnelExists is false.
        /// </summary>
        internal static Personnel FindPersonnelwithUserID(string field, string userid, IList<string> _personnelRecordTextField,out bool duplicatePersonnelExists)
        {
            var countgreaterthanone = false;
            var condition = field + " = ?";
            Personnel personnelObj = null;
            var args = new object[] { userid };
            if (_personnelRecordTextField.Contains(field))
            {
                {
                    var collectionCriteria = new CollectionCriteria(typeof(Personnel), null, null)
                    {
                        WhereClause = condition,
                        Arguments = new object[] { userid },
                        PageNumber = 1,
                        PageSize = Int32.MaxValue
                    };

                    var readerList = ClientServerConnection.Instance.FindCollection(collectionCriteria) as DataServiceCollection;
                    if (readerList != null)
                    {
                        readerList.LoadContainerOnEnumeration = false;
                    }
                    // More than one matching personnel record is reported as a duplicate. In that
                    // case the single-object fetch is skipped, so null is returned.
                    if (readerList != null && readerList.Count > 1)
                    {
                        countgreaterthanone = true;
                    }
                }

                if (!countgreaterthanone)
                {
                    // This runs the same condition again as a single-object fetch, used when zero
                    // or one record matched.
                    if (ClientServerConnection.Instance.FindObject(typeof(Personnel), condition, args) is Personnel _personnelObj)
                    {
                        personnelObj = _personnelObj;
                    }
                }
            }
            duplicatePersonnelExists = countgreaterthanone;
            return personnelObj;
        }

        /// <summary>
        /// Returns null when no Itv2CCureUser matches both the device and the external ID.
        /// </summary>
        internal static Itv2CCureUser FindItv2UserForPanel(string userID, int deviceId)
        {
            var condition = "DeviceID = ? and ExternalObjectID = ?";
            var arguments = new object[] { deviceId, userID };
            Itv2CCureUser userObject = null;
            if (ClientServerConnection.Instance.FindObject(typeof(Itv2CCureUser), condition, arguments) is Itv2CCureUser _userObject)
            {
                userObject = _userObject;
            }
            return userObject;
        }

        /// <summary>
        /// Returns the personnel linked to the first panel user found with this external ID on any
        /// panel. It returns null if there is none, or if that user has no PersonnelGUID.
        /// </summary>
        internal static Personnel FindAnyPersonnelAssociatedWIthItv2UserForAnyPanel(string userID)
        {
            Personnel personnelObj = null;
            var personnelGUIDFound = Guid.Empty;
            var arguments = new object[] { userID };
            var found = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionUsers), "ExternalObjectID = ?", arguments) as IDataServiceCollection;
            if (found != null && ((ICollection<DataServiceObject>)found).Count > 0)
            {
                // The break means only the first record is examined. A later record with a
                // PersonnelGUID is not used when the first one has none.
                foreach (Itv2CCureUser userObject in found)
                {
                    if (userObject.PersonnelGUID != Guid.Empty)
                    {
                        personnelGUIDFound = userObject.PersonnelGUID;
                    }
                    break;
                }
                if (personnelGUIDFound != Guid.Empty)
                {
                   // A GUID that no longer resolves to a Personnel record leaves the result null.
                   var _personnelObj = ClientServerConnection.Instance.FindObject(typeof(Personnel), "PersonnelGUID = ?", new object[] { personnelGUIDFound }) as Personnel;
                   if(_personnelObj!=null)
                    {
                        personnelObj = _personnelObj;
                        return personnelObj;
                    }
                    
                }
            }
            return personnelObj;
        }
        /// <summary>
        /// Returns a dictionary of Panel Id and user index, associated for personnel
        /// </summary>
        internal static Dictionary<int, int> GetPanelsForPersonnel(Guid personnelID)
        {
            var panelToPersonnelList = new Dictionary<int, int>();
            var PanelMappingList = GetPanelPersonnelMapping(personnelID);
            if (PanelMappingList != null)
            {
                foreach (var mapping in PanelMappingList)
                {
                    var deviceID = Convert.ToInt32(mapping["DeviceID"]);
                    // If a personnel has several mappings on the same DeviceID, the first one
                    // enumerated supplies the user index and later ones are ignored.
                    if (!panelToPersonnelList.ContainsKey(deviceID))
                    {
                        // The column values are converted with Convert.ToInt32, so the row values
                        // must be convertible to int.
                        var userIndex = Convert.ToInt32(mapping["UserIndex"]);
                        panelToPersonnelList.Add(deviceID, userIndex);
                    }
                }
            }
            return panelToPersonnelList;
        }
    }
}
