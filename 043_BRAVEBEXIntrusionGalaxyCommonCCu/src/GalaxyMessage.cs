/*
 * Turns one parameter dictionary from an IJournalHelper into a single Journaling entry of type
 * JournalGalaxyMessage and sends it. JournalMessage first maps the optional PersistOption value
 * onto a JournalLogProcessControlEnum and reads the two caller-supplied message times. It then
 * picks one of four layouts by the helper's MessageFormatProperty string, fills in object names,
 * keys and message items, attaches a code from 9001 to 9004, and calls Send. Any exception is
 * caught and logged, prefixed with _errorText, which the layout branch that was entered sets
 * before it reads anything.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Intrusion.Galaxy.Client.CCureResourceObjects;

namespace BRAVEBEX.Intrusion.Galaxy.Common.CCureJournalHelper
{
    /// <summary>
    /// Sample shows to use journaling object properties not standard message item fields.
    /// </summary>
    public class GalaxyMessage : IJournalMessageContract
    {
        /// <summary>
        /// Non static error logger
        /// </summary>
        protected ErrorLogger LogError = new ErrorLogger("BRAVEBEX.Intrusion.Galaxy.Common.CCureJournalHelper.GalaxyMessage");

        /// <summary>
        /// Holds the label of the last layout branch this instance entered. An exception raised
        /// before the switch is logged with the label left by a previous call, or with nothing on
        /// the first call.
        /// </summary>
        private string _errorText = "";

        /// <summary>
        ///  This contract corresponds to CrossFire 7.2 and above
        /// </summary>
        public ContractType MessageContractType
        {
            // Fixed value, so every instance reports the same contract version whatever message it
            // builds.
            get { return ContractType.Version72; }
        }

        /// <summary>
        /// This defines the specific message type in the Journaling system
        /// </summary>
        public string MessageType()
        {
            // Constant string, the same as the type name passed to the Journaling constructor
            // below.
            return "JournalGalaxyMessage";
        }

        /// <summary>
        /// Adds an intrusion panel state change message to the journal system using all observable properties exposed by Intrusion panel object. 
        /// </summary> 
        public void JournalMessage(IJournalHelper journalHelper)
        {
            // Missing dictionary keys (KeyNotFoundException), wrong value types
            // (InvalidCastException) and null values (NullReferenceException) all end in the catch
            // below, so the caller never sees a failure.
            try
            {
                Dictionary<string, Object> myMsgFormatParameter = journalHelper.MsgFormatParameterDictionary;

                // PersistOption vars
                JournalLogProcessControlEnum persistOption = JournalLogProcessControlEnum.WriteToJournalLogOnlyNoMessageProcessing;
                // The default used when PersistOption is absent; through the switch it gives
                // WriteToJournalLogOnlyNoMessageProcessing.
                PersistMessage callingMethodPersistOption = PersistMessage.NoPersistMessageProcessing;

                // PersistOption is the only optional key. Every other key is read with the indexer
                // and throws if absent.
                if (myMsgFormatParameter.ContainsKey("PersistOption"))
                {
                    // Unboxing cast: the stored value must be a boxed PersistMessage, otherwise
                    // the call fails into the catch.
                    callingMethodPersistOption = (PersistMessage)myMsgFormatParameter["PersistOption"];
                }

                // Maps one enum onto the other case by case, e.g. DispatchMessageOnly gives
                // DispatchMessageOnly. A value outside these four cases leaves persistOption at
                // its initial WriteToJournalLogOnlyNoMessageProcessing.
                switch (callingMethodPersistOption)
                {
                    case PersistMessage.NoPersistMessageProcessing:
                        persistOption = JournalLogProcessControlEnum.WriteToJournalLogOnlyNoMessageProcessing; //Forward the message further? No.
                        break;
                    case PersistMessage.DispatchAndPersistMessage:
                        persistOption = JournalLogProcessControlEnum.WriteToJournalLogAndForwardToServer; // Forward the message further? Yes and write to the log.
                        break;
                    case PersistMessage.DispatchMessageOnly:
                        persistOption = JournalLogProcessControlEnum.DispatchMessageOnly;    // Forward the message further? Yes but do NOT write to the log.
                        break;
                    case PersistMessage.PersistMessageOnly:
                        persistOption = JournalLogProcessControlEnum.WriteToJournalLogOnly;
                        break;
                }



                // Both times are required and must be boxed DateTime values. A null entry makes
                // the unboxing throw.
                DateTime messageTime = (DateTime)myMsgFormatParameter["MessageTime"];
                DateTime messageUTC = (DateTime)myMsgFormatParameter["MessageUtc"];


                //Create a new message object
                Journaling jrn = new Journaling(typeof(JournalGalaxyMessage));

                //Set all possible properties
                jrn.MessageUTC = messageUTC; jrn.MessageDateTime = messageTime;

                // Server times are taken at the moment of building, independent of the caller's
                // message times above.
                jrn.ServerDateTime = DateTime.Now; jrn.ServerUTC = DateTime.UtcNow;


                //Logging option set above.
                jrn.PersistOption = persistOption;

                // An unmatched format string hits no case, so the journal object is built but
                // never sent and nothing is logged.
                switch (journalHelper.MessageFormatProperty)
                {
                    case "JournalGalaxyMessageFormatString9001":
                        {
                            #region 9001

                            // Set before any lookup, so a failure inside this branch is logged
                            // with this prefix.
                            _errorText = "JournalGalaxyMessageFormatString9001:";

                            // The 9001 layout is the only one that needs both PrimaryObject and
                            // SecondaryObject entries.
                            DataServiceObject primaryObject = (DataServiceObject)myMsgFormatParameter["PrimaryObject"];

                            // A null Name value throws on ToString and aborts the message. An
                            // empty name just leaves PrimaryObjectName unset.
                            if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                            {
                                jrn.PrimaryObjectName = primaryObject["Name"].ToString();
                            }

                            // The key is copied only when present, so a keyless object still
                            // produces a message.
                            if (null != primaryObject.ObjectKey)
                            {
                                jrn.PrimaryObjectKey = primaryObject.ObjectKey;
                            }

                            DataServiceObject secondaryObject = (DataServiceObject)myMsgFormatParameter["SecondaryObject"];

                            if (!string.IsNullOrEmpty(secondaryObject["Name"].ToString()))
                            {
                                jrn.SecondaryObjectName = secondaryObject["Name"].ToString();
                            }

                            if (null != secondaryObject.ObjectKey)
                            {
                                jrn.SecondaryObjectKey = secondaryObject.ObjectKey;
                            }

                            // ToString formats with the current culture, so the text of this item
                            // depends on the host's regional settings.
                            jrn.AddMessageItem("DateTime", messageTime.ToString());
                            jrn.AddMessageItem("PrimaryDsoObjectName", myMsgFormatParameter["PrimaryDsoObjectName"].ToString());
                            jrn.AddMessageItem("NewStateChange", myMsgFormatParameter["NewStateChange"].ToString());
                            // The fourth value goes through SetMessageCode together with the code
                            // 9001 instead of AddMessageItem. Every branch does this with its own
                            // code, which matches the number in its format string.
                            jrn.SetMessageCode("SecondaryDsoObjectName", myMsgFormatParameter["SecondaryDsoObjectName"].ToString(), 9001);

                            //Set logging option
                            jrn.PersistOption = persistOption;

                            //Don't dispatch further
                            jrn.NoForward = true;

                            //Send this message
                            jrn.Send();

                            #endregion
                        }
                        // Each branch sends at most once, and only after every lookup in it
                        // succeeded.
                        break;
                    case "JournalGalaxyMessageFormatString9002":
                        {
                            #region 9002

                            // Label for failures inside the 9002 layout.
                            _errorText = "JournalGalaxyMessageFormatString9002:";

                            // The 9002 layout reads only the primary object. SecondaryObject is
                            // neither required nor set.
                            DataServiceObject primaryObject = (DataServiceObject)myMsgFormatParameter["PrimaryObject"];

                            if (!String.IsNullOrEmpty(primaryObject["Name"].ToString()))
                            {
                                jrn.PrimaryObjectName = primaryObject["Name"].ToString();
                            }

                            if (null != primaryObject.ObjectKey)
                            {
                                jrn.PrimaryObjectKey = primaryObject.ObjectKey;
                            }


                            jrn.AddMessageItem("DateTime", messageTime.ToString());
                            jrn.AddMessageItem("NewStateChange", myMsgFormatParameter["NewStateChange"].ToString());
                            // Here PrimaryDsoObjectName carries code 9002, while in 9001 it is an
                            // ordinary item.
                            jrn.SetMessageCode("PrimaryDsoObjectName", myMsgFormatParameter["PrimaryDsoObjectName"].ToString(), 9002);


                            //Set logging option
                            jrn.PersistOption = persistOption;

                            //Don't dispatch further
                            jrn.NoForward = true;

                            //Send this message
                            jrn.Send();

                            #endregion
                        }
                        break;
                    case "JournalGalaxyMessageFormatString9003":
                        {
                            #region 9003

                            // Label for failures inside the 9003 layout.
                            _errorText = "JournalGalaxyMessageFormatString9003:";

                            DataServiceObject primaryObject = (DataServiceObject)myMsgFormatParameter["PrimaryObject"];

                            if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                            {
                                jrn.PrimaryObjectName = primaryObject["Name"].ToString();
                            }

                            if (null != primaryObject.ObjectKey)
                            {
                                jrn.PrimaryObjectKey = primaryObject.ObjectKey;
                            }


                            jrn.AddMessageItem("DateTime", messageTime.ToString());
                            // ObjectType is a required key for the 9003 and 9004 layouts only.
                            jrn.AddMessageItem("ObjectType", myMsgFormatParameter["ObjectType"].ToString());
                            jrn.AddMessageItem("PrimaryDsoObjectName", myMsgFormatParameter["PrimaryDsoObjectName"].ToString());
                            // In 9003 NewStateChange carries the code, e.g. a state text plus
                            // 9003, not PrimaryDsoObjectName.
                            jrn.SetMessageCode("NewStateChange", myMsgFormatParameter["NewStateChange"].ToString(), 9003);
                            //Set logging option
                            jrn.PersistOption = persistOption;

                            //Don't dispatch further
                            jrn.NoForward = true;

                            //Send this message
                            jrn.Send();

                            #endregion
                        }
                        break;
                    case "JournalGalaxyMessageFormatString9004":
                        {
                            #region 9004

                            // Label for failures inside the 9004 layout.
                            _errorText = "JournalGalaxyMessageFormatString9004:";

                            DataServiceObject primaryObject = (DataServiceObject)myMsgFormatParameter["PrimaryObject"];

                            if (!String.IsNullOrEmpty(primaryObject["Name"].ToString()))
                            {
                                jrn.PrimaryObjectName = primaryObject["Name"].ToString();
                            }

                            if (null != primaryObject.ObjectKey)
                            {
                                jrn.PrimaryObjectKey = primaryObject.ObjectKey;
                            }


                            jrn.AddMessageItem("DateTime", messageTime.ToString());
                            jrn.AddMessageItem("ObjectType", myMsgFormatParameter["ObjectType"].ToString());
                            // Message is required only by this layout. Its ToString result is
                            // stored as given.
                            jrn.AddMessageItem("Message", myMsgFormatParameter["Message"].ToString());
                            // As in 9002, PrimaryDsoObjectName carries the code, here 9004.
                            jrn.SetMessageCode("PrimaryDsoObjectName", myMsgFormatParameter["PrimaryDsoObjectName"].ToString(), 9004);
                            //Set logging option
                            jrn.PersistOption = persistOption;

                            //Don't dispatch further
                            jrn.NoForward = true;

                            //Send this message
                            jrn.Send();

                            #endregion
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString includes the exception type, message and stack trace. Nothing is
                // rethrown, so a failed send leaves only this log entry.
                LogError.WriteLogEntry(_errorText + ex.ToString(), EventLogEntryType.Error);
            }
        }
    }
}
