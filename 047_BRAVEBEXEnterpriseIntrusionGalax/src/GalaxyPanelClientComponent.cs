/*
 * Registers the client-side component for Galaxy panels, giving them an edit UI, a set of
 * executors and status icons. RegisterExecutors adds synchronize and virtual keypad actions and
 * removes the framework's view executors. StateImage picks an icon from the panel's monitor state,
 * the framework's own image or a common state, in that order.
 */
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Actions;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Binds this component to GalaxyCCurePanel objects, makes the framework's edit executor the
    /// default action and names the icon resources.
    /// </summary>
    [ClientComponent(typeof(GalaxyCCurePanel),
        DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",
        IconResourceName = "PanelIcon", ImageResourceName = "PanelIcon"
        )]
    public class GalaxyPanelClientComponent: PlatformClientComponent
    {
        /// <summary>
        /// A new GalaxyPanelEditor is created on each read.
        /// </summary>
        [ClientComponentEditUI]
        public System.Windows.Forms.Control ClientComponentEditUI => new GalaxyPanelEditor();

        public override void RegisterExecutors()
        {
            base.RegisterExecutors();
            // Executors are keyed by full type name; the removals below run after the base call so
            // that they drop entries the base had registered.
            Executors.Add(typeof (SynchronizeAction).FullName, new SynchronizeAction());
            Executors.Add(typeof (VirtualKeyPad).FullName,     new VirtualKeyPad());
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
        }

        /// <summary>
        /// If defaults is false and exactly one object that is a panel is selected, its
        /// MonitorState replaces the passed value. The base image then wins if it is not null.
        /// Otherwise the Galaxy monitor states are matched first, then the common states, and null
        /// is returned when neither matches.
        /// </summary>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            if (!defaults)
            {
                if (this.DataObjects.Count == 1)
                {
                    GalaxyCCurePanel panel = this.DataObjects[0] as GalaxyCCurePanel;
                    if (panel != null)
                    {
                        stateEnumValue = (int)panel.MonitorState;
                    }
                }

                Image image = base.StateImage(stateEnumValue, false);
                if (image != null)
                {
                    return image;
                }
            }
            try
            {
                // A value such as the one for Offline is matched here first, so the common-state
                // switch below only handles values the Galaxy enum does not cover.
                switch (stateEnumValue)
                {
                    case (int)GalaxyPanelMonitorState.Online:
                        return Resources.GalaxyPanelOnline;

                    case (int)GalaxyPanelMonitorState.Offline:
                        return Resources.GalaxyPanelOffline;

                    case (int)GalaxyPanelMonitorState.Disabled:
                        return Resources.GalaxyPanelDisabled;

                    case (int)GalaxyPanelMonitorState.Synchronizing:
                        return Resources.GalaxyPanelSynchronizing;

                    case (int)GalaxyPanelMonitorState.PowerFail:
                        return Resources.panelPowerfail;

                    case (int)GalaxyPanelMonitorState.BatteryTrouble:
                        return Resources.panelbatterytrouble;

                    case (int)GalaxyPanelMonitorState.PanelTamper:
                        return Resources.Galaxypaneltamper;

                    case (int)GalaxyPanelMonitorState.PanelTrouble:
                        return Resources.ControllerAlarm;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            try
            {
                // Only Offline and Disabled of the common states have images; any other value
                // returns null.
                switch ((CommonImageState)stateEnumValue)
                {
                    case CommonImageState.Offline:
                        return Resources.GalaxyPanelOffline;

                    case CommonImageState.Disabled:
                        return Resources.GalaxyPanelDisabled;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return null;
        }
    }
}
