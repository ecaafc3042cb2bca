/*
 * Gives Galaxy zones their client-side behaviour: an edit screen, the Bypass and Reset commands,
 * and a state icon for each zone. RegisterExecutors replaces the framework's stock command set
 * with these two actions. StateImage chooses an icon in three stages. It first tries the
 * framework's image for the zone's live monitor state, then the zone's own state icons, then an
 * offline image for the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using System.Xml.Serialization;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    #region Zone Clientcomponent
    /// <summary>
    /// Binds this component to GalaxyCCureZone objects and makes the edit executor the default
    /// verb.
    /// </summary>
    [ClientComponent(typeof(GalaxyCCureZone), IconResourceName = "ZoneIcon", ImageResourceName = "ZoneIcon", DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor")]    
    public class GalaxyZoneClientComponent : PlatformClientComponent
    {        
        [ClientComponentEditUI]
        public System.Windows.Forms.Control ClientComponentEditUI
        {
            get
            {
                // Each read returns a new editor, so callers get a separate control every time.
                return new GalaxyZoneEditor();
            }
        }        

       

        /// <summary>
        /// Base registration runs first so that the later Remove calls drop anything it adds under
        /// those names. The two zone actions are keyed by their full type names.
        /// </summary>
        public override void RegisterExecutors()
        {
            base.RegisterExecutors();
            base.Executors.Add(typeof(ZoneBypassAction).FullName, new ZoneBypassAction());
            base.Executors.Add(typeof(ZoneResetAction).FullName, new ZoneResetAction());

            // Removing these executors leaves zones with no create, create-from-template or view
            // commands from this component.
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
        }        

        /// <summary>
        /// With defaults false, the caller's state value is replaced by the live MonitorState, but
        /// only when exactly one data object is selected and it is a zone. If the base returns no
        /// image, the local tables are used. With defaults true, the caller's value goes straight
        /// to those tables.
        /// </summary>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            //Get the zone state for galaxy zone and return the corresponding image .
            Image imageToReturn = null;
            if (!defaults)
            {
                // With several objects selected, the caller's stateEnumValue is kept as given.
                if (DataObjects.Count == 1)
                {
                    GalaxyCCureZone galaxyZone = DataObjects[0] as GalaxyCCureZone;
                    if (null != galaxyZone)
                    {
                        stateEnumValue = Convert.ToInt32(galaxyZone.MonitorState);
                    }
                }

                imageToReturn = base.StateImage(stateEnumValue, defaults);
                if (null != imageToReturn) return imageToReturn;
            }

            if (null == imageToReturn || defaults)
            {
                try
                {
                    // Any value that matches a zone-state case returns here, so the
                    // CommonImageState switch below sees only values this switch did not match.
                    switch ((GalaxyZoneMonitorState)stateEnumValue)
                    {
                        case GalaxyZoneMonitorState.Open:
                            return Resources.ZoneOpen;

                        case GalaxyZoneMonitorState.Active:
                            return Resources.ZoneActive;

                        case GalaxyZoneMonitorState.Inactive:
                            return Resources.ZoneInactive;

                        case GalaxyZoneMonitorState.SupervisionError:
                            return Resources.ZoneSupervisionError;

                        case GalaxyZoneMonitorState.Unknown:
                            return Resources.ZoneUnknown;

                        case GalaxyZoneMonitorState.Closed:
                            return Resources.ZoneClosed;

                        case GalaxyZoneMonitorState.Disabled:
                            return Resources.ZoneDisabled;

                        //if zone is in bypass mode show the bypass icon.
                        case GalaxyZoneMonitorState.Bypass:
                            return Resources.GalaxyZoneBypassed;
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception.Message);
                }


                //If zone is in offline state then show the offline image of the panel.
                try
                {
                    // Offline and Disabled both map to the panel-offline image. Values no table
                    // matches end in a null return.
                    switch ((CommonImageState)stateEnumValue)
                    {
                        case CommonImageState.Offline: return Resources.GalaxyPanelOffline;
                        case CommonImageState.Disabled: return Resources.GalaxyPanelOffline;
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception.Message);
                }

            }
            return null;
        }

    }

    #endregion
}
