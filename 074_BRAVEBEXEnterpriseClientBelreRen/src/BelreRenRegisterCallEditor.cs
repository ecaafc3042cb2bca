// The register-call editor TKERCClientComponent opens. The object's name and description are the editor
// window's own fields; this page shows the elevator system the register call belongs to (by its ElevatorGUID)
// and takes it from the parent elevator system when a new register call has none.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    /// <summary>
    /// Shows a read-only elevator-system name and, on save, fills in the register call's
    /// ElevatorGUID only when it is empty; FindElevatorSystem is the single lookup both paths use.
    /// </summary>
    public class BelreRenRegisterCallEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        private TKCCUREElevatorRegistercall _registerCall;

        /// <summary>
        /// Static, so shared by all instances; the trace line is written only when the switch is at
        /// Verbose.
        /// </summary>
        public static readonly TraceSwitch _drateNexRegisterCallTraceSwitch = new TraceSwitch("BelreRen register call client", "BelreRen register call client traceswitch");
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        public BelreRenRegisterCallEditor()
        {
            InitializeComponent();
        }

        public IDataServiceObject DataObject
        {
            get
            {
                return _registerCall;
            }
            set
            {
                _registerCall = value as TKCCUREElevatorRegistercall;
                // Also runs when the cast gives null, which leaves the elevator-system box empty.
                InitializeControls();
            }
        }

        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // The enabled check box and the maintenance-mode option are turned off here,
                // unlike in the ES editor.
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

        /// <summary>
        /// The elevator system of the register call: the one with its ElevatorGUID, else its parent.
        /// </summary>
        private LanlaVelES FindElevatorSystem()
        {
            if (_registerCall == null)
            {
                return null;
            }
            // A stored GUID takes precedence over the parent link; an empty GUID, as on a new
            // register call, goes straight to the parent.
            if (_registerCall.ElevatorGUID != Guid.Empty)
            {
                // Filters on GUID with a parameter; if several come back the first is used, and a
                // null or empty result falls through to the parent lookup.
                var found = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelES), "GUID = ?", _registerCall.ElevatorGUID) as IDataServiceCollection;
                if (found != null && found.Count > 0)
                {
                    return found.Cast<LanlaVelES>().First();
                }
            }
            // The parent is used only when it is an elevator system with a positive ID; otherwise
            // the result is null and the box shows empty.
            if (_registerCall.ParentObjectType == typeof(LanlaVelES) && _registerCall.ParentObjectID > 0)
            {
                // Can still return null when no object is found or it is not a LanlaVelES.
                return ClientServerConnection.Instance.FindObject(typeof(LanlaVelES), _registerCall.ParentObjectID) as LanlaVelES;
            }
            return null;
        }

        private void InitializeControls()
        {
            LanlaVelES elevatorSystem = FindElevatorSystem();
            // Only the name is shown, in a read-only box, so this page changes nothing on the
            // object while editing.
            txtElevatorSystem.Text = elevatorSystem == null ? string.Empty : elevatorSystem.Name;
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
                Trace.WriteLine(_drateNexRegisterCallTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenRegisterCallEditor.Saving()"));
                // An ElevatorGUID that is already set is never overwritten; on a new register call
                // the lookup falls through to the parent elevator system.
                if (_registerCall != null && _registerCall.ElevatorGUID == Guid.Empty)
                {
                    LanlaVelES elevatorSystem = FindElevatorSystem();
                    // When no elevator system is found, the GUID stays empty and the save still
                    // goes ahead.
                    if (elevatorSystem != null)
                    {
                        _registerCall.ElevatorGUID = elevatorSystem.GUID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the lookup, cancels the save and is written to
                // the error logger and the trace.
                args.CancelArgs.Cancel = true;
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenRegisterCallEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexRegisterCallTraceSwitch.TraceVerbose, errorMessage);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblElevatorSystem = new System.Windows.Forms.Label { Text = "Elevator system", AutoSize = true, Location = new System.Drawing.Point(12, 15) };
            this.txtElevatorSystem = new System.Windows.Forms.TextBox { Name = "txtElevatorSystem", ReadOnly = true, Location = new System.Drawing.Point(150, 12), Size = new System.Drawing.Size(250, 22) };
            this.SuspendLayout();
            this.Controls.Add(this.lblElevatorSystem);
            this.Controls.Add(this.txtElevatorSystem);
            this.Name = "BelreRenRegisterCallEditor";
            this.Size = new System.Drawing.Size(532, 60);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblElevatorSystem;
        private System.Windows.Forms.TextBox txtElevatorSystem;
    }
}
