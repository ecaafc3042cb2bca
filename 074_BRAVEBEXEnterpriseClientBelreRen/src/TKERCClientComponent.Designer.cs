namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using BRAVEBEX.Enterprise.Objects.LanlaVel;

    using LanneDex.CrossFire.Client.Core;
    using LanneDex.NextGen.Common.SecurityObjects;
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using BRAVEBEX.Enterprise.Elevator.Helper;

    /// <summary>
    /// creates a registercall editor as a client component.
    /// </summary>
    [ClientComponent(typeof(TKCCUREElevatorRegistercall), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "RCGIFIcon", ImageResourceName = "RCGIFIcon")]
    internal class TKERCClientComponent : PlatformClientComponent
    {
        /// <summary>
        /// Gets the ClientComponentEditUI
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                return new BelreRenRegisterCallEditor();
            }
        }

        /// <summary>
        /// Gets the list of object executors that will be available and visable on this browse module
        /// </summary>
        /// <remarks>Registering a new executor here will make the executor visable from the browse window</remarks>
        public override void RegisterExecutors()
        {
            base.RegisterExecutors();
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            if (base.Executors.Contains(FindInJournalLogExecutor.MenuID))
            {
                base.Executors.Remove(FindInJournalLogExecutor.MenuID);
            }
            if (base.Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                base.Executors.Remove(ExportSelectionExecutor.MenuID);
            }
        }
    }

}
