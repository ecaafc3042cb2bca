/*
 * Supplies client-side handling for Galaxy secondary devices. The attribute binds the component to
 * GalaxyCCureSecondaryDevice objects, and the edit property hands out an editor control. Executor
 * registration strips the new, template and view actions from the defaults. StateImage picks an
 * icon in two stages: it first lets the base class resolve an override for the selected device's
 * monitor state, then falls back to built-in resources for monitor or common states.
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
    /// Edit is the default verb, which matches the editor control returned by
    /// ClientComponentEditUI.
    /// </summary>
    [ClientComponent(typeof(GalaxyCCureSecondaryDevice), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "SecondaryDeviceIcon", ImageResourceName = "SecondaryDeviceIcon")]
    public class GalaxySecondaryDeviceClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor instance is built on every read of this property.
                return new GalaxySecondaryDeviceEditor();
            }
        }

        public override void RegisterExecutors()
        {
            // Base registration runs first so that the removals below act on the full default
            // executor set.
            base.RegisterExecutors();
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
        }
        /// <summary>
        /// Return the resource images based on their state. This is used for the state bar as well as the 
        /// status grid.
        /// </summary>
        /// <param name="stateEnumValue">The enum state value.</param>
        /// <param name="defaults">If 'true' then only return default state images. Otherwise overrides are tried first.</param>
        /// <returns>
        /// An image representing the device based on its state. Returns null if no image is available - this allows
        /// other services such as the Navigation Service to update the images.
        /// </returns>
        public override System.Drawing.Image StateImage(int stateEnumValue, bool defaults)
        {
            Image image = null;

            // Only the non-default path consults base-class overrides; when defaults is true,
            // control goes straight to the built-in resources.
            if (!defaults)
            {
                // With exactly one selected device, its live MonitorState replaces the caller's
                // value. With zero or several selected, the passed value is used as is.
                if (DataObjects.Count == 1)
                {
                    GalaxyCCureSecondaryDevice dvr = DataObjects[0] as GalaxyCCureSecondaryDevice;
                    if (dvr != null)
                    {
						stateEnumValue = ( int )dvr.MonitorState;
                    }
                }

                // A non-null base image wins. A null result drops through to the resource switches
                // below, using the same state value, possibly replaced above.
                image = base.StateImage(stateEnumValue, defaults);
                if (image != null)
                {
                    return image;
                }
            }

            // Reached either when defaults is true or when the base lookup returned null.
            if ((image == null) || (defaults))
            {
                try
                {
					// The integer is read first as a secondary-device monitor state. A value
					// matching none of these six cases leaves the switch and is tried as a common
					// state next.
					GalaxySecondaryDeviceMonitorState monitorState = ( GalaxySecondaryDeviceMonitorState )stateEnumValue;

                    switch (monitorState)
                    {
						case GalaxySecondaryDeviceMonitorState.Unknown:
							return Resources.RIOunknown;
						case GalaxySecondaryDeviceMonitorState.Tamper:
                            return Resources.RIOTampered;
						case GalaxySecondaryDeviceMonitorState.Normal:
                            return Resources.RIOnormal;
						case GalaxySecondaryDeviceMonitorState.Trouble:
                            return Resources.RIOtrouble;
						case GalaxySecondaryDeviceMonitorState.ModuleMissing:
                            return Resources.RIOModuleMissing;
						case GalaxySecondaryDeviceMonitorState.ModuleRestored:
                            return Resources.RIOModuleRestored;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }

                try
                {
                    // POSSIBLE COMMON STATES
                    CommonImageState state = (CommonImageState)stateEnumValue;

                    // NotAvaliable and Disconnected share the panel-offline icon; other common
                    // states get no image here.
                    switch (state)
                    {
                        case CommonImageState.NotAvaliable:
                        case CommonImageState.Disconnected:
                            return Resources.GalaxyPanelOffline;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }

            // Any state matched by neither switch ends here with no image.
            return null;
        }
    }
}
