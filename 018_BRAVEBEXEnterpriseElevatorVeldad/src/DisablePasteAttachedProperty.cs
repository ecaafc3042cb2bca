/*
 * Defines a string-valued attached property for controls. When its value changes to exactly
 * "False", the control loses its context menu and every paste into it is cancelled through a
 * DataObject pasting handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopAddin
{
    public class DisablePasteAttachedProperty : DependencyObject
    {
        public static DependencyProperty AttachedProperty = DependencyProperty.RegisterAttached("IsDisabled", typeof(string), typeof(DisablePasteAttachedProperty), new PropertyMetadata("Disable Paste Attached Property", OnMyDisablePasteAttachedPropertyChanged));
        public static bool GetIsDisabledProperty(Control control)
        {
            // Returns true only when the stored string parses as a bool that is true, ignoring
            // case. The default metadata string does not parse, so an unset control reads false.
            return bool.TryParse(control.GetValue(AttachedProperty) as string, out bool result) && result;
        }
        public static void SetIsDisabledProperty(Control control, string value)
        {
            control.SetValue(AttachedProperty, value);
        }
        public static void OnMyDisablePasteAttachedPropertyChanged(
            DependencyObject dObject,
            DependencyPropertyChangedEventArgs e)
        {
            if ((string)e.NewValue == "False")
            {
                if (dObject is Control control)
                {
                    control.ContextMenu = null;
                    DataObject.AddPastingHandler(control, OnPaste);
                }
            }
        }

        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Cancelling the command drops the pasted data, whichever route the paste comes from.
            e.CancelCommand();
        }
    }
}
