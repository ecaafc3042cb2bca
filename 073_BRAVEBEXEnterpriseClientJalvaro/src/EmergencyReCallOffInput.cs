/*
 * Implements the manual action that turns emergency recall off for the Jalvaro CCURE elevator
 * objects selected in a client component. ShowOnContextMenu offers the action only when an
 * enabled, online elevator has recall status On. Execute asks the user to confirm and resolves
 * every selected key through ClientServerConnection. It then checks the last resolved object's
 * texts, connection and recall status, and either sends a Notify service request or shows a
 * warning.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Interfaces;
using System;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public class EmergencyReCallOffInput : ManualActionExecutor
    {
        #region "Constructor"
        public EmergencyReCallOffInput()
            :
            base(Resources.EmergencyRecallOff, null, new EmergencyReCallOffCommand(), true)
        {
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets a value indicating whether to show this action in context menu or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if show in context menu; otherwise, <c>false</c>.
        /// </value>
        public override bool ShowOnContextMenu
        {
            get
            {
                bool val = false;
                if ((this.ClientComponent.DataObjectKeys != null))
                {
                    foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(JalvaroCCUREElevatorObject))
                        {
                            var device = ClientServerConnection.Instance.FindObject(key) as JalvaroCCUREElevatorObject;

                            // A missing or disabled elevator hides the action at once, even if a
                            // later key would qualify.
                            if (device == null || !device.Enabled)
                            {
                                return false;
                            }

                            // The action is shown as soon as one elevator is online with recall
                            // On. For example, with keys [A online Off, B online On] A sets val
                            // false and the loop moves on to B, which returns true; with keys [A
                            // disabled, B online On] A returns false first.
                            if (device.CommunicationStatus == CommunicationStateEnum.Online && device.EmergencyReCallStatus == EmergencyReCallStateEnum.On)
                            {
                                return true;

                            }

                            val = false;

                        }
                    }

                    // Reached when no elevator key qualified, including a selection with no
                    // elevator keys at all; val is never set to true.
                    return val;

                }

                return false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false regardless of the selection or device state.
        /// </summary>
        protected override bool CanExecute()
        {
            return false;
        }

        public override object Execute(EventArgs args)
        {
            if ((this.ClientComponent != null))
            {
                JalvaroCCUREElevatorObject jalvaroCCUREObject = null;

                // If the user answers anything but Yes, jalvaroCCUREObject stays null, every later
                // branch is skipped and nothing is sent.
                DialogResult selectedResult = MessageBox.Show(Resources.ManualActionEmergencyRecallOffMsgBox, Resources.Jalvaromessage, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (selectedResult == DialogResult.Yes)
                {
                    // The variable is overwritten on each pass, so only the result for the last
                    // key reaches the checks after the loop.
                    foreach (var dataObjectKey in this.ClientComponent.DataObjectKeys)
                    {
                        jalvaroCCUREObject = ClientServerConnection.Instance.FindObject(dataObjectKey as ObjectKey) as JalvaroCCUREElevatorObject;

                        if (!(jalvaroCCUREObject == null))
                        {
                            // An object lacking either the ON or the OFF text is discarded with a
                            // warning, so it can never be sent below.
                            if (jalvaroCCUREObject.EmergencyONText == null || jalvaroCCUREObject.EmergencyONText == string.Empty ||
                               jalvaroCCUREObject.EmergencyOFFText == null || jalvaroCCUREObject.EmergencyOFFText == string.Empty)
                            {
                                jalvaroCCUREObject = null;
                                MessageBox.Show(Resources.ManualActionEmergencyRecallErrorMsgBox, Resources.Jalvaromessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                        }

                    }
                }

                if ((jalvaroCCUREObject != null) && (jalvaroCCUREObject.CommunicationStatus == CommunicationStateEnum.Online))
                {
                    if(jalvaroCCUREObject.EmergencyReCallStatus == EmergencyReCallStateEnum.On)
                    {
                        // Both texts come from the object; the final false is what differs from
                        // the recall-on action, which passes true here.
                        EmergencyCommandEventArgs emergencyCommandEventArgs = new EmergencyCommandEventArgs(jalvaroCCUREObject.ObjectID, jalvaroCCUREObject.EmergencyONText, jalvaroCCUREObject.EmergencyOFFText, false);

                        // The request is addressed to the IClientInterfaceEngine service by its
                        // full type name and its Notify method, with the object, the arguments and
                        // true.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { jalvaroCCUREObject, emergencyCommandEventArgs, true });
                    }
                    else
                    {
                        // An online elevator whose recall status is Off or Unknown ends here with
                        // the recall-off warning.
                        MessageBox.Show(Resources.MapsActionEROffErrMsg, Resources.Jalvaromessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                    
                }
                else if(jalvaroCCUREObject!=null)
                {
                    // Reached only for a resolved object that is not online, so the communication
                    // warning is shown.
                    if(jalvaroCCUREObject.CommunicationStatus != CommunicationStateEnum.Online)
                    {
                        MessageBox.Show(Resources.MapsActionCommunicationErrMsg, Resources.Jalvaromessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (jalvaroCCUREObject.EmergencyReCallStatus == EmergencyReCallStateEnum.Off)
                    {
                        MessageBox.Show(Resources.MapsActionEROffErrMsg, Resources.Jalvaromessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                   
                }
            }

            // Always returns null; outcomes are reported to the user only through message boxes.
            return null;
        }
        #endregion
    }
}
