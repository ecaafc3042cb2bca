/*
 * Client component for Galaxy outputs that supplies their edit control, the verbs offered on them
 * and the image that shows their state. RegisterExecutors swaps several stock creation and viewing
 * verbs for the activate and deactivate executors. StateImage first lets the base class choose an
 * image, using a lone selected output's live monitor state. If the base class returns no image, it
 * falls back to images in the assembly resources.
 */
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Binds this component to GalaxyCCureOutput objects, makes the edit executor the default verb
    /// and names the resource used for both icon and image.
    /// </summary>
    [ClientComponentAttribute(typeof(GalaxyCCureOutput),
            DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",
            IconResourceName = "OutputIcon",
            ImageResourceName = "OutputIcon")]
    public class GalaxyOutputClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            // Builds a new editor on every read, so two reads never return the same control
            // instance.
            get
            {
                return new GalaxyOutputEditor();
            }
        }

        public override void RegisterExecutors()
        {
            // The removals below act on the set this base call fills, so it has to run first.
            base.RegisterExecutors();
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            // Each added executor is keyed by its action's full type name.
            Executors.Add(typeof(OutputActiveAction).FullName, new OutputActiveAction());
            Executors.Add(typeof(OutputInactiveAction).FullName, new OutputInactiveAction());
        }

        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            Image image = null;
            // When defaults is false and exactly one object is selected as an output, its monitor
            // state replaces the caller's value. With no selection, several objects or a
            // non-output, the passed value stands.
            if (!defaults)
            {
                if (DataObjects.Count == 1)
                {
                    GalaxyCCureOutput galaxyOutput = DataObjects[0] as GalaxyCCureOutput;
                    if (galaxyOutput != null)
                    {
                        stateEnumValue = (int)galaxyOutput.MonitorState;
                    }
                }
                image = base.StateImage(stateEnumValue, defaults);
                if (image != null)
                {
                    return image;
                }
            }
            // Reached when defaults is true or the base class had no image. The monitor-state
            // checks run before the common ones, so a value that matches both enums gets the
            // output image.
            if (image == null || defaults)
            {
                try
                {
                if (stateEnumValue == (int) GalaxyOutputMonitorState.Active)
                {
                    return Resources.GalaxyOutputActive;
                }
                if (stateEnumValue == (int) GalaxyOutputMonitorState.Inactive)
                {
                    return Resources.GalaxyOutputInactive;
                }
                if (stateEnumValue == (int) GalaxyOutputMonitorState.Disabled)
                {
                        return Resources.GalaxyOutputDisabled;
                    }
                }
                catch (System.Exception exception)
                {
                    // A failed resource load is only traced, and the common-state lookup below
                    // still runs.
                    System.Diagnostics.Trace.WriteLine(exception.Message);
                }
                try
                {
                    // A channel warning and offline both map to the panel-offline image; any other
                    // value ends in null.
                    switch ((CommonImageState) stateEnumValue)
               {
                    case CommonImageState.ChannelWarning:
                        {
                            return Resources.GalaxyPanelOffline;
                        }
                    case CommonImageState.Offline:
                        {
                            return Resources.GalaxyPanelOffline;
                        }

               }
                }
                catch (System.Exception exception)
                {
                    Trace.WriteLine(exception.Message);
                }
            }
            return null;
        }
    }
}
