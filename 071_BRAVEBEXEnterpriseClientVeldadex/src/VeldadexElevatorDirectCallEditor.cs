// The editor VeldadexEDCClientComponent builds: the elevator direct call's (RCGIF destination-call
// reader) name and description, its elevator system and the personnel group whose members' calls are
// placed as empty-car calls.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using ControlLibrary = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// A WinForms editor for an elevator direct call. The host sets DataObject, the Load handler
    /// copies the object into the controls, and Saving checks the fields and writes them back into
    /// the same object.
    /// </summary>
    public class VeldadexElevatorDirectCallEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Static, so every instance of this editor shares one logger.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        private VeldadexCCUREElevatorDirectCall _veldadexCCUREElevatorDirectCall;
        private readonly ErrorProvider VeldadexEDCerrorProvider = new ErrorProvider();
        private readonly BindingSource VeldadexEDCbindingSource = new BindingSource();
        private readonly TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
        internal readonly ControlLibrary.TextBox txtName = new ControlLibrary.TextBox { Name = "txtName" };
        internal readonly ControlLibrary.TextBox txtDescription = new ControlLibrary.TextBox { Name = "txtDescription" };
        internal readonly ControlLibrary.SelectionControl selectionControlElevatorSystem = new ControlLibrary.SelectionControl { Name = "selectionControlElevatorSystem", ObjectType = typeof(VeldadexCCUREES) };
        /// <summary>
        /// Limited to Group objects. This field is optional, and an empty selection is saved as 0.
        /// </summary>
        internal readonly ControlLibrary.SelectionControl selectionControlPersonalGroup = new ControlLibrary.SelectionControl { Name = "selectionControlPersonalGroup", ObjectType = typeof(Group) };

        public VeldadexElevatorDirectCallEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The four AddRow calls fill the two-column table top to bottom in this order, and the
        /// Load handler is attached last.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.Dock = DockStyle.Fill;
            AddRow("Name", txtName);
            AddRow("Description", txtDescription);
            AddRow("Elevator System", selectionControlElevatorSystem);
            AddRow("Personal Group", selectionControlPersonalGroup);
            Controls.Add(tableLayoutPanel);
            Name = "VeldadexElevatorDirectCallEditor";
            Size = new System.Drawing.Size(420, 160);
            Load += VeldadexElevatorDirectCallEditor_Load;
            ResumeLayout(false);
        }

        /// <summary>
        /// The label fills the left cell of the row and the control the right cell, because the
        /// table fills cells left to right.
        /// </summary>
        private void AddRow(string label, Control control)
        {
            control.Dock = DockStyle.Fill;
            tableLayoutPanel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            tableLayoutPanel.Controls.Add(control);
        }

        private void VeldadexElevatorDirectCallEditor_Load(object sender, EventArgs e)
        {
            // Without a data object, the fields stay empty.
            if (_veldadexCCUREElevatorDirectCall == null)
                return;
            // If a lookup throws, the error is logged and the personal group row may stay empty.
            try
            {
                txtName.Text = _veldadexCCUREElevatorDirectCall.Name;
                txtDescription.Text = _veldadexCCUREElevatorDirectCall.Description;
                SetSelection(selectionControlElevatorSystem, typeof(VeldadexCCUREES), _veldadexCCUREElevatorDirectCall.ElevatorObjectID);
                SetSelection(selectionControlPersonalGroup, typeof(Group), _veldadexCCUREElevatorDirectCall.PersonalGroupID);
            }
            catch (Exception ex)
            {
                _errorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexElevatorDirectCallEditor_Load().  Exception Details: {0}", ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Ids of 0 or less are treated as unset. A set id whose object is not found still sets the
        /// key, but the text is shown empty.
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
        /// The first key value is the object id. An empty control gives 0.
        /// </summary>
        private static int SelectedID(ControlLibrary.SelectionControl control)
        {
            return control.Value == null ? 0 : Convert.ToInt32(control.Value.Values[0], CultureInfo.InvariantCulture);
        }

        #region IClientComponentControlBuilder Members

        /// <summary>
        /// A new, fixed-size form behavior with the toolbar on is built on every read.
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
            get { return VeldadexEDCbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return VeldadexEDCerrorProvider; }
        }

        /// <summary>
        /// A value of another type leaves the field null, but it still becomes the binding source's
        /// DataSource.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get { return _veldadexCCUREElevatorDirectCall; }
            set
            {
                _veldadexCCUREElevatorDirectCall = value as VeldadexCCUREElevatorDirectCall;
                VeldadexEDCbindingSource.DataSource = value;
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

        /// <summary>The name and the elevator system are required; otherwise the save is cancelled with the field marked.</summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Old error marks are cleared so that only the current failure is shown.
            VeldadexEDCerrorProvider.SetError(txtName, null);
            VeldadexEDCerrorProvider.SetError(selectionControlElevatorSystem, null);
            // Only the name and the elevator system are checked, and the first failure stops the
            // save.
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                VeldadexEDCerrorProvider.SetError(txtName, "Enter a name.");
                args.CancelArgs.Cancel = true;
                return;
            }
            if (SelectedID(selectionControlElevatorSystem) <= 0)
            {
                VeldadexEDCerrorProvider.SetError(selectionControlElevatorSystem, "Select an elevator system.");
                args.CancelArgs.Cancel = true;
                return;
            }
            try
            {
                _veldadexCCUREElevatorDirectCall.Name = txtName.Text;
                _veldadexCCUREElevatorDirectCall.Description = txtDescription.Text;
                _veldadexCCUREElevatorDirectCall.ElevatorObjectID = SelectedID(selectionControlElevatorSystem);
                // If the elevator system is not found, ElevatorGUID keeps its old value even
                // though ElevatorObjectID has been updated.
                var elevatorSystem = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(VeldadexCCUREES), _veldadexCCUREElevatorDirectCall.ElevatorObjectID)) as VeldadexCCUREES;
                if (elevatorSystem != null)
                    _veldadexCCUREElevatorDirectCall.ElevatorGUID = elevatorSystem.GUID;
                // Only the group's id is stored, and no group is stored as 0.
                _veldadexCCUREElevatorDirectCall.PersonalGroupID = SelectedID(selectionControlPersonalGroup);
            }
            catch (Exception ex)
            {
                _errorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexElevatorDirectCallEditor.Saving().  Exception Details: {0}", ex.Message), EventLogEntryType.Error);
            }
        }

        #endregion IClientComponentControlEvents Members
    }
}
