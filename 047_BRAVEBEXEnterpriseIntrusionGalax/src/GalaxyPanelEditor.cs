/*
 * A WinForms user control that edits one Galaxy panel object inside a host form, with
 * configuration, device info, status and trigger tabs whose text boxes are bound through
 * GalaxyCCurePanelBindingSource to whatever object is assigned to DataObject. On Load it localizes
 * labels and tabs, sets up the trigger action constraints, trims the editor for templates, locks
 * the editing controls while the panel is synchronizing, and sets the host's maintenance-mode
 * check box according to the operator's rights. The Saving handler validates the name, account
 * number, IP addresses and ports against server-side queries, reports the first failure through
 * the error provider and cancels the save, and otherwise copies the text box values into the panel
 * object. DataObject has to be set before Load or Saving runs, and the parent form is expected to
 * hold controls with the names that these methods look up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;
using CommonUtilityClasses;
using LanneDex.CrossFire.Client.NavigationFramework;
using GalaxyObjects = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Provides the client side control for Custom Objects
    /// </summary>
    public partial class GalaxyPanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        #region DataMembers

        /// <summary>
        /// Instance of GalaxyPanel class
        /// </summary>
        private GalaxyCCurePanel galaxyPanelObject;
        /// <summary>
        /// Action grid hosted inside groupBoxTriggers on the triggers tab; it is created only in
        /// the constructor and stays null when the constructor exits early in design mode.
        /// </summary>
        private readonly LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl actionControlTriggers;
        /// <summary>
        /// Display names of the properties that triggers may watch; InitializeTriggersTab rebuilds
        /// this list on each load and hands it to the action control.
        /// </summary>
        private List<string> listTriggerProperty;
        /// <summary>
        /// The host form's maintenance-mode check box, captured during Load; Saving reads it back
        /// only when the lookup found a CheckBox.
        /// </summary>
        private CheckBox maintenanceModeCheckBox;

        /// <summary>
        /// Provides a way to test valid IP address strings
        /// </summary>
        private readonly Regex regEx = new Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");

        /// <summary>
        /// Behavior property of the control
        /// </summary>
        private ClientComponentFormBehavior behavior;
        #endregion

        #region Constructors / Initialization
        /// <summary>
        /// Initializes a new instance of the GalaxyPanelEditor class.
        /// </summary>
        public GalaxyPanelEditor()
        {
            // The designer controls must exist before the lines below touch the status boxes and
            // groupBoxTriggers.
            this.InitializeComponent();

            // The three status boxes are the library TextBox type, which exposes the LiveData flag
            // that the standard WinForms text box lacks.
            this.txtAlarmChannelStatus.LiveData = true;
            this.txtCommandChannelStatus.LiveData = true;
            this.txtSynchronizationStatus.LiveData = true;

            // When DesignMode is true, the triggers action control is not created and
            // actionControlTriggers stays null.
            if (this.DesignMode)
            {
                return;
            }

            // Setup the triggers action control
            this.actionControlTriggers = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                ActionFilterType = LanneDex.CrossFire.Common.Actions.ActionFilterTypes.AllTypes,
                EnablePropertyValueColumns = true,
                Resettable = false
            };
            // With Dock set to Fill, the action grid takes up the whole group box on the triggers
            // tab.
            this.groupBoxTriggers.Controls.Add(this.actionControlTriggers);
        }

        #endregion

        #region Proeprties

        /// <summary>
        /// Gets behavior of control
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            // Each read builds a new behavior object and stores it in the field, so a change made
            // to the field, such as the one the load handler makes to EnabledCheckBoxEnabled,
            // holds only until the next read of this property.
            get
            {
                // These flags turn on the toolbar, partitions, the enabled check box and the
                // maintenance-mode option, and turn off save-and-new, create-copy and resizing.
                this.behavior = new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = true,
                    ShowMaintenanceMode = true,
                };

                return this.behavior;
            }
        }

        /// <summary>
        /// Gets binding source for data item
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            // The host uses this binding source. The designer binds every configuration, device
            // info and status text box to it, except the last-synced-time box.
            get { return this.GalaxyCCurePanelBindingSource; }
        }

        /// <summary>
        /// Gets error provider for client.
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get { return this.GalaxyPanelErrorProvider; }
        }

        /// <summary>
        /// Gets helper provider for client
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get { return this.GalaxyPanelHelpProvider; }
        }

        /// <summary>
        /// Gets tooltip for control
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get { return this.GalaxyPanelToolTipProvider; }
        }

        /// <summary>
        /// Gets or sets dataobject to be managed
        /// </summary>
        public IDataServiceObject DataObject
        {
            // Returns the typed field, so the getter yields null when the value last assigned was
            // not a GalaxyCCurePanel.
            get
            {
                return this.galaxyPanelObject;
            }

            set
            {
                // The "as" cast leaves the field null for any other object type. The binding
                // source on the next line still receives the raw value.
                this.galaxyPanelObject = value as GalaxyCCurePanel;
                // Setting the DataSource rebinds every designer binding to the new object's
                // properties, such as IPAddress, AlarmPort and CommandChannelStatus.
                this.GalaxyCCurePanelBindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// Gets name of help file for client
        /// </summary>
        public string HelpKeyWord
        {
            get { return "/frameimport/Galaxy_Panel/Galaxy_Panel_Overview.htm"; }
        }

        /// <summary>
        /// Gets namespace for help file
        /// </summary>
        public string HelpNameSpace
        {
            get { return @"help\Galaxy-Integration.chm"; }
        }

        /// <summary>
        /// Gets an array of the common tabs we want to have as part of this TabControl.
        /// </summary>
        public ICommonTab[] CommonTabs
        {
            // Each read returns a new array holding a new StateImagesPage.
            get { return new ICommonTab[] { new StateImagesPage() }; }
        }

        /// <summary>
        /// Gets a reference to the TabControl itself. 
        /// Even without this, it has long been possible to manipulate the 
        /// Common Tabs through a UserControl's Controls collection, but this 
        /// is more user-friendly.
        /// </summary>
        public TabControl CrossfireControlTabControl
        {
            get
            {
                // This is the same tab control that InitializeControls and LoadTemplateEditor
                // change, so the host sees tabs already renamed or removed once Load has run.
                return GalaxyPanelTabControl;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Occurs when the user cancels any changes made within any of the client control tabs.
        /// </summary>
        /// <param name="sender">Reference to the object that was the source of 
        /// the event.</param>
        /// <param name="args">Reference to an EventArgs instance that is the event data.</param>
        public void Canceled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Occurs after the object is successfully saved
        /// </summary>
        /// <param name="sender">Reference to object that was source of event</param>
        /// <param name="args">Reference to SaveObjectEventArgs object.</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// Occurs when the user has requested that any changes made within any of the 
        /// client control tabs should be committed.
        /// </summary>
        /// <param name="sender">Reference to the instance of the client control.</param>
        /// <param name="args">Reference to the SaveObjectEventArgs object.</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // An exception thrown anywhere below, such as Convert.ToInt32 on port text that is not
            // numeric, is caught at the end and cancels the save.
            try
            {
                // Clears the error marks left by a previous save attempt so that only problems
                // found in this attempt are shown.
                this.ClearError();

                // A panel that is synchronizing, or whose synchronization failed, cannot be saved.
                // The method returns after the message box without setting Cancel.
                if (this.galaxyPanelObject.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                    this.galaxyPanelObject.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed)
                {
                    MessageBox.Show(
                        Resources.GalaxyPanelSynchronizationInProgressError,
                        Resources.MessageBoxCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                // Before validation, the server-side CommandChannelStatus is updated: the value 1
                // is written for a disabled panel, and 2 for an enabled, existing panel whose
                // channel is not Offline both locally and on the server.
                if (!this.galaxyPanelObject.Enabled)
                {
                    // A panel that has never been stored may have no ObjectKey yet, so no update
                    // can be sent for it.
                    if (this.galaxyPanelObject.ObjectKey != null)
                    {
                        ClientServerConnection.Instance.UpdateObject(
                            this.galaxyPanelObject.ObjectKey,
                            new string[] { "CommandChannelStatus" },
                            new object[] { 1 });
                    }
                }
                else if (this.galaxyPanelObject.Enabled && this.galaxyPanelObject.CommandChannelStatus != ChannelStatusEnum.Offline && this.galaxyPanelObject.State != ObjectState.New)
                {
                    // Reads the server copy so that the Offline check uses the stored status as
                    // well as the one in this editor.
                    var galpanel = ClientServerConnection.Instance.FindObject(this.galaxyPanelObject.ObjectKey, false) as GalaxyCCurePanel;
                    if (galpanel != null && galpanel.CommandChannelStatus != ChannelStatusEnum.Offline && galpanel.ObjectKey != null)
                    {
                        ClientServerConnection.Instance.UpdateObject(
                            galpanel.ObjectKey,
                            new string[] { "CommandChannelStatus" },
                            new object[] { 2 });
                    }
                }

                // Templates skip all validation and go straight to copying the field values.
                if (!this.galaxyPanelObject.Template)
                {
                    this.ClearError();
                    // Name uniqueness check. For a new panel, any stored panel with the same name
                    // is a clash. For an existing panel its own ObjectID is excluded, so if panel
                    // 42 is re-saved under its own name it does not clash with itself.
                    var filter = "Name = ?";
                    object[] filterParams = { this.galaxyPanelObject.Name };

                    if (this.galaxyPanelObject.State != ObjectState.New)
                    {
                        filter = "Name = ? and ObjectID != ?";
                        filterParams = new object[] { this.galaxyPanelObject.Name, this.galaxyPanelObject.ObjectID };
                    }

                    var collection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyObjects.Panel), filter, filterParams) as DataServiceCollection;
                    // Any match means the name is taken. The error is attached to the host form's
                    // name box, which Find locates by searching nested controls too.
                    if (collection != null && collection.Count > 0)
                    {
                        if (this.ParentForm != null)
                        {
                            this.SetError(this.ParentForm.Controls.Find("nameTextBox", true)[0], Resources.NameExistsError, args);
                        }

                        return;
                    }

                    // validate account number
                    if (string.IsNullOrEmpty(this.txtPanelAccountNumber.Text))
                    {
                        // An empty account number is rejected before the length and digit checks.
                        this.SetError(this.txtPanelAccountNumber, Resources.PanelAccountNumberNotValidError, args);
                        return;
                    }

                    // The text box MaxLength is also 10. This check also covers text that reaches
                    // the box without typing.
                    if (this.txtPanelAccountNumber.Text.Length > 10)
                    {
                        this.SetError(this.txtPanelAccountNumber, Resources.PanelAccountNumberNotValidError, args);
                        return;
                    }

                    // The pattern is anchored only at the start, so it requires just the first
                    // character to be a digit. For example, "12" and "1A" both pass and "A1"
                    // fails.
                    var accRegEx = new Regex(@"^[0-9]");
                    if (!accRegEx.IsMatch(this.txtPanelAccountNumber.Text))
                    {
                        this.SetError(this.txtPanelAccountNumber, Resources.PanelAccountNumberNotValidError, args);
                        return;
                    }

                    // IP validation sets its own error and cancels the save. Here the method only
                    // has to stop.
                    if (this.IpAddressesNotValid(args))
                    {
                        return;
                    }

                    // validate command port
                    if (string.IsNullOrEmpty(this.txtCommandPort.Text))
                    {
                        this.SetError(this.txtCommandPort, Resources.CommandPortNotValidError, args);
                        return;
                    }

                    // Convert.ToInt32 throws on text that is not numeric. The catch below turns
                    // that into a cancelled save with no error mark on the box.
                    if (Convert.ToInt32(this.txtCommandPort.Text).IsWithin(1025, 65536))
                    {
                        this.SetError(this.txtCommandPort, Resources.CommandPortNotValidError, args);
                        return;
                    }

                    // validate alarm port
                    if (string.IsNullOrEmpty(this.txtAlarmPort.Text))
                    {
                        this.SetError(this.txtAlarmPort, Resources.AlarmPortNotValidError, args);
                        return;
                    }

                    // The alarm port is parsed and tested with the same IsWithin bounds as the
                    // command port.
                    if (Convert.ToInt32(this.txtAlarmPort.Text).IsWithin(1025, 65536))
                    {
                        this.SetError(this.txtAlarmPort, Resources.AlarmPortNotValidError, args);
                        return;
                    }

                    // validate alarm channel uniqueness
                    filter = "AlarmPort = ?";
                    // Alarm ports must be unique across stored panels. The filter is built the
                    // same way as the name check, excluding this panel's own ObjectID when it is
                    // not new.
                    filterParams = new object[] { this.txtAlarmPort.Text };
                    if (this.galaxyPanelObject.State != ObjectState.New)
                    {
                        filter = "AlarmPort = ? and ObjectID != ?";
                        filterParams = new object[] { this.txtAlarmPort.Text, this.galaxyPanelObject.ObjectID };
                    }

                    collection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyObjects.Panel), filter, filterParams) as DataServiceCollection;
                    if (collection != null && collection.Count > 0)
                    {
                        this.SetError(this.txtAlarmPort, Resources.AlarmPortNotUnique, args);
                        return;
                    }
                }

                // This copy runs only after every check above has passed, or directly for
                // templates. Each early return leaves the object as it was.
                this.galaxyPanelObject.PanelAccountNumber = this.txtPanelAccountNumber.Text;
                this.galaxyPanelObject.IPAddress = this.txtPanelIPAddress.Text;
                this.galaxyPanelObject.HostIPAddress = this.txtHostIPAddress.Text;
                this.galaxyPanelObject.AlarmPort = Convert.ToInt32(this.txtAlarmPort.Text);
                this.galaxyPanelObject.CommandPort = Convert.ToInt32(txtCommandPort.Text);

                // This field is assigned in both branches of the load handler, and both load the
                // stored value into the box, so without the rights the stored value is kept.
                if (maintenanceModeCheckBox != null)
                {
                    this.galaxyPanelObject.MaintenanceMode = maintenanceModeCheckBox.Checked;
                }
            }
            catch (Exception ex)
            {
                // Cancelling here stops the host from saving. The exception message goes to the
                // Windows event log and is not shown to the user.
                args.CancelArgs.Cancel = true;
                EventLog.WriteEntry("Galaxy Client: GalaxyPanelEditor.Saving() ", ex.Message);
            }
        }

        /// <summary>
        /// Returns true after the first failing IP check, once SetError has marked the box and
        /// cancelled the save. The panel address is checked for presence, format, uniqueness and a
        /// non-zero first octet, then the host address for presence, format and a non-zero first
        /// octet.
        /// </summary>
        private bool IpAddressesNotValid(SaveObjectEventArgs args)
        {
            if (!string.IsNullOrEmpty(txtPanelIPAddress.Text))
            {
                if (!this.regEx.IsMatch(this.txtPanelIPAddress.Text))
                {
                    this.SetError(
                        this.txtPanelIPAddress, Resources.IPAddressNotInValidFormatError, args);
                    return true;
                }
            }
            else
            {
                SetError(this.txtPanelIPAddress, Resources.IPAddressNotValidError, args);
                return true;
            }

            // Panel IP addresses must be unique among stored panels. For an existing panel, its
            // own record is excluded by ObjectID.
            var filter = "IPAddress = ?";
            object[] filterParams = { this.txtPanelIPAddress.Text };
            if (this.galaxyPanelObject.State != ObjectState.New)
            {
                filter = "IPAddress = ? and ObjectID != ?";
                filterParams = new object[] { this.txtPanelIPAddress.Text, this.galaxyPanelObject.ObjectID };
            }

            var collection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyObjects.Panel), filter, filterParams) as DataServiceCollection;
            if (collection != null && collection.Count > 0)
            {
                this.SetError(this.txtPanelIPAddress, Resources.IPAddressNotUnique, args);
                return true;
            }

            if (Convert.ToInt32(txtPanelIPAddress.Text.Split(new char[] { '.' }, 4)[0].Trim()) == 0)
            {
                this.SetError(this.txtPanelIPAddress, Resources.IPAddressNotValidError, args);
                return true;
            }

            // The host address is not checked for uniqueness, only for format and a non-zero first
            // octet.
            if (!string.IsNullOrEmpty(this.txtHostIPAddress.Text))
            {
                if (!this.regEx.IsMatch(this.txtHostIPAddress.Text))
                {
                    this.SetError(
                        this.txtHostIPAddress, Resources.IPAddressNotInValidFormatError, args);
                    return true;
                }
            }
            else
            {
                SetError(this.txtHostIPAddress, Resources.IPAddressNotValidError, args);
                return true;
            }

            if (Convert.ToInt32(txtHostIPAddress.Text.Split(new char[] { '.' }, 4)[0].Trim()) == 0)
            {
                this.SetError(this.txtHostIPAddress, Resources.IPAddressNotValidError, args);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks the control with the message and cancels the pending save. Callers return right
        /// after it, so at most one error is shown per attempt.
        /// </summary>
        private void SetError(Control control, string errorToShow, SaveObjectEventArgs args)
        {
            this.GalaxyPanelErrorProvider.SetError(control, errorToShow);
            args.CancelArgs.Cancel = true;
        }

        /// <summary>
        /// Clears error for controls
        /// </summary>
        private void ClearError()
        {
            // Clear removes every mark. The per-control calls after it pass null for the five
            // validated boxes.
            this.GalaxyPanelErrorProvider.Clear();
            this.GalaxyPanelErrorProvider.SetError(this.txtPanelAccountNumber, null);
            this.GalaxyPanelErrorProvider.SetError(this.txtHostIPAddress, null);
            this.GalaxyPanelErrorProvider.SetError(this.txtPanelIPAddress, null);
            this.GalaxyPanelErrorProvider.SetError(this.txtAlarmPort, null);
            GalaxyPanelErrorProvider.SetError(this.txtCommandPort, null);
        }
        #endregion


        /// <summary>
        /// Load data for client
        /// </summary>
        /// <param name="sender">Refrenece to object that was source of event</param>
        /// <param name="e">Reference to EventArgs object.</param>
        private void GalaxyPanelEditor_Load(object sender, EventArgs e)
        {
            // Any exception during load is logged and the rest of the setup is skipped, leaving
            // the editor partly initialized.
            try
            {
                // This order is needed. InitializeControls renames tabs by index 0 to 3, and
                // InitializeTriggersTab uses the triggers control. Both must run before
                // LoadTemplateEditor removes three tabs, or Controls[1] to Controls[3] would no
                // longer exist.
                this.InitializeControls();
                this.InitializeTriggersTab();

                if (this.galaxyPanelObject.Template)
                {
                    this.LoadTemplateEditor();
                }

                // New panels start with the host's enabled check box cleared.
                if (this.galaxyPanelObject.State == ObjectState.New)
                {
                    ((CheckBox)this.ParentForm.Controls.Find("enabledCheckBox", true)[0]).Checked = false;
                }

                if (this.galaxyPanelObject != null)
                {
                    // During synchronization, or after it has failed, every direct child control
                    // of each tab page is disabled, along with the host's name and description
                    // boxes. This matches the Saving handler, which refuses to save in these
                    // states.
                    if (this.galaxyPanelObject.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                    this.galaxyPanelObject.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed)
                    {
                        foreach (var tab in this.GalaxyPanelTabControl.TabPages)
                        {
                            foreach (var ctrl in ((TabPage)tab).Controls)
                            {
                                ((Control)ctrl).Enabled = false;
                            }
                        }
                        if (this.ParentForm != null)
                        {
                            this.ParentForm.Controls.Find("nameTextBox", true)[0].Enabled = false;
                            this.ParentForm.Controls.Find("descriptionTextBox", true)[0].Enabled = false;
                            // This changes only the behavior instance made by the last read of
                            // Behavior. A later read builds a fresh one with
                            // EnabledCheckBoxEnabled set back to true.
                            this.behavior.EnabledCheckBoxEnabled = false;
                        }
                    }
                }
                // Rights are checked against the type name of the registered client component for
                // GalaxyCCurePanel, together with this panel's ObjectKey.
                var clientComponent = ClientComponentsManager.GetComponent(typeof(GalaxyCCurePanel));
                var CPtype = clientComponent.GetType().ToString();
                // The check box is enabled only if the operator may run both the maintenance-on
                // and the maintenance-off action. If either is denied, the check box is disabled.
                // In both cases it is set to the panel's stored MaintenanceMode value.
                if (ClientComponentsManager.TheCurrentOperator.CanDo(
                           CPtype, MaintenanceModeOnExecutor.MenuID, this.galaxyPanelObject.ObjectKey) &&
                  ClientComponentsManager.TheCurrentOperator.CanDo(
                           CPtype, MaintenanceModeOffExecutor.MenuID, this.galaxyPanelObject.ObjectKey))
                {
                    // The string indexer looks up a direct child of the parent form by name. It
                    // returns null when there is none, and the "as" cast also yields null for a
                    // control that is not a CheckBox.
                    this.maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    if (maintenanceModeCheckBox != null)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(this.maintenanceModeCheckBox);

                        this.maintenanceModeCheckBox.Checked = galaxyPanelObject.MaintenanceMode;
                    }
                }
                else
                {
                    this.maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(this.maintenanceModeCheckBox);
                    if (maintenanceModeCheckBox != null)
                    {
                        this.maintenanceModeCheckBox.Checked = galaxyPanelObject.MaintenanceMode;
                    }
                }
            }
            catch (Exception ex)
            {
                // The load handler logs under its own source text, unlike the other handlers,
                // which name the method.
                EventLog.WriteEntry("Galaxy CCure Panel Client", ex.Message);
            }
        }

        #region Helper Methods
        /// <summary>
        /// Initialize controls for datasource
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                // The status boxes are read-only displays, so they are disabled before their tab
                // is labeled.
                this.DisableStatusControls();
                // The indexes follow the order in which the designer adds the tabs: configuration,
                // device info, status, then triggers.
                this.GalaxyPanelTabControl.Controls[0].Text = Resources.TabPanelConfigText;
                this.GalaxyPanelTabControl.Controls[1].Text = Resources.TabDeviceInfoText;
                this.GalaxyPanelTabControl.Controls[2].Text = Resources.TabStatusText;
                this.GalaxyPanelTabControl.Controls[3].Text = Resources.TabTriggersText;

                if (this.galaxyPanelObject != null)
                {
                    // The time is formatted with the invariant culture on a 12-hour clock with an
                    // AM/PM designator, so the day-month-year layout does not depend on the
                    // machine's locale.
                    txtLastSyncedTime.Text = this.galaxyPanelObject.LastSynchronizeTime.ToString("dd-MM-yyyy hh:mm:ss tt",CultureInfo.InvariantCulture);
                }

                this.lblPanelType.Text = Resources.LabelPanelTypeText;
                this.lblPanelAccountNumber.Text = Resources.LabelPanelAccountNumberText;
                this.lblIPAddress.Text = Resources.LabelIPAddressText;
                this.lblHostIPAddress.Text = Resources.LabelHostIPAddressText;
                lblAlarmPort.Text = Resources.LabelAlarmPortText;
                lblCommandPort.Text = Resources.LabelCommandPortText;
                this.lblDeviceSWVersion.Text = Resources.LabelDeviceSWVersionText;
                this.lblLastSyncedTime.Text = Resources.LabelLastSyncedTimeText;
                this.lblCommunicationStatus.Text = Resources.LabelCommunicationStatusText;
                lblAlarmChannelStatus.Text = Resources.LabelAlarmChannelStatusText;
                lblSynchronizationStatus.Text = Resources.LabelSynchronizationStatus;

                this.GalaxyPanelToolTipProvider.SetToolTip(this.txtPanelAccountNumber, Resources.TooltipPanelAccountNumberText);
                this.GalaxyPanelToolTipProvider.SetToolTip(this.txtPanelIPAddress, Resources.TooltipPanelIpAddressText);
                this.GalaxyPanelToolTipProvider.SetToolTip(this.txtHostIPAddress, Resources.TooltipHostIPAddressText);
                this.GalaxyPanelToolTipProvider.SetToolTip(this.txtCommandPort, Resources.TooltipPanelCommandPortText);
                this.GalaxyPanelToolTipProvider.SetToolTip(this.txtAlarmPort, Resources.TooltipPanelAlarmPortText);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Galaxy Client: GalaxyPanelEditor.InitializeControls() ", ex.Message);
            }
        }

        /// <summary>
        /// Delegate to initialize triggers tab for the client
        /// </summary>
        private void InitializeTriggersTab()
        {
            try
            {
                // Only these three status properties can be picked as trigger sources. Their
                // display text comes from resources.
                this.listTriggerProperty = new List<string>
                {
                    Resources.CommandChannelStatus,
                    Resources.AlarmChannelStatus,
                    Resources.SynchronizationStatus
                };
                this.actionControlTriggers.ValidProperties = this.listTriggerProperty;

                string filters;
                // A new panel has no stored ObjectID yet, so its triggers are limited to
                // non-template events not tied to any controller (ControllerID 0 or null).
                if (this.galaxyPanelObject.State == ObjectState.New)
                {
                    filters = "Template = 0 AND (ControllerID = 0 OR ControllerID IS NULL)";
                }
                else
                {
                    // For an existing panel, events tied to this panel's ObjectID are also
                    // allowed. For example, ObjectID 42 gives "ControllerID = 42 OR ControllerID
                    // IS NULL OR ControllerID = 0".
                    filters = string.Format(
                        "Template = 0 AND (ControllerID = {0} OR ControllerID IS NULL OR ControllerID = 0)",
                        this.galaxyPanelObject.ObjectID);
                }

                // Restricts the trigger actions to ActivateEvent objects that match the filter.
                // The filter has no placeholders, so the parameter array is empty.
                this.actionControlTriggers.AddActionConstraint(
                    typeof(ActivateEvent),
                    true,
                    filters,
                    new object[0],
                    false);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Galaxy Client: GalaxyPanelEditor.InitializeTriggersTab() ", ex.Message);
            }
        }

        /// <summary>
        /// Load Template editor for client
        /// </summary>
        private void LoadTemplateEditor()
        {
            // A template keeps only the configuration tab, because device info, status and
            // triggers apply only to a real panel.
            this.GalaxyPanelTabControl.TabPages.Remove(this.TabPageDeviceInfo);
            this.GalaxyPanelTabControl.TabPages.Remove(this.TabPageStatus);
            this.GalaxyPanelTabControl.TabPages.Remove(this.TabPageTriggers);
            // Throws when the parent form has no control with this name. The caller's catch then
            // logs the error and skips the rest of the load.
            this.ParentForm.Controls.Find("enabledCheckBox", true)[0].Visible = false;

            // The account number, both IP addresses and both ports, with their labels, end up
            // disabled, so a template keeps only the panel type and the host's name fields.
            this.lblPanelAccountNumber.Enabled = false;
            this.txtPanelAccountNumber.Enabled = false;

            this.lblIPAddress.Enabled = false;
            this.txtPanelIPAddress.Enabled = false;

            this.lblHostIPAddress.Enabled = false;
            this.txtHostIPAddress.Enabled = false;

            this.lblCommandPort.Enabled = false;
            this.txtAlarmPort.Enabled = false;

            this.lblAlarmPort.Enabled = false;
            this.txtCommandPort.Enabled = false;
        }

        /// <summary>
        /// Disable status controls for client
        /// </summary>
        private void DisableStatusControls()
        {
            // Labels are disabled together with their boxes so the whole status tab looks
            // read-only.
            this.lblCommunicationStatus.Enabled = false;
            this.txtCommandChannelStatus.Enabled = false;

            this.lblAlarmChannelStatus.Enabled = false;
            this.txtAlarmChannelStatus.Enabled = false;

            this.lblSynchronizationStatus.Enabled = false;
            this.txtSynchronizationStatus.Enabled = false;

        }
        #endregion
    }
}
