using System;
using System.Collections.Generic;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;

namespace BRAVEBEX.Enterprice.Elevator.Veldadex.Victor.JournalHelper
{
    /// <summary>
    /// Journal plug-in for the Veldadex elevator system messages: turns an IJournalHelper request of
    /// message type JournalVeldadexElevatorMessageType into one Journaling entry of that log type,
    /// with the message items its format tags name and the format's message id, and sends it.
    /// Any failure, such as a missing dictionary key, is caught and logged, so no entry is sent and
    /// nothing reaches the caller.
    /// </summary>
    public class VeldadexElevatorJournalMessage : BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalMessageContract
    {
        protected ErrorLogger log_Error = new ErrorLogger("BRAVEBEX.Enterprice.Elevator.Veldadex.Victor.JournalHelper.VeldadexElevatorJournalMessage");

        private string _errorText = string.Empty;

        /// <summary>
        /// Defines the messages which are going to be sent on journal
        /// </summary>
        /// <param name="journalHelper">It contains all the necessary inputs for defining the message and the to/from address</param>
        public void JournalMessage(BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalHelper journalHelper)
        {
            try
            {
                Dictionary<string, object> jmFormat = journalHelper.MsgFormatParameterDictionary;

                // Any PersistMessage value not listed below, DoNotPersistMessage included, keeps
                // the default Enqueue.
                JournalLogProcessControlEnum persistOption = JournalLogProcessControlEnum.Enqueue;
                switch (journalHelper.MsgPersistOption)
                {
                    case BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.PersistQueue:
                        persistOption = JournalLogProcessControlEnum.InitialQueue;
                        break;
                    case BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.PersistDatabase:
                        persistOption = JournalLogProcessControlEnum.PersistDb;
                        break;
                    case BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.PersistQueueAndDatabase:
                        persistOption = JournalLogProcessControlEnum.PersistDbAndInitialQueue;
                        break;
                }

                // MessageTime comes formatted with the invariant culture; both times fall back to
                // the current clock when absent.
                DateTime messageTime = DateTime.Now;
                DateTime messageUtc = DateTime.Now.ToUniversalTime();
                if (jmFormat.ContainsKey("MessageTime"))
                {
                    messageTime = Convert.ToDateTime(jmFormat["MessageTime"], System.Globalization.CultureInfo.InvariantCulture);
                }
                if (jmFormat.ContainsKey("MessageUtc"))
                {
                    messageUtc = Convert.ToDateTime(jmFormat["MessageUtc"], System.Globalization.CultureInfo.InvariantCulture);
                }

                Journaling journalEvent = new Journaling(typeof(JournalVeldadexElevatorMessageType));
                DataServiceObject primaryDso = null;
                if (jmFormat.ContainsKey("PrimaryObject") && jmFormat["PrimaryObject"] != null)
                {
                    primaryDso = (DataServiceObject)jmFormat["PrimaryObject"];
                    if (!String.IsNullOrWhiteSpace(Convert.ToString(primaryDso["Name"])))
                    {
                        journalEvent.PrimaryObjectName = primaryDso["Name"].ToString();
                    }
                    if (null != primaryDso.ObjectKey)
                    {
                        journalEvent.PrimaryObjectKey = primaryDso.ObjectKey;
                    }
                }

                journalEvent.MessageUTC = messageUtc;
                journalEvent.MessageDateTime = messageTime;
                journalEvent.ServerDateTime = DateTime.Now;
                journalEvent.ServerUTC = DateTime.UtcNow;
                journalEvent.PersistOption = persistOption;

                _errorText = journalHelper.MessageFormatProperty;
                // Each format name is paired with 070's format class of the same name: its tags
                // name the message items, its MessageId is the message code.
                int messageId;
                switch (journalHelper.MessageFormatProperty)
                {
                    // Link status of the elevator system: destination dispatch (ELI) servers A to E
                    // and direct access (RCGIF) servers A to E. The one item is the system's name.
                    case "JournalVeldadexElevatorMessageFormatString_1":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorPrimaryOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_2":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorPrimaryOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_3":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorBackupOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_4":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorBackupOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_11":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_12":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_13":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessPrimaryOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_14":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessBackupOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_21":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorServerCOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_22":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorSeverCOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_23":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorServerDOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_24":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorServerDOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_25":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorServerEOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_26":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorServerEOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_27":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessServerCOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_28":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessServerCOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_29":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessServerDOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_30":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessServerDOfflineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_31":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessServerEOnlineMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_32":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorDirectAccessServerEOfflineMessageId;
                        break;

                    // An illegal DOP / DOP floor: the DOP or floor, then the system's name.
                    case "JournalVeldadexElevatorMessageFormatString_5":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorIllegalDopID;
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_DopName, Convert.ToString(jmFormat["DopName"]));
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_6":
                        messageId = JournalVeldadexElevatorMessageFormat.ElevatorIllegalFloorID;
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_FloorName, Convert.ToString(jmFormat["FloorName"]));
                        break;

                    // Landing selections at a DOP (7) or in a car (9, 10): user, source, destination, side.
                    case "JournalVeldadexElevatorMessageFormatString_7":
                    case "JournalVeldadexElevatorMessageFormatString_9":
                    case "JournalVeldadexElevatorMessageFormatString_10":
                        messageId = journalHelper.MessageFormatProperty == "JournalVeldadexElevatorMessageFormatString_7"
                            ? JournalVeldadexElevatorMessageFormat.VeldadexLandingSelectionId
                            : journalHelper.MessageFormatProperty == "JournalVeldadexElevatorMessageFormatString_9"
                                ? JournalVeldadexElevatorMessageFormat.VeldadexCopLandingSelectionMessageByElevatorNameId
                                : JournalVeldadexElevatorMessageFormat.VeldadexCopLandingSelectionId;
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_User, Convert.ToString(jmFormat["User"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_SourceFloor, Convert.ToString(jmFormat["SourceFloor"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_DestinationFloor, Convert.ToString(jmFormat["DestinationFloor"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_FloorSide, Convert.ToString(jmFormat["FloorSide"]));
                        break;

                    // A dispatch call timed out: the user and the floor it was made from.
                    case "JournalVeldadexElevatorMessageFormatString_8":
                        messageId = JournalVeldadexElevatorMessageFormat.LandingSelectionTimedOutId;
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_User, Convert.ToString(jmFormat["User"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_FloorName, Convert.ToString(jmFormat["SourceFloor"]));
                        break;

                    // A car dispatched for a user.
                    case "JournalVeldadexElevatorMessageFormatString_15":
                        messageId = JournalVeldadexElevatorMessageFormat.VeldadexTransportationMessageId;
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_User, Convert.ToString(jmFormat["User"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_Elevator, Convert.ToString(jmFormat["ServingElevatorId"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_UserType, Convert.ToString(jmFormat["UserType"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_DestinationFloor, Convert.ToString(jmFormat["DestinationFloor"]));
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_FloorSide, Convert.ToString(jmFormat["FloorSide"]));
                        break;

                    // The direct access response for a user: the response text comes under "Object".
                    case "JournalVeldadexElevatorMessageFormatString_16":
                        messageId = JournalVeldadexElevatorMessageFormat.VeldadexTransportationResponseMessageId;
                        journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_User, Convert.ToString(jmFormat["User"]));
                        break;

                    // The server component initializing / initialized: fixed text, no items.
                    case "JournalVeldadexElevatorMessageFormatString_17":
                        messageId = JournalVeldadexElevatorMessageFormat.VeldadexServerComponentMessageId;
                        break;
                    case "JournalVeldadexElevatorMessageFormatString_18":
                        messageId = JournalVeldadexElevatorMessageFormat.VeldadexServerComponentInitializedMessageId;
                        break;

                    // An unknown format name is logged as a warning and nothing is sent.
                    default:
                        log_Error.WriteLogEntry("Invalid MessageFormatProperty " + journalHelper.MessageFormatProperty, EventLogEntryType.Warning);
                        return;
                }

                // The message code goes with the "Object" item where the format names one, else
                // with the DateTime item every entry carries.
                if (jmFormat.ContainsKey("Object"))
                {
                    journalEvent.AddMessageItem(JournalVeldadexElevatorMessageFormat.TAG_DateTime, messageTime.ToString());
                    journalEvent.SetMessageCode(JournalVeldadexElevatorMessageFormat.TAG_Object, Convert.ToString(jmFormat["Object"]), messageId);
                }
                else
                {
                    journalEvent.SetMessageCode(JournalVeldadexElevatorMessageFormat.TAG_DateTime, messageTime.ToString(), messageId);
                }
                // The state code of a user's call is added when the call names its user object.
                if (null != primaryDso && jmFormat.ContainsKey("stateCode"))
                {
                    journalEvent.SetMessageCode("StateCode", Convert.ToString(jmFormat["stateCode"]), messageId);
                }

                journalEvent.NoForward = true;
                journalEvent.Send();
            }
            catch (Exception ex)
            {
                log_Error.WriteLogEntry(_errorText + ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns the message type of the current plugin. It is used for distinguishing between plugins
        /// </summary>
        /// <returns>The message type</returns>
        public string MessageType()
        {
            // Matches the MessageTypeProperty the Veldadex server component (063) sends and the name
            // of the log type JournalVeldadexElevatorMessageType.
            return "JournalVeldadexElevatorMessageType";
        }

        /// <summary>
        /// Returns the contract type of the plugin, based on this information ACVS will call the appropriate method
        /// </summary>
        public BRAVEBEX.Intrusion.Common.JournalMessageContract.ContractType MessageContractType
        {
            get { return BRAVEBEX.Intrusion.Common.JournalMessageContract.ContractType.Message; }
        }
    }
}
