/*
 * Registers a client component for CCureAlarmFilter objects that defaults to editing, supplies an
 * AlarmFilterEditor as its edit UI, removes the base view executors, and returns base state images
 * only when defaults are not requested.
 */
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.NavigationFramework;
using LanneDex.CrossFire.Common.Core;
using System.Drawing;

namespace BRAVEBEX.Enterprise.Client.AlarmFWCCureClient
{
    [ClientComponent(typeof(CCureAlarmFilter), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Partition16X16", ImageResourceName = "Partition16X16")]
    public class AlarmFilterClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI {
            // A new editor is built on every get, so each caller receives a separate control.
            get { return new AlarmFilterEditor(); }
        }
        public override void RegisterExecutors()
        {
            // The base call must come first, because the removals below only affect executors it
            // has already added.
            base.RegisterExecutors();
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
        }

        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            // When defaults is true, no base image is looked up.
            if (!defaults)
            {
                if (base.DataObjects.Count == 1)
                {
                    var o = base.DataObjects[0];
                }

                var img = base.StateImage(stateEnumValue, false);
                if (img != null)
                {
                    return img;
                }             
            }

            // Reached when defaults is true or the base class returns no image for this state
            // value.
            return null;
        }
    }
}
