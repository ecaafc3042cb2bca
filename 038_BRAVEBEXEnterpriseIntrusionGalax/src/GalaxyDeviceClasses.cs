/*
 * Defines the status values reported for Galaxy zones, partitions, panels, outputs and secondary
 * devices. Each is a data-contract enum so it can pass through DataContractSerializer. All five
 * share one contract namespace and do not reference each other.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    public enum GalaxyZoneMonitorState
    {
        /// <summary>
        /// The serializer writes EnumMember values by name, so renaming a member changes what is
        /// sent over the wire.
        /// </summary>
        [EnumMember]
        Unknown,
        [EnumMember]
        Active,
        [EnumMember]
        Inactive,
        [EnumMember]
        SupervisionError,
        [EnumMember]
        Open,
        [EnumMember]
        Closed,
        [EnumMember]
        Disabled,
        [EnumMember]
        Bypass,
    }
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    public enum GalaxyPartitionMonitorState
    {
        /// <summary>
        /// Set is 0, so a default-initialized partition state reads as Set. There is no Unknown
        /// member here.
        /// </summary>
        [EnumMember]
        Set,
        [EnumMember]
        Unset,
        [EnumMember]
        Disabled,
        [EnumMember]
        Alarm,
        [EnumMember]
        Tamper
    }

    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    public enum GalaxyPanelMonitorState
    {
        [EnumMember]
        Online = 0,
        [EnumMember]
        Offline,
        [EnumMember]
        Disabled,
        [EnumMember]
        BatteryTrouble,
        [EnumMember]
        PowerFail,
        [EnumMember]
        PanelTrouble,
        [EnumMember]
        PanelTamper,
        [EnumMember]
        Synchronizing
    }

    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    public enum GalaxyOutputMonitorState 
    {
        [EnumMember]
        Active = 0,
        [EnumMember]
        Inactive,
        [EnumMember]
        Disabled
    }


    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    public enum GalaxySecondaryDeviceMonitorState
    {
        /// <summary>
        /// Numbers are explicit, so members keep their values if they are reordered.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Tamper = 1,
        [EnumMember]
        Normal = 2,
        [EnumMember]
        Trouble = 3,
        [EnumMember]
        ModuleMissing = 4,
        [EnumMember]
        ModuleRestored = 5
    }
}
