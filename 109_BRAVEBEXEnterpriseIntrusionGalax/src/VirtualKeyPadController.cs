/*
 * Handles virtual keypad commands for one Galaxy panel. The constructor stores the panel's
 * controller and at once registers SendKeyPadCommand for keypad commands keyed on that panel's
 * object key. "Online" turns the controller's virtual keypad mode on. "Offline" and "Restart" turn
 * it off and reconnect the panel, and any other command text is forwarded to the panel through
 * ControlOperations. Delivery stops only when UnRegisterObjectKeyClientCallback is called, since
 * Dispose does nothing.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    class VirtualKeyPadController : IDisposable
    {
        private readonly GalaxyPanelController controller;

        public VirtualKeyPadController(GalaxyPanelController controller)
        {
            this.controller = controller;
            RegisterCallbacks();
        }

        /// <summary>
        /// Register to Galaxy Panel VirtualKeyPadController related Callback methods, Actions Received from SC and invoke Respective methods to process the requests.
        /// </summary>
        private void RegisterCallbacks()
        {
            // Registration is keyed on this panel's object key. The handler still compares PanelID
            // with the controller's object id, so a command naming another panel does nothing.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(KeypadCommandEventArgs), controller.PanelObjectKey, SendKeyPadCommand);
        }

        /// <summary>
        /// SendKeyPadCommand method receiving virtual keypad commands from CC and send them to respective panel.
        /// </summary>
        /// <param name="sender">Panel Object</param>
        /// <param name="e">KeypadCommandEventArgs</param>
        private void SendKeyPadCommand(object sender, EventArgs e)
        {
            if (e is KeypadCommandEventArgs keypadCommandEventArgs)
            {
                GalaxyServerHelper.WriteTraceLog($"SendKeyPadCommand PanelObjectId: {keypadCommandEventArgs.PanelID} Command: {keypadCommandEventArgs.Command}");
                // Command names are compared with ==, so they are case-sensitive: "online" does
                // not change the mode and is forwarded to the panel as a keypad command.
                if (keypadCommandEventArgs.PanelID == controller.PanelObjectId && keypadCommandEventArgs.Command == "Online")
                {
                    controller.virtualKeypadMode = true;
                }
                else if (keypadCommandEventArgs.PanelID == controller.PanelObjectId && keypadCommandEventArgs.Command == "Offline")
                {
                    controller.virtualKeypadMode = false;
                    // "Offline" and "Restart" are handled the same way. The mode is cleared first;
                    // if the panel record is not found, the mode stays off and no reconnect is
                    // attempted.
                    var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(controller.PanelObjectId);
                    if (panel != null)
                    {
                        controller.TerminateAndConnect(panel);
                    }
                }
                else if (keypadCommandEventArgs.PanelID == controller.PanelObjectId && keypadCommandEventArgs.Command == "Restart")
                {
                    controller.virtualKeypadMode = false;
                    var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(controller.PanelObjectId);
                    if (panel != null)
                    {
                        controller.TerminateAndConnect(panel);
                    }
                }
                else if (keypadCommandEventArgs.PanelID == controller.PanelObjectId)
                {
                    ControlOperations controlOperation = new ControlOperations();
                    controlOperation.SendKeyPadCommand(controller, keypadCommandEventArgs.Command);
                }
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Unregister to the callbacks related to VirtualKeyPad
        /// </summary>
        internal void UnRegisterObjectKeyClientCallback()
        {
            // Unregisters by args type and this instance's handler; that delegate has the same
            // target and method as the registered one, so it compares equal.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(KeypadCommandEventArgs), SendKeyPadCommand);
        }
    }
}
