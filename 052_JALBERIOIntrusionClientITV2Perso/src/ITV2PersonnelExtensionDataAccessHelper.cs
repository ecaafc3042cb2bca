/*
 * Static helpers that the personnel extension client uses to check personnel and panel state and
 * to find, build or compare ITV2 intrusion users through the shared ClientServerConnection.
 * Validation methods look a panel up by device ID and test PIN length against its access code, its
 * online status or its sync state. User methods encrypt a user code to search by UserPin, choose
 * the next free user index from a panel's MaxUsers, fill in a new user object and detect PIN
 * duplicates on one panel. Several checks also show a modal MessageBox when they fail, so calling
 * them gives user-visible feedback as a side effect.
 */
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.Properties;
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component
{
    public static class ITV2PersonnelExtensionDataAccessHelper
    {

        #region  Business Layer - Perform operations for DB - Fetch/Save

        #region User and Personnel Validations

        /// <summary>
        /// Personnel Pin null check
        /// </summary>
        /// <param name="personnel"></param>
        /// <returns></returns>
        internal static bool IsPersonnelPINempty(LanneDex.NextGen.Common.SecurityObjectDefinitions.IPersonnel personnel)
        {
            // Any DecodedPIN of zero or below counts as no PIN, so the method returns true for 0
            // and false for any positive value.
            if ((personnel as Personnel).DecodedPIN > 0)
            {
                Trace.TraceInformation("PIN VALID and Exists for Personnel ");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// PIN Length and value Check
        /// </summary>
        /// <param name="personnel">LanneDex.NextGen.Common.SecurityObjectDefinitions.IPersonnel object</param>
        /// <param name="DeviceID">Selected panel </param>
        /// <returns></returns>
        internal static bool IsPersonnelPINValid(LanneDex.NextGen.Common.SecurityObjectDefinitions.IPersonnel personnel, int DeviceID)
        {
            // Both the panel's access code and the personnel PIN are compared as invariant-culture
            // text. Because DecodedPIN is an int, it has no leading zeros.
            int Pin = (personnel as Personnel).DecodedPIN;
            if (personnel != null && personnel.DecodedPIN > 0 && DeviceID > 0)
            {
                Itv2CCurePanel itv2CustomPanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), DeviceID), false) as Itv2CCurePanel;
                if (itv2CustomPanel != null)
                {
                    // A PIN passes only when its digit count equals the panel access code's length
                    // and its value differs from that code. For example, with access code "1234",
                    // PIN 5678 returns true, while PIN 1234 and PIN 123 both return false.
                    if (personnel.DecodedPIN.ToString(System.Globalization.CultureInfo.InvariantCulture).Length == itv2CustomPanel.AccessCode.Length)
                    {
                        if (personnel.DecodedPIN.ToString(System.Globalization.CultureInfo.InvariantCulture) != itv2CustomPanel.AccessCode)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the personnel's Disabled flag is set.
        /// </summary>
        internal static bool IsPersonnelDisabled(LanneDex.NextGen.Common.SecurityObjectDefinitions.IPersonnel personnel)
        {
            if ((personnel as Personnel).Disabled == true)
            {
                Trace.TraceInformation(" Personnel is disabled ");
                return true;
            }
            return false;
        }

        internal static bool IsDscPanelOnline(int deviceID)
        {
            // A panel missing for this device ID and a panel in any state other than Online both
            // return false. Only Online returns true.
            var panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), deviceID)) as Itv2CCurePanel;

            if (panel == null)
                return false;
            else if (panel != null && panel.OnlineStatus != BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online)
            {
                Trace.TraceInformation("Sync or Download in Progress");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that the panel exists and traces when a sync or firmware download is in progress
        /// </summary>
        /// <param name="deviceID"></param>
        /// <returns></returns>
        internal static bool IsDscPanelValid(int deviceID)
        {
            // Only a missing panel returns false. A panel that is synchronizing, starting
            // synchronization or downloading firmware is traced but still returns true.
            var panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), deviceID)) as Itv2CCurePanel;
            if (panel == null)
                return false;
            else if (panel != null)
            {
                if (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing
                   || panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.StartSynchronization
                    || panel.FirmwareDownloadStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus.Download)
                {

                    Trace.TraceInformation("Sync or Download in Progress");
                }
            }

            return true;

        }
        #endregion

        #region User /UserIndex Related Operations

        /// <summary>
        /// Itv2 User created and Pin Exists in DB which belongs to this panel
        /// </summary>
        /// <param name="usercode"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        internal static BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureUser FindItv2UserForPanel(string usercode, int deviceId)
        {
            
            // Encrypt the user code to match the stored user pin
            var encryptedPin = BRAVEBEX.Intrusion.Common.ITV2Objects.EncryptDecryptEngine.Encrypt(usercode, true);

            // Construct the WhereClause based on the Itv2UserPin and DeviceId
            string wereClause = "UserPin = ? and DeviceID = ?";
            // Stored UserPin values are compared in encrypted form, so a match depends on Encrypt
            // turning the same code into the same text as when the user was stored. The method
            // returns null when no user on this panel has that PIN.
            Object[] argument = new Object[] { encryptedPin, deviceId };
            Itv2CCureUser user = null;
            if (ClientServerConnection.Instance.FindObject(typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureUser), wereClause, argument) is Itv2CCureUser userobj)
            {
                user = userobj;
               
            }

            return user;
        }

        /// <summary>
        /// Fills in a new ITV2 user from the model and the chosen index. It returns null if
        /// CreateObject does not yield an Itv2CCureUser or if either catch block traces an
        /// exception.
        /// </summary>
        internal static BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers GetUserObject(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers itv2UserObj = null;
            try
            {

                var createdUser = ClientServerConnection.Instance.CreateObject(typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureUser)) as Itv2CCureUser;
                if (createdUser != null)
                {
                    // int.TryParse sets index to 0 when userindex cannot be parsed, so the -1
                    // start value never survives, and a bad index string produces user index 0.
                    int index = -1; int.TryParse(userindex, out index);
                    createdUser.UserIndex = index;
                    // Construct the Itv2 User Name with the combination of  LastName_FirstName_Panel Name_Index
                    string username = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", userdetails.LastName, userdetails.FirstName, userdetails.PanelName, index);
                    // The name follows LastName_FirstName_PanelName_Index, for example
                    // "LastName_FirstName_PanelA_5" for index 5.
                    createdUser.Name = username;
                    createdUser.DeviceID = userdetails.DeviceID;

                    // PersonnelGUID ties this user to the personnel record;
                    // GetITv2UserPersonnelMappingForAllPanels searches on this field.
                    createdUser.PersonnelGUID = userdetails.guid;

                    createdUser.Enabled = true;
                    Trace.TraceInformation(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} User creation is successful  for user - {1} for the Panel {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), username, userdetails.PanelName));
                    return createdUser;
                }
            }
            catch (DataServiceException dex)
            {
                Trace.TraceInformation(" AddUserAction : createItV2User : DataServiceException" + dex.Message);
            }
            catch (Exception ex)
            {
                Trace.TraceInformation(" AddUserAction : createItV2User : Exception" + ex.Message);
            }
            return itv2UserObj;
        }


        /// <summary>
        /// Get the next free user index of the panel
        /// </summary>
        /// <param name="panelID"></param>
        /// <param name="userindex"></param>
        /// <param name="ValidPanelMapFromDB"></param>
        /// <returns></returns>
        internal static bool GetNextUserIndex(int panelID, out string userindex, IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB)
        {
            // userindex stays empty whenever the method returns false.
            userindex = string.Empty;

            int deviceId = panelID;
            List<int> indexList = new List<int>();
            // Construct the WhereClause based on the DeviceID 
            string wereClause = "DeviceID = ?";
            Object[] argument = new Object[] { deviceId };
            // Page 1 with a page size of int.MaxValue brings back every user on the panel in a
            // single page, so no existing index is missed.
            CollectionCriteria criteria = new CollectionCriteria(typeof(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers), wereClause, argument)
            {
                PageNumber = 1,
                PageSize = int.MaxValue
            };

            // Retrieve the collection based on the query provided
            var userCollection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
            if (userCollection != null)
            {
                userCollection.LoadContainerOnEnumeration = false;
            }
            //Get the userid list of all the itv2 users in the current panel
            indexList = userCollection.Select((item) =>
            {
                return item as BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers;
            }).ToList<BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers>().Select(user => user.UserIndex).ToList<int>();


            var indexcount = 0; string accountnumber = string.Empty;
            IntrusionPanelDataModel dscpanel;
            // If the panel is not in ValidPanelMapFromDB, indexcount stays 0 and the method falls
            // through to the not-synchronized message.
            if (ValidPanelMapFromDB.TryGetValue(panelID, out dscpanel))
            {
                indexcount = dscpanel.MaxUsers;
                accountnumber = dscpanel.PanelAccountNumber;
            }

            // Fetch the next avaliable userIndex starting from index 2
            if (indexList.Count < (indexcount - 1))
            {
                // Candidate indexes start at 2. Range(2, indexcount + 1) covers 2 through
                // indexcount + 2, and the method takes the lowest one not already used. For
                // example, MaxUsers 10 with used indexes {2,3,5} gives 3 < 9, candidates 2..12,
                // and result 4. A new user is allowed only while fewer than MaxUsers - 1 users
                // exist.
                int nextValidUserIndex = Enumerable.Range(2, indexcount + 1).Except(indexList).First();
                userindex = nextValidUserIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);

                return true;
            }
            else if (indexcount == 0)
            {
                // Reached when MaxUsers is 0, which the message treats as a panel that has not
                // been synchronized. A MaxUsers of 1 instead falls to the limit branch below,
                // because 0 < 0 is false.
                Trace.TraceInformation(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} -  Panel {1} User creation is not possible - MaxUsers == 0", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), accountnumber));
                MessageBox.Show(Resources.ITV2PanelIsNotSynched, Resources.MessageBoxCaption,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                Trace.TraceInformation(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} -  Panel {1} User creation is not possible - User index is greater than panel.MaxUsers", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), accountnumber));
                MessageBox.Show(Resources.Panelusermaxlimit, Resources.MessageBoxCaption,
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }


        /// <summary>
        /// Both system variables, UseCCureAsMasterUser and UseGeneralPINForPINOnly, must be true.
        /// If either is false, the method shows a modal error and returns false.
        /// </summary>
        public static bool isCCureMasterAndPINFeatureEnabled()
        {
            bool checkVariableRequired = CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser");
            bool checkIsPINOnly = CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly");

            if ((!checkVariableRequired) || (!checkIsPINOnly))
            {
                Trace.TraceInformation("UseCCureAsMasterUser and UseGeneralPINForPINOnly are Disabled ");

                MessageBox.Show(Resources.CCureAsMasterDisableUserMessage, Resources.MessageBoxCaption,
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        internal static IDataServiceCollection GetPanelConfigured()
        {
            // No where clause is passed, so every configured Itv2IntrusionPanel is returned.
            return ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPanel), null, null) as IDataServiceCollection;
        }

        internal static IDataServiceCollection GetITv2UserPersonnelMappingForAllPanels(Guid personnelID)
        {
            Object[] arguments = new object[] { personnelID };
            // Searches across all panels for ITV2 users linked to this personnel GUID, the value
            // GetUserObject writes into PersonnelGUID.
            return ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers), "PersonnelGUID = ?", arguments) as IDataServiceCollection;
        }


        /// <summary>
        /// Check for Duplicate user
        /// </summary>
        /// <param name="userdetails"></param>
        /// <param name="thisObjectId"></param>
        /// <returns></returns>
        internal static bool CheckDuplicatUserObject(ITV2PersonnelExtUserModel userdetails, int thisObjectId)
        {
            // Any exception returns true, so a failed lookup is treated as a duplicate and blocks
            // the save.
            try
            {
                var userpin = userdetails.Userpin;
                var deviceId = userdetails.DeviceID;
                var wereClause = "UserPin = ? and DeviceID = ?";
                var encryptedPin = BRAVEBEX.Intrusion.Common.ITV2Objects.EncryptDecryptEngine.Encrypt(userpin, true);
                Object[] argument = new Object[] { encryptedPin, deviceId };
                CollectionCriteria criteria = new CollectionCriteria(typeof(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers), wereClause, argument)
                {
                    PageNumber = 1,
                    PageSize = int.MaxValue
                };

                List<string> userpins = new List<string>();
                var userCollection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
                if (userCollection != null && userCollection.Count > 0)
                {
                    foreach (BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers user in
                        userCollection.Cast<BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers>().Cast<BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers>()
                                       .Where(pType => pType.ObjectID != thisObjectId))
                    {
                        if (!userpins.Contains(user.UserPin))
                        {
                            userpins.Add(user.UserPin);
                        }
                    }
                    userCollection.Dispose();
                }

                // Any other user on the same panel with the same encrypted PIN makes this true.
                // The distinct list only removes repeats and does not change the result.
                if (userpins.Any())
                {
                    Trace.TraceInformation(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Duplicate Access code exists for User for the Panel"));
                    return true;
                }
            }
            catch (Exception)
            {
                return true;
            }
            return false;
        }
        #endregion


        #endregion
    }
}
