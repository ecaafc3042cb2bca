/*
 * Validates a user import XML file and extracts each user's panel account numbers and
 * system-contact flags into the shared helper's Itv2UsersToBeCreatedForPanels map. Validate first
 * rewrites a template schema so that two placeholder element names become the user-selected field
 * name, saving the result as a separate schema file. ReadXmlFile then loads the document once and
 * makes independent passes over it: counting Personnel root tags, counting user-selected-field
 * tags, and counting and checking ITV2USER tags. Once those counts agree, a final pass extracts
 * each user. Every pass checks the cancellation token between tags, and a cancel ends validation
 * with a true result rather than an exception.
 */
using System.Linq;
using System;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserValidation;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import
{
    public class XmlValidation : ImportvalidationBase, IValidation<IImportFile>
    {
        private FileInfo fileinfo;
        private ImportvalidationHelper mHelper;
        private string directory = string.Empty;
        /// <summary>
        /// Tag names searched for in the input; XmlReader.ReadToFollowing matches names exactly, so
        /// casing matters (ITV2USER is upper-case, userid lower-case).
        /// </summary>
        private const string personnelRoot = @"LanneDex.NextGen.Common.SecurityObjects.Personnel";
        private const string userRoot = @"ITV2USER";
        private const string useridRoot = @"ITV2USERID";
        private const string userid = @"userid";
        private const string panelaccountnumber = @"PANELACCOUNTNUMBER";
        private const string panelid = @"panelid";
        private const string systemcontact = @"SYSTEMCONTACT";
        private const string contactid = @"contactid";
        /// <summary>
        /// Written into a user's SCN entry when a contactid marks that position as enabled; it is
        /// also one of the two accepted spellings of an enabled value.
        /// </summary>
        private const string systemContactEnabled = @"Yes";

        /// <summary>
        /// Starts with its own helper; ImportHelper can replace it, and every later read and write
        /// goes through whatever object it holds then.
        /// </summary>
        public XmlValidation()
        {
            mHelper = new ImportvalidationHelper();
        }
        public ImportvalidationHelper ImportHelper
        {
            get { return mHelper; }
            set { mHelper = value; }
        }
        /// <summary>
        /// Resets the helper's column flags and user map so nothing carries over from an earlier
        /// run, then rejects an empty file name, an empty file and an empty type. After that it
        /// regenerates the schema and parses the file. Returns false only when the schema rewrite
        /// produced no lines, which is the case for an empty template. A missing input file makes
        /// FileInfo.Length throw FileNotFoundException straight from here, without the wrapping
        /// used later.
        /// </summary>
        public async Task<bool> Validate(IImportFile fileObject, CancellationToken token)
        {
            bool bResult = false;
            // getValidationHelper returns the same object as ImportHelper, so these resets act on
            // the helper that ReadXmlFile fills afterwards.
            getValidationHelper().IsPanelAccountNumberColumnExists = false;
            getValidationHelper().IsRegisterIDColumnExists = false;
            getValidationHelper().IsSystemContactColumnExists = false;
            getValidationHelper().Itv2UsersToBeCreatedForPanels.Clear();

            if (fileObject.FileName.Length == 0)
            {
                throw new Exception("Error in FileName \n Please view logs for more Information");
            }

            fileinfo = new FileInfo(fileObject.FileName);
            if (fileinfo.Length == 0)
            {
                throw new Exception("Error in FileInfo \n Please view logs for more Information");
            }

            directory = fileinfo.DirectoryName;
            if (fileObject.FileType.Length == 0)
            {
                throw new Exception("Error in FileType \n Please view logs for more Information");
            }

            if (updateUserSelectedFieldToXMLTemplate(directory, fileObject.FileName, fileObject.UserSelectedField, token))
            {
                bResult = await ReadXmlFile(directory, fileObject.FileName, fileObject.UserSelectedField, token);    
            }
            else
            {
                Trace.TraceInformation("File update for user selected field Failed");
                return false;
            }

            return bResult;
        }

        /// <summary>
        /// Copies the template schema line by line into PersonnelXMLExports.xsd beside it,
        /// replacing two placeholder lines with the user-selected field name. Example: with field
        /// EMPID, a line containing &lt;xs:element name="TEXT_FIELD" type="xs:string" /&gt; is
        /// written as &lt;xs:element name="EMPID" type="xs:string" /&gt;, and &lt;xs:element
        /// name="ITV2USERID"&gt; becomes &lt;xs:element name="EMPID"&gt;. A matched line is
        /// replaced whole, so its indentation is dropped. Returns true once the copy is written;
        /// I/O errors become ImportUserException and others a plain Exception.
        /// </summary>
        private bool updateUserSelectedFieldToXMLTemplate(string directory, string fileName, string userSelectedField, CancellationToken token)
        {
            try
            {
                // Template paths are resolved from the executing assembly's code base, converted
                // from a file URI to a local path, not from the import file's folder.
                string localPath = new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)).LocalPath;
                string XMLTemplateFile = localPath + @"\ImportTemplates\PersonnelXMLExportsTemplate.xsd";
                List<string> lines = new List<string>();
                //  xs:element name="TEXT_FIELD" type="xs:string" 
                string userSelectedFieldElement = @"<xs:element name=""TEXT_FIELD"" type=""xs:string"" />";
                string userSelectedFieldElementDone = string.Empty;
                userSelectedFieldElementDone = userSelectedFieldElement.Replace(@"TEXT_FIELD", userSelectedField);
                // xs:element name="ITV2USERID
                string useridUpdate = @"<xs:element name=""ITV2USERID"">";
                string useridupdatedone = string.Empty;
                useridupdatedone = useridUpdate.Replace(useridRoot, userSelectedField);

                using (var sr = new StreamReader(XMLTemplateFile))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Matching uses Contains, so a placeholder surrounded by whitespace is
                        // still found. Only the first branch that matches applies to a given line.
                        if (line.Contains(userSelectedFieldElement))
                        {
                            lines.Add(userSelectedFieldElementDone);
                        }
                        else if (line.Contains(useridUpdate))
                        {
                            lines.Add(useridupdatedone);
                        }
                        else
                        {
                            lines.Add(line);
                        }
                    }
                    Trace.TraceInformation("File Reading to update field is successful");

                    // An empty template leaves the list empty, skips the write and falls through
                    // to return false.
                    if (lines.Count > 0)
                    {
                        // CreateText overwrites any schema left from an earlier run, so each
                        // validation uses the current field name.
                        using (StreamWriter outputFile = File.CreateText(localPath + @"\ImportTemplates\PersonnelXMLExports.xsd"))
                        {
                            for (int i = 0; i < lines.Count; ++i)
                            {
                                outputFile.WriteLine(lines[i]);
                            }
                        }
                        Trace.TraceInformation("File Writing to update field is successful");
                        return (true);
                    }
                }
            }
            catch (IOException ex)
            {
                Trace.TraceInformation(ex.ToString());
                throw new ImportUserException("Error in XML validation \n");
            }
            catch (Exception ex)
            {
                Trace.TraceInformation(ex.ToString());
                throw new Exception("Error in XML validation \n");
            }
            return (false);
        }
        /// <summary>
        /// Reads the children of one PANELACCOUNTNUMBER or SYSTEMCONTACT element for a single user
        /// and updates that user's entry in userdetails. For panel account numbers, each non-blank
        /// panelid is appended to PAN with a matching "No" appended to SCN, keeping the two lists
        /// aligned by position. For system contact, the contactid at position i sets SCN[i] to
        /// "Yes" when its text contains "Yes" or "YES". Users not already in the dictionary are
        /// ignored, and any other tag name does nothing.
        /// </summary>
        public static void ReadUserInformation(XmlReader reader, Dictionary<string, Itv2UserListForImport> userdetails, string xmltag, string userid)
        {
            try
            {
                if (!reader.EOF)
                {
                    // On a fresh subtree reader the first ReadToFollowing lands on the subtree's
                    // root element itself. Its children are consumed by the inner loop, so the
                    // outer loop runs once per call.
                    while (reader.ReadToFollowing(xmltag))
                    {
                        switch (xmltag)
                        {
                            case panelaccountnumber:
                                // The first condition covers the reader already resting on the
                                // next panelid. ReadElementContentAsString leaves it there when
                                // siblings are adjacent with no whitespace between them, and
                                // searching again with ReadToFollowing would skip that sibling.
                                while ((reader.NodeType == XmlNodeType.Element && reader.Name.Equals(panelid)) || reader.ReadToFollowing(panelid))
                                {
                                    var value_PanelAccountNumber = reader.ReadElementContentAsString();
                                    if (!string.IsNullOrWhiteSpace(value_PanelAccountNumber))
                                    {
                                        if (userdetails.ContainsKey(userid))
                                        {
                                            userdetails[userid].PAN.Add(value_PanelAccountNumber);
                                            userdetails[userid].SCN.Add(@"No"); //  Default value it should be No  // Intially making system contact N meaning not enabled to all panels.
                                        }
                                    }
                                }
                                break;
                            case systemcontact:
                                // index advances for every contactid, blank or not, so it tracks
                                // the element's position in the document and addresses SCN by that
                                // position.
                                int index = 0;
                                while ((reader.NodeType == XmlNodeType.Element && reader.Name.Equals(contactid)) || reader.ReadToFollowing(contactid))
                                {
                                    var value_SystemContact = reader.ReadElementContentAsString();
                                    if (userdetails.ContainsKey(userid))
                                    {
                                        if (!string.IsNullOrWhiteSpace(value_SystemContact))
                                        {
                                            // Because of Contains, a longer value holding "Yes"
                                            // also counts as enabled, while lower-case "yes" does
                                            // not.
                                            if (value_SystemContact.Contains(systemContactEnabled) || value_SystemContact.Contains(@"YES"))
                                            {
                                                userdetails[userid].SCN[index] = (systemContactEnabled);
                                            }
                                        }
                                    }
                                    index++;
                                }
                                break;
                            default:

                                break;
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Gives ReadUserInformation a reader scoped to the current element, using that element's
        /// name as the tag to process. Closing the subtree reader leaves the outer reader on the
        /// element's end tag, so the caller's next search continues after it.
        /// </summary>
        private static void ReadXMLSubElements(XmlReader reader, Dictionary<string, Itv2UserListForImport> userdetails, string readerContentID)
        {
            XmlReader subTreeReader = reader.ReadSubtree();
            ReadUserInformation(subTreeReader, userdetails, reader.Name, readerContentID);
            subTreeReader.Close();
        }
        /// <summary>
        /// Loads the document once into an XDocument and gives each pass its own validating reader
        /// over it, so one pass's position never affects another. Because schema validation events
        /// go to an empty handler, schema mismatches never fail the file; only the explicit tag and
        /// count checks do. Returns true on success and also after cancellation. XML errors are
        /// thrown again as a generic XmlException, I/O errors as ImportUserException and anything
        /// else as Exception.
        /// </summary>
        private async Task<bool> ReadXmlFile(string directory, string fileName, string userselectedfield, CancellationToken token)
        {
            bool bResultStatus = true;
            try
            {
                if (ImportHelper != null)
                {
                    ImportHelper.Itv2UsersToBeCreatedForPanels.Clear();
                }
                string localPath = new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)).LocalPath;
                var schemaSet = new XmlSchemaSet();
                if (schemaSet != null)
                {
                    // An empty target namespace, so the schema applies to elements that have no
                    // namespace.
                    schemaSet.Add(@"", localPath + @"\ImportTemplates\PersonnelXMLExports.xsd");
                    // A malformed file throws XmlException here, which the catch below turns into
                    // the generic validation error.
                    var xDoc = XDocument.Load(XmlReader.Create(fileName));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.ValidationType = ValidationType.Schema;
                    settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                    settings.Schemas = schemaSet;
                    settings.ValidationEventHandler += (o, eve) => { }; // ignore validation events. 
                    if (bResultStatus)
                    {
                        Trace.TraceInformation("Start XML validation \n");
                        bool bUserSelectedFieldExists = false , bITv2UserExists = false, bPersonnelExists = false;
                        int userCount = 0, userselectedTagCount = 0, rootPersonnelCount = 0;
                        bool isNextTagExists = true;
                        //  Validate the XML Structure and Tag Names. 
                        ValidatePersonnelTag(xDoc, settings, ref bPersonnelExists, ref rootPersonnelCount, ref isNextTagExists, ref token);
                        // isNextTagExists is scratch state passed by reference to each pass and
                        // reset between them; each pass uses it only to drive its own loop.
                        isNextTagExists = false;
                        ValidateUserSelectedFieldTag(userselectedfield, xDoc, settings, ref bUserSelectedFieldExists, ref userselectedTagCount, ref isNextTagExists, ref token);
                        isNextTagExists = false;
                        ValidateITV2UserTag(xDoc, settings, ref bITv2UserExists, ref userCount, ref isNextTagExists, ref token);
                        // All three tag kinds must appear at least once; a file missing any of
                        // them fails before the counts are compared.
                        if (!(bPersonnelExists && bUserSelectedFieldExists && bITv2UserExists))
                        {
                            Trace.TraceInformation("User Select Field validation failed \n Please verify XML Template");
                            throw new XmlException("Error in XML validation : Invalid XML tags\n");
                        }
                        // Each user needs exactly one Personnel root and one user-selected-field
                        // tag. For example, 3 Personnel, 3 field and 3 ITV2USER tags pass, while
                        // 3, 2 and 3 throw.
                        if (userCount.Equals(userselectedTagCount) && userCount.Equals(rootPersonnelCount))
                        {
                            Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " {0} User XML Validation:  validation success - count of fields - Personnel tags = {1} - UserselectedFieldTags = {2}- ITv2 User tags= {3} \n ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), rootPersonnelCount, userselectedTagCount, userCount));
                        }
                        else
                        {
                            Trace.TraceInformation("Error in XML validation : Tag Counts do not match \n Please verify XML Template");
                            throw new XmlException("Error in XML validation\n");
                        }
                        if (!(bPersonnelExists && bUserSelectedFieldExists && bITv2UserExists))
                        {
                            Trace.TraceInformation("Error in XML validation : ITV2 user Tag doesnot match the template \n Please verify XML Template");
                            throw new XmlException("Error in XML validation : Template match failed\n");
                        }
                        //  Extraction  
                         int count = ExtractUserAndMaptoViewModel(xDoc, settings, token);
                        if (userCount.Equals(count))
                        {
                            Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " {0} User XML Validation:  Extraction of tags success - count of fields - Personnel tags = {1} - UserselectedFieldTags = {2}- ITv2 User tags= {3} \n ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), rootPersonnelCount, userselectedTagCount, userCount));
                        } 
                        else
                        {
                            Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " {0} User XML Validation:  Extraction of tags Failed  - count of fields - Personnel tags = {1} - UserselectedFieldTags = {2}- ITv2 User tags= {3} \n ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), rootPersonnelCount, userselectedTagCount, userCount));
                        }
                    }
                    else
                    {
                        Trace.TraceInformation("Reading Xmlstatus is False  \n");
                        throw new XmlException("Error in XML validation\n");
                    }
                }
                else
                {
                    Trace.TraceInformation("XML Schema is Invalid or Null \n");
                    throw new XmlException("Error in XML validation\n");
                }
            }
            catch (OperationCanceledException ex)
            {
                Trace.TraceInformation("User cancelled the Validation");
                Trace.TraceInformation(ex.ToString());
            }
            catch (XmlException ex)
            {
                // This also catches the XmlExceptions thrown above and replaces their specific
                // messages with a generic one; the detail survives only in the trace.
                Trace.TraceInformation(ex.ToString());
                throw new XmlException("Error in XML validation \n");
            }
            catch (IOException ex)
            {
                Trace.TraceInformation(ex.ToString());			
                throw new ImportUserException("Error in XML validation \n");
            }
            catch (Exception ex)
            {
                Trace.TraceInformation(ex.ToString());
                throw new Exception("Error in XML validation \n");
            }
            return await Task.FromResult(bResultStatus);
        }
        /// <summary>
        /// Walks every ITV2USER element and takes a register id from the first userid after the
        /// next ITV2USERID element. It creates an entry in the helper's user map the first time it
        /// sees that id, then fills the entry's PAN and SCN lists from the PANELACCOUNTNUMBER and
        /// SYSTEMCONTACT sections that follow. Users with a blank id are counted but not stored. A
        /// register id repeated across users reuses the first entry, so their panels pile up in one
        /// list. Throws if the document has no ITV2USER element.
        /// </summary>
        private int ExtractUserAndMaptoViewModel(XDocument xmldoc, XmlReaderSettings xmlreaderconfig, CancellationToken token)
        {
            int itv2usercount = 0;
            bool Nexttagexists = false;
            Trace.TraceInformation("User Select Field validation success ");
            using (XmlReader reader = XmlReader.Create(xmldoc.CreateReader(), xmlreaderconfig))
            {
                if (reader.ReadToFollowing(userRoot))
                {                    
                    Nexttagexists = true;
                    do
                    {
                        if (token.IsCancellationRequested)
                        {
                            Trace.TraceInformation("Cancel request from user to abort XML validation \n");
                            token.ThrowIfCancellationRequested();
                        }

                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            var register_id = string.Empty;

                            if (reader.Name.Equals(userRoot))
                            {
                                itv2usercount++;
                                // If no ITV2USERID follows, the reader ends at end of input;
                                // register_id then stays empty and the outer loop stops.
                                reader.ReadToFollowing(useridRoot); // check ID
                                if (reader.Name.Equals(useridRoot))
                                {
                                    reader.ReadToFollowing(userid);
                                    register_id = reader.ReadElementContentAsString();
                                    // The flag is set by the first id found and then stays true
                                    // for the rest of the run.
                                    if (ImportHelper != null && !ImportHelper.IsRegisterIDColumnExists)
                                    {
                                        ImportHelper.IsRegisterIDColumnExists = true;
                                    }
                                }

                                if (!string.IsNullOrWhiteSpace(register_id))
                                {
                                    if (ImportHelper != null && ImportHelper.IsRegisterIDColumnExists)
                                    {
                                        if (!ImportHelper.Itv2UsersToBeCreatedForPanels.ContainsKey(register_id))
                                        {
                                            ImportHelper.Itv2UsersToBeCreatedForPanels.Add(register_id,
                                                new Itv2UserListForImport { ID = register_id, PAN = new List<string>(),SCN =new List<string>() });
                                        }
                                        // Panel numbers must be read before system contacts,
                                        // because contact positions index into the SCN list that
                                        // PopulatePanelAccountNumber creates.
                                        PopulatePanelAccountNumber(reader, register_id);
                                        PopulateSystemContact(reader, register_id);
                                    }
                                }
                            }
                        }
                        // The search starts wherever the population steps left the reader, inside
                        // or after the current user, and finds the next user's opening tag.
                        Nexttagexists = reader.ReadToFollowing(userRoot);
                    } while (Nexttagexists == true);
                    Trace.TraceInformation("XML Tag validation Completed\n Please verify XML Template");
                    // Runs only when at least one ITV2USER was found, and replaces the helper's
                    // record total from the completed map.
                    SetPanelCountForUserFromImportingXMLFile();
                }
                else
                {
                    Trace.TraceInformation("Error in XML Tag validation : User Selected Field Does not exist in source file \n Please verify XML Template");
                    throw new XmlException("Error in XML validation : user selected field missing in the source\n");
                }
            }
            return itv2usercount;
        }
        /// <summary>
        /// Counts elements named personnelRoot and flags that at least one exists, returning both
        /// through ref parameters for ReadXmlFile to compare. The count adds to the value passed
        /// in, so callers must start it at zero.
        /// </summary>
        private static void ValidatePersonnelTag(XDocument xmldoc, XmlReaderSettings xmlreaderconfig,ref bool isPersonnelTagExists,
            ref int rootPersonnelTagCount, ref bool isNextTagExists, ref CancellationToken token)
        {
            using (XmlReader reader = XmlReader.Create(xmldoc.CreateReader(), xmlreaderconfig))
            {
                if (reader.ReadToFollowing(personnelRoot))
                {
                    isNextTagExists = true;
                    do
                    {
                        if (token.IsCancellationRequested)
                        {
                            Trace.TraceInformation("Cancel request from user to abort XML validation \n");
                            token.ThrowIfCancellationRequested();
                        }
                        if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals(personnelRoot))
                        {
                            if (!isPersonnelTagExists)
                            {
                                isPersonnelTagExists = true;
                            }
                            rootPersonnelTagCount = rootPersonnelTagCount + 1;
                        }
                        isNextTagExists = reader.ReadToFollowing(personnelRoot);
                    } while (isNextTagExists);
                }
            }
        }
        /// <summary>
        /// Works the same way as ValidatePersonnelTag, for elements named after the user-selected
        /// field. The name is compared exactly, so a field typed with different casing counts zero
        /// and fails the existence check in ReadXmlFile.
        /// </summary>
        private static void ValidateUserSelectedFieldTag(string userselectedfield, XDocument xmldoc, XmlReaderSettings xmlreaderconfig,
            ref bool isuserselectedFieldExists, ref int userselectedTagcount, ref bool isNextTagExists, ref CancellationToken token)
        {
            using (XmlReader reader = XmlReader.Create(xmldoc.CreateReader(), xmlreaderconfig))
            {
                if (reader.ReadToFollowing(userselectedfield))
                {
                    isNextTagExists = true;
                    do
                    {
                        if (token.IsCancellationRequested)
                        {
                            Trace.TraceInformation("Cancel request from user to abort XML validation \n");
                            token.ThrowIfCancellationRequested();
                        }
                        if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals(userselectedfield))
                        {
                            if (!isuserselectedFieldExists)
                            {
                                isuserselectedFieldExists = true;
                            }
                            userselectedTagcount = userselectedTagcount + 1;
                        }
                        isNextTagExists = reader.ReadToFollowing(userselectedfield);
                    } while (isNextTagExists);
                }
            }
        }

        /// <summary>
        /// Counts ITV2USER elements. For each one, it checks that userid, PANELACCOUNTNUMBER,
        /// panelid, SYSTEMCONTACT and contactid each occur, in that order, somewhere after it, and
        /// throws XmlException if any search fails. The searches are not bounded by the user's end
        /// tag and follow document order. The next user search then starts from wherever the
        /// contactid search stopped.
        /// </summary>
        private static void ValidateITV2UserTag(XDocument xmldoc, XmlReaderSettings xmlreaderconfig,
            ref bool isItV2UserTagExists, ref int userCount, ref bool isNextTagExists, ref CancellationToken token)
        {
            using (XmlReader reader = XmlReader.Create(xmldoc.CreateReader(), xmlreaderconfig))
            {
                if (reader.ReadToFollowing(userRoot))
                {
                    isNextTagExists = false;
                    do
                    {
                        if (token.IsCancellationRequested)
                        {
                            Trace.TraceInformation("Cancel request from user to abort XML validation \n");
                            token.ThrowIfCancellationRequested();
                        }
                        if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals(userRoot))
                        {
                            if (!isItV2UserTagExists)
                            {
                                isItV2UserTagExists = true;
                            }
                            userCount = userCount + 1;
                            //  Check the Name of the Tags 
                            bool bCheckUserid = false;
                            // A failed ReadToFollowing leaves the reader at end of input, so every
                            // later search for this user also fails and the check throws.
                            if (reader.ReadToFollowing(userid) && reader.Name.Equals(userid))
                            {
                                bCheckUserid = true;
                            }

                            bool bCheckPanelAccNumbr = false;
                            if (reader.ReadToFollowing(panelaccountnumber) && reader.Name.Equals(panelaccountnumber))
                            {
                                bCheckPanelAccNumbr = true;
                            }
                            bool bCheckPanelidtag = false;
                            if (reader.ReadToFollowing(panelid)&& reader.Name.Equals(panelid))
                            {
                                bCheckPanelidtag = true;
                            }

                            bool bCheckSystemContactTag = false;
                            if (reader.ReadToFollowing(systemcontact) && reader.Name.Equals(systemcontact))
                            {
                                bCheckSystemContactTag = true;
                            }

                            bool bCheckContactTag = false;
                            if (reader.ReadToFollowing(contactid) && reader.Name.Equals(contactid))
                            {
                                bCheckContactTag = true;
                            }

                            if (!(bCheckUserid && bCheckPanelAccNumbr && bCheckPanelidtag && bCheckSystemContactTag && bCheckContactTag))
                            {
                                throw new XmlException("Error in XML validation : Invalid xml tag\n");
                            }
                        }
                        isNextTagExists = reader.ReadToFollowing(userRoot);
                    } while (isNextTagExists);
                }
            }
        }
        /// <summary>
        /// Moves to the next PANELACCOUNTNUMBER after the user's id and marks that column as
        /// present. It then passes the element's subtree to ReadUserInformation to append panels
        /// for UserID. If none follows, the reader is left at end of input and the system-contact
        /// search after it finds nothing either.
        /// </summary>
        private void PopulatePanelAccountNumber(XmlReader reader,string UserID)
        {
            if (reader.ReadToFollowing(panelaccountnumber))
            {
                {
                    if (!ImportHelper.IsPanelAccountNumberColumnExists)
                    {
                        ImportHelper.IsPanelAccountNumberColumnExists = true;
                    }
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals(panelaccountnumber))
                    {
                        if (!string.IsNullOrWhiteSpace(UserID) && ImportHelper != null)
                        {
                            ReadXMLSubElements(reader, ImportHelper.Itv2UsersToBeCreatedForPanels, UserID);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Must run after PopulatePanelAccountNumber for the same user, because the SCN positions
        /// it updates are created there. It marks the column as present and passes the next
        /// SYSTEMCONTACT subtree to ReadUserInformation.
        /// </summary>
        private void PopulateSystemContact(XmlReader reader, string UserID)
        {
            if (reader.ReadToFollowing(systemcontact))
            {
                {
                    if (!ImportHelper.IsSystemContactColumnExists)
                    {
                        ImportHelper.IsSystemContactColumnExists = true;
                    }
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals(systemcontact))
                    {
                        if (!string.IsNullOrWhiteSpace(UserID) && ImportHelper != null)
                        {
                            ReadXMLSubElements(reader, ImportHelper.Itv2UsersToBeCreatedForPanels, UserID);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the same object as ImportHelper, typed as the base class, which Validate uses to
        /// reset flags before each run.
        /// </summary>
        public ImportvalidationBase getValidationHelper()
        {
            return ImportHelper;
        }
        /// <summary>
        /// True only when the latest extraction saw at least one user id and at least one
        /// PANELACCOUNTNUMBER section.
        /// </summary>
        public bool isUserImportXmlFileValid()
        {
            if (ImportHelper.IsRegisterIDColumnExists && ImportHelper.IsPanelAccountNumberColumnExists)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sums the PAN list lengths across all users into Itv2UsersRecords. For example, one user
        /// with panels A and B and another with C give 3; blank panelids were never added, so they
        /// do not count.
        /// </summary>
        private void SetPanelCountForUserFromImportingXMLFile()
        {
            // Reset before summing so repeated validations do not add onto an earlier total.
            ImportHelper.Itv2UsersRecords = 0;
            if (ImportHelper != null && ImportHelper.Itv2UsersToBeCreatedForPanels.Count > 0)
            {
                foreach (KeyValuePair<string, Itv2UserListForImport> kvp in ImportHelper.Itv2UsersToBeCreatedForPanels)
                {
                    ImportHelper.Itv2UsersRecords += ((List<string>)kvp.Value.PAN).Count();
                }
            }
        }
    }
}
