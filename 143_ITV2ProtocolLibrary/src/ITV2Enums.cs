/*
 * Holds fixed text labels for partition zone assignment status and late-to-open control status, so
 * callers compare against and emit the same strings.
 */
namespace ITV2ProtocolLibrary
{

    #region Partition Zone Assignment Status

    public static class PartitionZoneAssignmentStatus
    {   
        public const string Unknown = "Unknown";
        public const string NotAssigned = "NotAssigned";
        public const string Assigned = "Assigned";
    }

    #endregion

    #region Late To Open Control Status

    public static class LateToOpenControlStatus
    {   
        public const string Enabled = "Enabled";
        public const string Disabled = "Disabled";
    }

    #endregion
}
