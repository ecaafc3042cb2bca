/*
 * Binds Itv2CCureUser objects to the client framework, with editing as the default verb. The edit
 * UI property supplies the editor, and RegisterExecutors keeps the base actions, adds an
 * encrypted-text viewer, and drops template creation and the view variants.
 */
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    [ClientComponent(typeof(Itv2CCureUser), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "User16X16", ImageResourceName = "User16X16")]
    internal class DalroMexUserClientComponent : PlatformClientComponent
    {
        private IClientComponent component;

        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor instance is built on every read, so callers never share one
                // control.
                return new DalroMexUserEditor();
            }
        }

        public IClientComponent ClientComponent
        {
            get
            {
                return component;
            }
            set
            {
                component = value;
            }
        }

        public override void RegisterExecutors()
        {
            // Base registration runs first, so the removals below act on what it has already
            // added.
            base.RegisterExecutors();
            // The action is keyed by its full type name, just as the removed executors are named
            // by string.
            Executors.Add(typeof(ViewEncryptedTextAction).FullName, new ViewEncryptedTextAction());
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
        }
    }
}
