/*
 * Holds shared string and integer constants for the ITV2 server component. These are fully
 * qualified type names for panel commands and command targets, key names for panel data and
 * configuration values, and zone and partition limits for two panel models. The class has no
 * behaviour; other code reads these values directly.
 */
using System;
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    public class Constants
    {
        /// <summary>
        /// Being const, these two values are copied into any calling code when it is compiled, so
        /// changing them only takes effect once that code is rebuilt.
        /// </summary>
        public const String Itv2OpenVirtualZoneAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.OpenVirtualZoneCommand";
        public const String Itv2CloseVirtualZoneAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.CloseVirtualZoneCommand";

        /// <summary>
        /// Unlike the consts above, these are ordinary static fields, so callers read them at run
        /// time, and any code can assign them a new value.
        /// </summary>
        public static String Itv2PanelActionTargetType = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel";
        public static String Itv2PartitionActionTargetType = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePartition";
        public static String Itv2ZoneActionTargetType = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureZone";
        public static String Itv2VirtualZoneActionTargetType = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureVirtualZone";
        public static String Itv2OutputActionTargetType = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput";
        /// <summary>
        /// The synchronization, zone, partition and output commands that follow are type names too,
        /// but they sit among the static fields rather than with the open and close virtual zone
        /// consts.
        /// </summary>
        public static String Itv2SynchronizationAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.SyncCommand";
        public static String Itv2BypassZoneAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.BypassZoneCommand";
        public static String Itv2ResetZoneAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.ResetZoneCommand";
        public static String Itv2StayArmAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.PartitionStayArmCommand";
        public static String Itv2AwayArmAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.PartitionAwayArmCommand";
        public static String Itv2DisarmAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.PartitionDisarmCommand";
        public static String Itv2OutputActiveAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2OutputActiveCommand";
        public static String Itv2OutputInactiveAction = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2OutputInactiveCommand";

        // ITV2 Data Types
        public const String Zone = "Zone";
        /// <summary>
        /// Each key's value is the same as its field name, so the value can be found in text by
        /// that name.
        /// </summary>
        public const String BypassStatus = "BypassStatus";
        public const String ZoneAssignment = "ZoneAssignment";
        public const String ZoneDefinition = "ZoneDefinition";
        public const String ZoneAttribute = "ZoneAttribute";
        public const String SystemTimer = "SystemTimer";
        public const String ZoneLabel = "ZoneLabel";
        public const String PartitionLabel = "PartitionLabel";
        public const String VirtualZone = "VirtualZone";
        public const String PartitionEnable = "PartitionEnable";
        /// <summary>
        /// FromSection and ToSection name the two ends of a section range, and SubSections sits
        /// next to them.
        /// </summary>
        public const String FromSection = "FromSection";
        public const String ToSection = "ToSection";
        public const String SubSections = "SubSections";
        public const String PanelFirmware = "PanelFirmware";
        public const String PanelBootVersion = "PanelBootVersion";
        public const String PanelType = "PanelType";
        public const String MarketID = "MarketID";
        public const String MacID = "MacID";
        public const String CommunicatorFirmware = "CommunicatorFirmware";
        public const String KeypadFirmware = "KeypadFirmware";
        public const String KeypadBootVersion = "KeypadBootVersion";
        public const String KeypadType = "KeypadType";
        public const String KeypadLanguageVersion = "KeypadLanguageVersion";
        public const String PanelGuid = "PanelGuid";

        // ITV2 Panel Configuration Parameters
        public const int TotalNumberOfUserAccessAttributes = 3;
        /// <summary>
        /// Limits for each panel model. A PRO128 panel allows 128 zones and 8 partitions, and a
        /// PRO248 panel allows 248 zones and 32 partitions.
        /// </summary>
        public const int PRO128MaxZones = 128;
        public const int PRO128MaxPartitions = 8;
        public const int PRO248MaxZones = 248;
        public const int PRO248MaxPartitions = 32;
        public const String OutputAssignment = "OutputAssignment";
        public const String OutputType = "OutputType";
        public const String OutputAttribute = "OutputAttribute";
        public const String OutputZoneFollower = "OutputZoneFollower";
        /// <summary>
        /// SoftwareVersion here and SWVersion further down are separate keys with different text,
        /// so a lookup that uses one will not match the other.
        /// </summary>
        public const String SoftwareVersion = "SoftwareVersion";
        public const String MaxZones = "MaxZones";
        public const String MaxUsers = "MaxUsers";
        public const String MaxPartitions = "MaxPartitions";
        public const String MaxOutputs = "MaxOutputs";
        public const String MaxFOBs = "MaxFOBs";
        public const String MaxProxTags = "MaxProxTags";
        /// <summary>
        /// These singular keys differ in text from the plural ones above; for example, "MaxFob"
        /// does not equal "MaxFOBs", so each pair holds two separate keys.
        /// </summary>
        public const String MaxFob = "MaxFob";
        public const String MaxProxTag = "MaxProxTag";
        public const String MaxOutput = "MaxOutput";
        public const String SWVersion = "SWVersion";
        public const String ProtocolVersion = "ProtocolVersion";
    }
}
