namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Shared;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Journal log type for the Jalvaro journal messages. The message formats below derive from
    /// the type returned by FormatBaseType.
    /// </summary>
    public class JournalJalvaroMessageType : JournalLogTypeBase
    {
        /// <summary>
        /// Points the journal framework at the common base class of every Jalvaro message format
        /// in this file.
        /// </summary>
        public override Type FormatBaseType
        {
            get
            {
                return typeof(JournalJalvaroMessageFormat);
            }
        }

        /// <summary>
        /// Uses the runtime type, so a subclass reports its own class name rather than
        /// "JournalJalvaroMessageType".
        /// </summary>
        public override string Name
        {
            get
            {
                return base.GetType().Name;
            }
        }

        /// <summary>
        /// Built from the assembly name. For an assembly named "X" this yields
        /// "X.Properties.Resources", so the resources class has to stay at that path.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return (base.GetType().Assembly.GetName().Name + ".Properties.Resources");
            }
        }
    }

    /// <summary>
    /// Holds the format keys, default texts, message ids and tag names shared by all Jalvaro
    /// formats. Each derived class picks one key, text and id. The ids are ints written in hex or
    /// decimal; 0xdd is 221 and 0xff would be 255.
    /// </summary>
    public class JournalJalvaroMessageFormat : MessageFormatBase
    {
        /// <summary>
        /// Each format key is a plain string constant. Callers compare against the value, so
        /// renaming the constant is harmless but changing the text is not.
        /// </summary>
        public const string Online = "JournalJalvaroMessageFormatOnline";
        /// <summary>
        /// The text puts placeholder {1} before {0}, so the argument order differs from the order
        /// in which the values are printed.
        /// </summary>
        public const string OnlineFormat = "'{1}'  '{0}' is online ";
        /// <summary>
        /// 0xdd is 221. Offline (0xde, 222), SyncMsg (0xdf, 223) and CallType (0xe0, 224) follow in
        /// sequence.
        /// </summary>
        public const int OnlineId = 0xdd;
        /// <summary>
        /// The Name Tag Of Object.
        /// </summary>
        public const string TagObject = "Object";
        /// <summary>
        /// The Name Tag Of User.
        /// </summary>
        public const string TagUser = "User";
        /// <summary>
        /// The Name Tag Of DateTime.
        /// </summary>
        public const string TagDateTime = "DateTime";


        /// <summary>
        /// Same layout as the online text: {1} is printed first, then {0}.
        /// </summary>
        public const string Offline = "JournalJalvaroMessageFormatOffline";
        public const string OfflineFormat = "'{1}'  '{0}' is Offline";
        public const int OfflineId = 0xde;
        public const string SyncMsg = "JournalJalvaroMessageFormatSyncMsg";
        /// <summary>
        /// {0} and {1} line up with the two tags of the sync format, which are the sync type and
        /// the object.
        /// </summary>
        public const string SyncMsgFormat = "Personnel records '{0}' for '{1}'";
        public const int SyncMsgId = 0xdf;
        public const string CallType = "JournalJalvaroMessageFormatCallType";
        /// <summary>
        /// The four placeholders {0} to {3} match the four tags of the call type format.
        /// </summary>
        public const string CallTypeFormat = "'{0}' belongs to call type '{1}' swiped at terminal '{2}'; Port > '{3}'";
        public const int CallTypeId = 0xe0;
        public const string CallTypeDirectCall = "JournalJalvaroMessageFormatCallTypeDirectCall";
        /// <summary>
        /// This extends the call type text with a destination floor, so the port moves from {3} to
        /// {4}.
        /// </summary>
        public const string CallTypeDirectCallFormat = "'{0}' belongs to call type '{1}' swiped at terminal '{2}' dispatched to destination floor '{3}'; Port > '{4}'";
        /// <summary>
        /// 0x108 is 264. It lies outside the 0xdd to 0xff range that most other ids here use.
        /// </summary>
        public const int CallTypeDirectCallId = 0x108;
        /// <summary>
        /// The Name Tag Of SyncType.
        /// </summary>
        public const string TagSyncType = "SyncType";
        /// <summary>
        /// Name Tag Of CallType.
        /// </summary>
        public const string TagCallType = "CallType";
        /// <summary>
        /// Name Tag Of StateCode.
        /// </summary>
        public const string TagStateCode = "StateCode";
        /// <summary>
        /// The Name Of Port.
        /// </summary>
        public const string TagPortNumber = "PortNumber";
        /// <summary>
        /// The Name Tag Of Card Admit Message.
        /// </summary>
        public const string TagCardAdmit = "CardAdmitmsg";

        /// <summary>
        /// The Name Of A Primary Object.
        /// </summary>
        public const string TagPrimaryObjectName = "PrimaryDsoObjectName";
        /// <summary>
        /// The Name Of A Secondary Object.
        /// </summary>
        public const string TagSecondaryObjectName = "SecondaryDsoObjectName";

        /// <summary>
        /// The key text is the same as the constant's name, so the name can be used directly as the
        /// lookup key.
        /// </summary>
        public const string JournalJalvaroMessageFormatCardReject = "JournalJalvaroMessageFormatCardReject";
        /// <summary>
        /// The two placeholders '{1}''{2}' are written with no separator between them.
        /// </summary>
        public const string CardRejectTypeFormat = "Failed Car Allocation '{0}' at '{1}''{2}'";
        /// <summary>
        /// 0xe2 is 226.
        /// </summary>
        public const int CardRejectTypeID = 0xe2;

        public const string JournalJalvaroMessageFormatFAWithPersonnelName = "JournalJalvaroMessageFormatFAWithPersonnelName";
        public const string FAWithPersonnelNameTypeFormat = "Failed Car Allocation '{0}' at '{1}''{2}'";
        /// <summary>
        /// Written in decimal. 232 is 0xe8.
        /// </summary>
        public const int FAWithPersonnelNameTypeID = 232;
        /// <summary>
        /// Card Reject Message Module Name.
        /// </summary>
        public const string CardRejectwithOutPersonnelmsg = "JournalJalvaroMessageFormatCardRejectwithoutPersonnel";
        /// <summary>
        /// Card Reject Message without personnel Format.
        /// </summary>
        public const string CardRejectwithOutPersonnelTypeFormat = "Rejected at '{0}',Origen: {1}, Destino:' {2}' '({3})'";
        /// <summary>
        /// Card Reject Message Module Type ID.
        /// </summary>
        public const int CardRejectwithOutPersonnelTypeID = 0xe3;
        /// <summary>
        /// Tage name for personnel object.
        /// </summary>
        public const string TagPersonnel = "Object";
        /// <summary>
        /// Tage name for attribute Action.
        /// </summary>
        public const string TagAction = "Action";
        /// <summary>
        /// Tage name for personnelDto attribute for Credential.
        /// </summary>
        public const string TagCredential = "Credential";
        /// <summary>
        /// Tage name for personnelDto attribute for Origin.
        /// </summary>
        public const string TagOrigin = "Origin";
        /// <summary>
        /// Tage name for personnelDto attribute for Destination.
        /// </summary>
        public const string TagDestination = "Destination";
        /// <summary>
        /// Tage name for minor action and major action.
        /// </summary>
        public const string TagActionattributes = "Actionattributes";
        /// <summary>
        /// FailedCarAllocation Module Name.
        /// </summary>
        public const string FaildCarAllocationWithOutDestinationmsg = "JournalJalvaroMessageFormatFCAWithOutDestination";

        /// <summary>
        /// FailedCarAllocationType Format.
        /// </summary>
        public const string FaildCarAllocationWithOutDestinationTypeFormat = "Rejected at '{0}',Origen: '{1}', '({2})'";
        /// <summary>
        /// 0xe4 is 228.
        /// </summary>
        public const int FaildCarAllocationWithOutDestinationTypeID = 0xe4;
        /// <summary>
        /// Tage name for Elevator.
        /// </summary>
        public const string TagElavatorname = "Elavatorname";
        /// <summary>
        /// Failed Car Allocation Message Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFCAwithoutPersonnel = "JournalJalvaroMessageFormatFCAwithoutPersonnel";
        /// <summary>
        /// Failed Car Allocation Message without personnel and destination Format.
        /// </summary>
        public const string FCAwithoutPersonnelTypeFormat = "Failed Car Allocation  Number '{0}' at '{1}',('{2}')";
        /// <summary>
        /// Failed Car Allocation Message Module Type ID.
        /// </summary>
        public const int FCAwithoutPersonnelTypeID = 0xe5;
        /// <summary>
        /// Tage name for personnelDto attribute for Numbers.
        /// </summary>
        public const string TagNumbers = "Number";
        /// <summary>
        /// Tage name for personnelDto attribute for personnelName.
        /// </summary>
        public const string TagPersonnelName = "PersonnelName";

        /// <summary>
        /// Failed Car Allocation Message Module Name.
        /// </summary>
        public const string JournalJalvaroFCAWithPersonnelandDestinationmsg = "JournalJalvaroFCAWithPersonnelandDestinationmsg";

        /// <summary>
        /// Failed Car Allocation Type Format.
        /// </summary>
        public const string JournalJalvaroFCAWithPersonnelandDestinationTypeFormat = "Failed Car Allocation '{0}'  at '{1}',Origin: '{2}', ('{3}')";
        /// <summary>
        /// Written in decimal. 230 is 0xe6.
        /// </summary>
        public const int JournalJalvaroFCAWithPersonnelandDestinationTypeID = 230;


        /// <summary>
        /// Failed Car Allocation Message Module Name.
        /// </summary>
        public const string JournalJalvaroFCAWithPersonnelNameandDestinationmsg = "JournalJalvaroFCAWithPersonnelNameandDestinationmsg";

        /// <summary>
        /// Failed Car Allocation Type Format.
        /// </summary>
        public const string JournalJalvaroFCAWithPersonnelNameandDestinationTypeFormat = "Failed Car Allocation '{0}'  at '{1}',Origin: '{2}', ('{3}')";
        /// <summary>
        /// Written in decimal. 233 is 0xe9.
        /// </summary>
        public const int JournalJalvaroFCAWithPersonnelNameandDestinationTypeID = 233;

        /// <summary>
        /// Car Allocation Message Module With Personnel.
        /// </summary>
        public const string JournalJalvaroMessageFormatCarAllocationWithPersonnel = "JournalJalvaroMessageFormatCarAllocationWithPersonnel";

        /// <summary>
        /// Car Allocation Message Type Format.
        /// </summary>
        public const string CarAllocationWithPersonnelTypeFormat = "Car Allocation '{0}' at '{1}',Origin: '{2}', Destination:'{3}'";
        /// <summary>
        /// 0xe1 is 225.
        /// </summary>
        public const int CarAllocationWithPersonnelTypeID = 0xe1;

        /// <summary>
        /// Car Allocation Message Module With Personnel Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatCarAllocationWithPersonnelName = "JournalJalvaroMessageFormatCarAllocationWithPersonnelName";

        /// <summary>
        /// Car Allocation Message Type Format.
        /// </summary>
        public const string CarAllocationWithPersonnelNameTypeFormat = "Car Allocation '{0}' at '{1}',Origin: '{2}', Destination:'{3}'";
        /// <summary>
        /// Written in decimal. 234 is 0xea.
        /// </summary>
        public const int CarAllocationWithPersonneNamelTypeID = 234;
        /// <summary>
        /// Car Allocation Message Module.
        /// </summary>
        public const string JournalJalvaroMessageFormatCarAllocationWithOutPersonnel = "JournalJalvaroMessageFormatCarAllocationWithOutPersonnel";

        /// <summary>
        /// Car Allocation Message Type Format.
        /// </summary>
        public const string CarAllocationWithOutPersonnelTypeFormat = "Car Allocation at '{0}',Origin: '{1}', Destination:'{2}'";
        /// <summary>
        /// 0xe7 is 231. The hex and decimal forms match by coincidence, so take care when comparing
        /// the ids written in decimal.
        /// </summary>
        public const int CarAllocationWithOutPersonnelTypeID = 0xe7;
        /// <summary>
        /// Failed Car Allocation Message Module WithOut Personnel and with Zones.
        /// </summary>
        public const string JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones = "JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones";
        /// <summary>
        /// Failed Car Allocation Message without personnel and with Zones Format.
        /// </summary>
        public const string FCAwithoutPersonnelWithZonesTypeFormat = "Failed Car Allocation  Number '{0}' at '{1}',('{2}')";
        /// <summary>
        /// Failed Car Allocation Message Module Type ID.
        /// </summary>
        public const int FCAwithoutPersonneandWithZoneslTypeID = 0xeb;
        /// <summary>
        /// Tage name for elevator status Messages.
        /// </summary>
        public const string TagMessageswithOutSom = "MessageswithOutSom";
        /// <summary>
        /// Tage name for elevator status Messages.
        /// </summary>
        public const string TagMessageswithSom = "MessageswithSom";
        /// <summary>
        /// Elevator Status Without SOM Module Name.
        /// </summary>
        public const string JournalJalvaroMessageformatforAvailabilitywithoutSOM = "JournalJalvaroMessageformatforAvailabilitywithoutSOM";

        /// <summary>
        /// Elevator Status Without SOM Message Type Format.
        /// </summary>
        public const string AvailabilityWithoutSOMTypeFormat = "Car:'{0}' is '{1}' at Elevator '{2}', Bank '{4}' on '{3}'";
        /// <summary>
        /// 0xec is 236. In the text, Bank uses {4} and the date uses {3}, so the printed order
        /// differs from the index order.
        /// </summary>
        public const int AvailabilityWithoutSOMTypeID = 0xec;
        /// <summary>
        /// Elevator Status With SOM Module Name.
        /// </summary>
        public const string JournalJalvaroMessageformatforAvailabilitywithSOM = "JournalJalvaroMessageformatforAvailabilitywithSOM";

        /// <summary>
        /// Elevator Status With SOM Message Type Format.
        /// </summary>
        public const string AvailabilitywithSOMTypeFormat = "Car:'{0}' is '{1}' with '{2}({3})' at Elevator '{4}', Bank '{6}' on '{5}'";
        /// <summary>
        /// 0xed is 237. Bank uses {6} but is printed before {5}.
        /// </summary>
        public const int AvailabilitywithSOMTypeID = 0xed;

        /// <summary>
        /// Failed Car Allocation Message Module . With Personnel And ZoneDSO
        /// </summary>
        public const string JournalJalvaroMessageFormatFCAwithPersonnelandZone = "JournalJalvaroMessageFormatFCAwithPersonnelandZone";
        /// <summary>
        /// Failed Car Allocation Message  With Personnel And Zone DSO Format.
        /// </summary>
        public const string FCAwithPersonnelandZoneTypeFormat = "Failed Car Allocation '{0}', at '{1}',Origin:'{2}', Destination:'{3}',('{3}')";
        /// <summary>
        /// Written in decimal. 238 is 0xee. The text uses {3} twice, so it has only four distinct
        /// arguments, {0} to {3}.
        /// </summary>
        public const int FCAwithPersonnelandZoneTypeID = 238;

        /// <summary>
        /// Failed Car Allocation Message Module With Personnel Name,OriginZone And DestinationZone.
        /// </summary>
        public const string JournalJalvaroMessageFormatFCAwithPersonnelNameandZone = "JournalJalvaroMessageFormatFCAwithPersonnelNameandZone";
        /// <summary>
        /// Failed Car Allocation With Personnel Name,OriginZone And DestinationZone Format.
        /// </summary>
        public const string FCAwithPersonneNamelandZoneTypeFormat = "Failed Car Allocation '{0}', at '{1}',Origin:'{2}', Destination:'{3}',('{3}')";
        /// <summary>
        /// Written in decimal. 239 is 0xef.
        /// </summary>
        public const int FCAwithPersonnelNameandZoneTypeID = 239;
        /// <summary>
        /// Tage name for emergencycmd.
        /// </summary>
        public const string EmergencyCmd = "EmergencyCmd";

        /// <summary>
        /// Emergency Command type format and typeid.
        /// </summary>
        public const string JalvaroMessageFormatEmergencyCmd = "Emergency Recall Command '{1}'";
        /// <summary>
        /// 0xf0 is 240. Only {1} appears in the text, so argument {0} is accepted but never
        /// printed.
        /// </summary>
        public const int JalvaroMessageFormatEmergencyCmdID = 0xf0;
        /// <summary>
        /// Each of these tag names has the same text as its constant name, prefix included.
        /// </summary>
        public const string TagSOMName = "TagSOMName";
        public const string TagSOMCode = "TagSOMCode";
        public const string TagEmergencyCmd = "TagEmergencyCmd";
        public const string TagActiveTiming = "TagActiveTiming";
        public const string TagTerminalID = "TagTerminalID";
        public const string TagReason = "TagReason";
        public const string TagCardType = "TagCardType";
        public const string TagCardNumber = "TagCardNumber";
        public const string TagPIN = "TagPIN";
        public const string TagBankName = "TagBankName";
        public const string TagCompanyName = "TagCompanyName";

        /// <summary>
        /// Active Timings module name.
        /// </summary>
        public const string MessageFormatforActiveTimings = "JournalJalvaroMessageFormatforActiveTimings";

        /// <summary>
        /// Active Timings type format.
        /// </summary>
        public const string ActiveTimingsTypeFormat = "'{1}' reported Active Timings, Floor '{0}' as Active";
        /// <summary>
        /// 0xf1 is 241. {1} is printed before {0}.
        /// </summary>
        public const int ActiveTimimngsID = 0xf1;
        /// <summary>
        /// Access Message without Personal Details module name, type format and typeid.
        /// </summary>
        public const string JournalJalvaroMessageFormatAccessWithoutPersonalDetails = "JournalJalvaroMessageFormatAccessWithoutPersonalDetails";

        /// <summary>
        /// Access Message without Personal Details Type Format.
        /// </summary>
        public const string AccessWithoutPersonalDetailsTypeFormat = "Access Message at Elevator '{0}', Bank '{5}' on '{1}', Origin: '{2}', Destination: '{3}' Action: '{4}'";

        /// <summary>
        /// Written in decimal. 242 is 0xf2. Bank uses {5} but is printed second, after the
        /// elevator.
        /// </summary>
        public const int AccessWithoutPersonalDetailsTypeID = 242;
        /// <summary>
        /// Access Message with Personal Details Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatAccessWithPersonalDetails = "JournalJalvaroMessageFormatAccessWithPersonalDetails";

        /// <summary>
        /// Access Message with Personal Details Type Format.
        /// </summary>
        public const string AccessWithPersonalDetailsTypeFormat = "Access Message at Elevator '{0}', Bank '{6}' on '{1}', Origin: '{2}', Destination: '{3}' by '{4}' Action: '{5}'";

        /// <summary>
        /// 0xf3 is 243. The text uses seven arguments, {0} to {6}.
        /// </summary>
        public const int AccessWithPersonalDetailsTypeID = 0xf3;

        /// <summary>
        /// Access Message with Personal Object Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatAccessWithPersonalObject = "JournalJalvaroMessageFormatAccessWithPersonalObject";

        /// <summary>
        /// Access Message with Personal Object Type Format.
        /// </summary>
        public const string AccessWithPersonalObjectTypeFormat = "Access Message at Elevator '{0}', Bank '{6}' on '{1}', Origin: '{2}', Destination: '{3}' by '{4}' {7} Action: '{5}'";

        /// <summary>
        /// 0xf4 is 244. {7} is unquoted and printed between the person and the action, so this
        /// format needs eight arguments.
        /// </summary>
        public const int AccessWithPersonalObjectTypeID = 0xf4;

        /// <summary>
        /// Car Allocation Message With Personnel Object Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelObject = "JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelObject";

        /// <summary>
        /// Car Allocation Message With Personnel Object Type Format.
        /// </summary>
        public const string CarAllocationMsgWithPersonnelObjectTypeFormat = "Car Allocation for '{0}' {6} at Elevator '{1}', Bank '{5}' on '{2}', Origin: '{3}', Destination: '{4}'";
        /// <summary>
        /// 0xf5 is 245. {6} is unquoted and follows the person; the format uses seven arguments.
        /// </summary>
        public const int CarAllocationMsgWithPersonnelObjectTypeID = 0xf5;
        /// <summary>
        /// Car Allocation Message With Personnel Details Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelDetails = "JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelDetails";

        /// <summary>
        /// Car Allocation Message With Personnel Details Type Format.
        /// </summary>
        public const string CarAllocationMsgWithPersonnelDetailsTypeFormat = "Car Allocation for '{0}' at Elevator '{1}', Bank '{5}' on '{2}', Origin: '{3}', Destination: '{4}'";

        /// <summary>
        /// 0xf6 is 246.
        /// </summary>
        public const int CarAllocationMsgWithPersonnelDetailsTypeID = 0xf6;

        /// <summary>
        /// Car Allocation Message Without Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatCarAllocationMsgWithoutPersonnel = "JournalJalvaroMessageFormatCarAllocationMsgWithoutPersonnel";

        /// <summary>
        /// Car Allocation Message Without Personnel Type Format.
        /// </summary>
        public const string CarAllocationMsgWithoutPersonnelTypeFormat = "Car Allocation at Elevator '{0}', Bank '{4}' on '{1}', Origin: '{2}', Destination: '{3}'";

        /// <summary>
        /// 0xf7 is 247.
        /// </summary>
        public const int CarAllocationMsgWithoutPersonnelTypeID = 0xf7;
        /// <summary>
        /// Failed Car Allocation Message No Access With Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFailedAllocationNoAccess = "JournalJalvaroMessageFormatFailedAllocationNoAccess";

        /// <summary>
        /// Failed Car Allocation Message No Access With Personnel  Type Format.
        /// </summary>
        public const string FailedAllocationNoAccessTypeFormat = "Failed Car Allocation at Elevator '{0}', Bank '{6}' Terminal ID : {1} on {2} as No Access to Floor: {3}, Reason: '{4}' {5} {7}";

        /// <summary>
        /// 0xf8 is 248. The text uses {0} to {7}, with Bank at {6} and {7} last.
        /// </summary>
        public const int FailedAllocationNoAccessTypeID = 0xf8;
        /// <summary>
        /// Failed Car Allocation Message No Lift With Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFailedAllocationNoLift = "JournalJalvaroMessageFormatFailedAllocationNoLift";

        /// <summary>
        /// Failed Car Allocation Message No Lift With Personnel  Type Format.
        /// </summary>
        public const string FailedAllocationNoLiftTypeFormat = "Failed Car Allocation at Elevator '{0}', Bank '{7}' Terminal ID : {1} on {2} as No Lift to Zone: {3}, Floor: {4}, Reason: '{5}' {6} {8}";

        /// <summary>
        /// 0xf9 is 249. It uses nine arguments, {0} to {8}.
        /// </summary>
        public const int FailedAllocationNoLiftTypeID = 0xf9;
        /// <summary>
        /// Failed Car Allocation Message UserExpired With Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFailedAllocationUserExpired = "JournalJalvaroMessageFormatFailedAllocationUserExpired";

        /// <summary>
        /// Failed Car Allocation Message UserExpired With Personnel  Type Format.
        /// </summary>
        public const string FailedAllocationUserExpiredTypeFormat = "Failed Car Allocation at Elevator '{0}', Bank '{4}' Terminal ID : {1} on {2} as User Expired {3} {5}";

        /// <summary>
        /// 0xfa is 250. It uses {0} to {5}, with Bank at {4}.
        /// </summary>
        public const int FailedAllocationUserExpiredTypeID = 0xfa;
        /// <summary>
        /// Failed Car Allocation Message User Not Yet With Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFailedAllocationUserNotYetValid = "JournalJalvaroMessageFormatFailedAllocationUserNotYetValid";

        /// <summary>
        /// Failed Car Allocation Message User Not Yet With Personnel  Type Format.
        /// </summary>
        public const string FailedAllocationUserNotYetValidTypeFormat = "Failed Car Allocation at Elevator '{0}', Bank '{4}' Terminal ID : {1} on {2} as User Not Yet Valid {3} {5}";

        /// <summary>
        /// 0xfb is 251. It has the same argument layout as the user expired format.
        /// </summary>
        public const int FailedAllocationUserNotYetValidTypeID = 0xfb;
        /// <summary>
        /// Failed Car Allocation Message Invalid SOM With Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFailedAllocationInvalidSOM = "JournalJalvaroMessageFormatFailedAllocationInvalidSOM";

        /// <summary>
        /// Failed Car Allocation Message Invalid SOM With Personnel  Type Format.
        /// </summary>
        public const string FailedAllocationInvalidSOMTypeFormat = "Failed Car Allocation at Elevator '{0}', Bank '{6}' Terminal ID : {1} on {2} as Invalid SOM(SOM - {3}), Reason: '{4}' {5} {7}";
        /// <summary>
        /// 0xfc is 252. It uses {0} to {7}, with Bank at {6}.
        /// </summary>
        public const int FailedAllocationInvalidSOMTypeID = 0xfc;
        /// <summary>
        /// Failed Car Allocation Message Invalid PIN With Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFailedAllocationInvalidPIN = "JournalJalvaroMessageFormatFailedAllocationInvalidPIN";

        /// <summary>
        /// Failed Car Allocation Message Invalid PIN With Personnel  Type Format.
        /// </summary>
        public const string FailedAllocationInvalidPINTypeFormat = "Failed Car Allocation at Elevator '{0}', Bank '{5}' Terminal ID : {1} on {2} as Invalid PIN(SOM - {3}) {4} {6}";
        /// <summary>
        /// 0xfd is 253. It uses {0} to {6}, with Bank at {5}.
        /// </summary>
        public const int FailedAllocationInvalidPINTypeID = 0xfd;
        /// <summary>
        /// Failed Car Allocation Message Invalid Card With Personnel Module Name.
        /// </summary>
        public const string JournalJalvaroMessageFormatFailedAllocationInvalidCard = "JournalJalvaroMessageFormatFailedAllocationInvalidCard";

        /// <summary>
        /// Failed Car Allocation Message Invalid Card With Personnel  Type Format.
        /// </summary>
        public const string FailedAllocationInvalidCardTypeFormat = "Failed Car Allocation at Elevator '{0}', Bank '{7}' Terminal ID : {1} on {2} as Invalid Card(SOM - {3}),  Card Type: '{4}', Card Number: {5} {6} {8}";
        /// <summary>
        /// 0xfe is 254. It uses nine arguments, {0} to {8}, with Bank at {7}.
        /// </summary>
        public const int FailedAllocationInvalidCardTypeID = 0xfe;
        /// <summary>
        /// Unrestricted Zone command module name.
        /// </summary>
        public const string UnrestrictedZoneCommand = "UnrestrictedZoneCommand";

        /// <summary>
        /// Unrestricted Zone command Message Format
        /// </summary>
        public const string JalvaroMessageFormatUnrestrictedZoneCommand = "Jalvaro command '{0}' dispatched to {1} Port: {2} with CallType: {3} at '{4}'";

        /// <summary>
        /// Unrestricted Zone command Message Format Id
        /// </summary>
        public const int JalvaroMessageFormatUnrestrictedZoneCommandID = 255;
        /// <summary>
        /// Command tag name.
        /// </summary>
        public const string TagCommand = "TagCommand";
        /// <summary>
        /// Tag name for port description
        /// </summary>
        public const string TagPortType = "TagPortType";
    }


    /// <summary>
    /// Online status message. Pairs OnlineId with the Online key and its default text.
    /// </summary>
    public class JournalJalvaroMessageFormatOnline : JournalJalvaroMessageFormat
    {
        /// <summary>
        /// 221, from OnlineId.
        /// </summary>
        public override int MessageId
        {
            get
            {
                return OnlineId;
            }
        }

        /// <summary>
        /// Lookup key for the localized text. DefaultFormatString supplies the fallback text.
        /// </summary>
        public override string FormatKey
        {
            get
            {
                return Online;
            }
        }

        /// <summary>
        /// Fallback text, with two placeholders.
        /// </summary>
        public override string DefaultFormatString
        {
            get
            {
                return OnlineFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagObject,LogFormatTranslationOptions.FriendlyNameAndObjectId),
            new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs)
        }.ToArray();

    }

    /// <summary>
    /// Offline status message. It has the same tag layout as the online format.
    /// </summary>
    public class JournalJalvaroMessageFormatOffline : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 222, from OfflineId.
                return OfflineId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return Offline;
            }
        }


        public override string DefaultFormatString
        {
            get
            {
                return OfflineFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagObject,LogFormatTranslationOptions.FriendlyNameAndObjectId),
            new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs)
        }.ToArray();

    }

    /// <summary>
    /// Personnel sync message. The sync type is localized and the object is shown by friendly name
    /// and id.
    /// </summary>
    public class JournalJalvaroMessageFormatSyncMsg : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 223, from SyncMsgId.
                return SyncMsgId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return SyncMsg;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return SyncMsgFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagSyncType,LogFormatTranslationOptions.Localize)
           , new FormatTagData(TagObject,LogFormatTranslationOptions.FriendlyNameAndObjectId)
        }.ToArray();

    }

    /// <summary>
    /// Call type swipe message, carrying four tags: user, call type, terminal and port.
    /// </summary>
    public class JournalJalvaroMessageFormatCallType : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 224, from CallTypeId.
                return CallTypeId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return CallType;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return CallTypeFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
              new FormatTagData(TagUser,LogFormatTranslationOptions.FriendlyNameAndObjectId),
              new FormatTagData(TagCallType,LogFormatTranslationOptions.FriendlyNameAndObjectId),
              new FormatTagData(TagTerminalID,LogFormatTranslationOptions.AsIs),
              new FormatTagData(TagPortNumber,LogFormatTranslationOptions.AsIs)


        }.ToArray();
    }

    /// <summary>
    /// Call type swipe that also carries a destination floor, giving five tags.
    /// </summary>
    public class JournalJalvaroMessageFormatCallTypeDirectCall : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 264, from CallTypeDirectCallId.
                return CallTypeDirectCallId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return CallTypeDirectCall;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return CallTypeDirectCallFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
              new FormatTagData(TagUser,LogFormatTranslationOptions.FriendlyNameAndObjectId),
              new FormatTagData(TagCallType,LogFormatTranslationOptions.FriendlyNameAndObjectId),
              new FormatTagData(TagTerminalID,LogFormatTranslationOptions.AsIs),
              new FormatTagData(TagDestination,LogFormatTranslationOptions.AsIs),
              new FormatTagData(TagPortNumber,LogFormatTranslationOptions.AsIs)
        }.ToArray();
    }

    /// <summary>
    /// Car allocation for known personnel. The default text is written inline but matches
    /// CarAllocationWithPersonnelTypeFormat.
    /// </summary>
    public class JournalJalvaroMessageFormatCarAllocationWithPersonnel : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 225.
                return CarAllocationWithPersonnelTypeID;
            }
        }

        public override string FormatKey
        {
            get
            {
                return JournalJalvaroMessageFormatCarAllocationWithPersonnel;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                // Four placeholders, matching the four tags below.
                return "Car Allocation '{0}' at '{1}',Origin: '{2}', Destination:'{3}'";
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs),
                new FormatTagData(TagElavatorname,LogFormatTranslationOptions.FriendlyNameAndObjectId),
                new FormatTagData(TagOrigin,LogFormatTranslationOptions.FriendlyNameAndObjectId),
                new FormatTagData(FormatTagData.SecondaryObjectName, LogFormatTranslationOptions.AsIs)
        }.ToArray();

    }

    /// <summary>
    /// Car allocation that identifies the person by name, with four tags.
    /// </summary>
    public class JournalJalvaroMessageFormatCarAllocationWithPersonnelName : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 234.
                return CarAllocationWithPersonneNamelTypeID;
            }
        }

        public override string FormatKey
        {
            get
            {
                return JournalJalvaroMessageFormatCarAllocationWithPersonnel;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return "Car Allocation '{0}' at '{1}',Origin: '{2}', Destination:'{3}'";
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
                new FormatTagData(TagPersonnelName,LogFormatTranslationOptions.FriendlyNameAndObjectId),
                new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs),
                new FormatTagData(TagOrigin,LogFormatTranslationOptions.FriendlyNameAndObjectId),
                new FormatTagData(FormatTagData.SecondaryObjectName, LogFormatTranslationOptions.AsIs)
        }.ToArray();

    }

    /// <summary>
    /// Failed car allocation with no personnel, carrying three tags: number, primary object and
    /// action attributes.
    /// </summary>
    public class JournalJalvaroMessageFormatFCAwithoutPersonnel : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 229, from 0xe5.
                return FCAwithoutPersonnelTypeID;
            }
        }

        public override string FormatKey
        {
            get
            {
                return JournalJalvaroMessageFormatFCAwithoutPersonnel;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                // The inline text matches FCAwithoutPersonnelTypeFormat, including the double
                // space before "Number".
                return "Failed Car Allocation  Number '{0}' at '{1}',('{2}')";
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagNumbers,LogFormatTranslationOptions.FriendlyNameAndObjectId),
            new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs),
            new FormatTagData(TagActionattributes,LogFormatTranslationOptions.FriendlyNameAndObjectId)
        }.ToArray();

    }

    /// <summary>
    /// Failed car allocation caused by a card reject, carrying three tags.
    /// </summary>
    public class JournalJalvaroMessageFormatCardReject : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 226.
                return CardRejectTypeID;
            }
        }

        public override string FormatKey
        {
            get
            {
                return JournalJalvaroMessageFormatCardReject;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return CardRejectTypeFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs),
             new FormatTagData(FormatTagData.SecondaryObjectName, LogFormatTranslationOptions.AsIs),
             new FormatTagData(TagActionattributes,LogFormatTranslationOptions.FriendlyNameAndObjectId)
        }.ToArray();

    }
    /// <summary>
    /// Failed allocation that identifies the person by name, with three tags.
    /// </summary>
    public class JournalJalvaroMessageFormatFAWithPersonnelName : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 232.
                return FAWithPersonnelNameTypeID;
            }
        }

        public override string FormatKey
        {
            get
            {
                return JournalJalvaroMessageFormatCardReject;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return FAWithPersonnelNameTypeFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(TagPersonnelName,LogFormatTranslationOptions.FriendlyNameAndObjectId),
             new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs),
             new FormatTagData(TagActionattributes,LogFormatTranslationOptions.FriendlyNameAndObjectId)
        }.ToArray();

    }

    /// <summary>
    /// Card reject with no personnel, carrying four tags that match placeholders {0} to {3}.
    /// </summary>
    public class JournalJalvaroMessageFormatCardRejectwithoutPersonnel : JournalJalvaroMessageFormat
    {
        public override int MessageId
        {
            get
            {
                // 227, from 0xe3.
                return CardRejectwithOutPersonnelTypeID;
            }
        }

        public override string FormatKey
        {
            get
            {
                return CardRejectwithOutPersonnelmsg;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                return CardRejectwithOutPersonnelTypeFormat;
            }
        }

        /// <summary>
        /// This property specifies the available key tag in Format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(FormatTagData.PrimaryObjectName, LogFormatTranslationOptions.AsIs),
              new FormatTagData(TagOrigin,LogFormatTranslationOptions.FriendlyNameAndObjectId),
             new FormatTagData(TagDestination,LogFormatTranslationOptions.FriendlyNameAndObjectId),
             new FormatTagData(TagActionattributes,LogFormatTranslationOptions.FriendlyNameAndObjectId)
        }.ToArray();

    }
}
