/*
 * Sets up a property-setting action whose payload is a BypassZoneCommand aimed at Itv2CCureZone
 * objects, with this class named as its configuration type and the editor inherited unchanged.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class BypassZoneAction : SetPropertyActionBase, IActionConfiguration
    {
        public BypassZoneAction()
        {
            base.ActionObject = new BypassZoneCommand()
            {
                
                TargetType = typeof(Itv2CCureZone).FullName,
                ConfigurationType = typeof(BypassZoneAction).FullName
            };
        }

        public override Control Editor => base.Editor;
    }
}
