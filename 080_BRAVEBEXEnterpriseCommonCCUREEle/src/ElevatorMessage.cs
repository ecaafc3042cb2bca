/*
 * Turns one elevator event, described by an IJournalHelper's format property and parameter
 * dictionary, into a Journaling record and sends it. JournalMessage maps the helper's persist
 * option to a journal process-control value and resolves the message timestamps. It then reads
 * optional primary and secondary data service objects and picks one format case, which adds
 * message items and a numeric message code. MessageContractType and MessageType identify the
 * contract to whoever dispatches journal messages. The _errorText field carries the most recently
 * chosen case name between calls so the catch handler can prefix its log entry with it.
 */
using System;
using System.Diagnostics;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Client.CCUREElevatorJournalMessageType;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Common.CCUREElevatorJournalHelper
{
    /// <summary>
    /// Each call to JournalMessage builds and sends at most one Journaling event; unknown format
    /// names produce a warning log and no event.
    /// </summary>
    public class ElevatorMessage : IJournalMessageContract
    {
        /// <summary>
        /// The logger is created per instance and tagged with the full class path, so entries from
        /// every instance share that source name.
        /// </summary>
        protected ErrorLogger Log_error = new ErrorLogger("BRAVEBEX.Enterprise.Common.CCUREElevatorJournalHelper.ElevatorMessage");

        /// <summary>
        /// This holds the name of the format case being built so a failure can be logged with it.
        /// It is an instance field that is only reassigned inside a matched case. An exception
        /// raised before the switch therefore logs the previous call's case name, or an empty
        /// prefix on the first call.
        /// </summary>
        private string _errorText = string.Empty;

        #region Journal Message Implement

        /// <summary>
        /// Any exception from casting, parsing or dictionary lookups is caught at the end of this
        /// method and logged, so callers never see a failure and no event is sent for that message.
        /// </summary>
        public void JournalMessage(IJournalHelper journalHelper)
        {
            try
            {
                // Every value below is read from this dictionary by key, and the key spellings
                // must match what the caller stores. For example, the state code is read as
                // lowercase "stateCode".
                var journalData = journalHelper.MsgFormatParameterDictionary;

                // Enqueue is the starting value, so a persist option that matches none of the four
                // cases below is still enqueued.
                var msgPersistOption = JournalLogProcessControlEnum.Enqueue;
                // The mapping is one to one: PersistNone to Enqueue, PersistQueue to InitialQueue,
                // PersistDatabase to PersistDb, and PersistQueueAndDatabase to
                // PersistDbAndInitialQueue.
                switch (journalHelper.MsgPersistOption)
                {
                    case PersistMessage.PersistNone:
                        msgPersistOption = JournalLogProcessControlEnum.Enqueue;
                        break;
                    case PersistMessage.PersistQueue:
                        msgPersistOption = JournalLogProcessControlEnum.InitialQueue;
                        break;
                    case PersistMessage.PersistDatabase:
                        msgPersistOption = JournalLogProcessControlEnum.PersistDb;
                        break;
                    case PersistMessage.PersistQueueAndDatabase:
                        msgPersistOption = JournalLogProcessControlEnum.PersistDbAndInitialQueue;
                        break;
                }

                // These defaults stand when the caller supplies no times. The UTC default comes
                // from a second clock read, so it can differ from the local default by the time
                // between the two reads.
                var dtLocalTime = DateTime.Now;
                var dtUtcTime = DateTime.Now.ToUniversalTime();

                // A supplied "MessageTime" replaces only the local time and a supplied
                // "MessageUtc" replaces only the UTC time. Supplying one without the other can
                // leave the two values describing different instants.
                if (journalData.ContainsKey("MessageTime"))
                {
                    // Convert.ToDateTime parses a string value using the current culture. A value
                    // it cannot convert throws, which is handled by the catch at the end.
                    dtLocalTime = Convert.ToDateTime(journalData["MessageTime"]);
                }
                if (journalData.ContainsKey("MessageUtc"))
                {
                    dtUtcTime = Convert.ToDateTime(journalData["MessageUtc"]);
                }

                // The event is tied to JournalElevatorMessageType, the same name that MessageType
                // returns.
                var journalEvent = new Journaling(typeof(JournalElevatorMessageType));
                DataServiceObject paramDataSvcObj = null;
                // The cast assumes the "PrimaryObject" entry is a DataServiceObject; any other
                // type throws InvalidCastException, which ends in the catch. The pin-code cases
                // below read the name set here, so this step must run before the switch.
                if (journalData.ContainsKey("PrimaryObject"))
                {
                    paramDataSvcObj = (DataServiceObject)journalData["PrimaryObject"];
                    // A blank or whitespace-only name is not copied, so the event keeps whatever
                    // primary name Journaling started with. Calling ToString on a null "Name"
                    // value would throw before this test and reach the catch.
                    if (!String.IsNullOrWhiteSpace(paramDataSvcObj["Name"].ToString()))
                    {
                        journalEvent.PrimaryObjectName = paramDataSvcObj["Name"].ToString();
                    }
                    // The key is copied only when present, so an object without a key still
                    // contributes its name.
                    if (null != paramDataSvcObj.ObjectKey)
                    {
                        journalEvent.PrimaryObjectKey = paramDataSvcObj.ObjectKey;
                    }
                }

                // The secondary object is handled the same way as the primary one. Its name
                // becomes the "Object" code value in the pin-code cases.
                DataServiceObject pinCodeDataSvcObj = null;
                if (journalData.ContainsKey("SecondaryObject"))
                {
                    pinCodeDataSvcObj = (DataServiceObject)journalData["SecondaryObject"];
                    if (!String.IsNullOrWhiteSpace(pinCodeDataSvcObj["Name"].ToString()))
                    {
                        journalEvent.SecondaryObjectName = pinCodeDataSvcObj["Name"].ToString();
                    }
                    if (null != pinCodeDataSvcObj.ObjectKey)
                    {
                        journalEvent.SecondaryObjectKey = pinCodeDataSvcObj.ObjectKey;
                    }
                }
                
                //Set processed Event parameter value
                journalEvent.MessageUTC = dtUtcTime;
                // MessageDateTime and MessageUTC record when the event happened, from the caller's
                // values when given. The server fields below are always taken from the clock at
                // build time.
                journalEvent.MessageDateTime = dtLocalTime;
                journalEvent.ServerDateTime = DateTime.Now;
                journalEvent.ServerUTC = DateTime.UtcNow;
                // The process-control value chosen from the helper's persist option travels with
                // the event into Send.
                journalEvent.PersistOption = msgPersistOption;

                // This flag is cleared only by the default case, which is the only path that skips
                // Send.
                bool processMsg = true;

                // Cases are matched on the exact, case-sensitive format string. Each one records
                // its name in _errorText, adds a "DateTime" item formatted with the current
                // culture, and sets one code with a number unique to that case.
                switch (journalHelper.MessageFormatProperty)
                {
                    case "JournalElevatorMessageFormatString_ElevatorOnline":
                        {
                            // The device status cases (elevator and kiosk online or offline, and
                            // floor lock, unlock and normal) all need an "Object" entry in the
                            // dictionary and add no other items.
                            _errorText = "JournalElevatorMessageFormatString_ElevatorOnline";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            // For example, an ElevatorOnline message whose "Object" entry is "Car
                            // 1" gets code 10001 with that text, and an ElevatorOffline message
                            // uses 10002.
                            journalEvent.SetMessageCode("Object", journalData["Object"].ToString(), 10001);
                            break;
                        }

                    case "JournalElevatorMessageFormatString_ElevatorOffline":
                        {
                            _errorText = "JournalElevatorMessageFormatString_ElevatorOffline";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.SetMessageCode("Object", journalData["Object"].ToString(), 10002);
                            break;
                        }

                    // The landing selection cases need "User", "FloorSide" and "LandingNumber"
                    // entries. The variant that ends in Message differs only in code, 10006
                    // instead of 10003.
                    case "JournalElevatorMessageFormatString_LandingSelection":
                        {
                            _errorText = "JournalElevatorMessageFormatString_LandingSelection";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalData["User"].ToString());
                            journalEvent.AddMessageItem("FloorSide", journalData["FloorSide"].ToString());
                            journalEvent.SetMessageCode("LandingNumber", journalData["LandingNumber"].ToString(), 10003);
                            // The state code is added only when a primary object was supplied,
                            // although it is read from the "stateCode" dictionary entry rather
                            // than from that object. With a primary object present and no
                            // "stateCode" entry, the lookup fails and the catch logs it.
                            if (null != (paramDataSvcObj))
                            {
                                // The same numeric code is passed again here, this time with the
                                // "StateCode" name and the state value.
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10003);
                            }
                            break;
                        }
                    case "JournalElevatorMessageFormatString_KioskOnline":
                        {
                            _errorText = "JournalElevatorMessageFormatString_KioskOnline";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.SetMessageCode("Object", journalData["Object"].ToString(), 10004);
                            break;
                        }

                    case "JournalElevatorMessageFormatString_KioskOffline":
                        {
                            _errorText = "JournalElevatorMessageFormatString_KioskOffline";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.SetMessageCode("Object", journalData["Object"].ToString(), 10005);
                            break;
                        }

                    case "JournalElevatorMessageFormatString_LandingSelectionMessage":
                        {
                            _errorText = "JournalElevatorMessageFormatString_LandingSelectionMessage";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalData["User"].ToString());
                            journalEvent.AddMessageItem("FloorSide", journalData["FloorSide"].ToString());
                            journalEvent.SetMessageCode("LandingNumber", journalData["LandingNumber"].ToString(), 10006);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10006);
                            }
                            break;
                        }

                    // This variant uses "SourceFloor" and "DestinationFloor" items in place of a
                    // landing number, and it sets the code on "FloorSide" rather than on
                    // "LandingNumber".
                    case "JournalElevatorMessageFormatString_LandingSelectionMessageByFloorName":
                        {
                            _errorText = "JournalElevatorMessageFormatString_LandingSelectionMessageByFloorName";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalData["User"].ToString());
                            journalEvent.AddMessageItem("SourceFloor", journalData["SourceFloor"].ToString());
                            journalEvent.AddMessageItem("DestinationFloor", journalData["DestinationFloor"].ToString());
                            journalEvent.SetMessageCode("FloorSide", journalData["FloorSide"].ToString(), 10007);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10007);
                            }
                            break;
                        }
                        // Floor Side Message Locked
                    case "JournalElevatorMessageFormatString_FloorLock":
                        {
                            _errorText = "JournalElevatorMessageFormatString_FloorLock";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.SetMessageCode("Object", journalData["Object"].ToString(), 10008);
                            break;
                        }

                    //Floor Side Message Unlocked
                    case "JournalElevatorMessageFormatString_FloorUnlock":
                        {
                            _errorText = "JournalElevatorMessageFormatString_FloorUnlock";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.SetMessageCode("Object", journalData["Object"].ToString(), 10009);
                            break;
                        }
                    //Floor Side Message Normal
                    case "JournalElevatorMessageFormatString_FloorNormal":
                        {
                            _errorText = "JournalElevatorMessageFormatString_FloorNormal";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.SetMessageCode("Object", journalData["Object"].ToString(), 10010);
                            break;
                        }

                    // The pin-code cases take "User" and "Object" from the primary and secondary
                    // object names set above rather than from dictionary entries. When either
                    // object was missing, its name is whatever Journaling held by default.
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Admitted":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Admitted";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            // The primary object name is passed even when it was skipped above for
                            // being blank, so this item depends on Journaling's initial value in
                            // that case.
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            // The codes are not in case order: Admitted uses 10011, Rejected
                            // 10012, Clearance 10014, Credential 10016, Schedule 10015,
                            // UnknownPinEntry 10013, and the credential-state variants 10017
                            // through 10021.
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10011);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10011);
                            }
                            break;
                        }

                    // Floor Pin Code rejected
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10012);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10012);
                            }
                            break;
                        }

                    //Floor Clearance Rejected
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Clearance":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Clearance";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10014);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10014);
                            }
                            break;
                        }
                    //Floor Credential Rejected
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Credential":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Credential";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10016);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10016);
                            }
                            break;
                        }

                    //Floor Schedule Rejected
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Schedule":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Schedule";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10015);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10015);
                            }
                            break;
                        }

                    // Floor Pin Code Unknown Card presented  
                    case "JournalElevatorMessageFormatString_PinCodeMessage_UnknownPinEntry":
                        {
                            // An unknown pin entry has no user, so the primary object name is used
                            // as the "Object" value and no state code is added.
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_UnknownPinEntry";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.SetMessageCode("Object", journalEvent.PrimaryObjectName, 10013);
                            break;
                        }

                    //Floor Credential Rejected CredentialStolen
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialStolen":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialStolen";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10017);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10017);
                            }
                            break;
                        }

                    //Floor Credential Rejected CredentialLost
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialLost":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialLost";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10018);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10018);
                            }
                            break;
                        }

                    //Floor Credential Rejected CredentialDisabled
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabled":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabled";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            // Only this case checks the secondary name for null. Without a
                            // secondary name it sends the event with a state code but no "Object"
                            // code.
                            if (null != journalEvent.SecondaryObjectName)
                            {
                                journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10019);
                            }
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10019);
                            }
                            break;
                        }

                    //Floor Credential Rejected CredentialDisabledByInactivity
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabledByInactivity":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabledByInactivity";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10020);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10020);
                            }
                            break;
                        }
                    //Floor Credential Rejected CredentialExpired
                    case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialExpired":
                        {
                            _errorText = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialExpired";
                            journalEvent.AddMessageItem("DateTime", dtLocalTime.ToString());
                            journalEvent.AddMessageItem("User", journalEvent.PrimaryObjectName);
                            journalEvent.SetMessageCode("Object", journalEvent.SecondaryObjectName, 10021);
                            if (null != (paramDataSvcObj))
                            {
                                journalEvent.SetMessageCode("StateCode", journalData["stateCode"].ToString(), 10021);
                            }
                            break;
                        }

                    // An unrecognised format name is not an exception. It writes a warning and
                    // returns without sending, and _errorText keeps its previous value.
                    default:
                        {
                            Log_error.WriteLogEntry("Invalid MessageFormatProperty", EventLogEntryType.Warning);
                            // Clearing the flag here is what stops Send from running for unknown
                            // formats.
                            processMsg = false;
                            break;
                        }
                }
                // Don't send unnecessary event
                if (processMsg)
                {
                    // NoForward is set on every event sent from here before Send is called.
                    journalEvent.NoForward = true;
                    journalEvent.Send();
                }
            }
            catch (Exception ex)
            {
                // The log entry is the stored case name followed directly by the exception text
                // with no separator, and it is logged at error level. No event is sent for a
                // message that reaches this point.
                Log_error.WriteLogEntry(_errorText + ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// The contract type is fixed as SecurityExpertClientEvent for every instance, whatever
        /// message is being journaled.
        /// </summary>
        public ContractType MessageContractType
        {
            get { return ContractType.SecurityExpertClientEvent; }
        }

        /// <summary>
        /// The name returned matches the JournalElevatorMessageType type used to construct each
        /// Journaling event above.
        /// </summary>
        public string MessageType()
        {
            return "JournalElevatorMessageType";
        }
        #endregion
    }
}
