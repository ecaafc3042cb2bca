/*
 * Blocks pasting into a control through a string attached property: when the value changes to
 * exactly "False", the callback clears the control's context menu and adds a pasting handler that
 * cancels each paste.
 */
using System.Windows;
using System.Windows.Controls;

namespace IntrusionPanelAddin.AttachedProperties
{
    public class DisablePasteAttachedProperty:DependencyObject
    {
        public static bool GetIsDisabledProperty(Control control)
        {
            // True only for text that parses as a boolean true; null or the default text gives
            // false.
            return bool.TryParse(control.GetValue(AttachedProperty) as string, out bool result) && result;
        }

        public static void SetIsDisabledProperty(Control control, string value)
        {
            control.SetValue(AttachedProperty, value);
        }

        public static DependencyProperty AttachedProperty = DependencyProperty.RegisterAttached("IsDisabled",
             typeof(string), typeof(DisablePasteAttachedProperty), new PropertyMetadata("Disable Paste Attached Property", new PropertyChangedCallback(OnMyDisablePasteAttachedPropertyChanged)));

        public static void OnMyDisablePasteAttachedPropertyChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            // The match is exact and case-sensitive, so any other text leaves the control
            // unchanged.
            if((string)e.NewValue =="False")
            {
                var editControl = dObject as Control;

                if(editControl != null)
                {
                    editControl.ContextMenu = null;
                    DataObject.AddPastingHandler(editControl, OnPaste);
                }
            }
        }

        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Cancelling the command stops the pasted data from being inserted.
            e.CancelCommand();
        }
    }
}
