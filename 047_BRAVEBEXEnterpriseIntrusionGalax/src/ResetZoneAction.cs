/*
 * Sets up a reset-zone command as this action's ActionObject, aimed at Galaxy zone objects and
 * naming this class as its configuration type.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
	/// <summary>
	/// Reset zone action. Configures a reset zone command that targets Galaxy zones.
	/// </summary>
	public class ResetZoneAction : SetPropertyActionBase, IActionConfiguration
	{
		public ResetZoneAction()
        {
            var command = new ResetZoneCommand();
            // Both types are stored as full type-name strings, not as Type objects.
            command.TargetType = typeof(GalaxyCCureZone).FullName;
            command.ConfigurationType = typeof(ResetZoneAction).FullName;

            ActionObject = command;
		}

		public override Control Editor
		{
			get
			{
				return base.Editor;
			}
		}
	}
}
