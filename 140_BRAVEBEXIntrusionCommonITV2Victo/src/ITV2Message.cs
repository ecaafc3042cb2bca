/*
 * Builds one journal transport from a journal request and sends it. JournalMessage reads the
 * helper's parameter dictionary and message object list, and maps the persistence option to a
 * notification type. It wraps the first one or two message objects as CoreDSO values, then uses
 * the helper's format name to pick a format class and build a transport from it. The time stamps
 * and notification type are set on the transport before Send. A request with no objects, an
 * unknown format name or the NOPersist option ends without sending, and any exception is written
 * to Trace instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using TORLEVO.Enterprise.Common.Journal;
using BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects;

namespace BRAVEBEX.Intrusion.Common.ITV2VictorJournalHelper
{
    /// <summary>
    /// Answers the journal contract with a fixed type name and contract kind. All the work happens
    /// in JournalMessage, which keeps nothing between calls.
    /// </summary>
    public class ITV2Message : IJournalMessageContract
    {
        protected ErrorLogger LogError = new ErrorLogger("BRAVEBEX.Intrusion.Common.ITV2VictorJournalHelper.ITV2Message");

        /// <summary>
        /// Returns the same constant name on every call, whatever the instance state.
        /// </summary>
        public string MessageType()
        {
            return "JournalITV2Message";
        }

        public ContractType MessageContractType
        {
            get { return ContractType.JournalMessage; } 
        }


        /// <summary>
        /// Takes everything from journalHelper: MsgFormatParameterDictionary for named values,
        /// MessageObjects for the data objects and MessageFormatProperty to choose the format. A
        /// call ends with either one sent transport or nothing.
        /// </summary>
        public void JournalMessage(IJournalHelper journalHelper)
        {
            try
            {   
                JournalTransport journalTransport;
                Dictionary<string, object> data = journalHelper.MsgFormatParameterDictionary;
                // MessageTime is required and must hold a DateTime. A missing key or a value of
                // another type throws, the catch below writes that to Trace, and nothing is sent.
                DateTime messageTime = (DateTime)data["MessageTime"];
                // These defaults apply when PersistOption is absent, so such a request is sent as
                // a LanneDexEventMessage notification.
                NotificationType notificationType = NotificationType.LanneDexEventMessage;
                PersistMessage persist = PersistMessage.Transient;

                if (data.ContainsKey("PersistOption"))
                {
                    persist = (PersistMessage)data["PersistOption"];
                }
                // Maps the persistence value to a notification type, and a value that matches no
                // case keeps the default above. NOPersist returns here, before any objects or
                // format names are looked at.
                switch (persist)
                {
                    case PersistMessage.Transient:
                        notificationType = NotificationType.LanneDexEventMessage;
                        break;
                    case PersistMessage.Persist:
                        notificationType = NotificationType.Persistentmessage;
                        break;
                    case PersistMessage.FullyPersist:
                        notificationType = NotificationType.PersistentmessagebuthidefromSecurityCentreMessageflow;
                        break;
                    case PersistMessage.NOPersist:
                        return;
                }

                CoreDSO firstDso;
                // At least one message object is required, and an empty list returns without
                // sending. An object that is not already a CoreDSO must be a DataServiceObject, or
                // the cast throws and the catch ends the call.
                if (journalHelper.MessageObjects.Count > 0)
                {
                    if (journalHelper.MessageObjects[0] is CoreDSO)
                    {
                        firstDso = (CoreDSO)journalHelper.MessageObjects[0];
                    }
                    else
                    {
                        firstDso = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[0]);
                    }
                }
                else
                {
                    return;
                }

                // secondDso stays null when only one object is given, so formats 1002 to 1007 then
                // get null as their second object.
                CoreDSO secondDso = null;
                if (journalHelper.MessageObjects.Count > 1)
                {
                    if (journalHelper.MessageObjects[1] is CoreDSO)
                    {
                        secondDso = (CoreDSO)journalHelper.MessageObjects[1];
                    }
                    else
                    {
                        secondDso = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[1]);
                    }

                    // The ThirdObject and FourthObject keys are only checked when a second object
                    // exists. When a key is present, the list must reach that index, or the
                    // indexer throws and the catch ends the call.
                    if (data.ContainsKey("ThirdObject"))
                    {
                        CoreDSO thirdDSO;
                        if (journalHelper.MessageObjects[2] is CoreDSO)
                        {
                            thirdDSO = (CoreDSO)journalHelper.MessageObjects[2];
                        }
                        else
                        {
                            thirdDSO = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[2]);
                        }
                    }

                    if (data.ContainsKey("FourthObject"))
                    {
                        CoreDSO fourthDSO;
                        if (journalHelper.MessageObjects[3] is CoreDSO)
                        {
                            fourthDSO = (CoreDSO)journalHelper.MessageObjects[3];
                        }
                        else
                        {
                            fourthDSO = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[3]);
                        }
                    }
                }


                // This value is shared by the formats that take a state change. It stays null when
                // NewStateChange is absent, so those formats get null instead of a missing-key
                // exception. Other keys, such as PrimaryDsoObjectName, are read directly and must
                // be present.
                object newStateChange = null;
                switch (journalHelper.MessageFormatProperty)
                {
                    case "JournalITV2MessageFormatString1001":

                        if (data.ContainsKey("NewStateChange"))
                        {
                            newStateChange = data["NewStateChange"];
                        }
                        // Format 1001 uses only firstDso, the primary name and the state change,
                        // even when a second object was supplied.
                        JournalITV2MessageFormatString1001 journalITV2MessageFormatString1001 = new JournalITV2MessageFormatString1001(firstDso, data["PrimaryDsoObjectName"], newStateChange);
                        // Every case wraps its format object with the same JournalITV2Message
                        // type, so only the format object differs from case to case.
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1001);
                        break;


                    case "JournalITV2MessageFormatString1002":

                        if (data.ContainsKey("NewStateChange"))
                        {
                            newStateChange = data["NewStateChange"];
                        }
                        JournalITV2MessageFormatString1002 journalITV2MessageFormatString1002 = new JournalITV2MessageFormatString1002(firstDso, secondDso, data["PrimaryDsoObjectName"], newStateChange, data["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1002);
                        break;

                    case "JournalITV2MessageFormatString1003":

                        if (data.ContainsKey("NewStateChange"))
                        {
                            newStateChange = data["NewStateChange"];
                        }
                        JournalITV2MessageFormatString1003 journalITV2MessageFormatString1003 = new JournalITV2MessageFormatString1003(firstDso, secondDso, data["PrimaryDsoObjectName"], newStateChange, data["SecondaryDsoObjectName"], data["UserName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1003);
                        break;

                    case "JournalITV2MessageFormatString1004":

                        // Duration is passed on as the stored object, with no conversion or range
                        // check here. Format 1006 reads the same keys in the same order.
                        JournalITV2MessageFormatString1004 journalITV2MessageFormatString1004 = new JournalITV2MessageFormatString1004(firstDso, secondDso, data["PrimaryDsoObjectName"], data["SecondaryDsoObjectName"], data["Duration"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1004);
                        break;

                    case "JournalITV2MessageFormatString1005":

                        JournalITV2MessageFormatString1005 journalITV2MessageFormatString1005 = new JournalITV2MessageFormatString1005(firstDso, secondDso, data["PrimaryDsoObjectName"], data["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1005);
                        break;

                    case "JournalITV2MessageFormatString1006":

                        JournalITV2MessageFormatString1006 journalITV2MessageFormatString1006 = new JournalITV2MessageFormatString1006(firstDso, secondDso, data["PrimaryDsoObjectName"], data["SecondaryDsoObjectName"], data["Duration"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1006);
                        break;

                    case "JournalITV2MessageFormatString1007":

                        JournalITV2MessageFormatString1007 journalITV2MessageFormatString1007 = new JournalITV2MessageFormatString1007(firstDso, secondDso, data["PrimaryDsoObjectName"], data["SecondaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1007);
                        break;

                    case "JournalITV2MessageFormatString1008":
                        
                        if (data.ContainsKey("NewStateChange"))
                        {
                            newStateChange = data["NewStateChange"];
                        }
                        // Formats 1008 and 1009 take the state change before the object name, the
                        // reverse of the order used by 1001 to 1003.
                        JournalITV2MessageFormatString1008 journalITV2MessageFormatString1008 = new JournalITV2MessageFormatString1008(firstDso, newStateChange, data["PrimaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1008);
                        break;

                    case "JournalITV2MessageFormatString1009":

                        if (data.ContainsKey("NewStateChange"))
                        {
                            newStateChange = data["NewStateChange"];
                        }
                        // Number is read directly, so format 1009 needs that key in addition to
                        // the primary name.
                        JournalITV2MessageFormatString1009 journalITV2MessageFormatString1009 = new JournalITV2MessageFormatString1009(firstDso, newStateChange, data["Number"], data["PrimaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1009);
                        break;

                    case "JournalITV2MessageFormatString1010":

                        // The firmware message is passed on exactly as read from the dictionary.
                        JournalITV2MessageFormatString1010 journalITV2MessageFormatString1010 = new JournalITV2MessageFormatString1010(firstDso, data["ITV2FirmwareMessage"], data["PrimaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1010);
                        break;

                    case "JournalITV2MessageFormatString1011":

                        // Format 1011 carries the command name that got no response.
                        JournalITV2MessageFormatString1011 journalITV2MessageFormatString1011 = new JournalITV2MessageFormatString1011(firstDso, data["ITV2CommandName"], data["PrimaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1011);
                        break;

                    case "JournalITV2MessageFormatString1012":

                        // Format 1012 takes the same arguments as 1011 and reads them from the
                        // same keys.
                        JournalITV2MessageFormatString1012 journalITV2MessageFormatString1012 = new JournalITV2MessageFormatString1012(firstDso, data["ITV2CommandName"], data["PrimaryDsoObjectName"]);
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalITV2Message), journalITV2MessageFormatString1012);
                        break;

                    // An unknown format name leaves journalTransport unassigned, so the method has
                    // to return here and nothing is sent.
                    default:
                        return;
                }
                // Both the UTC time and the given time are stored. ToUniversalTime treats a Local
                // or Unspecified kind as local time, so 10:00 local at UTC+2 becomes 08:00 UTC.
                journalTransport.MessageUTC = messageTime.ToUniversalTime();
                journalTransport.MessageDateTime = messageTime;
                // This is set before Send so that the notification type chosen from PersistOption
                // goes out with the message.
                journalTransport.PersistOption = notificationType;
                journalTransport.Send();
            }
            catch (Exception e)
            {
                // Only the exception message is written, without the stack trace. The caller gets
                // no error and cannot tell a failed message from a skipped one.
                Trace.WriteLine(e.Message);
            }
        }   
    }
}
