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
    /// Usertype editor for client component implementation
    /// </summary>
    [ClientComponent(typeof(TKCCUREElevatorDirectCall), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "UserTypeIcon", ImageResourceName = "UserTypeIcon")]
    internal class TKUserTypeComponent : PlatformClientComponent
    {
        /// <summary>
        /// Gets the ClientComponentEditUI
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUi
        {
            // A new editor is created on every access, so nothing carries over between opens.
            get
            {
                return new TKUserTypeEditorcs();
            }
        }

        /// <summary>
        /// Gets the list of object executors that will be available and visable on this browse module
        /// </summary>
        /// <remarks>Registering a new executor here will make the executor visable from the browse window</remarks>
        public override void RegisterExecutors()
        {
            // The base registration must run first; each removal below needs its executor to be
            // present already.
            base.RegisterExecutors();
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            // Creating new objects from a template is turned off for this type.
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            // These two executors may not be registered, so they are removed only after checking
            // they are there.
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
