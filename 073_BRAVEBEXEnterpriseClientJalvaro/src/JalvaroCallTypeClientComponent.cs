/*
 * Registers the Windows Forms client component for JalvaroCCURECallTypeObject. The attribute makes
 * Edit the default verb and uses the Kiosk image and icon, the edit-UI property supplies the
 * editor, and RegisterExecutors trims the menu that the platform base builds.
 */
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    /// <summary>
    /// Client component for the call type object
    /// </summary>
    [ClientComponent(typeof(JalvaroCCURECallTypeObject), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",
       ImageResourceName = "Kiosk", IconResourceName = "Kiosk")]
    public class JalvaroCallTypeClientComponent : PlatformClientComponent
    {
        /// <summary>
        /// Use this to provide your edit interface.
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUi
        {
            // A new JalvaroCallTypeEditor is built on every read, so each caller gets its own
            // control instance.
            get { return new JalvaroCallTypeEditor(); }
        }
        public override void RegisterExecutors()
        {
            // Runs first so that the removals below act on the executor set the base fills in.
            base.RegisterExecutors();
            // Removing the view, popup view, current-tab view and new-from-template verbs leaves
            // edit as the way to open this object.
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            // Journal-log search and export are removed only after a Contains check, since they
            // may not be registered.
            if (Executors.Contains(FindInJournalLogExecutor.MenuID))
            {
                Executors.Remove(FindInJournalLogExecutor.MenuID);
            }
            if (Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                Executors.Remove(ExportSelectionExecutor.MenuID);
            }
        }
    }
}
