// Stand-in for LanneDex CrossFire client types the BelreRen/TK client component (074) names: the common
// editor tabs (ICommonTab, ISupportedCommonTabs, the state-images page) and the control library's ComboBox.
// The tab contracts live in LanneDex.CrossFire.Client.Core (124 names LanneDex.CrossFire.Client.Core.ISupportedCommonTabs,
// and 071/124 editors that use them import only that namespace); the state-images page in ClientComponentsFramework
// (047 names LanneDex.CrossFire.Client.ClientComponentsFramework.StateImagesPage).
namespace LanneDex.CrossFire.Client.Core
{
    /// <summary>Stands in for a tab the editor window adds to every editor that asks for it.</summary>
    public interface ICommonTab
    {
    }

    /// <summary>Stands in for an editor that asks the window for common tabs.</summary>
    public interface ISupportedCommonTabs
    {
        ICommonTab[] CommonTabs { get; }
    }

}

namespace LanneDex.CrossFire.Client.ClientComponentsFramework
{
    /// <summary>Stands in for the common tab showing an object's state images (an empty page here).</summary>
    public class StateImagesPage : System.Windows.Forms.TabPage, LanneDex.CrossFire.Client.Core.ICommonTab
    {
    }
}

namespace LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary
{
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>Whether the drop-down widens to its longest item, and whether typing filters it (not done here).</summary>
        public bool AutoSetDropDownWidth { get; set; }
        public bool ProgressiveType { get; set; }
    }
}

// In LanneDex.CrossFire.Client.Core: 047 and 124 name it LanneDex.CrossFire.Client.Core.MaintenanceModeUtilities.
namespace LanneDex.CrossFire.Client.Core
{
    /// <summary>Stands in for the client's helper that enables/disables the editor window's maintenance-mode check box.</summary>
    public static class MaintenanceModeUtilities
    {
        public static void EnableCheckBox(System.Windows.Forms.CheckBox checkBox) { if (checkBox != null) checkBox.Enabled = true; }
        public static void DisableCheckBox(System.Windows.Forms.CheckBox checkBox) { if (checkBox != null) checkBox.Enabled = false; }
    }
}
