/*
 * Collects an access code and sends one of three requests for one panel: stay arm, away arm or
 * disarm. The action is fixed when the window is built. The constructor registers no-op callbacks
 * for partition arm and disarm events on the panel's object key, and Cancel unregisters them
 * before closing. OK rejects an empty code and looks up the matching Itv2 panel object by
 * ObjectID. It then builds the event args for the chosen action, passes them to the client
 * interface engine's Notify service, and closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using LanneDex.CrossFire.Common.DataServiceLayer;
using IntrusionLiteObjects;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// Interaction logic for PanelAccessCodeForm.xaml
    /// </summary>
    public partial class PanelAccessCodeForm : Window
    {
        private readonly DataServiceObject dscPanel;

        public enum GlobalArmActions
        {
            None =0,
            StayArm =1,
            AwayArm =2,
            Disarm =3
        }

        /// <summary>
        /// Set once in the constructor; with None, OK sends nothing and only closes the window.
        /// </summary>
        private readonly GlobalArmActions action;

        public PanelAccessCodeForm(DataServiceObject dscPanel, GlobalArmActions value)
        {
            // Required to initialize variables
            InitializeComponent();
            this.dscPanel = dscPanel;
            this.action = value;
            // Callbacks are registered before the window is shown, so they are in place while the
            // code is entered.
            this.RegisterObjectKeyClientCallback();
            this.Loaded += OutputOperationFormLoaded;
        }

        private void OutputOperationFormLoaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        ///  An object was changed its side effects on partition ...
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            // The handler does nothing; these registrations only subscribe the client to arm and
            // disarm events for this panel's object key.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionArmEventArgs), this.dscPanel.ObjectKey, new EventHandler(this.NothingActionOccured), LanneDex.CrossFire.Common.Core.NotificationReturn.None);
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionDisarmEventArgs), this.dscPanel.ObjectKey, new EventHandler(this.NothingActionOccured), LanneDex.CrossFire.Common.Core.NotificationReturn.None);
        }

        private void UnRegisterObjectKeyClientCallback()
        {
            // New delegates for the same method and instance compare equal to the registered ones
            // under .NET delegate equality.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionArmEventArgs), new EventHandler(this.NothingActionOccured));
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionDisarmEventArgs), new EventHandler(this.NothingActionOccured));
        }

        void NothingActionOccured(object sender, EventArgs e)
        {
            // Nothing to do. Just to get client knowledge.
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            this.UnRegisterObjectKeyClientCallback();
            this.Close();
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // An empty code shows a localized error and leaves the window open so the user can try
            // again.
            if (string.IsNullOrEmpty(this.passwordBoxAccessCode.Password))
            {
                JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.DisplayMessageBox(JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DalroMexPanelAccessCodeRequired"), JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // We make the command object from dsc panel, and dispatch it to mediator layer, where it will send to DSC connection.
            var itv2Panel = ClientServerConnection.Instance.FindCoreDSO(new Itv2PanelLite().DsoType, "ObjectID = ?", new Object[] { this.dscPanel["ObjectID"] }, false) as CoreDSO;

            if (this.action == GlobalArmActions.AwayArm)        // arm (Away arm)
            {
                // The ObjectID is parsed to an int for the event; each action passes 0 in the next
                // position, along with the entered code and, for arming, the armed state.
                PartitionArmEventArgs args = new PartitionArmEventArgs(null, int.Parse(this.dscPanel["ObjectID"].ToString()), 0, this.passwordBoxAccessCode.Password, PartitionArmedStateEnum.Away);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { itv2Panel, args, true });
            }
            else if (this.action == GlobalArmActions.StayArm)   // arm (Stay arm)
            {
                PartitionArmEventArgs args = new PartitionArmEventArgs(null, int.Parse(this.dscPanel["ObjectID"].ToString()), 0, this.passwordBoxAccessCode.Password, PartitionArmedStateEnum.Stay);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { itv2Panel, args, true });
            }
            else if (this.action == GlobalArmActions.Disarm)   // Disarm
            {
                PartitionDisarmEventArgs args = new PartitionDisarmEventArgs(null, int.Parse(this.dscPanel["ObjectID"].ToString()), 0, this.passwordBoxAccessCode.Password);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { itv2Panel, args, true });
            }
            // Reached after every branch, including None, which sends no request.
            this.Close();
        }
    }

    
}
