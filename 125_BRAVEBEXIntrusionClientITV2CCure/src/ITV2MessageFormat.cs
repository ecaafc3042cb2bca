/*
 * Defines the journal message formats as a base class of shared tag-name constants and twelve
 * subclasses, one per message. Each subclass fixes a numeric MessageId, a resource key, the tags
 * whose values are substituted into the text, and a fallback format string. Each FormatKey is
 * "JournalITV2MessageFormatString" followed by that class's MessageId. Tags are paired with
 * LogFormatTranslationOptions: object names get Text | LabelObjectNames, state changes get Text |
 * TranslatePhrase, and plain values take the one-argument FormatTagData constructor. Nothing here
 * holds mutable state: every member is a constant or a getter that builds its value on each read.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureResourceObjects
{
    /// <summary>
    /// Holds the tag names that the subclasses pass to FormatTagData. Per the summary on 1001's
    /// MessageItemTags, a tag "TagName" corresponds to {TagName} in the format string, so each
    /// constant's value must match the text used in the resource strings.
    /// </summary>
    public class ITV2MessageFormat : MessageFormatBase
    {
        public const string TAG_DateTime = "DateTime";
        public const string TAG_Message = "Message";
        public const string TAG_ObjectType = "ObjectType";
        public const string TAG_Duration = "Duration";
        /// <summary>
        /// Wherever a subclass here uses the primary or secondary object name, it pairs it with
        /// Text | LabelObjectNames. Which object each one names varies per message: in 1001 the
        /// primary is the panel, while in 1002 it is the partition.
        /// </summary>
        public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";
        public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";
        /// <summary>
        /// Each subclass that uses this tag pairs it with Text | TranslatePhrase, so the state text
        /// goes through phrase translation rather than object labelling.
        /// </summary>
        public const string TAG_New_State_Change = "NewStateChange";
        public const string TAG_Number = "Number";
        /// <summary>
        /// Only 1003 uses this tag, and it does so through the one-argument FormatTagData
        /// constructor, with no explicit options.
        /// </summary>
        public const string TAG_UserName = "UserName";
    }

    /// <summary>
    /// Panel state message: the panel name fills {0} and the state phrase fills {1} in the default
    /// string.
    /// </summary>
    public class JournalITV2MessageFormatString1001 : ITV2MessageFormat
    {
        /// <summary>
        /// Message ID numeric value unique to each message string.
        /// The resource string value = "JournalITV2MessageFormatString{0}" where <para/>
        /// {0} = this ID
        /// </summary>
        public override int MessageId { get { return 1001; } }

        /// <summary>
        /// Key to the resources string associated with this message entry
        /// ! Note that changing this string changes the resource string reference key !
        /// </summary>
        public override string FormatKey
        {
            // Must stay equal to "JournalITV2MessageFormatString" plus MessageId, as the MessageId
            // summary states. When copying this class for a new message, update both together or
            // the key and id fall out of step.
            get { return "JournalITV2MessageFormatString1001"; }
        }

        /// <summary>
        /// Parameter item definitions allow dynamic tag substitution.
        /// names in this list are assumed to be tags in the Format string to perform a replace
        /// Tag is (ex) "TagName" for a tab of : {TagName}
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A new list is built and copied to an array on each read, so every caller gets
                // its own array. The order shown, primary then state, follows {0} then {1} in
                // "Panel '{0}' is {1}", so keep the two in step when editing either.
                return new List<FormatTagData> {
                new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                , new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.TranslatePhrase)}.ToArray();
            }
        }

        /// <summary>
        /// The string format used if the resuource file string doesn't exist
        /// </summary>
        public override string DefaultFormatString { get { return "Panel '{0}' is {1}"; } }
    }

    /// <summary>
    /// Partition state message: it extends 1001 with a secondary object name, and here the
    /// secondary one is the panel.
    /// </summary>
    public class JournalITV2MessageFormatString1002 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1002; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1002"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Listed in placeholder order: the partition (primary) for {0}, the state phrase
                // for {1}, and the panel (secondary) for {2}.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.TranslatePhrase)
                    , new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)}.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "Partition '{0}' is {1} on Panel '{2}'"; } }
    }

    /// <summary>
    /// Same as 1002 but also records who made the change.
    /// </summary>
    public class JournalITV2MessageFormatString1003 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1003; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1003"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // UserName is appended fourth to fill {3} in the default string. Unlike the other
                // three entries, it has no translation options.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.TranslatePhrase)
                    , new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_UserName)}.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "Partition '{0}' is {1} on Panel '{2}' by User '{3}'"; } }
    }

    /// <summary>
    /// Exit delay countdown: it names the partition and panel and reports the remaining time in
    /// seconds.
    /// </summary>
    public class JournalITV2MessageFormatString1004 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1004; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1004"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Duration is third, matching "{2} seconds" in the default string. The partition
                // and panel come first, in the same order as 1005.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_Duration, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)}.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "Exit Delay for Partition '{0}' of Panel '{1}' in progress for {2} seconds"; } }
    }

    /// <summary>
    /// Companion to 1004 for when the exit delay ends. It carries the same first two tags but no
    /// duration.
    /// </summary>
    public class JournalITV2MessageFormatString1005 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1005; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1005"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)}.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "Exit Delay for Partition '{0}' of Panel '{1}' stopped"; } }
    }

    /// <summary>
    /// Entry delay countdown, built the same way as 1004: partition, panel, then duration.
    /// </summary>
    public class JournalITV2MessageFormatString1006 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1006; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1006"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Same three tags in the same order as 1004, so only the default text differs
                // between the two.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_Duration, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)}.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "Entry Delay for Partition '{0}' of Panel '{1}' in progress for {2} seconds"; } }
    }

    /// <summary>
    /// Companion to 1006 for when the entry delay ends, with the same two tags as 1005.
    /// </summary>
    public class JournalITV2MessageFormatString1007 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1007; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1007"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)}.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "Entry Delay for Partition '{0}' of Panel '{1}' stopped"; } }
    }

    /// <summary>
    /// Panel-level event: the translated state phrase comes first and the panel name second.
    /// </summary>
    public class JournalITV2MessageFormatString1008 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1008; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1008"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The state is listed before the panel here, the reverse of 1001, because the
                // default string puts the phrase at {0}.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.TranslatePhrase)
                    , new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)}.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "{0} on Panel '{1}'"; } }
    }

    /// <summary>
    /// Like 1008, with a number between the phrase and the panel.
    /// </summary>
    public class JournalITV2MessageFormatString1009 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1009; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1009"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Number fills {1} with no options. For example, a phrase X, the number 3 and the
                // panel P fill the default string in that order as "X 3 on Panel 'P'".
                return new List<FormatTagData> {
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.TranslatePhrase)
                    , new FormatTagData(TAG_Number)
                    , new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames) }.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "{0} {1} on Panel '{2}'"; } }
    }

    /// <summary>
    /// Panel message whose leading text comes from the Message tag rather than from a translated
    /// state phrase.
    /// </summary>
    public class JournalITV2MessageFormatString1010 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1010; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1010"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Message is given Text only, so it gets neither phrase translation nor object
                // labelling, unlike NewStateChange in 1008.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Message, LogFormatTranslationOptions.Text)
                    , new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames) }.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "{0} on Panel '{1}'"; } }
    }

    /// <summary>
    /// No-response message: the command text fills {0} and the panel fills {1}.
    /// </summary>
    public class JournalITV2MessageFormatString1011 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1011; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1011"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Message here uses the one-argument FormatTagData constructor, with no options,
                // whereas 1010 passes Text for the same tag.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Message)
                    , new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames) }.ToArray();
            }
        }

        public override string DefaultFormatString { get { return "System did not receive response for command '{0}' on Panel '{1}'"; } }
    }

    /// <summary>
    /// Access-code restriction message for a panel.
    /// </summary>
    public class JournalITV2MessageFormatString1012 : ITV2MessageFormat
    {
        public override int MessageId { get { return 1012; } }

        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1012"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The panel name comes first for {0}, and the Message tag fills {1}, which is the
                // user slot in the default string.
                return new List<FormatTagData> {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Text | LogFormatTranslationOptions.LabelObjectNames)
                    , new FormatTagData(TAG_Message) }.ToArray();
            }
        }

        /// <summary>
        /// Used when the resource string for FormatKey is absent, per the summary on 1001. Its
        /// placeholders follow the tag order above.
        /// </summary>
        public override string DefaultFormatString { get { return "Invalid access code assignment restricted on Panel '{0}' for user '{1}'"; } }
    }
}
