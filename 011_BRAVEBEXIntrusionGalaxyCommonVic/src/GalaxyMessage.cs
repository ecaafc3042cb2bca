/*
 * Builds one of four galaxy journal message formats from a journal helper's parameter dictionary
 * and message objects, wraps it in a JournalTransport and sends it. JournalMessage reads the event
 * time and an optional persistence option, resolves the first message object as a CoreDSO, picks a
 * format class by MessageFormatProperty, then stamps times and the notification type onto the
 * transport before sending. A Hide option, an empty message object list or an unrecognised format
 * ends the call without sending, and any exception is written to trace and swallowed.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using TORLEVO.Enterprise.Common.Journal;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects;

namespace BRAVEBEX.Intrusion.Galaxy.Common.VictorJournalHelper
{
    public class GalaxyMessage : IJournalMessageContract
    {
        /// <summary>
        /// Reports this contract as the format-string kind, which matches JournalMessage choosing
        /// its format class from MessageFormatProperty.
        /// </summary>
        public ContractType MessageContractType => ContractType.MessageFormatString;

        public string MessageType()
        {
            return "JournalGalaxyMessage";
        }

        public void JournalMessage(IJournalHelper journalHelper)
        {
            try
            {
                JournalTransport jt;
                Dictionary<string, object> msgFormatParamList = journalHelper.MsgFormatParameterDictionary;

                // MessageTime is required: a missing key throws KeyNotFoundException and a
                // non-DateTime value throws InvalidCastException, both ending in the catch so
                // nothing is sent.
                DateTime eventDateTime = (DateTime)msgFormatParamList["MessageTime"];

                // Both start as NonPersistent, so a dictionary without PersistOption sends a
                // non-persistent notification.
                NotificationType pType = NotificationType.NonPersistent;
                PersistMessage persistOption = PersistMessage.NonPersistent;

                if (msgFormatParamList.ContainsKey("PersistOption"))
                {
                    persistOption = (PersistMessage)msgFormatParamList["PersistOption"];
                }

                // Maps the caller's persist option to the transport's notification type; Hide
                // returns before any transport exists, silently dropping the message, and any
                // value not listed keeps NonPersistent.
                switch (persistOption)
                {
                    case PersistMessage.NonPersistent:
                        pType = NotificationType.NonPersistent;
                        break;
                    case PersistMessage.Configuration:
                        pType = NotificationType.Persistent;
                        break;
                    case PersistMessage.Alarm:
                        pType = NotificationType.PersistentAlarm;
                        break;
                    case PersistMessage.Hide:
                        return;
                }

                CoreDSO primaryDso;

                // At least one message object is needed, otherwise nothing is sent; an object that
                // is not already a CoreDSO is cast to DataServiceObject and wrapped, and a failed
                // cast goes to the catch.
                if (journalHelper.MessageObjects.Count > 0)
                {
                    if (!(journalHelper.MessageObjects[0] is CoreDSO))
                    {
                        primaryDso = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[0]);
                    }
                    else
                    {
                        primaryDso = (CoreDSO)journalHelper.MessageObjects[0];
                    }
                }
                else
                {
                    return;
                }
                CoreDSO secondaryDso;
                if (journalHelper.MessageObjects.Count > 1)
                {
                    if (!(journalHelper.MessageObjects[1] is CoreDSO))
                    {
                        secondaryDso = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[1]);
                    }
                    else
                    {
                        secondaryDso = (CoreDSO)journalHelper.MessageObjects[1];
                    }
                }

                // Stays null when the dictionary has no NewStateChange key, so formats 9001 to
                // 9003 can receive a null state change.
                object newStateChange = null;
                switch (journalHelper.MessageFormatProperty)
                {
                    
                    case "JournalGalaxyMessageFormatString9001":
                        {
                            if (msgFormatParamList.ContainsKey("NewStateChange"))
                            {
                                newStateChange = msgFormatParamList["NewStateChange"];
                            }
                            // Format 9001 passes the names as raw objects and needs both
                            // PrimaryDsoObjectName and SecondaryDsoObjectName keys present.
                            JournalGalaxyMessageFormatString9001 journalGalaxyMessageFormatString9001 = new JournalGalaxyMessageFormatString9001(primaryDso, msgFormatParamList["PrimaryDsoObjectName"], newStateChange, msgFormatParamList["SecondaryDsoObjectName"]);
                            jt = JournalTransport.CreateJournalTransport(typeof(JournalGalaxyMessage), journalGalaxyMessageFormatString9001);
                        }
                        break;
                    case "JournalGalaxyMessageFormatString9002":
                        {
                            if (msgFormatParamList.ContainsKey("NewStateChange"))
                            {
                                newStateChange = msgFormatParamList["NewStateChange"];
                            }
                            JournalGalaxyMessageFormatString9002 journalGalaxyMessageFormatString9002 = new JournalGalaxyMessageFormatString9002(primaryDso, newStateChange, msgFormatParamList["PrimaryDsoObjectName"]);
                            jt = JournalTransport.CreateJournalTransport(typeof(JournalGalaxyMessage), journalGalaxyMessageFormatString9002);
                        }
                        break;

                    case "JournalGalaxyMessageFormatString9003":
                        {
                            if (msgFormatParamList.ContainsKey("NewStateChange"))
                            {
                                newStateChange = msgFormatParamList["NewStateChange"];
                            }
                            // ToString is called on ObjectType and PrimaryDsoObjectName, so a null
                            // value here throws NullReferenceException and the message is lost in
                            // the catch.
                            JournalGalaxyMessageFormatString9003 journalGalaxyMessageFormatString9003 = new JournalGalaxyMessageFormatString9003(primaryDso, msgFormatParamList["ObjectType"].ToString(), msgFormatParamList["PrimaryDsoObjectName"].ToString(), newStateChange);
                            jt = JournalTransport.CreateJournalTransport(typeof(JournalGalaxyMessage), journalGalaxyMessageFormatString9003);
                        }
                        break;

                    case "JournalGalaxyMessageFormatString9004":
                        {
                            // Format 9004 also requires a Message entry and takes no state change.
                            JournalGalaxyMessageFormatString9004 journalGalaxyMessageFormatString9004 = new JournalGalaxyMessageFormatString9004(primaryDso, msgFormatParamList["ObjectType"].ToString(), msgFormatParamList["PrimaryDsoObjectName"].ToString(), msgFormatParamList["Message"].ToString());
                            jt = JournalTransport.CreateJournalTransport(typeof(JournalGalaxyMessage), journalGalaxyMessageFormatString9004);
                        }
                        break;
                    default:
                        // An unknown format returns without sending; every other branch assigns
                        // jt, which the lines below rely on.
                        return;
                }

                // ToUniversalTime treats Local and Unspecified values as local time, so 10:00 at
                // UTC+2 becomes 08:00, while a Utc value is kept as is; MessageDateTime below
                // keeps the original value.
                jt.MessageUTC = eventDateTime.ToUniversalTime();

                jt.MessageDateTime = eventDateTime;

                jt.PersistOption = pType;

                // Sent only after both times and the persist option are set.
                jt.Send();
            }
            catch (Exception ex)
            {

                // Only the exception message is traced; the stack trace is lost and the caller
                // never learns the send failed.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }
    }
}
