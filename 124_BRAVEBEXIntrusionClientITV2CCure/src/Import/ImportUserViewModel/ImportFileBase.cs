/*
 * A thin facade over two objects injected at construction: a validation and an import algorithm.
 * Validate hands the file object itself to the validation. The validator can therefore read
 * FileName, FileType and UserSelectedField through IImportFile. Every other member forwards to the
 * algorithm, and most of them pass along the same validation instance. The XML and CSV subclasses
 * add no behaviour, so any difference between file types comes from the objects injected into
 * them.
 */
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel
{
    public class ImportFileBase : IImportFile
    {
        private IImportUser<IValidation<IImportFile>> _ImportAlgo;
        public IImportUser<IValidation<IImportFile>> ImportAlgo
        {
            get
            {
                return _ImportAlgo;
            }
            set
            {
                _ImportAlgo = value;
            }
        }
        private IValidation<IImportFile> _validation;
        public IValidation<IImportFile> validation
        {
            get
            {
                return _validation;
            }

            set
            {
                _validation = value;
            }
        }





        /// <summary>
        /// Neither argument is checked for null. A null argument shows up as a
        /// NullReferenceException on the first forwarded call.
        /// </summary>
        public ImportFileBase( IValidation<IImportFile> _objValidation, IImportUser<IValidation<IImportFile>> _objImportAlgo)
        {
            validation = _objValidation;
            ImportAlgo = _objImportAlgo;
        }

        /// <summary>
        /// This is an explicit interface implementation, so these properties are only reachable
        /// through an IImportFile reference, not through ImportFileBase directly.
        /// </summary>
        string IImportFile.FileName
        {
            get;
            set;
        }

        string IImportFile.FileType
        {
            get;
            set;
        }

        string IImportFile.UserSelectedField
        {
            get;
            set;
        }


        public async virtual Task<bool> Validate(CancellationToken token)
        {
            // Passes this rather than the properties, so the validator sees whatever values were
            // set through IImportFile.
            return await validation.Validate(this, token);
        }


        public virtual bool Import()
        {
            return ImportAlgo.ImportUser(validation);
        }

        public int GetUsersCountFromImportingFile()
        {
            return ImportAlgo.GetUsersCountFromImportingFile(validation);
        }

        /// <summary>
        /// Unlike the other forwards, this one does not pass the validation object. The algorithm
        /// must already hold any state it needs.
        /// </summary>
        public async Task ProcessUserFromImportFile(int userindex, string userSelectedPersonnelField, CancellationToken token)
        {
            await ImportAlgo.ProcessUserFromImportFile(userindex, userSelectedPersonnelField, token);
        }

        public int GetPanelCountForUserFromImportingFile()
        {
            return ImportAlgo.GetPanelCountForUserFromImportingFile(validation);
        }

        /// <summary>
        /// The name differs from the algorithm method it forwards to, UpdatePanelsForUserImport.
        /// </summary>
        public void SetPanelsForUserImporting(IDictionary<string, string> PanelMapFromDB, IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB)
        {
             ImportAlgo.UpdatePanelsForUserImport(PanelMapFromDB, ValidPanelMapFromDB);
        }

        public List<string> GetPanelNamesForUserFromImportingFile()
        {
            return ImportAlgo.GetPanelsForUserFromImportingFile(validation);
        }
    }
    /// <summary>
    /// Adds nothing to ImportFileBase; its behaviour depends entirely on the injected validation
    /// and algorithm.
    /// </summary>
    public class ImportFileTypeXML : ImportFileBase
    {
        public ImportFileTypeXML(IValidation<IImportFile> objValidationAlgo, IImportUser<IValidation<IImportFile>> objImportAlgo) : base(objValidationAlgo, objImportAlgo)
        {


        }
    }

    public class ImportFileTypeCSV : ImportFileBase
    {
        public ImportFileTypeCSV(IValidation<IImportFile> objValidationAlgo, IImportUser<IValidation<IImportFile>> objImportAlgo) : base(objValidationAlgo, objImportAlgo)
        {

        }
    }
}
