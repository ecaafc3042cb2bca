/*
 * Defines a journal log type for elevator landing selections and the message formats behind its
 * two entries: a successful selection and a failed one. The log type points to the format base
 * class, and the two nested subclasses each pack one changed object and a fixed sequence of
 * positional arguments, then hand both to the inherited BuildJournalMessage. Each subclass also
 * supplies its message id, format key, default format string and tag list from the constants at
 * the bottom of the format class.
 */
using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Linq;

namespace BRAVEBEX.Enterprise.Elevator.OTISVictorJournalMessageTypes
{
    public class JournalOTISElevatorMessage : CoreJournalLogTypeBase
    {
        /// <summary>
        /// Points at the format base class whose nested subclasses are the concrete messages for
        /// this log type.
        /// </summary>
        public override Type FormatBaseType => typeof(JournalOTISElevatorMessageFormat);
        /// <summary>
        /// Uses the runtime type, so a subclass would report its own class name instead of this
        /// one.
        /// </summary>
        public override string Name => GetType().Name;
        /// <summary>
        /// Built from the assembly's simple name, so an assembly named X yields
        /// "X.Properties.Resources".
        /// </summary>
        public override string ResourceName => GetType().Assembly.GetName().Name + ".Properties.Resources";
    }

    public class JournalOTISElevatorMessageFormat : CoreMessageFormatBase
    {
        public class JournalOTISElevatorMessageFormatString : JournalOTISElevatorMessageFormat
        {
            public JournalOTISElevatorMessageFormatString()
            {
            }

            /// <summary>
            /// The argument order must match the placeholders in OTISLandingSelectionFormatMessage,
            /// since list position becomes the placeholder index.
            /// </summary>
            public JournalOTISElevatorMessageFormatString(CoreDSO objectThatChanged, object objectName, object bank, object car, object destinationFloor, object destinationside)
            {
                var objectDisplayName = string.Empty;
                if (objectThatChanged.ContainsKey("Name"))
                {
                    objectDisplayName = (string)objectThatChanged["Name"];
                }
                else if (objectThatChanged.ContainsKey("GUID"))
                {
                    objectThatChanged["GUID"].ToString();
                }

                // The changed object is the only DSO. Positions run objectName=0, bank=1, car=2,
                // destinationFloor=3, destinationside=4. So "Lobby", "A", "3", "12", "Front"
                // renders as "'Lobby' selected landing 12 Front and assigned Bank/Group A, Car 3".
                var dsoList = new List<CoreDSO> { objectThatChanged };
                var arguments = new List<object> { objectName, bank, car, destinationFloor, destinationside };
                BuildJournalMessage(dsoList, arguments);

            }

            public override int MessageId => OTISLandingSelectionId;

            public override string FormatKey => OTISLandingSelectionMessage;

            public override string DefaultFormatString => OTISLandingSelectionFormatMessage;

            /// <summary>
            /// Expression-bodied, so each read builds a fresh array. Every tag carries the same
            /// three translation flags.
            /// </summary>
            public override FormatTagData[] MessageItemTags => new List<FormatTagData>
            {
                new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_Bank, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_Car, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_DestinationSide, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_DirectionDesignation, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
            }.ToArray();
        }

        public class JournalOTISElevatorMessageFormatLandingSelectionFailedString : JournalOTISElevatorMessageFormat
        {

            public JournalOTISElevatorMessageFormatLandingSelectionFailedString()
            {
            }

            /// <summary>
            /// The fourth argument, DirectionDesignation, fills the "Reason Code" slot of the
            /// default failure message.
            /// </summary>
            public JournalOTISElevatorMessageFormatLandingSelectionFailedString(CoreDSO objectThatChanged, object objectName, object destinationFloor, object destinationside, object DirectionDesignation)
            {
                var objectDisplayName = string.Empty;
                if (objectThatChanged.ContainsKey("Name"))
                {
                    objectDisplayName = (string)objectThatChanged["Name"];
                }
                else if (objectThatChanged.ContainsKey("GUID"))
                {
                    objectThatChanged["GUID"].ToString();
                }

                var dsoList = new List<CoreDSO> { objectThatChanged };
                // Positions run objectName=0, destinationFloor=1, destinationside=2,
                // DirectionDesignation=3. So "Lobby", "12", "Front", "7" renders as "'Lobby'
                // failed to selecte landing 12 Front with Reason Code 7".
                var arguments = new List<object> { objectName, destinationFloor, destinationside, DirectionDesignation };
                BuildJournalMessage(dsoList, arguments);
            }  

            /// <summary>
            /// Uses a different id from the successful selection (889 versus 888), so the two
            /// messages stay distinct.
            /// </summary>
            public override int MessageId => OTISLandingFailedSelectionId;

            public override string FormatKey => OTISLandingSelectionFailedMessage;

            public override string DefaultFormatString => OTISLandingSelectionFailedFormatMessage;

            public override FormatTagData[] MessageItemTags => new List<FormatTagData>
            {
                new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_DestinationSide, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
                new FormatTagData(TAG_DirectionDesignation, LogFormatTranslationOptions.TranslateObjectName | LogFormatTranslationOptions.Tag | LogFormatTranslationOptions.TranslateGUIDToName),
            }.ToArray();
        }

        /// <summary>
        /// Tag names used by the MessageItemTags lists. Their string values, not the constant
        /// names, are what appear in the named form of the format strings.
        /// </summary>
        public const string TAG_Object = "Object";
        public const string TAG_DateTime = "DateTime";
        public const string TAG_DestinationSide = "DestinationSide";
        public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";
        public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";
        public const string TAG_Bank = "Bank";
        public const string TAG_Car = "Car";
        /// <summary>
        /// The constant is called DestinationFloor, but its value is "Destination", matching the
        /// {Destination} name in the comment on the success format.
        /// </summary>
        public const string TAG_DestinationFloor = "Destination";
        public const string TAG_DirectionDesignation = "DirectionDesignation";
        /// <summary>
        /// Format keys equal the nested class names returned by FormatKey.
        /// </summary>
        public const string OTISLandingSelectionMessage = "JournalOTISElevatorMessageFormatString";
        // {PrimaryDsoObjectName} selected landing {Destination} {DestinationSide} and asigned Bank/Group {Bank}, Car {Car}
        public const string OTISLandingSelectionFormatMessage = "'{0}' selected landing {3} {4} and assigned Bank/Group {1}, Car {2}";
        public const int OTISLandingSelectionId = 888;

        public const string OTISLandingSelectionFailedMessage = "JournalOTISElevatorMessageFormatLandingSelectionFailedString";
        /// <summary>
        /// Its four placeholders line up one-to-one with the four arguments packed by the failure
        /// constructor.
        /// </summary>
        public const string OTISLandingSelectionFailedFormatMessage = "'{0}' failed to selecte landing {1} {2} with Reason Code {3}";
        public const int OTISLandingFailedSelectionId = 889;


    }
}
