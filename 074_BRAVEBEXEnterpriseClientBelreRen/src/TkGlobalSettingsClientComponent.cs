namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using BRAVEBEX.Enterprise.Objects.LanlaVel;

    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.NextGen.Common.SecurityObjects;

    /// <summary>
    /// creates a global setting as a client component.
    /// </summary>
    [ClientComponent(typeof(TKECCUREGlobalSettings), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "LandingIcon", ImageResourceName = "LandingIcon")]
    public class TkGlobalSettingsClientComponent : PlatformClientComponent
    {
        /// <summary>
        /// Gets the ClientComponentEditUI
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A fresh editor is returned on each read. The editor's constructor shows an error
                // and skips building its controls when more than one global settings object
                // already exists.
                return new LORMETROGlobalSettingsEditor();
            }
        }

        /// <summary>
        /// Gets the list of object executors that will be available and visable on this browse module
        /// </summary>
        /// <remarks>Registering a new executor here will make the executor visable from the browse window</remarks>
        public override void RegisterExecutors()
        {
            // The base call has to come first so that the default executors exist before they are
            // removed.
            base.RegisterExecutors();
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            // Group, delete and property-set actions are removed as well, so the single global
            // settings object cannot be deleted or bulk-edited from the browser.
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.DeleteExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PropertySetExecutor");
            // This removal is done without a Contains check, unlike the user type and register
            // call components.
            base.Executors.Remove(FindInJournalLogExecutor.MenuID);
        }
    }
}
