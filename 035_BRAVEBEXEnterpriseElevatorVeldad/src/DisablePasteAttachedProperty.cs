using System.Windows;
using System.Windows.Controls;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.CopClearanceAddin
{
  /// <summary>
  /// when the IsDisabledProperty attached property is set to false, the control to which you have applied
  /// it to will not allow the capability of pasting
  /// </summary>
  public class DisablePasteAttachedProperty : DependencyObject
  {
    /// <summary>
    /// attached dependency property that we will use
    /// </summary>
    public static DependencyProperty AttachedProperty = DependencyProperty.RegisterAttached(
      "IsDisabled",
      typeof(string),
      typeof(DisablePasteAttachedProperty),
      new PropertyMetadata("Disable Paste Attached Property", OnMyDisablePasteAttachedPropertyChanged));

    /// <summary>
    /// getter
    /// </summary>
    /// <param name="control"></param>
    /// <returns></returns>
    public static bool GetIsDisabledProperty(Control control)
    {
      // The property is registered as a string, so the stored value is parsed; a value that is not
      // a boolean string, including the string default, yields false.
      bool result;
      bool.TryParse(control.GetValue(AttachedProperty) as string, out result);
      return result;
    }

    /// <summary>
    /// setter
    /// </summary>
    /// <param name="control"></param>
    /// <param name="value"></param>
    public static void SetIsDisabledProperty(Control control, string value)
    {
      // The value is stored as a string; the change handler acts only when it is exactly "False",
      // matched case-sensitively.
      control.SetValue(AttachedProperty, value);
    }

    /// <summary>
    /// when the attached property changes, we need to check if it is appropriately set,
    /// and take action
    /// </summary>
    /// <param name="dObject"></param>
    /// <param name="e"></param>
    public static void OnMyDisablePasteAttachedPropertyChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
    {
      // we only need to take action if the property has a value of false (being disabled)
      if ((string)e.NewValue == "False")
      {
        // the property is meant to be set on a control - we will first cast dObject as a Control
        Control c = dObject as Control;
        // Only Control instances are handled; setting the property on any other DependencyObject
        // does nothing.
        if (c != null)
        {
          // first we will disable the paste context menu user control on the control object
          c.ContextMenu = null;

          // second, we will use the static method called AddPastingHandler that is part of the built in
          // DataObject class to add a handler that is called when pasting has begun
          DataObject.AddPastingHandler(c, new DataObjectPastingEventHandler(OnPaste));
        }
      }
    }

    /// <summary>
    /// this function is called by the WPF messaging when the DataObject.AddPastingHandler is raised
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
      // note that this call ends the paste command without performing it, so it is not possible for you
      // to take an alternate action - such as replacing the data being pasted with other data
      e.CancelCommand();
    }
  }
}
