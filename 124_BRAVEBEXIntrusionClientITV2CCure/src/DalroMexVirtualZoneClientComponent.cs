/*
 * Provides the client-side component for ITV2 C-CURE virtual zones. The attribute binds it to
 * Itv2CCureVirtualZone, with edit as the default verb. It supplies an editor panel and swaps the
 * framework's standard executors for open, close and maintenance-mode actions. StateImage first
 * asks the base class for an image, substituting the zone's monitor state when exactly one object
 * is selected. It then falls back to bundled zone images, and finally to the panel-offline image
 * for the common Disabled and Offline states.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
  [ClientComponent(typeof(Itv2CCureVirtualZone), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Zone16X16", ImageResourceName = "Zone16X16")]
  public class DalroMexVirtualZoneClientComponent : PlatformClientComponent
    {
        //this is the clientcomponent edit UI panel
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            // A new editor control is built on every read, so each caller gets its own instance.
            get { return new DalroMexVirtualZoneEditor(); }
        }
        //register the clientcomponent executors
        public override void RegisterExecutors()
        {     
            // The base registration runs first so that the default executors exist when the
            // removals below take them out.
            base.RegisterExecutors();
            // Executors are keyed by the full type name, which is the same key form the removals
            // use for the framework's built-in executors.
            base.Executors.Add(typeof(VirtualZoneOpenAction).FullName, new VirtualZoneOpenAction());
            base.Executors.Add(typeof(VirtualZoneCloseAction).FullName, new VirtualZoneCloseAction());

            //unregister some clientcomponent actions

            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.DeleteExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            base.Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            base.Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());          
        }

        //this function is called  by the UI to paint the corresponding state image to the state ENUM
        public override System.Drawing.Image StateImage(int stateEnumValue, bool defaults)
        {
            // override the behaviour to provide our own image only if C-CURE doesn't have one.
            System.Drawing.Image result = null;
            // With defaults false, the base class image wins whenever it exists. With defaults
            // true, the base is skipped and only the local images are considered.
            if (!defaults)
            {
                // The incoming value is replaced by the zone's MonitorState only when exactly one
                // object is selected. With none or several, the caller's value is used unchanged.
                if (DataObjects.Count == 1)
                {
                    Itv2CCureVirtualZone item = DataObjects[0] as Itv2CCureVirtualZone;
                    if (item != null)
                    {
                        //the monitor state needs to be converted to StateImage 
                        stateEnumValue = (int)item.MonitorState;
                    }
                }

                result = base.StateImage(stateEnumValue, defaults);

                if (result != null)
                {
                    return result;
                }
            }

            // This point is reached either with defaults true or after the base returned null, so
            // result is null here in both cases.
            if (result == null || defaults == true)
            {
                try
                {
                    // Casting an int to an enum does not reject undefined values. A value matching
                    // no case falls through to the common-state check below.
                    Itv2ZoneMonitorState state = (Itv2ZoneMonitorState)stateEnumValue;
                    switch (state)
                    {
                        case Itv2ZoneMonitorState.Inactive:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2ZoneInactive;
                        case Itv2ZoneMonitorState.Bypassed:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2ZoneBypassed;
                        case Itv2ZoneMonitorState.Fault:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2ZoneFault;
                        case Itv2ZoneMonitorState.Open:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2ZoneOpen;
                        case Itv2ZoneMonitorState.Tamper:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2ZoneTamper;
                        case Itv2ZoneMonitorState.Alarm:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2ZoneAlarm;
                        case Itv2ZoneMonitorState.Disabled:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2ZoneDisabled;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }

                try
                {
                    // The same integer is reread as a CommonImageState. A value that matches both
                    // enums gets the zone image, because the zone switch is checked first.
                    CommonImageState state = (CommonImageState)stateEnumValue;
                    switch (state)
                    {
                        case CommonImageState.Disabled:
                        case CommonImageState.Offline:
                            return global::BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2PanelOffline;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }
            // Null is returned when neither the base class nor either switch produced an image.
            return result;
        }
  }

  /// <summary>
  /// This empty subclass's full type name is the key under which the open action is registered.
  /// </summary>
  public class VirtualZoneOpenAction : OpenVirtualZoneClientComponent
  {   
  }

  /// <summary>
  /// Same as the open action, its full type name is the registration key for the close action.
  /// </summary>
  public class VirtualZoneCloseAction : CloseVirtualZoneClientComponent
  {
  }

  
}
