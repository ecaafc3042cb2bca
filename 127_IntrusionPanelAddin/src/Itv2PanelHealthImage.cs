/*
 * Picks a health icon for a panel by reading the HealthStatus of its Itv2PanelLite and storing the
 * matching index in _currentKey. When the optional args set HealthImageIncludeChildren to true, it
 * uses the combined status that includes child devices instead of the panel's own status.
 */
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Windows.Controls;
using System.Windows;

namespace IntrusionPanelAddin
{
    public class Itv2PanelHealthImage : StateImageBase
    {
        /// <summary>
        /// Values start at 0 and follow the order of both arrays: Unknown 0, AtRisk 1, Normal 2,
        /// DeviceAlert 3, which differs from the order of the switch cases below.
        /// </summary>
        enum key { PanelHealthUnknown, PanelHealthAtRisk, PanelHealthNormal, PanelHealthDeviceAlert };

        public Itv2PanelHealthImage() : base()
        {
            StateImageKeys = new string[] { "_PanelHealth_Unknown", "_PanelHealth_AtRisk", "_PanelHealth_Normal", "_PanelHealth_DeviceAlert" };
            StateImageDescriptionKeys = new string[] { "HealthImageState_Unknown", "HealthImageState_AtRisk", "HealthImageState_Normal", "HealthImageState_DeviceAlert" };
        }

        public override void LoadCustomImage()
        {
            // Both early returns leave _currentKey unchanged when there is no data object or it is
            // not an Itv2PanelLite.
            if (_dataObject == null)
            {
                return;
            }
            Itv2PanelLite lite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as Itv2PanelLite;
            if (lite == null)
            {
                return;
            }

            JALBERIO.Unified.Client.Core.Misc.HealthStates hs = lite.HealthStatus; //start with just the device
            // The flag defaults to false when absent, and null optional args also keep the
            // device-only status.
            if(_optionalArgs != null && Utilities.GetArgValue(_optionalArgs, "HealthImageIncludeChildren", false))
            {
                hs = lite.HealthStatusIncludeChildren; //include children in the overall health status
            }

            // The switch has no default, so a HealthStates value not listed here leaves
            // _currentKey as it was.
            switch (hs)
            {
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.Unknown:
                    _currentKey = (int)key.PanelHealthUnknown;
                    break;
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.Normal:
                    _currentKey = (int)key.PanelHealthNormal;
                    break;
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.AtRisk:
                    _currentKey = (int)key.PanelHealthAtRisk;
                    break;
                // A device alert (a tamper among them) is shown as DeviceAlert.
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.DeviceAlert:
                    _currentKey = (int)key.PanelHealthDeviceAlert;
                    break;
            }
        }
    }
}
