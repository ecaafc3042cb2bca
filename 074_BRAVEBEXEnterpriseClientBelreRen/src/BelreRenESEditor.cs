// The BelreRen elevator-system (ES) editor BelreRenESClientComponent opens, with the fields ElleTia (064)
// reads from the ES object: group number (1-15), server IP address and subnet mask (broadcast mode) and the
// five ES addresses (unicast mode). Saving refuses a group number out of range or an address that is not IPv4.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    /// <summary>
    /// Loads the ES object's fields into the controls when DataObject is set, and writes them back
    /// in Saving only after ValidateAddresses passes; an exception while saving cancels the save
    /// and is logged rather than thrown.
    /// </summary>
    public class BelreRenESEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        private LanlaVelES _lanlaVelES;

        /// <summary>
        /// Static, so all editor instances share one switch and one logger; the entry and exception
        /// messages reach the trace only when the switch is at Verbose.
        /// </summary>
        public static readonly TraceSwitch _drateNexClientTraceSwitch = new TraceSwitch("BelreRen ES client", "BelreRenES client traceswitch");
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        public BelreRenESEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return DataObject control
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return _lanlaVelES;
            }
            set
            {
                _lanlaVelES = value as LanlaVelES;
                // Runs on every assignment; InitializeControls returns early when the cast gave
                // null, leaving the controls unchanged.
                InitializeControls();
            }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return Behavior control
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // Unlike the register-call and user-type pages, this one keeps the enabled check
                // box and the maintenance-mode option available.
                ClientComponentFormBehavior behaviorCfg = new ClientComponentFormBehavior();
                behaviorCfg.PartitionEnabled = true;
                behaviorCfg.ShowDefaultControls = true;
                behaviorCfg.ShowToolBar = true;
                behaviorCfg.EnabledCheckBoxEnabled = true;
                behaviorCfg.ShowSaveAndNew = false;
                behaviorCfg.Sizable = false;
                behaviorCfg.ShowCreateCopy = false;
                behaviorCfg.ShowMaintenanceMode = true;
                return behaviorCfg;
            }
        }

        /// <summary>
        /// Exposes the same provider that ValidateAddresses marks.
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get { return errorProvider1; }
        }

        private void InitializeControls()
        {
            if (_lanlaVelES == null)
            {
                return;
            }
            Trace.WriteLine(_drateNexClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.InitializeControls()"));
            // Clamped to the box's 1-15 range because NumericUpDown throws when Value is set
            // outside it; a stored 0 shows as 1 and a stored 20 as 15, and saving then writes the
            // shown value back.
            numGroupID.Value = Math.Min(Math.Max(_lanlaVelES.GroupID, (int)numGroupID.Minimum), (int)numGroupID.Maximum);
            // Address texts are shown untrimmed; Saving trims them before storing.
            txtServerIPAddress.Text = _lanlaVelES.ServerIPAddress;
            txtSubnetMask.Text = _lanlaVelES.ServerIPAddressSubnetMask;
            txtIpAddress1.Text = _lanlaVelES.IpAddress1;
            txtIpAddress2.Text = _lanlaVelES.IpAddress2;
            txtIpAddress3.Text = _lanlaVelES.IpAddress3;
            txtIpAddress4.Text = _lanlaVelES.IpAddress4;
            txtIpAddress5.Text = _lanlaVelES.IpAddress5;
        }

        /// <summary>
        /// True for a dotted IPv4 address (four parts); an empty text is valid only when allowEmpty.
        /// </summary>
        private static bool IsValidAddress(string text, bool allowEmpty)
        {
            IPAddress address;
            if (string.IsNullOrWhiteSpace(text))
            {
                // Blank or whitespace-only text passes only when allowEmpty is set, so the five ES
                // addresses may be left blank but the server address and mask may not.
                return allowEmpty;
            }
            return text.Trim().Split('.').Length == 4 && IPAddress.TryParse(text.Trim(), out address) && address.AddressFamily == AddressFamily.InterNetwork;
        }

        /// <summary>
        /// Checks every address field, marking each wrong one; true when all hold.
        /// </summary>
        private bool ValidateAddresses()
        {
            bool valid = true;
            errorProvider1.Clear();
            // Every box is checked even after one fails, so all wrong fields are marked in a
            // single attempt.
            foreach (TextBox box in new[] { txtServerIPAddress, txtSubnetMask })
            {
                if (!IsValidAddress(box.Text, false))
                {
                    errorProvider1.SetError(box, "Enter a valid IP address.");
                    valid = false;
                }
            }
            foreach (TextBox box in new[] { txtIpAddress1, txtIpAddress2, txtIpAddress3, txtIpAddress4, txtIpAddress5 })
            {
                if (!IsValidAddress(box.Text, true))
                {
                    errorProvider1.SetError(box, "Enter a valid IP address.");
                    valid = false;
                }
            }
            return valid;
        }

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                Trace.WriteLine(_drateNexClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.Saving()"));
                // A failed check cancels before any property of the ES object changes.
                if (!ValidateAddresses())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }
                // The box's 1-15 range means GroupID is always written within range.
                _lanlaVelES.GroupID = (int)numGroupID.Value;
                // Trimmed so that surrounding spaces, which the validity check also ignores, are
                // not stored.
                _lanlaVelES.ServerIPAddress = txtServerIPAddress.Text.Trim();
                _lanlaVelES.ServerIPAddressSubnetMask = txtSubnetMask.Text.Trim();
                _lanlaVelES.IpAddress1 = txtIpAddress1.Text.Trim();
                _lanlaVelES.IpAddress2 = txtIpAddress2.Text.Trim();
                _lanlaVelES.IpAddress3 = txtIpAddress3.Text.Trim();
                _lanlaVelES.IpAddress4 = txtIpAddress4.Text.Trim();
                _lanlaVelES.IpAddress5 = txtIpAddress5.Text.Trim();
            }
            catch (Exception ex)
            {
                // Any exception cancels the save and is written to the error logger and the trace
                // instead of reaching the host.
                args.CancelArgs.Cancel = true;
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexClientTraceSwitch.TraceVerbose, errorMessage);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // errorProvider1 was created inside components, so disposing the container disposes it
            // too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Label NewLabel(string text, int top)
        {
            return new Label { Text = text, AutoSize = true, Location = new System.Drawing.Point(12, top + 3) };
        }

        private TextBox NewAddressBox(string name, int top)
        {
            return new TextBox { Name = name, Location = new System.Drawing.Point(180, top), Size = new System.Drawing.Size(150, 22) };
        }

        /// <summary>
        /// Fixed absolute layout in which each label and its box share a top value; the gap between
        /// the subnet mask and the first ES address is wider than between the other rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.numGroupID = new System.Windows.Forms.NumericUpDown { Name = "numGroupID", Minimum = 1, Maximum = 15, Value = 1, Location = new System.Drawing.Point(180, 12), Size = new System.Drawing.Size(60, 22) };
            this.txtServerIPAddress = NewAddressBox("txtServerIPAddress", 42);
            this.txtSubnetMask = NewAddressBox("txtSubnetMask", 72);
            this.txtIpAddress1 = NewAddressBox("txtIpAddress1", 112);
            this.txtIpAddress2 = NewAddressBox("txtIpAddress2", 142);
            this.txtIpAddress3 = NewAddressBox("txtIpAddress3", 172);
            this.txtIpAddress4 = NewAddressBox("txtIpAddress4", 202);
            this.txtIpAddress5 = NewAddressBox("txtIpAddress5", 232);
            this.errorProvider1.ContainerControl = this;
            this.SuspendLayout();
            this.Controls.Add(NewLabel("Group number (1-15)", 12));
            this.Controls.Add(this.numGroupID);
            this.Controls.Add(NewLabel("Server IP address", 42));
            this.Controls.Add(this.txtServerIPAddress);
            this.Controls.Add(NewLabel("Subnet mask", 72));
            this.Controls.Add(this.txtSubnetMask);
            this.Controls.Add(NewLabel("ES IP address 1", 112));
            this.Controls.Add(this.txtIpAddress1);
            this.Controls.Add(NewLabel("ES IP address 2", 142));
            this.Controls.Add(this.txtIpAddress2);
            this.Controls.Add(NewLabel("ES IP address 3", 172));
            this.Controls.Add(this.txtIpAddress3);
            this.Controls.Add(NewLabel("ES IP address 4", 202));
            this.Controls.Add(this.txtIpAddress4);
            this.Controls.Add(NewLabel("ES IP address 5", 232));
            this.Controls.Add(this.txtIpAddress5);
            this.Name = "BelreRenESEditor";
            this.Size = new System.Drawing.Size(532, 270);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.NumericUpDown numGroupID;
        private System.Windows.Forms.TextBox txtServerIPAddress;
        private System.Windows.Forms.TextBox txtSubnetMask;
        private System.Windows.Forms.TextBox txtIpAddress1;
        private System.Windows.Forms.TextBox txtIpAddress2;
        private System.Windows.Forms.TextBox txtIpAddress3;
        private System.Windows.Forms.TextBox txtIpAddress4;
        private System.Windows.Forms.TextBox txtIpAddress5;
    }
}
