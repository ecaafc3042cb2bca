/*
 * Edits one OTISCCUREES record for the host client framework, which hands the record in through
 * DataObject; that assignment stores it in _OTISCCUREES and points the binding source at it. The
 * record must be set before the Load event, because the Load handler fills the device type combo
 * box, both IP boxes, the floor grid, the trigger action control and the maintenance mode check
 * box from it. When the host raises Saving, ValidatePrimaryAndSecondaryIpAddress runs first. It
 * checks the shape of each address and looks for the address on other OTISCCUREES records and on
 * OTISCCUREDOP records keyed by values GetKioskDetails derives from the octets. Any failure marks
 * the offending box and cancels the save; otherwise the control values are copied into the record.
 * The first combo entry (index 0) is the only choice that turns on the backup address, and
 * validation and the device type handler both key off that same index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.NavigationFramework;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects;
namespace BRAVEBEX.Enterprise.Client.OTIS
{
    /// <summary>
    /// OTISES Editor, defines the UI and bindings for the OTISES datastore object.
    /// </summary>
    public partial class OTISESEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        #region Private seed data

    
        /// <summary>
        /// The record being edited, shared by nearly every method here; it is set through
        /// DataObject or KOCCUREES and is read without null checks in the load, validation and save
        /// paths, whose catch blocks log the resulting exception.
        /// </summary>
        OTISCCUREES _OTISCCUREES;
        /// <summary>
        /// Represents the trace switch of the OTISES integration.
        /// </summary>
        public static readonly TraceSwitch _OTISESClientTraceSwitch = new TraceSwitch("OTISES Integration", "OTISES Integration Trace switch");
        ///<summary>
        ///Represents the error handler delegate.
        ///</summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);
        /// <summary>
        /// Represent the maintenance model check box.
        /// </summary>
        private System.Windows.Forms.CheckBox maintenanceModeCheckBox = null;
        ///<summary>
        /// Represents the actioncontrol to add Triggers.
        ///</summary>
        private ActionControl _actioncontrolTriggers = null;
        ///<summary>
        ///Represents the list of trigger properties.
        ///</summary>
        private List<string> _listTriggerProperty;
        #endregion



        #region General


        /// <summary>
        /// Get and sets the OTISES data object.
        /// </summary>
        public OTISCCUREES KOCCUREES
        {
            get { return _OTISCCUREES; }
            set { _OTISCCUREES = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public OTISESEditor()
        {
            // The designer setup must run first, so that LayoutControl below can overwrite the
            // selection control settings the designer assigned.
            InitializeComponent();
            LayoutControl();
            // Both status boxes are bound in the designer to the CommunicationStatus and
            // BackupCommunicationStatus properties of the binding source.
            txtOnlineStatus.LiveData = true;
            txtBackupOnlineStatus.LiveData = true;
            if (!DesignMode)
            {
                // The action control is created here rather than in the designer and fills the
                // triggers group box; InitializeTriggersTab later gives it its valid properties
                // and its event filter, so that method relies on this instance existing.
                _actioncontrolTriggers = new ActionControl();
                _actioncontrolTriggers.Dock = DockStyle.Fill;
                // The flag value is cast directly to the enum and is kept exactly as written.
                _actioncontrolTriggers.ActionFilterType = (ActionFilterTypes)0xFFFF;
                _actioncontrolTriggers.EnablePropertyValueColumns = true;
                _actioncontrolTriggers.Resettable = false;
                groupBoxTriggers.Controls.Add(_actioncontrolTriggers);
            }
        }
        /// <summary>
        /// Prepares the control for displaying.
        /// </summary>
        private void LayoutControl()
        {
            // Replaces the designer's WhereClause of Template=0 and its GroupsEnabled=false, so
            // the exemption group picker offers Group objects whose GroupType is the full type
            // name of Personnel, for example "GroupType =
            // 'LanneDex.NextGen.Common.SecurityObjects.Personnel'".
            selectionControlPersonal.ObjectType = typeof(LanneDex.CrossFire.Common.Objects.Group);
            selectionControlPersonal.WhereClause = "GroupType = '" + typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel).FullName + "'";
            selectionControlPersonal.GroupsEnabled = true;
        }
        /// <summary>
        /// Gets the component behaviors.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new behavior object is built on every read, so changing the returned instance
                // has no effect on later reads.
                ClientComponentFormBehavior bh = new ClientComponentFormBehavior();
                bh.ShowDefaultControls = true;
                bh.ShowToolBar = true;
                bh.ShowSaveAndNew = false;
                bh.PartitionEnabled = false;
                bh.Sizable = false;
                bh.ShowCreateCopy = false;
                bh.EnabledCheckBoxEnabled = true;
                // Showing the maintenance mode check box on the host form is what lets the Load
                // handler find "checkBoxMaintenanceMode" among the parent form's controls.
                bh.ShowMaintenanceMode = true;

                return bh;
            }
        }
        /// <summary>
        /// Gets the component binding source.
        /// </summary>
        public System.Windows.Forms.BindingSource ComponentBindingSource
        {
            get { return OTISESbindingSource; }
        }
        /// <summary>
        /// Gets the component error provider.
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get { return OTISESerrorProvider; }
        }
        /// <summary>
        /// Gets the component help provider.
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get { return OTISEShelpProvider; }
        }
        /// <summary>
        /// Gets the component tool tip.
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get { return OTISEStoolTip; }
        }
        /// <summary>
        /// Gets and sets the data object.
        /// </summary>
        public LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceObject DataObject
        {
            get
            {
                // Returns the stored record, which is null if the assigned value was not an
                // OTISCCUREES.
                return _OTISCCUREES;
            }
            set
            {
                // The as cast yields null for any other type, while the binding source on the next
                // line still receives the original value; this replaces the type-only DataSource
                // and the ObjectKey filter the designer set up.
                _OTISCCUREES = value as OTISCCUREES;
                OTISESbindingSource.DataSource = value;
            }
        }
        /// <summary>
        /// Gets the help key word for this component.
        /// </summary>
        public string HelpKeyWord
        {
            // Topic name looked up inside the compiled help file given by HelpNameSpace.
            get { return "OTIS_Elevator_System_DB.htm"; }
        }
        /// <summary>
        /// Gets the help name space for this component.
        /// </summary>
        public string HelpNameSpace
        {
            // Relative path to the compiled help file that holds the HelpKeyWord topic.
            get { return "help\\OTIS.chm"; }
        }

        #endregion
        #region Event data handlers
        /// <summary>
        /// Defines behavior when the user cancels a save.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="args">Arguments that the event carries.</param>
        public void Canceled(object sender, EventArgs args)
        {
            // Writes only when the trace switch is set to Verbose or higher.
            Trace.WriteLine(_OTISESClientTraceSwitch.TraceVerbose,
                String.Format(CultureInfo.InvariantCulture, "Enter: OTISESEditor.Canceled()"));
        }

        /// <summary>
        /// Defines behavior that is called after the component is saved.
        /// </summary>
        /// <param name="sender">Object that sent this event.</param>
        /// <param name="args">Arguments that the event carries.</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
            Trace.WriteLine(_OTISESClientTraceSwitch.TraceVerbose,
                String.Format(CultureInfo.InvariantCulture, "Enter: OTISESEditor.Saved()"));
        }

        /// <summary>
        /// Defines behavior that is called before the component is saved.
        /// </summary>
        /// <param name="sender">Object that sent this event.</param>
        /// <param name="args">Arguments that the event carries.</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                // Validation has to pass before anything is written to the record; a failure
                // cancels the save through the event arguments, and the field that failed already
                // shows its error marker.
                if (!ValidatePrimaryAndSecondaryIpAddress())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }
                // Group ID and subnet mask are fixed values here rather than user input, and
                // Enabled is forced to true even though InitializeControls set it to false for a
                // new record and hid the parent form's enabled check box.
                _OTISCCUREES.GroupID = 1;
                _OTISCCUREES.ServerIPAddress = iptxtPrimaryIP.Text;
                _OTISCCUREES.ServerIPAddressSubnetMask = "255.255.255.0";
                _OTISCCUREES.BackupIPAddress = iptxtBackup.Text;
                // Stores the combo box's selected key as a string, for example "1" for the first
                // entry; InitializeControls later reads it back with Convert.ToInt32 to reselect
                // the same entry.
                _OTISCCUREES.MasterIPAddress = cmbDeviceType.SelectedValue.ToString();
                _OTISCCUREES.Enabled = true;               
                // Takes the value from the parent form's check box that the Load handler located
                // and initialised.
                _OTISCCUREES.MaintenanceMode = maintenanceModeCheckBox.Checked; // maintenance mode
           }
            catch (Exception e)
            {
                // Any exception during the copy is logged to the error logger and traced.
                string strDebug = String.Format(CultureInfo.InvariantCulture,
                         "Exception: BelreRenESEditor.Saving().  Exception Details: {0}", e.Message);
                _errorHandler.WriteLogEntry(strDebug, EventLogEntryType.Error);
                Trace.WriteLine(_OTISESClientTraceSwitch.TraceVerbose, strDebug);
           }
        }


        /// <summary>
        /// Convert an ID to KioskID.
        /// </summary>
        /// <param name="kioskID">Two colon separated byte values.</param>
        /// <returns>The kiosk ID.</returns>
        private short SetKioskID(string kioskID)
        {
            string[] shortVals = kioskID.Split(':');
            byte[] vals = new byte[2] { 0, 0 };
            for (int i = 0; i < 2; i++)
            {
                vals[i] = byte.Parse(shortVals[1 - i]);
            }

            return BitConverter.ToInt16(vals, 0);
        }

        /// <summary>
        /// Validate PrimaryIP and BackupIP 
        /// </summary>
        /// <returns>True if Validation Successful, else false</returns>
        private bool ValidatePrimaryAndSecondaryIpAddress()
        {
            try
            {
                // Error markers from an earlier attempt are cleared first, so only the failure
                // found in this pass stays visible.
                OTISESerrorProvider.SetError(iptxtPrimaryIP, null);
                OTISESerrorProvider.SetError(iptxtBackup, null);
                // Each address is placed twice in its argument array because the lookup below has
                // two placeholders, one compared with ServerIPAddress and one with
                // BackupIPAddress, so a match in either column counts as a duplicate.
                object[] ipObject = { iptxtPrimaryIP.Text, iptxtPrimaryIP.Text };
                object[] backupIpObject = { iptxtBackup.Text, iptxtBackup.Text };

                string[] primaryIP = iptxtPrimaryIP.Text.Split('.');
                for (int i = 0; i < primaryIP.Length; i++)
                {
                    if (primaryIP[i] == "")
                    {
                        OTISESerrorProvider.SetError(iptxtPrimaryIP, Properties.Resources.OTIS_Elevator_BlankIp);
                        return false;
                    }
                    else if (primaryIP[0] == "0")
                    {
                        OTISESerrorProvider.SetError(iptxtPrimaryIP, Properties.Resources.OTIS_Elevator_BlankIp);
                        return false;
                    }
                }

                if (cmbDeviceType.SelectedIndex == 0)
                {
                    string[] backup = iptxtBackup.Text.Split('.');
                    for (int i = 0; i < backup.Length; i++)
                    {
                        if (backup[i] == "")
                        {
                            OTISESerrorProvider.SetError(iptxtBackup, Properties.Resources.OTIS_Elevator_BlankIp);
                            return false;
                        }
                        else if (backup[0] == "0")
                        {
                            OTISESerrorProvider.SetError(iptxtBackup, Properties.Resources.OTIS_Elevator_BlankIp);
                            return false;
                        }
                    }

                    // The primary and backup addresses may not be equal; the error is shown on the
                    // primary box.
                    if (iptxtPrimaryIP.Text == iptxtBackup.Text)
                    {
                        OTISESerrorProvider.SetError(iptxtPrimaryIP, Properties.Resources.OTIS_IpDuplicacy);
                        return false;
                    }
                }

                // New and copied records search for the entered primary address only when it
                // differs from what the record already holds, so an unchanged address is never
                // flagged against the record itself.
                if (_OTISCCUREES.State == ObjectState.Create || _OTISCCUREES.State == ObjectState.Copy)
                {
                    if (_OTISCCUREES.ServerIPAddress != iptxtPrimaryIP.Text)
                    {
                        // FindCollection results are cast with as, so a result of another type
                        // becomes null and does not count as a duplicate.
                        DataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREES),
                                      "ServerIPAddress = ? or BackupIPAddress = ?", ipObject) as DataServiceCollection;
                        if (col != null && col.Count > 0)
                        {
                            OTISESerrorProvider.SetError(iptxtPrimaryIP, Properties.Resources.OTIS_IpDuplicacy);
                            return false;
                        }
                        else // also check to see if kiosk already exists
                        {
                            int indx;
                            int dlm_id;
                            // Even when no other record uses the address, it is rejected if an
                            // OTISCCUREDOP already exists for the kiosk index and landing matrix
                            // ID derived from its octets by GetKioskDetails.
                            GetKioskDetails(iptxtPrimaryIP.Text, out indx, out dlm_id);
                            object existingDop = ClientServerConnection.Instance.FindObject( typeof(OTISCCUREDOP), "KioskIndex=? and DefaultLandingMatrixID=?", new object[2] { indx, dlm_id });
                            if (existingDop is OTISCCUREDOP)
                            {
                                OTISESerrorProvider.SetError(iptxtPrimaryIP, Properties.Resources.OTIS_IpDuplicacy);
                                return false;
                            }
                        }
                    }

                    // The backup goes through the same two lookups as the primary, but only when
                    // the backup is active and it has changed.
                    if (cmbDeviceType.SelectedIndex == 0
                        && _OTISCCUREES.BackupIPAddress != iptxtBackup.Text)
                    {
                        DataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREES),
                                                    "ServerIPAddress = ? or BackupIPAddress = ?", backupIpObject) as DataServiceCollection;
                        if (col != null && col.Count > 0)
                        {
                            OTISESerrorProvider.SetError(iptxtBackup, Properties.Resources.OTIS_IpDuplicacy);
                            return false;
                        }
                        else
                        {
                            int indx;
                            int dlm_id;
                            GetKioskDetails(iptxtBackup.Text, out indx, out dlm_id);
                            object existingDop = ClientServerConnection.Instance.FindObject( typeof(OTISCCUREDOP), "KioskIndex=? and DefaultLandingMatrixID=?", new object[2] { indx, dlm_id });
                            if (existingDop is OTISCCUREDOP)
                            {
                                OTISESerrorProvider.SetError(iptxtBackup, Properties.Resources.OTIS_IpDuplicacy);
                                return false;
                            }
                       }
                    }
                }

                // For an existing record, a new primary address that equals the record's current
                // backup is not searched for, and the backup branch below does the same in
                // reverse; swapping the two addresses therefore does not match the record's own
                // stored values.
                if (_OTISCCUREES.State == ObjectState.Modified)
                {
                    if (_OTISCCUREES.ServerIPAddress != iptxtPrimaryIP.Text
                        && iptxtPrimaryIP.Text != _OTISCCUREES.BackupIPAddress)
                    {
                        DataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREES),
                                                    "ServerIPAddress = ? or BackupIPAddress = ?", ipObject) as DataServiceCollection;
                        if (col != null && col.Count > 0)
                        {
                            OTISESerrorProvider.SetError(iptxtPrimaryIP, Properties.Resources.OTIS_IpDuplicacy);
                            return false;
                        }
                        else
                        {
                            int indx;
                            int dlm_id;
                            GetKioskDetails(iptxtPrimaryIP.Text, out indx, out dlm_id);
                            object existingDop = ClientServerConnection.Instance.FindObject( typeof(OTISCCUREDOP), "KioskIndex=? and DefaultLandingMatrixID=?", new object[2] { indx, dlm_id });
                            if (existingDop is OTISCCUREDOP)
                            {
                                OTISESerrorProvider.SetError(iptxtPrimaryIP, Properties.Resources.OTIS_IpDuplicacy);
                                return false;
                            }
                        }
                    }

                    if (cmbDeviceType.SelectedIndex == 0
                        && _OTISCCUREES.BackupIPAddress != iptxtBackup.Text
                        && iptxtBackup.Text != _OTISCCUREES.ServerIPAddress)
                    {
                        DataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREES),
                                                    "ServerIPAddress = ? or BackupIPAddress = ?", backupIpObject) as DataServiceCollection;
                        if (col != null && col.Count > 0)
                        {
                            OTISESerrorProvider.SetError(iptxtBackup, Properties.Resources.OTIS_IpDuplicacy);
                            return false;
                        }
                        else
                        {
                            int indx;
                            int dlm_id;
                            GetKioskDetails(iptxtBackup.Text, out indx, out dlm_id);
                            object existingDop = ClientServerConnection.Instance.FindObject( typeof(OTISCCUREDOP), "KioskIndex=? and DefaultLandingMatrixID=?", new object[2] { indx, dlm_id });
                            if (existingDop is OTISCCUREDOP)
                            {
                                OTISESerrorProvider.SetError(iptxtBackup, Properties.Resources.OTIS_IpDuplicacy);
                                return false;
                            }
                        }
                    }
                }
                // Reached only when every applicable check passed.
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including a parse failure inside GetKioskDetails, is logged and
                // treated as a failed validation, which cancels the save.
                string strDebug = String.Format(CultureInfo.InvariantCulture,
                          "Exception: BelreRenESEditor.ValidatePrimaryAndSecondaryIpAddress().  Exception Details: {0}", e.Message);
                _errorHandler.WriteLogEntry(strDebug, EventLogEntryType.Error);
                return false;
            }
        }


        /// <summary>
        /// Loads the current object properties.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Arguments that the event carries.</param>
        private void OTISESEditor_Load(object sender, EventArgs e)
        {
            try
            {
              

                /// Load Editors From Templates if Template Component is being built
                if (_OTISCCUREES.Template)
                {
                    // LoadTemplateEditor has an empty body, so template records currently follow
                    // the same path as ordinary ones.
                    LoadTemplateEditor();
                }
                // Controls are filled before the trigger setup runs, and both run before the
                // maintenance check box is handled; each has its own catch block, so a failure in
                // one does not stop the others.
                InitializeControls();
                InitializeTriggersTab();
                // Get the IClientComponent for the object being shown
                IClientComponent clientComp = ClientComponentsManager.GetComponent(typeof(OTISCCUREES));

                // Check whether the operator is authorised to perform the maintenance mode on command
                if (ClientComponentsManager.TheCurrentOperator.CanDo(clientComp.GetType().ToString(),
                    MaintenanceModeOnExecutor.MenuID, _OTISCCUREES.ObjectKey)
                && ClientComponentsManager.TheCurrentOperator.CanDo(clientComp.GetType().ToString(),
                    MaintenanceModeOffExecutor.MenuID, _OTISCCUREES.ObjectKey))
                {
                    // The check box is enabled only when the operator holds both the maintenance
                    // mode on and the maintenance mode off permissions for this record; if either
                    // is missing, the else branch disables it but still shows the record's current
                    // maintenance mode value.
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                    if (maintenanceModeCheckBox != null)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(maintenanceModeCheckBox);
                        maintenanceModeCheckBox.Checked = _OTISCCUREES.MaintenanceMode;
                    }
                }
                else
                {
                    // The lookup is repeated here so that maintenanceModeCheckBox is also set on
                    // this path, since Saving reads it.
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
                    if (maintenanceModeCheckBox != null)
                    {
                        maintenanceModeCheckBox.Checked = _OTISCCUREES.MaintenanceMode;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in loading, such as a null record, is logged and traced,
                // and the rest of the Load handler is skipped.
                string strDebug = String.Format(CultureInfo.InvariantCulture,
                         "Exception: OTISESEditor.OTISESEditor_Load().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(strDebug, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_OTISESClientTraceSwitch.TraceVerbose, strDebug);
            }
        }
        /// <summary>
        /// Loads the template editor.
        /// </summary>
        /// <remarks>You only need to edit here if this is a Template Editor</remarks>
        private void LoadTemplateEditor()
        {
        }

        #region Load and Initialize Editor Components

        /// <summary>
        /// Initialize Controls in the Editor
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                // Add the device types to the combo box
                Dictionary<int, string> dict = new Dictionary<int, string>();
                // Key 1 becomes combo index 0 and key 2 becomes index 1; the backup logic
                // elsewhere tests the index, not the key. Assigning DataSource can raise
                // SelectedIndexChanged, and that handler allows for a null record.
                dict.Add(1, "DES");
                dict.Add(2, "DER");
                cmbDeviceType.DisplayMember = "Value";
                cmbDeviceType.ValueMember = "Key";
                cmbDeviceType.DataSource = new BindingSource(dict, null);
                if (_OTISCCUREES.State == ObjectState.Create)
                {
                    _OTISCCUREES.Enabled = false;

                   iptxtPrimaryIP.Text = "192.168.0.250";
                   iptxtBackup.Text = "192.168.0.251";  
                }

               if (_OTISCCUREES.State != ObjectState.Create)
               {
                   // Convert.ToInt32 throws on a stored value that is not an integer string, and
                   // the catch below then skips the rest of the control setup, including the
                   // labels and the floor grid.
                   cmbDeviceType.SelectedValue = Convert.ToInt32(_OTISCCUREES.MasterIPAddress);
                   iptxtPrimaryIP.Text = _OTISCCUREES.ServerIPAddress;
                   iptxtBackup.Text = _OTISCCUREES.BackupIPAddress;
               }
               lblMasterIPAddress.Text = Properties.Resources.OTIS_lblMasterIPAddress;
               lblOnlineStatus.Text = Properties.Resources.OTIS_lblOnlineStatus;
               label1.Text = Properties.Resources.OTIS_lblServerIPAddress;
               lblSubNetMask.Text = Properties.Resources.OTIS_lblBackupIPAddress;
               // Hides the host form's enabled check box, since Saving sets Enabled itself; a null
               // parent form skips this step.
               Form frm = this.ParentForm;
               if (frm != null)
                   frm.Controls["enabledCheckBox"].Visible = false;

                grdClmnLandingIndex.HeaderText = Properties.Resources.OTIS_LandingIndex;
                grdClmnLandingName.HeaderText = Properties.Resources.OTIS_LandingName;
                tabGeneralPage.Text = Properties.Resources.OTIS_TAB_General;
                tabLandingPage.Text = Properties.Resources.OTIS_Landing;
                tabTriggerPage.Text = Properties.Resources.OTIS_Triggers;
                tabStatusPage.Text = Properties.Resources.OTIS_Status;
                tabOverride.Text = Properties.Resources.OTIS_Override;
                lblEG.Text = Properties.Resources.OTIS_ExemptionGroup;
                OTISEStoolTip.SetToolTip(this.selectionControlPersonal, Properties.Resources.OTIS_ExemptioGroupToolTip);

                // The floor grid is filled last, after its column headers have been localised.
                LoadFloorMap();
               
            }
            catch (Exception ex)
            {
                string strDebug = String.Format(CultureInfo.InvariantCulture,
                          "Exception: OTISESEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(strDebug, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_OTISESClientTraceSwitch.TraceVerbose, strDebug);
            }
        }



        ///<summary>
        /// Initializes the Triggers Page and loads the Actions settable on the MAG page trigger. 
        ///</summary>
        private void InitializeTriggersTab()
        {
            try
            {
                Trace.WriteLine(_OTISESClientTraceSwitch.TraceVerbose,
                       String.Format(CultureInfo.InvariantCulture, "Enter: OTISES.InitializeTriggersTab()"));
                // Builds the list of property names the action control may offer as trigger
                // sources; the names come from the resource file, so they must match the record's
                // property names.
                _listTriggerProperty = new List<string>();
                _listTriggerProperty.Add(Properties.Resources.CommunicationStatus);
                _listTriggerProperty.Add(Properties.Resources.BackupCommunicationStatus);
                _listTriggerProperty.Add(Properties.Resources.EDAPrimaryCommunicationStatus);
                _listTriggerProperty.Add(Properties.Resources.EDABackupCommunicationStatus);
                 
                _actioncontrolTriggers.ValidProperties = _listTriggerProperty;
                string filterString;
                // Limits the listed events to non-template ones that have no controller or, for a
                // saved record, belong to this one. For example, with ObjectID 42 the filter
                // becomes "Template = 0 AND (ControllerID = 42 OR ControllerID IS NULL OR
                // ControllerID = 0)"; a new record has no ID yet, so only unassigned events are
                // listed.
                if (_OTISCCUREES.State == ObjectState.Create)
                {
                    filterString = "Template = 0" + " AND " + "(ControllerID = 0" + " OR " + "ControllerID IS NULL" + ")";
                }
                else
                {
                    filterString = "Template = 0" + " AND " + "(ControllerID = " + _OTISCCUREES.ObjectID + " OR " + "ControllerID IS NULL" + " OR " + "ControllerID = 0" + ")";
                }
                // the next line filters which action state change can be diaplyed in our actions control
                _actioncontrolTriggers.AddActionConstraint(typeof(LanneDex.CrossFire.Client.Actions.ActivateEvent),
                true, filterString, new object[0], false);
            }
            catch (Exception ex)
            {
                string strDebug = String.Format(CultureInfo.InvariantCulture,
                          "Exception: BelreRenESEditor.InitializeTriggersTab().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(strDebug, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_OTISESClientTraceSwitch.TraceVerbose, strDebug);
            }
        }

  

        #endregion
        #endregion
        #region ISupportedCommonTabs Members

        public ICommonTab[] CommonTabs
        {
            // Builds a new array with a single StateImagesPage on every read.
            get { return new ICommonTab[1] { new StateImagesPage() }; }
        }
        #endregion

#region ICrossfireControl Members


        public TabControl CrossfireControlTabControl
        {
            // Exposes the designer's tab control to the host so that common tabs can be placed
            // alongside the editor's own pages.
            get { return tabES; }
        }
#endregion


        private void LoadFloorMap()
        {
            try
            {
               // Loads every OTISCCUREFloor whose ElevatorGUID equals this record's GUID and adds
               // one read-only grid row per floor, holding the landing index as text and the floor
               // name.
               string whereClause = "ElevatorGUID = ?";
                object[] ob = {_OTISCCUREES.GUID};  
                DataServiceCollection OTISCCUREESCollection = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREFloor),whereClause, ob) as DataServiceCollection;
                // The row buffer is sized to the collection count, so each floor fills exactly one
                // slot in the order the collection enumerates them.
                object[] data = new object[OTISCCUREESCollection.Count];
                int rowcount = 0;
                foreach (OTISCCUREFloor obj in OTISCCUREESCollection)
                {   
                    string[] arr  = {obj.LandingIndex.ToString(), obj.Name};
                    data[rowcount] = arr;
                    rowcount += 1;
                }

                foreach (object[] o in data)
                    dataGridViewFloorMapping.Rows.Add(o);

                // The collection is disposed only after all rows have been copied into the grid.
                OTISCCUREESCollection.Dispose();
            } 
            catch (DataServiceException dex)
            {
                string msg = string.Format(CultureInfo.InvariantCulture,
                         "Exception Details: {0}",dex.Message);
                // Data service errors are passed on to the caller, where InitializeControls' catch
                // block logs them; other exceptions end the fill without adding anything further.
                throw dex;
            }
            catch (Exception e)
            {
                string strDebug = string.Format(CultureInfo.InvariantCulture,
                         "Exception Details: {0}", e.Message);
            }
        }

        /// <summary>
        /// Enables or disables the backup address according to the device type selected in the combo box.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Arguments that the event carries.</param>
        private void cmbDeviceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears earlier address errors because changing the device type changes which checks
            // apply.
            OTISESerrorProvider.SetError(iptxtPrimaryIP, null);
            OTISESerrorProvider.SetError(iptxtBackup, null);
            if(cmbDeviceType.SelectedIndex==0)
            {
                iptxtBackup.Enabled = true;
                lblSubNetMask.Visible = true;
                lblSubNetMask.Text = Properties.Resources.OTIS_lblBackupIPAddress;
                if (_OTISCCUREES != null)
                {
                    iptxtBackup.Text = _OTISCCUREES.BackupIPAddress;
                }
            }
            else
            {
                iptxtBackup.Text = "0.0.0.0";
                iptxtBackup.Enabled = false;
            }
        }

        /// <summary>
        /// Get kiosk details from ip address.
        /// </summary>
        /// <param name="ipaddress">The IP address of the kiosk.</param>
        /// <param name="kioskIndex">The kiosk index taken from the last two octets.</param>
        /// <param name="dlmId">The default landing matrix ID taken from the first two octets.</param>
        private void GetKioskDetails(string ipaddress, out int kioskIndex, out int dlmId)
        {
            string[] shortVals = ipaddress.Split('.');
            byte[] dlmIdVals = new byte[4] { 0, 0, 0, 0 };
            for (int i = 0; i < 2; i++)
            {
                dlmIdVals[i] = byte.Parse(shortVals[i]);
            }
            byte[] kioskIndexVals = new byte[4] { 0, 0, 0, 0 };
            for (int i = 0; i < 2; i++)
            {
                kioskIndexVals[i] = byte.Parse(shortVals[i + 2]);
            }

            dlmId = BitConverter.ToInt32(dlmIdVals, 0);
            kioskIndex = BitConverter.ToInt32(kioskIndexVals, 0);
        }
    }
}
