/*
 * Hosts a keypad control, sets this window as the control's ParentWindow, and exposes the
 * control's CoreDSO as KeypadInstance.
 */
using System;
using System.Windows;

namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for WinRENBELIXKeypad.xaml
    /// </summary>
    public partial class WinRENBELIXKeypad : Window
    {
        public WinRENBELIXKeypad()
        {
            InitializeComponent();
            keypad.ParentWindow = this;

            this.Closed += WinRENBELIXKeypad_Closed;
        }

        void WinRENBELIXKeypad_Closed(object sender, EventArgs e)
        {
            // Both this handler and OnClosed call keypad.Close when the window closes.
            keypad.Close();
        }

        /// <summary>
        /// Reads and writes go straight to the hosted control.
        /// </summary>
        public LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO KeypadInstance
        {
            get { return this.keypad.Keypad; }
            set { this.keypad.Keypad = value; }
        }

        protected override void OnClosed(EventArgs e)
        {
            this.keypad.Close();
            base.OnClosed(e);
        }
    }
}
