/*
 * Runs a keypad window for one panel object. Each button press sends a key code through the shared
 * client-server connection, and LCD notifications for that panel are decoded and shown in the text
 * box. The constructor subscribes to LCD events and reports the panel Online, and closing reports
 * Offline and unsubscribes. Incoming message text passes through HexString2Bytes, encryptData and
 * HexString2Ascii before display. The last decoded text is kept so the ENT button can recognise a
 * reset prompt, and the callback passed in receives the panel object ID when the window closes.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Text;
using System.Windows;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;

namespace GalaxyVirtualKeyPad
{
    /// <summary>
    ///     Interaction logic for Keypad.xaml
    /// </summary>
    public partial class Keypad : Window
    {
        private readonly string typeFullName;
        private readonly CoreDSO dso;
        private string lastMessage;

        /// <summary>
        /// Prefix digit for key commands, switching between 8 and 0 after each send in SendCommand.
        /// </summary>
        int sendKeypadToggle = 8;
        private Action<int> callback;
        /// <summary>
        /// typeFullName and dso are assigned before registration because registration uses
        /// typeFullName for the subscription and dso for the Online status command.
        /// </summary>
        public Keypad(string typeFullName, CoreDSO dso, Action<int> action)
        {
            this.typeFullName = typeFullName;
            this.dso = dso;
            InitializeComponent();
            RegisterObjectKeyClientCallback();
            Title = "Virtual Keypad:" + this.dso["Name"]?.ToString();
            this.callback = action;
        }

        private void RegisterObjectKeyClientCallback()
        {
            // Subscribes to LcdEventArgs notifications for this window's type name only, with the
            // ReturnOnChange notification mode.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(LcdEventArgs), new[] {
                typeFullName
            }, LcdUpdateActionOccured, NotificationReturn.ReturnOnChange);

            ////Send the command //
            SendKeypadStatusCommand("Online");
        }

        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance
                .UnregisterClientCallback(typeof(LcdEventArgs), LcdUpdateActionOccured);
        }

        private void LcdUpdateActionOccured(object sender, EventArgs e)
        {
            try
            {
                var args = e as LcdEventArgs;
                // ObjectID is parsed from the data object on every event; a non-numeric value
                // throws, and the empty catch below discards the exception.
                if (args != null && args.PanelObjectID == int.Parse(dso["ObjectID"].ToString()))
                {
                    // A panel reported offline, or a manual action, ends the session: the callback
                    // and Close run through the window's dispatcher. After Invoke returns, the
                    // message below is still decoded for the same event.
                    if (!args.PanelStatus || args.ManualActionPerformed)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            callback(args.PanelObjectID);
                            Close();
                        }));
                        
                    }

                    if (!string.IsNullOrWhiteSpace(args.Message))
                    {
                        var message = string.Empty;
                        // Skips the first 4 hex characters and takes the next 70, which is 35
                        // bytes. A message shorter than 74 characters makes Substring throw, and
                        // the catch discards that. An odd-length or non-hex slice makes
                        // HexString2Bytes return null, which also ends in the catch.
                        byte[] bytes = encryptData(HexString2Bytes(args.Message.Substring(4, 70).ToUpper()));
                        // Rebuilds an uppercase two-digit hex string, padding single digits: for
                        // example, byte 0x0A formats as "A" and is written as "0A".
                        for (int i = 0; i < bytes.Length; i++)
                        {
                            string hex = bytes[i].ToString("x").ToUpper();
                            if (!hex.Length.Equals(2))
                            {
                                message = message + "0" + hex;
                            }
                            else
                            {
                                message += hex;
                            }
                        }

                        var newString = HexString2Ascii(message);
                        // Characters from zero bytes are removed. lastMessage keeps the untrimmed
                        // text, while the text box shows the trimmed version.
                        var updatedText = newString.Replace("\0", string.Empty);
                        lastMessage = updatedText;

                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.txtLCD.Clear();
                            this.txtLCD.Text = updatedText.Trim();
                        }));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private string HexString2Ascii(string hexString)
        {
            var sb = new StringBuilder();
            // Reads pairs of hex digits as character codes, so "4142" becomes "AB". A trailing odd
            // digit is ignored because the loop stops when fewer than two characters remain.
            for (var i = 0; i <= hexString.Length - 2; i += 2)
            {
                sb.Append(Convert.ToString(Convert.ToChar(int.Parse(hexString.Substring(i, 2),
                    System.Globalization.NumberStyles.HexNumber))));
            }

            return sb.ToString();
        }


        private void SendCommand(string command)
        {
            // Example: pressing 1 and then 2 sends "81" and then "02", because the toggle flips
            // after each use.
            command = sendKeypadToggle.ToString() + command;
            sendKeypadToggle = sendKeypadToggle == 8 ? 0 : 8;

            var keypadCommandEventArgs = new KeypadCommandEventArgs(int.Parse(dso["ObjectID"].ToString()), command);

            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                dso, keypadCommandEventArgs, true);
        }


        private void SendKeypadStatusCommand(string command)
        {
            // Sends the same Notify request as SendCommand, with the panel ObjectID, but the
            // status word carries no toggle prefix and leaves the toggle unchanged.
            var keypadCommandEventArgs = new KeypadCommandEventArgs(int.Parse(dso["ObjectID"].ToString()), command);

            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                dso, keypadCommandEventArgs, true);
        }

        /// <summary>
        /// Formats the first len bytes as uppercase two-digit hex; a len larger than the array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string ToString(byte[] bytes, int len)
        {
            string str = "";
            for (int i = 0; i < len; i++)
            {
                str += bytes[i].ToString("X2");
            }
            return str;
        }

        /// <summary>
        /// Returns null for null input, for odd length, or for any pair that is not hex, instead of
        /// throwing, so callers receive null on bad input.
        /// </summary>
        public static byte[] HexString2Bytes(string hexString)
        {
            int str_len = 0;
            int len = 0;
            if (hexString == null)
            {
                return null;
            }
            str_len = hexString.Length;
            if (str_len % 2 == 1)
            {
                return null;
            }
            len = str_len / 2;
            byte[] bytes = new byte[len];
            try
            {
                for (int i = 0; i != len; i++)
                {
                    bytes[i] = (byte)int.Parse(hexString.Substring(i * 2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                }
                return bytes;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte[] encryptData(byte[] dataArray)
        {
            byte[] EncodeBytes = new byte[8];
            EncodeBytes[0] = 0x00;
            EncodeBytes[1] = 0x00;
            EncodeBytes[2] = 0x00;
            EncodeBytes[3] = 0x00;
            EncodeBytes[4] = 0x00;
            EncodeBytes[5] = 0x00;
            EncodeBytes[6] = 0x00;
            EncodeBytes[7] = 0x00;
            // Each input byte is XORed with the table entry at its index modulo 8; the output has
            // the same length as the input.
            byte[] result = new byte[dataArray.Length];
            for (int i = 0; i < dataArray.Length; i++)
            {
                result[i] = (byte)(dataArray[i] ^ EncodeBytes[i % 0x8]);
            }
            return result;
        }

        private void btn1_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("1");
        }

        private void btn2_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("2");
        }

        private void btn3_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("3");
        }

        private void btnA_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("B");
        }

        private void btn4_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("4");
        }

        private void btn5_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("5");
        }

        private void btn6_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("6");
        }

        private void btnB_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("A");
        }

        private void btn7_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("7");
        }

        private void btn8_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("8");
        }

        private void btn9_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("9");
        }

        private void btnEnt_Click(object sender, RoutedEventArgs e)
        {
            // The C key is sent first. If the last LCD text contained the reset prompt, the window
            // also sends Restart, notifies the callback and closes.
            SendCommand("C");
            if (lastMessage != null && lastMessage.Contains("ent=RESET SYSTEM"))
            {
                SendKeypadStatusCommand("Restart");
                this.Dispatcher.Invoke(new Action(() =>
                {
                    callback(int.Parse(dso["ObjectID"].ToString()));
                    Close();
                }));
            }
            //C - ENT
        }

        private void btnStar_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("E");
            //E - *
        }

        private void btnZero_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("0");
        }

        private void BtnHash_Click(object sender, RoutedEventArgs e)
        {
            //# - F
            SendCommand("F");
        }

        private void btnEsc_Click(object sender, RoutedEventArgs e)
        {
            SendCommand("D");
        }

        private void UserControl1_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs while the window closes: it notifies the callback, reports Offline, and then
            // unsubscribes so no further LCD events reach this window.
            callback(int.Parse(dso["ObjectID"].ToString()));
            SendKeypadStatusCommand("Offline");
            UnRegisterObjectKeyClientCallback();
        }
    }
}
