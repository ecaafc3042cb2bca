/*
 * Starts personnel synchronization for the selected CCURE elevator objects from a context-menu
 * action, and relays the server's progress reports to listeners. ShowOnContextMenu offers the
 * action only when every selected elevator object is enabled, reachable and not already
 * synchronized or synchronizing. Execute registers a callback for SynchronizeProgress
 * notifications and asks the user to confirm. For each confirmed online object that has
 * clearances, it marks the object as Synchronizing and opens a progress window. It then sends one
 * Notify request with the collected IDs. Incoming progress objects are forwarded through the
 * static UpdateSyncProgress event, so subscribers hear about progress from any instance.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Core;
using System.Linq.Expressions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public class PersonnelSynchronizationInput : LanneDex.CrossFire.Client.ClientComponentsFramework.ManualActionExecutor
    {
        /// <summary>
        /// Static, so one subscription receives progress raised by any instance of this action.
        /// </summary>
        public static event UpdateSyncProgressDelegate UpdateSyncProgress;
        /// <summary>
        /// Parameters receive the object ID, the total personnel count and the current synchronized
        /// count, in that order.
        /// </summary>
        public delegate void UpdateSyncProgressDelegate(int objectId, int TotalCount, int curProgress);
        public static int PcpSentCountSynForPrgbar;
        public static int total;
        private readonly string typeFullName;


        /// <summary>
        /// Constructor
        /// </summary>
        public PersonnelSynchronizationInput()
            : base(Resources.PersonnelSynchronization, null, new BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.PersonnelSynchronizationCommand(), true)
        {
        }


        /// <summary> Register the server JalvaroElevatorObject to receive ClientCallback for the SynchronizeProgress action. </summary>
        private void RegisterObjectKeyClientCallback()
        {
            // Only SynchronizeProgress notifications raised for JalvaroElevatorObject reach the
            // handler.
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(SynchronizeProgress),
                new String[] { typeof(JalvaroElevatorObject).FullName },
                new EventHandler(SynchronizeProgressActionOccured),
                NotificationReturn.Specific);
        }


        /// <summary> Unregister the server JalvaroElevatorObject for the SynchronizeProgress action. </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(SynchronizeProgress), new EventHandler(SynchronizeProgressActionOccured));            
        }


        /// <summary>
        /// Receives Synchronize Progress objects that contains Progress information.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SynchronizeProgressActionOccured(object sender, EventArgs e)
        {
            // The cast yields null for any other EventArgs type, so unrelated notifications are
            // ignored.
            SynchronizeProgress synchronizeProgress = e as SynchronizeProgress;

            if (synchronizeProgress != null)
            {
                // Copying the event to a local before the null check keeps an unsubscribe between
                // the check and the call from causing a null invocation.
                UpdateSyncProgressDelegate handler = UpdateSyncProgress;
                if (handler != null)
                {
                    handler(synchronizeProgress.ObjectID, synchronizeProgress.TotalPersonnelCount, synchronizeProgress.CurrentSyncCount);
                }
            }
        }

        /// <summary>
        /// Result about whether the ActionExecutor shows up on the context menu.
        /// </summary>
        /// <value><c>true</c> if show on context menu; otherwise, <c>false</c>.</value>
        public override bool ShowOnContextMenu
        {
            get
            {
                bool showInContextMenu = false;
                // With no selection the action is hidden.
                if (ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey key in ClientComponent.DataObjectKeys)
                    {
                        // Only keys of the CCURE elevator type are examined; other selected keys
                        // neither show nor hide the action.
                        if (key.ClassType == typeof(JalvaroCCUREElevatorObject))
                        {
                            JalvaroCCUREElevatorObject jalvaroCCUREElevator = ClientServerConnection.Instance.FindObject(key) as JalvaroCCUREElevatorObject;
                            // A single missing or disabled elevator object hides the action for
                            // the whole selection.
                            if (jalvaroCCUREElevator == null || jalvaroCCUREElevator.Enabled == false)
                            {
                                return false;
                            }

                            // Browser receives communication status in OHR.
                            if (jalvaroCCUREElevator.CommunicationStatus == CommunicationStateEnum.Offline ||
                                jalvaroCCUREElevator.CommunicationStatus == CommunicationStateEnum.Unknown)
                            {
                                return false;
                            }
                            //check if synchronization in progress
                            if (jalvaroCCUREElevator.SynchronizingStatus == PersonnelSyncState.Completed||
                                jalvaroCCUREElevator.SynchronizingStatus == PersonnelSyncState.Synchronizing)
                            {
                                return false;
                            }
                            showInContextMenu = true;
                        }
                    }
                    // True only if at least one elevator key was seen and all of them passed. For
                    // example, one online idle elevator plus one offline elevator gives false, and
                    // a selection with no elevator keys also gives false.
                    return showInContextMenu;
                }
                return false;
            }
        }

        protected override bool CanExecute()
        {
            return false;
        }

        /// <summary>
        /// Sends the PersonnelSynchronization action request to the server.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>Return result</returns>
        public override object Execute(EventArgs args)
        {
            // Without a client component nothing happens and null is returned.
            if (ClientComponent != null)
            {
                // The callback is registered before the confirmation prompt, so it is in place
                // whether the user answers Yes or No.
                RegisterObjectKeyClientCallback();
                // Keeps the last object looked up in the loop, because it is passed to the Notify
                // request afterwards.
                JalvaroCCUREElevatorObject jalvaroCCUREsSelectedObject = null;
                List<int> jalvaroElevatorObjectIdsToNotify = new List<int>();

                // Answering No skips the loop, which leaves the ID list empty, so no Notify
                // request is sent.
                if (DialogResult.Yes == MessageBox.Show(Resources.ProgressbarWaringHeaderMsg + "." + Resources.ProgressbarWaringMsg, Resources.Jalvaromessage, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    foreach (var SOBj in ClientComponent.DataObjectKeys)
                    {
                        // A key that is not a CCURE elevator object resolves to null and is passed
                        // over silently by both branches below.
                        jalvaroCCUREsSelectedObject = ClientServerConnection.Instance.FindObject(SOBj as ObjectKey) as JalvaroCCUREElevatorObject;

                        if (jalvaroCCUREsSelectedObject != null && jalvaroCCUREsSelectedObject.CommunicationStatus == CommunicationStateEnum.Online)
                        {
                            DataServiceCollection jalvaroClearance = null;

                            object[] parameter = { jalvaroCCUREsSelectedObject.ObjectID };
                            // Looks up the clearances whose JalvaroElevatorObjectID matches this
                            // object, binding the ID to the positional "?" parameter.
                            jalvaroClearance = ClientServerConnection.Instance.FindCollection(typeof(JalvaroClearance), "JalvaroElevatorObjectID = ?", parameter) as DataServiceCollection;

                            // Synchronization starts only for an object with at least one
                            // clearance; otherwise the user sees an error and the object is left
                            // unchanged.
                            if (jalvaroClearance != null && jalvaroClearance.Count > 0)
                            {
                                jalvaroElevatorObjectIdsToNotify.Add(jalvaroCCUREsSelectedObject.ObjectID);

                                // Setting SynchronizingStatus on the server also makes
                                // ShowOnContextMenu hide the action for this object from now on.
                                ClientServerConnection.Instance.UpdateObject(jalvaroCCUREsSelectedObject.ObjectKey, new String[] { "SynchronizingStatus" }, new Object[] { (int)PersonnelSyncState.Synchronizing });
                                // Each object gets its own window, opened with Show so the loop
                                // continues without waiting for it to close.
                                PrgressbarDialogboxwindow pgDialogbox = new PrgressbarDialogboxwindow(jalvaroCCUREsSelectedObject.Name, jalvaroCCUREsSelectedObject.ObjectID);
                                pgDialogbox.Show();
                                pgDialogbox.BringToFront();
                            }
                            else
                            {
                                MessageBox.Show(Resources.ClearanceMissingMsg, Resources.Jalvaromessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else if (jalvaroCCUREsSelectedObject != null)
                        {
                            if (jalvaroCCUREsSelectedObject.CommunicationStatus != CommunicationStateEnum.Online)
                            {
                                // Offline or unknown objects only produce a warning and are not
                                // added to the notification list.
                                MessageBox.Show(Resources.MapsActionCommunicationErrMsg, Resources.Jalvaromessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (jalvaroCCUREsSelectedObject.SynchronizingStatus == PersonnelSyncState.Completed || jalvaroCCUREsSelectedObject.SynchronizingStatus == PersonnelSyncState.Synchronizing)
                            {
                                MessageBox.Show(string.Format(CultureInfo.InvariantCulture, Resources.MapsActionPersonnelSyncErrMsg, jalvaroCCUREsSelectedObject.SynchronizingStatus.ToString()), Resources.Jalvaromessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
                // One request covers every object that started synchronizing, rather than one
                // request per object.
                if (jalvaroElevatorObjectIdsToNotify.Count > 0)
                    {
                        SynchronizeEventArgs synchronizationArguments = new SynchronizeEventArgs(jalvaroElevatorObjectIdsToNotify, PersonnelSyncState.Synchronizing);
                        // Sends the last object looked up in the loop together with the collected
                        // IDs and the Synchronizing state.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { jalvaroCCUREsSelectedObject, synchronizationArguments, true });
                    }
                
            }
            // The result is null in every case.
            return null;
        }
     
    }
}
