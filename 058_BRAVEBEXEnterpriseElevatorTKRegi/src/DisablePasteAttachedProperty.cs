/*
 * Defines an attached string property for WPF controls that blocks pasting. When the value changes
 * to the string "False", the change callback removes the control's context menu and adds a pasting
 * handler that cancels every paste. The Get and Set helpers read and write the raw string, and the
 * getter also turns it into a bool.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin
{
    public class DisablePasteAttachedProperty : DependencyObject
    {
        public static DependencyProperty AttachedProperty =
            DependencyProperty.RegisterAttached("IsDisabled",
            typeof(string),
            typeof(DisablePasteAttachedProperty),
            new PropertyMetadata("Disable Paste Attached Property", new PropertyChangedCallback(OnMyDisablePasteAttachedPropertyChanged))
        );

        public static bool GetIsDisabledProperty(Control control)
        {
            // This returns true only when the stored string parses as a boolean true, and
            // bool.TryParse ignores case here. A null value, the default text or any text that
            // does not parse gives false.
            return bool.TryParse(control.GetValue(AttachedProperty) as string, out bool result) && result;
        }

        public static void SetIsDisabledProperty(Control control, string value)
        {
            control.SetValue(AttachedProperty, value);
        }

        public static void OnMyDisablePasteAttachedPropertyChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            // The comparison is exact and case-sensitive, so "false" or "FALSE" leaves the control
            // unchanged.
            if (((String)e.NewValue) == "False")
            {
                Control control = dObject as Control;
                if (control != null)
                {
                    // Disable Mouse-based Paste. To do this, we remove the control's ContextMenu.
                    control.ContextMenu = null;
                    // Add the Paste Event Handler (just below)
                    DataObject.AddPastingHandler(control, new DataObjectPastingEventHandler(OnPaste));
                }
            }
        }

        // Disable Keyboard-based Paste.
        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }
    }
}
