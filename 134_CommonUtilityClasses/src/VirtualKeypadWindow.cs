using System;
using System.Windows;
using System.Windows.Controls;
using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;

namespace CommonUtilityClasses
{
    /// <summary>
    /// The keypad window of one panel: partitions, zones, outputs, troubles and alarms, each on a
    /// tab whose content is the keypad view model built on the adapter's handlers. Closing the
    /// window cleans up the adapter's callbacks.
    /// </summary>
    public class VirtualKeypad : Window
    {
        private readonly IVirtualKeypad _keypad;

        public VirtualKeypad(IVirtualKeypad keypad)
        {
            _keypad = keypad;
            Title = keypad.Name;
            Width = 640;
            Height = 480;
            var tabs = new TabControl();
            tabs.Items.Add(new TabItem { Header = "Partitions", Content = new PartitionStatusViewModel(keypad.PartitionActionHandler, keypad.PartitionUiHandler) });
            tabs.Items.Add(new TabItem { Header = "Zones", Content = new ZoneStatusViewModel(keypad.ZoneUiHandler, keypad.ZoneActionHandler) });
            tabs.Items.Add(new TabItem { Header = "Outputs", Content = new CommandOutputViewModel(keypad.OutputActionHandler, keypad.OutputUiHandler) });
            tabs.Items.Add(new TabItem { Header = "Troubles", Content = new TroubleStatusViewModel(keypad.TroubleUiHandler) });
            tabs.Items.Add(new TabItem { Header = "Alarms", Content = new TroubleStatusViewModel(keypad.AlarmHandler) });
            Content = tabs;
            Closed += OnClosed;
        }

        public int PanelObjectId { get; set; }

        private void OnClosed(object sender, EventArgs e)
        {
            _keypad.DoCleanUp();
        }
    }
}
