/*
 * Binds VeldadexCCURECOP objects to a client component whose default verb is the edit executor,
 * using the CopIcon resource for both icon and image. Its edit UI property hands out a
 * VeldadexCOPEditor. RegisterExecutors lets the base class register its executors and then strips
 * the view, popup view, current-tab view, new-from-template, journal-log search and
 * export-selection commands.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    [ClientComponent(typeof(VeldadexCCURECOP), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "CopIcon", ImageResourceName = "CopIcon")]

    public class VeldadexCOPClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A fresh editor is built on each read, so no two callers share one control.
                return new VeldadexCOPEditor();
            }
        }

        public override void RegisterExecutors()
        {
            // Must run before the removals, which act on the executor set the base registration
            // fills.
            base.RegisterExecutors();
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");

            // hide the menus for Find in Journal Log and Export Selection
            if (this.Executors.Contains(FindInJournalLogExecutor.MenuID))
            {
                this.Executors.Remove(FindInJournalLogExecutor.MenuID);
            }
            if (this.Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                this.Executors.Remove(ExportSelectionExecutor.MenuID);
            }
        }
    }
}
