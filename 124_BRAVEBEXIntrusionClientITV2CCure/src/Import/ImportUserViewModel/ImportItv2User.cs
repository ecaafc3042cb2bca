/*
 * Drives the user import after a CSV has been validated. ImportUser takes the validator's
 * ImportvalidationHelper and checks that both required columns were found and at least one user
 * was read; only then does it wrap the helper in an ImportUserDataAccessHelper.
 * ProcessUserFromImportFile and UpdatePanelsForUserImport pass their work to that data access
 * helper and do nothing unless the same checks still hold, so ImportUser must run first. The count
 * and panel-list methods read straight from the validator's helper and do not depend on
 * ImportUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using ITv2CCureObjects = BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserValidation;
using System.Threading.Tasks;
using System.Threading;

using ImportUserInterface = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel
{
    public class ImportItv2User : ImportUserInterface.IImportUser<ImportUserInterface.IValidation<ImportUserInterface.IImportFile>>
    {
        #region Helpers
        private ImportUserDataAccessHelper _mDataAccessHelper;
        private ImportvalidationHelper _mHelper;
        #endregion

        #region public properties
        public ImportvalidationHelper mHelper
        {
            get { return _mHelper; }
            set { _mHelper = value; }
        }
        public ImportUserDataAccessHelper DataAccessHelper
        {
            get { return _mDataAccessHelper; }
            set { _mDataAccessHelper = value; }
        }
        #endregion
        /// <summary>
        /// This method is used to check if the required columns are present in the source import file
        /// as well to check the number of users discovered is more than 0.
        /// </summary>
        public bool ImportUser(ImportUserInterface.IValidation<ImportUserInterface.IImportFile> obj)
        {
            bool isvalidImportInfo = false;

            try
            {
                // This is a direct cast, so a validator whose helper is another
                // ImportvalidationBase type throws InvalidCastException here.
                mHelper = (ImportvalidationHelper)obj.getValidationHelper();
                // On failure DataAccessHelper keeps any earlier value. isValidDataAccessHelper
                // re-checks the newly assigned mHelper, so the later calls still do nothing.
                if (mHelper.IsPanelAccountNumberColumnExists && mHelper.IsRegisterIDColumnExists 
                    && mHelper.Itv2UsersToBeCreatedForPanels.Count > 0)
                {
                    DataAccessHelper = new ImportUserDataAccessHelper(mHelper);
                    isvalidImportInfo = true;
                }
            }
            catch (DataServiceException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            return isvalidImportInfo;
        }

        /// <summary>
        /// Shared guard for the methods that use DataAccessHelper. It repeats the ImportUser
        /// conditions and also requires the data access helper to exist.
        /// </summary>
        private bool isValidDataAccessHelper()
        {
            if(mHelper != null && mHelper.IsPanelAccountNumberColumnExists 
                && mHelper.IsRegisterIDColumnExists && mHelper.Itv2UsersToBeCreatedForPanels.Count > 0
                && DataAccessHelper != null)
            {
                return true;
            }
            return false;
        }
        public async Task ProcessUserFromImportFile(int userindex, string userSelectedPersonnelField, CancellationToken token)
        {
            if(isValidDataAccessHelper())
            {
                await DataAccessHelper.matchRecordWithPersonnel(userindex, userSelectedPersonnelField, token);
            }
        }

        public int GetUsersCountFromImportingFile(ImportUserInterface.IValidation<ImportUserInterface.IImportFile> objValidation)
        {
            int noOfUsersInCSV = 0;
            
            if(objValidation.getValidationHelper() != null )
            {
                // Counts distinct register IDs, that is, users rather than panels.
                noOfUsersInCSV = objValidation.getValidationHelper().Itv2UsersToBeCreatedForPanels.Count;
            }
            return noOfUsersInCSV;
        }

        public int GetPanelCountForUserFromImportingFile(ImportUserInterface.IValidation<ImportUserInterface.IImportFile> objValidation)
        {
            int noOfPanelsInCSV = 0;
            
            if(objValidation.getValidationHelper() != null )
            {
                // Returns the user-panel total computed at the end of ReadCsvFile, so a user on
                // two panels counts twice.
                noOfPanelsInCSV = objValidation.getValidationHelper().Itv2UsersRecords;
            }
            return noOfPanelsInCSV;
        }

        public void UpdatePanelsForUserImport(IDictionary<string,string> PanelMapFromDB,
                                                IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB)
        {           
            if(isValidDataAccessHelper())
            {
                DataAccessHelper.SetValidPanelToUserLimitMapFromDB(PanelMapFromDB, ValidPanelMapFromDB);
            }
        }

        /// <summary>
        /// Collects distinct panel account numbers in first-seen order. For example, user A with
        /// 101 and 102 plus user B with 101 gives "101" and "102", while
        /// GetPanelCountForUserFromImportingFile reports 3.
        /// </summary>
        public List<string> GetPanelsForUserFromImportingFile(ImportUserInterface.IValidation<ImportUserInterface.IImportFile> objValidation)
        {
            List<string> panelsInCSV = new List<string>();

            if (objValidation.getValidationHelper() != null && objValidation.getValidationHelper().Itv2UsersToBeCreatedForPanels.Count > 0)
            {
                foreach (var item in objValidation.getValidationHelper().Itv2UsersToBeCreatedForPanels)
                {
                    for (int panelCounter = 0; panelCounter < item.Value.PAN.Count; panelCounter++)
                    {
                        if (!panelsInCSV.Contains(item.Value.PAN[panelCounter]))
                        {
                            panelsInCSV.Add(item.Value.PAN[panelCounter]);
                        }
                    }
                }
            }
            return panelsInCSV;
        }
    }
}
