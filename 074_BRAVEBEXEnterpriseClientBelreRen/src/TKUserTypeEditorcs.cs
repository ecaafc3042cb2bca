// The user-type (direct call) editor TKUserTypeComponent opens. The object's name and description are the editor
// window's own fields; this page picks the personnel group the user type applies to (PersonalGroupName, a Group)
// and requires one on save.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    /// <summary>
    /// Loads the user type's stored personnel group into a Group selection control, and in Saving
    /// stores the chosen group's key, cancelling the save when none is chosen.
    /// </summary>
    public class TKUserTypeEditorcs : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        private TKCCUREElevatorDirectCall _userType;

        /// <summary>
        /// Static, so shared by every instance of this editor; the trace line is written only when
        /// the switch is at Verbose.
        /// </summary>
        public static readonly System.Diagnostics.TraceSwitch _drateNexUserTypeTraceSwitch = new System.Diagnostics.TraceSwitch("BelreRen user type client", "BelreRen user type client traceswitch");
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        public TKUserTypeEditorcs()
        {
            InitializeComponent();
        }

        public IDataServiceObject DataObject
        {
            get
            {
                return _userType;
            }
            set
            {
                _userType = value as TKCCUREElevatorDirectCall;
                // A group ID of zero or less, as on a new user type, leaves the selection empty.
                if (_userType != null && _userType.PersonalGroupID > 0)
                {
                    // The stored key sets the selection, while the visible text comes from a
                    // separate lookup of the Group by PersonalGroupID; that text is empty when no
                    // such Group is found.
                    selectionControlPersonalGroup.Value = _userType.PersonalGroupName;
                    Group group = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(Group), _userType.PersonalGroupID) as Group;
                    selectionControlPersonalGroup.Text = group == null ? string.Empty : group.Name;
                }
            }
        }

        public ClientComponentFormBehavior Behavior
        {
            get
            {
                ClientComponentFormBehavior behaviorCfg = new ClientComponentFormBehavior();
                behaviorCfg.PartitionEnabled = true;
                behaviorCfg.ShowDefaultControls = true;
                behaviorCfg.ShowToolBar = true;
                behaviorCfg.EnabledCheckBoxEnabled = false;
                behaviorCfg.ShowSaveAndNew = false;
                behaviorCfg.Sizable = false;
                behaviorCfg.ShowCreateCopy = false;
                behaviorCfg.ShowMaintenanceMode = false;
                return behaviorCfg;
            }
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
                Trace.WriteLine(_drateNexUserTypeTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: TKUserTypeEditorcs.Saving()"));
                // Cleared first so that an earlier missing-group mark disappears once a group is
                // chosen.
                errorProvider1.Clear();
                ObjectKey groupKey = selectionControlPersonalGroup.Value;
                // A null key means nothing is selected, so the selection control is marked and the
                // save is cancelled.
                if (groupKey == null)
                {
                    errorProvider1.SetError(selectionControlPersonalGroup, "Select a personnel group.");
                    args.CancelArgs.Cancel = true;
                    return;
                }
                // Stores the ObjectKey exactly as the selection control returns it.
                _userType.PersonalGroupName = groupKey;
            }
            catch (Exception ex)
            {
                // Any exception cancels the save and is written to the error logger and the trace
                // instead of reaching the host.
                args.CancelArgs.Cancel = true;
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: TKUserTypeEditorcs.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexUserTypeTraceSwitch.TraceVerbose, errorMessage);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Also disposes errorProvider1, which was created inside components.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The selection control is limited to Group objects through ObjectType, the same type the
        /// load path looks up by ID.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblPersonalGroup = new System.Windows.Forms.Label { Text = "Personnel group", AutoSize = true, Location = new System.Drawing.Point(12, 15) };
            this.selectionControlPersonalGroup = new SelectionControl { Name = "selectionControlPersonalGroup", ObjectType = typeof(Group), Location = new System.Drawing.Point(150, 12), Size = new System.Drawing.Size(250, 22) };
            this.errorProvider1.ContainerControl = this;
            this.SuspendLayout();
            this.Controls.Add(this.lblPersonalGroup);
            this.Controls.Add(this.selectionControlPersonalGroup);
            this.Name = "TKUserTypeEditorcs";
            this.Size = new System.Drawing.Size(532, 60);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblPersonalGroup;
        private SelectionControl selectionControlPersonalGroup;
    }
}
