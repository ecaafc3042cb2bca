/*
 * Registers the client component for JalvaroCCUREClearanceLandingMatrix, with Edit as the default
 * verb and the ClearanceLandingMatrix image and icon. The edit-UI property supplies the matrix
 * editor, and RegisterExecutors prunes the base menu. It matches the call type component except
 * that add-to-group is also removed.
 */
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    /// <summary>
    /// Client component for the clearance landing matrix object
    /// </summary>
    [ClientComponent(typeof(JalvaroCCUREClearanceLandingMatrix), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",
        ImageResourceName = "ClearanceLandingMatrix", IconResourceName = "ClearanceLandingMatrix")]
    public class JalvaroClearanceLandingMatrixClientComponent : PlatformClientComponent
    {
        /// <summary>
        /// Use this to provide your edit interface.
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            // Each read constructs a fresh JalvaroClearanceLandingMatrixEditor rather than
            // returning a shared control.
            get { return new JalvaroClearanceLandingMatrixEditor(); }
        }

        public override void RegisterExecutors()
        {
            // The base must populate Executors before anything can be removed from it.
            base.RegisterExecutors();
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            // Unlike the call type component, add-to-group is dropped here too, so matrices cannot
            // be put into groups from this menu.
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor");
            // Guarded with Contains because these two executors may not be present.
            if (Executors.Contains(FindInJournalLogExecutor.MenuID))
            {
                Executors.Remove(FindInJournalLogExecutor.MenuID);
            }
            if (Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                Executors.Remove(ExportSelectionExecutor.MenuID);
            }
            // New-from-template is removed unconditionally, after the guarded removals.
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
        }
    }
}
