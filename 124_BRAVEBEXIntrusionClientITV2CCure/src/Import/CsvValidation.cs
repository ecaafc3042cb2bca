/*
 * Checks a user-import CSV and, while reading it, builds the list of users to create. Each data
 * row's register ID, taken from the column the user picked, is tied to one or more panel account
 * numbers, and each panel gets its own system-contact flag. Validate resets the shared
 * ImportvalidationHelper and checks the file's name, size and type before ReadCsvFile parses it.
 * The first non-empty row must be the header, and data rows are read only once both required
 * columns have been found in it. Results stay in the helper, which ImportItv2User later reads
 * through getValidationHelper.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserValidation;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualBasic.FileIO;

using ImportUserInterface = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import
{
    public class CsvValidation : ImportUserInterface.ImportvalidationBase, ImportUserInterface.IValidation<ImportUserInterface.IImportFile>
    {
        /// <summary>
        /// Set by Validate to the folder holding the import file; ReadCsvFile joins it back with
        /// the file name.
        /// </summary>
        private string directory = string.Empty;
        /// <summary>
        /// Kept from the last Validate call; reading its Length rejects an empty file and throws
        /// FileNotFoundException when the file is missing.
        /// </summary>
        private FileInfo fileinfo;
        /// <summary>
        /// Shared result store: the column flags, the users found and the panel total are written
        /// here, and callers read them through ImportHelper or getValidationHelper.
        /// </summary>
        private ImportvalidationHelper mHelper;
        /// <summary>
        /// Header names are matched exactly and case-sensitively against the header cells, so a
        /// header written as PanelAccountNumber would not be found.
        /// </summary>
        const string panelaccountnumber = "PANELACCOUNTNUMBER";
        const string systemcontact = "SYSTEMCONTACT";
        /// <summary>
        /// Only these two spellings mark a system contact, and both are stored as the first one, so
        /// later code looks for "Yes" only.
        /// </summary>
        const string systemContactEnabled1 = "Yes";
        const string systemContactEnabled2 = "YES";

        public CsvValidation()
        {
            mHelper = new ImportvalidationHelper();
        }

        /// <summary>
        /// Settable so a caller can supply its own helper; Validate and ReadCsvFile then write into
        /// that object.
        /// </summary>
        public ImportvalidationHelper ImportHelper
        {
            get { return mHelper; }
            set { mHelper = value; }
        }

        /// <summary>
        /// The reset must come first. The header scan records a column position only while that
        /// column's flag is false, so a flag left true by an earlier file would leave its position
        /// at 0.
        /// </summary>
        public async Task<bool> Validate(ImportUserInterface.IImportFile fileObject, CancellationToken token)
        {
            getValidationHelper().IsPanelAccountNumberColumnExists = false;
            getValidationHelper().IsRegisterIDColumnExists = false;
            getValidationHelper().IsSystemContactColumnExists = false;
            getValidationHelper().Itv2UsersToBeCreatedForPanels.Clear();

            if (fileObject.FileName.Length == 0)
                throw new Exception("Error in FileName validation \n Please verify logs for more Information");

            fileinfo = new FileInfo(fileObject.FileName);

            if (fileinfo.Length == 0)
                throw new Exception("Error in FileInfo validation \n Please verify logs for more Information");

            directory = fileinfo.DirectoryName;

            if (fileObject.FileType.Length == 0)
                throw new Exception("Error in FileType  validation \n Please verify logs for more Information");

            return await ReadCsvFile(directory, fileObject.FileName, fileObject.UserSelectedField, token);
        }

        /// <summary>
        /// Returns the same object as ImportHelper, typed as the base class; ImportItv2User casts
        /// it back to ImportvalidationHelper.
        /// </summary>
        public ImportUserInterface.ImportvalidationBase getValidationHelper()
        {
            return ImportHelper;
        }

        /// <summary>
        /// True only when the header held both the user-selected column and PANELACCOUNTNUMBER; no
        /// data rows are needed.
        /// </summary>
        public bool isUserImportCsvFileValid()
        {
            if (ImportHelper.IsRegisterIDColumnExists && ImportHelper.IsPanelAccountNumberColumnExists)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true once a header with both required columns has been read, even if no data
        /// rows follow. Nothing here awaits real work, so the whole file is parsed before the
        /// returned task completes.
        /// </summary>
        public async Task<bool> ReadCsvFile(string importfilepath, string importfilename, string userSelectedfield, CancellationToken token)
        {
            bool isImportUserCsvFileValid = false;

            try
            {
                Trace.TraceInformation("Begin CSV validation \n");
                string importFileName = Path.Combine(importfilepath, importfilename);

                if (ImportHelper != null)
                {
                    ImportHelper.Itv2UsersToBeCreatedForPanels.Clear();
                }
             
                // TextFieldParser skips blank lines and honours double-quoted fields by default,
                // so a quoted cell may contain a comma.
                using (TextFieldParser parser = new TextFieldParser(importFileName))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");
                    bool isHeaderPresent = false;
                    // Counts the non-empty rows read, header included; the value 0 marks the first
                    // row as the header candidate.
                    int rowCounter = 0;
                    // Required column positions default to 0 until the header sets them, but data
                    // rows are only read after both required positions have been found. The
                    // optional system contact position stays -1 when its column is absent.
                    int posRegId = 0;
                    int posPan = 0;
                    int posSystemContact = -1;


                    while (!parser.EndOfData)
                    {
                        // Cancellation is checked once per row, and the resulting
                        // OperationCanceledException is caught below rather than passed on.
                        if (token.IsCancellationRequested)
                        {
                            Trace.TraceInformation("Cancel request from user to abort CSV validation \n");
                            token.ThrowIfCancellationRequested();
                        }
                        //Processing row
                        string[] fields = parser.ReadFields();
                        if (fields.Length != 0)
                        {
                            // Only the first non-empty row is treated as the header. If it lacks
                            // either required column, rowCounter moves past 0 while
                            // isHeaderPresent stays false, so no later row is read as data and the
                            // result is false.
                            if (!isHeaderPresent && rowCounter == 0)
                            {
                                ///* To Avoid Duplicate feild in CSV header */
                                List<string> columnNames = (from x in fields
                                                            group x by x into g
                                                            where g.Count() > 1
                                                            select g.Key).ToList();

                                // columnNames holds the header names seen more than once. Only
                                // duplicates of the three columns used here are rejected; other
                                // repeated names are allowed.
                                if (columnNames.Any())
                                {
                                    if (columnNames.Contains(userSelectedfield) ||
                                         columnNames.Contains(panelaccountnumber) ||
                                         columnNames.Contains(systemcontact))
                                    {
                                        throw new IOException("Invalid CSV Template \n Duplicate template columns exist in source CSV");
                                    }
                                }

                                // A missing user-selected column is an error. A missing
                                // PANELACCOUNTNUMBER raises no error and only leaves the file
                                // invalid.
                                if (!fields.Contains(userSelectedfield))
                                {
                                    throw new IOException("Invalid CSV Template \n User select Field does not exist in source CSV");
                                }
                                else
                                {

                                    if (ImportHelper != null && !ImportHelper.IsRegisterIDColumnExists && fields.Contains(userSelectedfield) == true)
                                    {
                                        // Array.IndexOf returns the first match, and duplicates of
                                        // this column were rejected above, so the position is
                                        // unique.
                                        int index = Array.IndexOf(fields, userSelectedfield);
                                        ImportHelper.IsRegisterIDColumnExists = true;
                                        posRegId = index;
                                    }

                                    if (ImportHelper != null && !ImportHelper.IsPanelAccountNumberColumnExists 
                                        && fields.Contains(panelaccountnumber) == true)
                                    {
                                        int index = Array.IndexOf(fields, panelaccountnumber);
                                        ImportHelper.IsPanelAccountNumberColumnExists = true;
                                        posPan = index;
                                    }

                                    if (ImportHelper != null && !ImportHelper.IsSystemContactColumnExists
                                        && fields.Contains(systemcontact) == true)
                                    {
                                        int index = Array.IndexOf(fields, systemcontact);
                                        ImportHelper.IsSystemContactColumnExists = true;
                                        posSystemContact = index;
                                    }

                                    if (ImportHelper.IsRegisterIDColumnExists 
                                        && ImportHelper.IsPanelAccountNumberColumnExists)
                                    {
                                        isHeaderPresent = true;
                                    }
                                }
                            }

                            else 
                            if (isHeaderPresent && rowCounter > 0 && posRegId >= 0 && posRegId < fields.Length)
                            {
                                // Data rows too short to hold the register ID column were skipped
                                // by the condition above. Rows whose register ID is empty add
                                // nothing.
                                string registerID = fields[posRegId];
                    
                                // Rows sharing a register ID merge into one entry, so a user
                                // spread over several rows collects the panels from all of them.
                                if (!string.IsNullOrWhiteSpace(registerID)
                                    && !ImportHelper.Itv2UsersToBeCreatedForPanels.ContainsKey(registerID))
                                {
                                    ImportHelper.Itv2UsersToBeCreatedForPanels.Add(registerID, new ImportUserInterface.Itv2UserListForImport()
                                    {
                                        ID = registerID,
                                        PAN = new List<string>(),
                                        SCN = new List<string>()
                                    });
                                }

                                // Index of the first SCN entry that belongs to this row's panels.
                                int scnRowStart = ImportHelper.Itv2UsersToBeCreatedForPanels.ContainsKey(registerID)
                                    ? ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].SCN.Count : 0;

                                if (!string.IsNullOrWhiteSpace(registerID)
                                    && posPan >= 0 && posPan < fields.Length)
                                {
                                    string panAccountNumber = fields[posPan];

                                    if (!string.IsNullOrWhiteSpace(panAccountNumber)
                                        && ImportHelper.Itv2UsersToBeCreatedForPanels.ContainsKey(registerID))
                                    {
                                        ///if PANs ara not separated with '|' then CSV read length will not be greater than 1
                                        ///else PANs are separated by '|' then enter this block
                                        if(panAccountNumber.Contains("|"))
                                        {
                                            // Each piece from Split, even an empty one, becomes a
                                            // panel entry with its own "No" flag. This keeps PAN
                                            // and SCN the same length and aligned by index.
                                            foreach (var item in panAccountNumber.Split('|'))
                                            {
                                                ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].PAN.Add(item);
                                                //Setting the SystemContact to Default value 'No', in case if its Empty
                                                ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].SCN.Add("No");
                                            }
                                        }
                                        else
                                        {
                                            ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].PAN.Add(panAccountNumber);
                                            //Setting the SystemContact to Default value 'No', in case if its Empty
                                            ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].SCN.Add("No");
                                        }
                                    }
                                }

                                if (!string.IsNullOrWhiteSpace(registerID)
                                    && posSystemContact >= 0 && posSystemContact < fields.Length)
                                {
                                    string systemContact = fields[posSystemContact];

                                    // System contact flags must follow the panel column on the
                                    // same row: they overwrite SCN entries by position, counted
                                    // from the first panel added on that row.
                                    if (!string.IsNullOrWhiteSpace(systemContact)
                                        && ImportHelper.Itv2UsersToBeCreatedForPanels.ContainsKey(registerID))
                                    {
                                        // Both branches test flags by substring and
                                        // case-sensitively, so "Yes" and "YES" count but "yes"
                                        // does not. If this row added no panels, SCN.Count equals
                                        // scnRowStart and no flag reaches an earlier row's panels.
                                        if (systemContact.Contains("|"))
                                        {
                                            // Example: a user with PANs 101 and 102 from an
                                            // earlier row and a new row "103|104" with "Yes|No"
                                            // marks index 2 (panel 103).
                                            int counter = scnRowStart;
                                            string[] SystemContact_csvList = systemContact.Split('|');

                                            // Flags past the panels added on this row fail the
                                            // count check and are ignored. counter still advances
                                            // for every flag, so each flag stays paired with its
                                            // panel position.
                                            foreach (string scnMember in SystemContact_csvList)
                                            {
                                                //For multiple PANs we are iteratively checking for SC equal to Yes
                                                // In case if there is No System Contact at index 'counter' then it will remain
                                                // the same as 'No'
                                                if ((scnMember.Contains(systemContactEnabled1) || scnMember.Contains(systemContactEnabled2))
                                                    && counter < ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].SCN.Count)
                                                {
                                                    ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].SCN[counter] = systemContactEnabled1;
                                                }
                                                counter++;
                                            }
                                        }
                                        else if ((systemContact.Contains(systemContactEnabled1) || systemContact.Contains(systemContactEnabled2))
                                            && ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].SCN.Count > scnRowStart)
                                        {
                                            // A single flag without '|' sets the first panel
                                            // added on this row.
                                            ImportHelper.Itv2UsersToBeCreatedForPanels[registerID].SCN[scnRowStart] = systemContactEnabled1;
                                        }
                                    }
                                }
                            }

                            // Incremented for header and data rows alike, so the first row after
                            // the header is the first one read with rowCounter above 0.
                            rowCounter++;

                            if (isHeaderPresent && !isImportUserCsvFileValid)
                            {
                                isImportUserCsvFileValid = true;
                            }
                        }
                    }
                }

                // Runs only when the whole file was read; a cancelled or failed read leaves
                // Itv2UsersRecords at its previous value.
                SetPanelCountForUserFromImportingCSVFile();
                Trace.TraceInformation("End CSV validation \n");
            }
            catch (OperationCanceledException uex)
            {
                // Cancellation returns normally with the validity reached so far, so a cancelled
                // read of a file whose header was valid still reports true.
                Trace.TraceInformation(uex.ToString());
            }
            catch (IOException ioex)
            {
                // Also catches the two template errors thrown above and a missing file opened by
                // the parser; all of them reach the caller as ImportUserException.
                Trace.TraceInformation(ioex.ToString());
                throw new ImportUserException("Error in CSV validation");
            }
            catch (IndexOutOfRangeException ioorex)
            {
                Trace.TraceInformation(ioorex.ToString());
                throw new ImportUserException("Error in Reading CSV file");
            }
            catch (Exception ex)
            {
                // Any other failure, such as a MalformedLineException from a badly quoted line,
                // becomes the same ImportUserException.
                Trace.TraceInformation(ex.ToString());
                throw new ImportUserException("Error in Reading CSV file");
            }           
            return await Task.FromResult(isImportUserCsvFileValid);
        }

        /// <summary>
        /// Sums PAN entries over all users, so it counts user-panel pairs rather than distinct
        /// panels. For example, user A on panels 101 and 102 plus user B on 101 gives 3.
        /// </summary>
        private void SetPanelCountForUserFromImportingCSVFile()
        {
            // Zeroed first so that a file with no users reports 0.
            ImportHelper.Itv2UsersRecords = 0;
            if (ImportHelper != null && ImportHelper.Itv2UsersToBeCreatedForPanels.Count > 0)
            {
                foreach (var item in ImportHelper.Itv2UsersToBeCreatedForPanels)
                {
                    ImportHelper.Itv2UsersRecords = ImportHelper.Itv2UsersRecords + item.Value.PAN.Count();
                }
            }
        }

        /// <summary>
        /// Looks up strings in the executing assembly's Properties.Resources table.
        /// </summary>
        private static readonly System.Resources.ResourceManager Rm = new System.Resources.ResourceManager("BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

    }
}
