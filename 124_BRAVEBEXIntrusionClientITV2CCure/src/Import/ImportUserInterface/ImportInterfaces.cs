/*
 * Declares the contracts for importing users from a file. IValidation and IImportUser are generic
 * over the object being validated or imported, which each call passes in. IImportFile has matching
 * members without that argument, with the file name, file type and selected field held as settable
 * properties instead. Validation and per-user processing return tasks and take a cancellation
 * token; import, counts and panel lookups are synchronous.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface
{
    public interface IValidation<AnyType>
    {
        Task<bool> Validate(AnyType obj, System.Threading.CancellationToken token);

        ImportvalidationBase getValidationHelper();
    }

    public interface IImportUser<AnyType>
    {
        bool ImportUser(AnyType obj);
        
        /// <summary>
        /// The caller chooses which user by index and names the personnel field.
        /// </summary>
        Task ProcessUserFromImportFile(int userindex, string userSelectedPersonnelField, System.Threading.CancellationToken token);
        int GetUsersCountFromImportingFile(AnyType obj);

        int GetPanelCountForUserFromImportingFile(AnyType obj);

        void UpdatePanelsForUserImport(
            System.Collections.Generic.IDictionary<string, string> PanelMapFromDB,
            System.Collections.Generic.IDictionary<int, ImportUserViewModel.IntrusionPanelDataModel> ValidPanelMapFromDB
            );

        System.Collections.Generic.List<string> GetPanelsForUserFromImportingFile(AnyType obj);
    }

    public interface IImportFile
    {
        String UserSelectedField { get; set; }
        String FileName { get; set; }
        String FileType { get; set; }

        Task<bool> Validate(System.Threading.CancellationToken token);

        bool Import();
        int GetUsersCountFromImportingFile();
        Task ProcessUserFromImportFile(int userindex, string userSelectedPersonnelField, System.Threading.CancellationToken token);
        
        int GetPanelCountForUserFromImportingFile();
        
        /// <summary>
        /// Takes the same two dictionaries as UpdatePanelsForUserImport on IImportUser.
        /// </summary>
        void SetPanelsForUserImporting(
            System.Collections.Generic.IDictionary<string, string> PanelMapFromDB,
            System.Collections.Generic.IDictionary<int, ImportUserViewModel.IntrusionPanelDataModel> ValidPanelMapFromDB);

        List<String> GetPanelNamesForUserFromImportingFile();
    }

}
