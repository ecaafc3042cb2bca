/*
 * Builds one journal entry from an IJournalHelper and sends it when the helper names a known
 * message format. JournalMessage maps the helper's persist option and reads its parameter
 * dictionary. It copies optional message times and up to four related objects onto a Journaling4
 * entry. It then picks the message items and message code by matching the MessageFormatProperty
 * string. An unmatched format builds the entry but never sends it. Each call stores a new
 * ErrorLogger in the logError field, which logs and rethrows any failure; Dispose releases that
 * field again later.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalHelper
{
    /// <summary>
    /// Journal Helper Class Contains JournalMessage  Method
    /// </summary>
    public sealed class JalvaroMessages : IJournalMessageContract, IDisposable
    {
        /// <summary>
        /// ErrorLogger instance
        /// </summary>
        private ErrorLogger logError;


        ///<summary>
        ///JournalMessage Type
        ///</summary>
        ///<returns></returns>
        public string MessageType()
        {
            // Fixed identifier for the message type this contract handles; it is the same text as
            // the name of the JournalJalvaroMessageType type passed to Journaling4 in
            // JournalMessage.
            return "JournalJalvaroMessageType";
        }

        ///<summary>
        ///return message contract type
        ///</summary>
        ///<returns></returns>
        public ContractType MessageContractType
        {
            // Always reports IJournalMessageContract, the interface this class implements, and
            // does not depend on any state.
            get { return ContractType.IJournalMessageContract; }
        }


        ///<summary>
        ///JournalMessage Type
        ///</summary>
        /// <param name="journalHelper"></param>
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public void JournalMessage(IJournalHelper journalHelper)
        {
            // A new logger replaces the field on every call. A null helper throws before the try
            // block is entered, so in that case the finally below never runs and this logger is
            // released only by the class's Dispose.
            logError = new ErrorLogger("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalHelper");

            // The argument is checked before the journal entry exists, so a null helper creates no
            // entry and logs nothing.
            if (journalHelper == null)
            {
                throw new ArgumentNullException("journalHelper");
            }

            // The entry is tied to JournalJalvaroMessageType and is disposed in the finally
            // block on every path, whether it was sent, skipped or failed.
            Journaling4 journaling = new Journaling4(typeof(JournalJalvaroMessageType));
            // All reads of dictionary content happen inside this try, so a missing key, a bad cast
            // or an unparsable time is logged by the catch before it propagates.
            try
            {
                // Every value the format cases read comes from this dictionary. Indexing a key
                // that is not present throws KeyNotFoundException, and calling ToString on a null
                // value throws NullReferenceException; both reach the catch below.
                Dictionary<string, object> msgParamDic = journalHelper.MsgFormatParameterDictionary;


                // None is the starting value and also the result when MsgPersistOption matches
                // none of the four cases below.
                JournalLogProcessControlEnum persistOption = JournalLogProcessControlEnum.None;

                // The helper's PersistMessage value maps one to one onto the journal's
                // JournalLogProcessControlEnum; for example, TransientDatabase becomes
                // TransientDatabase and BothPersistAndTransientDatabase becomes
                // BothPersistAndTransientDatabase.
                switch (journalHelper.MsgPersistOption)
                {

                    case PersistMessage.None:
                        persistOption = JournalLogProcessControlEnum.None;
                        break;
                    case PersistMessage.UpdatedPersistDatabse:
                        persistOption = JournalLogProcessControlEnum.UpdatePersistDatabase;
                        break;
                    case PersistMessage.TransientDatabase:
                        persistOption = JournalLogProcessControlEnum.TransientDatabase;
                        break;
                    case PersistMessage.BothPersistAndTransientDatabase:
                        persistOption = JournalLogProcessControlEnum.BothPersistAndTransientDatabase;
                        break;
                }

                // These are fallback times taken when the call runs, one local and one UTC, and
                // are used only if the dictionary does not supply MessageTime or MessageUtc. They
                // come from two separate clock reads, so they can differ by the small gap between
                // those reads.
                DateTime messageTime = DateTime.Now;
                DateTime messageUtc = DateTime.Now.ToUniversalTime();

                //Checking for message time in the message dictionary
                if (msgParamDic.ContainsKey("MessageTime"))
                {
                    // Convert.ToDateTime with the invariant culture returns a DateTime value
                    // unchanged and parses a string in invariant format. A null value gives
                    // DateTime.MinValue, and an unparsable string throws FormatException, which is
                    // logged and rethrown.
                    messageTime = Convert.ToDateTime(msgParamDic["MessageTime"], CultureInfo.InvariantCulture);
                }

                //Checking for message Utc in the message dictionary
                if (msgParamDic.ContainsKey("MessageUtc"))
                {
                    // This key is checked on its own, so a caller can override the UTC stamp and
                    // keep the local fallback, or override the local time and keep the UTC
                    // fallback.
                    messageUtc = Convert.ToDateTime(msgParamDic["MessageUtc"], CultureInfo.InvariantCulture);
                }
                // The flag is given its value only after the object fields are copied. It stays
                // true unless the format switch reaches its default case.
                bool toSendJournalMessage;
                //Checking for primary object
                if (msgParamDic.ContainsKey("PrimaryObject"))
                {
                    // The value must be a DataServiceObject, or the cast throws
                    // InvalidCastException. A null value passes the cast but then fails on the
                    // indexer call just below.
                    DataServiceObject primaryObject = (DataServiceObject)msgParamDic["PrimaryObject"];
                    // The name is copied only when it is not empty or whitespace. Otherwise the
                    // entry keeps whatever primary name it had before.
                    if (!string.IsNullOrWhiteSpace(primaryObject["Name"].ToString()))
                    {
                        journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                    }

                    // The key is copied only when it is non-null, so a keyless object still
                    // supplies its name.
                    if (null != primaryObject.ObjectKey)
                    {
                        journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                    }

                }

                //Checking for secondary object
                if (msgParamDic.ContainsKey("SecondaryObject"))
                {
                    // For these eight format strings the else branch below handles the secondary
                    // object and can also take a zone name. Every other format takes only the
                    // object's Name. Exact, case-sensitive string comparison decides which branch
                    // runs.
                    if (journalHelper.MessageFormatProperty != "JournalJalvaroFCAWithPersonnelandDestinationmsg" &&
                        journalHelper.MessageFormatProperty != "JournalJalvaroMessageFormatCarAllocationWithPersonnel" &&
                        journalHelper.MessageFormatProperty != "JournalJalvaroMessageFormatCarAllocationWithOutPersonnel" &&
                        journalHelper.MessageFormatProperty != "JournalJalvaroFCAWithPersonnelNameandDestinationmsg" &&
                        journalHelper.MessageFormatProperty != "JournalJalvaroMessageFormatCarAllocationWithPersonnelName" &&
                        journalHelper.MessageFormatProperty != "JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones" &&
                        journalHelper.MessageFormatProperty != "JournalJalvaroMessageFormatFCAwithPersonnelandZone" &&
                        journalHelper.MessageFormatProperty != "JournalJalvaroMessageFormatFCAwithPersonnelNameandZone")
                    {

                        // In this branch the value is cast without a null check, so a null
                        // SecondaryObject fails on the Name lookup that follows.
                        DataServiceObject secondaryObject = (DataServiceObject)msgParamDic["SecondaryObject"];

                        // Like the primary object, a blank Name leaves the secondary name unset
                        // rather than writing an empty one.
                        if (!string.IsNullOrWhiteSpace(secondaryObject["Name"].ToString()))
                        {
                            journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                        }

                        // The secondary key is copied only when present, independently of whether
                        // a name was found.
                        if (null != secondaryObject.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                        }
                    }
                    else
                        if ((DataServiceObject)msgParamDic["SecondaryObject"] != null)
                    {
                        // This line is reached only for the eight listed formats and only when the
                        // stored value is not null. A null value leaves both the secondary name
                        // and the secondary key unset without error.
                        DataServiceObject secondaryObject = (DataServiceObject)msgParamDic["SecondaryObject"];

                        // ZoneName is checked for null before ToString is called, so a missing
                        // zone name is skipped instead of throwing.
                        if ((secondaryObject["ZoneName"] != null) && (!string.IsNullOrWhiteSpace(secondaryObject["ZoneName"].ToString())))
                        {
                            journaling.SecondaryObjectName = secondaryObject["ZoneName"].ToString();
                        }

                        // Name is assigned after ZoneName, so when both are non-blank the entry
                        // keeps Name. For example, ZoneName "Z1" and Name "Lobby" leave "Lobby",
                        // while a blank Name leaves "Z1".
                        if ((secondaryObject["Name"] != null) && (!string.IsNullOrWhiteSpace(secondaryObject["Name"].ToString())))
                        {
                            journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                        }


                        // The key is copied the same way as in the other branch, so a secondary
                        // object with only a zone name can still carry its key.
                        if (null != secondaryObject.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                        }
                    }
                }

                // The third and fourth objects are attached whole, with no name or key extraction
                // and no null check. A null value is stored as null, and any non-DataServiceObject
                // value fails the cast.
                if (msgParamDic.ContainsKey("ThirdObject"))
                {
                    journaling.ThirdObject = (DataServiceObject)msgParamDic["ThirdObject"];
                }

                // Same rule as the third object: if the key is present, its value is attached
                // whole.
                if (msgParamDic.ContainsKey("FourthObject"))
                {
                    journaling.FourthObject = (DataServiceObject)msgParamDic["FourthObject"];
                }

                // The message times come from the dictionary or from the fallbacks above. The
                // server times below are read fresh here and never come from the dictionary.
                journaling.MessageUTC = messageUtc;
                journaling.MessageDateTime = messageTime;
                journaling.ServerDateTime = DateTime.Now;
                journaling.ServerUTC = DateTime.UtcNow;
                // The mapped persist option is set before the switch, so every sent entry carries
                // it whatever its format.
                journaling.PersistOption = persistOption;

                // Set to true before the switch; only the default case sets it back to false.
                toSendJournalMessage = true;


                // Matching is exact and case-sensitive, and a null format string goes to default.
                // Each case adds named message items and then makes one SetMessageCode call with a
                // code name, a value and a type ID from JournalJalvaroMessageFormat.
                switch (journalHelper.MessageFormatProperty)
                {

                    // The online and offline formats both take their code value from
                    // PrimaryDsoObjectName. Only the online format also records the message time.
                    case "JournalJalvaroMessageFormatOnline":

                        // Formatting with the invariant culture gives the MM/dd/yyyy HH:mm:ss
                        // layout whatever the server's regional settings are; the other cases that
                        // use messageTime format it the same way.
                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Object", msgParamDic["Object"].ToString());
                        journaling.SetMessageCode("PrimaryDsoObjectName", msgParamDic["PrimaryDsoObjectName"].ToString(), JournalJalvaroMessageFormat.OnlineId);

                        break;

                    // The offline entry carries only the Object item and no time item of its own.
                    case "JournalJalvaroMessageFormatOffline":

                        journaling.AddMessageItem("Object", msgParamDic["Object"].ToString());
                        journaling.SetMessageCode("PrimaryDsoObjectName", msgParamDic["PrimaryDsoObjectName"].ToString(), JournalJalvaroMessageFormat.OfflineId);

                        break;


                    // The code value here is the SyncType entry instead of an object name.
                    case "JournalJalvaroMessageFormatSyncMsg":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Object", msgParamDic["Object"].ToString());
                        journaling.SetMessageCode("SyncType", msgParamDic["SyncType"].ToString(), JournalJalvaroMessageFormat.SyncMsgId);

                        break;


                    // Dictionary keys and item names differ here: TerminalID is stored as
                    // TagTerminalID and Port as PortNumber. The state code comes from the
                    // lowercase key stateCode, so the dictionary must use exactly that spelling.
                    case "JournalJalvaroMessageFormatCallType":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("User", msgParamDic["User"].ToString());
                        journaling.AddMessageItem("CallType", msgParamDic["CallType"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TerminalID"].ToString());
                        journaling.AddMessageItem("PortNumber", msgParamDic["Port"].ToString());

                        journaling.SetMessageCode("StateCode", msgParamDic["stateCode"].ToString(), JournalJalvaroMessageFormat.CallTypeId);

                        break;



                    // This case adds the same items as the call-type case plus a Destination item
                    // read from the DestinationFloor key, and uses its own type ID.
                    case "JournalJalvaroMessageFormatCallTypeDirectCall":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("User", msgParamDic["User"].ToString());
                        journaling.AddMessageItem("CallType", msgParamDic["CallType"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TerminalID"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["DestinationFloor"].ToString());
                        journaling.AddMessageItem("PortNumber", msgParamDic["Port"].ToString());

                        journaling.SetMessageCode("StateCode", msgParamDic["stateCode"].ToString(), JournalJalvaroMessageFormat.CallTypeDirectCallId);

                        break;


                    // This case and most of the reject formats below set the code value to the
                    // fixed text Reject, and the car-allocation and availability formats use
                    // Admit, instead of reading the value from the dictionary.
                    case "JournalJalvaroMessageFormatCardReject":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.CardRejectTypeID);

                        break;


                    // The personnel name is read from the key Personnel_Name, with an underscore,
                    // which differs from the TagPersonnelName key used by the later access
                    // formats.
                    case "JournalJalvaroMessageFormatFAWithPersonnelName":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("PersonnelName", msgParamDic["Personnel_Name"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.FAWithPersonnelNameTypeID);

                        break;


                    // Unlike the neighbouring reject formats, this one takes its code value from
                    // PrimaryDsoObjectName, not the fixed Reject text.
                    case "JournalJalvaroMessageFormatCardRejectwithoutPersonnel":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Origin", msgParamDic["Origin"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["Destination"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("PrimaryDsoObjectName", msgParamDic["PrimaryDsoObjectName"].ToString(), JournalJalvaroMessageFormat.CardRejectwithOutPersonnelTypeID);

                        break;


                    // The dictionary key ElevatorName is written under the item name Elavatorname,
                    // spelled as it stands; the same pair appears in later cases, so keep both
                    // spellings when editing.
                    case "JournalJalvaroMessageFormatFCAWithOutDestination":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Credential", msgParamDic["Credential"].ToString());
                        journaling.AddMessageItem("Elavatorname", msgParamDic["ElevatorName"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.FaildCarAllocationWithOutDestinationTypeID);

                        break;


                    // This is one of the eight formats in the secondary-object check above, so its
                    // secondary name can come from the object's ZoneName.
                    case "JournalJalvaroFCAWithPersonnelandDestinationmsg":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Elavatorname", msgParamDic["ElevatorName"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.JournalJalvaroFCAWithPersonnelandDestinationTypeID);

                        break;


                    // This format is also in the secondary-object list and reads the personnel
                    // name from Personnel_Name.
                    case "JournalJalvaroFCAWithPersonnelNameandDestinationmsg":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("PersonnelName", msgParamDic["Personnel_Name"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.JournalJalvaroFCAWithPersonnelNameandDestinationTypeID);

                        break;


                    // The Number entry is stored under the item name Number beside the action
                    // attributes.
                    case "JournalJalvaroMessageFormatFCAwithoutPersonnel":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Number", msgParamDic["Number"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.FCAwithoutPersonnelTypeID);

                        break;


                    // This is the first Admit case. It is also in the secondary-object list, so a
                    // zone name can fill the secondary name.
                    case "JournalJalvaroMessageFormatCarAllocationWithPersonnel":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Origin", msgParamDic["Origin"].ToString());
                        journaling.AddMessageItem("Elavatorname", msgParamDic["ElevatorName"].ToString());
                        journaling.SetMessageCode("StateCode", "Admit", JournalJalvaroMessageFormat.CarAllocationWithPersonnelTypeID);

                        break;


                    // This works like the case above, but PersonnelName replaces Elavatorname and
                    // a separate type ID is used.
                    case "JournalJalvaroMessageFormatCarAllocationWithPersonnelName":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Origin", msgParamDic["Origin"].ToString());
                        journaling.AddMessageItem("PersonnelName", msgParamDic["Personnel_Name"].ToString());
                        journaling.SetMessageCode("StateCode", "Admit", JournalJalvaroMessageFormat.CarAllocationWithPersonneNamelTypeID);

                        break;


                    // This is the smallest car-allocation entry, with only the time and origin
                    // items plus the Admit code.
                    case "JournalJalvaroMessageFormatCarAllocationWithOutPersonnel":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Origin", msgParamDic["Origin"].ToString());
                        journaling.SetMessageCode("StateCode", "Admit", JournalJalvaroMessageFormat.CarAllocationWithOutPersonnelTypeID);

                        break;


                    // This format is in the secondary-object list; it records the origin and
                    // action attributes with a Reject code.
                    case "JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Origin", msgParamDic["Origin"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.FCAwithoutPersonneandWithZoneslTypeID);

                        break;


                    // The DateTime item name is added twice, first with the formatted message time
                    // and then with the caller's TagDateTime text; how repeated names are stored
                    // is decided inside AddMessageItem.
                    case "JournalJalvaroMessageformatforAvailabilitywithoutSOM":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.AddMessageItem("Number", msgParamDic["Number"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("StateCode", "Admit", JournalJalvaroMessageFormat.AvailabilityWithoutSOMTypeID);

                        break;



                    // This case adds TagSOMName and TagSOMCode to the items of the availability
                    // case above and uses the same two DateTime additions.
                    case "JournalJalvaroMessageformatforAvailabilitywithSOM":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.AddMessageItem("Number", msgParamDic["Number"].ToString());
                        journaling.AddMessageItem("TagSOMName", msgParamDic["TagSOMName"].ToString());
                        journaling.AddMessageItem("TagSOMCode", msgParamDic["TagSOMCode"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("StateCode", "Admit", JournalJalvaroMessageFormat.AvailabilitywithSOMTypeID);

                        break;


                    // This format is in the secondary-object list and records the elevator name,
                    // origin and action attributes.
                    case "JournalJalvaroMessageFormatFCAwithPersonnelandZone":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("Elavatorname", msgParamDic["ElevatorName"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["Origin"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.FCAwithPersonnelandZoneTypeID);

                        break;


                    // This works like the case above, but the personnel name from Personnel_Name
                    // replaces the elevator name.
                    case "JournalJalvaroMessageFormatFCAwithPersonnelNameandZone":

                        journaling.AddMessageItem("DateTime", messageTime.ToString(CultureInfo.InvariantCulture));
                        journaling.AddMessageItem("PersonnelName", msgParamDic["Personnel_Name"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["Origin"].ToString());
                        journaling.AddMessageItem("Actionattributes", msgParamDic["Action_attribute"].ToString());
                        journaling.SetMessageCode("StateCode", "Reject", JournalJalvaroMessageFormat.FCAwithPersonnelNameandZoneTypeID);

                        break;


                    // The code value is the ToString of the whole PrimaryObject entry, not the
                    // Name read earlier. This case therefore needs that key even though the
                    // primary-object block treats it as optional.
                    case "EmergencyCmd":

                        journaling.AddMessageItem("TagEmergencyCmd", msgParamDic["TagEmergencyCmd"].ToString());
                        journaling.SetMessageCode("PrimaryDsoObjectName", msgParamDic["PrimaryObject"].ToString(), JournalJalvaroMessageFormat.JalvaroMessageFormatEmergencyCmdID);

                        break;


                    // The dictionary keys TagPortNumber and TagCallType are stored under the item
                    // names PortNumber and CallType; the code value again comes from the
                    // PrimaryObject entry's ToString.
                    case "UnrestrictedZoneCommand":

                        journaling.AddMessageItem("TagCommand", msgParamDic["TagCommand"].ToString());
                        journaling.AddMessageItem("TagPortType", msgParamDic["TagPortType"].ToString());
                        journaling.AddMessageItem("PortNumber", msgParamDic["TagPortNumber"].ToString());
                        journaling.AddMessageItem("CallType", msgParamDic["TagCallType"].ToString());
                        journaling.SetMessageCode("PrimaryDsoObjectName", msgParamDic["PrimaryObject"].ToString(), JournalJalvaroMessageFormat.JalvaroMessageFormatUnrestrictedZoneCommandID);

                        break;


                    // The code value is read from the key TAG_PrimaryObjectName, with its own
                    // casing and underscore, not from the PrimaryObject entry.
                    case "JournalJalvaroMessageFormatforActiveTimings":

                        journaling.AddMessageItem("TagActiveTiming", msgParamDic["TagActiveTiming"].ToString());
                        journaling.SetMessageCode("PrimaryDsoObjectName", msgParamDic["TAG_PrimaryObjectName"].ToString(), JournalJalvaroMessageFormat.ActiveTimimngsID);

                        break;


                    // From here on, every case reads Tag-prefixed keys and takes its time from the
                    // supplied TagDateTime text, so the messageTime worked out above is not
                    // written as an item.
                    case "JournalJalvaroMessageFormatAccessWithoutPersonalDetails":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["TagOrigin"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"].ToString());
                        journaling.AddMessageItem("Action", msgParamDic["TagAction"].ToString());
                        journaling.SetMessageCode("TagBankName", msgParamDic["TagBankName"].ToString(), JournalJalvaroMessageFormat.AccessWithoutPersonalDetailsTypeID);

                        break;


                    // This case matches the one above plus a PersonnelName item read from
                    // TagPersonnelName.
                    case "JournalJalvaroMessageFormatAccessWithPersonalDetails":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["TagOrigin"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"].ToString());
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"].ToString());
                        journaling.AddMessageItem("Action", msgParamDic["TagAction"].ToString());
                        journaling.SetMessageCode("TagBankName", msgParamDic["TagBankName"].ToString(), JournalJalvaroMessageFormat.AccessWithPersonalDetailsTypeID);

                        break;


                    // This variant stores TagBankName as an item and uses TagCompanyName as the
                    // code value instead.
                    case "JournalJalvaroMessageFormatAccessWithPersonalObject":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["TagOrigin"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"].ToString());
                        journaling.AddMessageItem("SecondaryDsoObjectName", msgParamDic["TagSecondaryObjectName"].ToString());
                        journaling.AddMessageItem("Action", msgParamDic["TagAction"].ToString());
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", msgParamDic["TagCompanyName"].ToString(), JournalJalvaroMessageFormat.AccessWithPersonalObjectTypeID);

                        break;


                    // Car allocation with a personnel object records both object names from their
                    // Tag keys and uses TagCompanyName as the code value.
                    case "JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelObject":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("SecondaryDsoObjectName", msgParamDic["TagSecondaryObjectName"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["TagOrigin"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"].ToString());
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", msgParamDic["TagCompanyName"].ToString(), JournalJalvaroMessageFormat.CarAllocationMsgWithPersonnelObjectTypeID);

                        break;


                    // This case uses TagBankName as the code value and adds a PersonnelName item
                    // instead of a secondary object name.
                    case "JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelDetails":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["TagOrigin"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"].ToString());
                        journaling.SetMessageCode("TagBankName", msgParamDic["TagBankName"].ToString(), JournalJalvaroMessageFormat.CarAllocationMsgWithPersonnelDetailsTypeID);

                        break;


                    // This is the same layout as the case above without the personnel name.
                    case "JournalJalvaroMessageFormatCarAllocationMsgWithoutPersonnel":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["TagOrigin"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"].ToString());
                        journaling.SetMessageCode("TagBankName", msgParamDic["TagBankName"].ToString(), JournalJalvaroMessageFormat.CarAllocationMsgWithoutPersonnelTypeID);

                        break;


                    // Destination, TagReason and PersonnelName are passed as raw objects, not
                    // through ToString, so a null value does not fail at this call site.
                    // TagCompanyName goes through Convert.ToString, which turns null into an empty
                    // string; the keys must still be present.
                    case "JournalJalvaroMessageFormatFailedAllocationNoAccess":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TagTerminalID"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"]);
                        journaling.AddMessageItem("TagReason", msgParamDic["TagReason"]);
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"]);
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", Convert.ToString(msgParamDic["TagCompanyName"], CultureInfo.InvariantCulture), JournalJalvaroMessageFormat.FailedAllocationNoAccessTypeID);

                        break;


                    // This case follows the same null handling as the no-access case and adds an
                    // Origin item, also passed as a raw object.
                    case "JournalJalvaroMessageFormatFailedAllocationNoLift":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TagTerminalID"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("Origin", msgParamDic["TagOrigin"]);
                        journaling.AddMessageItem("Destination", msgParamDic["TagDestination"]);
                        journaling.AddMessageItem("TagReason", msgParamDic["TagReason"]);
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"]);
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", Convert.ToString(msgParamDic["TagCompanyName"], CultureInfo.InvariantCulture), JournalJalvaroMessageFormat.FailedAllocationNoLiftTypeID);

                        break;


                    // In this case every item except the company name goes through ToString, so a
                    // null TagPersonnelName throws here, unlike in the cases above.
                    case "JournalJalvaroMessageFormatFailedAllocationUserExpired":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TagTerminalID"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"].ToString());
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", Convert.ToString(msgParamDic["TagCompanyName"], CultureInfo.InvariantCulture), JournalJalvaroMessageFormat.FailedAllocationUserExpiredTypeID);

                        break;


                    // This has the same items and null handling as the user-expired case, with its
                    // own type ID.
                    case "JournalJalvaroMessageFormatFailedAllocationUserNotYetValid":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TagTerminalID"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"].ToString());
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", Convert.ToString(msgParamDic["TagCompanyName"], CultureInfo.InvariantCulture), JournalJalvaroMessageFormat.FailedAllocationUserNotYetValidTypeID);

                        break;


                    // TagSOMCode, TagReason and PersonnelName are passed as raw objects and may be
                    // null without failing here.
                    case "JournalJalvaroMessageFormatFailedAllocationInvalidSOM":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TagTerminalID"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("TagSOMCode", msgParamDic["TagSOMCode"]);
                        journaling.AddMessageItem("TagReason", msgParamDic["TagReason"]);
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"]);
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", Convert.ToString(msgParamDic["TagCompanyName"], CultureInfo.InvariantCulture), JournalJalvaroMessageFormat.FailedAllocationInvalidSOMTypeID);

                        break;


                    // This is like the invalid-SOM case, with TagPIN passed as a raw object in
                    // place of TagReason.
                    case "JournalJalvaroMessageFormatFailedAllocationInvalidPIN":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TagTerminalID"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("TagSOMCode", msgParamDic["TagSOMCode"]);
                        journaling.AddMessageItem("TagPIN", msgParamDic["TagPIN"]);
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"]);
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", Convert.ToString(msgParamDic["TagCompanyName"], CultureInfo.InvariantCulture), JournalJalvaroMessageFormat.FailedAllocationInvalidPINTypeID);

                        break;


                    // TagCardType and TagCardNumber are passed as raw objects beside TagSOMCode,
                    // so any of them may be null at this call site.
                    case "JournalJalvaroMessageFormatFailedAllocationInvalidCard":

                        journaling.AddMessageItem("PrimaryDsoObjectName", msgParamDic["TagPrimaryObjectName"].ToString());
                        journaling.AddMessageItem("TagTerminalID", msgParamDic["TagTerminalID"].ToString());
                        journaling.AddMessageItem("DateTime", msgParamDic["TagDateTime"].ToString());
                        journaling.AddMessageItem("TagSOMCode", msgParamDic["TagSOMCode"]);
                        journaling.AddMessageItem("TagCardType", msgParamDic["TagCardType"]);
                        journaling.AddMessageItem("TagCardNumber", msgParamDic["TagCardNumber"]);
                        journaling.AddMessageItem("PersonnelName", msgParamDic["TagPersonnelName"]);
                        journaling.AddMessageItem("TagBankName", msgParamDic["TagBankName"].ToString());
                        journaling.SetMessageCode("TagCompanyName", Convert.ToString(msgParamDic["TagCompanyName"], CultureInfo.InvariantCulture), JournalJalvaroMessageFormat.FailedAllocationInvalidCardTypeID);

                        break;

                    default:
                        // An unknown or null format sends nothing and raises no error; the entry
                        // built above is still disposed in the finally block.
                        toSendJournalMessage = false;
                        break;
                }

                if (toSendJournalMessage)
                {
                    // NoForward is set only on entries that are about to be sent, after all items
                    // and the message code are in place.
                    journaling.NoForward = true;
                    journaling.Send();
                }

            }


            catch (Exception ex)
            {

                // The full exception text, including the stack trace, is logged as an Error entry.
                // The bare throw then rethrows the same exception with its original stack trace
                // for the caller.
                logError.WriteLogEntry(ex.ToString(), EventLogEntryType.Error);
                throw;

            }
            finally
            {
                journaling.Dispose();
                // This runs after the entry is disposed; if disposing the entry throws, this line
                // does not run.
                logError.Dispose();
            }
        }


        #region Disposable

        /// <summary>
        /// To track whether Dispose has been called.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Dispose 
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases the logger field, and SuppressFinalize then keeps the
            // finalizer from running for an object that has already been cleaned up.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeat calls return at once, so this method releases the
            // field at most once.
            if (disposed)
            {
                return;
            }
            // Only the explicit Dispose path touches logError. The finalizer passes false because
            // managed objects it refers to may already have been finalized.
            if (disposing)
            {
                // Free managed resources.
                if (logError != null)
                {
                    logError.Dispose();
                }
            }
            // Set on both paths, so a later explicit Dispose after finalization, or a second
            // Dispose, does nothing.
            disposed = true;
        }
        /// <summary>
        /// Finilizer
        /// </summary>
        ~JalvaroMessages()
        {
            // The finalizer runs only if Dispose was never called. Because it passes false, it
            // releases nothing and only marks the object as disposed.
            Dispose(false);
        }
        #endregion Disposable  
    }
}
