/*
 * Validates a panel editor's inputs when the panel is saved, copies them onto itv2PanelObject, and
 * then updates the user-to-personnel links for the panel on the server. Saving runs its checks in
 * a fixed order and reports only the first failure through SetError and the save args; later steps
 * run only when every earlier check has passed. At the end it calls SavePersonnelUserMapping,
 * which walks the grid rows flagged in UpdatedUsersForPersonnelmapping and hands each user and
 * personnel pair to ValidatePersonnelPINandUpdate. That method relies on IsPersonnelStateValid to
 * decide whether a link may be written. RemoveVirtualZones separately deletes the stored zone
 * mapping for each entry in mappingTobeRemoved and turns each of those zones back into a regular
 * zone.
 */
using System;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using System.Text.RegularExpressions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using System.Diagnostics;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient 
{  
    public partial class DalroMexPanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, LanneDex.CrossFire.Client.Core.ISupportedCommonTabs
    {
        #region IClientComponent Members

        /// <summary>
        /// Save handler for the panel editor. Each failed check calls SetError with the save args
        /// and returns at once, so only the first error found is reported. Any exception is caught,
        /// written to the event log, and cancels the save.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                // Clears any error left by an earlier save attempt before the checks start; it is
                // called again at the start of the non-template branch.
                ClearError();

                // When DoNotProceed returns true, the save is cancelled before any check runs or
                // any field is copied.
                if (DoNotProceed())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                // Template panels skip every check in this block, but the copying below still
                // runs. An empty or non-numeric alarm port therefore makes Convert.ToInt32 throw,
                // and the catch cancels the save.
                if (!itv2PanelObject.Template)
                {
                    ClearError();

                    //Validate panel name field
                    string Query = "Name = ?";
                    object[] Tokens = new object[] { itv2PanelObject.Name };

                    // A stored panel excludes its own ObjectID, so saving it again under an
                    // unchanged name does not match itself. A new panel has no stored row to
                    // exclude. The later uniqueness queries follow the same pattern.
                    if (itv2PanelObject.State != ObjectState.New)
                    {
                        Query = "Name = ? and ObjectID != ?";
                        Tokens = new object[] { itv2PanelObject.Name, itv2PanelObject.ObjectID };
                    }

                    DataServiceCollection findPanels = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPanel), Query, Tokens) as DataServiceCollection;

                    if (findPanels != null)
                    {
                        // Turned off on each result collection before Count is read; only the
                        // number of matches is used, never the items.
                        findPanels.LoadContainerOnEnumeration = false;
                    }

                    // Any match means another panel already has this name. For example, a second
                    // panel named "Lobby" is rejected.
                    if (findPanels != null && findPanels.Count > 0)
                    {
                        // The name box belongs to the parent form, so it is looked up by name with
                        // a recursive search. If no such control exists, indexing [0] throws and
                        // the catch cancels the save.
                        SetError(ParentForm.Controls.Find("nameTextBox", true)[0], Properties.Resources.NameExistsError, args);
                        return;
                    }

                    //Validate panel account number field
                    if (string.IsNullOrEmpty(txtPanelAccountNumber.Text))
                    {
                        SetError(txtPanelAccountNumber, Properties.Resources.PanelAccountNumberNotValidError, args);
                        return;
                    }

                    // The account number must have exactly 12 characters; 11 or 13 give the same
                    // error as an empty box.
                    if (txtPanelAccountNumber.Text.Length != 12)
                    {
                        SetError(txtPanelAccountNumber, Properties.Resources.PanelAccountNumberNotValidError, args);
                        return;
                    }

                    // The pattern accepts only hex digits. Its * would match an empty string, but
                    // that case was already rejected above. "00A1B2C3D4E5" passes, while
                    // "00A1B2C3D4EG" fails.
                    Regex intRegex = new Regex("^[0-9a-fA-F]*$");

                    if (!intRegex.IsMatch(txtPanelAccountNumber.Text))
                    {
                        SetError(txtPanelAccountNumber, Properties.Resources.PanelAccountNumberNotValidError, args);
                        return;
                    }

                    //panel account no should be unique
                    string Query1 = "PanelAccountNumber = ?";
                    object[] Tokens1 = new object[] { txtPanelAccountNumber.Text };

                    if (itv2PanelObject.State != ObjectState.New)
                    {
                        Query1 = "PanelAccountNumber = ? and ObjectID != ?";
                        Tokens1 = new object[] { txtPanelAccountNumber.Text, itv2PanelObject.ObjectID };
                    }

                    // The account number must be unique across all stored panels, excluding this
                    // one when it is already stored.
                    DataServiceCollection findNoPanels = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPanel), Query1, Tokens1) as DataServiceCollection;

                    if (findNoPanels != null)
                    {
                        findNoPanels.LoadContainerOnEnumeration = false;
                    }

                    if (findNoPanels != null && findNoPanels.Count > 0)
                    {
                        SetError(txtPanelAccountNumber, Properties.Resources.PanelAccountNumExistsError, args);
                        return;
                    }

                    // The access code is only checked for presence; no length or format rule is
                    // applied here.
                    if (string.IsNullOrEmpty(txtAccessCode.Text))
                    {
                        SetError(txtAccessCode, Properties.Resources.AccessCodeNotValidError, args);
                        return;
                    }

                    //validate IP address
                    if (comboBoxConnectionType.Text == Properties.Resources.TCP)
                    {
                        //IPAddress is required
                        if (!string.IsNullOrEmpty(txtIPAddress.Text))
                        {
                            //Validate ip address
                            if (!regEx.IsMatch(txtIPAddress.Text))
                            {
                                // The text is tested against the regEx field. A non-empty address
                                // that fails the test gets the format error, while an empty
                                // address gets the missing-address error below.
                                SetError(txtIPAddress, Properties.Resources.IPAddressNotInValidFormatError, args);
                                return;
                            }
                        }
                        else// ip address not provided
                        {
                            SetError(txtIPAddress, Properties.Resources.IPAddressNotValidError, args);
                            return;
                        }
                    }

                    // Runs only for TCP, after the address has passed the format check, so the
                    // split below works on an address that matched regEx.
                    if (comboBoxConnectionType.Text == Properties.Resources.TCP)
                    {
                        //panel account number exists
                        string Query2 = "PanelAccountNumber = ?";
                        object[] Tokens2 = new object[] { txtPanelAccountNumber.Text };

                        if (itv2PanelObject.State != ObjectState.New)
                        {
                            Query2 = "PanelAccountNumber = ? and ObjectID != ?";
                            Tokens2 = new object[] { txtPanelAccountNumber.Text, itv2PanelObject.ObjectID };
                        }

                        // Runs the same account-number query as above; if it finds a match, it
                        // reports PanelAccountNumberNotUnique instead.
                        DataServiceCollection collItv2IntrusionPanels = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPanel), Query2, Tokens2) as DataServiceCollection;

                        if (collItv2IntrusionPanels != null)
                        {
                            collItv2IntrusionPanels.LoadContainerOnEnumeration = false;
                        }
                        if (collItv2IntrusionPanels != null && collItv2IntrusionPanels.Count > 0)
                        {
                            SetError(txtPanelAccountNumber, Properties.Resources.PanelAccountNumberNotUnique, args);
                            return;
                        }

                            string[] ips = txtIPAddress.Text.Split(new char[] { '.' }, 4);

                        if (System.Convert.ToInt32(ips[0].Trim()) == 0)
                        {
                            SetError(txtIPAddress, Properties.Resources.IPAddressInvalidOctetZeroError, args);
                            return;
                        }

                        //Alarm Port
                        if (string.IsNullOrEmpty(txtAlarmPort.Text))
                        {
                            SetError(txtAlarmPort, Properties.Resources.AlarmPortNotValidError, args);
                            return;
                        }

                        // The port text is converted before IsWithin is called, so a non-numeric
                        // port throws into the catch. IsWithin is called with the bounds 1025 and
                        // 65536, and a true result reports AlarmPortNotInRangeError.
                        if (MyExtensions.IsWithin(System.Convert.ToInt32(txtAlarmPort.Text), 1025, 65536))
                        {
                            SetError(txtAlarmPort, Properties.Resources.AlarmPortNotInRangeError, args);
                            return;
                        }

                        //alarm port should be unique
                        string Query3 = "AlarmPort = ?";
                        // The port is passed to the query as its text, although it is stored on
                        // the panel as an int.
                        object[] Tokens3 = new object[] { txtAlarmPort.Text };

                        if (itv2PanelObject.State != ObjectState.New)
                        {
                            Query3 = "AlarmPort = ? and ObjectID != ?";
                            Tokens3 = new object[] { txtAlarmPort.Text, itv2PanelObject.ObjectID };
                        }

                        DataServiceCollection findAlarmports = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPanel), Query3, Tokens3) as DataServiceCollection;

                        if (findAlarmports != null)
                        {
                            findAlarmports.LoadContainerOnEnumeration = false;
                        }

                        if (findAlarmports != null && findAlarmports.Count > 0)
                        {
                            SetError(txtAlarmPort, Properties.Resources.PanelAlarmPortExistsError, args);
                            return;
                        }
                    }
                    // The installer code is required for every connection type, but only on
                    // non-template panels.
                    if (string.IsNullOrEmpty(txtInstallerCode.Text))
                    {
                        SetError(txtInstallerCode, Properties.Resources.InstallerCodeNotValidError, args);                      
                        return;
                    }
                }
                // Enum values are taken straight from the combo indexes, so the item order in each
                // combo must match the enum order. With nothing selected, the index -1 is cast as
                // it is.
                itv2PanelObject.Itv2ConnectionType = (ConnectionTypeEnum)comboBoxConnectionType.SelectedIndex;
                itv2PanelObject.ProtocolType = (ProtocolTypeEnum)comboBoxPanelType.SelectedIndex;
                itv2PanelObject.AccessCode = txtAccessCode.Text;
                itv2PanelObject.PanelAccountNumber = txtPanelAccountNumber.Text;
                itv2PanelObject.HostIPAddress = txtIPAddress.Text;
                // The port is converted for every connection type, so non-TCP and template panels
                // also need numeric text in this box.
                itv2PanelObject.AlarmPort = System.Convert.ToInt32(txtAlarmPort.Text);

                // Protocol version and installer code overwrite the stored values only when text
                // is given; an empty box keeps the previous value.
                if (!string.IsNullOrEmpty(txtProtocolVersion.Text))
                {
                    itv2PanelObject.ProtocolVersion = txtProtocolVersion.Text;
                }

                if (!string.IsNullOrEmpty(txtInstallerCode.Text))
                {
                    itv2PanelObject.InstallerCode = txtInstallerCode.Text;
                }

                itv2PanelObject.ProtocolType = (ProtocolTypeEnum)comboBoxPanelType.SelectedIndex;

                itv2PanelObject.EncryptionEnabled = checkBoxEncryption.Checked;

                if (itv2PanelObject.EncryptionEnabled)
                {
                    //validate Encryption key
                    if (string.IsNullOrEmpty(textBoxLocalEncryptionKey.Text))
                    {
                        SetError(textBoxLocalEncryptionKey, Properties.Resources.LocalEncryptionKeyNotEmptyError, args);
                        return;
                    }


                    // Panel type index 1 is the only case that needs a remote key; for every other
                    // type, the remote key is stored empty below.
                    if (checkBoxEncryption.Checked == true && comboBoxPanelType.SelectedIndex == 1)
                    {
                        if (string.IsNullOrEmpty(textBoxRemoteEncryptionKey.Text))
                        {
                            SetError(textBoxRemoteEncryptionKey, Properties.Resources.RemoteEncryptionKeyNotEmptyError, args);
                            return;
                        }
                    }

                    Regex intRegex = new Regex("^[0-9a-fA-F]*$");

                    // The local key must be exactly 32 characters, all hex digits, such as
                    // "00112233445566778899AABBCCDDEEFF". The length is checked before the
                    // pattern.
                    if (textBoxLocalEncryptionKey.Text.ToString().Length != 32)
                    {
                        SetError(textBoxLocalEncryptionKey, Properties.Resources.LocalEncryptionKeyLengthError, args);
                        return;
                    }

                    if (!intRegex.IsMatch(textBoxLocalEncryptionKey.Text))
                    {
                        SetError(textBoxLocalEncryptionKey, Properties.Resources.LocalEncryptionKeyNotValidError, args);
                        return;
                    }

                    // The remote key gets the same 32-character hex rules, but only for panel type
                    // index 1 with encryption on.
                    if (checkBoxEncryption.Checked == true && comboBoxPanelType.SelectedIndex == 1 && textBoxRemoteEncryptionKey.Text.ToString().Length != 32)
                    {
                        SetError(textBoxRemoteEncryptionKey, Properties.Resources.RemoteEncryptionKeyLengthError, args);
                        return;
                    }

                    if (checkBoxEncryption.Checked == true && comboBoxPanelType.SelectedIndex == 1 && !intRegex.IsMatch(textBoxRemoteEncryptionKey.Text))
                    {
                        SetError(textBoxRemoteEncryptionKey, Properties.Resources.RemoteEncryptionKeyNotValidError, args);
                        return;
                    }

                    itv2PanelObject.LocalEncryptionKey = textBoxLocalEncryptionKey.Text;

                    if (checkBoxEncryption.Checked == true && comboBoxPanelType.SelectedIndex == 1)
                    {
                        itv2PanelObject.RemoteEncryptionKey = textBoxRemoteEncryptionKey.Text;
                    }
                    else
                    {
                        // Panels of any other type store an empty remote key, even when the remote
                        // box contains text.
                        itv2PanelObject.RemoteEncryptionKey = string.Empty;
                    }

                }
                else
                {
                    // With encryption off, both stored keys are cleared.
                    itv2PanelObject.LocalEncryptionKey = string.Empty;
                    itv2PanelObject.RemoteEncryptionKey = string.Empty;
                }

                //Late to open control
                itv2PanelObject.LateToOpenControl = checkBoxLateToOpenControl.Checked;

                // The flag is stored before validation. Because of the && operator,
                // ValidateLateToOpen runs only when the box is checked. When it returns false, the
                // day times are not copied and keep their old values.
                if (checkBoxLateToOpenControl.Checked && ValidateLateToOpen(args))
                {
                    // Each box is trimmed and then converted, so " 07" becomes 7.
                    // ValidateLateToOpen runs first, so these conversions see input it has already
                    // accepted.
                    itv2PanelObject.LateToOpenSundayHour = Convert.ToInt32(txtSundayHH.Text.Trim());
                    itv2PanelObject.LateToOpenSundayMinute = Convert.ToInt32(txtSundayMM.Text.Trim());
                    itv2PanelObject.LateToOpenMondayHour = Convert.ToInt32(txtMondayHH.Text.Trim());
                    itv2PanelObject.LateToOpenMondayMinute = Convert.ToInt32(txtMondayMM.Text.Trim());
                    itv2PanelObject.LateToOpenTuesdayHour = Convert.ToInt32(txtTuedayHH.Text.Trim());
                    itv2PanelObject.LateToOpenTuesdayMinute = Convert.ToInt32(txtTuedayMM.Text.Trim());
                    itv2PanelObject.LateToOpenWednesdayHour = Convert.ToInt32(txtWednesdayHH.Text.Trim());
                    itv2PanelObject.LateToOpenWednesdayMinute = Convert.ToInt32(txtWednesdayMM.Text.Trim());
                    itv2PanelObject.LateToOpenThursdayHour = Convert.ToInt32(txtThursdayHH.Text.Trim());
                    itv2PanelObject.LateToOpenThursdayMinute = Convert.ToInt32(txtThursdayMM.Text.Trim());
                    itv2PanelObject.LateToOpenFridayHour = Convert.ToInt32(txtFridayHH.Text.Trim());
                    itv2PanelObject.LateToOpenFridayMinute = Convert.ToInt32(txtFridayMM.Text.Trim());
                    itv2PanelObject.LateToOpenSaturdayHour = Convert.ToInt32(txtSaturdayHH.Text.Trim());
                    itv2PanelObject.LateToOpenSaturdayMinute = Convert.ToInt32(txtSaturdayMM.Text.Trim());
                }

                // ValidateTimeZone reports through the save args rather than through a return
                // value.
                ValidateTimeZone(args);

                // If the cancel flag on args is set at this point, the save stops before the
                // server status update and the user mapping.
                if (args.CancelArgs.Cancel)
                {
                    return;
                }

                //disabled status will update the panel disaled                                               
                if (itv2PanelObject.Enabled && itv2PanelObject.Enabled && 
                    itv2PanelObject.OnlineStatus != OnlineStatusEnum.Disabled && ObjectState.New != itv2PanelObject.State)
                {                
                    // This runs only for an existing, enabled panel that is not locally Disabled.
                    // It reads the current server copy by ObjectKey to compare its status.
                    Itv2CCurePanel itv2Panel = ClientServerConnection.Instance.FindObject(this.itv2PanelObject.ObjectKey) as Itv2CCurePanel;

                    if (itv2Panel != null && itv2Panel.OnlineStatus != OnlineStatusEnum.Disabled)
                    {
                        if (itv2Panel.ObjectKey != null)
                        {
                            // When the server copy is not Disabled, its OnlineStatus is written
                            // directly on the server as 2. This update is separate from the object
                            // being saved.
                            ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "OnlineStatus" }, new object[] { 2 });
                        }                          
                    }
                    else if ((itv2Panel != null) && (itv2Panel.OnlineStatus == OnlineStatusEnum.Disabled))
                    {
                        // When the server copy is already Disabled, the local object takes that
                        // status, so the save does not overwrite it with an older value.
                        itv2PanelObject.OnlineStatus = OnlineStatusEnum.Disabled;                        
                    }

                    //Update the panel-protocoltype to zone class in local variable.
                    itv2PanelObject.ProtocolType = (ProtocolTypeEnum)comboBoxPanelType.SelectedIndex;
                }

                //Update the maintenance mode
                if(maintenanceModeCheckBox != null)
                {
                  // Maintenance mode is copied only when the check box exists.
                  itv2PanelObject.MaintenanceMode = maintenanceModeCheckBox.Checked;
                }

                //Update the panel level event buffer status
                itv2PanelObject.EnablePanelEventBuffer = checkBoxEnablePanelEventBuffer.Checked ? true : false;

                // User mappings are written last, only after every check above has passed. They go
                // to the server through their own UpdateObject calls, not through itv2PanelObject.
                SavePersonnelUserMapping();

            }
            catch (Exception ex)
            {

                // EventLog.WriteEntry takes the source first and the message second. Any exception
                // ends here and cancels the save, including conversion errors from the text boxes.
                EventLog.WriteEntry("ITV2 Client: DalroMexPanelEditor.Saving() ", ex.Message);
                args.CancelArgs.Cancel = true;
            }
           
        }

        /// <summary>
        /// For each entry in mappingTobeRemoved, deletes the stored zone mapping with that zone
        /// number on this panel, if one exists. It then reverts the zone with
        /// ChangeZoneFromVirtualToRegular.
        /// </summary>
        private void RemoveVirtualZones()
        {
            foreach (VirtualZoneMapping vzMap in mappingTobeRemoved)
            {
                //checking whether there is mapping with this zones
                if (vzMap != null)
                {
                    // The stored mapping is matched by zone number together with this panel's
                    // ObjectID, so mappings on other panels are not touched.
                    Itv2PanelZoneMapping zoneMapObject = ClientServerConnection.Instance.FindObject(typeof(Itv2PanelZoneMapping), "ZoneNumber = ? and PanelId =?", new object[] { vzMap.ZoneNumber, this.itv2PanelObject.ObjectID }) as Itv2PanelZoneMapping;

                    if (zoneMapObject != null)
                    {
                        ClientServerConnection.Instance.DeleteObject(zoneMapObject.ObjectKey);
                    }
                }

                // Called for every entry, whether or not a stored mapping was found and deleted.
                ChangeZoneFromVirtualToRegular(vzMap.ZoneNumber);
            }
        }
      
        
        /// <summary>
        /// Validate whether Personnel has PIN.
        /// </summary>
        /// <param name="personnel"></param> 
        /// <returns></returns>
        private bool IsPersonnelStateValid(IPersonnel personnel)
        {
            // Returns true only when the decoded PIN is positive, the personnel is not disabled,
            // and the PIN differs from the panel's access code.
            Personnel personnelObject = personnel as Personnel;

            if (personnelObject.DecodedPIN > 0 && personnelObject.Disabled == false)
            {
                // Compares as invariant-culture text. For example, PIN 1234 against access code
                // "1234" gives false, while against "5678" it gives true.
                if (personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture) != this.itv2PanelObject.AccessCode)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does work only when the grid has rows, isChangeInUserAssociation is set, and
        /// UpdatedUsersForPersonnelmapping holds at least one user index. Column 0 of each row
        /// holds the user index, and the Tag of column 2 holds the personnel ObjectID.
        /// </summary>
        private void SavePersonnelUserMapping()
        {
            if (dataGridView1.Rows.Count > 0 && isChangeInUserAssociation == true)
            {
                if (UpdatedUsersForPersonnelmapping.Count > 0)
                {
                    Itv2CCureUser user = null;
                    Personnel personnel = null;

                    Trace.TraceInformation("SavePersonnelUserMapping started)");

                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // Reset for every row, so a user or personnel found on an earlier row
                        // never carries over.
                        user = null;
                        personnel = null;

                        // A row with an empty column 0 leaves both user and personnel null, so
                        // none of the branches below act on it.
                        if (row.Cells[0].Value != null)
                        {
                            int userIndex = Convert.ToInt32(row.Cells[0].Value);

                            //if the user is not updated from ui then no need to search
                            if (!UpdatedUsersForPersonnelmapping.Contains(userIndex))
                            {
                                // Rows whose index was not changed in the UI are skipped without
                                // any server lookup.
                                continue;
                            }

                            // Users are looked up only for indexes above 1. Rows with index 0 or 1
                            // never get a user, so nothing below changes them.
                            if (userIndex > 1)
                            {
                                object[] tokens = new object[] { userIndex, itv2PanelObject.ObjectID };
                                user = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureUser), "UserIndex = ? and DeviceID = ?", tokens) as Itv2CCureUser;
                            }

                            if (row.Cells[2].Tag != null)
                            {
                                int personnelObjectId = -1;
                                // A non-numeric Tag leaves the id at -1, and that value is still
                                // used in the personnel query.
                                if (int.TryParse(row.Cells[2].Tag.ToString(), out int result))
                                {
                                    personnelObjectId = Convert.ToInt32(row.Cells[2].Tag.ToString());
                                }

                                personnel = ClientServerConnection.Instance.FindObject(typeof(Personnel), "ObjectId = ?", new object[] { personnelObjectId }) as Personnel;
                            }
                        }

                        // both exists
                        if (user != null && personnel != null)
                        {
                            Trace.TraceInformation("SavePersonnelUserMapping both exists)");

                            // When both exist, a user already linked to a different personnel is
                            // relinked; a user with no link is linked directly. A user already
                            // linked to this personnel is left alone.
                            if (user.PersonnelGUID != Guid.Empty)
                            {
                                // both exists but guid between user and personnel doesn't matched
                                if (user.PersonnelGUID != personnel.GUID)
                                {
                                    Trace.TraceInformation("SavePersonnelUserMapping both exists start 1)");

                                    Trace.TraceInformation("user.PersonnelGUID != Guid.Empty)");
                                    object[] tokens = new object[] { user.PersonnelGUID };
                                    // Loads the personnel the user is currently linked to. If that
                                    // record is not found, the user is not relinked.
                                    Personnel personnelObject = ClientServerConnection.Instance.FindObject(typeof(Personnel),
                                                                      "GUID = ?",
                                                                      tokens) as Personnel;

                                    // if the personnel linked to the user differs, do manual mapping
                                    if (personnelObject != null && personnelObject.GUID != personnel.GUID)
                                    {
                                        // validate the PIN of the personnel and the panel and then update the user
                                        ValidatePersonnelPINandUpdate(user, personnel);
                                    }

                                    Trace.TraceInformation("SavePersonnelUserMapping both exists end 1");
                                }
                            }
                            else if (user.PersonnelGUID == Guid.Empty)
                            {
                                // A user with no linked personnel is linked to the chosen
                                // personnel after the PIN check.
                                Trace.TraceInformation("SavePersonnelUserMapping both exists start 2)");

                                Trace.TraceInformation("user.PersonnelGUID == Guid.Empty");
                                // validate the PIN of the personnel and the panel and then update the user
                                ValidatePersonnelPINandUpdate(user, personnel);

                                Trace.TraceInformation("SavePersonnelUserMapping both exists end 2");
                            }
                        }
                        else if (user != null)
                        {
                            // Reached when a user exists but no personnel was resolved, either
                            // because the Tag was empty or because the lookup found nothing.
                            Trace.TraceInformation("Personnel Assignment is removed or Does not extst");

                            //update the user with default values
                            int userIndex = Convert.ToInt32(row.Cells[0].Value);

                            if (userIndex > 1)
                            {
                                Trace.TraceInformation("Personnel Assignment from ConnectedLM_AcceptHandler");

                                // The default name has the form User_index_panel, for example
                                // "User_5_Lobby" for index 5 on panel "Lobby".
                                string name = string.Format(CultureInfo.InvariantCulture, "User_{0}_{1}", userIndex, itv2PanelObject.Name);

                                // Clears the link and resets the name, but keeps the user's
                                // existing PIN.
                                ClientServerConnection.Instance.UpdateObject(user.ObjectKey, new string[] { "PersonnelGUID", "Name", "UserPin" }, new object[] { null, name, user.UserPin });
                            }

                            Trace.TraceInformation("Personnel Assignment is removed or Does not extst end");
                        }
                    }

                    Trace.TraceInformation("SavePersonnelUserMapping end)");

                    // The change flag is cleared only when the loop has run; otherwise it stays
                    // set for the next save.
                    isChangeInUserAssociation = false;
                }
            }
        }

        /// <summary>
        /// Update the user with association with the PIN and GUID
        /// </summary>
        /// <param name="user"></param>
        /// <param name="personnelObject"></param>
        private void ValidatePersonnelPINandUpdate(Itv2CCureUser user, Personnel personnelObject)
        {
            //validate the PIN of the personnel and the panel only if the personnelObject has PIN
            if (personnelObject != null && IsPersonnelStateValid(personnelObject))
            {
                // The name and PIN written to the user depend on whether
                // isCCureMasterAndPINFeatureEnabled returns true.
                string userName = string.Empty;
                string userPIN = string.Empty;

                if (isCCureMasterAndPINFeatureEnabled())
                {
                    //user name is "personnel.LastName_personnel.FirstName_ItV2panel.Name_userindex"   
                    userName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", personnelObject.LastName, personnelObject.FirstName, itv2PanelObject.Name, user.UserIndex);
                    // The personnel's decoded PIN becomes the user's PIN; it is converted with the
                    // current culture.
                    userPIN = personnelObject.DecodedPIN.ToString();
                }
                else
                {
                    // Without the feature, the user gets the default name and keeps its own PIN,
                    // while the personnel GUID is still linked.
                    userName = string.Format(CultureInfo.InvariantCulture, "User_{0}_{1}", user.UserIndex, itv2PanelObject.Name);
                    userPIN = user.UserPin.ToString();
                }

                // A single UpdateObject call sets the GUID, name and PIN together, with the PIN
                // passed as text.
                object updatedUser = ClientServerConnection.Instance.UpdateObject(user.ObjectKey, new string[] { "PersonnelGUID", "Name", "UserPin" },
                                                                                        new object[] { personnelObject.GUID, userName, userPIN });

                // The trace entries are written only when UpdateObject returns an object.
                if (updatedUser != null)
                {
                    Trace.TraceInformation("New ItV2User Object is Updated with Guid : Name and PIN");

                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, @"{0} Manual User Edit: ItV2 User {1} with index {2} From panel {3} -----  ",
                                                                                                     DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), user.Name, user.UserIndex, itv2PanelObject.Name));
                }
            }
            else//PIN is required and it is not provided.
            {
                // Shown for every row whose personnel is null or fails IsPersonnelStateValid,
                // including a PIN equal to the panel access code. Each such row opens its own
                // blocking message box.
                Trace.TraceInformation(Resources.ITv2CCurePersonnelPINInvalid);
                MessageBox.Show(Resources.ITv2CCurePersonnelPINInvalid, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
