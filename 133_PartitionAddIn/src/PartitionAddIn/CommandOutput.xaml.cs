/*
 * Lets the user pick one of four outputs for a partition and sends it to the panel as a
 * SetPartitionOutputEventArgs in a "Notify" service request on the shared client-server
 * connection. The caller sets panelID, partitionNumber and panelCDSO, plus panelDSO for the code
 * form, before OK is pressed. OK first registers four reply callbacks keyed to panelCDSO's type
 * and then sends the request. The handlers show a message and close this window through its
 * Dispatcher; a code-required reply opens a CodeOperationForm on its own STA thread. Closing the
 * window removes the callbacks.
 */
using System.ComponentModel;
using System.Windows;
using System;
using ConnectedPro.Common.DSC.Objects;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using System.Xml.XPath;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;


namespace PartitionAddIn
{
    /// <summary>
    /// Interaction logic for CommandOutput.xaml
    /// </summary>
    public partial class CommandOutput : Window
    {
        #region Service Members

        #endregion
        /// <summary>
        /// Output number set by the radio buttons, 1 to 4. It stays 0 until one is checked, and OK
        /// sends whatever value it holds.
        /// </summary>
        public int output { get; set; }
        public int panelID { get; set; }
        public LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject panelDSO { get; set; }
        /// <summary>
        /// Sent as the Notify target, and its TypeFullName keys every callback registration. It is
        /// also copied into the code form.
        /// </summary>
        public LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO panelCDSO { get; set; }
        /// <summary>
        /// Sent in the request and compared with each reply's PartitionNumber, so results and
        /// access-code errors for other partitions are ignored.
        /// </summary>
        public int partitionNumber { get; set; }


        /// <summary>
        /// Runs for closes from the Close button and from the reply handlers, so the callbacks
        /// registered on OK are removed along with the window.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.UnRegisterObjectKeyClientCallback();
        }

        public CommandOutput()
        {
            InitializeComponent();
        }

        #region object events

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Callbacks are registered before the request is sent, so a reply that comes back
            // quickly still finds a handler.
            RegisterObjectKeyClientCallback();
         
            ConnectedPro.Common.DSC.Objects.SetPartitionOutputEventArgs arg = new ConnectedPro.Common.DSC.Objects.SetPartitionOutputEventArgs(null, panelID, partitionNumber, output);
            // The outcome of the command is handled through the callbacks registered above.
            LanneDex.CrossFire.Common.Core.ServerResult result = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new object[] { panelCDSO, arg, true });

        }
        #endregion

        #region object methods

        /// <summary>
        /// Subscribes one handler per reply type, each limited to notifications for panelCDSO's
        /// type name.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            // Without a panel object there is no type name to filter on, so nothing is registered;
            // btnOk still sends the request.
            if (this.panelCDSO == null)
            {
                return;
            }
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ConnectedPro.Common.DSC.Objects.OperationResultEventArgs), new string[]
			{
				this.panelCDSO.TypeFullName
			}, new EventHandler(this.OperationResultActionOccured), LanneDex.CrossFire.Common.Core.NotificationReturn.ReturnNext);
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ConnectedPro.Common.DSC.Objects.CodeRequiredEventArgs), new string[]
			{
				this.panelCDSO.TypeFullName
			}, new EventHandler(this.CodeRequiredActionOccured), LanneDex.CrossFire.Common.Core.NotificationReturn.ReturnNext);
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ConnectedPro.Common.DSC.Objects.InvalidAccesCodeEventArgs), new string[]
			{
				this.panelCDSO.TypeFullName
			}, new EventHandler(this.InvalidAccesCodeActionOccured), LanneDex.CrossFire.Common.Core.NotificationReturn.ReturnNext);
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ConnectedPro.Common.DSC.Objects.SystemErrorEventArgs), new string[]
			{
				this.panelCDSO.TypeFullName
			}, new EventHandler(this.SystemErrorActionOccured), LanneDex.CrossFire.Common.Core.NotificationReturn.ReturnNext);


        }

        /// <summary>
        /// Mirrors the four registrations, removing one handler per reply type.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(ConnectedPro.Common.DSC.Objects.OperationResultEventArgs), new EventHandler(OperationResultActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(ConnectedPro.Common.DSC.Objects.CodeRequiredEventArgs), new EventHandler(CodeRequiredActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(ConnectedPro.Common.DSC.Objects.InvalidAccesCodeEventArgs), new EventHandler(InvalidAccesCodeActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(ConnectedPro.Common.DSC.Objects.SystemErrorEventArgs), new EventHandler(SystemErrorActionOccured));

        }

        /// <summary>
        /// Handles command results for this partition. A partition-status result closes the window,
        /// and a key-press result reports the function as unavailable and then closes it. Other
        /// command types leave the window open.
        /// </summary>
        private void OperationResultActionOccured(object sender, EventArgs e)
        {
            OperationResultEventArgs eventArgs = e as OperationResultEventArgs;
            if (eventArgs != null)
            {
                // For example, with partitionNumber 2, a result for partition 1 falls into the
                // empty else and nothing happens.
                if (eventArgs.PartitionNumber == partitionNumber)
                {
                    if (eventArgs.IT100IssuedCommandType == IT100IssuedCommandType.RequestForPartitionStatus)
                    {
                        CloseDialogDelegate _closeDialog = new CloseDialogDelegate(CloseDialogForm);
                        // Dispatcher.Invoke runs the close on the window's own thread and waits
                        // for it, because a WPF window can only be closed from the thread that
                        // owns it.
                        this.Dispatcher.Invoke(_closeDialog);
                    }
                    if (eventArgs.IT100IssuedCommandType == IT100IssuedCommandType.SendKeyPress) 
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessageFunctionNotAvailable"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        CloseDialogDelegate _closeDialog = new CloseDialogDelegate(CloseDialogForm);
                        this.Dispatcher.Invoke(_closeDialog);
                    }
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Reports a rejected access code for this partition and leaves the window open.
        /// </summary>
        private void InvalidAccesCodeActionOccured(object sender, EventArgs e)
        {
            InvalidAccesCodeEventArgs eventArgs = e as InvalidAccesCodeEventArgs;
            if (eventArgs != null)
            {
                if (eventArgs.PartitionNumber == partitionNumber)
                {

                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessageInvalidAccessCode"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    // CloseDialogDelegate serves here only as a parameterless delegate; its target
                    // re-enables btnOk instead of closing the window.
                    CloseDialogDelegate _enabledButton = new CloseDialogDelegate(EnabledButton);
                    this.Dispatcher.Invoke(_enabledButton);          
                }

                else
                {
                }
            }
        }

        /// <summary>
        /// Not filtered by partition number. Runs the code form on a new thread and blocks the
        /// calling thread until that thread ends.
        /// </summary>
        private void CodeRequiredActionOccured(object sender, EventArgs e)
        {
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayFormThread));
            // WPF windows require a single-threaded apartment, so a thread left at its default
            // apartment could not create the form.
            t.SetApartmentState(System.Threading.ApartmentState.STA);//in order to make the dialog appear.
            t.Start();
            // Join returns only after the form's ShowDialog has returned and this window's close
            // has been dispatched.
            t.Join();
        }

        /// <summary>
        /// Copies this window's panel and partition settings into a CodeOperationForm and shows it
        /// modally. Once the form is dismissed, it closes this window. Any exception is discarded
        /// so it cannot escape the worker thread, where an unhandled exception would end the
        /// process.
        /// </summary>
        private void DisplayFormThread()
        {
            try
            {
                CodeOperationForm form = new CodeOperationForm();
                form.panelID = this.panelID;
                form.panelDSO = panelDSO;
                form.panelCDSO = this.panelCDSO;
                form.partitionNumber = this.partitionNumber;
                form.ShowDialog();
                this.Dispatcher.Invoke(new CloseDialogDelegate(CloseDialogForm));
                
            }
            catch (Exception)
            {
            }
        }

        private void ShowSendCodeDialog(Window form)
        {

        }

        
    /// <summary>
    /// Not filtered by partition number. Maps the reply's error code to a resource message, shows
    /// it, and then closes the window.
    /// </summary>
    private void SystemErrorActionOccured(object sender, EventArgs e)
    {

        try
        {
            SystemErrorEventArgs eventArgs = e as SystemErrorEventArgs;
            if (eventArgs != null)
            {
                
                string alertText = string.Empty; 
                // For example, code "024" shows MessagePartitionIsNotReadyToArm. A code not listed
                // leaves alertText empty, and the box is still shown before the window closes.
                switch (eventArgs.ErrorCode)
                {
                    case "017":
                        alertText = ManagedResources.FindResourceString("MessageKeyBusBusy");
                        break;
                    case "021":
                        alertText = ManagedResources.FindResourceString("MessageRequestedPartitionIsOutOfRange");
                        break;
                    case "023":
                        alertText = ManagedResources.FindResourceString("MessagePartitionIsNotArmed");
                        break;
                    case "024":
                        alertText = ManagedResources.FindResourceString("MessagePartitionIsNotReadyToArm");
                        break;
                    case "026":
                        alertText = ManagedResources.FindResourceString("MessageUserCodeNotRequired");
                        break;
                    case "028":
                        alertText = ManagedResources.FindResourceString("MessageVirtualKeypadIsDisabled");
                        break;
                    case "029":
                        alertText = ManagedResources.FindResourceString("MessageNotValidParameter");
                        break;
                    case "030":
                        alertText = ManagedResources.FindResourceString("MessageKeypadNotComeOutOfBlankMode");
                        break;
                }
                GuiStaticLibrary.DisplayMessageBox(alertText, ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK,MessageBoxImage.Hand);
                CloseDialogDelegate _closeDialog = new CloseDialogDelegate(CloseDialogForm);
                this.Dispatcher.Invoke(_closeDialog);

            }
        }
        catch (Exception)
        {
        }
    }
        /// <summary>
        /// Touches a control, so it must run on the window's thread; the access-code handler
        /// invokes it through the Dispatcher.
        /// </summary>
        private void EnabledButton()
        {
            btnOk.IsEnabled = true;

        }
        /// <summary>
        /// Any exception from Close is discarded, so a failed close never propagates into the reply
        /// handlers that invoke it.
        /// </summary>
        private void CloseDialogForm()
        {
            try
            {
                this.Close();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each radio handler writes its fixed number into output, so the most recently checked
        /// button decides what OK sends.
        /// </summary>
        private void rdbtn_output1_Checked(object sender, RoutedEventArgs e)
        {
            this.output = 1;

        }

        private void rdbtn_output2_Checked(object sender, RoutedEventArgs e)
        {
            this.output = 2;

        }

        private void rdbtn_output3_Checked(object sender, RoutedEventArgs e)
        {
            this.output = 3;
        }

        private void rdbtn_output4_Checked(object sender, RoutedEventArgs e)
        {
            this.output = 4;

        }
    }
}
