namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.Panel
{
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
    using TORLEVO.Enterprise.Client.Core.Objects;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

    /// <summary>
    ///     This class returns an icon for the displaying the Panel Addin verbs
    ///     If this class name is changed to something else, it must also be
    ///     changed in the xml file.
    ///     The class should match the name GalaxyPanelAddinClassImage
    /// </summary>
    public class GalaxyPanelAddinClassImage : StateImageBase
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes the classImage
        /// </summary>
        public GalaxyPanelAddinClassImage()
        {
            // The index in this array is the key value: 0 is the plain panel icon used when
            // _currentKey is 0, 1 to 5 follow the key enum below. Keep the order in step with the
            // enum and with GalaxyPanelAddinImageSource.
            this.StateImageKeys = new[]
                                      {
                                          "_4233_IntrusionPanel",
                                          "_4233_IntrusionPanel_Unknown",
                                          "_4233_IntrusionPanel_Offline",
                                          "_4233_IntrusionPanel_Online",
                                          "_4233_IntrusionPanel_Disabled",
                                          "_4233_IntrusionPanel_Synchronizing"
                                      };

            // Same length and order as StateImageKeys; the text at index n describes image n.
            this.StateImageDescriptionKeys = new[]
                                                 {
                                                     "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                                                     "Galaxy_ONLINE_STATUS_UNKNOWN",
                                                     "Galaxy_ONLINE_STATUS_OFFLINE",
                                                     "Galaxy_ONLINE_STATUS_ONLINE",
                                                     "Galaxy_ONLINE_STATUS_DISABLED",
                                                     "Galaxy_SYNCHRONIZATION_STATUS_SYNCHRONIZING"
                                                 };
        }

        #endregion

        #region Enums

        /// <summary>
        ///     The key values we'll use in our icon
        /// </summary>
        private enum key
        {
            /// <summary>
            /// Starts at 1 because index 0 is kept for the plain icon.
            /// </summary>
            ONLINE_STATUS_UNKNOWN = 1,

            ONLINE_STATUS_OFFLINE = 2,

            ONLINE_STATUS_ONLINE = 3,

            ONLINE_STATUS_DISABLED = 4,

            SYNCHRONIZATION_STATUS_SYNCHRONIZING = 5,
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Check for any special state images or message codes that we need to add in
        ///     based up the data object we have.
        ///     The actual data object that we apply to is in the common _dataObject member
        /// </summary>
        public override void LoadCustomImage()
        {
            if (this._dataObject != null)
            {
                // If the lite object is not a GalaxyPanelLite, the cast gives null and _currentKey
                // keeps its previous value.
                var panelLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(this._dataObject) as GalaxyPanelLite;

                if (panelLite != null)
                {
                    // The order of these checks sets the priority. Disabled wins over
                    // synchronizing, and synchronizing wins over any channel status; e.g. a
                    // disabled panel that is mid-sync shows the disabled icon.
                    if (!panelLite.Enabled)
                    {
                        this._currentKey = (int) key.ONLINE_STATUS_DISABLED;
                        return;
                    }

                    if (panelLite.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)
                    {
                        this._currentKey = (int)key.SYNCHRONIZATION_STATUS_SYNCHRONIZING;
                        return;
                    }
                    if (panelLite.CommandChannelStatus == ChannelStatusEnum.Online)
                    {
                        this._currentKey = (int) key.ONLINE_STATUS_ONLINE;
                        return;
                    }

                    // Offline shows the offline icon.
                    if (panelLite.CommandChannelStatus == ChannelStatusEnum.Offline)
                    {
                        this._currentKey = (int) key.ONLINE_STATUS_OFFLINE;
                        return;
                    }

                    // Any other channel status leaves _currentKey at its previous value.
                    if (panelLite.CommandChannelStatus == ChannelStatusEnum.Unknown)
                    {
                        this._currentKey = (int) key.ONLINE_STATUS_UNKNOWN;
                        return;
                    }
                }
            }
            else
            {
                // No data object: fall back to index 0, the plain panel icon.
                this._currentKey = 0;
            }
        }
        #endregion
    }
}
