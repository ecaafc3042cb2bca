// The editor VeldadexCOPClientComponent builds: the car operating panel's name and description, its
// elevator system, elevator id and floor count, its front/rear doors and its default (connected and
// disconnected) landing matrices.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using ControlLibrary = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// A WinForms editor for a car operating panel. The host sets DataObject, the Load handler
    /// copies the panel into the controls by hand, and Saving validates the fields and writes them
    /// back into the same object.
    /// </summary>
    public class VeldadexCOPEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Static, so all instances of the editor share one logger.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        private VeldadexCCURECOP _veldadexCCURECOP;
        private readonly ErrorProvider VeldadexCOPerrorProvider = new ErrorProvider();
        /// <summary>
        /// Receives DataObject as its DataSource, but the fields are filled and read by hand in
        /// Load and Saving, not through bindings.
        /// </summary>
        private readonly BindingSource VeldadexCOPbindingSource = new BindingSource();
        private readonly TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
        internal readonly ControlLibrary.TextBox txtName = new ControlLibrary.TextBox { Name = "txtName" };
        internal readonly ControlLibrary.TextBox txtDescription = new ControlLibrary.TextBox { Name = "txtDescription" };
        internal readonly ControlLibrary.SelectionControl selectionControlElevatorSystem = new ControlLibrary.SelectionControl { Name = "selectionControlElevatorSystem", ObjectType = typeof(VeldadexCCUREES) };
        /// <summary>
        /// Both numeric boxes allow 0 to 255, and Clamp keeps loaded values inside that range.
        /// </summary>
        internal readonly ControlLibrary.NumericUpDown numElevatorID = new ControlLibrary.NumericUpDown { Name = "numElevatorID", Minimum = 0, Maximum = 255 };
        internal readonly ControlLibrary.NumericUpDown numNumberOfFloors = new ControlLibrary.NumericUpDown { Name = "numNumberOfFloors", Minimum = 0, Maximum = 255 };
        internal readonly ControlLibrary.SelectionControl selectionControlFrontDoor = new ControlLibrary.SelectionControl { Name = "selectionControlFrontDoor", ObjectType = typeof(Door) };
        internal readonly ControlLibrary.SelectionControl selectionControlRearDoor = new ControlLibrary.SelectionControl { Name = "selectionControlRearDoor", ObjectType = typeof(Door) };
        internal readonly ControlLibrary.SelectionControl selectionControlDefaultLM = new ControlLibrary.SelectionControl { Name = "selectionControlDefaultLM", ObjectType = typeof(VeldadexCCUREDefaultLandingMatrix) };
        internal readonly ControlLibrary.SelectionControl selectionControlDisconnectedLM = new ControlLibrary.SelectionControl { Name = "selectionControlDisconnectedLM", ObjectType = typeof(VeldadexCCUREDefaultLandingMatrix) };

        public VeldadexCOPEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each AddRow call fills one row of the two-column table, so the order of these calls sets
        /// the top-to-bottom order of the form.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.Dock = DockStyle.Fill;
            AddRow("Name", txtName);
            AddRow("Description", txtDescription);
            AddRow("Elevator System", selectionControlElevatorSystem);
            AddRow("Elevator ID", numElevatorID);
            AddRow("Number of Floors", numNumberOfFloors);
            AddRow("Front Door", selectionControlFrontDoor);
            AddRow("Rear Door", selectionControlRearDoor);
            AddRow("Default Landing Matrix", selectionControlDefaultLM);
            AddRow("Disconnected Landing Matrix", selectionControlDisconnectedLM);
            Controls.Add(tableLayoutPanel);
            Name = "VeldadexCOPEditor";
            Size = new System.Drawing.Size(460, 300);
            Load += VeldadexCOPEditor_Load;
            ResumeLayout(false);
        }

        /// <summary>
        /// The TableLayoutPanel fills cells left to right, so the label lands in column 0 and its
        /// control in column 1 of the same row.
        /// </summary>
        private void AddRow(string label, Control control)
        {
            control.Dock = DockStyle.Fill;
            tableLayoutPanel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            tableLayoutPanel.Controls.Add(control);
        }

        /// <summary>
        /// Gives access to the same field as DataObject, but setting it here does not update the
        /// binding source.
        /// </summary>
        public VeldadexCCURECOP VeldadexCCURECOP
        {
            get { return _veldadexCCURECOP; }
            set { _veldadexCCURECOP = value; }
        }

        /// <summary>Fills the fields from the panel; unset ids show as empty selections.</summary>
        private void VeldadexCOPEditor_Load(object sender, EventArgs e)
        {
            // The panel must be set before the control loads, or all fields stay empty.
            if (_veldadexCCURECOP == null)
                return;
            // If any step throws, the error is logged and the fields after it keep their defaults.
            try
            {
                txtName.Text = _veldadexCCURECOP.Name;
                txtDescription.Text = _veldadexCCURECOP.Description;
                SetSelection(selectionControlElevatorSystem, typeof(VeldadexCCUREES), _veldadexCCURECOP.ElevatorObjectID);
                // NumericUpDown throws when Value is set outside its range, so stored numbers are
                // clamped first.
                numElevatorID.Value = Clamp(_veldadexCCURECOP.ElevatorID, numElevatorID);
                numNumberOfFloors.Value = Clamp(_veldadexCCURECOP.NumberOfFloors, numNumberOfFloors);
                SetSelection(selectionControlFrontDoor, typeof(Door), _veldadexCCURECOP.FrontDoorID);
                SetSelection(selectionControlRearDoor, typeof(Door), _veldadexCCURECOP.RearDoorID);
                SetSelection(selectionControlDefaultLM, typeof(VeldadexCCUREDefaultLandingMatrix), _veldadexCCURECOP.DefaultLandingMatrixID);
                SetSelection(selectionControlDisconnectedLM, typeof(VeldadexCCUREDefaultLandingMatrix), _veldadexCCURECOP.DefaultDisconnectedLandingMatrixID);
            }
            catch (Exception ex)
            {
                _errorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexCOPEditor_Load().  Exception Details: {0}", ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Pins a value into the box's range: 300 becomes 255 and -5 becomes 0.
        /// </summary>
        private static decimal Clamp(int value, NumericUpDown box)
        {
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        /// <summary>
        /// An id of 0 or less counts as unset and leaves the control empty. Otherwise the key is
        /// set even when the lookup fails, and the text is then empty.
        /// </summary>
        private static void SetSelection(ControlLibrary.SelectionControl control, Type type, int objectID)
        {
            if (objectID <= 0)
                return;
            var dso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(new ObjectKey(type, objectID)) as DataServiceObject;
            control.Value = new ObjectKey(type, objectID);
            control.Text = dso == null ? string.Empty : dso.Name;
        }

        /// <summary>
        /// Reads the first key value as the object id. No selection gives 0, which Saving treats as
        /// missing or unset.
        /// </summary>
        private static int SelectedID(ControlLibrary.SelectionControl control)
        {
            return control.Value == null ? 0 : Convert.ToInt32(control.Value.Values[0], CultureInfo.InvariantCulture);
        }

        #region IClientComponentControlBuilder Members

        /// <summary>
        /// Builds a new behavior object on every read: toolbar on, default controls hidden, fixed
        /// size.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                ClientComponentFormBehavior component = new ClientComponentFormBehavior();
                component.ShowDefaultControls = false;
                component.ShowToolBar = true;
                component.Sizable = false;
                return component;
            }
        }

        public BindingSource ComponentBindingSource
        {
            get { return VeldadexCOPbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return VeldadexCOPerrorProvider; }
        }

        /// <summary>
        /// A value that is not a VeldadexCCURECOP leaves the field null, but the binding source
        /// still receives it.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get { return _veldadexCCURECOP; }
            set
            {
                _veldadexCCURECOP = value as VeldadexCCURECOP;
                VeldadexCOPbindingSource.DataSource = value;
            }
        }

        #endregion IClientComponentControlBuilder Members

        #region IClientComponentControlEvents Members

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// The name and the elevator system are required and the panel must have at least one floor;
        /// otherwise the save is cancelled with the field marked. The fields are then written to the panel.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Old error marks are cleared first, so a field fixed since the last attempt is no
            // longer flagged.
            VeldadexCOPerrorProvider.SetError(txtName, null);
            VeldadexCOPerrorProvider.SetError(selectionControlElevatorSystem, null);
            VeldadexCOPerrorProvider.SetError(numNumberOfFloors, null);
            // The checks run in order and stop at the first failure, so only one field is marked
            // per attempt.
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                VeldadexCOPerrorProvider.SetError(txtName, "Enter a name.");
                args.CancelArgs.Cancel = true;
                return;
            }
            if (SelectedID(selectionControlElevatorSystem) <= 0)
            {
                VeldadexCOPerrorProvider.SetError(selectionControlElevatorSystem, "Select an elevator system.");
                args.CancelArgs.Cancel = true;
                return;
            }
            // The box allows 0, but a panel with no floors is refused here.
            if (numNumberOfFloors.Value < 1)
            {
                VeldadexCOPerrorProvider.SetError(numNumberOfFloors, "Enter the number of floors.");
                args.CancelArgs.Cancel = true;
                return;
            }
            try
            {
                _veldadexCCURECOP.Name = txtName.Text;
                _veldadexCCURECOP.Description = txtDescription.Text;
                _veldadexCCURECOP.ElevatorObjectID = SelectedID(selectionControlElevatorSystem);
                // The elevator system's GUID is copied from the object found by its id. If none is
                // found, ElevatorGUID keeps its earlier value while ElevatorObjectID has already
                // changed.
                var elevatorSystem = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(VeldadexCCUREES), _veldadexCCURECOP.ElevatorObjectID)) as VeldadexCCUREES;
                if (elevatorSystem != null)
                    _veldadexCCURECOP.ElevatorGUID = elevatorSystem.GUID;
                // The cast drops any fractional part of the box value.
                _veldadexCCURECOP.ElevatorID = (int)numElevatorID.Value;
                _veldadexCCURECOP.NumberOfFloors = (int)numNumberOfFloors.Value;
                // Doors and landing matrices are optional, and an empty selection is stored as 0.
                _veldadexCCURECOP.FrontDoorID = SelectedID(selectionControlFrontDoor);
                _veldadexCCURECOP.RearDoorID = SelectedID(selectionControlRearDoor);
                _veldadexCCURECOP.DefaultLandingMatrixID = SelectedID(selectionControlDefaultLM);
                _veldadexCCURECOP.DefaultDisconnectedLandingMatrixID = SelectedID(selectionControlDisconnectedLM);
            }
            catch (Exception ex)
            {
                // The save is not cancelled here, and fields written before the exception keep
                // their new values.
                _errorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexCOPEditor.Saving().  Exception Details: {0}", ex.Message), EventLogEntryType.Error);
            }
        }

        #endregion IClientComponentControlEvents Members
    }
}
