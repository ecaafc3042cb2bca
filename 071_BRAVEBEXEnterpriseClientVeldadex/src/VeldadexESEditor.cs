/*
 * A WinForms editor for one VeldadexCCUREES record, hosted by the client framework through the
 * interfaces it implements. The host assigns DataObject, which binds the designer's controls
 * through VeldadexESbindingSource. On Load the editor fills labels, the floor grid, the
 * disconnect-mode check boxes, the trigger action control and the host's maintenance-mode check
 * box. On Saving it checks the group number, the five IP addresses and the poll time, cancelling
 * on the first failure, and then copies the values that no binding carries into the record.
 * disconnectGlobalID and the loaded IP address fields are the state shared between the load, the
 * event handlers and the save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;


using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Client.Veldadex.Properties;
using BRAVEBEX.Enterprise.Objects.BelriBex;


// ReSharper disable once CheckNamespace
namespace BRAVEBEX.Enterprise.Client.Veldadex
{
	public partial class VeldadexESEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
	{
	    /// <summary>
	    /// Every trace line in this class is gated on this switch's TraceVerbose level.
	    /// </summary>
	    public static readonly TraceSwitch _VeldadexESClientTraceSwitch = new TraceSwitch("VeldadexES Integration", "VeldadexES Integration Trace switch");
	    /// <summary>
	    /// Shared by every editor instance; each catch block below writes its message here as an
	    /// Error entry.
	    /// </summary>
	    internal static ErrorLogger _errorHandler = new ErrorLogger(true);

	    /// <summary>
	    /// The record being edited, set through DataObject or KOCCUREES; most methods below read it
	    /// without a null check, so it must be set before Load fires.
	    /// </summary>
	    private VeldadexCCUREES _VeldadexCCUREES;
	    /// <summary>
	    /// Disconnect mode kept in step by the two floor check box handlers and the matrix
	    /// selection handler, and written to GlobalDisconnectedMaskID by Saving.
	    /// </summary>
	    private DOPDisconnectLock disconnectGlobalID;
	    /// <summary>
	    /// Looks up display strings by key for ToList, separately from the typed Resources class
	    /// used elsewhere.
	    /// </summary>
	    private readonly static ResourceManager Rm = new ResourceManager("BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources",
	                                                                     Assembly.GetExecutingAssembly());

	    private static Regex _regEx = new Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
	    /// <summary>
	    /// The host form's maintenance-mode check box, found by name during Load; it stays null if
	    /// the host form has no such control.
	    /// </summary>
	    private System.Windows.Forms.CheckBox maintenanceModeCheckBox;
        /// <summary>
        /// Created only at run time by the constructor and placed in groupBoxTriggers;
        /// InitializeTriggersTab configures it.
        /// </summary>
        private ActionControl _actioncontrolTriggers;
        /// <summary>
        /// Names of the record's status properties that the trigger control may offer, filled by
        /// InitializeTriggersTab.
        /// </summary>
        List<string> _listTriggerProperty;
        /// <summary>
        /// Each instance of this editor holds its own set.
        /// InitializeControlsValues fills them when this editor loads.
        /// </summary>
        private string loadedServerIPAddress, loadedBackupIPAddress, loadedServerCELIIPAddress, loadedServerDELIIPAddress, loadedServerEELIIPAddress;

		#region CrossFire Form Handling

		/// <summary>
		/// Reads and writes the same field as DataObject, but unlike DataObject's setter it does
		/// not rebind VeldadexESbindingSource.
		/// </summary>
		public VeldadexCCUREES KOCCUREES
		{
			get { return _VeldadexCCUREES; }
			set { _VeldadexCCUREES = value; }
		}

		/// <summary>
		/// Creates an instance of the VeldadexES Editor
		/// </summary>
		public VeldadexESEditor()
		{
			// InitializeComponent must run first because every statement after it uses the
			// controls it creates.
			InitializeComponent();
            LayoutControl();
            // The four primary and backup status boxes are marked as live data, and the trigger
            // control is built only when not in design mode.
            txtOnlineStatus.LiveData = true;
            txtBackupOnlineStatus.LiveData = true;
            txtEDAOnlineStatus.LiveData = true; //EDA workgroup
            txtEDABackupOnlineStatus.LiveData = true; //EDA workgroup
            if (!DesignMode)
            {
                _actioncontrolTriggers = new ActionControl();
                _actioncontrolTriggers.Dock = DockStyle.Fill;
                _actioncontrolTriggers.ActionFilterType = ActionFilterTypes.AllActions;
                _actioncontrolTriggers.EnablePropertyValueColumns = true;
                _actioncontrolTriggers.Resettable = false;
                groupBoxTriggers.Controls.Add(_actioncontrolTriggers);
            }
		}

        /// <summary>
        /// Builds one KeyValuePair per enum value, pairing its name with the string Rm finds under
        /// that name: a value named Open becomes ("Open", Rm.GetString("Open")).
        /// ResourceManager.GetString returns null for a missing key, so the second half can be
        /// null.
        /// </summary>
        public static IList ToList(Type type)
        {
            // A null type is rejected before Enum.GetValues is reached.
            if (type == null) { throw new ArgumentNullException("type"); }
            ArrayList list = new ArrayList();
#pragma warning disable 183
            foreach (Enum name in Enum.GetValues(type))
            {
                String disp = Rm.GetString(name.ToString());
                list.Add(new KeyValuePair<string, string>(name.ToString(), disp));
            }
#pragma warning restore 183
            return list;
        }

        /// <summary>
        /// Exemption group selection is limited to groups of Personnel objects, with single-object
        /// picking switched off. Both landing matrix selectors are limited to single objects.
        /// </summary>
        private void LayoutControl()
        {
            selectionControlPersonal.EnableObjectsButton = false;
            selectionControlPersonal.ObjectsEnabled = false;
            selectionControlPersonal.GroupWhereClause = "GroupType = '" + typeof(Personnel).FullName + "'";
            selectionControlPersonal.GroupsEnabled = true;
            selectionControlGlobalLandingMatrix.EnableGroupButton = false; //Now we are not enabling the group based selection
            selectionControlGlobalLandingMatrix.GroupsEnabled = false;
            selectionControlDisconnectGLM.EnableGroupButton = false; //Now we are not enabling the group based selection
            selectionControlDisconnectGLM.GroupsEnabled = false;
        }
        /// <summary> 
        /// This gives the properties of the form. 
        /// </summary> 
        public ClientComponentFormBehavior Behavior
        {
            // A new behavior object is built on each read, so changing the returned value has no
            // lasting effect on the editor.
            get
            {
                return new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = false,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = true,
                    ShowMaintenanceMode = true
                };

            }
        }		

		/// <summary> 
		/// This is the component's bindingsource. 
		/// </summary> 
		public BindingSource ComponentBindingSource
		{
			// The host uses this source; the designer binds the selection controls, group, poll
			// time, IP and status boxes to properties of the record through it.
			get { return VeldadexESbindingSource; }
		}

		/// <summary> 
		/// This is the component's error provider. 
		/// </summary> 
		public ErrorProvider ComponentErrorProvider
		{
			get { return VeldadexESerrorProvider; }
		}

		/// <summary> 
		/// This is the component's help provider. 
		/// </summary> 
		public HelpProvider ComponentHelpProvider
		{
			get { return VeldadexEShelpProvider; }
		}

		/// <summary> 
		/// This is the component's tooltip. 
		/// </summary> 
		public ToolTip ComponentToolTip
		{
			get { return VeldadexEStoolTip; }
		}

		/// <summary> 
		/// This is DataObject for the current component. 
		/// </summary> 
		public IDataServiceObject DataObject
		{
			get { return _VeldadexCCUREES; }
			// The as cast leaves the field null for any object that is not a VeldadexCCUREES,
			// while the binding source still receives the object as given.
			set
			{
                _VeldadexCCUREES = value as VeldadexCCUREES;
				VeldadexESbindingSource.DataSource = value;
			}
		}

		public string HelpKeyWord
		{
			get
			{
				return "Chapter3\\Veldadex_Elevator_System_DB.htm";
			}
		}

		/// <summary>
		/// The Namespace or relitive path of the help file
		/// </summary>
		public string HelpNameSpace
		{
			get
			{
				return "help\\VELDADEX.chm";
			}
		}

		/// <summary>
		/// Cancel and save-complete notifications only write a trace line.
		/// </summary>
		public void Canceled(object sender, EventArgs args)
		{
			Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: VeldadexESEditor.Canceled()"));
		}

		public void Saved(object sender, SaveObjectEventArgs args)
		{
			Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: VeldadexESEditor.Saved()"));
		}

		/// <summary>
		/// Host hook called before the record is stored; setting args.CancelArgs.Cancel stops the
		/// save.
		/// </summary>
		public void Saving(object sender, SaveObjectEventArgs args)
		{
			try
			{
				Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: VeldadexESEditor.Saving()"));
				// Clears marks left by an earlier attempt, so the error provider shows only this
				// attempt's failures.
				ClearErrors();
                // Each validator returns at its first failure, so later checks do not run and only
                // the first failing field is marked.
                if (!ValidateGroupID()) { args.CancelArgs.Cancel = true; return; }
                if (!ValidatePrimaryAndSecondaryIpAddress()) { args.CancelArgs.Cancel = true; return; }
                if (!ValidatePollTime()) { args.CancelArgs.Cancel = true; return; }
                // When Open or Lock is chosen, the specific disconnected landing matrix ID is
                // reset to 0 so no matrix stays attached.
                if (checkFloorLock.Checked || checkFloorOpen.Checked) _VeldadexCCUREES.GlobalDisconnectedLandingMatrixID =0;
				// The regex checks above let only digit strings reach this point, for example "07"
				// parses to 7 and "12" to 12.
				_VeldadexCCUREES.GroupID = int.Parse(txtGroupId.Text);
                _VeldadexCCUREES.PollTime = int.Parse(txtPolltime.Text);
				_VeldadexCCUREES.GlobalDisconnectedMaskID = disconnectGlobalID;
                // Without the host form's check box the stored maintenance mode is kept.
                if (maintenanceModeCheckBox != null) _VeldadexCCUREES.MaintenanceMode = maintenanceModeCheckBox.Checked;
                // The COP and DOP check boxes have no data binding, so their state is copied to
                // the record by hand.
                _VeldadexCCUREES.SendToCOP = chkSendToCOP.Checked;
                _VeldadexCCUREES.SendToDOP = chkSendToDOP.Checked;
			}
			catch (Exception ex)
			{
				// Any exception, including a parse failure, is logged and cancels the save rather
				// than propagating to the host.
				String sErrMsg =String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESEditor.Saving().  Exception Details: {0}", ex.Message);
				_errorHandler.WriteLogEntry(sErrMsg, EventLogEntryType.Error);
				Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, sErrMsg);
				args.CancelArgs.Cancel = true;
			}
		}

        /// <summary>
        /// Accepts 1 to 30 with an optional leading zero: "5", "05", "30" and "030" pass, while
        /// "0", "31" and an empty box fail with the same message.
        /// </summary>
        private bool ValidateGroupID()
        {
            if (!string.IsNullOrEmpty(txtGroupId.Text))
            {
                //Groupid can b from 1==>30
                bool matchGroupId = Regex.IsMatch(txtGroupId.Text, @"^(0?[1-9]|0?1[0-9]|0?2[0-9]|0?3[0])$");
                if (!matchGroupId)
                {
                    VeldadexESerrorProvider.SetError(txtGroupId, Resources.Veldadex_GroupNumberValidate);
                    return false;
                }
                else
                    return true;
            }
            else
            {
                VeldadexESerrorProvider.SetError(txtGroupId, Resources.Veldadex_GroupNumberValidate);
                return false;
            }
        }
        /// <summary>
        /// Each argument array repeats one box's text five times to fill the five placeholders of
        /// the query in ValidateIPAddAgainstDB, so a stored record that has that address in any of
        /// its five address columns counts as a duplicate.
        /// </summary>
        private bool ValidatePrimaryAndSecondaryIpAddress()
        {
            try
            {
                Object[] objectArgArray = new Object[] { txtServerIPAddress.Text, txtServerIPAddress.Text, txtServerIPAddress.Text, txtServerIPAddress.Text, txtServerIPAddress.Text};
                Object[] objectArgArrayMaster = new Object[] { txtBackupIPAddress.Text, txtBackupIPAddress.Text, txtBackupIPAddress.Text, txtBackupIPAddress.Text, txtBackupIPAddress.Text };
                Object[] objectArgArrayServerC = new Object[] { txtServerCIPAddress.Text, txtServerCIPAddress.Text, txtServerCIPAddress.Text, txtServerCIPAddress.Text, txtServerCIPAddress.Text };
                Object[] objectArgArrayServerD = new Object[] { txtServerDIPAddress.Text, txtServerDIPAddress.Text, txtServerDIPAddress.Text, txtServerDIPAddress.Text, txtServerDIPAddress.Text };
                Object[] objectArgArrayServerE = new Object[] { txtServerEIPAddress.Text, txtServerEIPAddress.Text, txtServerEIPAddress.Text, txtServerEIPAddress.Text, txtServerEIPAddress.Text };
                bool bIpAddressCtrl = true;
                // The address checks run only for records in the Dirty, New or Copy state; any
                // other state passes without a query.
                if (_VeldadexCCUREES.State == ObjectState.Dirty ||
                          _VeldadexCCUREES.State == ObjectState.New ||
                          _VeldadexCCUREES.State == ObjectState.Copy)
                {

                    // All five boxes are checked, none skipped after a failure, so every bad
                    // address gets its own error mark before the single result is returned.
                    if (!ValidateCustomIPAddressForUnchanged(txtServerIPAddress, objectArgArray))
                        bIpAddressCtrl = false;

                    if (!ValidateCustomIPAddressForUnchanged(txtBackupIPAddress, objectArgArrayMaster))
                        bIpAddressCtrl = false;

                    if (!ValidateCustomIPAddressForUnchanged(txtServerCIPAddress, objectArgArrayServerC))
                        bIpAddressCtrl = false;

                    if (!ValidateCustomIPAddressForUnchanged(txtServerDIPAddress, objectArgArrayServerD))
                        bIpAddressCtrl = false;

                    if (!ValidateCustomIPAddressForUnchanged(txtServerEIPAddress, objectArgArrayServerE))
                        bIpAddressCtrl = false;
                    return bIpAddressCtrl;
                }
                return true;
            }
            catch (Exception ex)
            {
                String sErrMsg = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESEditor.ValidatePrimaryAndSecondaryIpAddress().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(sErrMsg, EventLogEntryType.Error);
                Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, sErrMsg);
                return false;
            }
        }
        /// <summary>
        /// Runs the format and duplicate checks only when the box differs from the given stored
        /// value; an unchanged value passes.
        /// </summary>
        private bool ValidateCustomIPAddressNewModified(string veldadexIPAddressObject, System.Windows.Forms.TextBox ipAddTextBox, object[] objectArgArray)
        {
            if (veldadexIPAddressObject != ipAddTextBox.Text)
                return ValidateIPAddAgainstDB(ipAddTextBox, objectArgArray);
            else return true;
        }
        private bool ValidateCustomIPAddressForUnchanged(System.Windows.Forms.TextBox ipAddTextBox, object[] objectArgArray)
        {
            if (loadedServerIPAddress == ipAddTextBox.Text)
                return true;
            if (ipAddTextBox.Text == loadedBackupIPAddress || ipAddTextBox.Text == loadedServerCELIIPAddress ||
                ipAddTextBox.Text == loadedServerDELIIPAddress || ipAddTextBox.Text == loadedServerEELIIPAddress)
                return true;
            return ValidateIPAddAgainstDB(ipAddTextBox, objectArgArray);
        }

        private bool ValidateIPAddAgainstDB(System.Windows.Forms.TextBox ipAddTextBox, object[] objectArgArray)
        {
            bool match = _regEx.IsMatch(ipAddTextBox.Text);
            // An empty box is not flagged as malformed; a non-empty box that fails the pattern is
            // marked and stops here without a query.
            if(!string.IsNullOrEmpty(ipAddTextBox.Text)&& !match)

            {
                VeldadexESerrorProvider.SetError(ipAddTextBox, Resources.Veldadex_ValidIPAddress);
                return false;
            }

            // The query still runs for an empty box, but the duplicate test below also needs a
            // pattern match, so an empty box always passes.
            IDataServiceCollection dscNonOnlineDevice = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREES),
               "ServerIPAddress = ? or BackupIPAddress = ? or ServerCELIIPAddress = ? or ServerDELIIPAddress = ? or ServerEELIIPAddress = ?", objectArgArray) as IDataServiceCollection;
            // Any stored record using this address in one of the five columns marks the box as a
            // duplicate.
            if ((match) && dscNonOnlineDevice != null && dscNonOnlineDevice.Count > 0)
            {
                VeldadexESerrorProvider.SetError(ipAddTextBox, Resources.Veldadex_IpDuplicacy);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails only when no matrix is chosen, that is, the selection text is empty and the list
        /// holds nothing, and neither Open nor Lock is checked.
        /// </summary>
        private bool ValidateDisconnectMask()
        {
            if ((string.IsNullOrEmpty(selectionControlDisconnectGLM.SelectedText.Text) && selectionControlDisconnectGLM.SelectedList.Count == 0) && (!checkFloorOpen.Checked && !checkFloorLock.Checked))
            {
                VeldadexESerrorProvider.SetError(selectionControlDisconnectGLM, Resources.Veldadex_KioskDLMValidate);
                return false;
            }
            return true;
        }
        private bool ValidatePollTime()
        {
            if (!string.IsNullOrEmpty(txtPolltime.Text))
            {
                //Pollingtime can b from 5==>15
                bool match = Regex.IsMatch(txtPolltime.Text, @"^(0?[5-9]|1[0-5])$");
                if (!match)
                {
                    VeldadexESerrorProvider.SetError(txtPolltime, Resources.Veldadex_HeartBeatInterval);
                    return false;
                }
                else
                    return true;
            }
            else
            {
                VeldadexESerrorProvider.SetError(txtPolltime, Resources.Veldadex_HeartBeatInterval);
                return false;
            }
        }
		#endregion

		#region Private Control Methods

		/// <summary>
		/// The record must already be assigned here, since the steps below read it without a null
		/// check.
		/// </summary>
		private void VeldadexESEditor_Load(object sender, EventArgs e)
		{
			try
			{
                if (_VeldadexCCUREES.Template)
                    LoadTemplateEditor();

				// InitializeControls captures the loaded IP addresses and fills the floor grid
				// before the disconnect state and triggers are set up.
				InitializeControls();
                // This runs after InitializeControls so the stored disconnect mode overrides any
                // state the check box handlers leave behind.
                SetGlobalDisconnectMaskID();
                InitializeTriggersTab();
                // Any exception in these steps is caught below and logged, so Load finishes
                // quietly and the later steps are skipped.
                IClientComponent clientComponent = ClientComponentsManager.GetComponent(typeof(VeldadexCCUREES));

                // The host's maintenance-mode check box is enabled only when the current operator
                // may both switch maintenance mode on and switch it off for this object.
                if (LanneDex.CrossFire.Client.Core.ClientComponentsManager.TheCurrentOperator.CanDo(clientComponent.GetType().ToString(), LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOnExecutor.MenuID, _VeldadexCCUREES.ObjectKey)
                    && LanneDex.CrossFire.Client.Core.ClientComponentsManager.TheCurrentOperator.CanDo(clientComponent.GetType().ToString(), LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOffExecutor.MenuID, _VeldadexCCUREES.ObjectKey))
                {
                    // Only the host form's top-level Controls collection is searched, by the name
                    // "checkBoxMaintenanceMode".
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;

                    if (maintenanceModeCheckBox != null)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(maintenanceModeCheckBox);
                        maintenanceModeCheckBox.Checked = _VeldadexCCUREES.MaintenanceMode;
                    }
                }
                else
                {

                    // Without both rights the check box is disabled but still shows the stored
                    // maintenance mode.
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
                    if (maintenanceModeCheckBox != null)
                    {
                        maintenanceModeCheckBox.Checked = _VeldadexCCUREES.MaintenanceMode;
                    }
                }
                // COP and DOP have no binding, so the stored flags are pushed into the check boxes
                // here and read back in Saving.
                chkSendToCOP.Checked = _VeldadexCCUREES.SendToCOP;
                chkSendToDOP.Checked = _VeldadexCCUREES.SendToDOP;
			}
			catch (Exception ex)
			{
				String sErrMsg = String.Format(CultureInfo.InvariantCulture, "Exception: VeldadexESEditor.VeldadexESEditor_Load().  Exception Details: {0}", ex.Message);
				
				_errorHandler.WriteLogEntry(sErrMsg, EventLogEntryType.Error);
				Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, sErrMsg);
			}
		}

        private void LoadTemplateEditor()
        {
        }

		private void InitializeControls()
		{
			try
			{
				Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: VeldadexESEditor.InitializeControls()"));
                // A new record starts disabled.
                if (_VeldadexCCUREES.State == ObjectState.New)
                    _VeldadexCCUREES.Enabled = false;
                lblServerIPAddress.Text = Resources.Veldadex_lblServerIPAddress;
                lblMasterIPAddress.Text = Resources.Veldadex_lblBackupIPAddress;
                // Several label texts below reuse the server IP address resource strings rather
                // than keys of their own.
                lblOnlineStatus.Text = Resources.Veldadex_lblServerIPAddress;
				lblBackupIPAddress.Text = Resources.Veldadex_lblBackupIPAddress;
                lblPollTime.Text = Resources.Veldadex_lblPollTime;
                lblGlobalLandingMatrix.Text = Resources.Veldadex_lblLandingMatrix;
                lblDisconnectGLM.Text = Resources.Veldadex_lblDisconnectedLandingMatrix;
                grdClmnLandingIndex.HeaderText = Resources.Veldadex_LandingIndex;
                grdClmnLandingName.HeaderText = Resources.Veldadex_LandingName;
                tabGeneralPage.Text = Resources.Veldadex_TAB_General;
                tabLandingPage.Text = Resources.Veldadex_Landing;
                tabTriggerPage.Text = Resources.Veldadex_Triggers;
                tabStatusPage.Text = Resources.Veldadex_Status;
                checkFloorOpen.Text = Resources.Veldadex_CheckOpen;
                checkFloorLock.Text = Resources.Veldadex_CheckLock;
                lblGroupId.Text = Resources.Veldadex_lblGroupNumber;
                grpELI.Text = Resources.VELDADEX_CommunicationStatus;
                tabOverride.Text = Resources.Veldadex_Override;
                lblEG.Text = Resources.Veldadex_ExemptionGroup;
                lblNoOfFloors.Text = Resources.Veldadex_NoOfFloors;
                lblCIPAddress.Text = Resources.Veldadex_lblCServerIPAddress;
                lblDIPAddress.Text = Resources.Veldadex_lblDServerIPAddress;
                lblEIPAddress.Text = Resources.Veldadex_lblEServerIPAddress;
                lblConlineStatus.Text = Resources.Veldadex_lblCServerIPAddress;
                lblDonlineStatus.Text = Resources.Veldadex_lblDServerIPAddress;
                lblEonlineStatus.Text = Resources.Veldadex_lblEServerIPAddress;
                // The second set of assignments to lblServers, lblELICommStatus and
                // lblRCGIFCommStatus a few lines below replaces these, so only those later strings
                // are shown.
                lblServers.Text = Resources.Veldadex_lblCOnlineStatus;
                lblELICommStatus.Text = Resources.Veldadex_lblDOnlineStatus;
                lblRCGIFCommStatus.Text = Resources.Veldadex_lblEOnlineStatus;
                chkSendToCOP.Text = Resources.VELDADEX_SendToCOP;
                chkSendToDOP.Text = Resources.VELDADEX_SendToDOP;
                lblServers.Text = Resources.Veldadex_Servers;
                lblELICommStatus.Text = Resources.Veldadex_ELIStatus;
                lblRCGIFCommStatus.Text = Resources.Veldadex_RCGIFStatus;
                tabMaskPage.Text = Resources.Veldadex_Tab_Mask;
                // This replaces the range set in InitializeComponent with 0 to 255.
                numForFloors.Minimum = Decimal.Zero;
                numForFloors.Maximum = new Decimal(new int[] { 255, 0, 0, 0 });
                // This captures the loaded addresses used by ValidateCustomIPAddressForUnchanged,
                // so it has to run before any save is validated.
                InitializeControlsValues();

                VeldadexEStoolTip.SetToolTip(txtServerIPAddress, Resources.Veldadex_ServerIPAddressToolTipText);
                // The poll time box is given the group number tooltip text.
                VeldadexEStoolTip.SetToolTip(txtPolltime, Resources.Veldadex_GroupNumberToolTipText);
                VeldadexEStoolTip.SetToolTip(txtBackupIPAddress, Resources.Veldadex_BackupIPAddressToolTipText);
                VeldadexEStoolTip.SetToolTip(txtGroupId, Resources.Veldadex_GroupNumberToolTipText);
                VeldadexEStoolTip.SetToolTip(selectionControlPersonal, Resources.Veldadex_ExemptioGroupToolTip);
                // Load the collection of Veldadex ES floors
                LoadFloorMap();
	        }
			catch (Exception ex)
			{
				String sErrMsg = String.Format(CultureInfo.InvariantCulture, "Exception: VeldadexESEditor.InitializeControls().  Exception Details: {0}", ex.Message);
				
				_errorHandler.WriteLogEntry(sErrMsg, EventLogEntryType.Error);
				Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, sErrMsg);
			}
		}
        /// <summary>
        /// Stored values as they were at load time; user edits through the bound text boxes do not
        /// change these copies.
        /// </summary>
        private void InitializeControlsValues()
        {
            loadedServerIPAddress = _VeldadexCCUREES.ServerIPAddress;
            loadedBackupIPAddress = _VeldadexCCUREES.BackupIPAddress;
            loadedServerCELIIPAddress = _VeldadexCCUREES.ServerCELIIPAddress;
            loadedServerDELIIPAddress = _VeldadexCCUREES.ServerDELIIPAddress;
            loadedServerEELIIPAddress = _VeldadexCCUREES.ServerEELIIPAddress;
        }
        private void InitializeTriggersTab()
        {
            try
            {
                Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: VeldadexES.InitializeTriggersTab()"));
                // The trigger control may offer only these ten status properties: the primary,
                // backup and C, D and E server statuses, plus their five EDA counterparts.
                _listTriggerProperty = new List<string>();
                _listTriggerProperty.Add(Resources.CommunicationStatus);
                _listTriggerProperty.Add(Resources.BackupCommunicationStatus);
                _listTriggerProperty.Add(Resources.ServerCELICommStatus);
                _listTriggerProperty.Add(Resources.ServerDELICommStatus);
                _listTriggerProperty.Add(Resources.ServerEELICommStatus);
                _listTriggerProperty.Add(Resources.EDAPrimaryCommunicationStatus);//EDA workgroup
                _listTriggerProperty.Add(Resources.EDABackupCommunicationStatus);//EDA workgroup
                _listTriggerProperty.Add(Resources.ServerEDACCommunicationStatus);//EDA workgroup
                _listTriggerProperty.Add(Resources.ServerEDADCommunicationStatus);//EDA workgroup
                _listTriggerProperty.Add(Resources.ServerEDAECommunicationStatus);//EDA workgroup
                    _actioncontrolTriggers.ValidProperties = _listTriggerProperty;
                string whereClause;
                object[] whereArgs = new object[0];
                // A new record has no ObjectID yet, so only ActivateEvent actions with no
                // controller (0 or null) are offered. A saved record also gets events whose
                // ControllerID matches its ObjectID.
                if (_VeldadexCCUREES.State == ObjectState.New)
                    whereClause = "Template = 0 AND (ControllerID = 0 OR ControllerID IS NULL)";

                else
                {
                    whereClause = "Template = 0 AND (ControllerID = ? OR ControllerID IS NULL OR ControllerID = 0)";
                    whereArgs = new object[] { _VeldadexCCUREES.ObjectID };
                }

                _actioncontrolTriggers.AddActionConstraint(typeof(LanneDex.CrossFire.Client.Actions.ActivateEvent), true, whereClause, whereArgs, false);

            }
            catch (Exception ex)
            {

                String strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESEditor.InitializeTriggersTab().  Exception Details: {0}", ex.Message);

                _errorHandler.WriteLogEntry(strMessage, EventLogEntryType.Error);
                Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, strMessage);
            }
        }

		/// <summary>
		/// Removes every error mark this editor's provider holds; a failure here is only logged.
		/// </summary>
		private void ClearErrors()
		{
			try
			{
				Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.ClearErrors()"));
				VeldadexESerrorProvider.Clear();
			}
			catch (Exception ex)
			{
				String sErrMsg = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESEditor.ClearErrors().  Exception Details: {0}", ex.Message);
				
				_errorHandler.WriteLogEntry(sErrMsg, EventLogEntryType.Error);
				Trace.WriteLine(_VeldadexESClientTraceSwitch.TraceVerbose, sErrMsg);
			}
		}

		#endregion

		#region Required designer code
		
		#region ISupportedCommonTabs Members

		/// <summary>
		/// A new array holding one StateImagesPage is returned on each read.
		/// </summary>
		public ICommonTab[] CommonTabs
		{
			get { return new ICommonTab[]{new StateImagesPage()}; }
		}

		/// <summary>
		/// Exposes the designer's tab control so the host can add its common tabs.
		/// </summary>
		public TabControl CrossfireControlTabControl
		{
			get { return this.tabES; }
		}
		#endregion

		#endregion

	    /// <summary>
	    /// Fills the landing grid with one read-only row per floor record whose ElevatorGUID equals
	    /// this record's GUID, giving the landing index as text and the floor name.
	    /// </summary>
	    private void LoadFloorMap()
	    {
	        try
	        {
	            String strWhereClause = "ElevatorGUID = ?";
	            Object[] objectArgArray = new Object[] { _VeldadexCCUREES.GUID };

	            DataServiceCollection veldadexFloorList =
	                    LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
	                        typeof (VeldadexCCUREFloor), strWhereClause, objectArgArray) as DataServiceCollection;

	            // The rows are collected into an array first and then added to the grid in a
	            // second pass.
	            object[] floorMapList = new object[veldadexFloorList.Count];
	            int floorMapListIndex = 0;

	            foreach (VeldadexCCUREFloor objFloor in veldadexFloorList)
	            {
	                object[] objLanding = {objFloor.LandingIndex.ToString(), objFloor.Name};

	                floorMapList[floorMapListIndex++] = objLanding;
	            }
	            foreach (object[] lof in floorMapList)
	                dataGridViewFloorMapping.Rows.Add(lof);
	            // The collection is disposed only on success; an exception before this line skips
	            // it.
	            veldadexFloorList.Dispose();
	        }
	        catch (DataServiceException exDataService)
	        {
	            string strErrMsg = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exDataService.Message);

	            // Data service errors go up to InitializeControls, whose catch logs them; other
	            // exceptions are stopped below and do not propagate.
	            throw exDataService;
	        }
	        catch (Exception ex)
	        {
	            string strErrMsg = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
	        }
	    }

        /// <summary>
        /// Checking Open selects open mode, clears Lock and drops any chosen matrix. Unchecking
        /// Lock fires that box's handler, which sees Open still checked and leaves the mode as
        /// Open.
        /// </summary>
        private void checkFloorOpen_CheckedChanged(object sender, EventArgs e)
        {
            if (checkFloorOpen.Checked)
            {
                disconnectGlobalID = DOPDisconnectLock.Open;
                checkFloorLock.Checked = false;
                selectionControlDisconnectGLM.SelectedText.Text ="";
                selectionControlDisconnectGLM.SelectedList.Clear();
                return;
            }
            
            // Unchecking the last of the two boxes returns the mode to Specific.
            if (false == checkFloorLock.Checked && false == checkFloorOpen.Checked)
            {
                disconnectGlobalID = DOPDisconnectLock.Specific;
            }
        }

        /// <summary>
        /// Mirrors the Open handler: checking Lock selects lock mode, clears Open and the matrix
        /// selection. With both boxes clear, the mode falls back to Specific.
        /// </summary>
        private void checkFloorLock_CheckedChanged(object sender, EventArgs e)
        {

            if (checkFloorLock.Checked)
            {
                disconnectGlobalID = DOPDisconnectLock.Lock;
                checkFloorOpen.Checked = false;
                selectionControlDisconnectGLM.SelectedText.Text = "";
                selectionControlDisconnectGLM.SelectedList.Clear();
                return;
            }

            if (false == checkFloorLock.Checked && false == checkFloorOpen.Checked)
            {
                disconnectGlobalID = DOPDisconnectLock.Specific;
            }
        }
        private void SetGlobalDisconnectMaskID()
        {
            try
            {

                // Setting Checked fires the matching handler, which sets disconnectGlobalID and
                // clears the matrix selection box.
                if (DOPDisconnectLock.Open == _VeldadexCCUREES.GlobalDisconnectedMaskID)
                {
                    checkFloorOpen.Checked = true;
                }
                else if (DOPDisconnectLock.Lock == _VeldadexCCUREES.GlobalDisconnectedMaskID)
                {
                    checkFloorLock.Checked = true;
                }
                // The stored value is copied last, so it overrides what the handlers set; a stored
                // Specific leaves both boxes unchecked.
                disconnectGlobalID = _VeldadexCCUREES.GlobalDisconnectedMaskID;
            }

            catch (DataServiceException exDataService)
            {
                string strErrMsg = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exDataService.Message);

                throw exDataService;
            }
            catch (Exception ex)
            {
                string sErrMsg = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Accepting at least one matrix switches to Specific mode and clears both floor boxes;
        /// their handlers then both see nothing checked and also set Specific.
        /// </summary>
        private void selectionControlDisconnectGLM_AcceptHandler(object sender, EventArgs e)
        {
            if (selectionControlDisconnectGLM.SelectedList.Count > 0)
            {
                disconnectGlobalID = DOPDisconnectLock.Specific;
                checkFloorOpen.Checked = false;
                checkFloorLock.Checked = false;
            }
        }

        /// <summary>
        /// Lets through only digits, (char)8 backspace and (char)46 '.'. Setting Handled on any
        /// other key keeps it out of the box, so "a" or "-" is dropped while typing.
        /// </summary>
        private void ValidateIPAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(e.KeyChar >= '0' && e.KeyChar <= '9'))
            {
                if ((!(e.KeyChar == 8)) && (!(e.KeyChar == 46)))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
