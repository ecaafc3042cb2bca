/*
 * Gives VeldadexCCUREElevatorDirectCall objects an elevator direct-call editor and narrows the
 * executors that the base class registers. Once base registration has run, view, popup view,
 * current-tab view and new-from-template are removed by name. The journal-search and
 * export-selection entries are checked with Contains before removal.
 */
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
	/// <summary>
	/// Binds this component to VeldadexCCUREElevatorDirectCall objects, opening them in the editor
	/// by default.
	/// </summary>
	[ClientComponent(typeof(VeldadexCCUREElevatorDirectCall), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "RCGIFIcon", ImageResourceName = "RCGIFIcon")]
	public class VeldadexEDCClientComponent : PlatformClientComponent
	{
		[ClientComponentEditUI]
		public Control ClientComponentEditUI
		{
			get
			{
				// A new editor instance is returned on every get, so each caller receives its own
				// control.
				return new VeldadexElevatorDirectCallEditor();
			}
		}
        public override void RegisterExecutors()
		{
			// Must come before the removals, since they strip entries that this call adds.
			base.RegisterExecutors();

            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");

            if (Executors.Contains(FindInJournalLogExecutor.MenuID))
			{
				Executors.Remove(FindInJournalLogExecutor.MenuID);
			}
			if (Executors.Contains(ExportSelectionExecutor.MenuID))
			{
				Executors.Remove(ExportSelectionExecutor.MenuID);
			}
		}
	}
}
