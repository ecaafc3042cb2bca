/*
 * Binds a client component to the DOP clearance landing matrix object type, with Edit as its
 * default verb and this editor as its edit UI. After the base executor registration runs, it
 * removes the view, journal-log search and export-selection executors.
 */
using System;
using System.Windows.Forms;

using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Client.Veldadex;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.CrossFire.Client.Actions;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    [ClientComponent(
            typeof(VeldadexCCUREDOPClearanceLandingMatrix),
            DefaultVerb = DefaultExecutors.Edit,
            IconResourceName = "DOPCLM",
            ImageResourceName = "DOPCLM"
        )]
    public class VeldadexDOPClearanceLandingMatrixClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUi
        {
            // Each read builds a fresh editor control, so no editor instance or its state is
            // shared between reads.
            get
            {
                return (new VeldadexDOPClearanceLandingMatrixEditor());
            }
        }

        public override void RegisterExecutors()
        { 
            // The base call comes first so that the removals below act on the executor set as the
            // base leaves it.
            base.RegisterExecutors();
            this.Executors.Remove(DefaultExecutors.BasicView);
            this.Executors.Remove(DefaultExecutors.PopupView);
            this.Executors.Remove(DefaultExecutors.ViewCurrentTab);

            // These two removals run only when the executor is present, unlike the three view
            // removals above.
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
