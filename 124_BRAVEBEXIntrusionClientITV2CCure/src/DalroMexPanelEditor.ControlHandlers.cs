/*
 * Sets up and drives the controls of the intrusion panel editor. InitializeControls fills tab,
 * label, column, button and tooltip text from resources and then calls InitializePrivileges.
 * InitializeTriggersTab limits which status properties and ActivateEvent actions the triggers
 * control offers. The check box and combo box handlers turn the late-to-open day fields, the
 * encryption key fields and the IP address and port fields on or off. The virtual zone grid,
 * dataGridView2, is edited by the add and remove buttons. Removal queues entries into the shared
 * virtualZonesTobeRemoved and mappingTobeRemoved collections, and ModifyFilterForVirtualZones
 * narrows the dgvVirtualZones lookup using the same itv2PanelObject field.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using TextBox = System.Windows.Forms.TextBox;
    using LanneDex.CrossFire.Client.Actions;
    using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.Actions;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

    public partial class DalroMexPanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, 
        ISupportedCommonTabs
    {
        #region Private Methods

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        private void InitializeControls()
        {
            // Everything runs inside one try block, so the first assignment that throws skips all
            // remaining text, the tooltips and the InitializePrivileges call. The exception is
            // only logged.
            try
            {
                //Removing status icons and status descriptions from RENBELIX panel view
                DisableStatusControls();

                // Tab captions are set by position in the tab control's Controls collection.
                // Reordering or inserting a tab page means these seven indexes must be updated, or
                // tabs get the wrong captions. Having fewer than seven pages throws and aborts the
                // rest of the method.
                this.DalroMexTabControl.Controls[0].Text = Resources.TabAdvancePanelConfigText;
                this.DalroMexTabControl.Controls[1].Text = Resources.TabLateToOpenPartitionText;
                this.DalroMexTabControl.Controls[2].Text = Resources.TabDeviceInfoText;
                this.DalroMexTabControl.Controls[3].Text = Resources.TabStatusText;
                this.DalroMexTabControl.Controls[4].Text = Resources.ITV2_UserText;
                this.DalroMexTabControl.Controls[5].Text = Resources.TabTriggersText;
                this.DalroMexTabControl.Controls[6].Text = Resources.TabVirtualZonesText;

                this.lblConnectionType.Text = Resources.LabelConnectionTypeText;
                this.lblPanelType.Text = Resources.LabelPanelTypeText;
                this.lblPanelAccountNumber.Text = Resources.LabelPanelAccountNumberText;
                this.lblAccessCode.Text = Resources.LabelAccessCodeText;
                this.lblIPAddress.Text = Resources.LabelIPAddressText;
                this.lblAlarmPort.Text = Resources.LabelAlarmPortText;

                this.lblDeviceSWVersion.Text = Resources.LabelDeviceSWVersionText;
                this.lblProtocolVersion.Text = Resources.LabelProtocolVersionText;
                this.lblInstallerCode.Text = Resources.LabelInstallerCodeText;
                this.lblLastSyncedTime.Text = Resources.LabelLastSyncedTimeText;
                this.lblTimeZone.Text = Resources.Itv2LabelTimeZoneText;
                this.lblMaxZones.Text = Resources.LabelMaxZonesText;
                this.lblMaxUsers.Text = Resources.LabelMaxUsersText;
                this.lblMaxPartitions.Text = Resources.LabelMaxPartitionsText;
                this.lblMaxOutputs.Text = Resources.LabelMaxOutputsText;

                this.lblCommunicationStatus.Text = Resources.LabelCommunicationStatusText;
                this.lblSynchronizationStatus.Text = Resources.LabelSynchronizationStatusText;
                this.lblSystemTrouble.Text = Resources.LabelSystemTroubleText;
                this.lblCommunicationTrouble.Text = Resources.LabelCommunicationTroubleText;
                this.lblSensorTrouble.Text = Resources.LabelSensorTroubleText;
                this.lblSystemPeripheralTrouble.Text = Resources.LabelSystemPeripheralTroubleText;

                this.lblLateToOpenControl.Text = Resources.LabelLateToOpenControlText;
                this.lblSundayHour.Text = Resources.LabelSundayHourText;
                this.lblSundayMinute.Text = Resources.LabelSundayMinuteText;
                this.lblMondayHour.Text = Resources.LabelMondayHourText;
                this.lblMondayMinute.Text = Resources.LabelMondayMinuteText;
                this.lblTuesdayHour.Text = Resources.LabelTuesdayHourText;
                this.lblTuesdayMinute.Text = Resources.LabelTuesdayMinuteText;
                this.lblWednesdayHour.Text = Resources.LabelWednesdayHourText;
                this.lblWednesdayMinute.Text = Resources.LabelWednesdayMinuteText;
                this.lblThursdayHour.Text = Resources.LabelThursdayHourText;
                this.lblThursdayMinute.Text = Resources.LabelThursdayMinuteText;
                this.lblFridayHour.Text = Resources.LabelFridayHourText;
                this.lblFridayMinute.Text = Resources.LabelFridayMinuteText;
                this.lblSaturdayHour.Text = Resources.LabelSaturdayHourText;
                this.lblSaturdayMinute.Text = Resources.LabelSaturdayMinuteText;
                this.lblEnablePanelEventBuffer.Text = Resources.LblEnablePanelEventBufferText;

                // Setting 'User' tab control text
                this.dgvUserIndex.HeaderText = Resources.Itv2UserIndexText;
                this.dgvUserName.HeaderText = Resources.Itv2UserNameText;
                this.dgvUsers.HeaderText = Resources.Itv2UsersText;

                // Setting 'Virtual Zones' tab control text
                this.dgvVirtualZoneIndex.HeaderText = Resources.Itv2VirtualZoneIndexText;
                this.dgvVirtualZones.HeaderText = Resources.Itv2VirtualZonesText;
                this.toolStripButtonAddZone.Text = Resources.ITV2_AddZoneButtonText;
                this.toolStripButtonRemoveZone.Text = Resources.ITV2_RemoveZoneButtonText;
                this.toolStripButtonSaveZone.Text = Resources.ITV2_SaveZoneButtonText;

                this.checkBoxEncryption.Text = Resources.CheckBoxEncryptionText;
                // The four eye-image buttons sit next to the access code, installer code and
                // encryption key boxes. Each one gets its own tooltip further down.
                this.txtAccessCodeViewButton.Image = Resources.eye;
                this.txtInstallerCodeViewButton.Image = Resources.eye;
                this.txtlocalEncryptionKeyViewButton.Image = Resources.eye;
                this.txtremoteEncryptionKeyViewbutton.Image = Resources.eye;

                // Setting tooltips
                // ------------------------- General Editor tab -------------------------
                // link up the test help content to the tool tip provider
                this.DalroMexPanelToolTipProvider.SetToolTip(this.checkBoxEncryption, Resources.CheckBoxEncryptionToolTip);

                this.labelLocalEncryptionKey.Text = Resources.labelLocalEncryptionKeyText;
                this.DalroMexPanelToolTipProvider.SetToolTip(this.textBoxLocalEncryptionKey, Resources.LocalEncryptionKeyToolTip);

                this.labelRemoteEncryptionKey.Text = Resources.labelRemoteEncryptionKeyText;
                this.DalroMexPanelToolTipProvider.SetToolTip(this.textBoxRemoteEncryptionKey, Resources.RemoteEncryptionKeyToolTip);

                this.DalroMexPanelToolTipProvider.SetToolTip(this.comboBoxConnectionType, Resources.TooltipPanelConnectionTypeText);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.comboBoxPanelType, Resources.TooltipPanelPanelTypeText);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtPanelAccountNumber, Resources.TooltipPanelAccountNumberText);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtAccessCode, Resources.TooltipPanelAccessCodeText);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtIPAddress, Resources.TooltipPanelIPAddressText);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtAlarmPort, Resources.TooltipPanelAlarmPortText);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtInstallerCode, Resources.TooltipPanelInstallerCodeText);

                // ------------------------- Partitions tab -------------------------
                // link up the test help content to the tool tip provider
                this.DalroMexPanelToolTipProvider.SetToolTip(this.checkBoxLateToOpenControl, Resources.TooltipPartitionLateToOpenControlText);

                // Every hour box gets the invalid-hour tooltip and every minute box gets the
                // invalid-minute tooltip. These texts are shown on hover, not only when the entry
                // is wrong.
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtSundayHH, Resources.Itv2InvalidHourEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtSundayMM, Resources.Itv2InvalidMinuteEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtMondayHH, Resources.Itv2InvalidHourEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtMondayMM, Resources.Itv2InvalidMinuteEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtTuedayHH, Resources.Itv2InvalidHourEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtTuedayMM, Resources.Itv2InvalidMinuteEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtWednesdayHH, Resources.Itv2InvalidHourEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtWednesdayMM, Resources.Itv2InvalidMinuteEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtThursdayHH, Resources.Itv2InvalidHourEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtThursdayMM, Resources.Itv2InvalidMinuteEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtFridayHH, Resources.Itv2InvalidHourEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtFridayMM, Resources.Itv2InvalidMinuteEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtSaturdayHH, Resources.Itv2InvalidHourEntryToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtSaturdayMM, Resources.Itv2InvalidMinuteEntryToolTip);

                // ------------------------- Status tab -------------------------
                // link up the test help content to the tool tip provider

                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtSystemTrouble, Resources.Itv2SystemTroubleToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtCommunicationTrouble, Resources.Itv2CommunicationTroubleToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtSystemPeripheralTrouble, Resources.Itv2SystemPeripheralTroubleToolTip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtSensorTrouble, Resources.Itv2SensorTroubleToolTip);

                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtAccessCodeViewButton, Resources.Accesscodeeyebuttontooltip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtInstallerCodeViewButton, Resources.Installercodeeyebuttontooltip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtlocalEncryptionKeyViewButton, Resources.Localencryptionkeyeyebuttontooltip);
                this.DalroMexPanelToolTipProvider.SetToolTip(this.txtremoteEncryptionKeyViewbutton, Resources.Remoteencryptionkeyeyebuttontooltip);

                // Initialize Privileges
                this.InitializePrivileges();
            }
            catch (Exception exception)
            {
                // The first argument to WriteEntry is the event source and the second is the entry
                // text, so only the exception message is recorded, not its stack trace. The method
                // returns normally with the control partly initialized.
                System.Diagnostics.EventLog.WriteEntry("ITV2 Client: DalroMexPanelEditor.InitializeControls() ", exception.Message);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxLateToOpenControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CheckBoxLateToOpenControlCheckedChanged(object sender, EventArgs e)
        {
            // The fourteen day hour and minute boxes become editable only while late-to-open
            // control is checked. Unchecking disables them but keeps their text.
            if (this.checkBoxLateToOpenControl.Checked)
            {
                this.EnableDisableControls(true);
            }
            else
            {
                this.EnableDisableControls(false);
            }
        }

        /// <summary>
        /// Enables the disable controls.
        /// </summary>
        /// <param name="parameter">if set to <c>true</c> [parameter].</param>
        private void EnableDisableControls(bool parameter)
        {
            // All seven days get both their hour and minute box set to the same state. A newly
            // added day box must be added here too, or it will ignore the check box.
            this.txtSaturdayHH.Enabled = parameter;
            this.txtSaturdayMM.Enabled = parameter;
            this.txtMondayHH.Enabled = parameter;
            this.txtMondayMM.Enabled = parameter;
            this.txtTuedayHH.Enabled = parameter;
            this.txtTuedayMM.Enabled = parameter;
            this.txtWednesdayHH.Enabled = parameter;
            this.txtWednesdayMM.Enabled = parameter;
            this.txtThursdayHH.Enabled = parameter;
            this.txtThursdayMM.Enabled = parameter;
            this.txtFridayHH.Enabled = parameter;
            this.txtFridayMM.Enabled = parameter;
            this.txtSundayHH.Enabled = parameter;
            this.txtSundayMM.Enabled = parameter;
        }

        /// <summary>
        /// Enables the disable encryption controls.
        /// </summary>
        /// <param name="parameter">if set to <c>true</c> [parameter].</param>
        private void EnableDisableEncryptionControls(bool parameter)
        {
            // The local and remote key labels and boxes first take the requested state. The panel
            // type check below can then override only the remote pair.
            labelLocalEncryptionKey.Enabled = parameter;
            textBoxLocalEncryptionKey.Enabled = parameter;
            labelRemoteEncryptionKey.Enabled = parameter;
            textBoxRemoteEncryptionKey.Enabled = parameter;

            // Panel type index 0 overrides the requested state: the remote key is always disabled
            // and its text cleared. For example, with encryption checked and index 0 selected, the
            // local key is enabled while the remote key stays disabled and empty.
            if (comboBoxPanelType.SelectedIndex == 0)
            {
                labelRemoteEncryptionKey.Enabled = false;
                textBoxRemoteEncryptionKey.Enabled = false;
                textBoxRemoteEncryptionKey.Text = string.Empty;
            }
        }

        /// <summary>
        /// Initializes the triggers tab.
        /// </summary>
        private void InitializeTriggersTab()
        {
            // Filling values for action control
            try
            {
                // These eight resource strings are the only property names the triggers action
                // control lets the user pick. The list is also kept in the listTriggerProperty
                // field.
                listTriggerProperty = new List<string>()
                {
                    Resources.OnlineStatus,
                    Resources.SynchronizationStatus,
                    Resources.FirmwareDownloadStatus,
                    Resources.SystemTrouble,
                    Resources.CommunicationTrouble,
                    Resources.SensorTrouble,
                    Resources.SystemPeripheralTrouble,
                    Resources.RelayTrouble
                };

                // Allow the user to select items in the Display Properties pane:
                this.actionControlTriggers.ValidProperties = listTriggerProperty;

                // To register an event handler for the status property box:
                this.actionControlTriggers.SelectedPropertyValueChanging +=
                    new ActionControl.SelectedPropertyValueChangingHandler(this.triggers_SelectedPropertyValueChanging);

                // The filter limits selectable actions to non-template records that belong to this
                // panel's controller or to none.
                string actionWhereClause;
                //Some change has been made to be able to add Alarm when Object State is New 

                if (this.itv2PanelObject.State == ObjectState.New)
                {
                    // A new panel has no stored ID yet, so only actions with a controller ID of 0
                    // or NULL can be offered.
                    actionWhereClause = "Template = 0 AND (ControllerID = 0 OR ControllerID IS NULL)";
                }
                else
                {
                    // The panel's ObjectID is formatted straight into the clause. For example,
                    // ObjectID 42 gives "Template = 0 AND (ControllerID = 42 OR ControllerID IS
                    // NULL OR ControllerID = 0)".
                    actionWhereClause = string.Format("Template = 0 AND (ControllerID = {0} OR ControllerID IS NULL OR ControllerID = 0)", this.itv2PanelObject.ObjectID);
                }

                // The empty argument array matches the clause, which has no ? placeholders because
                // any ID is already inlined.
                this.actionControlTriggers.AddActionConstraint(
                    typeof(ActivateEvent),
                    true,
                actionWhereClause,
                new object[0],
                false);
            }
            catch (Exception exception)
            {
                // A failure here leaves the triggers control without its property list or
                // constraint and is only written to the event log.
                System.Diagnostics.EventLog.WriteEntry("ITV2 Client: DalroMexPanelEditor.InitializeTriggersTab() ", exception.Message);
            }
        }

        /// <summary>
        /// Handles the SelectedPropertyValueChanging event of the triggers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ActionControlEventArgs"/> instance containing the event data.</param>

        private void triggers_SelectedPropertyValueChanging(object sender, LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControlEventArgs e)
        {
        }

        /// <summary>
        /// Handles the SelectedValueChanged event of the comboBoxConnectionType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ComboBoxConnectionTypeSelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is unboxed as a KeyValuePair of strings, so a null selection throws
                // and is caught below. Only the key is compared, case-sensitively.
                if (((KeyValuePair<string, string>)this.comboBoxConnectionType.SelectedItem).Key == "TCP" && this.itv2PanelObject != null && !this.itv2PanelObject.Template)
                {
                    this.txtIPAddress.Enabled = true;
                    this.txtAlarmPort.Enabled = true;
                }

                // TCP and UDP both enable the IP address and alarm port boxes. No check is made
                // when the panel object is null or a template, so the boxes keep their current
                // state in that case.
                if (((KeyValuePair<string, string>)this.comboBoxConnectionType.SelectedItem).Key == "UDP" && this.itv2PanelObject != null && !this.itv2PanelObject.Template)
                {
                    this.txtIPAddress.Enabled = true;
                    this.txtAlarmPort.Enabled = true;
                }

                // Serial disables the address and port boxes but leaves their text in place. Any
                // key other than these three changes nothing.
                if (((KeyValuePair<string, string>)this.comboBoxConnectionType.SelectedItem).Key == "Serial" && this.itv2PanelObject != null && !this.itv2PanelObject.Template)
                {
                    this.txtIPAddress.Enabled = false;
                    this.txtAlarmPort.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.EventLog.WriteEntry("ITV2 Client: DalroMexPanelEditor.ComboBoxConnectionTypeSelectedValueChanged() ", exception.Message);
            }
        }

        /// <summary>
        /// Sets the live data.
        /// </summary>
        private void SetLiveData()
        {
            // Only the six Status tab boxes are flagged here: communication, synchronization and
            // the four trouble fields.
            this.txtCommunicationStatus.LiveData = true;
            this.txtSynchronizationStatus.LiveData = true;
            this.txtSystemTrouble.LiveData = true;
            this.txtCommunicationTrouble.LiveData = true;
            this.txtSensorTrouble.LiveData = true;
            this.txtSystemPeripheralTrouble.LiveData = true;
        }

        /// <summary>
        /// Restricts key presses to digits, control keys and a single decimal point.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void KeyPressValidation(object sender, KeyPressEventArgs e)
        {
            // Accept only digits and the decimal point
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                // Setting Handled to true drops the key. Letters, spaces and symbols are rejected,
                // while digits, the dot and control keys such as Backspace get through.
                e.Handled = true;
            }

            // Accept only one decimal point
            TextBox txt = sender as TextBox;
            // A second dot is rejected by checking the current text. For example, with "12.5" in
            // the box, typing "." is dropped, but typing "3" is accepted and gives "12.53".
            if (txt != null && e.KeyChar == '.' && txt.Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxEncryption control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CheckBoxEncryptionCheckedChanged(object sender, EventArgs e)
        {
            // The key fields are enabled or disabled first, and this still runs the panel type
            // check that may clear the remote key.
            this.EnableDisableEncryptionControls(this.checkBoxEncryption.Checked);
            
            // Unchecking encryption wipes both keys, so rechecking it starts with empty key boxes
            // rather than restoring the old values.
            if (!this.checkBoxEncryption.Checked)
            {
                this.textBoxLocalEncryptionKey.Text = string.Empty;
                this.textBoxRemoteEncryptionKey.Text = string.Empty;
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonAddZone control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonAddZone_Click(object sender, EventArgs e)
        {
            // Collects the index numbers already used in column 0 so the new row gets one not yet
            // taken. Rows whose first cell is empty are skipped.
            List<int> lstIndexValues = new List<int>();
            // A new row is allowed while the grid holds at most MaxFob rows. MaxFob comes from
            // casting itv2PanelObject to Itv2IntrusionPanel.
            if (this.dataGridView2.Rows.Count >= 0 && this.dataGridView2.Rows.Count < (itv2PanelObject as Itv2IntrusionPanel).MaxFob + 1)
            {
                for (int i = 0; i < this.dataGridView2.Rows.Count; i++)
                {
                    if (this.dataGridView2.Rows[i].Cells[0] != null && this.dataGridView2.Rows[i].Cells[0].Value != null)
                    {
                        lstIndexValues.Add(Convert.ToInt32(this.dataGridView2.Rows[i].Cells[0].Value));
                    }
                }
            }
            else
            {
                // Clears the last row's error text before the limit message is shown. The method
                // then returns without adding a row.
                this.dataGridView2.Rows[this.dataGridView2.Rows.Count - 1].ErrorText = string.Empty;
                MessageBox.Show(Resources.Itv2VirtualZoneMaxError, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Takes the smallest number from 1 to MaxFob that is not already used. For example,
            // with MaxFob 4 and used indexes {1, 3}, the candidate is 2.
            int nextCandidateIndex = (from item in Enumerable.Range(1, (itv2PanelObject as Itv2IntrusionPanel).MaxFob).Except(lstIndexValues) select item).First();
            int rowIndex = this.dataGridView2.Rows.Add();

            // The first row always gets index 1, which is also what the candidate search yields on
            // an empty grid. Later rows get the computed candidate.
            if (rowIndex == 0)
            {
                this.dataGridView2.Rows[rowIndex].Cells[0].Value = 1;
            }
            else
            {
                this.dataGridView2.Rows[rowIndex].Cells[0].Value = nextCandidateIndex;
            }
        }

        /// <summary>
        /// Modifies Filter for Virtual Zone data grid view
        /// </summary>
        private void ModifyFilterForVirtualZones()
        {
            // The first placeholder is bound to this panel's ObjectID, the first value in
            // whereParameter. Each later "?" must be added in the same order as its argument.
            string whereClause = "DeviceID = ?";
            List<object> whereParameter = new List<object> { itv2PanelObject.ObjectID };

            // To remove the Virtaual Zone Object self from list which has the same ITemName
            foreach (DataGridViewRow gridRow in this.dataGridView2.Rows)
            {
                try
                {
                    // Column 1's Tag holds either a numeric ID or an ObjectKey. Rows with no Tag
                    // add no exclusion.
                    if (gridRow.Cells[1].Tag != null)
                    {
                        int virtualZoneAlaramId;
                        // When the Tag does not parse as an integer, it is cast to ObjectKey and
                        // the zone is fetched from the server. That zone's ObjectID is written
                        // into the clause as text, not as a parameter.
                        if (!int.TryParse(gridRow.Cells[1].Tag.ToString(), out virtualZoneAlaramId))
                        {
                            ObjectKey key = (ObjectKey)gridRow.Cells[1].Tag;
                            Itv2IntrusionZone zone = ClientServerConnection.Instance.FindObject(key) as Itv2IntrusionZone;
                            if (zone != null)
                            {
                                whereClause = whereClause + " AND ObjectID!=" + zone.ObjectID.ToString();
                            }
                        }

                        // When TryParse fails it leaves 0, so a row handled through its ObjectKey
                        // never reaches this branch. For example, panel 7 with Tags "12" and the
                        // key of zone 15 gives "DeviceID = ? AND ObjectID!=15 AND ObjectID!= ?"
                        // with the arguments [7, 12].
                        if (virtualZoneAlaramId > 0)
                        {
                            whereClause += " AND ObjectID!= ?";
                            whereParameter.Add(virtualZoneAlaramId);
                        }
                    }
                }
                catch
                {
                }
            }

            // The lookup column shows only this panel's zones that are not already used in another
            // grid row. The clause and its arguments are replaced together so their placeholders
            // and values stay matched.
            this.dgvVirtualZones.WhereClause = whereClause;
            this.dgvVirtualZones.WhereArgs = whereParameter.ToArray();        
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonRemoveZone control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonRemoveZone_Click(object sender, EventArgs e)
        {
            List<int> removalRecord = new List<int>();
            // With nothing selected, nothing is removed and nothing is queued.
            if (this.dataGridView2.SelectedRows.Count == 0)
            {
                return;
            }
            removalRecord.Clear();

            foreach (DataGridViewRow gridViewRow in this.dataGridView2.SelectedRows)
            {
                // Rows without a value in column 0 are neither removed from the grid nor queued.
                if (gridViewRow.Cells[0].Value != null)
                {
                    int virtualZoneIndex = Convert.ToInt32(gridViewRow.Cells[0].Value);
                    removalRecord.Add(gridViewRow.Index);
                    // The zone key is read from the column 1 cell Tag first and from the row Tag
                    // if that is null.
                    ObjectKey zoneKey = gridViewRow.Cells[1].Tag as ObjectKey;
                    if (zoneKey == null)
                    {
                        zoneKey = gridViewRow.Tag as ObjectKey;
                    }

                    // Checking for sounder zone 
                    bool isOutputType = false;
                    // The isOutputType value that comes back is not used here. Only a nonzero zone
                    // number causes the removal to be queued.
                    int zoneNumber = this.GetZoneNumber(zoneKey, out isOutputType);

                    ////Fill the VirtualZones to be removed List
                    if (zoneNumber != 0)
                    {
                        // ContainsKey is checked first so Add is never called with an index that
                        // is already present. A repeated removal just sets the index's value to 0
                        // again.
                        if (virtualZonesTobeRemoved.ContainsKey(virtualZoneIndex))
                        {
                            virtualZonesTobeRemoved[virtualZoneIndex] = 0;
                        }
                        else
                        {
                            virtualZonesTobeRemoved.Add(virtualZoneIndex, 0);
                        }

                        // A mapping of the virtual index and zone number is added on every
                        // removal, even when the index was already queued, so mappingTobeRemoved
                        // can hold repeats.
                        VirtualZoneMapping virtualZoneMapping = new VirtualZoneMapping();
                        virtualZoneMapping.VirtualZoneIndex = virtualZoneIndex;
                        virtualZoneMapping.ZoneNumber = zoneNumber;
                        mappingTobeRemoved.Add(virtualZoneMapping);
                    }
                }
            }

            // Remove from the highest index down so earlier removals do not shift later ones
            removalRecord.Sort();
            // The sort puts the row indexes in ascending order whatever order SelectedRows gave
            // them, so looping backward removes the highest first. For example, selected rows 5
            // and 2 become [2, 5], so row 5 is removed before row 2 and row 2 stays in place.
            for (int i = removalRecord.Count - 1; i >= 0; i--)
            {
                this.dataGridView2.Rows.RemoveAt(removalRecord[i]);
            }
        }
        #endregion
    }
}
