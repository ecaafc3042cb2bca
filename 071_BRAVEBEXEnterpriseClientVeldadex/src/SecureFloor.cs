/*
 * Configures a set-property action that, once saved, issues a VeldadexEsSecureCommand against
 * VeldadexCCUREFloor objects. The constructor builds the command and stores it in ActionObject,
 * inherited from SetPropertyActionBase.
 */
using System.ComponentModel;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Client.Core;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    public class SecureFloor : SetPropertyActionBase, IActionConfiguration
    {
        public SecureFloor()
		{
			// The command targets VeldadexCCUREFloor objects only. ConfigurationType names this
			// class, so the saved action links back to this configuration.
			this.ActionObject = new VeldadexEsSecureCommand
			{
				TargetType     = typeof (VeldadexCCUREFloor).FullName,
				ConfigurationType = typeof(SecureFloor).FullName
			};
		}

        /// <summary>
        /// Passes straight through to the base editor, so no controls are added for this action.
        /// </summary>
        public override Control Editor
		{
			get
			{
				return base.Editor;
			}
		}
    }
}
