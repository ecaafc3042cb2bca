/*
 * Binds VeldadexCCUREClearanceLandingMatrix objects to a client component that edits by default
 * and shows a VeldadexClearanceLandingMatrixEditor. Its executor setup mirrors the COP component,
 * except that the new-from-template command is kept.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Client.Veldadex {
  [ClientComponent(typeof (VeldadexCCUREClearanceLandingMatrix), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "ClearanceLandingMatrixIcon", ImageResourceName = "ClearanceLandingMatrixIcon")]
  public class VeldadexClearanceLandingMatrixClientComponent : PlatformClientComponent {
    [ClientComponentEditUI]
    public Control ClientComponentEditUI => new VeldadexClearanceLandingMatrixEditor();

    public override void RegisterExecutors() {
      // Base registration runs first so the removals below have entries to act on.
      base.RegisterExecutors();
      this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
      this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
      this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
      if (this.Executors.Contains(FindInJournalLogExecutor.MenuID))
        this.Executors.Remove(FindInJournalLogExecutor.MenuID);
      // An absent export-selection executor ends the method early; otherwise it is removed on the
      // last line.
      if (!this.Executors.Contains(ExportSelectionExecutor.MenuID))
        return;
      this.Executors.Remove(ExportSelectionExecutor.MenuID);
    }
  }
}
