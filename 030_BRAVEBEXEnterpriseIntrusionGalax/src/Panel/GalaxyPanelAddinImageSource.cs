namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.Panel
{
#region

    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns;
    using TORLEVO.Enterprise.Client.Core.Objects;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

#endregion

#region Class Declarations

    /// <summary>
    ///     This class returns an icon for the title bar when the tree is
    ///     generated for the AddIn
    ///     If this class name is changed to something else, it must also be
    ///     changed in the xml file.
    /// </summary>
    public class GalaxyPanelAddinImageSource : StateImageSourceBase
    {
#region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="GalaxyPanelAddinImageSource" /> class.
        /// </summary>
        public GalaxyPanelAddinImageSource()
            : this(null)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="GalaxyPanelAddinImageSource" /> class.
        ///     Constructor for the image source
        /// </summary>
        /// <param name="dataObject">The data Object that we should apply to</param>
        public GalaxyPanelAddinImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            // Same order as StateImageKeys below and as GalaxyPanelAddinClassImage, so both pick
            // the same text for the same key.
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

#region Public Properties

        /// <summary>
        ///     The name of the corresponding ClassImage for the class.
        /// </summary>
        protected override string ClassImageTypeName
        {
            // Ties this source to GalaxyPanelAddinClassImage by full type name; renaming or moving
            // that class changes this value.
            get { return typeof(GalaxyPanelAddinClassImage).FullName; }
        }

        /// <summary>
        ///     The list of image keys (in resource dictionary) that will serve as our images.
        /// </summary>
        public override string[] StateImageKeys
        {
            get
            {
                // A new array is built on every read. Index equals key value and must match the
                // key enum and the class image's array.
                return new[]
                           {
                               "_4233_IntrusionPanel",
                               "_4233_IntrusionPanel_Unknown",
                               "_4233_IntrusionPanel_Offline",
                               "_4233_IntrusionPanel_Online",
                               "_4233_IntrusionPanel_Disabled",
                               "_4233_IntrusionPanel_Synchronizing"
                           };
            }
        }

#endregion

#region Enums

        /// <summary>
        ///     The key values we'll use in our icon
        /// </summary>
        private enum key
        {
            /// <summary>
            /// Same numbers as the enum in GalaxyPanelAddinClassImage, so tree and title bar show
            /// the same icon for the same panel.
            /// </summary>
            ONLINE_STATUS_UNKNOWN = 1,

            ONLINE_STATUS_OFFLINE = 2,

            ONLINE_STATUS_ONLINE = 3,

            ONLINE_STATUS_DISABLED = 4,

            SYNCHRONIZATION_STATUS_SYNCHRONIZING = 5
        }

#endregion

#region Public Methods and Operators

        /// <summary>
        ///     Check for any special state images or message codes that we need to add in
        ///     based upon the data object we have.
        ///     The actual data object that we apply to is in the common _dataObject member
        /// </summary>
        public override void LoadCustomImage()
        {
                // With a null DataObject, CurrentKey keeps its previous value.
                if (this.DataObject != null)
                {
                    // The lite object is disposed when this block ends, on the early returns as
                    // well.
                    using (var panelLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(this.DataObject) as GalaxyPanelLite)
                    {
                        if (panelLite != null)
                        {
                            // Same priority order as GalaxyPanelAddinClassImage: disabled, then
                            // synchronizing, then channel status.
                            if (!panelLite.Enabled)
                            {
                                this.CurrentKey = (int)key.ONLINE_STATUS_DISABLED;
                                return;
                            }

                            if (panelLite.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)
                            {
                                this.CurrentKey = (int)key.SYNCHRONIZATION_STATUS_SYNCHRONIZING;
                                return;
                            }
                            

                            if (panelLite.CommandChannelStatus == ChannelStatusEnum.Online)
                            {
                                this.CurrentKey = (int)key.ONLINE_STATUS_ONLINE;
                                return;
                            }

                            // Offline shows the offline icon.
                            if (panelLite.CommandChannelStatus == ChannelStatusEnum.Offline)
                            {
                                this.CurrentKey = (int)key.ONLINE_STATUS_OFFLINE;
                                return;
                            }

                            // Any other channel status leaves CurrentKey at its previous value.
                            if (panelLite.CommandChannelStatus == ChannelStatusEnum.Unknown)
                            {
                                this.CurrentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                                return;
                            }
                        }
                        else
                        {
                            // Reached only when the object is not a GalaxyPanelLite; falls back to
                            // the plain icon at index 0.
                            this.CurrentKey = 0;
                        }
                    }
                }
        }

#endregion
    }

#endregion
}
