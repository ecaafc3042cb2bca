/*
 * Chooses which state icon a panel shows by reading the panel's lite object and storing an index
 * into StateImageKeys and StateImageDescriptionKeys in _currentKey. The constructor fills both
 * ten-entry arrays. LoadCustomImage, run once _dataObject is set, picks the first state that
 * matches in a fixed precedence: disabled, offline, unknown, three SystemTrouble values,
 * synchronizing, then online. Index 0 is the plain panel image, used when the data object has no
 * Itv2PanelLite.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// Panel state icon. The key order, the image list and the precedence match
    /// Itv2PanelClassImageSource.
    /// </summary>
    public class Itv2PanelClassImage : StateImageBase
    {
        /// <summary>
        /// Starts at 1 so that index 0 stays free for the plain panel image; each value is the
        /// position of its image and description, e.g. ONLINE_STATUS_DISABLED = 4 selects
        /// "_4233_IntrusionPanel_Disabled" and "ITV2_ONLINE_STATUS_DISABLED".
        /// </summary>
        enum key { ONLINE_STATUS_UNKNOWN = 1, ONLINE_STATUS_OFFLINE, ONLINE_STATUS_ONLINE, ONLINE_STATUS_DISABLED, SYNCHRONIZATION_STATUS_SYNCHRONIZING, PANEL_BATTERY_TROUBLE, PANEL_POWER_FAIL, PANEL_TROUBLE, PANEL_TAMPER };

	    public Itv2PanelClassImage() : base()
        {
            // Both arrays must stay in step with key: inserting or reordering an entry shifts
            // every later state onto the wrong image or text.
            StateImageKeys = new string[] { "_4233_IntrusionPanel", "_4233_IntrusionPanel_Unknown", "_4233_IntrusionPanel_Offline", "_4233_IntrusionPanel_Online", "_4233_IntrusionPanel_Disabled", "_4233_IntrusionPanel_Synchronizing", "_4233_IntrusionPanel_BatteryTrouble", "_4233_IntrusionPanel_PowerFailure", "_4233_IntrusionPanel_Trouble", "_4233_IntrusionPanel_Tamper" };
            StateImageDescriptionKeys = new string[] { "TORLEVO.Enterprise.Client.Core.Objects.IconStateStandard", "ITV2_ONLINE_STATUS_UNKNOWN", "ITV2_ONLINE_STATUS_OFFLINE", "ITV2_ONLINE_STATUS_ONLINE", "ITV2_ONLINE_STATUS_DISABLED", "ITV2_SYNCHRONIZATION_STATUS_SYNCHRONIZING", "ITV2_PANEL_BATTERY_TROUBLE", "ITV2_PANEL_POWER_FAIL", "ITV2_PANEL_TROUBLE", "ITV2_PANEL_TAMPER" };
        }

        public override void LoadCustomImage()
        {
            // With no data object the method returns without touching _currentKey, so the previous
            // image stays.
            if (_dataObject != null)
            {
                Itv2PanelLite lite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as Itv2PanelLite;
                if (lite != null)
                {
                    // A disabled panel shows as disabled whatever its online, trouble or sync
                    // status.
                    if (!lite.Enabled)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_DISABLED;
                    }
                    else if (lite.OnlineStatus == OnlineStatusLiteEnum.Offline)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_OFFLINE;
                    }
                    else if (lite.OnlineStatus == OnlineStatusLiteEnum.Unknown)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                    }
                    else if ((int)lite.SystemTrouble == 1)
                    {
                        // SystemTrouble is compared by exact value, so any value other than 1, 132
                        // or 134 falls through to the synchronizing and online checks; the trouble
                        // checks beat synchronizing, e.g. an enabled online panel with
                        // SystemTrouble 132 that is also synchronizing gets key 7.
                        _currentKey = (int)key.PANEL_TAMPER;
                    }
                    else if ((int)lite.SystemTrouble == 132)
                    {
                        _currentKey = (int)key.PANEL_POWER_FAIL;
                    }
                    else if ((int)lite.SystemTrouble == 134)
                    {
                        _currentKey = (int)key.PANEL_BATTERY_TROUBLE;
                    }
                    else if (lite.SynchronizationStatus == SynchronizationStatusLiteEnum.Synchronizing)
                    {
                        _currentKey = (int)key.SYNCHRONIZATION_STATUS_SYNCHRONIZING;
                    }
                    else if (lite.OnlineStatus == OnlineStatusLiteEnum.Online)
                    {
                        // If the online status matches none of the tested values and no earlier
                        // branch applied, _currentKey keeps its earlier value.
                        _currentKey = (int)key.ONLINE_STATUS_ONLINE;
                    }
                }
                else
		        {
                    // A data object that does not resolve to an Itv2PanelLite falls back to index
                    // 0, the plain "_4233_IntrusionPanel" image with the standard icon-state
                    // description.
                    _currentKey = 0;
                }
            }
        }
    }
}
