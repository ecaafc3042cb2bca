/*
 * Binds partition data objects to the client-component framework and sets edit as their default
 * verb. The edit UI property hands out a partition editor. RegisterExecutors replaces the stock
 * new, delete, template and view commands with arm/disarm, system test and maintenance-mode
 * commands. StateImage chooses an icon from the partition's live monitor state and falls back to
 * fixed resource images when the base class supplies none.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using Properties;
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;

    [ClientComponent(typeof(Itv2CCurePartition), DefaultVerb="LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName="Partition16X16", ImageResourceName="Partition16X16")]
    public class DalroMexPartitionClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public System.Windows.Forms.Control ClientComponentEditUI
        {
            get
            {
                // A new editor is built on every read and nothing is cached, so each caller gets
                // its own control.
                return new DalroMexPartitionEditor();
            }
        }

        public override void RegisterExecutors()
        {
            // The base registration runs first so that the following Remove calls find the stock
            // entries it added. Entries are keyed by full type name, and the same key form is used
            // to remove and to add.
            base.RegisterExecutors();
            base.Executors.Remove(typeof(NewExecutor).FullName);
            base.Executors.Remove(typeof(DeleteExecutor).FullName);
            base.Executors.Remove(typeof(NewFromTemplateExecutor).FullName);
            base.Executors.Remove(typeof(ViewExecutor).FullName);
            base.Executors.Remove(typeof(PopupViewExecutor).FullName);
            base.Executors.Remove(typeof(ViewCurrentTabExecutor).FullName);
            base.Executors.Add(typeof(PartitionArmDisarm).FullName, new PartitionArmDisarm());
            base.Executors.Add(typeof(PartitionSystemTest).FullName, new PartitionSystemTest());
            base.Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            base.Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
        }

        /// <summary>
        /// When defaults is false and exactly one partition is selected, its live MonitorState
        /// replaces the caller's value and the base image is tried first. The local switches run
        /// only if the base returns null or defaults is true. Example: one partition in ArmedStay
        /// with no base image yields Itv2PartitionArmed.
        /// </summary>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            Image img = null;
            if (!defaults)
            {
                // With no objects or several objects, the caller's stateEnumValue is passed
                // through unchanged.
                if (base.DataObjects.Count == 1)
                {
                    Itv2CCurePartition objPartition = base.DataObjects[0] as Itv2CCurePartition;
                    if (objPartition != null)
                    {
                        stateEnumValue = (int)objPartition.MonitorState;
                    }
                }
                img = base.StateImage(stateEnumValue, defaults);
                if (img != null)
                {
                    return img;
                }
            }
            if ((img == null) || defaults)
            {
                try
                {
                    // Casting an int to an enum does not check its range, so a value with no
                    // matching case leaves the switch and is tried again as a common state below.
                    switch (((Itv2PartitionMonitorState)stateEnumValue))
                    {
                        case Itv2PartitionMonitorState.DisarmReady:
                            return Resources.Itv2PartitionDisarmed;

                        case Itv2PartitionMonitorState.ArmedStay:
                            return Resources.Itv2PartitionArmed;

                        case Itv2PartitionMonitorState.DisabledEntry:
                            return Resources.Itv2PartitionDisabled;
                        case Itv2PartitionMonitorState.EntryDelay:
                            return Resources.Itv2PartitionAlarm;

                    }
                }
                catch (Exception exception)
                {
                    // A failure is only traced, and the common-state check still runs.
                    Trace.WriteLine(exception.Message);
                }
                try
                {
                    // The same integer is read as a common image state, and both Local and Offline
                    // map to the offline panel image.
                    switch (((CommonImageState)stateEnumValue))
                    {
                        case CommonImageState.Local:
                            return Resources.Itv2PanelOffline;

                        case CommonImageState.Offline:
                            return Resources.Itv2PanelOffline;
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception.Message);
                }
            }
            // Null means no image applies to this state.
            return null;
        }
    }
}
