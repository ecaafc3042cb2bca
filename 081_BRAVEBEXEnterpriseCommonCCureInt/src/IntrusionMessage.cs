/*
 * Turns one intrusion journal request into a single journal entry and sends it, or logs the
 * failure. The caller fills an IJournalHelper with a parameter dictionary and a format name.
 * JournalMessage first maps an optional persistence choice onto the journal's storage modes and
 * builds a Journaling record stamped with the message and server times. It then fills object
 * names, keys and message items for the format, and calls Send once. Every exception is caught and
 * written to the error log, prefixed with the format being handled, so a failed request never
 * reaches the caller.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Client.CCureIntrusionResourceObjects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Common.CCureIntrusionJournalHelper
{
    /// <summary>
    /// Handles journal requests under the CCure contract, naming them by the fixed type string from
    /// MessageType; all work happens in JournalMessage.
    /// </summary>
    public class IntrusionMessage : IJournalMessageContract
    {
        /// <summary>
        /// Logger for exceptions caught in JournalMessage, created once per instance under the
        /// class's full name.
        /// </summary>
        protected ErrorLogger LogError = new ErrorLogger("BRAVEBEX.Enterprise.Common.CCureIntrusionJournalHelper.IntrusionMessage");
        /// <summary>
        /// Prefix for the logged error text, set at the start of each format case. It is an
        /// instance field, so it keeps its value between calls. A failure before a case runs is
        /// logged with the prefix left by the previous call on this instance, or with no prefix on
        /// the first call.
        /// </summary>
        private string _errorText = "";
        /// <summary>
        /// Reads everything from journalHelper.MsgFormatParameterDictionary and
        /// journalHelper.MessageFormatProperty. Missing keys, wrong value types or null values
        /// throw inside the try and are only logged, so nothing is reported back to the caller.
        /// </summary>
        public void JournalMessage(IJournalHelper journalHelper)
        {

            try
            {
                // Holds every input value. Only "PersistOption" is checked before use; every other
                // key a branch reads must be present, or the indexer throws KeyNotFoundException.
                Dictionary<string, object> fieldDictionary = journalHelper.MsgFormatParameterDictionary;
                // Defaults to database storage, which applies when "PersistOption" is absent.
                JournalLogProcessControlEnum messagePersistence = JournalLogProcessControlEnum.LowLevelDatabase;
                PersistMessage persistMessage = PersistMessage.database;

                // A value that can't be unboxed to PersistMessage throws here, before any case has
                // set _errorText.
                if (fieldDictionary.ContainsKey("PersistOption"))
                    persistMessage = (PersistMessage)fieldDictionary["PersistOption"];

                // Maps each of the four PersistMessage values onto one storage mode. Any other
                // value leaves the LowLevelDatabase default in place, because there is no default
                // branch.
                switch (persistMessage)
                {
                    case PersistMessage.database:
                        messagePersistence = JournalLogProcessControlEnum.LowLevelDatabase;
                        break;
                    case PersistMessage.disk:
                        messagePersistence = JournalLogProcessControlEnum.File;
                        break;
                    case PersistMessage.all:
                        messagePersistence = JournalLogProcessControlEnum.Both;
                        break;
                    case PersistMessage.none:
                        messagePersistence = JournalLogProcessControlEnum.None;
                        break;
                }

                // Both timestamps are required and must be boxed DateTime values. A missing key or
                // a different type throws and skips sending entirely.
                DateTime messageTime = (DateTime)fieldDictionary["MessageTime"];
                DateTime messageUtc = (DateTime)fieldDictionary["MessageUtc"];
                // Client times come from the caller, while server times are read from this
                // machine's clock when the record is built. All branches below share this record,
                // including its PersistOption.
                Journaling journaling = new Journaling(typeof(JournalIntrusionMessage))
                {
                    MessageUTC = messageUtc,
                    MessageDateTime = messageTime,
                    ServerDateTime = DateTime.Now,
                    ServerUTC = DateTime.UtcNow,
                    PersistOption = messagePersistence
                };

                // Selects the layout by exact, case-sensitive format name. A name that matches no
                // case falls through without sending anything and without logging, so the request
                // is silently dropped.
                switch (journalHelper.MessageFormatProperty)
                {
                    // Format 1001 covers only the primary object. Its NewStateChange value is
                    // passed with the code 1001, not added as a message item.
                    case "JournalIntrusionMessageFormatString1001":
                        // Setting the prefix first means any exception later in this branch is
                        // logged under this format's name.
                        _errorText = "JournalIntrusionMessageFormatString1001:";
                        DataServiceObject dso;

                        dso = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        // The name is copied only when it is non-empty, so an empty name leaves
                        // the record's own default. If the "Name" entry is null, the ToString call
                        // throws and the message is not sent.
                        if (!string.IsNullOrEmpty((dso["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso["Name"]).ToString();
                        }
                        // The key is copied only when it is non-null, so a missing key leaves
                        // PrimaryObjectKey unset without failing the send.
                        if (null != dso.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso.ObjectKey;
                        }
                        // DateTime.ToString() without a format uses the current culture. The text
                        // stored in the item therefore depends on the server's regional settings.
                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        // In every branch, the last field goes through SetMessageCode together
                        // with the numeric code, while the earlier fields go through
                        // AddMessageItem. Here the code is 1001 and the last field is
                        // NewStateChange.
                        journaling.SetMessageCode("NewStateChange", fieldDictionary["NewStateChange"].ToString(), 1001);
                        // Assigns the same value already given in the initializer. It is repeated
                        // before Send in every branch.
                        journaling.PersistOption = messagePersistence;
                        // Each branch sets NoForward before Send.
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1002 fills both primary and secondary objects. Besides the DateTime
                    // item, it sends PrimaryDsoObjectName and NewStateChange as items, and
                    // SecondaryDsoObjectName with the code.
                    case "JournalIntrusionMessageFormatString1002":
                        _errorText = "JournalIntrusionMessageFormatString1002:";
                        DataServiceObject dso2;

                        dso2 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso2["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso2["Name"]).ToString();
                        }
                        if (null != dso2.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso2.ObjectKey;
                        }

                        // The secondary object follows the same rules as the primary: its name is
                        // copied only when non-empty and its key only when non-null.
                        // "SecondaryObject" must be present in the dictionary.
                        DataServiceObject dso2_1;
                        dso2_1 = (DataServiceObject)fieldDictionary["SecondaryObject"];
                        if (!string.IsNullOrEmpty((dso2_1["Name"]).ToString()))
                        {
                            journaling.SecondaryObjectName = (dso2_1["Name"]).ToString();
                        }
                        if (null != dso2_1.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = dso2_1.ObjectKey;
                        }

                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        journaling.AddMessageItem("NewStateChange", fieldDictionary["NewStateChange"].ToString());
                        // The code 1002 travels with the secondary object's display name as the
                        // coded field.
                        journaling.SetMessageCode("SecondaryDsoObjectName", fieldDictionary["SecondaryDsoObjectName"].ToString(), 1002);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1007 reads the same fields as 1002 in the same order and differs only
                    // in the code, 1007.
                    case "JournalIntrusionMessageFormatString1007":
                        _errorText = "JournalIntrusionMessageFormatString1007:";
                        DataServiceObject dso7;

                        dso7 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso7["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso7["Name"]).ToString();
                        }
                        if (null != dso7.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso7.ObjectKey;
                        }

                        DataServiceObject dso7_1;
                        dso7_1 = (DataServiceObject)fieldDictionary["SecondaryObject"];
                        if (!string.IsNullOrEmpty((dso7_1["Name"]).ToString()))
                        {
                            journaling.SecondaryObjectName = (dso7_1["Name"]).ToString();
                        }
                        if (null != dso7_1.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = dso7_1.ObjectKey;
                        }

                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        journaling.AddMessageItem("NewStateChange", fieldDictionary["NewStateChange"].ToString());
                        journaling.SetMessageCode("SecondaryDsoObjectName", fieldDictionary["SecondaryDsoObjectName"].ToString(), 1007);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1010 uses the same fields as 1002. However, NewStateChange is added
                    // before PrimaryDsoObjectName, so the order of the message items differs.
                    case "JournalIntrusionMessageFormatString1010":
                        _errorText = "JournalIntrusionMessageFormatString1010:";
                        DataServiceObject dso10;

                        dso10 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso10["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso10["Name"]).ToString();
                        }
                        if (null != dso10.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso10.ObjectKey;
                        }

                        DataServiceObject dso10_1;
                        dso10_1 = (DataServiceObject)fieldDictionary["SecondaryObject"];
                        if (!string.IsNullOrEmpty((dso10_1["Name"]).ToString()))
                        {
                            journaling.SecondaryObjectName = (dso10_1["Name"]).ToString();
                        }
                        if (null != dso10_1.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = dso10_1.ObjectKey;
                        }

                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("NewStateChange", fieldDictionary["NewStateChange"].ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        // Code 1010, with SecondaryDsoObjectName as the coded field.
                        journaling.SetMessageCode("SecondaryDsoObjectName", fieldDictionary["SecondaryDsoObjectName"].ToString(), 1010);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1011 matches 1002 in its fields and item order and differs only in
                    // the code, 1011.
                    case "JournalIntrusionMessageFormatString1011":
                        _errorText = "JournalIntrusionMessageFormatString1011:";
                        DataServiceObject dso11;

                        dso11 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso11["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso11["Name"]).ToString();
                        }
                        if (null != dso11.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso11.ObjectKey;
                        }

                        DataServiceObject dso11_1;
                        dso11_1 = (DataServiceObject)fieldDictionary["SecondaryObject"];
                        if (!string.IsNullOrEmpty((dso11_1["Name"]).ToString()))
                        {
                            journaling.SecondaryObjectName = (dso11_1["Name"]).ToString();
                        }
                        if (null != dso11_1.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = dso11_1.ObjectKey;
                        }

                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        journaling.AddMessageItem("NewStateChange", fieldDictionary["NewStateChange"].ToString());
                        journaling.SetMessageCode("SecondaryDsoObjectName", fieldDictionary["SecondaryDsoObjectName"].ToString(), 1011);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1012 is the only branch that needs "UserName". SecondaryDsoObjectName
                    // becomes an ordinary item here, and the user name is the coded field.
                    case "JournalIntrusionMessageFormatString1012":
                        _errorText = "JournalIntrusionMessageFormatString1012:";
                        DataServiceObject dso12;

                        dso12 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso12["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso12["Name"]).ToString();
                        }
                        if (null != dso12.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso12.ObjectKey;
                        }

                        DataServiceObject dso12_1;
                        dso12_1 = (DataServiceObject)fieldDictionary["SecondaryObject"];
                        if (!string.IsNullOrEmpty((dso12_1["Name"]).ToString()))
                        {
                            journaling.SecondaryObjectName = (dso12_1["Name"]).ToString();
                        }
                        if (null != dso12_1.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = dso12_1.ObjectKey;
                        }

                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        journaling.AddMessageItem("NewStateChange", fieldDictionary["NewStateChange"].ToString());
                        journaling.AddMessageItem("SecondaryDsoObjectName", fieldDictionary["SecondaryDsoObjectName"].ToString());
                        // A missing or null "UserName" throws here, after all objects and items
                        // are set, so nothing is sent.
                        journaling.SetMessageCode("UserName", fieldDictionary["UserName"].ToString(), 1012);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1013 needs both objects but not "NewStateChange". The only message
                    // items are DateTime and PrimaryDsoObjectName.
                    case "JournalIntrusionMessageFormatString1013":
                        _errorText = "JournalIntrusionMessageFormatString1013:";
                        DataServiceObject dso13;

                        dso13 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso13["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso13["Name"]).ToString();
                        }
                        if (null != dso13.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso13.ObjectKey;
                        }

                        DataServiceObject dso13_1;
                        dso13_1 = (DataServiceObject)fieldDictionary["SecondaryObject"];
                        if (!string.IsNullOrEmpty((dso13_1["Name"]).ToString()))
                        {
                            journaling.SecondaryObjectName = (dso13_1["Name"]).ToString();
                        }
                        if (null != dso13_1.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = dso13_1.ObjectKey;
                        }
                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        // Code 1013, with SecondaryDsoObjectName as the coded field.
                        journaling.SetMessageCode("SecondaryDsoObjectName", fieldDictionary["SecondaryDsoObjectName"].ToString(), 1013);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1014 has the same fields and order as 1013 and differs only in the
                    // code, 1014.
                    case "JournalIntrusionMessageFormatString1014":
                        _errorText = "JournalIntrusionMessageFormatString1014:";
                        DataServiceObject dso14;

                        dso14 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso14["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso14["Name"]).ToString();
                        }
                        if (null != dso14.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso14.ObjectKey;
                        }

                        DataServiceObject dso14_1;
                        dso14_1 = (DataServiceObject)fieldDictionary["SecondaryObject"];
                        if (!string.IsNullOrEmpty((dso14_1["Name"]).ToString()))
                        {
                            journaling.SecondaryObjectName = (dso14_1["Name"]).ToString();
                        }
                        if (null != dso14_1.ObjectKey)
                        {
                            journaling.SecondaryObjectKey = dso14_1.ObjectKey;
                        }

                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        journaling.AddMessageItem("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString());
                        journaling.SetMessageCode("SecondaryDsoObjectName", fieldDictionary["SecondaryDsoObjectName"].ToString(), 1014);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;

                    // Format 1015 uses only the primary object, like 1001. Here
                    // PrimaryDsoObjectName is the coded field and DateTime is the only item.
                    case "JournalIntrusionMessageFormatString1015":
                        _errorText = "JournalIntrusionMessageFormatString1015:";
                        DataServiceObject dso15;

                        dso15 = (DataServiceObject)fieldDictionary["PrimaryObject"];
                        if (!string.IsNullOrEmpty((dso15["Name"]).ToString()))
                        {
                            journaling.PrimaryObjectName = (dso15["Name"]).ToString();
                        }
                        if (null != dso15.ObjectKey)
                        {
                            journaling.PrimaryObjectKey = dso15.ObjectKey;
                        }

                        journaling.AddMessageItem("DateTime", messageTime.ToString());
                        // Code 1015; "SecondaryObject", "NewStateChange" and
                        // "SecondaryDsoObjectName" are not read in this branch.
                        journaling.SetMessageCode("PrimaryDsoObjectName", fieldDictionary["PrimaryDsoObjectName"].ToString(), 1015);
                        journaling.PersistOption = messagePersistence;
                        journaling.NoForward = true;
                        journaling.Send();
                        break;
                }
            }
            catch (Exception e)
            {
                // Catches every exception from the body above and logs it as an Error entry. The
                // text is the current _errorText prefix followed by the full exception text, for
                // example "JournalIntrusionMessageFormatString1012:" followed by a
                // KeyNotFoundException.
                LogError.WriteLogEntry(_errorText + e.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Fixed contract kind that ties this handler to the CCure contract.
        /// </summary>
        public ContractType MessageContractType => ContractType.CCure;

        /// <summary>
        /// Returns the same constant string on every call, regardless of the message being handled.
        /// </summary>
        public string MessageType()
        {
            return "JournalIntrusionMessage";
        }
    }
}
