/*
 * Registers the client component for the default landing matrix object type, with Edit as its
 * default verb and the default landing matrix editor as its edit UI. After the base executor
 * registration, it removes the basic, popup and current-tab view executors. It also removes the
 * journal-log search and export-selection executors when they are present.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Client.Veldadex;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Client.NavigationFramework;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.Shared;
using System;


namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    [ClientComponent(
 typeof(VeldadexCCUREDefaultLandingMatrix),
 DefaultVerb = DefaultExecutors.Edit,
 IconResourceName = "LandingMatrixIcon",
 ImageResourceName = "LandingMatrixIcon"
 )]
    public class VeldadexDefaultLandingMatrixClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            // A new editor is constructed on every read, so callers never get the same control
            // instance twice.
            get
            {
                return (new VeldadexDefaultLandingMatrixEditor());
            }
        }
        public override void RegisterExecutors()
        {

            // The removals follow the base call because they act on the executor set it leaves
            // behind.
            base.RegisterExecutors();
            this.Executors.Remove(DefaultExecutors.BasicView);
            this.Executors.Remove(DefaultExecutors.PopupView);
            this.Executors.Remove(DefaultExecutors.ViewCurrentTab);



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
