/*
 * Turns one journal helper's parameter dictionary and message objects into an intrusion journal
 * message and sends it. JournalMessage reads the message time and an optional persist option, then
 * maps that option to a notification type. It wraps the first one or two message objects as
 * CoreDSO values and picks a format-specific payload by the helper's MessageFormatProperty. It
 * then stamps both timestamps and the notification type on the transport before sending it.
 * MessageType and MessageContractType return fixed values, and LogError receives every failure
 * that JournalMessage catches.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;


#endregion

namespace BRAVEBEX.Enterprise.Common.VictorIntrusionJournalHelper
{
    /// <summary>
    /// Implements IJournalMessageContract and keeps no state besides its logger, so one instance
    /// can handle any number of helpers in turn.
    /// </summary>
    public class IntrusionMessage : IJournalMessageContract
    {

        /// <summary>
        /// A intrusion journal helper that sends the journal messages through IJournalHelper.
        /// </summary>
        /// <param name="journalHelper">Journal Helper</param>
        public void JournalMessage(IJournalHelper journalHelper)
        {
            // Every exception in this method is caught below and written to the error log, so a
            // failed lookup, cast or send produces no journal entry and nothing reaches the
            // caller.
            try
            {
                //Initialize Journal Transport object.
                JournalTransport journalTransport;
                // Every entry below is read from this dictionary. Keys indexed directly, such as
                // PrimaryDsoObjectName, are required by the format that uses them, and a missing
                // one throws into the catch block.
                Dictionary<string, object> journalHelperDictionary = journalHelper.MsgFormatParameterDictionary;

                // MessageTime is required: a missing key throws KeyNotFoundException and a
                // non-DateTime value throws InvalidCastException, and either one drops the entry
                // (the failure is logged).
                DateTime messageTime = (DateTime)journalHelperDictionary["MessageTime"];
                // Starting value only: the switch below either reassigns it or returns.
                NotificationType notifictationType = NotificationType.LogItemArrived;

                // Used when the dictionary has no PersistOption entry, which gives the
                // LogItemArrived notification.
                PersistMessage msgPersistOption = PersistMessage.TryPersistMessage;

                if (journalHelperDictionary.ContainsKey("PersistOption"))
                {
                    // The stored value must unbox to PersistMessage; any other type makes the cast
                    // throw, and the entry is dropped and logged.
                    msgPersistOption = (PersistMessage)journalHelperDictionary["PersistOption"];

                }

                // Maps the persist option to the notification set on the transport, for example
                // NoPersistMessage becomes NotPersistJournalMessage. The default label also
                // catches values outside the named members, such as (PersistMessage)99, which
                // become LogItemArrived.
                switch (msgPersistOption)
                {
                    case PersistMessage.TryPersistMessage:
                    default:
                        notifictationType = NotificationType.LogItemArrived;
                        break;
                    case PersistMessage.PersistMessage:
                        notifictationType = NotificationType.PersistJournalMessage;
                        break;
                    case PersistMessage.NoPersistMessage:
                        notifictationType = NotificationType.NotPersistJournalMessage;
                        break;
                    case PersistMessage.DoNotAddToJournal:
                        // Leaves before any message object is read, so nothing is sent and nothing
                        // is logged.
                        return;
                }

                CoreDSO primaryDso = null;
                // At least one message object is needed; an empty list returns at the else branch
                // without sending or logging.
                if (journalHelper.MessageObjects.Count > 0)
                {
                    // A CoreDSO is used as it is; any other object must cast to DataServiceObject
                    // to be wrapped, or the cast throws and is logged.
                    if (journalHelper.MessageObjects[0] is CoreDSO)
                    {
                        primaryDso = (CoreDSO)(journalHelper.MessageObjects[0]);
                    }
                    else
                    {
                        primaryDso = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[0]);
                    }
                }
                else
                {
                    return;
                }

                // The second object is optional; with a single object this stays null, and formats
                // that take it receive null.
                CoreDSO secondaryDso = null;
                if (journalHelper.MessageObjects.Count > 1)
                {
                    if (journalHelper.MessageObjects[1] is CoreDSO)
                    {
                        secondaryDso = (CoreDSO)(journalHelper.MessageObjects[1]);
                    }
                    else
                    {
                        secondaryDso = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[1]);
                    }
                }

                // Stays null unless the NewStateChange key is present, so formats that accept it
                // tolerate its absence.
                object newStateChange = null;

                // Each format string selects a payload type and the dictionary entries it needs;
                // only the eight listed strings produce a message.
                switch (journalHelper.MessageFormatProperty)
                {
                    case "JournalIntrusionMessageFormatString1001":
                        if (journalHelperDictionary.ContainsKey("NewStateChange"))
                        {
                            newStateChange = journalHelperDictionary["NewStateChange"];
                        }

                        // Format 1001 uses only the primary object and its name, and ignores any
                        // second message object.
                        var journalIntrusionMessageFormatString1001 = new JournalIntrusionMessageFormatString1001(primaryDso,
                            journalHelperDictionary["PrimaryDsoObjectName"], newStateChange);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1001);
                        break;

                    case "JournalIntrusionMessageFormatString1002":
                        if (journalHelperDictionary.ContainsKey("NewStateChange"))
                        {
                            newStateChange = journalHelperDictionary["NewStateChange"];
                        }

                        // Format 1002 needs both PrimaryDsoObjectName and SecondaryDsoObjectName
                        // in the dictionary, even when secondaryDso is null.
                        var journalIntrusionMessageFormatString1002 = new JournalIntrusionMessageFormatString1002(primaryDso, secondaryDso,
                            journalHelperDictionary["PrimaryDsoObjectName"], newStateChange, journalHelperDictionary["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1002);
                        break;

                    case "JournalIntrusionMessageFormatString1007":
                        if (journalHelperDictionary.ContainsKey("NewStateChange"))
                        {
                            newStateChange = journalHelperDictionary["NewStateChange"];
                        }

                        var journalIntrusionMessageFormatString1007 = new JournalIntrusionMessageFormatString1007(primaryDso,secondaryDso,
                            journalHelperDictionary["PrimaryDsoObjectName"], newStateChange, journalHelperDictionary["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1007);
                        break;

                    case "JournalIntrusionMessageFormatString1010":

                        if(journalHelperDictionary.ContainsKey("NewStateChange"))
                        {
                            newStateChange = journalHelperDictionary["NewStateChange"];
                        }

                        // This constructor takes newStateChange before the two names, unlike 1002,
                        // 1007 and 1011, so changes must keep this argument order.
                        var journalIntrusionMessageFormatString1010 = new JournalIntrusionMessageFormatString1010(primaryDso, secondaryDso,newStateChange,
                           journalHelperDictionary["PrimaryDsoObjectName"], journalHelperDictionary["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1010);
                        break;

                    case "JournalIntrusionMessageFormatString1011":

                        if (journalHelperDictionary.ContainsKey("NewStateChange"))
                        {
                            newStateChange = journalHelperDictionary["NewStateChange"];
                        }

                        var journalIntrusionMessageFormatString1011 = new JournalIntrusionMessageFormatString1011(primaryDso, secondaryDso,journalHelperDictionary["PrimaryDsoObjectName"],
                            newStateChange,journalHelperDictionary["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1011);
                        break;

                    case "JournalIntrusionMessageFormatString1012":
                        if (journalHelperDictionary.ContainsKey("NewStateChange"))
                        {
                            newStateChange = journalHelperDictionary["NewStateChange"];
                        }

                        // Format 1012 also requires a UserName entry; without it the indexer
                        // throws and no entry is written.
                        var journalIntrusionMessageFormatString1012 = new JournalIntrusionMessageFormatString1012(primaryDso, secondaryDso,
                            journalHelperDictionary["PrimaryDsoObjectName"], newStateChange, journalHelperDictionary["SecondaryDsoObjectName"],
                            journalHelperDictionary["UserName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1012);
                        break;

                    case "JournalIntrusionMessageFormatString1013":

                        // Formats 1013 and 1014 take no state change, so a NewStateChange entry is
                        // ignored for them.
                        var journalIntrusionMessageFormatString1013 = new JournalIntrusionMessageFormatString1013(primaryDso, secondaryDso,
                            journalHelperDictionary["PrimaryDsoObjectName"], journalHelperDictionary["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1013);
                        break;
                    case "JournalIntrusionMessageFormatString1014":

                        var journalIntrusionMessageFormatString1014 = new JournalIntrusionMessageFormatString1014(primaryDso, secondaryDso,
                            journalHelperDictionary["PrimaryDsoObjectName"], journalHelperDictionary["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1014);
                        break;
                    case "JournalIntrusionMessageFormatString1015":

                        // Format 1015 uses only the primary object and its name; any second
                        // message object is ignored.
                        var journalIntrusionMessageFormatString1015 = new JournalIntrusionMessageFormatString1015(primaryDso, journalHelperDictionary["PrimaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalIntrusionMessage), journalIntrusionMessageFormatString1015);
                        break;

                    // An unrecognised format string ends the call without sending or logging
                    // anything.
                    default:
                        return;
                }


                // ToUniversalTime converts by the DateTime's Kind: a Local or Unspecified 10:00 at
                // a UTC+2 offset becomes 08:00, while a Utc value is kept as it is.
                // MessageDateTime keeps the value as supplied.
                journalTransport.MessageUTC = messageTime.ToUniversalTime();
                journalTransport.MessageDateTime = messageTime;
                // Carries the notification type chosen from the persist option into the sent
                // message.
                journalTransport.PersistOption = notifictationType;

                //Send a JournalIntrusionMessage to Journal
                var serverResult = journalTransport.Send();

               
            }
            catch (Exception ex)
            {
                // Writes the full exception text, including the stack trace, at Error severity;
                // the exception is not rethrown.
                LogError.WriteLogEntry(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        //Define the specialized messageType.
        public string MessageType()
        {
            // The same text as the name of the JournalIntrusionMessage type passed to
            // CreateJournalTransport above.
            return "JournalIntrusionMessage";
        }


        //Define the message Contract Type supported.
        public ContractType MessageContractType
        {
            get
            {
                // A fixed value; this class reports only the standard contract type.
                return ContractType.StandardMessageContract;
            }
        }

        /// <summary>
        /// Each instance creates its own logger, named with the full class name. It is protected so
        /// that derived classes write to the same log.
        /// </summary>
        protected ErrorLogger LogError = new ErrorLogger("BRAVEBEX.Enterprise.Common.VictorIntrusionJournalHelper.IntrusionMessage");

    }

}
