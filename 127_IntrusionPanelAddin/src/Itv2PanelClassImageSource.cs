/*
 * Acts as the image source counterpart of Itv2PanelClassImage. It exposes the same ten panel image
 * keys through a property, sets the matching description keys in its constructor, and computes
 * CurrentKey from a data object's Itv2PanelLite with the same precedence. ClassImageTypeName links
 * the source to that image class by full type name. Any change to the keys, the key enum or the
 * order of checks has to be made in both classes, or the source and the image will disagree about
 * which icon a panel state shows.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace IntrusionPanelAddin
{
    public class Itv2PanelClassImageSource : StateImageSourceBase
    {
        /// <summary>
        /// The supported image states and the order they should appear
        /// </summary>
        public override string[] StateImageKeys
        {
            // A new array is built on each read, so changing the returned array does not affect
            // later reads.
            get
            {
                // This list has ten entries, in the same order as the key enum, the description
                // keys and Itv2PanelClassImage, so each key value selects the image of its name.
                return new string[] { "_4233_IntrusionPanel", "_4233_IntrusionPanel_Unknown", "_4233_IntrusionPanel_Offline", "_4233_IntrusionPanel_Online", "_4233_IntrusionPanel_Disabled", "_4233_IntrusionPanel_Synchronizing", "_4233_IntrusionPanel_BatteryTrouble", "_4233_IntrusionPanel_PowerFailure", "_4233_IntrusionPanel_Trouble", "_4233_IntrusionPanel_Tamper" };
            }
        }

        protected override string ClassImageTypeName
        {
            get
            {
                // Returns the namespace-qualified name of Itv2PanelClassImage, so renaming or
                // moving that class changes this value.
                return typeof(Itv2PanelClassImage).FullName;
            }
        }

        public Itv2PanelClassImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            // Index 0 is the standard icon-state text for the plain panel image; entries 1 to 9
            // line up with key values and with StateImageKeys.
            StateImageDescriptionKeys = new string[] { "TORLEVO.Enterprise.Client.Core.Objects.IconStateStandard", "ITV2_ONLINE_STATUS_UNKNOWN", "ITV2_ONLINE_STATUS_OFFLINE", "ITV2_ONLINE_STATUS_ONLINE", "ITV2_ONLINE_STATUS_DISABLED", "ITV2_SYNCHRONIZATION_STATUS_SYNCHRONIZING", "ITV2_PANEL_BATTERY_TROUBLE", "ITV2_PANEL_POWER_FAIL", "ITV2_PANEL_TROUBLE", "ITV2_PANEL_TAMPER" };
        }

        /// <summary>
        /// Passes a null data object to the base; LoadCustomImage does nothing while DataObject is
        /// null.
        /// </summary>
        public Itv2PanelClassImageSource()
            : this(null)
        {
        }

        /// <summary>
        /// Same values as the enum in Itv2PanelClassImage, starting at 1 so index 0 is the plain
        /// panel image; e.g. PANEL_TAMPER = 9 selects "_4233_IntrusionPanel_Tamper", the last
        /// entry.
        /// </summary>
        enum key { ONLINE_STATUS_UNKNOWN = 1, ONLINE_STATUS_OFFLINE, ONLINE_STATUS_ONLINE, ONLINE_STATUS_DISABLED, SYNCHRONIZATION_STATUS_SYNCHRONIZING, PANEL_BATTERY_TROUBLE, PANEL_POWER_FAIL, PANEL_TROUBLE, PANEL_TAMPER };

        /// <summary>
        /// Writes the CurrentKey property, and the first true check wins; e.g. an enabled panel
        /// that is offline and has SystemTrouble 1 gets ONLINE_STATUS_OFFLINE (2), because the
        /// online checks come before the trouble checks.
        /// </summary>
        public override void LoadCustomImage()
        {
            if(DataObject != null)
            {
                Itv2PanelLite lite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as Itv2PanelLite;
                if (lite != null)
                {
		            if(!lite.Enabled)
                    {
                        CurrentKey = (int)key.ONLINE_STATUS_DISABLED;
                    }
                    else if (lite.OnlineStatus == OnlineStatusLiteEnum.Offline)
                    {
                        CurrentKey = (int)key.ONLINE_STATUS_OFFLINE;
                    }
                    else if (lite.OnlineStatus == OnlineStatusLiteEnum.Unknown)
                    {
                        CurrentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                    }
			        else if ((int)lite.SystemTrouble == 1)
			        {
				        // SystemTrouble values 1, 132 and 134 are matched exactly; any other value
				        // leaves the decision to the synchronization and online checks below.
				        CurrentKey = (int)key.PANEL_TAMPER;
			        }
                    else if ((int)lite.SystemTrouble == 132)
			        {
				        CurrentKey = (int)key.PANEL_POWER_FAIL;
			        }
			        else if ((int)lite.SystemTrouble == 134)
			        {
				        CurrentKey = (int)key.PANEL_BATTERY_TROUBLE;
			        }
			        else if (lite.SynchronizationStatus == SynchronizationStatusLiteEnum.Synchronizing)
			        {
				        CurrentKey = (int)key.SYNCHRONIZATION_STATUS_SYNCHRONIZING;
			        }
			        else if (lite.OnlineStatus == OnlineStatusLiteEnum.Online)
			        {
				        // If none of the checks match, CurrentKey keeps its previous value.
				        CurrentKey = (int)key.ONLINE_STATUS_ONLINE;
			        }
                }
                else
                {
                    // A data object that is not an Itv2PanelLite resets to index 0, the plain
                    // panel image.
                    CurrentKey = 0;
                }
            }
        }
    }
}
