using System;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    /// <summary>
    /// Names of the parameters of the access-code (user) read and write commands; the names are the
    /// keys the protocol library's commands read.
    /// </summary>
    public enum DefaultAccessFields
    {
        Partition,
        Partitions,
        ProgrammingType,
        ProgrammingAccessCode,
        ReadWriteAccess,
        NumberOfUsers,
        UserNumberStart,
        UserCodeStartIndex,
        UserCodeCount,
        UserAttributes,
        AccessCodeLength,
        AttributeLength,
        PartitionBitMaskLengthPerUsers,
    }
}

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers
{

    /// <summary>The replies a panel command is answered with, as queued before the command is sent.</summary>
    internal static class StatusResponse
    {
        public const Itv2ProtocolCommonDefinition ENTERCONFIGRESPONSE = Itv2ProtocolCommonDefinition.EnterConfigResponse;
        public const Itv2ProtocolCommonDefinition USERREADACCESSCODESASSIGNMENT_RESPONSE = Itv2ProtocolCommonDefinition.UserReadAccCodesAssignmentResponse;
    }

    /// <summary>Keys of the event-reporting configuration written to a panel.</summary>
    public static class EventReportConfigConstant
    {
        public const string EventReportingTypeNotification = "ReportingTypeNotification";
    }

    /// <summary>Exception logging in the extension form some callers use.</summary>
    public static class UtilityExtensions
    {
        public static void LogException(this Exception ex, string source, string panelName)
        {
            Utility.LogException(ex, source, panelName);
        }

        /// <summary>The bytes from offset, count long, as hex text.</summary>
        public static string PrintByteArrayAsString(this byte[] bytes, int offset, int count)
        {
            return ITV2ProtocolLibrary.Helper.Helper.PrintByteArrayAsString(bytes, offset, count);
        }
    }
}
