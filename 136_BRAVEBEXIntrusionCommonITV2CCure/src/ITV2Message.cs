/*
 * Builds one journal entry from a helper's parameter dictionary and sends it, with the entry's
 * content chosen by the helper's format name. JournalMessage first maps an optional persist option
 * to a journal process-control value, stamps the message and server times, and copies optional
 * third and fourth objects. A switch on MessageFormatProperty then fills primary and secondary
 * object names and keys, message items and a message code numbered 1001 to 1012, and calls Send.
 * Each case sets the _errorText field before its own reads, so a failure there is logged with that
 * format as a prefix. Any exception is written to the error log instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Intrusion.Client.ITV2CCureResourceObjects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureJournalHelper;

public class ITV2Message : IJournalMessageContract
{
    /// <summary>
    /// Logger named after the class's full name; the catch at the end of JournalMessage is its only
    /// user here.
    /// </summary>
    protected ErrorLogger LogError = new ErrorLogger("BRAVEBEX.Intrusion.Common.ITV2CCureJournalHelper.ITV2Message");

    /// <summary>
    /// Prefix for the error log entry, set at the top of each format case. It is an instance field
    /// and is not reset per call, so a failure before any case is reached logs with the text left
    /// by the last call that entered a case, or the empty initial value.
    /// </summary>
    private string _errorText = "";

    /// <summary>
    /// Fixed contract type reported for this message class.
    /// </summary>
    public ContractType MessageContractType => ContractType.CCureBinary;

    /// <summary>
    /// Returns a constant type name for this message contract; it does not depend on instance
    /// state.
    /// </summary>
    public string MessageType()
    {
        return "JournalITV2Message";
    }

    /// <summary>
    /// Reads every value from journalHelper.MsgFormatParameterDictionary, so the caller must fill
    /// it with the keys the chosen format needs. MessageTime and MessageUtc are needed by every
    /// format; the other keys depend on the case. A format string that matches no case builds the
    /// journal object but never sends it, and nothing is logged.
    /// </summary>
    public void JournalMessage(IJournalHelper journalHelper)
    {
        try
        {
            Dictionary<string, object> msgFormatParameterDictionary = journalHelper.MsgFormatParameterDictionary;
            // Defaults used when the dictionary has no PersistOption key: persist to the database.
            JournalLogProcessControlEnum persistOpt = JournalLogProcessControlEnum.JournalLogPersistToDb;
            PersistMessage persistMessageOption = PersistMessage.persist;
            if (msgFormatParameterDictionary.ContainsKey("PersistOption"))
            {
                // The stored object is unboxed to PersistMessage; a value of an incompatible type
                // throws InvalidCastException, which the catch logs, and no message is sent.
                persistMessageOption = (PersistMessage)msgFormatParameterDictionary["PersistOption"];
            }
            // Translates the caller's option into the journal's own control value, for example
            // dontSend becomes JournalLogDiscard and onlySend becomes JournalLogSendOnly. A value
            // outside these four cases keeps the database default set above.
            switch (persistMessageOption)
            {
            case PersistMessage.persist:
                persistOpt = JournalLogProcessControlEnum.JournalLogPersistToDb;
                break;
            case PersistMessage.dontPersist:
                persistOpt = JournalLogProcessControlEnum.JournalLogPersistToMemory;
                break;
            case PersistMessage.dontSend:
                persistOpt = JournalLogProcessControlEnum.JournalLogDiscard;
                break;
            case PersistMessage.onlySend:
                persistOpt = JournalLogProcessControlEnum.JournalLogSendOnly;
                break;
            }
            // Both times are required and must be boxed DateTime values; a missing key throws
            // KeyNotFoundException before any case has set _errorText for this call.
            DateTime messageTime = (DateTime)msgFormatParameterDictionary["MessageTime"];
            DateTime messageUtc = (DateTime)msgFormatParameterDictionary["MessageUtc"];
            // The journal object is typed with JournalITV2Message, and every format case sends
            // through this single instance.
            Journaling4 journaling = new Journaling4(typeof(JournalITV2Message));
            journaling.MessageUTC = messageUtc;
            journaling.MessageDateTime = messageTime;
            // Server times are taken from this machine's clock when the entry is built, separate
            // from the message times the caller supplied.
            journaling.ServerDateTime = DateTime.Now;
            journaling.ServerUTC = DateTime.UtcNow;
            journaling.PersistOption = persistOpt;
            // Third and fourth objects are optional and are set only when present; they are set
            // before the switch, so every format carries them.
            if (msgFormatParameterDictionary.ContainsKey("ThirdObject"))
            {
                journaling.ThirdObject = (DataServiceObject)msgFormatParameterDictionary["ThirdObject"];
            }
            if (msgFormatParameterDictionary.ContainsKey("FourthObject"))
            {
                journaling.FourthObject = (DataServiceObject)msgFormatParameterDictionary["FourthObject"];
            }
            // The case label decides which dictionary keys are read and which message code is set;
            // the codes 1001 to 1012 match the numeric suffix of the format name.
            switch (journalHelper.MessageFormatProperty)
            {
            case "JournalITV2MessageFormatString1001":
            {
                // Set first so that any missing key or bad cast in this case is logged under this
                // format's name.
                _errorText = "JournalITV2MessageFormatString1001:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                // The name is copied only when its string form is non-empty; otherwise the journal
                // keeps whatever primary name it already has.
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                // A null object key is skipped, leaving the journal's primary key unchanged.
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                // The message time is formatted with DateTime.ToString(), so the text follows the
                // current culture of the running thread.
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString());
                // Format 1001 uses the new state as the coded value, with only a primary object
                // attached.
                journaling.SetMessageCode("NewStateChange", msgFormatParameterDictionary["NewStateChange"].ToString(), 1001);
                // Same value already assigned before the switch; every case repeats this
                // assignment before sending.
                journaling.PersistOption = persistOpt;
                // Every case marks the entry as not to be forwarded before sending.
                journaling.NoForward = true;
                // Sending is the last step, so an exception in any earlier read of this case
                // leaves the entry unsent.
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1002":
            {
                _errorText = "JournalITV2MessageFormatString1002:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                // From format 1002 onward through 1007 a SecondaryObject is also required; its
                // name and key follow the same rules as the primary object's.
                DataServiceObject secondaryObject = (DataServiceObject)msgFormatParameterDictionary["SecondaryObject"];
                if (!string.IsNullOrEmpty(secondaryObject["Name"].ToString()))
                {
                    journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                }
                if (null != secondaryObject.ObjectKey)
                {
                    journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString());
                journaling.AddMessageItem("SecondaryDsoObjectName", msgFormatParameterDictionary["SecondaryDsoObjectName"].ToString());
                // Same content as 1001 plus the secondary object and its display name, coded 1002.
                journaling.SetMessageCode("NewStateChange", msgFormatParameterDictionary["NewStateChange"].ToString(), 1002);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1003":
            {
                _errorText = "JournalITV2MessageFormatString1003:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                DataServiceObject secondaryObject = (DataServiceObject)msgFormatParameterDictionary["SecondaryObject"];
                if (!string.IsNullOrEmpty(secondaryObject["Name"].ToString()))
                {
                    journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                }
                if (null != secondaryObject.ObjectKey)
                {
                    journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString());
                journaling.AddMessageItem("SecondaryDsoObjectName", msgFormatParameterDictionary["SecondaryDsoObjectName"].ToString());
                // Format 1003 differs from 1002 by also requiring a UserName key, added as a
                // message item.
                journaling.AddMessageItem("UserName", msgFormatParameterDictionary["UserName"].ToString());
                journaling.SetMessageCode("NewStateChange", msgFormatParameterDictionary["NewStateChange"].ToString(), 1003);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1004":
            {
                _errorText = "JournalITV2MessageFormatString1004:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                DataServiceObject secondaryObject = (DataServiceObject)msgFormatParameterDictionary["SecondaryObject"];
                if (!string.IsNullOrEmpty(secondaryObject["Name"].ToString()))
                {
                    journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                }
                if (null != secondaryObject.ObjectKey)
                {
                    journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString());
                journaling.AddMessageItem("SecondaryDsoObjectName", msgFormatParameterDictionary["SecondaryDsoObjectName"].ToString());
                // Format 1004 codes on the Duration value rather than on a state change.
                journaling.SetMessageCode("Duration", msgFormatParameterDictionary["Duration"].ToString(), 1004);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1005":
            {
                _errorText = "JournalITV2MessageFormatString1005:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                DataServiceObject secondaryObject = (DataServiceObject)msgFormatParameterDictionary["SecondaryObject"];
                if (!string.IsNullOrEmpty(secondaryObject["Name"].ToString()))
                {
                    journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                }
                if (null != secondaryObject.ObjectKey)
                {
                    journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString());
                // In format 1005 the secondary display name is not a message item but the coded
                // value itself.
                journaling.SetMessageCode("SecondaryDsoObjectName", msgFormatParameterDictionary["SecondaryDsoObjectName"].ToString(), 1005);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1006":
            {
                _errorText = "JournalITV2MessageFormatString1006:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                DataServiceObject secondaryObject = (DataServiceObject)msgFormatParameterDictionary["SecondaryObject"];
                if (!string.IsNullOrEmpty(secondaryObject["Name"].ToString()))
                {
                    journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                }
                if (null != secondaryObject.ObjectKey)
                {
                    journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString());
                journaling.AddMessageItem("SecondaryDsoObjectName", msgFormatParameterDictionary["SecondaryDsoObjectName"].ToString());
                // Format 1006 carries the same items as 1004 and differs only in its code number.
                journaling.SetMessageCode("Duration", msgFormatParameterDictionary["Duration"].ToString(), 1006);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1007":
            {
                _errorText = "JournalITV2MessageFormatString1007:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                DataServiceObject secondaryObject = (DataServiceObject)msgFormatParameterDictionary["SecondaryObject"];
                if (!string.IsNullOrEmpty(secondaryObject["Name"].ToString()))
                {
                    journaling.SecondaryObjectName = secondaryObject["Name"].ToString();
                }
                if (null != secondaryObject.ObjectKey)
                {
                    journaling.SecondaryObjectKey = secondaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString());
                // Format 1007 matches 1005 apart from its code number.
                journaling.SetMessageCode("SecondaryDsoObjectName", msgFormatParameterDictionary["SecondaryDsoObjectName"].ToString(), 1007);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1008":
            {
                _errorText = "JournalITV2MessageFormatString1008:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                // Format 1008 reverses the 1001 layout: the new state becomes a plain item and the
                // primary display name is the coded value.
                journaling.AddMessageItem("NewStateChange", msgFormatParameterDictionary["NewStateChange"].ToString());
                journaling.SetMessageCode("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString(), 1008);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1009":
            {
                _errorText = "JournalITV2MessageFormatString1009:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("NewStateChange", msgFormatParameterDictionary["NewStateChange"].ToString());
                // Format 1009 extends 1008 with a Number item, so the dictionary must also hold a
                // Number key.
                journaling.AddMessageItem("Number", msgFormatParameterDictionary["Number"].ToString());
                journaling.SetMessageCode("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString(), 1009);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1010":
            {
                _errorText = "JournalITV2MessageFormatString1010:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                // The firmware text from the dictionary is stored under the generic item name
                // Message.
                journaling.AddMessageItem("Message", msgFormatParameterDictionary["ITV2FirmwareMessage"].ToString());
                journaling.SetMessageCode("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString(), 1010);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1011":
            {
                _errorText = "JournalITV2MessageFormatString1011:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                // Formats 1011 and 1012 both store the command name under Message and differ only
                // in the code number they set.
                journaling.AddMessageItem("Message", msgFormatParameterDictionary["ITV2CommandName"].ToString());
                journaling.SetMessageCode("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString(), 1011);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            case "JournalITV2MessageFormatString1012":
            {
                _errorText = "JournalITV2MessageFormatString1012:";
                DataServiceObject primaryObject = (DataServiceObject)msgFormatParameterDictionary["PrimaryObject"];
                if (!string.IsNullOrEmpty(primaryObject["Name"].ToString()))
                {
                    journaling.PrimaryObjectName = primaryObject["Name"].ToString();
                }
                if (null != primaryObject.ObjectKey)
                {
                    journaling.PrimaryObjectKey = primaryObject.ObjectKey;
                }
                journaling.AddMessageItem("DateTime", messageTime.ToString());
                journaling.AddMessageItem("Message", msgFormatParameterDictionary["ITV2CommandName"].ToString());
                journaling.SetMessageCode("PrimaryDsoObjectName", msgFormatParameterDictionary["PrimaryDsoObjectName"].ToString(), 1012);
                journaling.PersistOption = persistOpt;
                journaling.NoForward = true;
                journaling.Send();
                break;
            }
            }
        }
        catch (Exception ex)
        {
            // All failures end here: the entry is written with the current _errorText prefix and
            // the full exception text, and the method returns normally.
            LogError.WriteLogEntry(_errorText + ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
        }
    }
}
