/*
 * Holds the state that CsvValidation fills while reading an import file and that ImportItv2User
 * reads afterwards. This covers which required columns were found, the users keyed by register ID
 * with their panels and system-contact flags, and the total of user-panel entries. The properties
 * are plain accessors with no checks.
 */
using System.Collections.Generic;
using ImportUserInterface = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserValidation
{
    /// <summary>
    /// This class is used as a helper to validate the user import file
    /// </summary>
    public class ImportvalidationHelper : ImportUserInterface.ImportvalidationBase
    {
        #region Private Members
        private bool isPanelAccountNumberColumnExists;
        private bool isRegisterIDColumnExists;
        private bool isSystemContactColumnExists;
        /// <summary>
        /// Created empty in the constructor. Keys are register IDs compared with the default
        /// case-sensitive string comparer, so "A1" and "a1" are different users.
        /// </summary>
        private Dictionary<string, Itv2UserListForImport> itv2UsersToBeCreatedForPanels;
        /// <summary>
        /// Backs Itv2UsersRecords, the sum of PAN entries over all users.
        /// </summary>
        private int noOfRecords;
        #endregion

        #region Constructor
        public ImportvalidationHelper()
        {
            itv2UsersToBeCreatedForPanels = new Dictionary<string, Itv2UserListForImport>();
        }
        #endregion

        #region Public Properties
        public override Dictionary<string, Itv2UserListForImport> Itv2UsersToBeCreatedForPanels
        {
            get => itv2UsersToBeCreatedForPanels;
            set => itv2UsersToBeCreatedForPanels = value;
        }

        public override int Itv2UsersRecords
        {
            get => noOfRecords;
            set => noOfRecords = value;
        }

        public override bool IsRegisterIDColumnExists
        {
            get => isRegisterIDColumnExists;
            set => isRegisterIDColumnExists = value;
        }

        public override bool IsPanelAccountNumberColumnExists
        {
            get => isPanelAccountNumberColumnExists;
            set => isPanelAccountNumberColumnExists = value;
        }

        public override bool IsSystemContactColumnExists
        {
            get => isSystemContactColumnExists;
            set => isSystemContactColumnExists = value;
        }
        #endregion
    }
}
