/*
 * Configures the client-side component for Jalvaro CCURE elevator objects. RegisterExecutors
 * reshapes the inherited executor set: it adds synchronize, emergency recall and maintenance mode
 * commands, and removes view, popup, group and export commands. The component also supplies the
 * edit control. StateImage turns a monitor state into an icon: it tries the base image first, then
 * elevator states, then the common error and timeout states.
 */
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Actions;
using System.Drawing;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    [ClientComponent(typeof(JalvaroCCUREElevatorObject), 
                     DefaultVerb="LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", 
                     IconResourceName = "ElevatorIcon", ImageResourceName = "ElevatorIcon")]
    public class JalvaroElevatorClientComponent : PlatformClientComponent
    {
        /// <summary>
        /// Registers the executors.
        /// </summary>
        public override void RegisterExecutors()
        {
            // The base registration runs first, so the removals below act on executors the base
            // class has just added.
            base.RegisterExecutors();

            Executors.Add(typeof(SynchronizeAction).FullName, new SynchronizeAction());
            Executors.Add(typeof(EmergencyRecallOnAction).FullName, new EmergencyRecallOnAction());
            Executors.Add(typeof(EmergencyRecallOffAction).FullName, new EmergencyRecallOffAction());

            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor");
            // The export executor is removed only when it is present; the four removals above are
            // not guarded this way.
            if (Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                Executors.Remove(ExportSelectionExecutor.MenuID);
            }

            Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
        }

        /// <summary>
        /// Elevator's Client Edit UI
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUi
        {
            get
            {

                // Each read of the property builds a new editor control.
                return new JalvaroElevatorEditor();
            }
        }
        public override System.Drawing.Image StateImage(int stateEnumValue, bool defaults)
        {
            if (!defaults)
            {
                // The caller's state value is replaced only when exactly one elevator object is
                // selected. With no selection, several selections or a different object type, the
                // value passed in is used.
                if (DataObjects.Count == 1)
                {
                    JalvaroCCUREElevatorObject elevCOM = DataObjects[0] as JalvaroCCUREElevatorObject;
                    if (elevCOM != null)
                        stateEnumValue = (int)elevCOM.MonitorState;
                }
                // A non-null base image takes precedence over the elevator-specific icons below.
                Image img = base.StateImage(stateEnumValue, false);
                if (img != null)
                    return img;
            }
           

            // The same integer is first read as an elevator monitor state. If no case matches, it
            // is read as a common image state, and a value matching neither returns null.
            switch ((JalvaroElevatorMonitorState)stateEnumValue)
            {
                case JalvaroElevatorMonitorState.Online:
                    return Resources.ElevatorOnline;
                case JalvaroElevatorMonitorState.Offline:
                    return Resources.ElevatorOffline;
                case JalvaroElevatorMonitorState.Unknown:
                    return Resources.ElevatorUnknown;
                case JalvaroElevatorMonitorState.Synchronizing:
                    return Resources.PersonnelSync;
                case JalvaroElevatorMonitorState.EmergencyRecallON:
                    return Resources.ElevatorEmergency;
            }
            switch ((CommonImageState)stateEnumValue)
            {
                // Error and Timeout both reuse the offline icon.
                case CommonImageState.Error:
                    return Resources.ElevatorOffline;
                case CommonImageState.Timeout:
                    return Resources.ElevatorOffline;
            }
            return null;
        }

        /// <summary>
        /// These empty nested subclasses give each input its own type, whose full name is the
        /// executor key used in RegisterExecutors.
        /// </summary>
        private class SynchronizeAction: PersonnelSynchronizationInput
        {}

        private class EmergencyRecallOnAction : EmergencyReCallOnInput
        {}

        private class EmergencyRecallOffAction : EmergencyReCallOffInput
        { }
    }
}
