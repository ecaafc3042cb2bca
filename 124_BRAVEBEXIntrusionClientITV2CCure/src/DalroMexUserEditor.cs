/*
 * Hosts a WinForms user control that edits one intrusion-panel user record inside a host editor
 * form, through the client component interfaces. The host hands the record in through DataObject.
 * On Load the control localizes its texts, checks whether the operator may reveal the user code,
 * and looks up the parent panel by the record's DeviceID. It then either proposes a free user
 * index for a new record or copies the stored fields into the controls. Saving copies the controls
 * back into the record and cancels the save on a busy panel, a bad code length, or a code already
 * in use on the same panel. The eye button shows the code only while it is held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using LanneDex.CrossFire.Common;
using System.Windows.Forms;

using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// User editor UI for the Itv2 intrusion user database.
    /// </summary>
    public partial class DalroMexUserEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Resource manager over this assembly's Properties.Resources table, created once and
        /// shared by all instances.
        /// </summary>
        private static readonly System.Resources.ResourceManager Rm = new System.Resources.ResourceManager("BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
        #region Private definations



        /// <summary>
        /// The user object being edited
        /// </summary>
        private Itv2CCureUser itv2UserObject;
        /// <summary>
        /// Becomes true on any key press in the code box, even a rejected one. Saving reads it to
        /// decide whether the personnel-linked code rule and the duplicate-code lookup apply, so an
        /// untouched code is never checked against other users.
        /// </summary>
        private bool isUserPinModified = false;

        /// <summary>
        /// Holds the last object built by the Behavior getter; each get replaces it.
        /// </summary>
        private ClientComponentFormBehavior behavior;



        /// <summary>
        /// Starts false in the constructor and is set only by InitializePrivileges during Load.
        /// </summary>
        private bool _hasPrivilegeToViewEncryptedText;

        /// <summary>
        /// Action name passed to the operator's CanDo check together with the panel component's
        /// type name and the record's key.
        /// </summary>
        private static string _ViewAccessCodeExecutorString =
            "BRAVEBEX.Intrusion.Client.ITV2CCureClient.ViewEncryptedTextAction";
        #endregion
        #region Initialization
        /// <summary>
        /// The designer builds the controls first; the privilege flag stays false until Load runs
        /// the real check.
        /// </summary>
        public DalroMexUserEditor()
        {
            InitializeComponent();
            _hasPrivilegeToViewEncryptedText = false;
        }

        /// <summary>
        /// Runs from InitializeControls during Load, so itv2UserObject must already have been set
        /// through DataObject, because its ObjectKey is part of the check.
        /// </summary>
        private void InitializePrivileges()
        {
            // Retrieve the panel client component
            IClientComponent itv2Panel =
                ClientComponentsManager.GetComponent(typeof(Itv2CCurePanel));

            // With no registered panel component no check is made, so the flag stays false and the
            // view button keeps its designer visibility.
            if (null == itv2Panel)
            {
                return;
            }
            // The component's runtime type name serves as the URI under which the operator's
            // rights are looked up.
            string theComponentUri = itv2Panel.GetType().ToString();
            _hasPrivilegeToViewEncryptedText = ClientComponentsManager.TheCurrentOperator.CanDo(theComponentUri,
                                                             _ViewAccessCodeExecutorString,
                                                             itv2UserObject.ObjectKey);
            // Without the right, the eye button is hidden, so the masked code cannot be revealed
            // from this control.
            if (false == _hasPrivilegeToViewEncryptedText)
            {
                Trace.TraceInformation(
                    "ITV2 Client: DalroMexUserEditor : InitializePrivileges(): Access is False for Operator");
                this.txtUserPinViewbutton.Visible = false;

            }
            else
            {
                Trace.TraceInformation(
                    "ITV2 Client: DalroMexUserEditor : InitializePrivileges(): Access is true for Operator");


            }
            // The component returned by the manager is disposed once the rights check is done.
            itv2Panel.Dispose();
        }

        #endregion

        #region Specific client interface implementation

        /// <summary>
        /// This will retrieve the help keyword
        /// </summary>
        public string HelpKeyWord
        {
            // Topic path inside the help file named by HelpNameSpace.
            get { return @"Book Elements/User/User_Editor_DB.htm"; }
        }

        /// <summary>
        /// This will retrieve the help namespace
        /// </summary>
        public string HelpNameSpace
        {
            // Relative path of the compiled help file that holds the HelpKeyWord topic.
            get { return @"help\ITV2.chm"; }
        }

        /// <summary>
        /// This will provied the binding source
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            // Exposes the designer binding source so the host form can bind its own fields to the
            // same record.
            get { return DalroMexUserbindingSource; }
        }

        /// <summary>
        /// This will setup the error provider
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get { return DalroMexUserErrorProvider; }
        }

        /// <summary>
        /// This will setup the help provider
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get { return DalroMexUserHelpProvider; }
        }

        /// <summary>
        /// This will setup the tool tip
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get { return DalroMexUserToolTipProvider; }
        }

        /// <summary>
        /// This will manage the form data
        /// </summary>
        public IDataServiceObject DataObject
        {
            // Returns the typed field, so if a record of another type was assigned, the getter
            // gives null.
            get { return itv2UserObject; }
            set
            {
                // The `as` cast leaves the field null for any object that is not an Itv2CCureUser,
                // while the binding source still receives the raw value.
                itv2UserObject = value as Itv2CCureUser;
                DalroMexUserbindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// set the behavior of the form
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            // A new settings object is built on every read. It shows the toolbar and partition
            // selector, hides Save-and-New and Create Copy, fixes the window size and disables the
            // host's Enabled check box.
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
                                   EnabledCheckBoxEnabled = false,
                           };
                return behavior;
            }
        }
        /// <summary>
        /// Load handler wired in the designer. Texts and privileges are set up first, and the
        /// parent panel is then fetched by the record's DeviceID for all later decisions.
        /// </summary>
        void DalroMexUserEditorLoad(object sender, EventArgs e)
        {
            InitializeControls();
            Itv2CCurePanel itv2ParentPanel =
                ClientServerConnection.Instance.FindObject(
                    new ObjectKey(typeof(Itv2CCurePanel), itv2UserObject.DeviceID), false) as Itv2CCurePanel;

            // Creating a user is refused while the panel is synchronizing, importing, pending
            // import or downloading firmware. The error is shown and the host form is closed
            // before any other setup.
            if (itv2UserObject.State == ObjectState.New && itv2ParentPanel != null) {
                if (itv2ParentPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                    itv2ParentPanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ||
                    itv2ParentPanel.ImportStatus == ImportStatusEnum.ImportInProgress ||
                    itv2ParentPanel.ImportStatus == ImportStatusEnum.Pending ||
                    itv2ParentPanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download ||
                    itv2ParentPanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate) {
                    MessageBox.Show(Properties.Resources.Itv2PanelSynchronizationInProgressError, 
                                    Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // TopLevelControl is cast to Form, and the close is skipped when the control
                    // is not hosted in a form.
                    var parentForm = (Form)TopLevelControl;
                    if (parentForm != null) { parentForm.Close(); }
                    return;
                }
            }

            // Template records cannot be edited here: the controls are removed, the host form is
            // closed and nothing else on Load runs.
            if (itv2UserObject.Template)
            {
                MessageBox.Show(Properties.Resources.TemplateCreationNotAllowed,
                                Properties.Resources.MessageBoxCaption, 
                                MessageBoxButtons.OK,MessageBoxIcon.Error);
                this.Controls.Clear();
                var parentForm = (Form)TopLevelControl;
                if (parentForm != null) { parentForm.Close(); }
                return;
            }
            if (itv2ParentPanel != null)
            {
                // The panel's ObjectID is the DeviceID value used to query the panel's existing
                // users.
                int panelId = (itv2ParentPanel).ObjectID;
                var nameTextBox = (TextBox)null;
                if (this.ParentForm != null)
                {
                    // Looks up the host form's name box by control name, searching nested
                    // children, and disables it because the name is generated or kept as stored.
                    nameTextBox = (TextBox)ParentForm.Controls.Find("nameTextBox", true)[0];
                    if (nameTextBox != null)
                        nameTextBox.Enabled = false;

                    // The host's Enabled check box is hidden and disabled; for new users Enabled
                    // is set to true in code instead.
                    var enabledCheckBox = (CheckBox)ParentForm.Controls.Find("enabledCheckBox", true)[0];
                    if (enabledCheckBox != null)
                    {
                        enabledCheckBox.Visible = false;
                        enabledCheckBox.Enabled = false;
                    }
                }
                

                if (itv2UserObject.State == ObjectState.New)
                {

                    #region Configuration Tab
                    // For a new user the first free index is chosen from the indexes already
                    // stored for this panel.
                    List<int> listUserIndex = new List<int>();
                    var dalroMexUsers = ClientServerConnection.Instance.FindCollection(new CollectionCriteria(typeof (Itv2IntrusionUsers), null, null)
                                                                                         {
                                                                                             WhereClause = "DeviceID = ?",
                                                                                             Arguments = new object[] {panelId},
                                                                                             PageNumber = 1,
                                                                                             PageSize = Int32.MaxValue
                                                                                         }) as
                                       DataServiceCollection;
                    // Turns off container loading while the collection is enumerated, as is done
                    // again in CheckDuplicatUserObject.
                    if (dalroMexUsers != null) dalroMexUsers.LoadContainerOnEnumeration = false;
                    listUserIndex =
                        (from item in dalroMexUsers select item as Itv2IntrusionUsers).ToList().Select(user => user.UserIndex).ToList();

                    // Set before the final lock check at the end of Load, so a new user never has
                    // its controls disabled for being disabled.
                    itv2UserObject.Enabled = true;
                    
                        // A free index is offered only while fewer than MaxUsers - 1 users exist.
                        // Example: MaxUsers 8 with stored indexes {2, 3}: 2 < 7, so the range
                        // 2..10 minus {2, 3} gives 4.
                        if (listUserIndex.Count < itv2ParentPanel.MaxUsers - 1)
                        {
                            // Enumerable.Range(2, MaxUsers + 1) yields 2 through MaxUsers + 2, so
                            // index 1 is never proposed and the lowest free index at or above 2 is
                            // taken.
                            var firstIndex = (Enumerable.Range(2, itv2ParentPanel.MaxUsers + 1).Except(listUserIndex)).First();
                            this.txtUserIndex.Text = firstIndex.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // MaxUsers 0 also reaches this branch, because 0 < -1 is false; it is
                            // reported as an unsynchronized panel rather than a full one.
                            if (itv2ParentPanel.MaxUsers == 0)
                            {
                                MessageBox.Show(Properties.Resources.ITV2PanelIsNotSynched, Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resources.Itv2UserError, Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            // The host dialog is closed with Cancel so no record is created.
                            if (ParentForm != null)
                            {
                                ParentForm.DialogResult = DialogResult.Cancel;
                                ParentForm.Close();
                            }
                            return;
                        }
                    

                    // The generated name is the UserName resource, the new index and the panel
                    // name, joined by the Hyphen resource. For example, index 4 on a panel named
                    // "P1" joins UserName, 4 and P1.
                    if (nameTextBox != null)
                    {
                        nameTextBox.Text = Properties.Resources.UserName + Properties.Resources.Hyphen +
                                                   this.txtUserIndex.Text + Properties.Resources.Hyphen + itv2ParentPanel.Name;
                    }
                    #endregion
                }
                else
                {
                    // A disabled existing user only gets an information message here; its controls
                    // are locked by the final block of Load.
                    if (itv2UserObject.Enabled == false)
                    {
                        MessageBox.Show(Properties.Resources.Itv2LinkedUserDisabledError,
                                        Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                    #region Configuration Tab
                    this.txtUserIndex.Text = itv2UserObject.UserIndex.ToString(CultureInfo.InvariantCulture);
                    // The stored code goes into the masked box; its length is then held to the
                    // panel's access-code length through MaxLength.
                    this.txtUserPIN.Text = itv2UserObject.UserPin.ToString(CultureInfo.InvariantCulture);

                    this.chbxIsBellSquack.Checked = itv2UserObject.IsBellSquack;
                    this.chbxIsDuressCode.Checked = itv2UserObject.IsDuressCode;
                    this.chbxIsOnetimeUser.Checked = itv2UserObject.IsOneTimeUse;
                    this.chbxIsRemoteAccess.Checked = itv2UserObject.IsRemoteAccess;
                    this.chbxIsSupervisor.Checked = itv2UserObject.IsSupervisor;
                    this.chbxIsZoneByPass.Checked = itv2UserObject.IsZoneBypass;
                    this.SystemcontactCheckbox.Checked = itv2UserObject.SystemContact;
                    // Cleared first so the box stays empty when no personnel record is linked or
                    // the lookup finds none.
                    this.PersonnelNameTextbox.Text = string.Empty;
                    if (itv2UserObject.PersonnelGUID != Guid.Empty)
                    {
                        // Looks up the linked personnel record by its GUID and shows it as
                        // LastName_FirstName.
                        const string where = "GUID = ? ";
                        var parameters = new object[] { itv2UserObject.PersonnelGUID };
                        var person =
                            ClientServerConnection.Instance.FindObject(typeof(Personnel), where, parameters) as Personnel;
                        if (person != null)
                        {
                            this.PersonnelNameTextbox.Text = person.LastName + "_" + person.FirstName;
                        }
                    }
                    // The personnel name is display only; Saving never writes it back.
                    this.PersonnelNameTextbox.Enabled = false;
                    #endregion
                }
            }

            // Every control on each tab page is disabled, together with the host's name and
            // description boxes, when the panel is synchronizing or the user is disabled. Only
            // direct children of each tab page are touched.
            if ( ( ( itv2ParentPanel != null ) && 
                   ( ( itv2ParentPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ) || 
                     ( itv2ParentPanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ) ) ) ||
                 ( !itv2UserObject.Enabled )
            )
            {
                foreach (TabPage table in this.DalromexUserprofilesTabControl.TabPages)
                {
                    foreach (Control ctl in table.Controls)
                    {
                        ctl.Enabled = false;
                    }
                }
                if (this.ParentForm != null)
                {
                    this.ParentForm.Controls.Find("nameTextBox", true)[0].Enabled = false;
                    this.ParentForm.Controls.Find("descriptionTextBox", true)[0].Enabled = false;
                }

            }
        }

        #endregion

        #region Action performed event handlers
        /// <summary>
        /// before saving operations, validation is performed here. 
        /// If validation is not successful, then save operation is cancelled
        /// by setting arg.CancelArgs.Cancel property
        /// to true
        /// </summary>
        /// <param name="sender">Object trigerring the event</param>
        /// <param name="args">Variable list of custom parameters for this EventHandler</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Copies the controls into the record first and then validates. Each failing rule
            // shows a message and sets Cancel, and the first failure ends the method.
            try
            {

                #region Configuration Saving Tab

                // Templates skip all copying and validation; Load already closes the editor for
                // them.
                if (!(itv2UserObject).Template)
                {
                    int integerValueOfTextBox = -1;
                    // TryParse sets the value to 0 when parsing fails, so an empty or non-numeric
                    // index is saved as 0, not -1.
                    Int32.TryParse(txtUserIndex.Text, out integerValueOfTextBox);
                    itv2UserObject.UserIndex = integerValueOfTextBox;
                    itv2UserObject.UserPin = txtUserPIN.Text;

                    itv2UserObject.IsOneTimeUse = this.chbxIsOnetimeUser.Checked;
                    itv2UserObject.IsBellSquack = this.chbxIsBellSquack.Checked;
                    itv2UserObject.IsDuressCode = this.chbxIsDuressCode.Checked;
                    itv2UserObject.IsRemoteAccess = this.chbxIsRemoteAccess.Checked;
                    itv2UserObject.IsSupervisor = this.chbxIsSupervisor.Checked;
                    itv2UserObject.IsZoneBypass = this.chbxIsZoneByPass.Checked;
                    itv2UserObject.SystemContact = this.SystemcontactCheckbox.Checked;
                    // Each saved user is marked enabled, matching the hidden Enabled check box.
                    itv2UserObject.Enabled = true;
                    #region Users tab

                    // The panel is fetched again at save time so the synchronization check uses
                    // its current status.
                    var itv2ParentPanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), itv2UserObject.DeviceID)) as Itv2CCurePanel;

                    if (itv2ParentPanel != null)
                    {
                        if (itv2ParentPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                            itv2ParentPanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization)
                        {
                            MessageBox.Show(Properties.Resources.Itv2PanelSynchronizationInProgressError,
                                Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            args.CancelArgs.Cancel = true;
                            return;
                        }
                    }
                    // When both system settings named in isCCureMasterAndPINFeatureEnabled are on,
                    // a personnel-linked user's code may not be changed here. The rule applies
                    // only after the code box received a key press.
                    if ( itv2ParentPanel != null && isUserPinModified && itv2UserObject.PersonnelGUID != System.Guid.Empty && isCCureMasterAndPINFeatureEnabled())
                    {
                        Trace.TraceInformation("UseCCureAsMasterUser and UseGeneralPINForPINOnly are Enabled ");
                        MessageBox.Show(Properties.Resources.UserEditorCCureAsMasterEnableUserMessage,
                            Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        args.CancelArgs.Cancel = true;
                        return;
                    }
                      
                    if (itv2ParentPanel != null)
                    {
                        // The code must be exactly as long as the panel's access code. Example:
                        // panel code "1234" rejects "123"; "1234" passes this check but is then
                        // rejected below as equal to the panel code.
                        if (txtUserPIN.Text.Length != itv2ParentPanel.AccessCode.Length)
                        {
                            MessageBox.Show(Properties.Resources.UserPinLengthValidation,
                                            Properties.Resources.MessageBoxCaption,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            args.CancelArgs.Cancel = true;
                            return;
                        }
                        if (txtUserPIN.Text == itv2ParentPanel.AccessCode)
                        {
                            MessageBox.Show(Properties.Resources.UserPinAlreadyExists,
                                            Properties.Resources.MessageBoxCaption,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            args.CancelArgs.Cancel = true;
                            return;
                        }
                    }

                    // A true result also covers a failed lookup, so any error there blocks the
                    // save with the same duplicate message.
                    if (itv2ParentPanel != null && this.CheckDuplicatUserObject(txtUserPIN.Text, itv2ParentPanel.ObjectID))
                    {
                        //show error
                        MessageBox.Show(Properties.Resources.UserPinAlreadyExists, Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        args.CancelArgs.Cancel = true;
                        return;
                    }

                    // An offline panel only gets a warning; the save still goes ahead.
                    if (itv2ParentPanel != null && (itv2ParentPanel.OnlineStatus != OnlineStatusEnum.Online))
                    {
                        MessageBox.Show(Properties.Resources.Itv2UserAddingToPanelError,
                                        Properties.Resources.ITV2WarningMessage,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    #endregion

                }
                #endregion
            }
            catch (Exception exception)
            {
                // Exceptions are logged and not rethrown. The save is cancelled.
                EventLog.WriteEntry("ITV2 Client: DalroMexUserEditor.Saving() ", exception.Message);
                // Any exception cancels the save after its message is written to the event log.
                args.CancelArgs.Cancel = true;
            }
        }

        /// <summary>
        /// True only when both the UseCCureAsMasterUser and UseGeneralPINForPINOnly settings of the
        /// Personnel group are on.
        /// </summary>
        private static bool isCCureMasterAndPINFeatureEnabled()
        {
            if (CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly"))
            {
                return true;
            }
            return false;
        }

        #region Duplicate Entry
        /// <summary>
        /// Returns true when another user on the same panel stores the same code. The typed code is
        /// encrypted with the same engine before the query, because the stored UserPin is compared
        /// in that form. No query runs when the code was not touched, and the result is then false.
        /// </summary>
        private bool CheckDuplicatUserObject(string userCode, int panelId)
        {
            try
            {
                if (isUserPinModified)
                {
                    var encryptedUserCode = EncryptDecryptEngine.Encrypt(userCode, true);
                    var collectionCriteria = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null)
                    {
                        WhereClause = "UserPin = ? and DeviceID = ?",
                        Arguments = new object[] { encryptedUserCode, panelId },
                        PageNumber = 1,
                        PageSize = Int32.MaxValue
                    };

                    var listOfUserPins = new List<string>();
                    var adjustedObjectId = 0;
                    // A new record has no stored row to exclude, so Int32.MinValue is used as an
                    // ObjectID no row has. An existing record excludes its own row, so re-saving
                    // its own code is not a clash.
                    if (itv2UserObject.State == ObjectState.New)
                    {
                        adjustedObjectId = Int32.MinValue;
                    }
                    else
                    {
                        adjustedObjectId = (itv2UserObject).ObjectID;
                    }

                    var itv2IntrusionUsers =
                       ClientServerConnection.Instance.FindCollection(collectionCriteria) as DataServiceCollection;
                    if (itv2IntrusionUsers != null) itv2IntrusionUsers.LoadContainerOnEnumeration = false;

                    if (itv2IntrusionUsers != null && itv2IntrusionUsers.Count > 0)
                    {
                        // Keeps matching rows other than this record and gathers their distinct
                        // codes; one such row is enough to report a duplicate.
                        foreach (var addedUserObject in (from Itv2IntrusionUsers addedUserObject in (from Itv2IntrusionUsers addedUserObject in itv2IntrusionUsers select addedUserObject) where addedUserObject.ObjectID != adjustedObjectId select addedUserObject))
                        {
                            if (!listOfUserPins.Contains(addedUserObject.UserPin))
                            {
                                listOfUserPins.Add(addedUserObject.UserPin);
                            }
                        }

                        // The collection is disposed once its rows have been read.
                        itv2IntrusionUsers.Dispose();
                    }

                    if (listOfUserPins.Any())
                    {
                        Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "Duplicate Access code exists for User for the Panel"));
                        return true;
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure during the lookup counts as a duplicate, so Saving cancels instead
                // of saving an unchecked code.
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// After saving operations, we can do other stuff that is not related to
        /// data objects, but to user interface elements. If something went
        /// wrong, we can raise exception, so caller can be informed about it
        /// </summary>
        /// <param name="sender">Object trigerring the event</param>
        /// <param name="args">Variable list of custom parameters for this EventHandler</param>
        public void Saved(object sender, SaveObjectEventArgs args) { }

        /// <summary>
        /// If any custom value validation, or data manipulation actions should be done
        /// in case user cancels save action, then this is the place to do.
        /// </summary>
        /// <param name="sender">Object trigerring the event</param>
        /// <param name="args">Variable list of custom parameters for this EventHandler</param>
        public void Canceled(object sender, EventArgs args) { }

        /// <summary>
        /// Exposes the control's tab control to the host form.
        /// </summary>
        public TabControl CrossfireControlTabControl
        {
            get { return DalromexUserprofilesTabControl; }
        }

        private void LoadTemplateEditor()
        {
        }

        /// <summary>
        /// This method is to initialize all labels, textboxes and controls in the UI
        /// </summary>
        private void InitializeControls()
        {
            #region User Config Tab Control
            // Controls[0] is the Configuration tab, the only page the designer adds.
            DalromexUserprofilesTabControl.Controls[0].Text = Properties.Resources.TabConfigurationUserText;
            lbUserIndex.Text = Properties.Resources.User_UserIndex;
			lbPIN.Text = Properties.Resources.User_PIN;
            chbxIsDuressCode.Text = Properties.Resources.User_IsDuressCode;
            chbxIsBellSquack.Text = Properties.Resources.User_IsBellSquack;
            chbxIsOnetimeUser.Text = Properties.Resources.User_IsOneTimeAccess;
            chbxIsRemoteAccess.Text = Properties.Resources.User_IsRemoteAccess;
            chbxIsSupervisor.Text = Properties.Resources.User_IsSupervisor;
            chbxIsZoneByPass.Text = Properties.Resources.User_IsZoneByPass;
            this.SystemcontactCheckbox.Text = Properties.Resources.SystemContact;
            this.PersonnelNameLabel.Text = Properties.Resources.ITv2UserPersonnelName;
            this.txtUserPinViewbutton.Image = Properties.Resources.eye;
            #region Tooltip Provider
            DalroMexUserToolTipProvider.SetToolTip(this.txtUserIndex, Properties.Resources.TooltipUserIndexText);
            DalroMexUserToolTipProvider.SetToolTip(this.txtUserPIN, Properties.Resources.TooltipUserPinText);
            DalroMexUserToolTipProvider.SetToolTip(this.chbxIsDuressCode, Properties.Resources.TooltipIsDuressCodeText);
            DalroMexUserToolTipProvider.SetToolTip(this.chbxIsBellSquack, Properties.Resources.TooltipIsBellSquackText);
            DalroMexUserToolTipProvider.SetToolTip(this.chbxIsOnetimeUser, Properties.Resources.TooltipIsOnetimeUserText);
            DalroMexUserToolTipProvider.SetToolTip(this.chbxIsRemoteAccess, Properties.Resources.TooltipIsRemoteAccessText);
            DalroMexUserToolTipProvider.SetToolTip(this.chbxIsSupervisor, Properties.Resources.TooltipIsSupervisorText);
            DalroMexUserToolTipProvider.SetToolTip(this.chbxIsZoneByPass, Properties.Resources.TooltipIsZoneByPassText);
            DalroMexUserToolTipProvider.SetToolTip(this.SystemcontactCheckbox, Properties.Resources.SystemContactToolTip);
            DalroMexUserToolTipProvider.SetToolTip(this.PersonnelNameTextbox, Properties.Resources.ITv2UserPersonnelNameToolTip);
            DalroMexUserToolTipProvider.SetToolTip(this.txtUserPinViewbutton, Properties.Resources.txtUserPinViewbuttonTooltip);
            #endregion
            lbUserIndex.TextAlign = ContentAlignment.TopRight;
            lbPIN.TextAlign = ContentAlignment.TopRight;
            
            // Needs itv2UserObject, so DataObject must have been set before Load.
            var itv2ParentPanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof (Itv2CCurePanel), itv2UserObject.DeviceID)) as Itv2CCurePanel;

            if (itv2ParentPanel != null)
            {
                // Limits typing to the panel access-code length; Saving still requires the length
                // to match exactly.
                txtUserPIN.MaxLength = itv2ParentPanel.AccessCode.Length;
            }
            PersonnelNameTextbox.Enabled = false;

            #endregion            
            // Runs last, after the eye button image and tooltip are set, so it can hide that
            // button.
            InitializePrivileges();
        }

        /// <summary>
        /// Blocks every printable non-digit but lets control characters such as Backspace through.
        /// The modified flag is set for every key press, including blocked ones.
        /// </summary>
        private void txtUserPIN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && (!char.IsDigit(e.KeyChar) 
                                              )) 
            {
                e.Handled = true;
            }
            isUserPinModified = true;
        }


        /// <summary>
        /// Holding a mouse button on the eye shows the code in plain text; '\0' means no masking
        /// character.
        /// </summary>
        private void txtUserPinViewbutton_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.txtUserPIN.UseSystemPasswordChar)
            {
                this.txtUserPIN.UseSystemPasswordChar = false;
                this.txtUserPIN.PasswordChar = '\0';
            }
        }

        /// <summary>
        /// Releasing the button masks the code again.
        /// </summary>
        private void txtUserPinViewbutton_MouseUp(object sender, MouseEventArgs e)
        {
            if (!this.txtUserPIN.UseSystemPasswordChar)
            {
                this.txtUserPIN.UseSystemPasswordChar = true;
                this.txtUserPIN.PasswordChar = '*';
            }
        }

        /// <summary>
        /// Holding a key while the eye button has focus reveals the code, like holding the mouse
        /// button.
        /// </summary>
        private void txtUserPinViewbutton_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtUserPIN.UseSystemPasswordChar)
            {
                this.txtUserPIN.UseSystemPasswordChar = false;
                this.txtUserPIN.PasswordChar = '\0';
            }
        }

        /// <summary>
        /// Releasing the key masks the code again.
        /// </summary>
        private void txtUserPinViewbutton_KeyUp(object sender, KeyEventArgs e)
        {
            if (!this.txtUserPIN.UseSystemPasswordChar)
            {
                this.txtUserPIN.UseSystemPasswordChar = true;
                this.txtUserPIN.PasswordChar = '*';
            }
        }
        #endregion
    }
}
