/*
 * Builds a fixed two-column form for one elevator object's controller address and three ports,
 * loads the object's values into the controls when DataObject is set, and writes them back only
 * from Saving. Saving checks in a set order: the IP address, then each port's range, then that the
 * ports differ. It stops at the first failure, so at most one field is marked per attempt. The
 * elevator reference set through DataObject is the only object state the save path reads.
 */
namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;

    /// <summary>
    /// Edit UI of a Jalvaro elevator system (built by JalvaroElevatorClientComponent): the controller's
    /// server IP address and its database-interface, call-type and live-reporting ports. Saving refuses an
    /// invalid IP address and ports outside 1-65535 or used twice, and otherwise writes the values to the
    /// elevator.
    /// </summary>
    public class JalvaroElevatorEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Null when DataObject was given another type; Saving then returns without cancelling or
        /// writing anything.
        /// </summary>
        private JalvaroCCUREElevatorObject jalvaroElevator;
        private readonly IpTextBox ipServerAddress;
        private readonly NumericUpDown numDatabasePort;
        private readonly NumericUpDown numCallTypePort;
        private readonly NumericUpDown numLiveReportingPort;
        private readonly ErrorProvider errorProvider;

        public JalvaroElevatorEditor()
        {
            errorProvider = new ErrorProvider();
            ipServerAddress = new IpTextBox { Name = "IP" };
            numDatabasePort = Port("numDatabasePort");
            numCallTypePort = Port("numCallTypePort");
            numLiveReportingPort = Port("numLiveReportingPort");

            var layout = new TableLayoutPanel { ColumnCount = 2, RowCount = 4, Dock = DockStyle.Fill, AutoSize = true };
            AddRow(layout, 0, Resources.lblServerIPAddress, ipServerAddress);
            AddRow(layout, 1, Resources.lblDatabase, numDatabasePort);
            AddRow(layout, 2, Resources.lblCallTypePort, numCallTypePort);
            AddRow(layout, 3, Resources.lblLiveReportingPort, numLiveReportingPort);
            Controls.Add(layout);
            Name = "JalvaroElevatorEditor";
            Size = new System.Drawing.Size(420, 160);
        }

        /// <summary>
        /// A port box starts at 0, which Saving refuses until a real port is entered.
        /// </summary>
        private static NumericUpDown Port(string name)
        {
            // The range is wider than a port's so that an out-of-range value reaches Saving's check.
            return new NumericUpDown { Name = name, Minimum = 0, Maximum = 99999, Width = 100 };
        }

        /// <summary>
        /// Puts the label in column 0 and its control in column 1 of the given row.
        /// </summary>
        private static void AddRow(TableLayoutPanel layout, int row, string label, Control control)
        {
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        #region IClientComponentsControlBuilder Members

        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new behaviour object is built on every read, so changes a caller makes to one
                // are not kept.
                return new ClientComponentFormBehavior { ShowDefaultControls = true, Sizable = false };
            }
        }

        /// <summary>The elevator edited; setting it shows its IP address and ports.</summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return jalvaroElevator;
            }

            set
            {
                // Anything but a JalvaroCCUREElevatorObject leaves the reference null, and the
                // controls keep whatever they showed before.
                jalvaroElevator = value as JalvaroCCUREElevatorObject;
                if (jalvaroElevator != null)
                {
                    ipServerAddress.Text = jalvaroElevator.ServerIPAddress;
                    // A port never set reads Int32.MinValue; it shows as 0 (not a valid port).
                    numDatabasePort.Value = Shown(jalvaroElevator.DatabaseInterfacePort);
                    numCallTypePort.Value = Shown(jalvaroElevator.CallTypePort);
                    numLiveReportingPort.Value = Shown(jalvaroElevator.LiveReportingPort);
                }
            }
        }

        /// <summary>
        /// Keeps the value inside the box's 0-99999 range, because NumericUpDown throws when Value
        /// is set outside it; 70000 shows as is and is refused on save, while 150000 shows as
        /// 99999.
        /// </summary>
        private static decimal Shown(int port)
        {
            return port < 0 ? 0 : Math.Min(port, 99999);
        }

        #endregion

        #region IClientComponentControlEvents Members

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>Validates the IP address and ports; on success writes them to the elevator, otherwise
        /// marks the field and cancels the save.</summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Cleared first so that a mark from an earlier failed attempt does not stay once its
            // field is fixed.
            errorProvider.Clear();
            if (jalvaroElevator == null)
            {
                return;
            }

            if (!ipServerAddress.IsValid())
            {
                errorProvider.SetError(ipServerAddress, Resources.PORTTechnologyServerIPAddress);
                args.CancelArgs.Cancel = true;
                return;
            }

            // Checked in this order, so with two bad ports only the first one in the list is
            // marked.
            var ports = new[] { numDatabasePort, numCallTypePort, numLiveReportingPort };
            foreach (NumericUpDown port in ports)
            {
                if (port.Value < 1 || port.Value > 65535)
                {
                    errorProvider.SetError(port, Resources.PortValidation);
                    args.CancelArgs.Cancel = true;
                    return;
                }
            }

            // Any equal pair fails. For example, 5000, 5001, 5000 matches database and live
            // reporting; the mark always goes on the call-type box, whichever pair clashed.
            if (numDatabasePort.Value == numCallTypePort.Value || numDatabasePort.Value == numLiveReportingPort.Value || numCallTypePort.Value == numLiveReportingPort.Value)
            {
                errorProvider.SetError(numCallTypePort, Resources.DuplicatePort);
                args.CancelArgs.Cancel = true;
                return;
            }

            // Reached only after every check passes, so a refused save never leaves the elevator
            // partly updated.
            jalvaroElevator.ServerIPAddress = ipServerAddress.Text;
            // The range check above keeps every value within Int32.
            jalvaroElevator.DatabaseInterfacePort = Convert.ToInt32(numDatabasePort.Value, CultureInfo.InvariantCulture);
            jalvaroElevator.CallTypePort = Convert.ToInt32(numCallTypePort.Value, CultureInfo.InvariantCulture);
            jalvaroElevator.LiveReportingPort = Convert.ToInt32(numLiveReportingPort.Value, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
