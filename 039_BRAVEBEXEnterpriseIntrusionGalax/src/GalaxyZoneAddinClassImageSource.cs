using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// The data object driven image source for the tree
    /// </summary>
    public class GalaxyZoneAddinClassImageSource : StateImageSourceBase
    {
        /// <summary>
        /// The image key values.
        /// </summary>
        private enum key
        {
            /// <summary>
            /// The same indices as in GalaxyZoneAddinClassImage. Each value selects an entry in
            /// StateImageKeys and StateImageDescriptionKeys.
            /// </summary>
            ZONE_STATUS_INACTIVE = 1,
            ZONE_BYPASS_STATUS_BYPASS = 2,
            ZONE_TAMPER_STATUS_TAMPER = 3,
            ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM = 4,
            ZONE_OPEN_CLOSE_STATUS_OPEN = 5,
            ZONE_FAULT_STATUS_FAULT = 6,
            ZONE_DISABLED = 7,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GalaxyZoneAddinClassImageSource() : this(null)
        {
        }

        /// <summary>
        /// Constructor specifying the core dso that this represents
        /// </summary>
        /// <param name="dataObject">The core dso</param>
        public GalaxyZoneAddinClassImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            // Must stay parallel to StateImageKeys and in the key order.
            StateImageDescriptionKeys = new[]
            {
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "Galaxy_ZONE_STATUS_INACTIVE",
                "Galaxy_ZONE_BYPASS_STATUS_BYPASS",
                "Galaxy_ZONE_TAMPER_STATUS_TAMPER",
                "Galaxy_ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM",
                "Galaxy_ZONE_OPEN_CLOSE_STATUS_OPEN",
                "Galaxy_ZONE_FAULT_STATUS_FAULT",
                "Galaxy_ZONE_DISABLED"
            };
        }

        /// <summary>
        /// Gets the full name of the class image type of this Add-In, used to retrieve the ImageSource object from the ManagedResources
        /// </summary>
        protected override string ClassImageTypeName => typeof(GalaxyZoneAddinClassImage).FullName;

        /// <summary>
        /// The keys that the main (class) image of the Add-In will be in Image.xaml. The image associated with StateImageKeys[0] must be the class image
        /// </summary>
        public override string[] StateImageKeys
        {
            get
            {
                // Each get builds a new array. Its order must match key and
                // StateImageDescriptionKeys.
                return new[]
                {
                    "_4232_Zone",
                    "_4234_AlarmPoint_Inactive",
                    "_4232_Zone_Bypass",
                    "_4232_Zone_Tamper",
                    "_4232_Zone_Alarm",
                    "_4232_Zone_Open",
                    "_4232_Zone_ErrorFault",
                    "_4232_Zone_Disabled"
                };
            }
        }

        /// <summary>
        /// Loads the appropriate image according to current state
        /// </summary>
        public override void LoadCustomImage()
        {
            if (DataObject != null)
            {
                // A using block on a null result is legal and then calls no Dispose. The lite
                // object is only read inside this block.
                using (var zoneLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as GalaxyZoneLite)
                {
                    if (zoneLite != null)
                    {
                        // The supervision checks are exclusive. Statuses not listed leave
                        // CurrentKey as it was.
                        if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.Bypass)
                        {
                            CurrentKey = (int)key.ZONE_BYPASS_STATUS_BYPASS;
                        }
                        else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.OpenLoop)
                        {
                            CurrentKey = (int)key.ZONE_OPEN_CLOSE_STATUS_OPEN;
                        }
                        else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.Tamper)
                        {
                            CurrentKey = (int)key.ZONE_TAMPER_STATUS_TAMPER;
                        }
                        else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.ZoneSupervisionFail ||
                                    zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.ZoneFaulted ||
                                    zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.ZoneFaulted)
                        {
                            CurrentKey = (int)key.ZONE_FAULT_STATUS_FAULT;
                        }
                        else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.Suspended)
                        {
                            CurrentKey = (int)key.ZONE_STATUS_INACTIVE;
                        }
                        // Alarm overrides the supervision image. For example, an open zone in
                        // alarm shows key 4, not 5.
                        if (zoneLite.AlarmStatus == ZoneAlarmStatus.Alarm)
                        {
                            CurrentKey = (int)key.ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM;
                        }
                    }
                    else
                    {
                        // Here key 0 is set when no zone lite object is obtained. A null
                        // DataObject leaves CurrentKey untouched, unlike
                        // GalaxyZoneAddinClassImage.
                        CurrentKey = 0;
                    }
                }
            }
        }
    }
}
