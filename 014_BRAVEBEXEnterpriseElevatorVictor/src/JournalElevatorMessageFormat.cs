using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    /// <summary>
    /// JournalElevatorMessage format class to implement format strings and tags
    /// </summary>
    public class JournalElevatorMessageFormat : CoreMessageFormatBase
    {
        #region Public Fields
        /// <summary>
        /// The tag constants are the names that link each value passed to BuildJournalMessage with
        /// a placeholder in a format string. The tag at position N in MessageItemTags fills {N}, so
        /// the order of tags must match the order of the values in the constructor. These are const
        /// fields, so C# copies their values into any assembly that uses them at compile time.
        /// Changing a value here only reaches those assemblies after they are rebuilt.
        /// </summary>
        public const string TAG_Object = "Object";
        /// <summary>
        /// This tag holds the user in the landing selection messages (1003, 1006, 1007). Those
        /// classes mark it COLUMNTRANSLATE, so the journal shows a resolved name rather than the
        /// raw value passed in.
        /// </summary>
        public const string TAG_User = "User";
        /// <summary>
        /// This tag fills {2} of LandingSelectionFormat. It is added with no translation option, so
        /// the landing number is written as given. For example, "'Alice' selected Landing Front 12"
        /// comes from User, FloorSide and LandingNumber in that order.
        /// </summary>
        public const string TAG_LandingNumber = "LandingNumber";
        /// <summary>
        /// This tag is not used by any MessageItemTags shown here. It stays available for format
        /// classes that add a date column.
        /// </summary>
        public const string TAG_DateTime = "DateTime";
        /// <summary>
        /// This tag is enumerated in 1003 but column-translated in 1006, and it has no option in
        /// 1007. How a FloorSide value is shown therefore depends on which message class writes it,
        /// so the value passed must suit that class's option.
        /// </summary>
        public const string TAG_FloorSide = "FloorSide";

        /// <summary>
        /// The tag text "DOPID" differs from the constant name TAG_DopName. What is written to the
        /// journal is the string value, not the constant's name.
        /// </summary>
        public const string TAG_DopName = "DOPID";
        /// <summary>
        /// The tag text "FloorID" differs from the constant name TAG_FloorName. The journal stores
        /// "FloorID" as the tag key.
        /// </summary>
        public const string TAG_FloorName = "FloorID";
        /// <summary>
        /// This tag is not used by any MessageItemTags shown here. The other constants further down
        /// the class pair each resource FormatKey with a default English format and a MessageId.
        /// Several message types share one ID and one default format, for example elevator and
        /// kiosk online and offline all use StatusMessageId with "'{0}' is {1}". They are told
        /// apart by FormatKey, which must match an entry in the resource file named by
        /// ResourceName. If no localized entry is found, the default format is used, so the number
        /// and order of its placeholders must agree with MessageItemTags. In
        /// LandingSelectionMessageByFloorNameFormat the placeholders appear as {0},{2},{3},{1}:
        /// with tags User, SourceFloor, DestinationFloor and FloorSide, the text reads "User 'Bob'
        /// selected 7, Left from Floor 1." The index order in the text may differ from the tag
        /// order, but every index must have a matching tag.
        /// </summary>
        public const string TAG_TimeStamp = "TimeStamp";


        /// <summary>
        /// Journal Message Tag for Friendly SourceFloor Name
        /// </summary>
        public const string TAG_SourceFloor = "SourceFloor";

        /// <summary>
        /// Journal Message Tag for Friendly Destination Floor Name
        /// </summary>
        public const string TAG_DestinationFloor = "DestinationFloor";

        /// <summary>
        /// Journal Message Tag for Elevator ID
        /// </summary>
        public const string TAG_Elevator = "ServingElevatorId";

        /// <summary>
        /// Journal Message Tag for User Type
        /// </summary>
        public const string TAG_UserType = "UserType";

        /// <summary>
        /// Journal Message Tag for Operation of a Pin
        /// </summary>
        public const string TAG_Operation = "PinOperation";

        /// <summary>
        /// Journal Message Tag for New State Change enum mapping 
        /// </summary>
        public const string TAG_New_State_Change = "NewStateChange";

        /// <summary>
        /// Journal Message Tag for primary object of a Pin
        /// </summary>
        public const string TAG_PrimaryObject = "PrimaryObject";

        /// <summary>
        /// Journal Message Tag for secondary object of a Pin
        /// </summary>
        public const string TAG_SecondaryObject = "SecondaryObject";

        /// <summary>
        /// Journal Message type for Elevator Online
        /// </summary>
        public const string ElevatorOnline = "JournalElevatorMessageFormatString_ElevatorOnline";

        /// <summary>
        /// Journal Message type for Elevator offline
        /// </summary>
        public const string ElevatorOffline = "JournalElevatorMessageFormatString_ElevatorOffline";

        /// <summary>
        /// Journal Message type for Kiosk Online
        /// </summary>
        public const string KioskOnline = "JournalElevatorMessageFormatString_KioskOnline";

        /// <summary>
        /// Journal Message type for Kiosk Offline
        /// </summary>
        public const string KioskOffline = "JournalElevatorMessageFormatString_KioskOffline";


        /// <summary>
        /// Journal Message type for Status Message Format, Object Status
        /// </summary>
        public const string StatusMessageFormat = "'{0}' is {1}";

        /// <summary>
        /// Journal Message Id for Elevator Status (Message Format with two tags, Object and Status)
        /// </summary>
        public const int StatusMessageId = 10001;




        /// <summary>
        /// Journal Message type for LandingSelection
        /// </summary>
        public const string LandingSelection = "JournalElevatorMessageFormatString_LandingSelection";


        /// <summary>
        /// Journal Message type for LandingSelection
        /// </summary>
        public const string LandingSelectionMessage = "JournalElevatorMessageFormatString_LandingSelectionMessage";

        /// <summary>
        /// Journal Message type for Landing Selection Message Format, User FloorSide Landing
        /// </summary>
        public const string LandingSelectionFormat = "'{0}' selected Landing {1} {2}";

        /// <summary>
        /// Journal Message Id for Landing Selection (Message Format with three tags, User FloorSide Landing)
        /// </summary>
        public const int LandingSelectionMessageId = 10002;

        /// <summary>
        /// Journal Message type for LandingSelection by floor name
        /// </summary>
        public const string LandingSelectionMessageByFloorName = "JournalElevatorMessageFormatString_LandingSelectionMessageByFloorName";

        /// <summary>
        /// Journal Message type for Landing Selection by Floor Name Message Format, User SourceFloor DestinationFloor FloorSide
        /// </summary>
        public const string LandingSelectionMessageByFloorNameFormat = "User '{0}' selected {2}, {3} from Floor {1}.";

        /// <summary>
        /// Journal Message Id for Landing Selection by Floor Name (Message Format with four tags, User SourceFloor DestinationFloor FloorSide)
        /// </summary>
        public const int LandingSelectionMessageByFloorNameId = 10003;



        /// <summary>
        /// Journal Message type for Floor Locked
        /// </summary>
        public const string FloorLock = "JournalElevatorMessageFormatString_FloorLock";

        /// <summary>
        /// Journal Message type for Floor Unlocked
        /// </summary>
        public const string FloorUnlock = "JournalElevatorMessageFormatString_FloorUnlock";

        /// <summary>
        /// Journal Message type for Floor Normal 
        /// </summary>
        public const string FloorNormal = "JournalElevatorMessageFormatString_FloorNormal";

        /// <summary>
        /// Journal Message type for Floor Status Message Format, Object Status
        /// </summary>
        public const string FloorStatusMessageFormat = "Floor '{0}' is {1}";

        /// <summary>
        /// Journal Message Id for Floor Status (Message Format with two tags, Object and Status)
        /// </summary>
        public const int FloorStatusMessageId = 10003;

        /// <summary>
        /// Journal Message type for pin code
        /// </summary>
        public const string PinCodeMessage = "JournalElevatorMessageFormatString_PinCodeMessage_Admitted";

        /// <summary>
        /// Journal Message type for Pin Code admitted Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormat = "'{0}' is admitted at {1}";

        /// <summary>
        /// Journal Message Id for pin code admitted (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageMessageId = 10004;


        /// <summary>
        ///  Journal Message type for pin code rejected
        /// </summary>
        public const string PinCodeMessageRejected = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected";

        /// <summary>
        /// Journal Message type for Pin Code rejected Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormatRejected = "'{0}' is rejected at {1}";

        /// <summary>
        /// Journal Message Id for pin code rejected (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedMessageId = 10005;


        /// <summary>
        ///  Journal Message type for pin code unknown pin entry
        /// </summary>
        public const string PinCodeMessageUnknownPinEntry = "JournalElevatorMessageFormatString_PinCodeMessage_UnknownPinEntry";

        /// <summary>
        /// Journal Message type for unknown pin code Message Format, Location
        /// </summary>
        public const string PinCodeMessageFormatUnknownPinEntry = "Unknown user pin entry occured at {0} ";

        /// <summary>
        /// Journal Message Id for unknown pin entry (Message Format with one tag, Location)
        /// </summary>
        public const int PinCodeMessageUnknownPinEntryMessageId = 10006;


        /// <summary>
        ///  Journal Message type for pin code rejected clearance
        /// </summary>
        public const string PinCodeMessageRejectedClearance = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Clearance";

        /// <summary>
        /// Journal Message type for Pin Code rejected clearance Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormatRejectedClearance = "'{0}' is rejected at {1} as no matching clearance found for the user.";

        /// <summary>
        /// Journal Message Id for pin code rejected clearance (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedMessageIdClearance = 10007;


        /// <summary>
        ///  Journal Message type for pin code rejected schedule
        /// </summary>
        public const string PinCodeMessageRejectedSchedule = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Schedule";

        /// <summary>
        /// Journal Message type for Rejected Schedule Message Format
        /// </summary>
        public const string PinCodeMessageFormatRejectedSchedule = "'{0}' is rejected at {1} as no active clearance found for the user.";

        /// <summary>
        /// Journal Message Id for pin code rejected schedule (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedScheduleMessageId = 10008;


        /// <summary>
        ///  Journal Message type for pin code rejected credential
        /// </summary>
        public const string PinCodeMessageRejectedCredential = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Credential";

        /// <summary>
        /// Journal Message type for credential rejection Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormatRejectedCredential = "'{0}' is rejected at {1} as no active credential found for the user.";

        /// <summary>
        /// Journal Message Id for pin code rejected credential (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedCredentialMessageId = 10009;




        /// <summary>
        ///  Journal Message type for pin code rejected credential stolen
        /// </summary>
        public const string PinCodeMessageRejectedCredentialStolen = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialStolen";     

        /// <summary>
        /// Journal Message type for stolen credential rejection Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormatRejectedCredentialStolen = "Rejected (Stolen) '{0}' at {1}.";

        /// <summary>
        /// Journal Message Id for pin code rejected credential stolen (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedCredentialStolenMessageId = 10010;





        /// <summary>
        ///  Journal Message type for pin code rejected credential lost
        /// </summary>
        public const string PinCodeMessageRejectedCredentialLost = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialLost";

        /// <summary>
        /// Journal Message type for lost credential rejection Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormatRejectedCredentialLost = "Rejected (Lost) '{0}' at {1}.";

        /// <summary>
        /// Journal Message Id for pin code rejected credential lost (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedCredentialLostMessageId = 10011;





        /// <summary>
        ///  Journal Message type for pin code rejected credential disabled
        /// </summary>
        public const string PinCodeMessageRejectedCredentialDisabled = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabled";
        
        /// <summary>
        /// Journal Message type for disabled credential rejection Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormatRejectedCredentialDisabled = "Rejected (Card disabled) '{0}' at {1}.";

        /// <summary>
        /// Journal Message Id for pin code rejected credential disabled (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedCredentialDisabledMessageId = 10012;







        /// <summary>
        ///  Journal Message type for pin code rejected credential disabled by inactivity
        /// </summary>
        public const string PinCodeMessageRejectedCredentialDisabledByInactivity = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabledByInactivity";       

        /// <summary>
        /// Journal Message type for credential disabled by inactivity rejection Message Format, Primary and Secondary Object
        /// </summary>
        public const string PinCodeMessageFormatRejectedCredentialDisabledByInactivity = "Rejected (Disabled by inactivity) '{0}'  at {1}.";

        /// <summary>
        /// Journal Message Id for pin code rejected credential disabled by inactivity (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedCredentialDisabledByInactivityMessageId = 10013;






        /// <summary>
        ///  Journal Message type for pin code rejected credential expired
        /// </summary>
        public const string PinCodeMessageRejectedCredentialExpired = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialExpired";

        /// <summary>
        /// Journal Message type for credential expired rejection
        /// </summary>
        public const string PinCodeMessageFormatRejectedCredentialExpired = "Rejected (Expired) '{0}'  at {1}.";

        /// <summary>
        /// Journal Message Id for pin code rejected credential expired (Message Format with two tags, Primary and Secondary Object)
        /// </summary>
        public const int PinCodeMessageRejectedCredentialExpiredMessageId = 10014;

        #endregion

    }
}
