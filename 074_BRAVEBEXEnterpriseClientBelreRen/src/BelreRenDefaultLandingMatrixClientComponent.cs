/*
 * Binds the LanlaVelDefaultLandingMatrix object type to a client component whose default action is
 * editing. It supplies a fresh editor control as the edit UI, then trims the executors inherited
 * from the platform base class.
 */
namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System;
    using System.Collections.Generic;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using System.Windows.Forms;
    using BRAVEBEX.Enterprise.Objects.LanlaVel;

    /// <summary>
    /// The attribute links this component to its object type and makes the edit executor the
    /// default verb.
    /// </summary>
    [ClientComponent(typeof(LanlaVelDefaultLandingMatrix),
        DefaultVerb = EditExecutor.MenuID,
        IconResourceName = "LandingMatrix",
        ImageResourceName = "LandingMatrix")]
    public class BelreRenDefaultLandingMatrixClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            // Each read builds a new editor instance rather than reusing one.
            get { return new BelreRenDefaultLandingMatrixEditor(); }
        }
        public override void RegisterExecutors()
        {
            // The base registration runs first so that the entries removed below exist.
            base.RegisterExecutors();
            this.Executors.Remove(ViewExecutor.MenuID);
            this.Executors.Remove(PopupViewExecutor.MenuID);
            this.Executors.Remove(ViewCurrentTabExecutor.MenuID);
            this.Executors.Remove(AddToGroupExecutor.MenuID);
            // These two are removed only if present, unlike the four above, which are removed
            // unconditionally.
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
