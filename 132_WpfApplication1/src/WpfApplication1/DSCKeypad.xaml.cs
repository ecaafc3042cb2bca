/*
 * A WPF user control that serves as an on-screen keypad for one panel object held by a server
 * connection. On Loaded it reads "PanelID" from the Keypad object, fetches that panel, creates a
 * session GUID and registers server callbacks for LED, LCD text, LCD cursor and object-change
 * events. Presses from image buttons or the physical keyboard go through PressDown and PressUp:
 * each swaps the button image between gray and normal and sends a "Notify" service request
 * carrying the panel ID, a key character and the GUID. Incoming callbacks update the LCD text and
 * four LED indicators through the dispatcher, and keep the cached communication status current for
 * the online checks. Keypad must be set before the control loads, and Close sends four '#' keys,
 * releases the session and removes the callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for DSCKeypad.xaml
    /// </summary>
    /// 
    public partial class DSCKeypad : UserControl
    {

        #region private fields

        /// <summary>
        /// Host window. When it is set, the close button is shown and the left-button handlers drag
        /// this window. When it is null, dragging and the close button do nothing.
        /// </summary>
        private System.Windows.Window _parentWindow = null;
        /// <summary>
        /// Panel object fetched from the server in the Loaded handler. It stays null until then, or
        /// if the lookup fails. The mouse handlers treat null as offline, while PressDown, PressUp
        /// and SendAsterisk read its "ObjectID" directly.
        /// </summary>
        private LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO _panel = null;
        /// <summary>
        /// Data object supplied by the caller through Keypad. Only its "PanelID" value is read,
        /// once, in the Loaded handler, so it must be assigned before the control loads.
        /// </summary>
        private LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO _keypad;
        /// <summary>
        /// Identifies this control's keypad session in every Notify request. It is empty until the
        /// Loaded handler assigns a new GUID. CheckVisualKeypad compares it with the panel's
        /// "ClientVisualKeyPadGUID" to tell whether another client holds the keypad.
        /// </summary>
        private System.Guid _clientVisualKeyPadGUID=System.Guid.Empty;

        #endregion

        /// <summary>
        /// Used when the control is created from markup or hosted without a window. ParentWindow
        /// stays null, so dragging and the close button stay inactive until a window is assigned.
        /// </summary>
        public DSCKeypad()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Constuctor with parent Window, non modal dialog
        /// </summary>
        /// <param name="window"></param>
        public DSCKeypad(Window window)
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because the ParentWindow setter changes
            // buttonClose's visibility and that element exists only once the markup has been
            // loaded.
            this.ParentWindow = window;
        }

        #region properties

        /// <summary>
        /// Gets or sets the Keypad used to render virtual keypad
        /// </summary>
        public LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO Keypad
        {
            // Plain accessor. Changing the value after load has no effect on the connection,
            // because the panel lookup has already happened in the Loaded handler.
            get 
            {
                return _keypad;
            }
            set 
            {
                _keypad = value;
            }
        }

        /// <summary>
        /// Gets or sets the WPF window that contains this virtual keypad.
        /// </summary>
        public Window ParentWindow
        {
            get 
            {
                return _parentWindow;
            }
            set
            {
                _parentWindow = value;
                // Hidden, rather than Collapsed, keeps the close button's layout space, so the
                // keypad layout does not shift between hosted and unhosted use.
                if (_parentWindow != null)
                {
                    // hosted in a window, show close button.
                    this.buttonClose.Visibility = System.Windows.Visibility.Visible;
                }
                else 
                {
                    // no hosting window, hide close button.
                    this .buttonClose.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        #endregion
      
        /// <summary>
        /// One-time setup when the control enters the visual tree: session GUID, then panel lookup,
        /// then callback registration. Any exception is swallowed, for example from a null Keypad
        /// or a failed lookup. That leaves _panel null, so later mouse presses show the offline
        /// warning instead of sending keys.
        /// </summary>
        private void DSCKeypad_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loaded can fire again when the control is re-added to a visual tree. Detaching
                // the handler first makes the GUID, lookup and registration run only on the first
                // load.
                this.Loaded -= new RoutedEventHandler(DSCKeypad_Loaded);

                //give the virtual keypad a new GUID
                _clientVisualKeyPadGUID = System.Guid.NewGuid();

                // Looks up the panel whose ObjectID equals the Keypad's "PanelID", using a
                // parameterized filter with one placeholder. The `as` cast gives null when the
                // result is not a CoreDSO, which then behaves like a failed lookup.
                _panel = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPanel", "ObjectID = ?", new object[] { this.Keypad["PanelID"] }, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                
                // Runs after the lookup because it reads _panel.ObjectIdentifier. A null panel
                // throws here, and the catch below skips registration entirely.
                RegisterObjectKeyClientCallback();

            }
            catch
            { 
                //ignore over and out
            }
        }

        /// <summary>
        /// Occurs when a keyboard key is pressed
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard path. The converted key name goes straight to PressDown, without the
            // online-status check that button_MouseDown performs.
            string strkey = CharKeyConverter(e.Key);
            PressDown(strkey);
        }

        /// <summary>
        /// Occurs when a keyboard key is released
        /// </summary>
        /// <param name="e"></param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release reaches PressUp and sends its release code, including keys that
            // PressDown did not recognize.
            string strkey = CharKeyConverter(e.Key);
            PressUp(strkey);
        }

        /// <summary>
        /// Convert char to readKey(.Net)
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string CharKeyConverter(Key key)
        {
            // Starts from the Win32 virtual-key code and adds the Windows Forms modifier flags, so
            // the value can be compared with combined Keys values. Example: Shift+3 gives 0x33 +
            // Keys.Shift (0x10000) = 0x10033, which equals D3 | Shift and becomes "#".
            int keyValue = KeyInterop.VirtualKeyFromKey(key);
            // Each held modifier adds its flag once. The digit checks below compare against
            // unmodified D0–D9, so Ctrl+5 (0x20035) misses them and falls to the enum-name branch,
            // a name no PressDown case matches.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                keyValue = keyValue + (int)System.Windows.Forms.Keys.Control;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
            {
                keyValue = keyValue + (int)System.Windows.Forms.Keys.Alt;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                keyValue = keyValue + (int)System.Windows.Forms.Keys.Shift;
            }
            // Cast to the Windows Forms Keys enum so that ranges and combined flags can be tested.
            // Example: NumPad7 is 0x67; subtracting NumPad0 (0x60) gives 7, so the string is "7".
            System.Windows.Forms.Keys wkey = (System.Windows.Forms.Keys)keyValue;
            string strkey = "";
            // Digit, star and pound keys are turned into the strings used by PressDown and
            // PressUp. Any other key keeps its enum name and falls to the default case there.
            if (wkey >= System.Windows.Forms.Keys.D0 && wkey <= System.Windows.Forms.Keys.D9)
                strkey = (wkey - System.Windows.Forms.Keys.D0).ToString();
            else if (wkey >= System.Windows.Forms.Keys.NumPad0 && wkey <= System.Windows.Forms.Keys.NumPad9)
                strkey = (wkey - System.Windows.Forms.Keys.NumPad0).ToString();
            else if (wkey == System.Windows.Forms.Keys.Multiply || wkey == (System.Windows.Forms.Keys.D8 | System.Windows.Forms.Keys.Shift))
                strkey = "*";
            else if (wkey == (System.Windows.Forms.Keys.D3 | System.Windows.Forms.Keys.Shift))
                strkey = "#";
            else
                strkey = wkey.ToString();
            // The F, A and P letter keys return "F", "A" and "P", which match PressDown cases. The
            // arrow keys return "Left" and "Right", which match no case, because the left and
            // right buttons are handled under "<" and ">".
            return strkey;
        }
        /// <summary>
        /// Occurs when a button in the virtual keypad is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only Image elements act as keypad buttons. Each one's Tag must hold the key string
            // PressDown switches on, such as "5", "#" or "Stay".
            System.Windows.Controls.Image button = sender as System.Windows.Controls.Image;

            if (button != null)
            {
                // Marking the event handled stops it from bubbling further to ancestor handlers
                // that do not request handled events.
                e.Handled = true;
                //if panel is offline, then this keypad should be NOT working.
                if (this._panel == null || this._panel["CommnicationStatus"] == null || ((ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus)this._panel["CommnicationStatus"] != ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus.Online))
                {
                    // Shown when the panel is missing, has no status value, or has any status
                    // other than Online. No key is sent, and the button keeps its normal image.
                    JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.DisplayMessageBox(JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DSC_Keypad_offline_Warning"), JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DSCMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    // Tag.ToString needs a non-null Tag, so every image wired to this handler must
                    // carry one.
                    string strKey = button.Tag.ToString();
                    PressDown(strKey);
                }
            }
        }

        /// <summary>
        /// Process each recieved key.
        /// </summary>
        /// <param name="recievedKey"></param>
        private void PressDown(string recievedKey)
        {

            //check visual keypad
            if (CheckVisualKeypad())
            {
                // While the keypad is blocked, a press is ignored without a message: no image
                // change and no request. The warning appears on release, in PressUp.
                return;
            }


            //initialize 'char' keyCode, our specification is 'char'-type,
            //internal some functions are DIFFEREN, what they want is 'unsigned char'.
            char keyCode = ' ';
            // Each recognized key sets its character and swaps its button to the gray image as
            // pressed feedback; PressUp later restores the normal image. The function buttons map
            // to lowercase letters: Stay 'a', Away 'b', Chime 'c', Reset 'd', Exit 'e'.
            switch (recievedKey)
            {

                #region those keys are exist

                case "0":
                    {
                        keyCode = '0';
                        // Pack URI into the Resources folder of the named component assembly.
                        // Every button needs both a gray file here and a normal file for PressUp
                        // under the same folder.
                        this.buttonZero.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button0Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "1":
                    {
                        keyCode = '1';
                        this.buttonOne.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button1Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "2":
                    {
                        keyCode = '2';
                        this.buttonTwo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button2Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "3":
                    {
                        keyCode = '3';
                        this.buttonThree.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button3Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "4":
                    {
                        keyCode = '4';
                        this.buttonFour.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button4Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "5":
                    {
                        keyCode = '5';
                        this.buttonFive.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button5Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "6":
                    {
                        keyCode = '6';
                        this.buttonSix.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button6Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "7":
                    {
                        keyCode = '7';
                        this.buttonSeven.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button7Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "8":
                    {
                        keyCode = '8';
                        this.buttonEight.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button8Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "9":
                    {
                        keyCode = '9';
                        this.buttonNine.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button9Gray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "*":
                    {
                        keyCode = '*';
                        this.buttonAsterisk.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonAsteriskGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "#":
                    {
                        keyCode = '#';
                        this.buttonPoundSign.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonPoundSignGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "<":
                    {
                        keyCode = '<';
                        this.buttonLeft.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonLeftGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case ">":
                    {
                        keyCode = '>';
                        this.buttonRight.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonRightGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                #endregion

                #region those keys are NOT exist

                /*
                 * 'F' will be handled as ESC from client side, and you cannot find any key
                 * mapping.
                 */
                case "F":
                    {
                        keyCode = 'F';
                        this.buttonF.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonFGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                // 'A' and 'P' are sent as their own uppercase letters, in the same way as 'F'.
                case "A":
                    {
                        keyCode = 'A';
                        this.buttonA.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonAGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "P":
                    {
                        keyCode = 'P';
                        this.buttonP.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonPGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;

                #endregion

                #region those buttons are handled as function keys

                /*
                 * These button are acts as function key, they cannot mapped to a
                 * key on real keypad.
                 */
            
                case "Stay":
                    {
                        // Lowercase codes keep the function buttons apart from the uppercase 'A',
                        // 'F' and 'P' keys, which share the same char field.
                        keyCode = 'a';
                        this.buttonStay.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonStayGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Away":
                    {
                        keyCode = 'b';
                        this.buttonAway.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonAwayGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Chime":
                    {
                        keyCode = 'c';
                        this.buttonChime.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonChimeGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Reset":
                    {
                        keyCode = 'd';
                        this.buttonReset.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonResetGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Exit":
                    {
                        keyCode = 'e';
                        this.buttonExit.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonExitGray.png", UriKind.RelativeOrAbsolute));
                    }
                    break;

                #endregion

                // Unrecognized strings, such as "Left" or a modified key name, change no image.
                // keyCode stays ' ', and that value is still sent below.
                default:
                    break;
            }

            // Reached for every key that passes CheckVisualKeypad, matched or not. The final
            // argument false marks an ordinary key event; ClearVisualKeypadGUID passes true when
            // releasing the session. Reading _panel["ObjectID"] requires _panel to be set.
            BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs args = new BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs(null, (int)_panel["ObjectID"], keyCode, _clientVisualKeyPadGUID, false);
            // Sent through the shared connection's service-request call. The request names the
            // client interface engine type and its "Notify" operation, with the panel, the event
            // args and true as arguments.
            LanneDex.CrossFire.Common.Core.ServerResult result = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, args, true });
        }

        /// <summary>
        /// Occurs when a button in the virtual keypad is released.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Uses the same sender filter as button_MouseDown. A release reaches PressUp only when
            // the panel is present and Online.
            System.Windows.Controls.Image button = sender as System.Windows.Controls.Image;

            if (button != null)
            {
                e.Handled = true;
                // Inverse of the press-time check. While the panel is offline the release is
                // dropped, matching a press that showed the offline warning and sent nothing.
                if (this._panel != null && this._panel["CommnicationStatus"] != null && ((ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus)this._panel["CommnicationStatus"] == ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus.Online))
                {
                    string strKey = button.Tag.ToString();
                    PressUp(strKey);
                }
            }
        }

        /// <summary>
        /// Process each recieved key.
        /// </summary>
        /// <param name="recievedKey"></param>
        private void PressUp(string recievedKey)
        {
            //check visual keypad
            if (CheckVisualKeypad())
            {
                // Shown on each release while another client's GUID is on the panel or the
                // partition flag is set. The matching press was ignored silently in PressDown.
                JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.DisplayMessageBox(JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DSC_Keypad_unavailable_Warning"), JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DSCMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            
            //initialize 'char' keyCode, our specification is 'char'-type,
            //internal some functions are DIFFEREN, what they want is 'unsigned char'.
            char keyCode = '^';
            // Cases here only restore the normal image of the matching button. keyCode is never
            // changed, so every release sends '^' with this session's GUID: one release code
            // whatever key was let go.
            switch (recievedKey)
            {

                #region those keys are exist

                case "0":
                    {
                        // Normal image, undoing the gray image set by PressDown for the same key.
                        this.buttonZero.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button0.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "1":
                    {
                        this.buttonOne.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button1.png", UriKind.Relative));
                    }
                    break;
                case "2":
                    {
                        this.buttonTwo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button2.png", UriKind.Relative));
                    }
                    break;
                case "3":
                    {
                        this.buttonThree.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button3.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "4":
                    {
                        this.buttonFour.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button4.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "5":
                    {
                        this.buttonFive.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button5.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "6":
                    {
                        this.buttonSix.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button6.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "7":
                    {
                        this.buttonSeven.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button7.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "8":
                    {
                        this.buttonEight.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button8.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "9":
                    {
                        this.buttonNine.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/button9.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "*":
                    {
                        this.buttonAsterisk.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonAsterisk.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "#":
                    {
                        this.buttonPoundSign.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonPoundSign.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "<":
                    {
                        this.buttonLeft.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonLeft.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case ">":
                    {
                        this.buttonRight.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonRight.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                #endregion

                #region those keys are NOT exist

                /*
                 * 'F' will be handled as ESC from client side, and you cannot find any key
                 * mapping.
                 */
                case "F":
                    {
                        this.buttonF.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonF.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "A":
                    {
                        this.buttonA.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonA.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "P":
                    {
                        this.buttonP.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonP.png", UriKind.RelativeOrAbsolute));
                    }
                    break;

                #endregion

                #region those buttons are handled as function keys

                /*
                 * These button are acts as function key, they cannot mapped to a
                 * key on real keypad.
                 */
                case "Stay":
                    {
                        this.buttonStay.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonStay.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Away":
                    {
                        this.buttonAway.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonAway.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Chime":
                    {
                        this.buttonChime.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonChime.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Reset":
                    {
                        this.buttonReset.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonReset.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                case "Exit":
                    {
                        this.buttonExit.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BRAVEBEX.Intrusion.Client.PanelAddin;component/Resources/buttonExit.png", UriKind.RelativeOrAbsolute));
                    }
                    break;
                #endregion

                // Unmatched strings change no image, but '^' is still sent below.
                default:
                    break;
            }

            // Same request shape as in PressDown, with '^' as the key and the release flag false.
            BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs args = new BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs(null, (int)_panel["ObjectID"], keyCode, _clientVisualKeyPadGUID, false);
            LanneDex.CrossFire.Common.Core.ServerResult result = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, args, true });
        }

        /// <summary>
        /// Request server receive events changed on particular panel.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            //register client callback for dsc panel on server.
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LEDStatusEventArgs), new LanneDex.CrossFire.Common.Core.ObjectKey(_panel.ObjectIdentifier), new EventHandler(LEDStatusActionOccured));
            // Together with the LED-status registration above, these tie LCD text, LCD cursor and
            // object-change events for this panel's key to their handlers. Each registration
            // builds an ObjectKey from _panel, so the panel must already be loaded.
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDUpdateEventArgs), new LanneDex.CrossFire.Common.Core.ObjectKey(_panel.ObjectIdentifier), new EventHandler(LCDUpdateActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDCursorEventArgs), new LanneDex.CrossFire.Common.Core.ObjectKey(_panel.ObjectIdentifier), new EventHandler(LCDCursorActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs), new LanneDex.CrossFire.Common.Core.ObjectKey(_panel.ObjectIdentifier), new EventHandler(PanelChanged));
        }

        /// <summary>
        /// Removes the client callbacks registered for the panel.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            // Unregisters by event type and a new delegate for the same handler method. Unlike
            // registration, no panel key is passed.
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LEDStatusEventArgs), new EventHandler(LEDStatusActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDUpdateEventArgs), new EventHandler(LCDUpdateActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDCursorEventArgs), new EventHandler(LCDCursorActionOccured));
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs), new EventHandler(PanelChanged));
        }

        /// <summary>
        /// Handles panel changed events occuring
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PanelChanged(object sender, EventArgs e)
        {
            // Keeps only the cached communication status in step with the server; the mouse
            // handlers read it before sending keys. Other changed properties are not copied,
            // including "ClientVisualKeyPadGUID" and "IsGettingDSCPartition", which
            // CheckVisualKeypad reads.
            try
            {
                // Any other argument type gives null, and the foreach then throws. The catch below
                // turns that into a no-op.
                LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs changeArgs = e as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;
                foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs propEvent in changeArgs.ChangedProperties)
                {
                    if (propEvent.Property == "CommnicationStatus")
                    {
                        // Writes into the local _panel object. Example: a change to any status
                        // other than Online makes the next button press show the offline warning.
                        this._panel["CommnicationStatus"] = propEvent.NewValue;
                    }

                }
            }
            catch (Exception)
            {
                //You can ignore any error here.
            }
        }

        /// <summary>
        /// Handles LCD updates occuring
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LCDUpdateActionOccured(object sender, EventArgs e)
        {
            // Any failure in the split or the display update is swallowed, and the LCD keeps its
            // previous text. Example: a message shorter than 16 characters makes the first
            // Substring throw.
            try
            {
                BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDUpdateEventArgs recievedEvent = e as BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDUpdateEventArgs;
                if (recievedEvent != null)
                {
                    //the real full string is 32 bytes
                    string row1 = recievedEvent.Message.Substring(0, 16);
                    // Everything from index 16 onward goes to the second row. Example: a
                    // 32-character message puts characters 0–15 on row one and 16–31 on row two,
                    // and a longer message gives a longer second row.
                    string row2 = recievedEvent.Message.Substring(16);
                    string row = row1 + System.Environment.NewLine + row2;

                    // SetText goes through the dispatcher, so this handler works even when called
                    // on a thread that does not own the control.
                    this.SetText(row);
                }
            }
            catch (Exception)
            {
                //You can ignore any error here.
            }
        }

        /// <summary>
        /// Handles Led status updates occuring
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LEDStatusActionOccured(object sender, EventArgs e)
        {
            // Maps each LED's status to the indicator's tri-state: On lights it, Off grays it, and
            // any other status makes it flash. The four LEDs are checked one after another against
            // the same event.
            try
            {
                BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LEDStatusEventArgs recievedEvent = e as BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LEDStatusEventArgs;
                if (recievedEvent != null)
                {
                    // Example: Ready with status On calls FlashReady(on). That stops the Ready
                    // storyboard, shows the lit image and hides the gray one.
                    if (recievedEvent.Led == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLED.Ready)
                    {
                        if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.On)
                        { 
                            this.FlashReady(TriState.on); 
                        }
                        else if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.Off)
                        {
                            this.FlashReady(TriState.off);
                        }
                        else
                        {
                            // Every status other than On and Off lands here, so such values make
                            // the indicator flash.
                            this.FlashReady(TriState.falsh);
                        }
                    }
                    if (recievedEvent.Led == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLED.Armed)
                    {
                        if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.On)
                        {
                            this.FlashArmed(TriState.on);
                        }
                        else if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.Off)
                        {
                            this.FlashArmed(TriState.off);
                        }
                        else
                        {
                            this.FlashArmed(TriState.falsh);
                        }
                    }
                    if (recievedEvent.Led == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLED.Trouble)
                    {
                        if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.On)
                        {
                            this.FlashTrouble(TriState.on);
                        }
                        else if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.Off)
                        {
                            this.FlashTrouble(TriState.off);
                        }
                        else
                        {
                            this.FlashTrouble(TriState.falsh);
                        }
                    }
                    if (recievedEvent.Led == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLED.System)
                    {
                        if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.On)
                        {
                            this.FlashSystem(TriState.on);
                        }
                        else if (recievedEvent.Status == BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PadLEDStatus.Off)
                        {
                            this.FlashSystem(TriState.off);
                        }
                        else
                        {
                            this.FlashSystem(TriState.falsh);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //You can ignore any error here.
            }
        }

        /// <summary>
        /// Handles Lcd cursor updates occuring
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LCDCursorActionOccured(object sender, EventArgs e)
        {
            try
            {
                BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDCursorEventArgs recievedEvent = e as BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.LCDCursorEventArgs;
                if (recievedEvent != null)
                {

                }
            }
            catch (Exception)
            {
                //You can ignore any error here.
            }
        }
        
        /// <summary>
        /// Sends '#' to the panel four times, waits a second, then releases the
        /// virtual keypad on the server and removes the client callbacks.
        /// </summary>
        public void Close()
        {
            // Each '#' carries this session's GUID with the release flag false, and all four go
            // out before the release request below.
            for (int i = 0; i < 4; i++)
            {
                SendAsterisk();
            }

            // Blocks the calling thread for one second between the last '#' and the session
            // release.
            System.Threading.Thread.Sleep(1000);

            try
            {
                // Release first, then unregister. An exception in either is swallowed, so Close
                // returns normally once the four keys have been sent.
                ClearVisualKeypadGUID();                
                UnRegisterObjectKeyClientCallback();
            }
            catch 
            {
                //ignore any errors.
            }
        }

        /// <summary>
        /// Tells the server that this client no longer holds the virtual keypad.
        /// </summary>
        private void ClearVisualKeypadGUID()
        {
            try
            {
                // With no panel loaded nothing is sent, so a control whose lookup never succeeded
                // releases nothing.
                if (this._panel != null)
                {
                    char esc = ' ';
                    // Built like a key event, but with ' ' as the key and the final flag true.
                    // That flag is what distinguishes this request from an ordinary key press.
                    BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs args = new BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs(null, (int)_panel["ObjectID"], esc, _clientVisualKeyPadGUID, true);
                    LanneDex.CrossFire.Common.Core.ServerResult result = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, args, true });
                }

            }
            catch (Exception)
            {
                //You can ignore any error here.
            }
        }

        /// <summary>
        /// Sends a '#' key to the panel.
        /// </summary>
        private void SendAsterisk()
        {
            // Builds the same request as a '#' press in PressDown. It does not change any button
            // image and does not consult CheckVisualKeypad.
            char keyCode = '#';
            BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs args = new BRAVEBEX.Enterprise.Common.IntrusionEventArgs.PanelVisualKeypadEventArgs(null, (int)_panel["ObjectID"], keyCode, _clientVisualKeyPadGUID, false);
            LanneDex.CrossFire.Common.Core.ServerResult result = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new object[] { _panel, args, true });
        }

        /// <summary>
        /// Returns true when the virtual keypad cannot be used now.
        /// </summary>
        /// <returns></returns>
        private bool CheckVisualKeypad()
        {
            // With no panel loaded, nothing here blocks the keypad.
            if (this._panel != null)
            {
                // The keypad counts as busy only when the panel holds a real GUID other than this
                // session's. Example: null or Guid.Empty means nobody holds it, so not busy; this
                // control's own GUID means not busy; any other GUID means busy.
                if (this._panel["ClientVisualKeyPadGUID"] != null  && System.Guid.Empty.Equals(this._panel["ClientVisualKeyPadGUID"]) == false  && (System.Guid)this._panel["ClientVisualKeyPadGUID"] != this._clientVisualKeyPadGUID)
                {
                    //virtual keypad seems like "buzy".(INSIDE is called by another client!)
                    return true;
                }

                // A true "IsGettingDSCPartition" value also blocks input, independently of which
                // client holds the keypad.
                if ((bool)this._panel["IsGettingDSCPartition"])
                {
                    //You can't use virtual keypad until server has done task
                    return true;
                }
            }
            
            // true means blocked. PressDown then returns silently, and PressUp shows the
            // unavailable warning.
            return false;
        }

        /// <summary>
        /// Starts a window drag. It records the screen pointer position and captures the mouse, so
        /// move events keep arriving after the pointer leaves the control's bounds.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(ParentWindow == null)
                return ;

            // Screen coordinates from Windows Forms, in pixels. Window_MouseMove uses them to
            // compute deltas.
            mouseOff = System.Windows.Forms.Control.MousePosition;

            leftFlag = true;

            this.CaptureMouse();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if(ParentWindow == null)
                return ;

            // Releases capture only if this control started a drag. A button-up without a drag
            // leaves capture unchanged.
            if (leftFlag)
            {
                leftFlag = false;
                this.ReleaseMouseCapture();
            }
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (ParentWindow == null)
                return;

            if (leftFlag)
            {
                var mousePosition = System.Windows.Forms.Control.MousePosition;

                // Moves the window by the pointer delta since the last move, then stores the new
                // position so each delta is incremental. Example: press at (100,200), move to
                // (110,195): Top changes by -5 and Left by +10.
                ParentWindow.Top += mousePosition.Y - mouseOff.Y;
                ParentWindow.Left += mousePosition.X - mouseOff.X;

                mouseOff = mousePosition;
            }
        }

        private void FlashReady(TriState state)
        {
            // Invoke runs the update on the thread that owns the control and waits for it, so the
            // LED handler can call this from any thread.
            this.Dispatcher.Invoke(new Action(() => {
                System.Windows.Media.Animation.Storyboard sb = this.FindResource("FlashReady") as System.Windows.Media.Animation.Storyboard;
                // Stopped first so that an earlier flash does not keep running over a new steady
                // on or off state.
                sb.Stop();
                switch (state)
                {
                    case TriState.on:
                        {
                            buttonReady.Visibility = Visibility.Visible;
                            buttonReadyGray.Visibility = Visibility.Hidden;
                        }
                        break;
                    case TriState.off:
                        {
                            buttonReady.Visibility = Visibility.Hidden;
                            buttonReadyGray.Visibility = Visibility.Visible;
                        }
                        break;
                    // Flashing makes both the lit and the gray image visible and starts the
                    // storyboard found under the resource key "FlashReady".
                    case TriState.falsh:
                        {
                            buttonReady.Visibility = Visibility.Visible;
                            buttonReadyGray.Visibility = Visibility.Visible;
                            sb.Begin();
                        }
                        break;
                    default:
                        break;
                }
            }));

        }

        private void FlashSystem(TriState state)
        {
            // Same pattern as FlashReady, applied to the System images and the "FlashSystem"
            // storyboard.
            this.Dispatcher.Invoke(new Action(() => { 
                System.Windows.Media.Animation.Storyboard sb = this.FindResource("FlashSystem") as System.Windows.Media.Animation.Storyboard;
                sb.Stop();
                switch (state)
                {
                    case TriState.on:
                        {
                            buttonSystem.Visibility = Visibility.Visible;
                            buttonSystemGray.Visibility = Visibility.Hidden;
                        }
                        break;
                    case TriState.off:
                        {
                            buttonSystem.Visibility = Visibility.Hidden;
                            buttonSystemGray.Visibility = Visibility.Visible; 
                        }
                        break;
                    case TriState.falsh:
                        {
                            buttonSystem.Visibility = Visibility.Visible;
                            buttonSystemGray.Visibility = Visibility.Visible; 
                            sb.Begin();
                        }
                        break;
                    default:
                        break;
                }
            }));
        }

        private void FlashTrouble(TriState state)
        {
            // Same pattern as FlashReady, applied to the Trouble images and the "FlashTrouble"
            // storyboard.
            this.Dispatcher.Invoke(new Action(() => {
                System.Windows.Media.Animation.Storyboard sb = this.FindResource("FlashTrouble") as System.Windows.Media.Animation.Storyboard;
                sb.Stop();
                switch (state)
                {
                    case TriState.on:
                        {
                            buttonTrouble.Visibility = Visibility.Visible;
                            buttonTroubleGray.Visibility = Visibility.Hidden;
                        }
                        break;
                    case TriState.off:
                        {
                            buttonTrouble.Visibility = Visibility.Hidden;
                            buttonTroubleGray.Visibility = Visibility.Visible; ;
                        }
                        break;
                    case TriState.falsh:
                        {
                            buttonTrouble.Visibility = Visibility.Visible;
                            buttonTroubleGray.Visibility = Visibility.Visible; ;
                            sb.Begin();
                        }
                        break;
                    default:
                        break;
                }
            }));
        }

        private void FlashArmed(TriState isFlash)
        {
            // Same pattern as FlashReady, applied to the Armed images and the "FlashArmed"
            // storyboard. The parameter holds any of the three states, not only flashing.
            this.Dispatcher.Invoke(new Action(() => { 
                System.Windows.Media.Animation.Storyboard sb = this.FindResource("FlashArmed") as System.Windows.Media.Animation.Storyboard;
                sb.Stop();
                switch (isFlash)
                {
                    case TriState.on:
                        {
                            buttonArmed.Visibility = Visibility.Visible;
                            buttonArmedGray.Visibility = Visibility.Hidden;
                        }
                        break;
                    case TriState.off:
                        {
                            buttonArmed.Visibility = Visibility.Hidden;
                            buttonArmedGray.Visibility = Visibility.Visible;
                        }
                        break;
                    case TriState.falsh:
                        {
                            buttonArmed.Visibility = Visibility.Visible;
                            buttonArmedGray.Visibility = Visibility.Visible;
                            sb.Begin();
                        }
                        break;
                    default:
                        break;
                }
            }));
        }

        private void SetText(string Text)
        {
            // Assigns through the dispatcher so the LCD callback can call this from any thread.
            // txtLCD receives the two rows joined by Environment.NewLine.
            this.Dispatcher.Invoke(new Action(() => {
                txtLCD.Text = Text;  
            }));

        }
        
        /// <summary>
        /// Without a parent window the close button is hidden and this handler does nothing.
        /// </summary>
        private void buttonClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if(ParentWindow!=null)
                ParentWindow.Close();
        }

        /// <summary>
        /// Last recorded screen pointer position during a drag, in pixels. It is updated on every
        /// move so deltas stay incremental.
        /// </summary>
        private System.Drawing.Point mouseOff;
        /// <summary>
        /// True between a left-button press and its release while hosted in a window.
        /// Window_MouseMove moves the window only while this is set.
        /// </summary>
        private bool leftFlag;        
        /// <summary>
        /// Indicator state passed to the Flash methods: on shows the lit image, off shows the gray
        /// image, and falsh shows both and starts the flash storyboard.
        /// </summary>
        private enum TriState
        { 
            on,
            off,
            falsh
        }
    }
}
