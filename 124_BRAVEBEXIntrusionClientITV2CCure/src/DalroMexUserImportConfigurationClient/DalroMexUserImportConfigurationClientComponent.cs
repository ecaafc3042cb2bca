/*
 * Registers the client component for Itv2CCureUserImportConfiguration objects. The attribute sets
 * the edit executor as the default verb and UserImportTab as the image and icon. The component
 * supplies a fresh editor control each time the edit UI is read. After the base registration it
 * removes three view executors, so those view actions are not offered for this type.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using System.Windows.Forms;


namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient
{
    [ClientComponent(typeof(Itv2CCureUserImportConfiguration), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", ImageResourceName = "UserImportTab", IconResourceName = "UserImportTab")]
    public class DalroMexUserImportConfigurationClientComponent : PlatformClientComponent
    {

        [ClientComponentEditUI()]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor instance is returned on every read, so no state carries over
                // between edit sessions.
                return new DalroMexUserImportConfigurationEditor();
            }
        }


        public override void RegisterExecutors()
        {
            base.RegisterExecutors();

            // These removals must come after the base call, because they act on the executor set
            // the base call fills. Removing them earlier would leave the view executors
            // registered.
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");

        }

    }
}
