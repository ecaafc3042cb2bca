/*
 * Registers a client component for the global landing matrix object type that opens its own editor
 * control and trims the commands inherited from the platform base class.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// Editing is the default verb, so activating an item opens the editor below.
    /// </summary>
    [ClientComponent(typeof(BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCcureGlobalLandingMatrix), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "GlobalLandingMatrix", ImageResourceName = "GlobalLandingMatrix")]
    public class VeldadexGlobalLandingMatrixClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUIAttribute]
        public System.Windows.Forms.Control ClientComponentEditUI
        {
            // Each read builds a new editor instance.
            get { return new VeldadexGlobalLandingMatrixEditor(); }
        }

        public override void RegisterExecutors()
        {
            // The base call must run first, because the removals below act on the executor set it
            // fills.
            base.RegisterExecutors();

            // Remove view executors
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");

            // The journal-log search entry is removed only when the base registered it.
            if (this.Executors.Contains(FindInJournalLogExecutor.MenuID))
            {
                this.Executors.Remove(FindInJournalLogExecutor.MenuID);
            }

            // Remove export executor, we won't have implementation for VeldadexESObject
            if (this.Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                this.Executors.Remove(ExportSelectionExecutor.MenuID);
            }
        }
    }
}
