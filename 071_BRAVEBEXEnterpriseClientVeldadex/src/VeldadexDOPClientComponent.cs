/*
 * Supplies the client framework with an editor control for VeldadexCCUREDOP objects and trims the
 * executor set that the base class registers for them. After the base registration runs, the view,
 * popup view, current-tab view and new-from-template executors are removed by name. The
 * journal-search and export-selection entries are removed only if present.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
	/// <summary>
	/// Binds this component to VeldadexCCUREDOP objects, so opening one runs the edit executor by
	/// default.
	/// </summary>
	[ClientComponentAttribute(typeof(VeldadexCCUREDOP), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "KioskIcon", ImageResourceName = "KioskIcon")]
	public class VeldadexDOPClientComponent : PlatformClientComponent
	{
		[ClientComponentEditUI]
		public Control ClientComponentEditUI
		{
			get
			{
				// Each read of the property creates a new editor; none is cached.
				return new VeldadexDOPEditor();
			}
		}
		public override void RegisterExecutors()
		{
			// Runs first so that the removals below act on the set the base class built.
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
