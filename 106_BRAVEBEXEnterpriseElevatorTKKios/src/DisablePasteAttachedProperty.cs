/*
 * Attaches a string property to controls that can block pasting. When the property changes to the
 * exact text "False", the control's context menu is removed and a pasting handler is added that
 * cancels every paste. Other values, including "True", leave the control as it is.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public class DisablePasteAttachedProperty : DependencyObject
    {
        /// <summary>
        /// Registered under the name "IsDisabled" with a string type. Its default is a descriptive
        /// string, which the getter reads as false.
        /// </summary>
        public static DependencyProperty AttachedProperty = DependencyProperty.RegisterAttached("IsDisabled", typeof(string), typeof(DisablePasteAttachedProperty), new PropertyMetadata("Disable Paste Attached Property", OnMyDisablePasteAttachedPropertyChanged));

        public static bool GetIsDisabledProperty(Control control)
        {
            // Returns true only when the stored string parses as a boolean true. A null,
            // non-string or unparsable value gives false.
            return bool.TryParse(control.GetValue(DisablePasteAttachedProperty.AttachedProperty) as string, out bool result) && result;
        }

        public static void SetIsDisabledProperty(Control control, string value)
        {
            control.SetValue(DisablePasteAttachedProperty.AttachedProperty, value);
        }

        public static void OnMyDisablePasteAttachedPropertyChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            // The comparison is exact and case-sensitive, so "false" or "FALSE" does nothing.
            if ((string)e.NewValue == "False")
            {
                var element = dObject as Control;
                if (element != null)
                {
                    // Clearing the context menu removes the menu's paste entry. The handler below
                    // catches keyboard and command pastes.
                    element.ContextMenu = null;
                    DataObject.AddPastingHandler(element, OnPaste);
                }
            }
        }

        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }
    }
}
