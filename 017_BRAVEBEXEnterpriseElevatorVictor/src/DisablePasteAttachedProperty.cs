/*
 * Blocks pasting into a WPF control through a string-valued attached property. Setting the value
 * to "False" fires the change callback, which removes the control's context menu and hooks a
 * pasting handler that cancels each paste.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRAVEBEX.Enterprise.Elevator.Victor.GroupAddin
{
    /// <summary>
    /// Disables pasting into a control.<para/>
    /// 
    /// When the attached value is set to "False", the control's ContextMenu is removed
    /// and a pasting handler is added that cancels every paste command.
    /// </summary>
    public class DisablePasteAttachedProperty : DependencyObject
    {
        #region AttachedProperty
        /// <summary>
        /// Registered under the name "IsDisabled". The default text does not parse as a bool, so
        /// the getter reports false until a value is set.
        /// </summary>
        public static DependencyProperty AttachedProperty =
            DependencyProperty.RegisterAttached("IsDisabled", typeof(string), typeof(DisablePasteAttachedProperty),
                new PropertyMetadata("Disable Paste Attached Property", OnMyDisablePasteAttachedPropertyChanged));

        public static bool GetIsDisabledProperty(Control control)
        {
            // bool.TryParse ignores case, so "true" gives true, while null or unparsable text
            // gives false.
            return bool.TryParse(control.GetValue(AttachedProperty) as string, out bool result) && result;
        }

        public static void SetIsDisabledProperty(Control control, string value)
        {
            control.SetValue(AttachedProperty, value);
        }
        #endregion

        #region Methods
        public static void OnMyDisablePasteAttachedPropertyChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            // This is an exact, case-sensitive comparison, so "false" does not trigger it even
            // though the getter would parse it.
            if ((string)e.NewValue == "False")
            {
                Control dObj = dObject as Control;
                if (dObj != null)
                {
                    dObj.ContextMenu = null;
                    // From here on, every paste on the control reaches OnPaste.
                    DataObject.AddPastingHandler(dObj, OnPaste);
                }
            }
        }

        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }
        #endregion
    }

}
