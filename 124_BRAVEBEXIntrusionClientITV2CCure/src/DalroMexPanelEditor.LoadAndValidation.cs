/*
 * Loads an Itv2CCurePanel into the DalroMex panel editor, fills its user and virtual-zone grids,
 * and validates late-to-open times and the time zone before a save. The host framework reads the
 * binding source, providers, help and behavior through the interface properties, and sets the
 * panel through DataObject, which the load handler needs before it runs because it reads
 * itv2PanelObject from its first steps. The load handler copies panel values into the controls and
 * enables or disables them by synchronization state and connection type. It then calls
 * InitializeData to sort the container's related objects into the user and zone collections, and
 * IntializePanelUserMapGrid to build the user grid from them. Validation failures go through
 * SetError, which both marks the control and cancels the pending save.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Interfaces;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.CrossFire.Common.Shared;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Windows.Forms;
    using CheckBox = System.Windows.Forms.CheckBox;
    using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    public partial class DalroMexPanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        #region Validate Methods

        /// <summary>
        /// Checks the seven hour fields, Sunday to Saturday, against 0–23, then the seven minute
        /// fields against 0–59. It stops at the first field whose check triggers: that control is
        /// marked through SetError, which also cancels the save, and the method returns false, so
        /// at most one late-to-open error shows at a time. Text that is not an integer makes
        /// Convert.ToInt32 throw a FormatException, which this method does not catch.
        /// </summary>
        private bool ValidateLateToOpen(SaveObjectEventArgs args)
        {
            if (Convert.ToInt32(this.txtSundayHH.Text).IsWithin(0, 23))
            {
                this.SetError(this.txtSundayHH, Resources.HourNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtMondayHH.Text).IsWithin(0, 23))
            {
                this.SetError(this.txtMondayHH, Resources.HourNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtTuedayHH.Text).IsWithin(0, 23))
            {
                this.SetError(this.txtTuedayHH, Resources.HourNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtWednesdayHH.Text).IsWithin(0, 23))
            {
                this.SetError(this.txtWednesdayHH, Resources.HourNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtThursdayHH.Text).IsWithin(0, 23))
            {
                this.SetError(this.txtThursdayHH, Resources.HourNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtFridayHH.Text).IsWithin(0, 23))
            {
                this.SetError(this.txtFridayHH, Resources.HourNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtSaturdayHH.Text).IsWithin(0, 23))
            {
                this.SetError(this.txtSaturdayHH, Resources.HourNotValidError, args);
                return false;
            }

            // The minute fields are examined only after every hour field has passed, so a bad hour
            // hides any bad minute until it is corrected.
            if (Convert.ToInt32(this.txtSundayMM.Text).IsWithin(0, 59))
            {
                this.SetError(this.txtSundayMM, Resources.MinuteNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtMondayMM.Text).IsWithin(0, 59))
            {
                this.SetError(this.txtMondayMM, Resources.MinuteNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtTuedayMM.Text).IsWithin(0, 59))
            {
                this.SetError(this.txtTuedayMM, Resources.MinuteNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtWednesdayMM.Text).IsWithin(0, 59))
            {
                this.SetError(this.txtWednesdayMM, Resources.MinuteNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtThursdayMM.Text).IsWithin(0, 59))
            {
                this.SetError(this.txtThursdayMM, Resources.MinuteNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtFridayMM.Text).IsWithin(0, 59))
            {
                this.SetError(this.txtFridayMM, Resources.MinuteNotValidError, args);
                return false;
            }

            if (Convert.ToInt32(this.txtSaturdayMM.Text).IsWithin(0, 59))
            {
                this.SetError(this.txtSaturdayMM, Resources.MinuteNotValidError, args);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects the save when the time zone selection control shows no text.
        /// </summary>
        private bool ValidateTimeZone(SaveObjectEventArgs args)
        {
            try
            {
                // An empty SelectedText cancels the save through SetError.
                if (this.selectionControlTimeZoneNew.SelectedText.Text == string.Empty)
                {
                    this.SetError(this.selectionControlTimeZoneNew, Resources.TimeZoneError, args);
                    return false;
                }

                return true;
            }
            catch (Exception except)
            {
                string databaseLogErrorString = string.Format(CultureInfo.InvariantCulture, "Exception: PanelEditor.ValidateTimeZone().  Exception Details: {0}", except.Message);
                EventLog.WriteEntry("ITV2 Client: DalroMexPanelEditor.ValidateTimeZone() ", databaseLogErrorString);
                return false;
            }
        }

        #endregion Validate Methods

        #region Error Provider

        /// <summary>
        /// Set error for the Control.
        /// </summary>
        /// <param name="control">Control which encountered the error.</param>
        /// <param name="errorToShow">Error description.</param>
        /// <param name="args">An argument which denotes the SaveObjectEventArgs.</param>
        private void SetError(Control control, string errorToShow, SaveObjectEventArgs args)
        {
            // Shows the message beside the control through the editor's ErrorProvider.
            this.DalroMexPanelErrorProvider.SetError(control, errorToShow);
            // Setting Cancel on the save arguments is what actually stops the save, so every
            // validation failure routed here aborts it.
            args.CancelArgs.Cancel = true;
        }

        /// <summary>
        /// Clears the Error.
        /// </summary>
        private void ClearError()
        {
            // Removes every error mark set through this provider, not just one control's.
            this.DalroMexPanelErrorProvider.Clear();
        }

        #endregion Error Provider

        #region IClientComponentControlBuilder Members

        /// <summary>
        /// Gets the Form Behavior.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new behavior object is built on each read and stored in this.behavior. A later
                // change such as the load handler clearing EnabledCheckBoxEnabled affects only the
                // instance last returned, and the next read rebuilds it with that flag true again.
                this.behavior = new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = true,
                    ShowMaintenanceMode = true
                };
                return this.behavior;
            }
        }

        /// <summary>
        /// Gets the component binding source.
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get { return this.dalroMexCCurePanelBindingSource; }
        }

        /// <summary>
        /// Gets the component error provider.
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get { return this.DalroMexPanelErrorProvider; }
        }

        /// <summary>
        /// Gets the component Help Provider.
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get { return this.DalroMexPanelHelpProvider; }
        }

        /// <summary>
        /// Gets the component Tool tip Provider.
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get { return this.DalroMexPanelToolTipProvider; }
        }

        /// <summary>
        /// Gets the Data Object.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return this.itv2PanelObject;
            }

            set
            {
                // The as-cast leaves itv2PanelObject null for any object that is not an
                // Itv2CCurePanel, while the binding source still receives the value as given.
                this.itv2PanelObject = value as Itv2CCurePanel;
                this.dalroMexCCurePanelBindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// Gets the Help Key word.
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                // Topic page opened inside the compiled help file named by HelpNameSpace.
                return "Panel_Editor_DB.htm";
            }
        }

        /// <summary>
        /// Gets the Help Name space.
        /// </summary>
        public string HelpNameSpace
        {
            // Relative path of the compiled HTML help file that holds the topic.
            get { return @"help\ITV2.chm"; }
        }

        #endregion IClientComponentControlBuilder Members

        #region ISupportedCommonTabs Members

        /// <summary>
        /// Gets the common tabs.
        /// </summary>
        public ICommonTab[] CommonTabs
        {
            get
            {
                // Returns a new array with a single state images page on each read.
                return new ICommonTab[] { new StateImagesPage() };
            }
        }

        /// <summary>
        /// Gets the tab page control's Tab control.
        /// </summary>
        public TabControl CrossfireControlTabControl
        {
            get
            {
                return this.DalroMexTabControl;
            }
        }

        #endregion ISupportedCommonTabs Members

        /// <summary>
        /// Handles the editor's Load event. It initializes the controls and triggers tab, then
        /// fills them from the panel object. Any exception is written to the event log and ends the
        /// handler, so steps after the failing one are skipped.
        /// </summary>
        private void DalroMexPanelEditorLoad(object sender, EventArgs e)
        {
            try
            {
                this.InitializeControls();
                this.InitializeTriggersTab();

                if (this.itv2PanelObject.Template)
                {
                    // Templates get the template editor layout before any values are loaded.
                    this.LoadTemplateEditor();
                }

                if (this.itv2PanelObject.State == ObjectState.New)
                {
                    // Controls.Find searches the parent form recursively by name. If no match is
                    // found, indexing [0] throws, and the outer catch ends the load.
                    Control[] cc = ParentForm.Controls.Find("enabledCheckBox", true);
                    ((CheckBox)cc[0]).Checked = false;
                    // A new panel starts disabled, and the checked-changed handlers are called
                    // directly with null EventArgs to bring dependent controls in line with the
                    // current check box states.
                    this.CheckBoxLateToOpenControlCheckedChanged(sender, null);

                    this.CheckBoxEncryptionCheckedChanged(sender, null);
                }

                if (this.itv2PanelObject.State != ObjectState.New)
                {
                    // Existing panel: connection type, late-to-open times, encryption and event
                    // buffer settings are copied from the stored object.
                    this.comboBoxConnectionType.SelectedIndex = this.itv2PanelObject.ConnectionType;

                    this.comboBoxPanelType.Enabled = true;

                    ////Initialise Late To Open
                    this.txtSundayHH.Text = this.itv2PanelObject.LateToOpenSundayHour.ToString(CultureInfo.InvariantCulture);
                    // Values are written with the invariant culture so the text round-trips
                    // through Convert.ToInt32 in ValidateLateToOpen.
                    this.txtSundayMM.Text = this.itv2PanelObject.LateToOpenSundayMinute.ToString(CultureInfo.InvariantCulture);
                    this.txtMondayHH.Text = this.itv2PanelObject.LateToOpenMondayHour.ToString(CultureInfo.InvariantCulture);
                    this.txtMondayMM.Text = this.itv2PanelObject.LateToOpenMondayMinute.ToString(CultureInfo.InvariantCulture);
                    this.txtTuedayHH.Text = this.itv2PanelObject.LateToOpenTuesdayHour.ToString(CultureInfo.InvariantCulture);
                    this.txtTuedayMM.Text = this.itv2PanelObject.LateToOpenTuesdayMinute.ToString(CultureInfo.InvariantCulture);
                    this.txtWednesdayHH.Text = this.itv2PanelObject.LateToOpenWednesdayHour.ToString(CultureInfo.InvariantCulture);
                    this.txtWednesdayMM.Text = this.itv2PanelObject.LateToOpenWednesdayMinute.ToString(CultureInfo.InvariantCulture);
                    this.txtThursdayHH.Text = this.itv2PanelObject.LateToOpenThursdayHour.ToString(CultureInfo.InvariantCulture);
                    this.txtThursdayMM.Text = this.itv2PanelObject.LateToOpenThursdayMinute.ToString(CultureInfo.InvariantCulture);
                    this.txtFridayHH.Text = this.itv2PanelObject.LateToOpenFridayHour.ToString(CultureInfo.InvariantCulture);
                    this.txtFridayMM.Text = this.itv2PanelObject.LateToOpenFridayMinute.ToString(CultureInfo.InvariantCulture);
                    this.txtSaturdayHH.Text = this.itv2PanelObject.LateToOpenSaturdayHour.ToString(CultureInfo.InvariantCulture);
                    this.txtSaturdayMM.Text = this.itv2PanelObject.LateToOpenSaturdayMinute.ToString(CultureInfo.InvariantCulture);
                    ((CheckBox)this.checkBoxLateToOpenControl).Checked = this.itv2PanelObject.LateToOpenControl;
                    // The late-to-open handler runs after Checked is set from the object, so the
                    // day fields follow the stored setting.
                    this.CheckBoxLateToOpenControlCheckedChanged(sender, null);

                    if (((CheckBox)this.checkBoxLateToOpenControl).Checked)
                    {
                        this.CheckBoxLateToOpenControlCheckedChanged(sender, null);
                    }
                    else
                    {
                        this.CheckBoxLateToOpenControlCheckedChanged(sender, null);
                    }

                    ////Initialise Encryption
                    this.CheckBoxEncryptionCheckedChanged(sender, null);

                    // Both branches call the same handler, and they do so before
                    // checkBoxEncryption is set from the stored EncryptionEnabled below.
                    if (this.checkBoxEncryption.Checked)
                    {
                        this.CheckBoxEncryptionCheckedChanged(sender, null);
                    }
                    else
                    {
                        this.CheckBoxEncryptionCheckedChanged(sender, null);
                    }

                    this.checkBoxEncryption.Checked = this.itv2PanelObject.EncryptionEnabled;
                    this.textBoxLocalEncryptionKey.Text = this.itv2PanelObject.LocalEncryptionKey;
                    this.textBoxRemoteEncryptionKey.Text = this.itv2PanelObject.RemoteEncryptionKey;

                    this.checkBoxEnablePanelEventBuffer.Checked = this.itv2PanelObject.EnablePanelEventBuffer;
                    
                    ////Set Panel Type
                    this.comboBoxPanelType.SelectedIndex = (int)this.itv2PanelObject.ProtocolType;
                }

                if (this.itv2PanelObject != null)
                {
                    // A negative stored connection type falls back to index 0, the first entry in
                    // the connection combo. For example, ConnectionType −1 selects index 0, while
                    // 2 selects index 2.
                    this.comboBoxConnectionType.SelectedIndex = this.itv2PanelObject.ConnectionType >= 0 ? this.itv2PanelObject.ConnectionType : 0;
                    // Connection, panel type, codes, address, port and encryption are applied for
                    // both new and existing panels, so these values overwrite what the earlier
                    // branches set.
                    this.comboBoxPanelType.SelectedIndex = Convert.ToInt32(this.itv2PanelObject.ProtocolType);
                    this.txtPanelAccountNumber.Text = this.itv2PanelObject.PanelAccountNumber;
                    this.txtAccessCode.Text = this.itv2PanelObject.AccessCode;
                    this.txtInstallerCode.Text = this.itv2PanelObject.InstallerCode;
                    this.txtAlarmPort.Text = this.itv2PanelObject.AlarmPort.ToString();
                    this.txtIPAddress.Text = this.itv2PanelObject.HostIPAddress;
                    this.checkBoxEncryption.Checked = this.itv2PanelObject.EncryptionEnabled;
                    this.textBoxLocalEncryptionKey.Text = this.itv2PanelObject.LocalEncryptionKey;
                    this.textBoxRemoteEncryptionKey.Text = this.itv2PanelObject.RemoteEncryptionKey;
                }

                if (this.itv2PanelObject != null)
                {
                    // While the panel is synchronizing, modified, or downloading firmware, the
                    // editor becomes read-only.
                    if (this.itv2PanelObject.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || this.itv2PanelObject.SynchronizationStatus == PanelSynchronizeStatus.Modified || this.itv2PanelObject.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download)
                    {
                        // Disables each direct child of every tab page. In Windows Forms, any
                        // controls nested inside those children are disabled along with their
                        // parent.
                        foreach (TabPage dalroMexTabPage in this.DalroMexTabControl.TabPages)
                        {
                            foreach (Control control in dalroMexTabPage.Controls)
                            {
                                control.Enabled = false;
                            }
                        }

                        if (this.ParentForm != null)
                        {
                            // Name and description live on the host form, so they are located by
                            // name. A missing control makes [0] throw, and the catch below ends
                            // the load.
                            ParentForm.Controls.Find("nameTextBox", true)[0].Enabled = false;
                            ParentForm.Controls.Find("descriptionTextBox", true)[0].Enabled = false;
                            this.behavior.EnabledCheckBoxEnabled = false;
                        }
                    }
                }

                // SelectedItem is cast to a key/value pair, and the key chooses the layout. TCP
                // and UDP enable the IP address and port fields, and Serial disables them.
                // Templates skip all three checks, so those fields keep whatever state earlier
                // initialization gave them.
                if (((KeyValuePair<string, string>)this.comboBoxConnectionType.SelectedItem).Key == "TCP" && this.itv2PanelObject != null && !this.itv2PanelObject.Template)
                {
                    this.txtIPAddress.Enabled = true;
                    this.txtAlarmPort.Enabled = true;
                }

                if (((KeyValuePair<string, string>)this.comboBoxConnectionType.SelectedItem).Key == "UDP" && this.itv2PanelObject != null && !this.itv2PanelObject.Template)
                {
                    this.txtIPAddress.Enabled = true;
                    this.txtAlarmPort.Enabled = true;
                }

                if (((KeyValuePair<string, string>)this.comboBoxConnectionType.SelectedItem).Key == "Serial" && this.itv2PanelObject != null && !this.itv2PanelObject.Template)
                {
                    this.txtIPAddress.Enabled = false;
                    this.txtAlarmPort.Enabled = false;
                }

                // Related objects must be collected before the grids are built, since
                // IntializePanelUserMapGrid reads userCollection.
                this.InitializeData();

                /* User Code */
                this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.dgvUsers.EnableGroupButton = false;
                this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
                
                // The selection dialog for the user grid lists Personnel that are not templates.
                this.dgvUsers.ObjectType = typeof(Personnel);
                this.dgvUsers.WhereClause = "Template=0";
                this.dgvUsers.GroupWhereClause = null;
                this.dgvUsers.DialogType = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControlType.Select;
                this.dataGridView1.EditingControlShowing += this.DataGridViewCallTypeEditingControlShowing;

                this.IntializePanelUserMapGrid();
                // Makes the grid's last row read-only once the user rows have been added.
                this.dataGridView1.Rows[this.dataGridView1.RowCount - 1].ReadOnly = true;
                
                /* Zone Code */
                this.dataGridView2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.dgvVirtualZones.EnableGroupButton = false;
                this.dataGridView2.EditMode = DataGridViewEditMode.EditOnEnter;
                
                // The zone picker is limited to Itv2CCureZone objects whose DeviceID equals this
                // panel's ObjectID, passed as the query parameter.
                this.dgvVirtualZones.ObjectType = typeof(Itv2CCureZone);
                this.dgvVirtualZones.WhereClause = "DeviceID = ?";
                this.dgvVirtualZones.WhereArgs = new object[] { this.itv2PanelObject.ObjectID };
                this.dgvVirtualZones.GroupWhereClause = null;
                this.dgvVirtualZones.DialogType = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControlType.Select;
                this.dataGridView2.EditingControlShowing += this.ZoneEditingControlHandler;

                this.IntializeVirtualZoneGrid();
                this.dataGridView2.Rows[this.dataGridView2.RowCount - 1].ReadOnly = true;

                // apply inherited maintenance mode checkbox
                var clientComponent = ClientComponentsManager.GetComponent(typeof(Itv2CCurePanel));
                clientComponent.GetType().ToString();

                // The maintenance mode check box is enabled only when the operator may run both
                // the maintenance-on and maintenance-off commands on this panel. If either is
                // denied, it is disabled.
                if (ClientComponentsManager.TheCurrentOperator.CanDo(clientComponent.GetType().ToString(), MaintenanceModeOnExecutor.MenuID, this.itv2PanelObject.ObjectKey) && ClientComponentsManager.TheCurrentOperator.CanDo(clientComponent.GetType().ToString(), MaintenanceModeOffExecutor.MenuID, this.itv2PanelObject.ObjectKey))
                {
                    // In both branches, the check box found on the host form shows the panel's
                    // stored MaintenanceMode value.
                    this.maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    if (null != this.maintenanceModeCheckBox)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(this.maintenanceModeCheckBox);
                        this.maintenanceModeCheckBox.Checked = this.itv2PanelObject.MaintenanceMode;
                    }
                }
                else
                {
                    this.maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(this.maintenanceModeCheckBox);
                    if (null != this.maintenanceModeCheckBox)
                    {
                        this.maintenanceModeCheckBox.Checked = this.itv2PanelObject.MaintenanceMode;
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the exception message is logged, under the ITV2 CCure Panel Client source
                // name.
                EventLog.WriteEntry("ITV2 CCure Panel Client", exception.Message);
            }
        }

        /// <summary>
        /// Walks the panel's container and sorts its related objects into the editor's collections.
        /// Objects of any other type are ignored.
        /// </summary>
        private void InitializeData()
        {
            Trace.TraceInformation("InitializeData Enter");
            foreach (IDataServiceObject relatedObject in this.DataObject.Container)
            {
                if (relatedObject is Itv2IntrusionUsers)
                {
                    Itv2IntrusionUsers user = relatedObject as Itv2IntrusionUsers;
                    // Users are added only if userCollection.Contains does not already report
                    // them, so repeated calls do not duplicate users already present.
                    if (!this.userCollection.Contains(user))
                    {
                        this.userCollection.Add(user);
                    }
                }
                else if (relatedObject is Itv2PanelZoneMapping)
                {
                    Itv2PanelZoneMapping map = relatedObject as Itv2PanelZoneMapping;
                    // Zone mappings are always appended, while zoneMapping keeps only the last
                    // ZoneNumber seen for each VirtualZoneIndex. For example, mappings 3→10 and
                    // then 3→12 leave both in virtualZoneCollection but zoneMapping[3] = 12.
                    this.virtualZoneCollection.Add(map);
                    if (this.zoneMapping.ContainsKey(map.VirtualZoneIndex))
                    {
                        this.zoneMapping[map.VirtualZoneIndex] = map.ZoneNumber;
                    }
                    else
                    {
                        this.zoneMapping.Add(map.VirtualZoneIndex, map.ZoneNumber);
                    }
                }
            }

            Trace.TraceInformation("InitializeData Exit");
        }

        /// <summary>
        /// Rebuilds the user grid from scratch. Row one is reserved for the master code, followed
        /// by one row per panel user, with linked personnel resolved in a single batched query.
        /// </summary>
        private void IntializePanelUserMapGrid()
        {
            // Starts a fresh, empty PIN cache on each rebuild.
            this.personnelPinCache = new List<int>();
            this.dataGridView1.Rows.Clear();

            int ind = this.dataGridView1.Rows.Add();

            DataGridViewRow row = this.dataGridView1.Rows[ind];
            // The reserved master-code row takes user index 1 and is greyed and read-only, so it
            // cannot be edited or reassigned.
            row.Cells[0].Value = 1;
            row.Cells[1].Value = Resources.ReservedForMasterCode;
            row.Cells[2].Value = Resources.ReservedForMasterCode;
            row.DefaultCellStyle = new DataGridViewCellStyle { BackColor = System.Drawing.Color.LightGray };
            row.ReadOnly = true;

            // With no users, only the reserved row remains, and no sort or clearing below takes
            // place.
            if (this.userCollection != null && this.userCollection.Count > 0)
            {
                // The query selects Personnel whose GUID appears in the users' PersonnelGUID list
                // and loads only ObjectID and Name.
                object[] personelnIds = this.userCollection.Select(u => (object)u.PersonnelGUID).ToArray<object>();
                CollectionCriteria criteria = new CollectionCriteria
                {
                    TypeFullName = typeof(Personnel).FullName,
                    InStatementInfo = new InStatementInfo
                    {
                        InStatementPropertyName = "GUID",
                        InStatementType = typeof(Personnel).FullName,
                        InStatementValues = personelnIds
                    },
                    Properties = new string[] { "ObjectID", "Name" }
                };

                DataServiceCollection personnelCollection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;

                List<Personnel> personnelCollectionList = null;

                if (personnelCollection != null)
                {
                    // Turning off container loading on enumeration keeps the Select below to the
                    // two requested properties rather than loading each object's container.
                    personnelCollection.LoadContainerOnEnumeration = false;
                    personnelCollectionList = personnelCollection.Select(p => p as Personnel).ToList<Personnel>();
                }

                foreach (Itv2IntrusionUsers panelUserMap in this.userCollection)
                {
                    Personnel user = null;

                    // instead of requesting each personnel as we go along, just load them all in once as above and keep around for later
                    if (personnelCollectionList != null)
                    {
                        // Users are matched to personnel by GUID. A user with no match keeps an
                        // empty selection cell but still gets a row.
                        user = personnelCollectionList.Find(p => p.GUID == panelUserMap.PersonnelGUID);
                    }

                    int index = this.dataGridView1.Rows.Add();
                    DataGridViewRow r = this.dataGridView1.Rows[index];
                    // UserIndex and Name come from the user mapping object's own indexer, not from
                    // the personnel record.
                    r.Cells[0].Value = panelUserMap["UserIndex"];
                    r.Cells[1].Value = panelUserMap["Name"];
                    if (user != null)
                    {
                        DataGridViewSelectionCell cell = r.Cells[2] as LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionCell;
                        if (cell != null)
                        {
                            // The selection cell stores an ObjectKey for the personnel as its
                            // value and the raw ObjectID in Tag.
                            cell.Value = new ObjectKey(typeof(Personnel), user.ObjectID);
                            cell.Tag = user.ObjectID;
                        }
                    }
                }

                if (this.dataGridView1.Columns["dgvUserIndex"] != null)
                {
                    // Sorting by user index puts the reserved row first when the other indices are
                    // above 1. For example, users loaded as 5 then 2 display as 1, 2, 5.
                    this.dataGridView1.Sort(this.dataGridView1.Columns["dgvUserIndex"], ListSortDirection.Ascending);
                }

                // This clearing happens only in the non-empty branch, so with no users the
                // collection keeps whatever it held before.
                this.UpdatedUsersForPersonnelmapping.Clear();
            }
        }
    }
}
