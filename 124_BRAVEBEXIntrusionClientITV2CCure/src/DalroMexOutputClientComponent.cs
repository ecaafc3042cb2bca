/*
 * Supplies the client-side behaviour for Itv2CCureOutput objects: an edit control, the verbs
 * offered on them, and the icon for each state. RegisterExecutors trims the base verb set and adds
 * output on/off and maintenance-mode executors. StateImage lets the base class pick an image
 * first, using the selected output's own monitor state when exactly one is selected, and uses this
 * component's bundled icons only when the base yields none or defaults are requested.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    [ClientComponent(typeof(Itv2CCureOutput), DefaultVerb = LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor.VerbName, IconResourceName = "Output16X16", ImageResourceName = "Output16X16")]
    public class DalroMexOutputClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public System.Windows.Forms.Control ClientComponentEditUI
        {
            get
            {
                // A fresh editor is built on every read of this property, so two reads give two
                // separate controls.
                return new DalroMexOutputEditor();
            }
        }

        public override void RegisterExecutors()
        {
            // The base set is registered first so that the removals below act on entries it has
            // already added.
            base.RegisterExecutors();
            Executors.Remove(NewExecutor.VerbName);
            Executors.Remove(DeleteExecutor.VerbName);
            Executors.Remove(NewFromTemplateExecutor.VerbName);
            Executors.Remove(ViewExecutor.VerbName);
            Executors.Remove(PopupViewExecutor.VerbName);
            Executors.Remove(ViewCurrentTabExecutor.VerbName);

            Executors.Add(typeof(OutputActiveAction).FullName, new OutputActiveAction());
            Executors.Add(typeof(OutputDeactiveAction).FullName, new OutputDeactiveAction());
            
            Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
        }
        
        public override System.Drawing.Image StateImage(int stateEnumValue, bool defaults)
        {
            System.Drawing.Image image = null;
            if (!defaults)
            {
                // The passed value is replaced only when exactly one object is selected and it is
                // an output; with zero or several selected, the caller's value is used unchanged.
                if (DataObjects.Count == 1)
                {
                    Itv2CCureOutput output = DataObjects[0] as Itv2CCureOutput;

                    if (output != null)
                    {
                        stateEnumValue = (int)output.MonitorState;
                    }
                }

                // A non-null image from the base class wins; otherwise execution falls through to
                // the local icons below.
                image = base.StateImage(stateEnumValue, defaults);

                if (image != null)
                {
                    return image;
                }
            }

            if (image == null || defaults)
            {
                try
                {
                    // The same integer is tried as an output monitor state first, so the value of
                    // Itv2OutputMonitorState.Active returns the active-output icon; a value
                    // matching none of the three cases is then reinterpreted as a CommonImageState
                    // below.
                    switch ((Itv2OutputMonitorState)stateEnumValue)
                    {
                        case Itv2OutputMonitorState.Active:
                            return Properties.Resources.Itv2OutputActive;

                        case Itv2OutputMonitorState.Inactive:
                            return Properties.Resources.Itv2OutputInactive;

                        case Itv2OutputMonitorState.Disabled:
                            return Properties.Resources.Itv2OutputDisabled;

                        default:
                            break;
                    }
                }
                catch (Exception exc)
                {
                    System.Diagnostics.Trace.WriteLine(exc.Message);
                }

                try
                {
                    // Offline and NotUsed share the panel-offline icon; any other value ends in a
                    // null image.
                    switch ((CommonImageState)stateEnumValue)
                    {
                        case CommonImageState.Offline:
                        case CommonImageState.NotUsed:
                            return BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2PanelOffline;
                        default:
                            break;
                    }
                }
                catch (Exception exc)
                {
                    System.Diagnostics.Trace.WriteLine(exc.Message);
                }
            }

            return null;
        }
    }
}
