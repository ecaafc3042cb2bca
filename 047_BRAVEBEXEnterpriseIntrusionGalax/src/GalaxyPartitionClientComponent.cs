/*
 * Supplies the client-side behaviour for Galaxy partition objects: an edit view, the verbs
 * offered, and the icon that shows a partition's state. RegisterExecutors withdraws the
 * framework's default creation and viewing verbs and adds the arm and disarm executors. StateImage
 * prefers the live monitor state of a single selected partition and the base class image, then
 * falls back to fixed resource images per state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Client side managed class for GalaxyPartition.
    /// </summary>
    [ClientComponent(typeof(GalaxyCCurePartition), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "PartitionIcon", ImageResourceName = "PartitionIcon")]
    public class GalaxyPartitionClientComponent : PlatformClientComponent
    {

        #region## Overridable and Client Component overriden methods ##


        /// <summary>
        /// The GalaxyPartitionEditor.
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor is built on every read, so each caller gets its own control rather
                // than a shared one.
                return new GalaxyPartitionEditor();
            }
        } 


        /// <summary>
        /// RegisterExecutors.
        /// </summary>
        public override void RegisterExecutors()
        {
            // The base set is registered first so the removals below have entries to act on; the
            // new, template, view and popup verbs are then withdrawn for partitions.
            base.RegisterExecutors();
            this.Executors.Remove(typeof(LanneDex.CrossFire.Client.ClientComponentsFramework.NewExecutor).FullName);
            this.Executors.Remove(typeof(LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor).FullName);
            this.Executors.Remove(typeof(LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor).FullName);
            this.Executors.Remove(typeof(LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor).FullName);
            this.Executors.Remove(typeof(LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor).FullName);

            // Arm and disarm are keyed by the full name of their executor class, the same key form
            // the removals use.
            this.Executors.Add(typeof(PartitionArmAction).FullName, new PartitionArmAction());
            this.Executors.Add(typeof(PartitionDisarmAction).FullName, new PartitionDisarmAction());        
        }

        /// <summary>
        /// The StateImage method.
        /// </summary>
        /// <param name="stateEnumValue">The state Enum Value.</param>
        /// <param name="defaults">The defaults.</param>
        /// <returns>The state image.</returns>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            Image image = null;
            if(!defaults)
            {
                // Only a selection of exactly one partition replaces the requested state. With two
                // or more objects, or one object that is not a partition, stateEnumValue is used
                // as passed.
                if(this.DataObjects.Count == 1)
                {
                    GalaxyCCurePartition galaxyPartition = this.DataObjects[0] as GalaxyCCurePartition;
                    if(galaxyPartition != null)
                    {
                        stateEnumValue = (int)galaxyPartition.MonitorState;
                    }
                }

                // An image from the base class for the possibly replaced state wins. Otherwise the
                // fixed mapping below is tried with the same value.
                image = base.StateImage(stateEnumValue, defaults);
                if(image != null)
                {
                    return image;
                }
            }

            // Reached when defaults is true or when the base class returned no image.
            if(image == null || defaults)
            {
                try
                {
                    // The value is first read as a partition monitor state; for example, a single
                    // partition in Alarm yields the alarm-and-armed image.
                    switch((GalaxyPartitionMonitorState)stateEnumValue)
                    {
                        case GalaxyPartitionMonitorState.Set:
                            return Resources.GalaxyPartitionArm;

                        case GalaxyPartitionMonitorState.Unset:
                            return Resources.GalaxyPartitionDisarm;

                        case GalaxyPartitionMonitorState.Disabled:
                            return Resources.GalaxyPartitionDisabled;

                        case GalaxyPartitionMonitorState.Alarm:
                            return Resources.GalaxyPartitionAlarmAndArmed;

                        case GalaxyPartitionMonitorState.Tamper:
                            return Resources.GalaxyPartitionTamper;

                        default:
                            break;
                    }
                }
                catch(Exception e)
                {
                    Trace.WriteLine(e.Message);
                }

                try
                {
                    // Values that match no monitor state are tried as a common image state, where
                    // Untriggered and NoState both show the panel-offline image.
                    switch((CommonImageState)stateEnumValue)
                    {
                        case CommonImageState.Untriggered:
                            return Resources.GalaxyPanelOffline;

                        case CommonImageState.NoState:
                            return Resources.GalaxyPanelOffline;
                    }
                }
                catch(Exception e)
                {
                    Trace.WriteLine(e.Message);
                }
            }

            // Any other value gives no image.
            return null;
        }
        #endregion        
    }
	
}
