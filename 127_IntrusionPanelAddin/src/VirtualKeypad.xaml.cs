/*
 * Drives a window that acts as a remote keypad for one intrusion panel. Each button press and
 * release becomes a single command character, sent as a Notify service request over the shared
 * client-server connection and tagged with the panel's ObjectID and a per-window Guid. LCD updates
 * for the panel arrive through callbacks registered on its object key and are split into two lines
 * on the text block. Opening the window sets IsVirtualKeypadOpen to true, registers the callbacks
 * and sends '#' then '^'. Closing sets the flag to false, unregisters, sends four '#', waits a
 * second and sends a final clearing notification.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
namespace IntrusionPanelAddin
{
    /// <summary>
    /// Interaction logic for VirtualKeypad.xaml
    /// </summary>
    public partial class VirtualKeypad : Window
    {
        /// <summary>
        /// Set only when a panel is passed to the constructor; its ObjectKey addresses the
        /// IsVirtualKeypadOpen updates made on open and on close.
        /// </summary>
        private DataServiceObject dsoPoint;

        private string currentUID = String.Empty;

        //Holds the panel being monitored by virtual keypad
        private CoreDSO _panel = null;
        
        /// <summary>
        /// Guid to Identify this UI client
        /// </summary>
        private Guid _clientVisualKeyPadGUID = Guid.Empty;

        #region Constructors
        /// <summary>
        /// Hide the parameterless constructor
        /// </summary>
        private VirtualKeypad() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualKeypad"/> class.
        /// </summary>
        /// <param name="panel">The panel.</param>
        public VirtualKeypad(CoreDSO panel)
        {
            InitializeComponent();
            _panel = panel;
            if (panel != null)
            {
                //Covert to DataServiceObject
                 dsoPoint = panel.ToDataServiceObject();
                
                //Send UpdateObject command to the server to indicate that the VirtualKeypad is open
                ClientServerConnection.Instance.UpdateObject(dsoPoint.ObjectKey, new string[] { "IsVirtualKeypadOpen" }, new object[] { true });
            }
            // Created before the callbacks are registered and before the first characters go out,
            // so every notification from this window, the opening '#' and '^' included, carries
            // the same id rather than Guid.Empty.
            _clientVisualKeyPadGUID = System.Guid.NewGuid();

            // Registration and the sends that follow read _panel.ObjectIdentifier and
            // _panel["ObjectID"], so they rely on the panel given to this constructor.
            RegisterObjectKeyClientCallback();
            //Sending asterisk(start) to panel for virtual keypad
            SendAsterisk();
            // '#' followed by '^' matches the press-then-release pair that button_MouseDown and
            // button_MouseUp produce for each click.
            SendCariage();

        }

        # endregion

        /// <summary>
        /// Gets or sets the panel.
        /// </summary>
        /// <value>The panel.</value>
        public CoreDSO Panel
        {
            get { return _panel; }
            // A new panel here changes the ObjectID of later keystrokes, but the callbacks stay
            // registered for the original object key and dsoPoint still refers to the original
            // panel.
            set { _panel = value; }
        }       

        #region private members
        private void RegisterObjectKeyClientCallback()
        {
            // Each of the three panel event types is filtered to this panel's object key, so LED,
            // LCD text and cursor events of other objects do not reach these handlers.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(LEDStatusEventArgs), new ObjectKey(_panel.ObjectIdentifier), new EventHandler(LEDStatusActionOccured));
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(LCDUpdateEventArgs), new ObjectKey(_panel.ObjectIdentifier), new EventHandler(LCDUpdateActionOccured));
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(LCDCursorEventArgs), new ObjectKey(_panel.ObjectIdentifier), new EventHandler(LCDCursorActionOccured));
        }

        private void UnRegisterObjectKeyClientCallback()
        {
            // Removal is keyed by event type and handler method, without the object key used when
            // registering.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(LEDStatusEventArgs), new EventHandler(LEDStatusActionOccured));
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(LCDUpdateEventArgs), new EventHandler(LCDUpdateActionOccured));
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(LCDCursorEventArgs), new EventHandler(LCDCursorActionOccured));
        }


        private void ClearVisualKeypadGUID()
        {
            try
            {
                if (_panel != null)
                { 
                    // Default character; for this call only the last argument, true, sets it apart
                    // from the keystroke notifications, which all pass false.
                    char cha = (char)32;
                    var vkEventArgs = new PanelVisualKeypadEventArgs(null, Int32.Parse(_panel["ObjectID"].ToString()), cha, _clientVisualKeyPadGUID, true);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, vkEventArgs, true });
                }
            }
            catch (Exception ex)
            {
                // Failures such as an ObjectID that does not parse as an integer are only traced,
                // so closing the window carries on.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Sends the asterisk.
        /// </summary>
        private void SendAsterisk()
        {
            char chat = (char)0x23;     //ASCII character # for start command
            // Every notification is built the same way: no first argument, the panel's ObjectID
            // parsed from its string form, one command character, this window's Guid and false;
            // the client interface engine's Notify is then requested with the panel and these
            // arguments.
            var vkEventArgs = new PanelVisualKeypadEventArgs(null, Int32.Parse(_panel["ObjectID"].ToString()), chat, _clientVisualKeyPadGUID, false);
            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, vkEventArgs, true });
        }


        /// <summary>
        /// Sends the carriage character.
        /// </summary>
        private void SendCariage()
        {
            // Same character that button_MouseUp sends on every release.
            char chat = (char)0x5E;     //ASCII character ^
            var vkEventArgs = new PanelVisualKeypadEventArgs(null, Int32.Parse(_panel["ObjectID"].ToString()), chat, _clientVisualKeyPadGUID, false);
            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, vkEventArgs, true });
        }

        private bool CheckVisualKeypad()
        {
            return true;
        }

        /// <summary>
        /// event handlers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void LCDUpdateActionOccured(object sender, EventArgs e)
        {
            try
            {
                // Callbacks are typed as EventArgs; any other argument type yields null and is
                // ignored.
                LCDUpdateEventArgs evtArgs = e as LCDUpdateEventArgs;

                if (evtArgs != null)
                {
                    //uses message char at 3, next 16 chars
                    String strlcd1 = evtArgs.Message.Substring(3, 16);
                    // Example: for a 40-character message, line one is indices 3 through 18, and
                    // line two starts at index 19 with 40 - 21 = 19 characters, indices 19 through
                    // 37, so the last two characters are dropped. A message shorter than 21
                    // characters makes Substring throw; the catch traces it and the display keeps
                    // its old text.
                    String strlcd2 = evtArgs.Message.Substring(19, (evtArgs.Message.Length - 21));
                    String strMessage = strlcd1 + Environment.NewLine + strlcd2;

                    UpdateText(strMessage);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void LEDStatusActionOccured(object sender, EventArgs e)
        {
        }

        private void LCDCursorActionOccured(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        private void button_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only buttons send characters; any other sender is ignored.
            Button bn = sender as Button;
            
            if (bn == null)
                return;

            //Default value, don't expect to see it though            
            char cmdCharActual = (char)32;

            //Assign command character based on whichever button is clicked
            switch (bn.Content.ToString())
            {
                // The button's Content text, not its name, picks the character, so changing a
                // caption changes what is sent; a caption matching no case sends the default
                // character.
                case "<":
                    cmdCharActual = (char)0x3C;     //LEFT_ARROW
                    break;
                case ">":
                    cmdCharActual = (char)0x3E;     //RIGHT_ARROW
                    break;
                case "F":
                    cmdCharActual = (char)0x46;     //FUNCTION
                    break;
                case "A":
                    cmdCharActual = (char)0x41;     //Keypad_ALARM_COMMAND
                    break;
                case "P":
                    cmdCharActual = (char)0x50;     //PANIC_COMMAND
                    break;
                case "0":
                    cmdCharActual = (char)0x30;
                    break;
                case "1":
                    cmdCharActual = (char)0x31;
                    break;
                case "2":
                    cmdCharActual = (char)0x32;
                    break;
                case "3":
                    cmdCharActual = (char)0x33;
                    break;
                case "4":
                    cmdCharActual = (char)0x34;
                    break;
                case "5":
                    cmdCharActual = (char)0x35;
                    break;
                case "6":
                    cmdCharActual = (char)0x36;
                    break;
                case "7":
                    cmdCharActual = (char)0x37;
                    break;
                case "8":
                    cmdCharActual = (char)0x38;
                    break;
                case "9":
                    cmdCharActual = (char)0x39;
                    break;
                case "*":
                    cmdCharActual = (char)0x2A;
                    break;
                case "#":
                    cmdCharActual = (char)0x23;
                    break;
                // Stay, Away, Chime, Reset and Exit map to the lowercase letters a through e (0x61
                // to 0x65), apart from the digit, symbol and uppercase codes above.
                case "Stay":
                    cmdCharActual = (char)0x61;     //Stay
                    break;
                case "Away":
                    cmdCharActual = (char)0x62;     //Away
                    break;
                case "Chime":
                    cmdCharActual = (char)0x63;     //Chime
                    break;
                case "Reset":
                    cmdCharActual = (char)0x64;     //ResetFunctions
                    break;
                case "Exit":
                    cmdCharActual = (char)0x65;     //Exit
                    break;
            }

            // Only the press sends the mapped character; the release in button_MouseUp follows
            // with '^'.
            var vkEventArgs = new PanelVisualKeypadEventArgs(null, Int32.Parse(_panel["ObjectID"].ToString()), cmdCharActual, _clientVisualKeyPadGUID, false);
            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, vkEventArgs, true });
        }

        private void button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Button bn = sender as Button;
            // Non-button senders are ignored here too, so a release is only sent for a button.
            if (bn == null)
                return;

            //MouseUp command is always ^
            char cmdCharActual = (char)0x5E;

            var vkEventArgs = new PanelVisualKeypadEventArgs(null, Int32.Parse(_panel["ObjectID"].ToString()), cmdCharActual, _clientVisualKeyPadGUID, false);
            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, vkEventArgs, true });
        }
        private void UpdateText(string txt)
        {
            // Invoke runs the assignment on the window's dispatcher thread and blocks the calling
            // thread until it is done, because WPF controls may only be changed from the thread
            // that owns them.
            Dispatcher.Invoke(new Action(() =>
            {
                textBlock1.Text = txt;
            }));
        }

        private void ProcessServerMsg(KeypadServerEventArg arg)
        {
        }
        #endregion

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //Updates VirtualKeypad to inactive
            ClientServerConnection.Instance.UpdateObject(dsoPoint.ObjectKey, new string[] { "IsVirtualKeypadOpen" }, new object[] { false });

            // Callbacks are removed before the flush, so no LCD text is written into a window that
            // is closing.
            UnRegisterObjectKeyClientCallback();

            //Sending dummy Asterisk to kill traffic
            for (int idx = 0; idx < 4; idx++)
            {
                // Four separate Notify requests, each carrying '#', with no '^' between them.
                SendAsterisk();
            }

            //Waiting for dummy Asterisk to process
            System.Threading.Thread.Sleep(1000);

            //send notify to client interface engine that string is null
            try
            {
                // Last message this window sends; ClearVisualKeypadGUID traces its own failures,
                // and this empty catch swallows anything else.
                ClearVisualKeypadGUID();
            }
            catch
            {
            }
        } 
    }
}
