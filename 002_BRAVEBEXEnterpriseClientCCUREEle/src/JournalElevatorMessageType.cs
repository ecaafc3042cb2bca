/*
 * Defines the elevator journal log type and the message formats that belong to it. One base class
 * holds every tag name, message key, default text and numeric id as constants. Each concrete
 * format class picks one group of those constants and returns it through four overrides:
 * MessageId, FormatKey, DefaultFormatString and MessageItemTags. JournalElevatorMessageType
 * reports JournalElevatorMessageFormat as its format base type, and every format class here
 * derives from that base. The classes hold no instance state and return the same constants on
 * every read. In each concrete class, the number of tags equals the number of distinct
 * placeholders in its default text.
 */
using System;
using System.Collections.Generic;
using LanneDex.NextGen.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;

namespace BRAVEBEX.Enterprise.Client.CCUREElevatorJournalMessageType
{
    /// <summary>
    /// Journal log type for elevator messages. Its name and resource overrides are computed from
    /// the runtime type, so a derived class reports its own name and its own assembly's resource
    /// base name without overriding them.
    /// </summary>
    public class JournalElevatorMessageType : JournalLogTypeBase
    {
        /// <summary>
        /// Returns the shared base of every format class in this file, not any single concrete
        /// format, so this one type stands for the whole family.
        /// </summary>
        public override Type FormatBaseType
        {
            get
            {
                return typeof(JournalElevatorMessageFormat);
            }
        }

        /// <summary>
        /// GetType() resolves the runtime type, so this instance yields
        /// "JournalElevatorMessageType". Renaming the class changes this value as well.
        /// </summary>
        public override string Name
        {
            get
            {
                return GetType().Name;
            }
        }

        /// <summary>
        /// Builds a resource base name from the assembly's simple name plus
        /// ".Properties.Resources". For an assembly named Foo, the result is
        /// "Foo.Properties.Resources".
        /// </summary>
        public override string ResourceName
        {
            get
            {
                // Uses the assembly of the runtime type, so moving the class, or a subclass, into
                // another assembly changes the result.
                return GetType().Assembly.GetName().Name + ".Properties.Resources";
            }
        }

        /// <summary>
        /// Sets up no state. Every value this type exposes comes from the property getters above.
        /// </summary>
        public JournalElevatorMessageType()
        {

        }
    }

    /// <summary>
    /// Base for all elevator journal formats. It holds only constants: tag names, plus groups of
    /// key, default text and id for each message. The concrete classes below each return one group.
    /// Ids run from 10001 to 10022, and no two groups share an id or a key string.
    /// </summary>
    public class JournalElevatorMessageFormat : MessageFormatBase
    {
        //Tags
        public const string TAG_Object = "Object";
        /// <summary>
        /// Each FormatTagData carries the quoted value, not the constant's name. Changing a value
        /// here changes the tag for every format class that uses that constant.
        /// </summary>
        public const string TAG_User = "User";
        public const string TAG_LandingNumber = "LandingNumber";
        public const string TAG_DateTime = "DateTime";
        public const string TAG_FloorSide = "FloorSide";
        /// <summary>
        /// The constant's name and its value differ: the tag string is "DOPID".
        /// </summary>
        public const string TAG_DopName = "DOPID";
        /// <summary>
        /// Here too the value differs from the name: the tag string is "FloorID".
        /// </summary>
        public const string TAG_FloorName = "FloorID";
        public const string TAG_TimeStamp = "TimeStamp";
        public const string TAG_SourceFloor = "SourceFloor";
        public const string TAG_DestinationFloor = "DestinationFloor";
        /// <summary>
        /// The tag string carried here is "ServingElevatorId", not the constant's name.
        /// </summary>
        public const string TAG_Elevator = "ServingElevatorId";
        public const string TAG_UserType = "UserType";
        /// <summary>
        /// The tag string carried here is "PinOperation".
        /// </summary>
        public const string TAG_Operation = "PinOperation";

        //when an ELEVADOR goes online
        public const string ElevatorOnline = "JournalElevatorMessageFormatString_ElevatorOnline";
        /// <summary>
        /// Read as a composite format string, an Object value of Car 1 gives 'Car 1' is Online. The
        /// text is identical to KioskOnlineFormat, so the two messages differ only by key and id.
        /// </summary>
        public const string ElevatorOnlineFormat = "'{0}' is Online";
        /// <summary>
        /// Each message group has its own id. A new group needs an id that no constant in this
        /// class already uses.
        /// </summary>
        public const Int32 ElevatorOnlineMessageId = 10001;

        //when an ELEVADOR goes offline
        public const string ElevatorOffline = "JournalElevatorMessageFormatString_ElevatorOffline";
        /// <summary>
        /// Has the same shape as the online text, with one placeholder. The offline class fills it
        /// from a single Object tag.
        /// </summary>
        public const string ElevatorOfflineFormat = "'{0}' is Offline";
        public const Int32 ElevatorOfflineMessageId = 10002;

        //when an ELEVADOR selects a landing
        public const string LandingSelection = "JournalElevatorMessageFormatString_LandingSelection";
        /// <summary>
        /// Uses three placeholders, {0}, {1} and {2}. Both landing selection classes list exactly
        /// three tags: User, LandingNumber and FloorSide.
        /// </summary>
        public const string LandingSelectionFormat = "'{0}' selected Landing {1} {2}";
        /// <summary>
        /// Belongs to the class in the legacy region. The non-legacy class with the same text uses
        /// LandingSelectionId instead.
        /// </summary>
        public const Int32 LandingSelectionMessageId = 10003;

        //when a KIOSK goes online
        public const string KioskOnline = "JournalElevatorMessageFormatString_KioskOnline";
        /// <summary>
        /// Identical text to ElevatorOnlineFormat. Only the key and the id 10004 mark a message as
        /// coming from a kiosk rather than an elevator.
        /// </summary>
        public const string KioskOnlineFormat = "'{0}' is Online";
        public const Int32 KioskOnlineMessageId = 10004;

        //when a KIOSK goes offline
        public const string KioskOffline = "JournalElevatorMessageFormatString_KioskOffline";
        /// <summary>
        /// Identical text to ElevatorOfflineFormat, told apart only by key and id.
        /// </summary>
        public const string KioskOfflineFormat = "'{0}' is Offline";
        public const Int32 KioskOfflineMessageId = 10005;

        //when an ELEVADOR selects a landing
        public const string LandingSelectionMessage = "JournalElevatorMessageFormatString_LandingSelectionMessage";
        /// <summary>
        /// Same text as LandingSelectionFormat, but under its own key and id 10006.
        /// </summary>
        public const string LandingSelectionFormatMessage = "'{0}' selected Landing {1} {2}";
        /// <summary>
        /// Lacks the MessageId suffix the other id constants use, yet it fills the same role for
        /// the non-legacy landing selection class.
        /// </summary>
        public const Int32 LandingSelectionId = 10006;


        //when an ELEVADOR selects a landing
        public const string LandingSelectionMessageByFloorName = "JournalElevatorMessageFormatString_LandingSelectionMessageByFloorName";
        /// <summary>
        /// The placeholders are out of reading order: {0} comes first, then {2} and {3}, with {1}
        /// at the end. The matching class supplies four tags, so all four indices have a value.
        /// </summary>
        public const string LandingSelectionMessageByFloorNameFormat = "User '{0}' selected {2}, {3} from Floor {1}.";
        public const Int32 LandingSelectionMessageByFloorNameId = 10007;                    

        //FloorLock State
        public const string FloorLock = "JournalElevatorMessageFormatString_FloorLock";
        /// <summary>
        /// The lock, unlock and normal floor texts each take one placeholder. Their classes fill it
        /// from the Object tag.
        /// </summary>
        public const string FloorLockFormat= "Floor '{0}' is secured";
        public const Int32 FloorLockMessageId = 10008;

        //FloorUnlock State
        public const string FloorUnlock = "JournalElevatorMessageFormatString_FloorUnlock";
        public const string FloorUnlockFormat = "Floor '{0}' is unsecured";
        public const Int32 FloorUnlockMessageId = 10009;


        //FLOOR NORMAL STATE
        public const string FloorNormal = "JournalElevatorMessageFormatString_FloorNormal";
        /// <summary>
        /// Completes the three floor state messages, with ids 10008 to 10010 in sequence.
        /// </summary>
        public const string FloorNormalFormat = "Floor '{0}' is normal";
        public const Int32 FloorNormalMessageId = 10010;

        #region Pin Code journal messages 

        //PINCODE ACCEPTED
        public const string PinCodeMessage = "JournalElevatorMessageFormatString_PinCodeMessage_Admitted";
        /// <summary>
        /// Has two placeholders. The admitted class and the rejection classes list their tags as
        /// User first, then Object.
        /// </summary>
        public const string PinCodeMessageFormat = "'{0}' is admitted at {1}";
        public const Int32 PinCodeMessageMessageId = 10011;

        //PINCODE REJECTED
        public const string PinCodeMessageRejected = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected";
        public const string PinCodeMessageFormatRejected = "'{0}' is rejected at {1}";
        public const Int32 PinCodeMessageRejectedMessageId = 10012;

        //PINCODE UNKNOWN PIN ENTRY
        public const string PinCodeMessageUnknownPinEntry = "JournalElevatorMessageFormatString_PinCodeMessage_UnknownPinEntry";
        /// <summary>
        /// Has only one placeholder, so its class lists only the Object tag and no User tag. The
        /// text ends with a trailing space.
        /// </summary>
        public const string PinCodeMessageFormatUnknownPinEntry = "Unknown user pin entry occured at {0} ";
        public const Int32 PinCodeMessageUnknownPinEntryMessageId = 10013;

        //PINCODE NO MATCHING CLEARANCE
        public const string PinCodeMessageRejectedClearance = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Clearance";
        /// <summary>
        /// Uses the same two placeholders as the plain rejected text, with the reason added as
        /// fixed trailing text.
        /// </summary>
        public const string PinCodeMessageFormatRejectedClearance = "'{0}' is rejected at {1} as no matching clearance found for the user.";
        public const Int32 PinCodeMessageRejectedMessageIdClearance = 10014;

        //PINCODE NO ACTIVE SCHEDULE
        public const string PinCodeMessageRejectedSchedule = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Schedule";
        public const string PinCodeMessageFormatRejectedSchedule = "'{0}' is rejected at {1} as no active clearance found for the user.";
        public const Int32 PinCodeMessageRejectedScheduleMessageId = 10015;

        //PINCODE NO ACTIVE CREDENTIAL
        public const string PinCodeMessageRejectedCredential = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Credential";
        public const string PinCodeMessageFormatRejectedCredential = "'{0}' is rejected at {1} as no active credential found for the user.";
        public const Int32 PinCodeMessageRejectedCredentialMessageId = 10016;

        //PINCODE STOLEN CREDENTIAL
        public const string PinCodeMessageRejectedCredentialStolen = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialStolen";
        /// <summary>
        /// The stolen, lost, disabled, inactivity and expired texts put the reason in parentheses
        /// first, then {0} and {1}.
        /// </summary>
        public const string PinCodeMessageFormatRejectedCredentialStolen = "Rejected (Stolen) '{0}' at {1}.";
        public const Int32 PinCodeMessageRejectedCredentialStolenMessageId = 10017;

        //PINCODE Lost CREDENTIAL
        public const string PinCodeMessageRejectedCredentialLost= "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialLost";
        public const string PinCodeMessageFormatRejectedCredentialLost= "Rejected (Lost) '{0}' at {1}.";
        public const Int32 PinCodeMessageRejectedCredentialLostMessageId = 10018;

        //PINCODE Disabled CREDENTIAL
        public const string PinCodeMessageRejectedCredentialDisabled = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabled";
        public const string PinCodeMessageFormatRejectedCredentialDisabled = "Rejected (Card disabled) '{0}' at {1}.";
        public const Int32 PinCodeMessageRejectedCredentialDisabledMessageId = 10019;

        //PINCODE Disabled By Inactivity CREDENTIAL
        public const string PinCodeMessageRejectedCredentialDisabledByInactivity = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabledByInactivity";
        public const string PinCodeMessageFormatRejectedCredentialDisabledByInactivity = "Rejected (Disabled by inactivity) '{0}'  at {1}.";
        public const Int32 PinCodeMessageRejectedCredentialDisabledByInactivityMessageId = 10020;

        //PINCODE  EXPIRED CREDENTIAL
        public const string PinCodeMessageRejectedCredentialExpired = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialExpired";
        public const string PinCodeMessageFormatRejectedCredentialExpired = "Rejected (Expired) '{0}'  at {1}.";
        public const Int32 PinCodeMessageRejectedCredentialExpiredMessageId = 10021;
        #endregion

        /// <summary>
        /// Unlike every other key here, this one does not start with
        /// JournalElevatorMessageFormatString_.
        /// </summary>
        public const string CardRejectedMessage = "CardRejectedMessageUnknown";
        public const string CardRejectedMessageFormat = "Rejected (Expired) '{0}'  at {1}.";
        /// <summary>
        /// The highest id defined in this class.
        /// </summary>
        public const Int32 CardRejectedMessageId = 10022;
    }

    #region Legacy message formats

    /// <summary>
    /// Legacy elevator-online format. It reports id 10001 and key ElevatorOnline, and fills its one
    /// placeholder from a single Object tag.
    /// </summary>
    public class JournalElevatorMessageFormatString_ElevatorOnline : JournalElevatorMessageFormat
    {
        /// <summary>
        /// Returns the shared constant rather than a literal, so the id lives in one place in the
        /// base class.
        /// </summary>
        public override Int32 MessageId
        {
            get
            {
                return ElevatorOnlineMessageId;
            }
        }

        /// <summary>
        /// The key string equals this class's own name, as it does for every concrete format class
        /// here. Renaming the class or the constant alone breaks that match.
        /// </summary>
        public override string FormatKey
        {
            get
            {
                return ElevatorOnline;
            }
        }

        /// <summary>
        /// Returns the base constant. Its single placeholder matches the one tag built below.
        /// </summary>
        public override string DefaultFormatString
        {
            get
            {
                return ElevatorOnlineFormat;
            }
        }

        /// <summary>
        /// Builds a new list and array on each read. A caller that changes the returned array
        /// therefore does not affect later reads.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Offline counterpart of the class above, with id 10002 and the same single Object tag.
    /// </summary>
    public class JournalElevatorMessageFormatString_ElevatorOffline : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return ElevatorOfflineMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return ElevatorOffline;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return ElevatorOfflineFormat;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Legacy landing selection format with id 10003. Its three tags cover the three placeholders
    /// in its text.
    /// </summary>
    public class JournalElevatorMessageFormatString_LandingSelection : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return LandingSelectionMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return LandingSelection;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return LandingSelectionFormat;
            }
        }

        /// <summary>
        /// Tags are added in the order User, LandingNumber, FloorSide. The non-legacy class below
        /// repeats this list exactly.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_LandingNumber, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    #endregion

    /// <summary>
    /// Non-legacy landing selection format. It has the same text and tags as the legacy class, but
    /// id 10006 and its own key, which are the only things that tell the two apart.
    /// </summary>
    public class JournalElevatorMessageFormatString_LandingSelectionMessage : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return LandingSelectionId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return LandingSelectionMessage;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return LandingSelectionFormatMessage;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_LandingNumber, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Kiosk online format with id 10004 and one Object tag. Its text is the same as the
    /// elevator-online text.
    /// </summary>
    public class JournalElevatorMessageFormatString_KioskOnline : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return KioskOnlineMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return KioskOnline;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return KioskOnlineFormat;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Kiosk offline format with id 10005 and one Object tag.
    /// </summary>
    public class JournalElevatorMessageFormatString_KioskOffline : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return KioskOfflineMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return KioskOffline;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return KioskOfflineFormat;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }

    /// <summary>
    /// Landing selection by floor name, with id 10007. It is the only format here with four tags.
    /// </summary>
    public class JournalElevatorMessageFormatString_LandingSelectionMessageByFloorName : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return LandingSelectionMessageByFloorNameId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return LandingSelectionMessageByFloorName;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return LandingSelectionMessageByFloorNameFormat;
            }
        }

        /// <summary>
        /// The list order is User, SourceFloor, DestinationFloor, FloorSide. The default text reads
        /// {0}, {2}, {3}, {1} from left to right, so a change to either side should be checked
        /// against the other.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }

    /// <summary>
    /// Floor lock format with id 10008. The Object tag fills the floor placeholder in "Floor '{0}'
    /// is secured".
    /// </summary>
    public class JournalElevatorMessageFormatString_FloorLock : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return FloorLockMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return FloorLock;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return FloorLockFormat;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Floor unlock format with id 10009 and the same single Object tag.
    /// </summary>
    public class JournalElevatorMessageFormatString_FloorUnlock : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return FloorUnlockMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return FloorUnlock;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return FloorUnlockFormat;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Floor normal format with id 10010 and the same single Object tag.
    /// </summary>
    public class JournalElevatorMessageFormatString_FloorNormal : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return FloorNormalMessageId;
            }
        }

        public override string FormatKey
        {
            get 
            {
                return FloorNormal;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return FloorNormalFormat;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }

    /// <summary>
    /// PIN admitted format with id 10011. It has two tags, User then Object, for the two
    /// placeholders.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Admitted : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return PinCodeMessageMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessage;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormat;
            }
        }

        /// <summary>
        /// The two-tag list here, User then Object, is repeated by every PIN rejection class below
        /// except the unknown-entry class.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// PIN rejected format with no stated reason, id 10012. Its tags are User then Object.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return PinCodeMessageRejectedMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejected;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejected;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Unknown PIN entry format with id 10013. It lists only the Object tag because its text has a
    /// single placeholder and names no user.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_UnknownPinEntry: JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return PinCodeMessageUnknownPinEntryMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessageUnknownPinEntry;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatUnknownPinEntry;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }

    /// <summary>
    /// Rejected for no matching clearance, id 10014. Its id constant places "Clearance" after
    /// MessageId, unlike the other rejection ids.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Clearance : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return PinCodeMessageRejectedMessageIdClearance;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedClearance;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejectedClearance;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Rejected for no active schedule, id 10015. Its tags are User then Object.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Schedule : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return PinCodeMessageRejectedScheduleMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedSchedule;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejectedSchedule;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Rejected for no active credential, id 10016. Its tags are User then Object.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Credential : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return PinCodeMessageRejectedCredentialMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedCredential;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejectedCredential;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Rejected as stolen, id 10017. The reason is fixed text, so the tags are still just User then
    /// Object.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialStolen : JournalElevatorMessageFormat
    {
        public override Int32 MessageId
        {
            get
            {
                return PinCodeMessageRejectedCredentialStolenMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedCredentialStolen;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejectedCredentialStolen;
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                //get the tags we want
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.All));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.All));

                return tags.ToArray();
            }
        }
    }
}
