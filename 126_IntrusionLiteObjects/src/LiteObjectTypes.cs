
/*
 * Holds the fixed fully qualified type names that lite objects pass to their base class, as
 * Itv2VirtualZoneLite does. Each property is static and get-only and returns a string literal, so
 * no instance is needed and every read yields the same interned string.
 */
namespace IntrusionLiteObjects
{
    /// <summary>
    /// Contains the interface types for all of the lite only objects.
    /// </summary>
    public class LiteObjectTypes
    {
        public static string Itv2PanelTypeFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel"; }
        }

        public static string Itv2PartitionTypeFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePartition"; }
        }

        public static string Itv2ZoneTypeFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureZone"; }
        }

        /// <summary>
        /// Used by the Itv2VirtualZoneLite constructors that take no type argument.
        /// </summary>
        public static string Itv2VirtualZoneTypeFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureVirtualZone"; }
        }

        public static string Itv2OutputTypeFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput"; }
        }


        /// <summary>
        /// The two link names use an enterprise intrusion namespace rather than the CCure object
        /// namespace of the device names above.
        /// </summary>
        public static string Itv2PartitionZoneLinkFullName
         {
             get { return "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionZoneLink"; }
         }

        public static string Itv2PartitionOutputLinkFullName
        {
            get { return "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionOutputLink"; }
        }
        /// <summary>
        /// Both action names come from the plain ITV2 object namespace.
        /// </summary>
        public static string Itv2ActionFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2Objects.ITV2Action"; }
        }
        public static string Itv2ActionItemsFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2Objects.ITV2ActionItems"; }
        }
        public static string Itv2UserTypeFullName
        {
            get { return "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureUser"; }
        }
    }
}
