namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;

    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

    /// <summary>
    /// Client Component for RENBELIX ITv2 Zone
    /// </summary>
    [ClientComponent(typeof(Itv2CCureZone), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Zone16X16", ImageResourceName = "Zone16X16")]
    public class DalroMexZoneClientComponent : PlatformClientComponent
    {
        /// <summary>
        /// Gets a Control instance that is used to edit and create instances of RENBELIX ITv2 Zone
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            // A new editor is created on each read, so no editor state is shared between edits.
            get { return new DalroMexZoneEditor(); }
        }


        /// <summary>
        /// Register any Executor that is used in the context menus
        /// </summary>
        public override void RegisterExecutors()
        {
            // The base executors are registered first so the removals below have entries to take
            // out.
            base.RegisterExecutors();
            this.Executors.Add(typeof(ZoneBypassAction).FullName, new ZoneBypassAction());
            this.Executors.Add(typeof(ZoneResetAction).FullName, new ZoneResetAction());

            // Removing these hides the New, Delete, template, and View entries from a zone's
            // menus. Zones can then only be edited or changed through the actions added here.
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.DeleteExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");

            // These are added after the removals, so none of them can be removed by the calls
            // above.
            this.Executors.Add(typeof(EnableZoneOpenCloseAction).FullName, new EnableZoneOpenCloseAction());
            this.Executors.Add(typeof(DisableZoneOpenCloseAction).FullName, new DisableZoneOpenCloseAction());
            this.Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            this.Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
        }


        /// <summary>
        /// Returns a new image for a given state to decorate the object icon in the user interface.
        /// </summary>
        /// <param name="stateEnumValue">The enumeration's numeric value representing the state of the device.</param>
        /// <param name="defaults">Whether or not to use the default state images; false to signal that they should be overridden by the ClientComponent.</param>
        /// <returns>Null for no decoration, otherwise a new image for the device in this state.</returns>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            // Returns a state icon for a zone. When defaults is false, the zone's own monitor
            // state is used and any image from the base class takes priority. Otherwise, or when
            // the base gives none, the icon is picked from the fixed set below.
            Image customizedImage = null;

            if (!defaults)
            {
                // The passed value is replaced with the zone's monitor state only when exactly one
                // object is selected. With several objects selected, the caller's value is used as
                // it is.
                if (this.DataObjects.Count == 1)
                {
                    var renbelixZone = this.DataObjects[0] as global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureZone;

                    if (renbelixZone != null)
                    {
                        stateEnumValue = (int)renbelixZone.MonitorState;
                    }
                }

                // get custom state image if any
                customizedImage = base.StateImage(stateEnumValue, defaults);

                // if found then return to caller, otherwise continue with image selection
                if (customizedImage != null)
                {
                    return customizedImage;
                }
            }

            // fall back to the built-in state images
            if (customizedImage == null || defaults)
            {
                // convert to common value - check on cast success
                try
                {
                    // Casting an int to an enum never throws, so an unmatched value simply falls
                    // through to the common-state check below.
                    switch ((global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState)stateEnumValue)
                    {
                        case global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState.Inactive:
                            return Properties.Resources.Itv2ZoneInactive;
                        case global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState.Bypassed:
                            return Properties.Resources.Itv2ZoneBypassed;
                        case global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState.Fault:
                            return Properties.Resources.Itv2ZoneFault;
                        case global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState.Open:
                            return Properties.Resources.Itv2ZoneOpen;
                        case global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState.Tamper:
                            return Properties.Resources.Itv2ZoneTamper;
                        case global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState.Alarm:
                            return Properties.Resources.Itv2ZoneAlarm;
                        case global::BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2ZoneMonitorState.Disabled:
                            return Properties.Resources.Itv2ZoneDisabled;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                }

                // let Members of LanneDex.CrossFire.Client.Core.CommonImageState decorate themselves.
                try
                {
                    // The same int is then read as a common image state. Offline shows the
                    // offline panel image.
                    switch ((CommonImageState)stateEnumValue)
                    {
                        case CommonImageState.Offline:
                            return Properties.Resources.Itv2PanelOffline;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                }
            }

            // A null return means the icon gets no decoration.
            return null;
        }
    }
}
