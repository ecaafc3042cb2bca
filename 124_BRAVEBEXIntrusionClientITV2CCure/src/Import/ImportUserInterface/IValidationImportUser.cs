/*
 * Defines the two contracts for importing users from a file. IValidation checks a source with
 * cancellation support and reports counts and which optional columns exist. IImportUser carries
 * out the import given a validation object, processes single users, and matches the file's panels
 * against panel maps from the database. ImportFileBase passes its IValidation instance into
 * IImportUser for most calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface
{
    public interface IValidation<SourceType>
    {
        Task<bool> Validate(SourceType sourcetype , CancellationToken token);
        int GetUsersCountFromImportingFile();
        int GetPanelCountForUserFromImportingFile();
        int GetTagCountFromImportingFile();
        bool IsRegisterIDColumnExists();
        bool IsSystemContactColumnExists();
        bool IsUserGroupColumnExists();

    }

    public interface IImportUser<T> : IDisposable
    {
        /// <summary>
        /// Takes the validation object rather than the file, so the import works on whatever the
        /// validation gathered.
        /// </summary>
        bool ImportUser(T validation);
        Task ProcessUserFromImportFile(int userindex, string userSelectedPersonnelField, CancellationToken token);
        int GetUsersCountFromImportingFile(T validation);
        int GetPanelCountForUserFromImportingFile(T validation);
        void UpdatePanelsForUserImport(IDictionary<string, string> PanelMapFromDB, IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB);
        List<string> GetPanelsForUserFromImportingFile(T validation);

    }
}
