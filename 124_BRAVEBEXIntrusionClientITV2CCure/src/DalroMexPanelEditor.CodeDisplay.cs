/*
 * Provides the code-display and helper parts of the panel editor: copying a zone's settings into a
 * new virtual zone object, turning the remote encryption key field on or off by panel type, and
 * letting the user briefly unmask four secret text boxes. Each secret box has a view button whose
 * press events (mouse down or key down) call a shared Display method with true to show the text,
 * and whose release events call it with false to mask it again, so text stays visible only while
 * the button is held. These handlers share no state beyond the form controls they change.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public partial class DalroMexPanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {

        /// <summary>
        /// Builds a new virtual zone through the client-server connection and copies each listed
        /// property of the given zone onto it, one by one. The new object gets the source zone's
        /// GUID, cacheID and ContextId as well, so it carries the same identity values as the
        /// source rather than fresh ones. Properties not named below keep whatever value
        /// CreateObject gave them.
        /// </summary>
        private Itv2CCureVirtualZone CreateVirtualZoneFromZone(Itv2CCureZone zone)
        {
            // The as-cast gives null if CreateObject returns anything other than an
            // Itv2CCureVirtualZone, and the first assignment below would then throw a
            // NullReferenceException, so the factory must return that type.
            var newZone = (ClientServerConnection.Instance.CreateObject(typeof(Itv2CCureVirtualZone)) as Itv2CCureVirtualZone);
            newZone.AlarmStatus = zone.AlarmStatus;
            newZone.Altitude = zone.Altitude;
            newZone.ApplicationServer = zone.ApplicationServer;
            newZone.BoardID = zone.BoardID;
            newZone.BypassStatus = zone.BypassStatus;
            newZone.cacheID = zone.cacheID;
            newZone.CommunicationStatus = zone.CommunicationStatus;
            newZone.ContextId = zone.ContextId;
            newZone.Description = zone.Description;
            newZone.Device = zone.Device;
            newZone.DeviceGUID = zone.DeviceGUID;
            newZone.DeviceID = zone.DeviceID;
            newZone.Enabled = zone.Enabled;
            newZone.ExtendedType = zone.ExtendedType;
            newZone.ExternalID = zone.ExternalID;
            newZone.FaultStatus = zone.FaultStatus;
            newZone.FolderID = zone.FolderID;
            newZone.GUID = zone.GUID;
            newZone.IsAudible = zone.IsAudible;
            newZone.IsBurglaryVerified = zone.IsBurglaryVerified;
            newZone.IsBypassable = zone.IsBypassable;
            newZone.IsCrossZone = zone.IsCrossZone;
            newZone.IsDoorChime = zone.IsDoorChime;

            // Wiring and loop options, such as the end-of-line resistor settings, normally closed
            // loop, fast loop response, swinger shutdown, transmission delay, two-way audio and
            // wireless.
            newZone.IsDoubleEOLResistor = zone.IsDoubleEOLResistor;
            newZone.IsFastLoopResponse = zone.IsFastLoopResponse;
            newZone.IsForceArmable = zone.IsForceArmable;
            newZone.IsHoldupVerified = zone.IsHoldupVerified;
            newZone.IsNormallyClosedLoop = zone.IsNormallyClosedLoop;
            newZone.IsSingleEOLResistor = zone.IsSingleEOLResistor;
            newZone.IsSwingerShutdown = zone.IsSwingerShutdown;
            newZone.IsTransmissionDelay = zone.IsTransmissionDelay;
            newZone.IsTwoWayAudio = zone.IsTwoWayAudio;
            newZone.IsWireless = zone.IsWireless;

            // Definition, location, status and ownership properties, copied as they are.
            newZone.Itv2ZoneDefinition = zone.Itv2ZoneDefinition;
            newZone.LastModifiedTime = zone.LastModifiedTime;
            newZone.Latitude = zone.Latitude;
            newZone.Longitude = zone.Longitude;
            newZone.MarkForDeletion = zone.MarkForDeletion;
            newZone.Name = zone.Name;
            newZone.OpenCloseStatus = zone.OpenCloseStatus;
            newZone.ParentObjectID = zone.ParentObjectID;
            newZone.ParentObjectType = zone.ParentObjectType;
            newZone.PartitionID = zone.PartitionID;
            newZone.PulsedOrSteady = zone.PulsedOrSteady;
            newZone.RoutingInfo = zone.RoutingInfo;
            newZone.Tag = zone.Tag;
            newZone.TamperStatus = zone.TamperStatus;
            newZone.Template = zone.Template;
            newZone.ZoneDefinition = zone.ZoneDefinition;
            newZone.ZoneNumber = zone.ZoneNumber;
            newZone.ZoneStatus = zone.ZoneStatus;
            newZone.ZoneType = zone.ZoneType;
            newZone.Zoom = zone.Zoom;

            // The caller gets an object that has not yet been saved; this method does nothing to
            // persist it.
            return newZone;

        }

        /// <summary>
        /// Runs when the panel type selection changes, and only acts while encryption is checked.
        /// With index 0 the remote key label and box are disabled and the box is cleared, so a key
        /// typed earlier is dropped. With index 1 both are enabled again, but the cleared text is
        /// not restored. Any other index, or encryption unchecked, leaves the controls unchanged.
        /// </summary>
        private void comboBoxPanelType_SelectedValueChanged(object sender, EventArgs e)
        {
            if (checkBoxEncryption.Checked == true && comboBoxPanelType.SelectedIndex == 0)
            {

                this.labelRemoteEncryptionKey.Enabled = false;
                this.textBoxRemoteEncryptionKey.Enabled = false;
                this.textBoxRemoteEncryptionKey.Text = string.Empty;

            }
            else if (checkBoxEncryption.Checked == true && comboBoxPanelType.SelectedIndex == 1)
            {

                this.labelRemoteEncryptionKey.Enabled = true;
                this.textBoxRemoteEncryptionKey.Enabled = true;

            }
        }

        /// <summary>
        /// Shows the remote key when state is true and masks it when false. An empty or
        /// whitespace-only box is left alone, so its masking mode does not change until it holds
        /// text.
        /// </summary>
        private void DisplayRemoteEncryptionkey(bool state)
        {
            if (!string.IsNullOrWhiteSpace(textBoxRemoteEncryptionKey.Text))
            {
                if (state)
                {
                    // Turning off UseSystemPasswordChar and setting PasswordChar to '\0' shows the
                    // plain text, since '\0' means no mask character. The check makes repeated
                    // calls, for example from key auto-repeat, have no effect.
                    if (this.textBoxRemoteEncryptionKey.UseSystemPasswordChar == true)
                    {
                        this.textBoxRemoteEncryptionKey.UseSystemPasswordChar = false;
                        this.textBoxRemoteEncryptionKey.PasswordChar = '\0';

                    }
                }
                else
                {
                    // Masks again only if the text is currently shown. Setting PasswordChar to '*'
                    // as well keeps the text hidden even if the system password mode is later
                    // turned off somewhere else.
                    if (!this.textBoxRemoteEncryptionKey.UseSystemPasswordChar)
                    {
                        this.textBoxRemoteEncryptionKey.UseSystemPasswordChar = true;
                        this.textBoxRemoteEncryptionKey.PasswordChar = '*';

                    }
                }
            }
        }

        /// <summary>
        /// Pressing the remote key view button shows the key; the matching release handlers mask it
        /// again.
        /// </summary>
        private void txtremoteEncryptionKeyViewbutton_MouseDown(object sender, MouseEventArgs e)
        {
            DisplayRemoteEncryptionkey(true);
        }

        private void txtremoteEncryptionKeyViewbutton_MouseUp(object sender, MouseEventArgs e)
        {
            DisplayRemoteEncryptionkey(false);
        }

        /// <summary>
        /// The keyboard pair works like the mouse pair, so holding a key on the focused button also
        /// shows the key.
        /// </summary>
        private void txtremoteEncryptionKeyViewbutton_KeyDown(object sender, KeyEventArgs e)
        {
            DisplayRemoteEncryptionkey(true);
        }

        private void txtremoteEncryptionKeyViewbutton_KeyUp(object sender, KeyEventArgs e)
        {
            DisplayRemoteEncryptionkey(false);
        }

        /// <summary>
        /// Same show and mask logic as for the remote key, applied to the local encryption key box.
        /// </summary>
        private void DisplayLocalEncryptionkey(bool state)
        {
            if (!string.IsNullOrWhiteSpace(this.textBoxLocalEncryptionKey.Text))
            {
                if (state)
                {
                    if (this.textBoxLocalEncryptionKey.UseSystemPasswordChar == true)
                    {
                        this.textBoxLocalEncryptionKey.UseSystemPasswordChar = false;
                        this.textBoxLocalEncryptionKey.PasswordChar = '\0';

                    }
                }
                else
                {
                    if (!textBoxLocalEncryptionKey.UseSystemPasswordChar)
                    {
                        this.textBoxLocalEncryptionKey.UseSystemPasswordChar = true;
                        this.textBoxLocalEncryptionKey.PasswordChar = '*';

                    }
                }
            }
        }

        /// <summary>
        /// The local key view button uses the same press-to-show, release-to-mask pairing, for both
        /// keyboard and mouse.
        /// </summary>
        private void txtlocalEncryptionKeyViewButton_KeyDown(object sender, KeyEventArgs e)
        {
            DisplayLocalEncryptionkey(true);
        }

        private void txtlocalEncryptionKeyViewButton_KeyUp(object sender, KeyEventArgs e)
        {
            DisplayLocalEncryptionkey(false);
        }

        private void txtlocalEncryptionKeyViewButton_MouseDown(object sender, MouseEventArgs e)
        {
            DisplayLocalEncryptionkey(true);
        }

        private void txtlocalEncryptionKeyViewButton_MouseUp(object sender, MouseEventArgs e)
        {
            DisplayLocalEncryptionkey(false);
        }

        /// <summary>
        /// The installer code view button follows the same pattern, calling DisplayInstallerCode.
        /// </summary>
        private void txtInstallerCodeViewButton_KeyDown(object sender, KeyEventArgs e)
        {
            DisplayInstallerCode(true);
        }

        private void txtInstallerCodeViewButton_KeyUp(object sender, KeyEventArgs e)
        {
            DisplayInstallerCode(false);
        }

        private void txtInstallerCodeViewButton_MouseDown(object sender, MouseEventArgs e)
        {
            DisplayInstallerCode(true);
        }

        private void txtInstallerCodeViewButton_MouseUp(object sender, MouseEventArgs e)
        {
            DisplayInstallerCode(false);
        }

        /// <summary>
        /// Shows or masks the installer code box the same way; empty or whitespace text is left
        /// unchanged.
        /// </summary>
        private void DisplayInstallerCode(bool state)
        {
            if (!string.IsNullOrWhiteSpace(this.txtInstallerCode.Text))
            {
                if (state)
                {
                    if (this.txtInstallerCode.UseSystemPasswordChar == true)
                    {
                        this.txtInstallerCode.UseSystemPasswordChar = false;
                        this.txtInstallerCode.PasswordChar = '\0';

                    }
                }
                else
                {
                    if (!txtInstallerCode.UseSystemPasswordChar)
                    {
                        this.txtInstallerCode.UseSystemPasswordChar = true;
                        this.txtInstallerCode.PasswordChar = '*';

                    }
                }
            }
        }

        /// <summary>
        /// The access code view button follows the same pattern, calling DisplayAccessCode.
        /// </summary>
        private void txtAccessCodeViewButton_KeyDown(object sender, KeyEventArgs e)
        {
            DisplayAccessCode(true);
        }

        private void txtAccessCodeViewButton_KeyUp(object sender, KeyEventArgs e)
        {
            DisplayAccessCode(false);
        }

        private void txtAccessCodeViewButton_MouseDown(object sender, MouseEventArgs e)
        {
            DisplayAccessCode(true);
        }

        private void txtAccessCodeViewButton_MouseUp(object sender, MouseEventArgs e)
        {
            DisplayAccessCode(false);
        }

        /// <summary>
        /// Shows or masks the access code box the same way; empty or whitespace text is left
        /// unchanged.
        /// </summary>
        private void DisplayAccessCode(bool state)
        {
            if (!string.IsNullOrWhiteSpace(this.txtAccessCode.Text))
            {
                if (state)
                {
                    if (this.txtAccessCode.UseSystemPasswordChar == true)
                    {
                        this.txtAccessCode.UseSystemPasswordChar = false;
                        this.txtAccessCode.PasswordChar = '\0';

                    }
                }
                else
                {
                    if (!txtAccessCode.UseSystemPasswordChar)
                    {
                        this.txtAccessCode.UseSystemPasswordChar = true;
                        this.txtAccessCode.PasswordChar = '*';

                    }
                }
            }
        }

        /// <summary>
        /// Standard dispose pattern: the components container is disposed only on an explicit
        /// dispose (disposing is true) and only if it exists. The base class then disposes the
        /// control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
