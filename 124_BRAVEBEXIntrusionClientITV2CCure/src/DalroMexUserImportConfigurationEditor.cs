/*
 * Hosts the editor for a user-import configuration object: the user picks a personnel field, an
 * XML or CSV source file, validates the file against panels loaded from the database, then imports
 * its users one by one while reporting progress. Validation and import run as async button
 * handlers. They share the current import file (created by the radio-button handlers), the panel
 * maps filled by PopulateValidPanelToUserLimitMapFromDB, the panel list loaded by
 * IsRenbelixPanelIsInValidState and one cancellation token source. Validate must succeed before
 * Import is enabled. Closing or saving the host form while work is running cancels the token and
 * unhooks the progress handlers. Several fields are static, so the running flag, counters and
 * panel maps are shared by every instance in the process.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using RadioButton = System.Windows.Forms.RadioButton;
using System.Xml;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;


namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// Acts as the component control the client framework hosts: it exposes the bound data object,
    /// form behavior and help or error providers, and receives the Saving, Saved and Canceled
    /// notifications.
    /// </summary>
    public class DalroMexUserImportConfigurationEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Display name last returned by the field selection dialog; it is handed back to the next
        /// dialog so the earlier choice can be shown.
        /// </summary>
        private string displaylableName = string.Empty;
        private readonly List<string> files = new List<string>();
        /// <summary>
        /// Database field name returned by the field selection dialog; it becomes the personnel
        /// field text and is persisted on save.
        /// </summary>
        private string persistFieldName = string.Empty;
        private ClientComponentFormBehavior behavior;
        /// <summary>
        /// Reader for the chosen source format, replaced whenever the XML or CSV radio button
        /// becomes checked; it stays null until a source type is chosen.
        /// </summary>
        private IImportFile mImportFile = null;
        /// <summary>
        /// Typed view of DataObject; null when the framework sets an object of another type.
        /// </summary>
        private Itv2CCureUserImportConfiguration mitv2UserImportObject;
        /// <summary>
        /// Format matching mImportFile; it picks the open-file filter and is passed to the reader
        /// as text before validation.
        /// </summary>
        private FileType selectedFiletype;
        /// <summary>
        /// Result of the last IsvalidTemplate run.
        /// </summary>
        private bool validateSuccess;
        /// <summary>
        /// A new source is created at the start of each validation and each import;
        /// ValidateImportStatus cancels the current one when the form closes or saves mid-run.
        /// </summary>
        private CancellationTokenSource sourceToken;
        /// <summary>
        /// Records whether the last started run was validation or import, so re-entry checks and
        /// abort messages can tell the two apart.
        /// </summary>
        private ImportStatus importStatus;
        /// <summary>
        /// Count returned by the reader after a successful validation; it is the progress bar
        /// maximum, the bound for progress events and the batch total sent to the server.
        /// </summary>
        private int totalImportingUser = 0;
        /// <summary>
        /// Accepted extensions, compared with exact case, so ".Csv" or ".Xml" is rejected.
        /// </summary>
        private static readonly string[] fileExtension = new string[] { ".XML", ".xml", ".CSV", ".csv" };
        /// <summary>
        /// Guards the counters and the status list updated in
        /// ImportUserDataAccessHelper_ProgressEvent.
        /// </summary>
        private static readonly object locks = new object();
        /// <summary>
        /// Guards _mimportedPaneltoUserList between the user-index event handler and the reseeding
        /// in IsRenbelixPanelIsInValidState.
        /// </summary>
        private static readonly object userIndexlocks = new object();
        /// <summary>
        /// Static copy of sourceToken.Token, reassigned each time a new source is created.
        /// </summary>
        private static CancellationToken Token;
        /// <summary>
        /// True while validation or import is running; checked after each await so a cancel through
        /// ValidateImportStatus stops the rest of a handler. Being static, it is shared by all
        /// editor instances.
        /// </summary>
        private static bool bIsBackgroundTaskActive = false;
        /// <summary>
        /// Created, rejected and updated tallies, counted by substring in the progress handler and
        /// reported in the completion and abort messages.
        /// </summary>
        private static int importSuccessStatusCount = 0;
        private static int importRejectedStatusCount = 0;
        private static int importUpdateStatusCount = 0;
        /// <summary>
        /// Panel account number to panel object ID (as a string), filled only for panels with a
        /// firmware version.
        /// </summary>
        private static Dictionary<string, string>   _mPaneltoObjectIDMapFromDB;
        /// <summary>
        /// Panel object ID to panel details such as access-code length and user limit; it has the
        /// same panels as the account-number map.
        /// </summary>
        private static Dictionary<int, IntrusionPanelDataModel> _mValidPaneltoObjectIDMapFromDB;
        /// <summary>
        /// Log lines shown by the View log button, of the form "count-message", e.g. "3-Success
        /// ...".
        /// </summary>
        private List<string> importstatusList = new List<string>();
        /// <summary>
        /// Panel names read from the import file by IsRenbelixPanelIsInValidState; later checks and
        /// the server notification walk this list.
        /// </summary>
        private static List<string> panelsfromsource;
        /// <summary>
        /// Every non-blank "panelId|userIndex" message received from the import helper, kept as raw
        /// text.
        /// </summary>
        private static List<string> _mImportedUsers = new List<string>();
        /// <summary>
        /// Batch sizes computed by getImportingUserBatchlist for the current import.
        /// </summary>
        private static List<int> _mImportedUsersblocks = new List<int>();
        /// <summary>
        /// Panel object ID to user indexes written to it during import; keys are seeded before
        /// import, and only seeded panels gain entries.
        /// </summary>
        private Dictionary<int, List<int>> _mimportedPaneltoUserList;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.Label filenamelabel;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox FileNameTextbox;
        private System.Windows.Forms.Button fileselectionbutton;
        private System.Windows.Forms.Label Sourcetypelabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button validatebutton;
        private System.Windows.Forms.Button Importbutton;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.GroupBox ImportConfigGroupBox;
        private System.Windows.Forms.Label HeadingLabel;
        private System.Windows.Forms.Label PersonnelFieldSelectionLabel;
        private System.Windows.Forms.Button SelectPersonnelFieldButton;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox fieldSelectionTextBox;
        private System.Windows.Forms.RadioButton csvradiobutton;
        private System.Windows.Forms.RadioButton xmlradiobutton;
        private System.Windows.Forms.Label Importprogresslabel;
        private System.Windows.Forms.Label ImportProgressstatuslabel;
        private System.Windows.Forms.GroupBox validategroupbox;
        private System.Windows.Forms.GroupBox fieldgroupbox;
        private System.Windows.Forms.Button importStatusbutton;
        private System.Windows.Forms.Label ImportedUserSyncProgress;

        /// <summary>
        /// Binding fieldSelectionTextBox to UserSelectedPersonnelField keeps the chosen field in
        /// step with the bound object. The static panel maps and panel list are replaced here, so
        /// building a new editor discards maps filled by another instance.
        /// </summary>
        public DalroMexUserImportConfigurationEditor()
        {
            InitializeComponent();
            fieldSelectionTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", bindingSource, "UserSelectedPersonnelField", true));
            totalImportingUser = 0;
            importstatusList.Clear();
            _mValidPaneltoObjectIDMapFromDB = new Dictionary <int, IntrusionPanelDataModel>();
            _mPaneltoObjectIDMapFromDB = new Dictionary<string, string>();
            panelsfromsource = new List<string >();
            _mimportedPaneltoUserList = new Dictionary<int, List<int>>();
        }

        //Define the help file name (with the extension) and the topic Id used in Help on this component view.
        public string HelpNameSpace { get { return "help\\ITV2.chm"; } }
        public string HelpKeyWord { get { return "Book Elements/User/User_Editor_DB.htm"; } }
        public ErrorProvider ComponentErrorProvider { get { return errorProvider; } }
        public HelpProvider ComponentHelpProvider { get { return helpProvider; } }
        public ToolTip ComponentToolTip { get { return toolTip; } }

        /// <summary>
        /// The getter returns the typed field, and the setter also makes the value the binding
        /// source for the controls.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return mitv2UserImportObject;
            }
            set
            {
                // The as-cast leaves the field null for other types, while the binding source
                // below still receives the value.
                mitv2UserImportObject = value as Itv2CCureUserImportConfiguration;
                bindingSource.DataSource = value;
            }
        }

        public BindingSource ComponentBindingSource
        {
            get
            {
                return bindingSource;
            }
        }

        /// <summary>
        /// A new behavior object is built on every read: toolbar shown, not resizable, partitions
        /// on, and Save-and-New, Create Copy and the Enabled checkbox off.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                behavior = new ClientComponentFormBehavior()
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = false
                };
                return behavior;
            }
        }

        /// <summary>
        /// Both setters cast to the concrete Dictionary type, so assigning any other IDictionary
        /// implementation throws InvalidCastException.
        /// </summary>
        public static IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB { get => _mValidPaneltoObjectIDMapFromDB; set => _mValidPaneltoObjectIDMapFromDB = (Dictionary<int, IntrusionPanelDataModel>)value; }
        public static IDictionary<string, string> PanelMapFromDB { get => _mPaneltoObjectIDMapFromDB; set => _mPaneltoObjectIDMapFromDB = (Dictionary<string, string>)value; }

        /// <summary>
        /// Fills both panel maps on a worker thread and returns true once at least one panel was
        /// added. It returns false without touching the maps unless both Personnel system variables
        /// are on. Every exception is caught and traced, so a cancel or a database error ends the
        /// task with the current status and never throws to the caller.
        /// </summary>
        private static async Task<bool> PopulateValidPanelToUserLimitMapFromDB(CancellationToken token)
        {
            return await Task.Run(() =>
            {
                bool status = false;
                try
                {
                    // Both settings must be true; if either is off, the maps keep their earlier
                    // contents and the result is false.
                    if (CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly"))
                    {
                        // The maps are rebuilt from scratch on each validation so panels removed
                        // from the database drop out.
                        PanelMapFromDB.Clear();
                        ValidPanelMapFromDB.Clear();
                        DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCurePanel), null, null) as DataServiceCollection;
                        if (collection != null)
                        {
                            foreach (Itv2CCurePanel panel in collection)
                            {
                                if (panel != null)
                                {
                                    // Panels without a firmware version are never added, so later
                                    // lookups treat them as unknown panels.
                                    if (String.IsNullOrWhiteSpace(panel.FirmwareVersion))
                                        continue;

                                    // The TaskCanceledException thrown here is caught by the
                                    // general handler below, which traces it and returns the
                                    // status so far.
                                    if (token.IsCancellationRequested)
                                    {
                                        Trace.TraceInformation("Task cancellatiion Requested from User Interface");
                                        throw new TaskCanceledException();
                                    }

                                    // Status flips to true only when a panel is actually added; a
                                    // collection with no usable panels gives false.
                                    if (!status)
                                    {
                                        status = true;
                                    }

                                    // A duplicate account number makes Add throw; the general
                                    // catch then returns true if earlier panels were added,
                                    // leaving the maps partly filled.
                                    PanelMapFromDB.Add(panel.PanelAccountNumber, panel.ObjectID.ToString());
                                    // AccessCodelength stores the length of the panel's access
                                    // code, which IsRenbelixPanelAccessCodesLengthValid compares
                                    // across panels.
                                    ValidPanelMapFromDB.Add(panel.ObjectID, new IntrusionPanelDataModel()
                                    { DeviceID = panel.ObjectID, AccessCode = panel.AccessCode, PanelAccountNumber = panel.PanelAccountNumber, PanelName = panel.Name, MaxUsers = panel.MaxUsers, AccessCodelength = panel.AccessCode.Length });
                                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Panel details for User Import: PanelID " + panel.ObjectID.ToString() + " - Panel Account Number " + panel.PanelAccountNumber + " - " +
                                        String.Format("Panel name {0} - Max Users for panel {1} - With access code length{2}", panel.Name, panel.MaxUsers.ToString(), panel.AccessCode.Length)));
                                }
                            }
                        }
                    }
                    else
                    {
                        return status;
                    }
                }
                catch (DataServiceException ex)
                {
                    Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "DataServiceException: DalroMexUserImportConfigurationEditor.populateValidPanelToUserLimitMapFromDB() Failed " +
                    " DB Exception Details: {0}", ex.Message));
                    return status;
                }
                catch (Exception ex)
                {                    
                    Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "Exception: DalroMexUserImportConfigurationEditor.populateValidPanelToUserLimitMapFromDB()." +
                    " Exception Details: {0}", ex.Message));
                    return status;
                }
                return status;
            }
            );
        }

        /// <summary>
        /// Cancels the save only if ValidateImportStatus returns false. Otherwise it copies a
        /// non-blank personnel field into the object and stamps the configuration time. Exceptions
        /// are only traced, so the save still goes ahead.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                Trace.TraceInformation("Saving");
                if(!ValidateImportStatus())
                {
                    args.CancelArgs.Cancel = true;
                    return;                   
                }
                // A blank field box leaves the object's existing field value in place.
                if (!String.IsNullOrWhiteSpace(fieldSelectionTextBox.Text))
                {
                    mitv2UserImportObject.UserSelectedPersonnelField = fieldSelectionTextBox.Text;
                }
                mitv2UserImportObject.ITv2ImportConfigurationTime = DateTime.Now;
            }
            catch (Exception)
            {
                Trace.TraceInformation("Save Failed");
            }
        }

        /// <summary>
        /// When a run is active and not yet cancelled, it cancels the token, shows the abort
        /// status, resets the counters and unhooks both helper events. It returns true on every
        /// path.
        /// </summary>
        private bool ValidateImportStatus()
        {            
            // The IsCancellationRequested test keeps a second call (save and then close) from
            // cancelling and reporting twice.
            if (bIsBackgroundTaskActive && sourceToken.IsCancellationRequested == false)
            {
                sourceToken.Cancel();
                string ImportingStatus = SetWorkflowAbortedStatusToProgressControl();
                _ = Resources.ImportUserErrorMessageHeader;
                DisplayErrorMessageToUser(ImportingStatus, true);
                resetCounters();
                // Removing a newly built delegate works because delegates compare equal by target
                // and method, so this unhooks the instance added in Importbutton_Click.
                ImportUserDataAccessHelper.ProgressEvent -= new EventHandler<string>(ImportUserDataAccessHelper_ProgressEvent);
                ImportUserDataAccessHelper.UserIndexEvent -= new EventHandler<string>(ImportUserDataAccessHelper_UserIndexEvent);
            }
            return true;
        }

        private void resetCounters()
        {
            importSuccessStatusCount = 0;
            importRejectedStatusCount = 0;
            importUpdateStatusCount = 0; 
        }

        /// <summary>
        /// Chooses the abort text for the current phase, shows it in yellow and returns it. For an
        /// aborted import it also appends a log line numbered one past the events already counted.
        /// </summary>
        private string SetWorkflowAbortedStatusToProgressControl()
        {
            string ImportingStatus = Resources.ITV2UserImportSourceFileImportAbort;
            if (importStatus == ImportStatus.Validation)
            {
                ImportingStatus = Resources.ITV2UserImportSourceFileValidationAbort;
            }
            else if (importStatus == ImportStatus.Import)
            {
                // Example: 3 created, 1 updated and 2 rejected give "User aborted Import: Created
                // = 3, Updated = 1, Rejected = 2".
                ImportingStatus = string.Format(CultureInfo.InvariantCulture, "User aborted Import: Created = {0}, Updated = {1}, Rejected = {2}" + "\nView Log for import status...", importSuccessStatusCount, importUpdateStatusCount, importRejectedStatusCount);
                // This local shadows the importStatus field within the block. With the counts
                // above, the entry starts "7---" because the two middle slots are empty.
                string importStatus = string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}-{3} ", importSuccessStatusCount + importUpdateStatusCount + importRejectedStatusCount + 1, string.Empty, string.Empty, ImportingStatus);
                importstatusList.Add(importStatus);
            }
            setProgressText(ImportingStatus, 1);
            return ImportingStatus;
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
            Trace.TraceInformation("Saved");
        }

        public void Canceled(object sender, EventArgs args)
        {
            Trace.TraceInformation("Canceled");
        }

        /// <summary>
        /// Returns the current field as a one-item list, or an empty list when the box is blank,
        /// for preselection in the dialog.
        /// </summary>
        private List<string> GetSelectedFields()
        {
            List<string> selectedField = new List<string>();
            if (!String.IsNullOrWhiteSpace(fieldSelectionTextBox.Text))
            {
                selectedField.Add(fieldSelectionTextBox.Text);
            }
            return selectedField;
        }

        /// <summary>
        /// Opens the field selection dialog preloaded with the current field. On OK it stores the
        /// chosen display and database names and writes the database name into the field box, which
        /// the binding carries to the object.
        /// </summary>
        private void SelectPersonnelFieldButton_Click(object sender, EventArgs e)
        {
            DalroMexPersonnelFieldSelectionForm dalroMexUserImportFieldSelection = new DalroMexPersonnelFieldSelectionForm(displaylableName);
            dalroMexUserImportFieldSelection.FillGrid(GetSelectedFields(), true);
            dalroMexUserImportFieldSelection.StartPosition = FormStartPosition.CenterParent;
            // Import is disabled before the dialog opens and stays disabled even if the dialog is
            // cancelled, so a changed field needs another validation.
            this.Importbutton.Enabled = false;
            if (dalroMexUserImportFieldSelection.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            displaylableName = dalroMexUserImportFieldSelection.displayName;
            persistFieldName = dalroMexUserImportFieldSelection.dbFieldName; 
            fieldSelectionTextBox.Text = persistFieldName;
        }

        /// <summary>
        /// Returns true only when the bound object has not yet been stored.
        /// </summary>
        private bool isNewImportConfiguration()
        {
            bool isNewImportConfig = false;
            if (mitv2UserImportObject.State == ObjectState.New)
            {
                isNewImportConfig = true;
            }
            return isNewImportConfig;
        }

        /// <summary>
        /// Clears the progress label, then shows a modal warning with the given caption.
        /// </summary>
        private void DisplayWarningMessageToUser(string Text, string Errormessage)
        {
            this.ImportProgressstatuslabel.Text = string.Empty;
            var message = Text;
            var caption = Errormessage;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Loads all label, button and tooltip texts from resources, replacing designer defaults. A
        /// failure is written to the event log and the remaining controls keep their designer text.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                HeadingLabel.Text = Resources.UserIDHeadingLabel;
                PersonnelFieldSelectionLabel.Text = Resources.UserIDLabel;
                SelectPersonnelFieldButton.Text = Resources.SelectField;
                Sourcetypelabel.Text = Resources.SourceType;
                csvradiobutton.Text = Resources.SourceCSV;
                xmlradiobutton.Text = Resources.SourceXML;
                filenamelabel.Text = Resources.SourceFileName;
                fileselectionbutton.Text = Resources.SourceSelectFile;
                validatebutton.Text = Resources.SourceValidate;
                Importbutton.Text = Resources.SourceImport;
                ImportProgressstatuslabel.Text = string.Empty;
                Importprogresslabel.Text = Resources.ImportProgressLabel;
                importStatusbutton.Text = Resources.ITv2UserImportLog;
                ImportedUserSyncProgress.Text = string.Empty;
                this.toolTip.SetToolTip(this.fieldSelectionTextBox, Resources.TooltipUserFieldSelectionText);
                this.toolTip.SetToolTip(this.xmlradiobutton, Resources.TooltipUserxmlselectionText);
                this.toolTip.SetToolTip(this.csvradiobutton, Resources.TooltipUsercsvselectionText);
                this.toolTip.SetToolTip(this.FileNameTextbox, Resources.TooltipUsercsvorxmlselectionText);
                this.toolTip.SetToolTip(this.validatebutton, Resources.TooltipUserselectdFileValidationText);
                this.toolTip.SetToolTip(this.Importbutton, Resources.TooltipUserselectdFileImportText);
                this.toolTip.SetToolTip(this.progressBar, Resources.TooltipUserImportProgressText);
                this.toolTip.SetToolTip(this.fileselectionbutton, Resources.TooltipUserImportFileSelectionButtonText);
                this.toolTip.SetToolTip(this.SelectPersonnelFieldButton, Resources.TooltipUserImportFieldButtonText);
                this.toolTip.SetToolTip(this.importStatusbutton, Resources.TooltipUserImportStatusLog);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("ITV2 Client: DalroMexUserImportConfigurationEditor.InitializeControls() ", ex.Message);
            }
        }

        /// <summary>
        /// Refuses to open a second new configuration when one already exists and refuses template
        /// objects, in each case warning, clearing the controls and closing the host form.
        /// Otherwise it prepares the controls and hooks the form's closing event.
        /// </summary>
        private void DalroMexUserImportConfigurationEditor_Load(object sender, EventArgs e)
        {
            // FindItv2Itv2UserImportConfiguration returns any existing stored configuration, so
            // only one configuration can be created.
            if (isNewImportConfiguration() && FindItv2Itv2UserImportConfiguration() != null)
            {
                string Text = Resources.ImportUserDuplicateConfiguration;
                string Errormessage = Resources.ImportUserErrorMessageHeader;
                DisplayWarningMessageToUser(Text, Errormessage);
                // Removing the child controls before closing keeps the user from working with the
                // editor while the form shuts down.
                Controls.Clear();
                Form form = (Form)this.TopLevelControl;
                if (form != null)
                {
                    form.Close();
                }
                return;
            }

            // Template objects are rejected here even when they are not new.
            if (mitv2UserImportObject.Template)
            {
                string Text = Resources.ImportUserDisallowedForTemplate;
                string Errormessage = Resources.ImportUserErrorMessageHeader;
                DisplayWarningMessageToUser(Text, Errormessage);
                Controls.Clear();
                Form form = (Form)this.TopLevelControl;
                if (form != null)
                {
                    form.Close();
                }
                return;
            }

            // Import and the log button start disabled; Import becomes available only after a
            // successful validation.
            InitializeControls();
            // Hooked here rather than in the constructor because ParentForm exists only once the
            // control is placed on a form.
            ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            Importbutton.Enabled = false;
            bIsBackgroundTaskActive = false;
            importStatusbutton.Enabled = false;
        }

        /// <summary>
        /// Returns the first stored import configuration, or null when there is none or the lookup
        /// returns no collection.
        /// </summary>
        private Itv2CCureUserImportConfiguration FindItv2Itv2UserImportConfiguration()
        {
            Itv2CCureUserImportConfiguration matchingItv2itv2UserImportConfigConfig = null;
            DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureUserImportConfiguration), null, null) as DataServiceCollection;
            if (collection != null && collection.Count > 0)
            {
                matchingItv2itv2UserImportConfigConfig = (Itv2CCureUserImportConfiguration)collection[0];
            }
            return matchingItv2itv2UserImportConfigConfig;
        }

        /// <summary>
        /// If another handler already cancelled the close, the controls are reset to the
        /// ready-to-validate state and nothing is cancelled. Otherwise any running validation or
        /// import is cancelled before the control is torn down.
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Trace.TraceInformation("ParentForm_FormClosing");
            if (e.Cancel)
            {
                Trace.TraceInformation("User Cancelled Closing the Dialog");
                fieldSelectionTextBox.Enabled = true;
                SelectPersonnelFieldButton.Enabled = true;
                validatebutton.Enabled = true;
                Importbutton.Enabled = false;
                return;
            }

            if(!ValidateImportStatus())
            {
                Trace.TraceInformation("ValidateImportStatus Called From  ParentForm_FormClosing");
                return;
            }
            // Calling OnHandleDestroyed and clearing the shared flag leave no instance marked as
            // running after the form closes.
            this.OnHandleDestroyed(new EventArgs());
            bIsBackgroundTaskActive = false;
        }

        /// <summary>
        /// A blank field keeps focus in the box by cancelling validation and shows the error icon.
        /// A non-blank value clears the error.
        /// </summary>
        private void fieldSelectionTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(fieldSelectionTextBox.Text))
            {
                e.Cancel = true;
                fieldSelectionTextBox.Focus();
                var complementMessage = string.Format(CultureInfo.InvariantCulture,
                    "{0}", "\n Personnel field mapping should not be left blank!\n");
                this.errorProvider.SetError(this.fieldSelectionTextBox, complementMessage);
                return;
            }

            e.Cancel = false;
            errorProvider.SetError(this.fieldSelectionTextBox, "");
        }

        /// <summary>
        /// A new dialog replaces the designer one each time. The XML filter is the default and CSV
        /// swaps it in. The chosen path goes into the file box, whose TextChanged handler then
        /// re-runs validateUserInput.
        /// </summary>
        private void SelectImportingFile()
        {
            this.openFileDialog = new OpenFileDialog();
            string csvFileExtensionname = Resources.ImportCSVFileExtension;
            this.openFileDialog.Filter = Resources.ImportXMLFileExtension;
            if (selectedFiletype == FileType.CSV)
            {
                openFileDialog.Filter = csvFileExtensionname;
            }

            openFileDialog.Multiselect = false;
            openFileDialog.Title = Resources.ImportFileSelectionHeader;
            // files holds only the last dialog result, and a cancelled dialog leaves it empty
            // without changing the file box.
            files.Clear();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in openFileDialog.FileNames)
                {
                    files.Add(file);
                }
                StringBuilder builder = new StringBuilder();
                // Several paths would be joined with a trailing separator, e.g. "a.xml;b.xml;". A
                // single path is written as is.
                if (files.Count > 0)
                {
                    if (files.Count > 1)
                    {
                        foreach (string file in files)
                        {
                            builder.Append(file);
                            builder.Append(";");
                        }
                    }
                    else
                    {
                        builder.Append(files[0]);
                    }
                    FileNameTextbox.Text = builder.ToString();
                }
            }
        }

        /// <summary>
        /// Returns the controls to the ready-to-validate state, with Import off, and marks no run
        /// active.
        /// </summary>
        private void updateButtonState()
        {
            fieldSelectionTextBox.Enabled = true;
            SelectPersonnelFieldButton.Enabled = true;
            validatebutton.Enabled = true;
            Importbutton.Enabled = false;
            bIsBackgroundTaskActive = false;
        }

        /// <summary>
        /// Requires a source type before opening the file dialog, because the type sets the filter
        /// and creates mImportFile. An I/O error is reported to the user in yellow, and any other
        /// error is only traced.
        /// </summary>
        private void fileselectionbutton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!xmlradiobutton.Checked && !csvradiobutton.Checked)
                {
                    xmlradiobutton.Focus();
                    errorProvider.SetError(this.xmlradiobutton, Resources.ImportUserErrorMessage);
                    return;
                }
                Importbutton.Enabled = false;
                SelectImportingFile(); 
            }
            catch (IOException ioEx)
            {
                WriteTraceToLogFile(ioEx, "Source File I/O Exception");
                DisplayErrorMessageToUser(Resources.ITV2UserImportSourceFileIOError, true);
                setProgressText(Resources.ITV2UserImportSourceFileIOError, 1);
            }
            catch (Exception ex)
            {
                WriteTraceToLogFile(ex, "General Exception");
            }
        }

        /// <summary>
        /// Checks in this order and stops at the first failure: personnel field, source type, file
        /// name, file existence, extension. Each failure focuses the control and sets its error
        /// text. On success it enables Validate and clears the file box error.
        /// </summary>
        private bool validateUserInput()
        {
            if (String.IsNullOrWhiteSpace(fieldSelectionTextBox.Text))
            {
                fieldSelectionTextBox.Focus();
                var complementMessage = string.Format(CultureInfo.InvariantCulture,
                    "{0}", "\n Personnel field mapping should not be left blank!\n");
                this.errorProvider.SetError(this.fieldSelectionTextBox, complementMessage);
                return false;
            }
            // Only this case also shows a message box, since the radio buttons carry no text entry
            // to focus.
            if (!xmlradiobutton.Checked && !csvradiobutton.Checked)
            {
                string Text = Resources.ImportUserErrorMessage;
                string Errormessage = Resources.ImportUserErrorMessageHeader;
                DisplayWarningMessageToUser(Text, Errormessage);
                var complementMessage = string.Format(CultureInfo.InvariantCulture,
                    "{0}", "Please select the File source type!\n");
                this.errorProvider.SetError(this.xmlradiobutton, complementMessage);
                return false;
            }
            if (String.IsNullOrWhiteSpace(FileNameTextbox.Text))
            {
                FileNameTextbox.Focus();
                var complementMessage = string.Format(CultureInfo.InvariantCulture,
                    "{0}", "File Name for importing should not be left blank!\n");
                this.errorProvider.SetError(this.FileNameTextbox, complementMessage);
                return false;
            }

            // This check touches the file system on each call, and the method runs on every
            // keystroke in the file box.
            if (!File.Exists(FileNameTextbox.Text))
            {
                FileNameTextbox.Focus();
                var complementMessage = string.Format(CultureInfo.InvariantCulture,
                    "{0}", "User selected File does not exist !\n");
                this.errorProvider.SetError(this.FileNameTextbox, complementMessage);
                return false;
            }
            if (xmlradiobutton.Checked || csvradiobutton.Checked)
            {
                FileInfo fileInfo = new FileInfo(FileNameTextbox.Text);
                // The extension must be one of the four listed spellings, whichever radio button
                // is checked, e.g. "users.csv" passes with XML selected.
                if (fileInfo != null && !fileExtension.Contains(fileInfo.Extension))
                {
                    FileNameTextbox.Focus();
                    var complementMessage = string.Format(CultureInfo.InvariantCulture,
                        "{0}", "Please view log for more information\n");
                    this.errorProvider.SetError(this.FileNameTextbox, complementMessage);
                    return false;
                }
            }
            validatebutton.Enabled = true;
            errorProvider.SetError(this.FileNameTextbox, "");
            return true;
        }

        /// <summary>
        /// Pushes file name, field and format into the reader, awaits its validation and, on
        /// success, stores the reader's count as the import total. It relies on mImportFile being
        /// non-null, which validateUserInput guarantees by requiring a checked source type.
        /// </summary>
        private async Task<bool> IsvalidTemplate(CancellationToken token)
        {
            totalImportingUser = 0;
            validateSuccess = false;
            mImportFile.FileName = FileNameTextbox.Text;
            mImportFile.UserSelectedField = fieldSelectionTextBox.Text;
            mImportFile.FileType = selectedFiletype.ToString();
            validateSuccess = await mImportFile.Validate(token);
            if (validateSuccess)
            {
                // This count becomes the progress maximum in setUsersProgressMap and the total in
                // NotifyUserImportToServer.
                totalImportingUser = mImportFile.GetPanelCountForUserFromImportingFile();
            }
            return validateSuccess;
        }

        /// <summary>
        /// Writes the message to the trace with a local timestamp in front.
        /// </summary>
        private static void WriteTraceToLog(string message)
        {
            Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "{0} - {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), message));
        }

        /// <summary>
        /// Shows a modal error with the view-log hint appended, and clears the shared running flag
        /// only when asked to.
        /// </summary>
        private void DisplayErrorMessageToUser(string message, bool cancelBackgroundTask)
        {
            MessageBox.Show(string.Format(CultureInfo.InvariantCulture, "{0}\n{1}", message, Resources.ITV2ViewLogMessage), Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (cancelBackgroundTask)
            {
                bIsBackgroundTaskActive = false;
            }
        }

        /// <summary>
        /// Writes three trace entries: the timestamp alone, the timestamp with the custom text and
        /// exception message, then the full exception.
        /// </summary>
        private static void WriteTraceToLogFile(Exception exception, string customMessage)
        {
            string timeStamp = String.Format(CultureInfo.InvariantCulture, "{0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Trace.TraceInformation(timeStamp);
            Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", timeStamp, customMessage, exception.Message));
            Trace.TraceInformation(exception.ToString());
        }

        /// <summary>
        /// Both Personnel system variables must be on for validation or import to proceed;
        /// otherwise the user is shown an error and false is returned.
        /// </summary>
        private static bool isCCureMasterAndPINFeatureEnabled()
        {
            if (!CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") || !CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly"))
            {
                Trace.TraceInformation("UseCCureAsMasterUser and UseGeneralPINForPINOnly are Disabled ");
                MessageBox.Show(Resources.CCureAsMasterDisableUserMessage, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs validation: settings check, re-entry guard, input check, panel map load, file
        /// validation, then panel state and access-code checks. It enables Import only when the
        /// file yields at least one user. Each await is followed by a check of the shared flag so
        /// an abort from closing or saving stops the remaining steps.
        /// </summary>
        private async void validatebutton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isCCureMasterAndPINFeatureEnabled())
                {
                    return;
                }
                // A second click while a run is active only reports the run in progress and
                // enables the log button.
                if (importStatus == ImportStatus.Validation && bIsBackgroundTaskActive == true)
                {
                    //validation in progress
                    DisplayErrorMessageToUser(Resources.ITV2UserImportSourceFileValidationProgress, false);
                    importStatusbutton.Enabled = true;
                    return;
                }
                else if (importStatus == ImportStatus.Import && bIsBackgroundTaskActive == true)
                {
                    DisplayErrorMessageToUser(Resources.ITV2UserImportSourceFileImportProgress, false);
                    importStatusbutton.Enabled = true;
                    return;
                }

                // The new token is created before input is checked, so even a failed check
                // replaces the previous source.
                sourceToken = new CancellationTokenSource();
                Token = sourceToken.Token;

                if (!validateUserInput())
                {
                    return;
                }
                // Validate, Import and the log button are disabled for the duration; every later
                // failure path re-enables them through updateButtonState.
                importStatusbutton.Enabled = false;
                validatebutton.Enabled = false;
                Importbutton.Enabled = false;
                importStatus = ImportStatus.Validation;
                bIsBackgroundTaskActive = true;
                setProgressText(Resources.ITV2UserImportSourceFileValidationProgress, 1);
                // The panel maps must be filled before file validation, because the reader later
                // receives them in ImportAsync and the panel checks below look panels up in them.
                bool status = await Task.Run(async () => await PopulateValidPanelToUserLimitMapFromDB(Token));
                // False here means ValidateImportStatus cancelled the run while the maps were
                // loading, and it has already shown the abort message.
                if (!bIsBackgroundTaskActive)
                {
                    return;
                }
                // A failed panel load is only shown in yellow; validation of the file still
                // continues.
                if (!status)
                {
                    setProgressText(Resources.ITV2UserImportSourceFilePanelValidationFailed, 1);
                }
                bool result = await Task.Run(async () => await IsvalidTemplate(Token));

                if (!bIsBackgroundTaskActive)
                {
                    return;
                }

                // A file that fails validation leaves Import disabled and re-enables Validate.
                if (!result)
                {
                    setProgressText(Resources.ITV2UserImportSourceFileValidationFailed, 1);
                    updateButtonState();
                    return;
                }
                if (!IsPanelsFromSourecEmpty() && mImportFile != null && mImportFile.GetPanelNamesForUserFromImportingFile().Count > 0)
                {
                    updateButtonState();
                    return;                   
                }
                // This call also loads the file's panel names and seeds the user-index map that
                // the access-code check and the import rely on.
                if (!IsRenbelixPanelIsInValidState())
                {
                    MessageBox.Show(Resources.Itv2PanelSynchronizationInProgressError, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    setProgressText(Resources.ITV2UserImportSourceFileValidationFailed, 1);
                    updateButtonState();
                    return;
                }
                if (!IsRenbelixPanelAccessCodesLengthValid())
                {
                    MessageBox.Show(Resources.Itv2PanelAccessCodeLengthError, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    setProgressText(Resources.ITV2UserImportSourceFileValidationFailed, 1);
                    updateButtonState();
                    return;
                }
                // Only a file with at least one user enables Import; the green status and the
                // cleared progress bar and log prepare for the import.
                if (mImportFile.GetUsersCountFromImportingFile() > 0)
                {
                    Importbutton.Enabled = true;
                    setProgressText(Resources.ITV2UserImportSourceFileValidationSuccess, 2);
                    this.progressBar.Value = 0;
                    importstatusList.Clear();
                }
                else
                {
                    WriteTraceToLog("User Import is not possible : invalid source File\n");
                    // Colour code 3 shows the failure in grey rather than yellow.
                    HandleException("User Import is not possible, User selected file is invalid", "User import is not possible : invalid Source File ", 3);
                }
                // Run again to refresh the error icons and re-enable Validate after the run.
                validateUserInput();
                bIsBackgroundTaskActive = false;
            }
            catch (OperationCanceledException ocEx)
            {
                // A cancel is only traced here, since ValidateImportStatus has already reported
                // the abort and cleared the running flag.
                WriteTraceToLogFile(ocEx, "User cancelled the validation workflow");
            }
            catch (XmlException xmlEx)
            {
                WriteTraceToLogFile(xmlEx, "XmlException");
                HandleException("Error in source XML", Resources.ITV2SourceValidationFailed, 1);
            }
            catch (ImportUserException importEx)
            {
                WriteTraceToLogFile(importEx, "ImportUserException");
                HandleException("Error in user import", Resources.ITV2SourceValidationFailed, 1);
            }
            catch (Exception ex)
            {
                WriteTraceToLogFile(ex, "General Exception");
                HandleException("Error in validation", Resources.ITV2SourceValidationFailed, 1);
            }
        }

        /// <summary>
        /// Returns true when the reader exists and lists at least one panel name, and false
        /// otherwise.
        /// </summary>
        private bool IsPanelsFromSourecEmpty()
        {
            bool status = false;

            if (mImportFile!= null && mImportFile.GetPanelNamesForUserFromImportingFile().Count > 0)
            {
                status = true;
            }
            return status;
        }

        /// <summary>
        /// The first panel from the file that is present in both database maps fixes the reference
        /// length. Any later matched panel with a different access-code length fails the check, so
        /// lengths 4, 4, 6 fail. Panels unknown to the database are skipped, and an empty panel
        /// list passes. Relies on panelsfromsource having been filled by
        /// IsRenbelixPanelIsInValidState.
        /// </summary>
        private bool IsRenbelixPanelAccessCodesLengthValid()
        {
            int panelAccessCodeLength = 0;
            foreach (string panelFromSource in panelsfromsource)
            {
                string panelIdfromDB = string.Empty;
                if (PanelMapFromDB.TryGetValue(panelFromSource, out panelIdfromDB) == true)
                {
                    // Panel IDs are kept as strings in the account-number map, so they are parsed
                    // back to int to index the detail map.
                    int panelIdvalue = System.Convert.ToInt32(panelIdfromDB);
                    IntrusionPanelDataModel isPanelValid;
                    if (panelIdvalue > 0 && ValidPanelMapFromDB.TryGetValue(panelIdvalue, out isPanelValid) == true)
                    {                        
                        if (panelAccessCodeLength == 0)
                        {
                            panelAccessCodeLength = isPanelValid.AccessCodelength;
                        }

                        if (panelAccessCodeLength != isPanelValid.AccessCodelength)
                        {
                            return false;
                        }

                        Trace.TraceInformation(panelAccessCodeLength.ToString());
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shows the message with the log hint, writes the progress text in the given colour and
        /// resets the buttons, ending any run.
        /// </summary>
        private void HandleException(string message, string progressBarstatusmessage, int colorcode)
        {
            DisplayErrorMessageToUser(message, true);
            setProgressText(progressBarstatusmessage, colorcode);
            updateButtonState();
        }

        /// <summary>
        /// Runs the import after re-checking panel state and access-code lengths, since those were
        /// also checked at validation. It hooks the helper's progress and user-index events, then
        /// awaits ImportAsync. A cancel and an ArgumentNullException are only traced, while other
        /// exceptions are reported and reset the buttons.
        /// </summary>
        private async void Importbutton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isCCureMasterAndPINFeatureEnabled())
                {
                    return;
                }
                if (!IsRenbelixPanelIsInValidState())
                {
                    MessageBox.Show(Resources.Itv2PanelSynchronizationInProgressError, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    setProgressText(Resources.ITV2SourceImportFailed, 1);
                    updateButtonState();
                    return;
                }
                if (!IsRenbelixPanelAccessCodesLengthValid())
                {
                    MessageBox.Show(Resources.Itv2PanelAccessCodeLengthError, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    setProgressText(Resources.ITV2SourceImportFailed, 1);
                    updateButtonState();
                    return;
                }
                // The running flag is set before the reader null check, so a null reader leaves
                // the run marked active.
                importStatus = ImportStatus.Import;
                sourceToken = new CancellationTokenSource();
                Token = sourceToken.Token;
                bIsBackgroundTaskActive = true;
                if (mImportFile != null)
                {
                    importstatusList.Clear();
                    // Removing before adding keeps exactly one subscription per handler however
                    // many times Import is clicked.
                    ImportUserDataAccessHelper.ProgressEvent -= new EventHandler<string>(ImportUserDataAccessHelper_ProgressEvent);
                    ImportUserDataAccessHelper.ProgressEvent += new EventHandler<string>(ImportUserDataAccessHelper_ProgressEvent);
                    ImportUserDataAccessHelper.UserIndexEvent -= new EventHandler<string>(ImportUserDataAccessHelper_UserIndexEvent);
                    ImportUserDataAccessHelper.UserIndexEvent += new EventHandler<string>(ImportUserDataAccessHelper_UserIndexEvent);
                    setProgressText(Resources.ITV2UserImportSourceFileImportInitialized, 3);
                    resetCounters();
                    // The log button is on during import so progress entries can be viewed while
                    // users are processed.
                    importStatusbutton.Enabled = true;
                    fieldSelectionTextBox.Enabled = false;
                    SelectPersonnelFieldButton.Enabled = false;
                    Importprogresslabel.Focus();
                    await ImportAsync(Token);
                }
            }
            catch (OperationCanceledException ocEx)
            {
                WriteTraceToLogFile(ocEx, "User cancelled the import workflow");
            }
            catch (ArgumentNullException nulEx)
            {
                Trace.TraceInformation(nulEx.ToString());
            }
            catch (ImportUserException importEx)
            {
                WriteTraceToLogFile(importEx, "ImportUserException");
                HandleException("Error in user import", Resources.ITV2SourceImportFailed, 1);
            }
            catch (Exception ex)
            {
                WriteTraceToLogFile(ex, "General Exception");
                HandleException("Error in user import", Resources.ITV2SourceImportFailed, 1);
            }
        }

        /// <summary>
        /// Handles "panelId|userIndex" messages; "12|5" records user index 5 under panel 12. An
        /// index is recorded only for a panel already seeded as a key by
        /// IsRenbelixPanelIsInValidState, and a repeated index for the same panel is kept once. The
        /// raw message is appended to _mImportedUsers every time.
        /// </summary>
        private void ImportUserDataAccessHelper_UserIndexEvent(object sender, string args)
        {
            if (args == null)
            {
                return;
            }
            // Shares userIndexlocks with IsRenbelixPanelIsInValidState, which clears and reseeds
            // the panel map. Every return after this point has to release the lock first.
            Monitor.Enter(userIndexlocks);
            if (string.IsNullOrWhiteSpace(args))
            {
                Monitor.Exit(userIndexlocks);
                return;
            }
            string[] userInfoBlock = args.Split('|');
            if (userInfoBlock.Length > 0 && userInfoBlock.Length <= 2)
            {              
                int panelId = System.Convert.ToInt32(userInfoBlock[0]);
                int userIndexValue = System.Convert.ToInt32(userInfoBlock[1]);
                if (_mimportedPaneltoUserList.ContainsKey(panelId))
                {
                   if (_mimportedPaneltoUserList[panelId].Contains(userIndexValue) == false)
                    {
                        _mimportedPaneltoUserList[panelId].Add(userIndexValue);
                    }                    
                }
                _mImportedUsers.Add(args);
            }
            else
            {
                Trace.TraceInformation("ImportUserDataAccessHelper_UserIndexEvent Panel to user index not added");
            }
            Monitor.Exit(userIndexlocks);
        }

        //Validation done based on control text
        private void FileNameTextbox_TextChanged(object sender, EventArgs e)
        {
            validateUserInput();
        }

        //Validation done based on control text
        private void validateFieldSelectionTextbox()
        {
            // Same blank check as the Validating handler but without cancelling, so typing does
            // not lock focus.
            if (String.IsNullOrWhiteSpace(fieldSelectionTextBox.Text))
            {
                fieldSelectionTextBox.Focus();
                errorProvider.SetError(this.fieldSelectionTextBox, "Personnel field mapping should not be left blank!");
                return;
            }

            errorProvider.SetError(this.fieldSelectionTextBox, "");
        }

        //Validation done based on control text
        private void fieldSelectionTextBox_TextChanged(object sender, EventArgs e)
        {
            validateFieldSelectionTextbox();
        }

        /// <summary>
        /// Uses the total found at validation as the bar maximum, so each progress event moves the
        /// bar by one user.
        /// </summary>
        private void setUsersProgressMap()
        {
            progressBar.Maximum = totalImportingUser;
            Trace.TraceInformation(totalImportingUser.ToString());
        }

        /// <summary>
        /// Splits the total into batches whose size grows with the total. Up to 10 users gives one
        /// batch of the total. Up to 100, 1000, 5000 and 10000 use batches of 10, 50, 100 and 200,
        /// and above that 500. Example: 1234 gives twelve batches of 100 and one of 34, and 7 gives
        /// [7].
        /// </summary>
        private static List<int> getImportingUserBatchlist(int totalImportingUser)
        {
            List<int> usersBatch = new List<int>();
            int totalUserCount = totalImportingUser;
            int mod = 0;
            // This default stays when the total is zero or negative, so 0 returns [10].
            usersBatch.Add(10);
            if (totalUserCount > 0)
            {
                if (totalImportingUser <= 10)
                {
                    usersBatch.Clear();
                    usersBatch.Add(totalImportingUser);
                    return usersBatch;
                }
                if (totalImportingUser <= 100)
                {
                    mod = 10;
                }
                else if (totalImportingUser <= 1000)
                {
                    mod = 50;
                }
                else if (totalImportingUser <= 5000)
                {
                    mod = 100;
                }
                else if (totalImportingUser <= 10000)
                {
                    mod = 200;
                }
                else if (totalImportingUser > 10000)
                {
                    mod = 500;
                }
                // Quotient and remainder are narrowed to ushort before use; e.g. 250 with size 50
                // gives 5 full batches and remainder 0.
                ushort partialCount = (ushort)(totalUserCount / mod);
                ushort remainingNum = (ushort)(totalUserCount % mod);
                IEnumerable<int> list = Enumerable.Repeat(mod, partialCount);
                // A remainder adds one shorter final batch, so 120 with size 50 gives [50, 50,
                // 20].
                if (remainingNum != 0)
                {
                    list = list.Concat(new int[] { remainingNum });
                }
                if (list != null)
                {
                    usersBatch.Clear();
                    usersBatch = list.ToList();
                }
            }
            return usersBatch;
        }

        /// <summary>
        /// Tells the server an import is starting (true) or has ended (false). It gathers the
        /// distinct database IDs of the file's panels, copies the panel-to-user map and runs an
        /// ImportUserNotification when there are panels and users. Exceptions are only traced.
        /// </summary>
        private void NotifyUserImportToServer(bool status)
        {
            try
            {
                // An offline panel shows an error only at start; the notification is still sent in
                // either case.
                if (isUserImportingPanelsOnline() == false)
                {
                    if (status == true)
                    {
                        MessageBox.Show(Resources.MessagePanelNotOnlineVZ, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }                                       
                 }                
                if (mitv2UserImportObject != null)
                {
                    // Panels in the file that are missing from the database map are skipped, and
                    // repeated names mapping to one ID are listed once.
                    List<int> panelIdList = new List<int>();
                    foreach (string panelFromSource in panelsfromsource)
                    {
                        string panelIdfromDB = string.Empty;
                        if (PanelMapFromDB.TryGetValue(panelFromSource, out panelIdfromDB) == true && panelIdList.Contains(System.Convert.ToInt32(panelIdfromDB)) == false)
                        {
                            panelIdList.Add(System.Convert.ToInt32(panelIdfromDB));
                        }
                    }
                    if (panelIdList.Count > 0)
                    {
                        Trace.TraceInformation("ImportUserNotification start" );
                        // Only the dictionary is copied; each per-panel list is the same List
                        // instance the user-index handler keeps adding to.
                        Dictionary<int, List<int>> copyMap = new Dictionary<int, List<int>>();
                        foreach (var item in this._mimportedPaneltoUserList) 
                        {
                            copyMap.Add(item.Key, item.Value);
                        }
                        if (status == true)
                        {
                            _mImportedUsersblocks.Clear();
                        }
                        if (totalImportingUser > 0)
                        {
                            List<int> completedUsers = new List<int>();
                            // The batch list is stored on the editor, while the notification
                            // receives the total and an empty completed list.
                            _mImportedUsersblocks = getImportingUserBatchlist(totalImportingUser);
                            ImportUserNotification importUserNotification = new ImportUserNotification(mitv2UserImportObject, mitv2UserImportObject.ObjectID, copyMap, status, panelIdList, totalImportingUser, completedUsers);
                            importUserNotification.execute();                           
                        }
                        Trace.TraceInformation("ImportUserNotification End");
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceInformation("Exception during NotifyUserImportToServer");
                Trace.TraceInformation(ex.Message);
            }
        }

        /// <summary>
        /// Handles one per-user status from the import helper. While the bar is below the total it
        /// advances by one, counts the message as success, rejected or updated by substring, logs
        /// it and shows "n user / total users". With a total of 0 every event is counted as
        /// rejected and logged with a 0 prefix.
        /// </summary>
        private void ImportUserDataAccessHelper_ProgressEvent(object sender, string statusMessage)
        {
            // Events past the total neither move the bar nor change the counters, which keeps
            // Value within Maximum.
            if (this.progressBar.Value < totalImportingUser)
            {
                Monitor.Enter(locks);
                this.progressBar.Value += 1;
                string importStatus = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", this.progressBar.Value.ToString(), statusMessage);
                // The three checks are independent, so a message containing both "Success" and
                // "Update" increments both counters.
                if (statusMessage.Contains("Success"))
                {
                    importSuccessStatusCount++;
                }
                if (statusMessage.Contains("Reject"))
                {
                    importRejectedStatusCount++;
                }
                if (statusMessage.Contains("Update"))
                {
                    importUpdateStatusCount++;
                }
                // Example: the third event "Success: user 42" is stored as "3-Success: user 42".
                this.importstatusList.Add(importStatus);
                Trace.TraceInformation("Status Messaage add start");
                Trace.TraceInformation(importStatus);
                Trace.TraceInformation("Status Messaage add End");
                Monitor.Exit(locks);
                string importingUserStatusText = String.Format(CultureInfo.InvariantCulture, "{0} user / {1} users import in progress..." + "\nPlease View Log for more information", this.progressBar.Value, totalImportingUser);
                setProgressText(importingUserStatusText, 1);
            }
            if (totalImportingUser == 0)
            {
                importRejectedStatusCount++;
                string importStatus = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", totalImportingUser, statusMessage);
                this.importstatusList.Add(importStatus);
                string importingUserStatusText = String.Format(CultureInfo.InvariantCulture, "User import in progress...." + "\nPlease View Log for more information");
                setProgressText(importingUserStatusText, 1);
            }
        }

        /// <summary>
        /// Reloads the file's panel names, reseeds the user-index map with an empty list per known
        /// panel, and then checks each known panel's current server state. It returns false on the
        /// first panel that is busy, and true otherwise, including when the file has no panels.
        /// </summary>
        private bool IsRenbelixPanelIsInValidState()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // Cleared first, so a reader that lists no panels leaves the list empty and the method
            // returns true.
            panelsfromsource.Clear();
            if (mImportFile != null && mImportFile.GetPanelNamesForUserFromImportingFile().Count > 0)
            {
                // The lock keeps the user-index handler from adding to the map while it is cleared
                // and reseeded.
                Monitor.Enter(userIndexlocks);
                panelsfromsource = mImportFile.GetPanelNamesForUserFromImportingFile();
                foreach (string panelFromSource in panelsfromsource)
                {
                    System.Diagnostics.Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " Panel Id Exists: Panel - {0} ", panelFromSource));
                }
                // Reseeding gives each import run empty per-panel lists; indexes for panels not
                // seeded here are dropped by the handler.
                _mimportedPaneltoUserList.Clear();
                foreach (string panelFromSource in panelsfromsource)
                {
                    string panelIdfromDB = string.Empty;
                    if (PanelMapFromDB.TryGetValue(panelFromSource, out panelIdfromDB))
                    {
                        int panelIdvalue = System.Convert.ToInt32(panelIdfromDB);
                        List<int> userslist = new List<int>();
                        _mimportedPaneltoUserList.Add(panelIdvalue, userslist);
                    }
                }
                Monitor.Exit(userIndexlocks);
            }           
            // Each panel is fetched fresh from the server, so the state checked is the current one
            // and not the one cached at map load.
            foreach (string panelFromSource in panelsfromsource)
            {
                string panelIdfromDB = string.Empty;
                if (PanelMapFromDB.TryGetValue(panelFromSource, out panelIdfromDB))
                {
                    int panelIdvalue = System.Convert.ToInt32(panelIdfromDB);
                    Itv2CCurePanel itv2CCurePanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), panelIdvalue)) as Itv2CCurePanel;
                    System.Diagnostics.Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " Panel Id Exists: Panel - {0} - Device Id {1}", panelFromSource, panelIdfromDB));
                    // By operator precedence a panel blocks if it has a firmware version and is
                    // synchronizing, starting synchronization or downloading firmware, or if its
                    // import is in progress or pending, or a firmware download has been initiated.
                    if (itv2CCurePanel != null && !String.IsNullOrWhiteSpace(itv2CCurePanel.FirmwareVersion) &&
                        (itv2CCurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||                                                       
                         itv2CCurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ||
                         itv2CCurePanel.FirmwareDownloadStatus== PanelFirmwareDownloadStatus.Download) ||
                        (itv2CCurePanel.ImportStatus == ImportStatusEnum.ImportInProgress ||
                         itv2CCurePanel.ImportStatus == ImportStatusEnum.Pending ||
                         itv2CCurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                        )
                    {
                        System.Diagnostics.Trace.TraceInformation(Resources.Itv2PanelSynchronizationInProgressError);
                        return false;
                    }
                }
                else
                {
                    // indicates that the panel is not exists
                    System.Diagnostics.Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " Panel Id Not Exists: Panel - {0} ", panelFromSource));
                }
            }
            stopwatch.Stop();
            System.Diagnostics.Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, string.Format("Processing of IsRenbelixPanelValid end {0} miliSeconds", stopwatch.ElapsedMilliseconds)));
            return true;
        }

        /// <summary>
        /// Prepares the reader, announces the start to the server, then processes users by index
        /// from 0 to count minus 1 with a 200 ms pause between them. It announces the end unless
        /// cancelled, and shows the final tallies in green. Cancellation is checked after each
        /// user, so the user in progress always finishes first.
        /// </summary>
        private async Task ImportAsync(CancellationToken token)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            string statusMessage = string.Empty;
            statusMessage = string.Format(CultureInfo.InvariantCulture, " User Import:ImportAsync: Started at  {0} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Trace.TraceInformation(statusMessage);            
            // When the reader's Import returns false, nothing below runs and no completion status
            // is shown.
            if (mImportFile.Import())
            {
                // The reader needs both panel maps to resolve each user's panel by account number
                // and to learn its limits.
                mImportFile.SetPanelsForUserImporting(PanelMapFromDB, ValidPanelMapFromDB);
                int userscount = mImportFile.GetUsersCountFromImportingFile();
                if (userscount > 0)
                {
                    setUsersProgressMap();
                    // Sent before any user is processed, with the panel-to-user map still holding
                    // the empty lists seeded during the panel check.
                    NotifyUserImportToServer(true);
                    await Task.Delay(100);
                    int usercountIndex = 1;
                    Importbutton.Enabled = false;
                    while (usercountIndex <= userscount && userscount > 0)
                    {
                        WriteTraceToLog("User Import Inside While : 1");
                        // Index 0 is the first user; the field text tells the reader which
                        // personnel field to match.
                        await mImportFile.ProcessUserFromImportFile(usercountIndex - 1, fieldSelectionTextBox.Text, token);
                        await Task.Delay(200);
                        usercountIndex++;
                        // On cancel the end notification goes out before the exception, since the
                        // normal end notification below is skipped after an abort.
                        if (token.IsCancellationRequested)
                        {
                            NotifyUserImportToServer(false);
                            System.Diagnostics.Trace.TraceInformation("User Import Aborted While : ImportAsync");                       
                            token.ThrowIfCancellationRequested();
                        }
                    }
                    if (!token.IsCancellationRequested) //if abort then do not notify 
                    {
                        NotifyUserImportToServer(false);
                    }
                }
                stopwatch.Stop();
                // Re-enables Validate and clears the running flag before the summary is shown.
                updateButtonState();
                System.Diagnostics.Trace.TraceInformation(string.Format("User Import:BackgroundProcessLogicMethod: ImportAsync Completed: " + "Time Taken in Miliseconds {0}", stopwatch.ElapsedMilliseconds));
                // Example: 10 created, 2 updated, 1 rejected gives "Import Completed: Created =
                // 10, Updated =2, Rejected = 1".
                statusMessage = string.Format(CultureInfo.InvariantCulture, "Import Completed: Created = {0}, Updated ={1}, Rejected = {2}" + "\nView Log for import status...", importSuccessStatusCount, importUpdateStatusCount, importRejectedStatusCount);
                Trace.TraceInformation(statusMessage);
                setProgressText(statusMessage, 2);
                resetCounters();
            }
        }

        /// <summary>
        /// Writes the text to the status label and sets its background: 1 yellow, 2 light green, 3
        /// light grey.
        /// </summary>
        private void setProgressText(string text, int statusMode)
        {
            string progressStatus = string.Format(CultureInfo.InvariantCulture, "{0}", text);
            ImportProgressstatuslabel.Text = progressStatus;
            switch (statusMode)
            {
                case 1:
                    ImportProgressstatuslabel.BackColor = Color.Yellow;
                    break;
                case 2:
                    ImportProgressstatuslabel.BackColor = Color.LightGreen;
                    break;
                case 3:
                    ImportProgressstatuslabel.BackColor = Color.LightGray;
                    break;
                // Any other mode clears the text as well as greying the label.
                default:
                    ImportProgressstatuslabel.Text = string.Empty;
                    ImportProgressstatuslabel.BackColor = Color.LightGray;
                    break;
            }
        }

        /// <summary>
        /// CheckedChanged fires for the button losing the check too. Only the one now checked
        /// creates a new XML reader, while both clear the file name and disable Import so the new
        /// type must be validated again.
        /// </summary>
        private void xmlradiobutton_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                selectedFiletype = FileType.XML;
                mImportFile = ImportFileInstanceFactory.Create(Resources.ImportXML);
            }
            // Clearing the box fires TextChanged, which re-runs validateUserInput and marks the
            // empty file name.
            FileNameTextbox.Clear();
            Importbutton.Enabled = false;
        }

        private void csvradiobutton_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                selectedFiletype = FileType.CSV;
                mImportFile = ImportFileInstanceFactory.Create(Resources.ImportCSV);
            }
            FileNameTextbox.Clear();
            Importbutton.Enabled = false;
        }

        /// <summary>
        /// Once either source type is checked, the missing-type errors on both radio buttons are
        /// cleared.
        /// </summary>
        private void xmlradiobutton_Validating(object sender, CancelEventArgs e)
        {
            if (xmlradiobutton.Checked || csvradiobutton.Checked)
            {
                this.errorProvider.SetError(xmlradiobutton, "");
                this.errorProvider.SetError(csvradiobutton, "");
            }
        }

        private void csvradiobutton_Validating(object sender, CancelEventArgs e)
        {
            if (xmlradiobutton.Checked || csvradiobutton.Checked)
            {
                this.errorProvider.SetError(xmlradiobutton, "");
                this.errorProvider.SetError(csvradiobutton, "");
            }
        }

        /// <summary>
        /// Lets only digits and control keys through, e.g. Backspace passes and "a" is dropped.
        /// Text set by the field dialog is not filtered.
        /// </summary>
        private void txtUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Repeats the CheckedChanged logic on a key press, so a key on the checked XML button also
        /// creates a fresh reader and clears the file name.
        /// </summary>
        private void xmlradiobutton_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                selectedFiletype = FileType.XML;
                mImportFile = ImportFileInstanceFactory.Create(Resources.ImportXML);
            }
            FileNameTextbox.Clear();
            Importbutton.Enabled = false;
        }

        /// <summary>
        /// Same as the XML key handler, for the CSV source type.
        /// </summary>
        private void csvradiobutton_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                selectedFiletype = FileType.CSV;
                mImportFile = ImportFileInstanceFactory.Create(Resources.ImportCSV);
            }
            FileNameTextbox.Clear();
            Importbutton.Enabled = false;
        }

        /// <summary>
        /// The log form receives the status list itself rather than a copy, so entries added later
        /// during an import are in the same list.
        /// </summary>
        private void importStatusbutton_Click(object sender, EventArgs e)
        {
            DalroMexUserImportStatusLogForm dalroMexImportStatusLogForm = new DalroMexUserImportStatusLogForm(this.importstatusList);
            dalroMexImportStatusLogForm.ShowDialog(this);
        }

        /// <summary>
        /// Returns false on the first known panel found on the server that is not Online. Panels
        /// missing from the map or not found on the server are skipped, so an empty list returns
        /// true.
        /// </summary>
        private bool isUserImportingPanelsOnline()
        {
            foreach (string panelFromSource in panelsfromsource)
            {
                string panelIdfromDB = string.Empty;
                if (PanelMapFromDB.TryGetValue(panelFromSource, out panelIdfromDB))
                {
                    int panelIdvalue = System.Convert.ToInt32(panelIdfromDB);
                    Itv2CCurePanel itv2CCurePanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), panelIdvalue)) as Itv2CCurePanel;
                    System.Diagnostics.Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " Panel Id Exists: Panel - {0} - Device Id {1}", panelFromSource, panelIdfromDB));
                    if (itv2CCurePanel != null && itv2CCurePanel.OnlineStatus != OnlineStatusEnum.Online)                     
                    {   
                        return false;
                    }
                }
                else
                {
                    // indicates that the panel is not exists
                    System.Diagnostics.Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, " Panel Id Not Exists: Panel - {0} - ", panelFromSource));
                }
            }
            return true;
        }

        private void ImportConfigGroupBox_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the container-owned components when called from Dispose, then lets the base
        /// class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and wires the event handlers above. The label
        /// and button texts set here are replaced from resources in InitializeControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.validatebutton = new System.Windows.Forms.Button();
            this.Importbutton = new System.Windows.Forms.Button();
            this.fileselectionbutton = new System.Windows.Forms.Button();
            this.FileNameTextbox = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.filenamelabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.Sourcetypelabel = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.fieldSelectionTextBox = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.SelectPersonnelFieldButton = new System.Windows.Forms.Button();
            this.PersonnelFieldSelectionLabel = new System.Windows.Forms.Label();
            this.HeadingLabel = new System.Windows.Forms.Label();
            this.ImportConfigGroupBox = new System.Windows.Forms.GroupBox();
            this.importStatusbutton = new System.Windows.Forms.Button();
            this.validategroupbox = new System.Windows.Forms.GroupBox();
            this.xmlradiobutton = new System.Windows.Forms.RadioButton();
            this.csvradiobutton = new System.Windows.Forms.RadioButton();
            this.fieldgroupbox = new System.Windows.Forms.GroupBox();
            this.ImportProgressstatuslabel = new System.Windows.Forms.Label();
            this.Importprogresslabel = new System.Windows.Forms.Label();
            this.ImportedUserSyncProgress = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.ImportConfigGroupBox.SuspendLayout();
            this.validategroupbox.SuspendLayout();
            this.fieldgroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // validatebutton
            // 
            this.validatebutton.Location = new System.Drawing.Point(153, 131);
            this.validatebutton.Name = "validatebutton";
            this.validatebutton.Size = new System.Drawing.Size(128, 38);
            this.validatebutton.TabIndex = 7;
            this.validatebutton.UseVisualStyleBackColor = true;
            this.validatebutton.Click += new System.EventHandler(this.validatebutton_Click);
            // 
            // Importbutton
            // 
            this.Importbutton.Location = new System.Drawing.Point(316, 131);
            this.Importbutton.Name = "Importbutton";
            this.Importbutton.Size = new System.Drawing.Size(128, 38);
            this.Importbutton.TabIndex = 8;
            this.Importbutton.UseVisualStyleBackColor = true;
            this.Importbutton.Click += new System.EventHandler(this.Importbutton_Click);
            // 
            // fileselectionbutton
            // 
            this.fileselectionbutton.Location = new System.Drawing.Point(465, 61);
            this.fileselectionbutton.Name = "fileselectionbutton";
            this.fileselectionbutton.Size = new System.Drawing.Size(128, 23);
            this.fileselectionbutton.TabIndex = 6;
            this.fileselectionbutton.UseVisualStyleBackColor = true;
            this.fileselectionbutton.Click += new System.EventHandler(this.fileselectionbutton_Click);
            // 
            // FileNameTextbox
            // 
            this.FileNameTextbox.Location = new System.Drawing.Point(153, 63);
            this.FileNameTextbox.Name = "FileNameTextbox";
            this.FileNameTextbox.Size = new System.Drawing.Size(291, 22);
            this.FileNameTextbox.TabIndex = 5;
            this.FileNameTextbox.TextChanged += new System.EventHandler(this.FileNameTextbox_TextChanged);
            // 
            // filenamelabel
            // 
            this.filenamelabel.AutoSize = true;
            this.filenamelabel.Location = new System.Drawing.Point(11, 61);
            this.filenamelabel.Name = "filenamelabel";
            this.filenamelabel.Size = new System.Drawing.Size(0, 16);
            this.filenamelabel.TabIndex = 3;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(1, 430);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(621, 26);
            this.progressBar.TabIndex = 7;
            // 
            // Sourcetypelabel
            // 
            this.Sourcetypelabel.AutoSize = true;
            this.Sourcetypelabel.Location = new System.Drawing.Point(11, 24);
            this.Sourcetypelabel.Name = "Sourcetypelabel";
            this.Sourcetypelabel.Size = new System.Drawing.Size(0, 16);
            this.Sourcetypelabel.TabIndex = 3;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // fieldSelectionTextBox
            // 
            this.fieldSelectionTextBox.Location = new System.Drawing.Point(153, 21);
            this.fieldSelectionTextBox.Name = "fieldSelectionTextBox";
            this.fieldSelectionTextBox.Size = new System.Drawing.Size(291, 22);
            this.fieldSelectionTextBox.TabIndex = 0;
            this.fieldSelectionTextBox.TextChanged += new System.EventHandler(this.fieldSelectionTextBox_TextChanged);
            this.fieldSelectionTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUser_KeyPress);
            this.fieldSelectionTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.fieldSelectionTextBox_Validating);
            // 
            // SelectPersonnelFieldButton
            // 
            this.SelectPersonnelFieldButton.Location = new System.Drawing.Point(465, 20);
            this.SelectPersonnelFieldButton.Name = "SelectPersonnelFieldButton";
            this.SelectPersonnelFieldButton.Size = new System.Drawing.Size(128, 23);
            this.SelectPersonnelFieldButton.TabIndex = 1;
            this.SelectPersonnelFieldButton.UseVisualStyleBackColor = true;
            this.SelectPersonnelFieldButton.Click += new System.EventHandler(this.SelectPersonnelFieldButton_Click);
            this.SelectPersonnelFieldButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUser_KeyPress);
            // 
            // PersonnelFieldSelectionLabel
            // 
            this.PersonnelFieldSelectionLabel.AutoSize = true;
            this.PersonnelFieldSelectionLabel.Location = new System.Drawing.Point(11, 24);
            this.PersonnelFieldSelectionLabel.Name = "PersonnelFieldSelectionLabel";
            this.PersonnelFieldSelectionLabel.Size = new System.Drawing.Size(0, 16);
            this.PersonnelFieldSelectionLabel.TabIndex = 1;
            // 
            // HeadingLabel
            // 
            this.HeadingLabel.AutoSize = true;
            this.HeadingLabel.Location = new System.Drawing.Point(16, 46);
            this.HeadingLabel.Name = "HeadingLabel";
            this.HeadingLabel.Size = new System.Drawing.Size(0, 16);
            this.HeadingLabel.TabIndex = 3;
            // 
            // ImportConfigGroupBox
            // 
            this.ImportConfigGroupBox.Controls.Add(this.ImportedUserSyncProgress);
            this.ImportConfigGroupBox.Controls.Add(this.validategroupbox);
            this.ImportConfigGroupBox.Controls.Add(this.fieldgroupbox);
            this.ImportConfigGroupBox.Controls.Add(this.ImportProgressstatuslabel);
            this.ImportConfigGroupBox.Controls.Add(this.Importprogresslabel);
            this.ImportConfigGroupBox.Controls.Add(this.progressBar);
            this.ImportConfigGroupBox.Controls.Add(this.HeadingLabel);
            this.ImportConfigGroupBox.Location = new System.Drawing.Point(3, 8);
            this.ImportConfigGroupBox.Name = "ImportConfigGroupBox";
            this.ImportConfigGroupBox.Size = new System.Drawing.Size(624, 462);
            this.ImportConfigGroupBox.TabIndex = 4;
            this.ImportConfigGroupBox.TabStop = false;
            this.ImportConfigGroupBox.Text = "Import Configuration";
            // 
            // importStatusbutton
            // 
            this.importStatusbutton.Location = new System.Drawing.Point(465, 131);
            this.importStatusbutton.Name = "importStatusbutton";
            this.importStatusbutton.Size = new System.Drawing.Size(128, 38);
            this.importStatusbutton.TabIndex = 31;
            this.importStatusbutton.Text = "View log";
            this.importStatusbutton.UseVisualStyleBackColor = true;
            this.importStatusbutton.Click += new System.EventHandler(this.importStatusbutton_Click);
            // 
            // validategroupbox
            // 
            this.validategroupbox.Controls.Add(this.importStatusbutton);
            this.validategroupbox.Controls.Add(this.Sourcetypelabel);
            this.validategroupbox.Controls.Add(this.xmlradiobutton);
            this.validategroupbox.Controls.Add(this.csvradiobutton);
            this.validategroupbox.Controls.Add(this.FileNameTextbox);
            this.validategroupbox.Controls.Add(this.fileselectionbutton);
            this.validategroupbox.Controls.Add(this.validatebutton);
            this.validategroupbox.Controls.Add(this.Importbutton);
            this.validategroupbox.Controls.Add(this.filenamelabel);
            this.validategroupbox.Location = new System.Drawing.Point(6, 131);
            this.validategroupbox.Name = "validategroupbox";
            this.validategroupbox.Size = new System.Drawing.Size(609, 179);
            this.validategroupbox.TabIndex = 15;
            this.validategroupbox.TabStop = false;
            // 
            // xmlradiobutton
            // 
            this.xmlradiobutton.AutoSize = true;
            this.xmlradiobutton.Location = new System.Drawing.Point(156, 21);
            this.xmlradiobutton.Name = "xmlradiobutton";
            this.xmlradiobutton.Size = new System.Drawing.Size(54, 20);
            this.xmlradiobutton.TabIndex = 3;
            this.xmlradiobutton.TabStop = true;
            this.xmlradiobutton.Text = "XML";
            this.xmlradiobutton.UseVisualStyleBackColor = true;
            this.xmlradiobutton.CheckedChanged += new System.EventHandler(this.xmlradiobutton_CheckedChanged);
            this.xmlradiobutton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.xmlradiobutton_KeyPress);
            this.xmlradiobutton.Validating += new System.ComponentModel.CancelEventHandler(this.xmlradiobutton_Validating);
            // 
            // csvradiobutton
            // 
            this.csvradiobutton.AutoSize = true;
            this.csvradiobutton.Location = new System.Drawing.Point(235, 21);
            this.csvradiobutton.Name = "csvradiobutton";
            this.csvradiobutton.Size = new System.Drawing.Size(55, 20);
            this.csvradiobutton.TabIndex = 4;
            this.csvradiobutton.TabStop = true;
            this.csvradiobutton.Text = "CSV";
            this.csvradiobutton.UseVisualStyleBackColor = true;
            this.csvradiobutton.CheckedChanged += new System.EventHandler(this.csvradiobutton_CheckedChanged);
            this.csvradiobutton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.csvradiobutton_KeyPress);
            this.csvradiobutton.Validating += new System.ComponentModel.CancelEventHandler(this.csvradiobutton_Validating);
            // 
            // fieldgroupbox
            // 
            this.fieldgroupbox.Controls.Add(this.fieldSelectionTextBox);
            this.fieldgroupbox.Controls.Add(this.SelectPersonnelFieldButton);
            this.fieldgroupbox.Controls.Add(this.PersonnelFieldSelectionLabel);
            this.fieldgroupbox.Location = new System.Drawing.Point(6, 65);
            this.fieldgroupbox.Name = "fieldgroupbox";
            this.fieldgroupbox.Size = new System.Drawing.Size(609, 60);
            this.fieldgroupbox.TabIndex = 14;
            this.fieldgroupbox.TabStop = false;
            // 
            // ImportProgressstatuslabel
            // 
            this.ImportProgressstatuslabel.AutoSize = true;
            this.ImportProgressstatuslabel.Location = new System.Drawing.Point(80, 321);
            this.ImportProgressstatuslabel.Name = "ImportProgressstatuslabel";
            this.ImportProgressstatuslabel.Size = new System.Drawing.Size(0, 16);
            this.ImportProgressstatuslabel.TabIndex = 30;
            // 
            // Importprogresslabel
            // 
            this.Importprogresslabel.AutoSize = true;
            this.Importprogresslabel.Location = new System.Drawing.Point(4, 317);
            this.Importprogresslabel.Name = "Importprogresslabel";
            this.Importprogresslabel.Size = new System.Drawing.Size(74, 16);
            this.Importprogresslabel.TabIndex = 12;
            this.Importprogresslabel.Text = "Progress  : ";
            // 
            // ImportedUserSyncProgress
            // 
            this.ImportedUserSyncProgress.AutoSize = true;
            this.ImportedUserSyncProgress.Location = new System.Drawing.Point(80, 398);
            this.ImportedUserSyncProgress.Name = "ImportedUserSyncProgress";
            this.ImportedUserSyncProgress.Size = new System.Drawing.Size(0, 16);
            this.ImportedUserSyncProgress.TabIndex = 31;
            // 
            // DalroMexUserImportConfigurationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ImportConfigGroupBox);
            this.Name = "DalroMexUserImportConfigurationEditor";
            this.Size = new System.Drawing.Size(627, 490);
            this.Load += new System.EventHandler(this.DalroMexUserImportConfigurationEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ImportConfigGroupBox.ResumeLayout(false);
            this.ImportConfigGroupBox.PerformLayout();
            this.validategroupbox.ResumeLayout(false);
            this.validategroupbox.PerformLayout();
            this.fieldgroupbox.ResumeLayout(false);
            this.fieldgroupbox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
