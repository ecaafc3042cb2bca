/*
 * Shows the progress of fetching partition data for one device object, taken from a CoreDSO passed
 * to the constructor. When the window is loaded, it registers a server callback for
 * GetRelationShipFeedbackEventArgs, keyed to that object's identifier, and it unregisters the
 * callback when the window closes. Each feedback event is sorted into one of three outcomes: a
 * progress update to the labels, an error message, or a completion message box that then closes
 * the window. All UI work is marshalled to the dispatcher thread.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfApplication1
{
    /// <summary>
    /// GetPartitionWPFFrom.xaml 的交互逻辑
    /// </summary>
    public partial class GetPartitionWPFFrom : Window
    {
        CoreDSO _renbelixPanel;

        /// <summary>
        /// With this constructor _renbelixPanel stays null, so no callback is registered and the
        /// labels never update.
        /// </summary>
        public GetPartitionWPFFrom()
        {
            InitializeComponent();
            Loaded += GetPartitionWPFFrom_Loaded;
            Closing += GetPartitionWPFFrom_Closing;
        }

        private void GetPartitionWPFFrom_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs even when registration was skipped because the panel was null.
            UnRegisterObjectKeyClientCallback();
        }

        private void GetPartitionWPFFrom_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, so detaching it here keeps the callback from being
            // registered twice.
            Loaded -= GetPartitionWPFFrom_Loaded;
            RegisterObjectKeyClientCallback();
        }

        public GetPartitionWPFFrom(CoreDSO renbelixPanel)
        {
            InitializeComponent();
            _renbelixPanel = renbelixPanel;
            Loaded += GetPartitionWPFFrom_Loaded;
            Closing += GetPartitionWPFFrom_Closing;
        }
        //注册回调
        private void RegisterObjectKeyClientCallback()
        {
            // Without an object identifier there is no key to register against.
            if (_renbelixPanel == null)
            {
                return;
            }
            // Register the Object Key.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(ConnectedPro.Common.RENBELIX.Objects.GetRelationShipFeedbackEventArgs), new ObjectKey(_renbelixPanel.ObjectIdentifier), GetRelationShipFeedbackActionOccured);
        }

        private void UnRegisterObjectKeyClientCallback()
        {
            // Unregister the object key.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ConnectedPro.Common.RENBELIX.Objects.GetRelationShipFeedbackEventArgs), GetRelationShipFeedbackActionOccured);
        }

        /// <summary>
        /// Can be called on a non-UI thread, so every label change goes through Dispatcher.Invoke,
        /// which blocks until the UI thread has run it.
        /// </summary>
        private void GetRelationShipFeedbackActionOccured(object sender, EventArgs e)
        {
            try
            {
                ConnectedPro.Common.RENBELIX.Objects.GetRelationShipFeedbackEventArgs eventArgs = e as ConnectedPro.Common.RENBELIX.Objects.GetRelationShipFeedbackEventArgs;
                if (eventArgs != null)
                {
                    // Here -1 marks a missing count; for example, IsFinish false with values 2, 1,
                    // 5 shows "2", "1", "5".
                    if (!eventArgs.IsFinish && (eventArgs.CurrentPartitionCount != -1 || eventArgs.CurrentPartitionNumber != -1 || eventArgs.TotalPartitionCount != -1))
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            labelCurrent.Content = eventArgs.CurrentPartitionNumber.ToString();
                            labelFinish.Content = eventArgs.CurrentPartitionCount.ToString();
                            labelTotal.Content = eventArgs.TotalPartitionCount.ToString();
                        }));
                    }
                    else if (eventArgs.TotalPartitionCount == -1 || eventArgs.CurrentPartitionCount == -1 && eventArgs.CurrentPartitionNumber == -1 && eventArgs.TotalPartitionCount == -1)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            labelTotal.Content = "";
                            labelError.Content = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("RENBELIX_Get_Partition_Zone_Mappint_MessageCheckDevice");
                        }));
                    }
                    else if (eventArgs.IsFinish)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.DisplayMessageBox(null, JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("RENBELIX_Get_Partition_Zone_Mappint_MessageGetMappingFinished"), JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("RENBELIX_Get_Partition_Zone_Mappint_MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                            // Closing raises Closing, which unregisters this callback.
                            Close();
                        }));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
