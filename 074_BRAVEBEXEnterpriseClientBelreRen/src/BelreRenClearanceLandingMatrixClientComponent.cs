/*
 * Registers a client component for LanlaVelClearanceLandingMatrix objects whose default verb is
 * the edit executor, and supplies BelreRenClearanceLandingMatrixEditor as its edit UI. It also
 * trims the executors the base class registers, so view, popup view, current-tab view,
 * add-to-group, journal-log search and selection export are no longer offered.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Actions;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.BelreRen;
using BRAVEBEX.Enterprise.Objects.LanlaVel;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    [ClientComponent(typeof(LanlaVelClearanceLandingMatrix), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",IconResourceName = "ClearanceLandingMatrix", ImageResourceName = "ClearanceLandingMatrix")]
    public class BelreRenClearanceLandingMatrixClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUIAttribute]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor is built on every read of this property, so each caller gets its
                // own control rather than a shared one.
                return new BelreRenClearanceLandingMatrixEditor();
            }
        }

        public override void RegisterExecutors()
        {
            // The base registration has to run first, because the removals below act on executors
            // it has already added.
            base.RegisterExecutors();

            // remove non necessary executors
           this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
           this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
           this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
           this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor");
           // These two are keyed by each executor's MenuID and are removed only when Contains
           // finds them in the collection.
           if (this.Executors.Contains(LanneDex.CrossFire.Client.ClientComponentsFramework.FindInJournalLogExecutor.MenuID))
           {
               this.Executors.Remove(LanneDex.CrossFire.Client.ClientComponentsFramework.FindInJournalLogExecutor.MenuID);
           }
           if (this.Executors.Contains(LanneDex.CrossFire.Client.ClientComponentsFramework.ExportSelectionExecutor.MenuID))
           {
               this.Executors.Remove(LanneDex.CrossFire.Client.ClientComponentsFramework.ExportSelectionExecutor.MenuID);
           }
       }
    }
}
