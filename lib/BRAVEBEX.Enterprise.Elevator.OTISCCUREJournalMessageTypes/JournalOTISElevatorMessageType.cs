// OTIS elevator journal message type for the CrossFire (CCURE) journal (097's
// OTISElevatorMessages sends Journaling entries of this log type with codes 777 and 778, items Object,
// Bank, Car, Destination, DestinationSide, DirectionDesignation), like the TORLEVO counterpart in 099
// (BRAVEBEX.Enterprise.Elevator.OTISVictorJournalMessageTypes).
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;

namespace BRAVEBEX.Enterprise.Elevator.OTISCCUREJournalMessageTypes
{
    /// <summary>Journal log type of the OTIS landing-selection messages; its formats derive from
    /// JournalOTISElevatorMessageFormat.</summary>
    public class JournalOTISElevatorMessageType : JournalLogTypeBase
    {
        public override Type FormatBaseType { get { return typeof(JournalOTISElevatorMessageFormat); } }

        public override string Name { get { return GetType().Name; } }

        public override string ResourceName { get { return GetType().Assembly.GetName().Name + ".Properties.Resources"; } }
    }

    /// <summary>Tag names of the OTIS formats (the message-item tags 097 fills).</summary>
    public class JournalOTISElevatorMessageFormat : MessageFormatBase
    {
        public const string TAG_Object = "Object";
        public const string TAG_DateTime = "DateTime";
        public const string TAG_Bank = "Bank";
        public const string TAG_Car = "Car";
        public const string TAG_Destination = "Destination";
        public const string TAG_DestinationSide = "DestinationSide";
        public const string TAG_DirectionDesignation = "DirectionDesignation";
    }

    /// <summary>A landing selected and a bank/car assigned.</summary>
    public class JournalOTISElevatorMessageFormatString : JournalOTISElevatorMessageFormat
    {
        public override int MessageId { get { return 777; } }
        public override string FormatKey { get { return "JournalOTISElevatorMessageFormatString"; } }
        public override string DefaultFormatString { get { return "'{0}' selected landing {3} {4} and assigned Bank/Group {1}, Car {2}"; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                return new FormatTagData[] {
                    new FormatTagData(TAG_Object, LogFormatTranslationOptions.TranslateObjectName),
                    new FormatTagData(TAG_Bank, LogFormatTranslationOptions.None),
                    new FormatTagData(TAG_Car, LogFormatTranslationOptions.None),
                    new FormatTagData(TAG_Destination, LogFormatTranslationOptions.None),
                    new FormatTagData(TAG_DestinationSide, LogFormatTranslationOptions.None) };
            }
        }
    }

    /// <summary>A landing selection that failed, with the reason code.</summary>
    public class JournalOTISElevatorMessageFormatLandingSelectionFailedString : JournalOTISElevatorMessageFormat
    {
        public override int MessageId { get { return 778; } }
        public override string FormatKey { get { return "JournalOTISElevatorMessageFormatLandingSelectionFailedString"; } }
        public override string DefaultFormatString { get { return "'{0}' failed to select landing {1} {2} with Reason Code {3}"; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                return new FormatTagData[] {
                    new FormatTagData(TAG_Object, LogFormatTranslationOptions.TranslateObjectName),
                    new FormatTagData(TAG_Destination, LogFormatTranslationOptions.None),
                    new FormatTagData(TAG_DestinationSide, LogFormatTranslationOptions.None),
                    new FormatTagData(TAG_DirectionDesignation, LogFormatTranslationOptions.None) };
            }
        }
    }
}
