using System;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    /// <summary>
    /// Journal log type that ties the VELDADEX elevator messages to their format base type and resource
    /// set. Each message is a subclass of JournalVeldadexElevatorMessageFormat, found through
    /// FormatBaseType.
    /// </summary>
    public class JournalVeldadexElevatorMessageType : JournalLogTypeBase
    {
        #region Public Properties
        /// <summary>
        /// Message classes are tied to this log type through this base type. A new message class
        /// must derive from JournalVeldadexElevatorMessageFormat or it will not be part of this log
        /// type.
        /// </summary>
        public override Type FormatBaseType { get { return typeof(JournalVeldadexElevatorMessageFormat); } }
        /// <summary>
        /// Uses the runtime type name, so a subclass of this type would report its own name.
        /// Renaming the class changes the name the journal sees.
        /// </summary>
        public override string Name { get { return GetType().Name; } }
        /// <summary>
        /// Built from the assembly name, so renaming the assembly or moving the Resources file out
        /// of the Properties folder changes where localized format strings are looked up. For an
        /// assembly named X this gives "X.Properties.Resources".
        /// </summary>
        public override string ResourceName { get { return GetType().Assembly.GetName().Name + ".Properties.Resources"; } }
        #endregion
    }

    /// <summary>
    /// Shared tag names, lookup keys, default texts and ids for every VELDADEX journal message. Each
    /// key string is the same as the name of the subclass that uses it (for example
    /// "JournalVeldadexElevatorMessageFormatString_7"), so a class rename and its key should change
    /// together. Ids run 901–918 and 921–932. Keys 19 and 20, and ids 919 and 920, are not defined
    /// here.
    /// </summary>
    public class JournalVeldadexElevatorMessageFormat : MessageFormatBase
    {
        #region Message Format Tags
        /// <summary>
        /// Tag names are the keys callers use to pass values into a message. Changing one of these
        /// strings breaks every caller that fills the tag by name.
        /// </summary>
        public const string TAG_Object = "Object";
        public const string TAG_User = "User";
        public const string TAG_LandingNumber = "LandingNumber";
        public const string TAG_DateTime = "DateTime";
        public const string TAG_FloorSide = "FloorSide";
        /// <summary>
        /// The constant name and its string differ ("DopName" vs "DOPID"). The string is what is
        /// matched, so keep it when renaming the constant.
        /// </summary>
        public const string TAG_DopName = "DOPID";
        /// <summary>
        /// The constant name and its string differ ("FloorName" vs "FloorID"). The string value is
        /// what is matched.
        /// </summary>
        public const string TAG_FloorName = "FloorID";
        public const string TAG_TimeStamp = "TimeStamp";
        public const string TAG_SourceFloor = "SourceFloor";
        public const string TAG_DestinationFloor = "DestinationFloor";
        /// <summary>
        /// The string value "ServingElevatorId" is the tag key, not the constant name.
        /// </summary>
        public const string TAG_Elevator = "ServingElevatorId";
        public const string TAG_UserType = "UserType";
        #endregion

        #region Message Format Default Values

        #region Elevator Access Message
        /// <summary>
        /// Message Id and Name of Elevator Online Message
        /// </summary>
        public const string ElevatorPrimaryOnline = "JournalVeldadexElevatorMessageFormatString_1";
        /// <summary>
        /// Message Format of Elevator Access Online Message
        /// </summary>
        public const string ElevatorPrimaryOnlineFormat = "'{0}' Destination Dispatch(ELI) Server A is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorPrimaryOnlineMessageId = 901;
        /// <summary>
        /// Message Id and Name of Elevator Offline Message
        /// </summary>
        public const string ElevatorPrimaryOffline = "JournalVeldadexElevatorMessageFormatString_2";
        /// <summary>
        /// Message Format of Elevator Access Offline Message
        /// </summary>
        public const string ElevatorPrimaryOfflineFormat = "'{0}' Destination Dispatch(ELI) Server A is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorPrimaryOfflineMessageId = 902;
        #endregion

        /// <summary>
        /// Message Id and Name of Elevator Online Message
        /// </summary>
        public const string ElevatorBackupOnline = "JournalVeldadexElevatorMessageFormatString_3";
        /// <summary>
        /// Message Format of Elevator Access Online Message
        /// </summary>
        public const string ElevatorBackupOnlineFormat = "'{0}' Destination Dispatch(ELI) Server B is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorBackupOnlineMessageId = 903;
        /// <summary>
        /// Message Id and Name of Elevator Offline Message
        /// </summary>
        public const string ElevatorBackupOffline = "JournalVeldadexElevatorMessageFormatString_4";
        /// <summary>
        /// Message Format of Elevator Access Offline Message
        /// </summary>
        public const string ElevatorBackupOfflineFormat = "'{0}' Destination Dispatch(ELI) Server B is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorBackupOfflineMessageId = 904;

        /// <summary>
        /// Message Id and Name of Elevator Illegal DOP Message
        /// </summary>
        public const string ElevatorIllegalDOP = "JournalVeldadexElevatorMessageFormatString_5";
        /// <summary>
        /// Message Format of Elevator Access Illegal DOP ID Message
        /// </summary>
        public const string ElevatorIllegalDOPFormat = "Dop: {0} is illegal on '{1}'";
        /// <summary>
        /// Message Id of Journal Message for Elevator Illegal DOP
        /// </summary>
        public const int ElevatorIllegalDopID = 905;

        /// <summary>
        /// Message Id and Name of Elevator FLoor ID Message
        /// </summary>
        public const string ElevatorIllegalFloor = "JournalVeldadexElevatorMessageFormatString_6";
        /// <summary>
        /// Message Format of Elevator Access Illegal Floor ID Message
        /// </summary>
        public const string ElevatorIllegalFloorFormat = "Dop Floor: {0} is illegal on '{1}'";
        /// <summary>
        /// Message Id of Journal Message for Elevator Illegal Floor
        /// </summary>
        public const int ElevatorIllegalFloorID = 906;

        /// <summary>
        /// Message Id and Name of Landing Selection Message
        /// </summary>
        public const string VeldadexLandingSelectionMessage = "JournalVeldadexElevatorMessageFormatString_7";
        /// <summary>
        /// Message Format of Landing Selection Message
        /// </summary>
        public const string VeldadexLandingSelectionFormatMessage = "User '{0}' selected Floor #{2}, {3} from Floor {1}.";
        /// <summary>
        /// Message Id for Landing Selection Message
        /// </summary>
        public const int VeldadexLandingSelectionId = 907;
        /// <summary>
        /// Message Id and Name of Landing Selection Timed-Out Message
        /// </summary>
        public const string LandingSelectionTimedOut = "JournalVeldadexElevatorMessageFormatString_8";
        /// <summary>
        /// Message Format of Landing Selection Timed- out Message
        /// </summary>
        public const string LandingSelectionTimedOutFormatMessage = "VELDADEX Elevator dispatch call is  timed-out for User '{0}' from {1}";
        /// <summary>
        /// Message Id for Landing Selection Timed-Out Message
        /// </summary>
        public const int LandingSelectionTimedOutId = 908;

        /// <summary>
        /// Message Id and Name of Landing Selection Message for COP With Elevator Name
        /// </summary>
        public const string VeldadexCopLandingSelectionMessageByElevatorName = "JournalVeldadexElevatorMessageFormatString_9";
        /// <summary>
        /// Message Format of Landing Selection Message for COP With Elevator Name
        /// </summary>
        public const string VeldadexCopLandingSelectionMessageByElevatorNameFormat = "User '{0}' selected {2}, {3} from Elevator {1}.";
        /// <summary>
        /// Message Id for Landing Selection Message for COP With Elevator Name
        /// </summary>
        public const int VeldadexCopLandingSelectionMessageByElevatorNameId = 909;

        /// <summary>
        /// Message Id and Name of Landing Selection by COP
        /// </summary>
        public const string VeldadexCopLandingSelectionMessage = "JournalVeldadexElevatorMessageFormatString_10";
        /// <summary>
        /// Message Format of Landing Selection by COP
        /// </summary>
        public const string VeldadexCopLandingSelectionFormatMessage = "User '{0}' selected Floor #{2}, {3} from Elevator {1}.";
        /// <summary>
        /// Message Id for Landing Selection by COP
        /// </summary>
        public const int VeldadexCopLandingSelectionId = 910;

        #region Elevator Direct Access Message
        /// <summary>
        /// Message Id and Name of Elevator Online Message
        /// </summary>
        public const string ElevatorDirectAccessPrimaryOnline = "JournalVeldadexElevatorMessageFormatString_11";
        /// <summary>
        /// Message Format of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessPrimaryOnlineFormat = "'{0}' Elevator Direct Access(RCGIF) Server A is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorDirectAccessPrimaryOnlineMessageId = 911;
        /// <summary>
        /// Message Id and Name of Elevator Online Message
        /// </summary>
        public const string ElevatorDirectAccessBackupOnline = "JournalVeldadexElevatorMessageFormatString_12";
        /// <summary>
        /// Message Format of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessBackupOnlineFormat = "'{0}' Elevator Direct Access(RCGIF) Server B is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorDirectAccessBackupOnlineMessageId = 912;
        /// <summary>
        /// Message Id and Name of Elevator Offline Message
        /// </summary>
        public const string ElevatorDirectAccessPrimaryOffline = "JournalVeldadexElevatorMessageFormatString_13";
        /// <summary>
        /// Message Format of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessPrimaryOfflineFormat = "'{0}' Elevator Direct Access(RCGIF) Server A is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorDirectAccessPrimaryOfflineMessageId = 913;
        /// <summary>
        /// Message Id and Name of Elevator Offline Message
        /// </summary>
        public const string ElevatorDirectAccessBackupOffline = "JournalVeldadexElevatorMessageFormatString_14";
        /// <summary>
        /// Message Format of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessBackupOfflineFormat = "'{0}' Elevator Direct Access(RCGIF) Server B is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorDirectAccessBackupOfflineMessageId = 914;
        #endregion

        /// <summary>
        /// Message Id and Name of Elevator Transportation Message
        /// </summary>
        public const string VeldadexTransportationMessage = "JournalVeldadexElevatorMessageFormatString_15";
        /// <summary>
        /// Message Format of Elevator Transportation Message
        /// </summary>
        public const string VeldadexTransportationFormatMessage = "Elevator {1} is dispatched for User '{0}' (Call Type {2}) and is directed toward Floor {3}, {4}.";
        /// <summary>
        /// Message Id for Elevator Transportation Message
        /// </summary>
        public const int VeldadexTransportationMessageId = 915;

        /// <summary>
        ///  Message Id and Name of Elevator Transportation Respond Message
        /// </summary>
        public const string VeldadexTransportationResponseMessage = "JournalVeldadexElevatorMessageFormatString_16";
        /// <summary>
        /// Message Format of Elevator Transportation Respond Messagee
        /// </summary>
        public const string VeldadexTransportationResponseFormatMessage = "Response from VELDADEX Elevator Direct Access for User '{0}': {1}.";
        /// <summary>
        /// Message Id for Elevator Transportation Respond Message
        /// </summary>
        public const int VeldadexTransportationResponseMessageId = 916;

        /// <summary>
        /// Message Id and Name of VELDADEX Server Component Message
        /// </summary>
        public const string VeldadexServerComponentMessage = "JournalVeldadexElevatorMessageFormatString_17";
        /// <summary>
        /// Message Format of VELDADEX Server Component Message
        /// </summary>
        public const string VeldadexServerComponentFormatMessage = "VELDADEX Server Component Initializing.";
        /// <summary>
        /// Message Id for VELDADEX Server Component Message
        /// </summary>
        public const int VeldadexServerComponentMessageId = 917;

        /// <summary>
        /// Message Id and Name of VELDADEX Server Component Initialized Message
        /// </summary>
        public const string VeldadexServerComponentInitializedMessage = "JournalVeldadexElevatorMessageFormatString_18";
        /// <summary>
        /// Message Format of VELDADEX Server Component Initialized Message
        /// </summary>
        public const string VeldadexServerComponentInitializedFormatMessage = "VELDADEX Server Component initialized successfully.";
        /// <summary>
        /// Message Id for VELDADEX Server Component Initialized Message
        /// </summary>
        public const int VeldadexServerComponentInitializedMessageId = 918;

        #region Server C to E Journals
        /// <summary>
        /// Message Id and Name of Elevator Online Message
        /// </summary>
        public const string ElevatorServerCOnline = "JournalVeldadexElevatorMessageFormatString_21";
        /// <summary>
        /// Message Format of Elevator Access Online Message
        /// </summary>
        public const string ElevatorServerCOnlineFormat = "'{0}' Destination Dispatch(ELI) Server C is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorServerCOnlineMessageId = 921;
        /// <summary>
        /// Message Id and Name of Elevator Offline Message
        /// </summary>
        public const string ElevatorServerCOffline = "JournalVeldadexElevatorMessageFormatString_22";
        /// <summary>
        /// Message Format of Elevator Access Offline Message
        /// </summary>
        public const string ElevatorSeverCOfflineFormat = "'{0}' Destination Dispatch(ELI) Server C is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorSeverCOfflineMessageId = 922;

        /// <summary>
        /// Message Id and Name of Elevator Online Message
        /// </summary>
        public const string ElevatorServerDOnline = "JournalVeldadexElevatorMessageFormatString_23";
        /// <summary>
        /// Message Format of Elevator Access Online Message
        /// </summary>
        public const string ElevatorServerDOnlineFormat = "'{0}' Destination Dispatch(ELI) Server D is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorServerDOnlineMessageId = 923;
        /// <summary>
        /// Message Id and Name of Elevator Offline Message
        /// </summary>
        public const string ElevatorServerDOffline = "JournalVeldadexElevatorMessageFormatString_24";
        /// <summary>
        /// Message Format of Elevator Access Offline Message
        /// </summary>
        public const string ElevatorServerDOfflineFormat = "'{0}' Destination Dispatch(ELI) Server D is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorServerDOfflineMessageId = 924;

        /// <summary>
        /// Message Id and Name of Elevator Online Message
        /// </summary>
        public const string ElevatorServerEOnline = "JournalVeldadexElevatorMessageFormatString_25";
        /// <summary>
        /// Message Format of Elevator Access Online Message
        /// </summary>
        public const string ElevatorServerEOnlineFormat = "'{0}' Destination Dispatch(ELI) Server E is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorServerEOnlineMessageId = 925;
        /// <summary>
        /// Message Id and Name of Elevator Offline Message
        /// </summary>
        public const string ElevatorServerEOffline = "JournalVeldadexElevatorMessageFormatString_26";
        /// <summary>
        /// Message Format of Elevator Access Offline Message
        /// </summary>
        public const string ElevatorServerEOfflineFormat = "'{0}' Destination Dispatch(ELI) Server E is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorServerEOfflineMessageId = 926;

        /// <summary>
        /// Message Id and Name of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessServerCOnline = "JournalVeldadexElevatorMessageFormatString_27";
        /// <summary>
        /// Message Format of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessServerCOnlineFormat = "'{0}' Elevator Direct Access(RCGIF) Server C is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorDirectAccessServerCOnlineMessageId = 927;
        /// <summary>
        /// Message Id and Name of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessServerCOffline = "JournalVeldadexElevatorMessageFormatString_28";
        /// <summary>
        /// Message Format of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessServerCOfflineFormat = "'{0}' Elevator Direct Access(RCGIF) Server C is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorDirectAccessServerCOfflineMessageId = 928;

        /// <summary>
        /// Message Id and Name of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessServerDOnline = "JournalVeldadexElevatorMessageFormatString_29";
        /// <summary>
        /// Message Format of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessServerDOnlineFormat = "'{0}' Elevator Direct Access(RCGIF) Server D is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorDirectAccessServerDOnlineMessageId = 929;
        /// <summary>
        /// Message Id and Name of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessServerDOffline = "JournalVeldadexElevatorMessageFormatString_30";
        /// <summary>
        /// Message Format of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessServerDOfflineFormat = "'{0}' Elevator Direct Access(RCGIF) Server D is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorDirectAccessServerDOfflineMessageId = 930;

        /// <summary>
        /// Message Id and Name of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessServerEOnline = "JournalVeldadexElevatorMessageFormatString_31";
        /// <summary>
        /// Message Format of Elevator Direct Access Online Message
        /// </summary>
        public const string ElevatorDirectAccessServerEOnlineFormat = "'{0}' Elevator Direct Access(RCGIF) Server E is Online";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Online
        /// </summary>
        public const int ElevatorDirectAccessServerEOnlineMessageId = 931;
        /// <summary>
        /// Message Id and Name of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessServerEOffline = "JournalVeldadexElevatorMessageFormatString_32";
        /// <summary>
        /// Message Format of Elevator Direct Access Offline Message
        /// </summary>
        public const string ElevatorDirectAccessServerEOfflineFormat = "'{0}' Elevator Direct Access(RCGIF) Server E is Offline";
        /// <summary>
        /// Message Id of Journal Message for Elevator Access Offline
        /// </summary>
        public const int ElevatorDirectAccessServerEOfflineMessageId = 932;
        #endregion
        #endregion
    }

    #region Message Format Overrides
    // 901
    public class JournalVeldadexElevatorMessageFormatString_1 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 901, server A of the destination dispatch link coming online. Its id, key and
        /// default text must stay paired with each other and with the class name, since the key
        /// names this class.
        /// </summary>
        public override int MessageId { get { return ElevatorPrimaryOnlineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorPrimaryOnline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorPrimaryOnlineFormat; } }
        /// <summary>
        /// A new list and array are built on every read, so callers get their own array each time.
        /// The list position of each tag matches the placeholder index in the default text.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // The only tag, so it fills {0} in "'{0}' Destination Dispatch(ELI) Server A is
                // Online".
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 911
    public class JournalVeldadexElevatorMessageFormatString_11 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 911, server A of the direct access link coming online. It shares the single-tag
        /// layout of the ELI online and offline messages.
        /// </summary>
        public override int MessageId { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOnlineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOnline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOnlineFormat; } }
        /// <summary>
        /// Tag position matches the placeholder index. With one tag, only {0} is filled.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Fills {0}, the quoted name in front of "Elevator Direct Access(RCGIF) Server A
                // is Online".
                tags.Add(new FormatTagData(JournalVeldadexElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 913
    public class JournalVeldadexElevatorMessageFormatString_13 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 913, server A of the direct access link going offline.
        /// </summary>
        public override int MessageId { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOfflineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOffline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOfflineFormat; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Fills {0} in the offline text. A second placeholder added to the default text
                // would need a second tag here.
                tags.Add(new FormatTagData(JournalVeldadexElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 912

    public class JournalVeldadexElevatorMessageFormatString_12 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 912, server B of the direct access link coming online.
        /// </summary>
        public override int MessageId { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOnlineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOnline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOnlineFormat; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Fills {0}, the quoted name in the server B online text.
                tags.Add(new FormatTagData(JournalVeldadexElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 914

    public class JournalVeldadexElevatorMessageFormatString_14 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 914, server B of the direct access link going offline.
        /// </summary>
        public override int MessageId { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOfflineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOffline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOfflineFormat; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Fills {0}, the quoted name in the server B offline text.
                tags.Add(new FormatTagData(JournalVeldadexElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 903
    public class JournalVeldadexElevatorMessageFormatString_3 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 903, server B of the destination dispatch link coming online.
        /// </summary>
        public override int MessageId { get { return ElevatorBackupOnlineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorBackupOnline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorBackupOnlineFormat; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Fills {0} in "'{0}' Destination Dispatch(ELI) Server B is Online".
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 902
    public class JournalVeldadexElevatorMessageFormatString_2 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 902, server A of the destination dispatch link going offline.
        /// </summary>
        public override int MessageId { get { return ElevatorPrimaryOfflineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorPrimaryOffline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorPrimaryOfflineFormat; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Fills {0} in the server A offline text.
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 904
    public class JournalVeldadexElevatorMessageFormatString_4 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 904, server B of the destination dispatch link going offline.
        /// </summary>
        public override int MessageId { get { return ElevatorBackupOfflineMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorBackupOffline; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorBackupOfflineFormat; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Fills {0} in the server B offline text.
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 907
    public class JournalVeldadexElevatorMessageFormatString_7 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 907, a floor selected by a user. The default text uses its placeholders out of
        /// order, so the tag order below sets which value lands where.
        /// </summary>
        public override int MessageId { get { return VeldadexLandingSelectionId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.VeldadexLandingSelectionMessage; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.VeldadexLandingSelectionFormatMessage; } }
        /// <summary>
        /// Order is {0}=User, {1}=SourceFloor, {2}=DestinationFloor, {3}=FloorSide. With User "A",
        /// source 1, destination 5 and side "Front", the text reads "User 'A' selected Floor #5,
        /// Front from Floor 1."
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Position 0: the user name quoted in the text.
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.Station));
                // Position 1: printed after "from Floor", at the end of the text.
                tags.Add(new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.Station));
                // Position 2: printed after "Floor #".
                tags.Add(new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.Station));
                // Position 3: printed right after the destination floor.
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.Station));
                return tags.ToArray();
            }
        }
    }

    // 915
    public class JournalVeldadexElevatorMessageFormatString_15 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 915, a car dispatched for a user. It has five tags, the most of any message
        /// here.
        /// </summary>
        public override int MessageId { get { return VeldadexTransportationMessageId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.VeldadexTransportationMessage; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.VeldadexTransportationFormatMessage; } }
        /// <summary>
        /// Order is {0}=User, {1}=ServingElevatorId, {2}=UserType, {3}=DestinationFloor,
        /// {4}=FloorSide. The text puts the elevator ahead of the user, so changing the list order
        /// moves values into the wrong slots.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.Station));
                // Position 1: the elevator named first in the text.
                tags.Add(new FormatTagData(TAG_Elevator, LogFormatTranslationOptions.Station));
                // Position 2: shown as the call type in parentheses.
                tags.Add(new FormatTagData(TAG_UserType, LogFormatTranslationOptions.Station));
                tags.Add(new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.Station));
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.Station));
                return tags.ToArray();
            }
        }
    }

    // 905
    public class JournalVeldadexElevatorMessageFormatString_5 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 905, a panel reported as illegal.
        /// </summary>
        public override int MessageId { get { return ElevatorIllegalDopID; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorIllegalDOP; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorIllegalDOPFormat; } }
        /// <summary>
        /// Order is {0}=DOPID, then {1}=Object, matching "Dop: {0} is illegal on '{1}'".
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                // Position 0: the panel id. It comes ahead of Object here, unlike the single-tag
                // messages where Object is {0}.
                tags.Add(new FormatTagData(TAG_DopName, LogFormatTranslationOptions.Station));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 906
    public class JournalVeldadexElevatorMessageFormatString_6 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 906, a panel floor reported as illegal.
        /// </summary>
        public override int MessageId { get { return ElevatorIllegalFloorID; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.ElevatorIllegalFloor; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.ElevatorIllegalFloorFormat; } }
        /// <summary>
        /// Order is {0}=FloorID, then {1}=Object, matching "Dop Floor: {0} is illegal on '{1}'".
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_FloorName, LogFormatTranslationOptions.Station));
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.Station));
                return tags.ToArray();
            }
        }
    }

    // 908
    public class JournalVeldadexElevatorMessageFormatString_8 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 908, a dispatch call that timed out.
        /// </summary>
        public override int MessageId { get { return LandingSelectionTimedOutId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.LandingSelectionTimedOut; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.LandingSelectionTimedOutFormatMessage; } }
        /// <summary>
        /// Order is {0}=User, then {1}=FloorID, the floor printed after "from".
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.Station));
                tags.Add(new FormatTagData(TAG_FloorName, LogFormatTranslationOptions.Station));

                return tags.ToArray();
            }
        }
    }

    // 909 
    public class JournalVeldadexElevatorMessageFormatString_9 : JournalVeldadexElevatorMessageFormat
    {
        /// <summary>
        /// Message 909, a selection made from a car with the elevator named. This class reuses the
        /// same four tags in the same order as message 907.
        /// </summary>
        public override int MessageId { get { return VeldadexCopLandingSelectionMessageByElevatorNameId; } }
        public override string FormatKey { get { return JournalVeldadexElevatorMessageFormat.VeldadexCopLandingSelectionMessageByElevatorName; } }
        public override string DefaultFormatString { get { return JournalVeldadexElevatorMessageFormat.VeldadexCopLandingSelectionMessageByElevatorNameFormat; } }
        /// <summary>
        /// Positions are {0}=User, {1}=SourceFloor, {2}=DestinationFloor, {3}=FloorSide. In this
        /// default text, {1} is the value printed after "from Elevator".
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.Station));
                // Position 1: the value printed after "from Elevator" in this message's text.
                tags.Add(new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.Station));
                tags.Add(new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.Station));
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.Station));
                return tags.ToArray();
            }
        }
    }
    #endregion
}
