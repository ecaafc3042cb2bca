/*
 * Registers the client component for JalvaroCCUREUnrestrictedCLM objects, with Edit as the default
 * verb and named icon and image resources. It supplies the editor control and trims the executor
 * list that the base class builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    [ClientComponentAttribute(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroCCUREUnrestrictedCLM), DefaultVerb = EditExecutor.MenuID, IconResourceName = "UnrestrictedZoneMatrix", ImageResourceName = "UnrestrictedZoneMatrix")]
    public class JalvaroUnrestrictedCMLClientComponents : PlatformClientComponent
    {

        [ClientComponentEditUI]
        public System.Windows.Forms.Control ClientComponentEditUI
        {
            get
            {
                // Each read of the property builds a new editor instance.
                return new JalvaroUnrestrictedCLMEditor();
            }
        }

        public override void RegisterExecutors()
        {
            // The base registration runs first so that the removals below act on the populated
            // executor list.
            base.RegisterExecutors();

            base.Executors.Remove(ViewExecutor.MenuID);
            base.Executors.Remove(PopupViewExecutor.MenuID);
            base.Executors.Remove(ViewCurrentTabExecutor.MenuID);
            base.Executors.Remove(AddToGroupExecutor.MenuID);

            // These two executors are removed only after a Contains check, while the others are
            // removed without one.
            if (base.Executors.Contains(FindInJournalLogExecutor.MenuID))
            {
                base.Executors.Remove(FindInJournalLogExecutor.MenuID);
            }

            if (base.Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                base.Executors.Remove(ExportSelectionExecutor.MenuID);
            }

            base.Executors.Remove(NewFromTemplateExecutor.MenuID);
        }


    }
}
