using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.DopAddin
{
    /// <summary>
    /// The DEC operation-mode chooser DopDetails shows in a dialog (AddOperationMode): one choice per
    /// DEC operation mode 1-4, the previous mode checked; OK keeps the checked mode as UpdatedDECMode
    /// and closes the dialog, closing it otherwise keeps the previous mode.
    /// </summary>
    public class DECOperationModes : UserControl
    {
        /// <summary>The DEC operation modes; the number is the mode as the DEC knows it (1-4).</summary>
        public enum OperationMode
        {
            Mode1 = 1,
            Mode2 = 2,
            Mode3 = 3,
            Mode4 = 4
        }

        private readonly RadioButton[] _choices = new RadioButton[4];
        private OperationMode _previousDECMode;

        public DECOperationModes()
        {
            var panel = new StackPanel { Margin = new Thickness(5) };
            panel.Children.Add(new Label { Content = ManagedResources.FindResourceString("DECOperationModes") });
            for (int i = 0; i < _choices.Length; i++)
            {
                _choices[i] = new RadioButton { Content = ManagedResources.FindResourceString("DecMode" + (i + 1)), GroupName = "DECMode", Margin = new Thickness(2), Tag = (OperationMode)(i + 1) };
                panel.Children.Add(_choices[i]);
            }
            var ok = new Button { Content = ManagedResources.FindResourceString("OK"), Margin = new Thickness(2), HorizontalAlignment = HorizontalAlignment.Right, IsDefault = true };
            ok.Click += OkClick;
            panel.Children.Add(ok);
            Content = panel;
        }

        /// <summary>The mode the DOP has now; it is checked when the dialog opens.</summary>
        public OperationMode PreviousDECMode
        {
            get { return _previousDECMode; }
            set
            {
                _previousDECMode = value;
                UpdatedDECMode = value;
                foreach (RadioButton choice in _choices) { choice.IsChecked = (OperationMode)choice.Tag == value; }
            }
        }

        /// <summary>The mode chosen (the previous one until OK is pressed with another checked).</summary>
        public OperationMode UpdatedDECMode { get; private set; }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            foreach (RadioButton choice in _choices)
            {
                if (choice.IsChecked == true) { UpdatedDECMode = (OperationMode)choice.Tag; }
            }
            Window window = Window.GetWindow(this);
            if (window != null) { window.Close(); }
        }
    }
}
