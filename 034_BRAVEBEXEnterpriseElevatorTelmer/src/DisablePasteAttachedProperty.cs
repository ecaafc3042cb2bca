using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    /// <summary>
    /// Attached Dependency Property Class for Disabling Paste Function of DataGridView ContextMenu
    /// </summary>
    public class DisablePasteAttachedProperty: DependencyObject
    {
        #region #### Fields ####

        // Marked This Class as an AttachedProperty. With the use of RegisterAttached we declare ourselves as an Attached Dependency Property
        public static DependencyProperty AttachedProperty = DependencyProperty.RegisterAttached("IsDisabled", typeof(string), typeof(DisablePasteAttachedProperty ), new PropertyMetadata("Disable Paste Attached Property", OnMyDisablePasteAttachedPropertyChanged));

        #endregion //Fields

        #region #####     Getter/Setter     #####

        public static bool GetIsDisabledProperty(Control control)
        {
            bool result;
            return bool.TryParse((string)control.GetValue(AttachedProperty ), out result) && result;
        }

        public static void SetIsDisabledProperty(Control control, string value)
        {
            control.SetValue(AttachedProperty, value);
        }

        #endregion //Getter/Setter

        #region #####     PropertyChanged Event Func     #####
        // PropertyChanged Event Func. So we can Check if this Value has been set also by XAML

        public static void OnMyDisablePasteAttachedPropertyChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            // e.NewValue returns "The new value as string so we test this against some string "False" if like this will return true
            if (((string)e.NewValue) == "False")           
            {
                // Acts only when the new value is exactly "False", case-sensitive, and only on
                // Control instances; other dependency objects are ignored.
                var control = dObject as Control;
                if (control != null)
                {
                    // Clearing the menu removes its paste entry, and the pasting handler cancels
                    // paste from any other path. Setting a different value later restores neither.
                    control.ContextMenu = null;

                    // Add a Pasting handler for our Control and doing nothing on the Event
                    DataObject.AddPastingHandler(control, OnPaste);
                }
            }
        }

        #endregion //PropertyChanged Event Func.

        #region #####     Event Funcs     #####
        // Our Event is just a Cancel Event to disable the Paste from Cell
        //
        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand(); // This actually does nothing it cancels the Paste action
        }

        #endregion //Event Funcs.
    }
}
