/*
 * Defines the intrusion journal message formats as one base class plus one subclass per message
 * id. The base holds the tag names and translation options that all subclasses share. Each
 * subclass supplies its id, a format key that spells out its own class name, an English default
 * format string with numbered placeholders, and an ordered tag list. That list holds one tag per
 * placeholder, in placeholder order. Because every object-name tag and every state-change tag uses
 * the same two option constants, those values are formatted consistently across all message ids.
 */
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.CCureIntrusionResourceObjects
{
    /// <summary>
    /// Base for the per-id formats below. It adds only constants to MessageFormatBase, so
    /// subclasses reach them without qualification.
    /// </summary>
    public class JournalIntrusionMessageFormat : MessageFormatBase
    {
        /// <summary>
        /// Tag name strings used as keys for message item values. The subclasses here reference
        /// only the primary name, secondary name, state change and user name tags.
        /// </summary>
        public const string TAG_DateTime = "DateTime";
        public const string TAG_Message = "Message";
        public const string TAG_ObjectType = "ObjectType";
        public const string TAG_Duration = "Duration";

        /// <summary>
        /// Primary names the subject of a message (panel, partition, zone or output). Secondary
        /// names the panel it belongs to when the text mentions one.
        /// </summary>
        public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";
        public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";
        public const string TAG_New_State_Change = "NewStateChange";
        public const string TAG_Number = "Number";
        public const string TAG_UserName = "UserName";

        /// <summary>
        /// Both option sets are cast from integer values rather than composed from named members.
        /// Changing either one changes the handling of every tag that uses it across all message
        /// ids.
        /// </summary>
        internal const LogFormatTranslationOptions ObjectNameOptions = (LogFormatTranslationOptions)15;
        internal const LogFormatTranslationOptions StateChangeOptions = (LogFormatTranslationOptions)17;
    }

    /// <summary>
    /// Two-placeholder message: the panel name fills {0} and its new state fills {1}.
    /// </summary>
    public class JournalIntrusionMessageFormatString1001 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1001;
        public override string FormatKey => "JournalIntrusionMessageFormatString1001";
        public override string DefaultFormatString => "Panel '{0}' is {1}";

        /// <summary>
        /// A new list and array are built on every read, so callers never share or alter one
        /// another's tag arrays.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_New_State_Change, StateChangeOptions));

                return tags.ToArray();
            }
        }
    }

    public class JournalIntrusionMessageFormatString1002 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1002;
        public override string FormatKey => "JournalIntrusionMessageFormatString1002";
        /// <summary>
        /// Three placeholders, matched in order by three tags: the partition, the state, then the
        /// owning panel.
        /// </summary>
        public override string DefaultFormatString => "Partition '{0}' is {1} on Panel '{2}'";
        
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_New_State_Change, StateChangeOptions));
                // The secondary name comes last so that it lines up with the panel placeholder
                // {2}.
                tags.Add(new FormatTagData(TAG_Secondary_ObjectName, ObjectNameOptions));
                
                return tags.ToArray();
            }
        }
    }

    public class JournalIntrusionMessageFormatString1007 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1007;
        public override string FormatKey => "JournalIntrusionMessageFormatString1007";
        /// <summary>
        /// Same tag layout as 1002, with a zone in place of a partition.
        /// </summary>
        public override string DefaultFormatString => "Zone '{0}' is {1} on Panel '{2}'";

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_New_State_Change, StateChangeOptions));
                tags.Add(new FormatTagData(TAG_Secondary_ObjectName, ObjectNameOptions));

                return tags.ToArray();
            }
        }
    }


    public class JournalIntrusionMessageFormatString1010 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1010;
        public override string FormatKey => "JournalIntrusionMessageFormatString1010";
        /// <summary>
        /// The state text leads this sentence, so placeholder {0} is the state change rather than
        /// an object name.
        /// </summary>
        public override string DefaultFormatString => "{0} on Zone '{1}' at Panel '{2}'";

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                // The state-change tag is listed first to match {0}. Listing the name first, as in
                // the other ids, would put the zone name where the state belongs.
                tags.Add(new FormatTagData(TAG_New_State_Change, StateChangeOptions));
                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_Secondary_ObjectName, ObjectNameOptions));

                return tags.ToArray();
            }
        }
    }

    public class JournalIntrusionMessageFormatString1011 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1011;
        public override string FormatKey => "JournalIntrusionMessageFormatString1011";
        /// <summary>
        /// Same three-tag layout as 1002 and 1007, applied to an output.
        /// </summary>
        public override string DefaultFormatString => "Output '{0}' is {1} on Panel '{2}'";

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_New_State_Change, StateChangeOptions));
                tags.Add(new FormatTagData(TAG_Secondary_ObjectName, ObjectNameOptions));

                return tags.ToArray();
            }
        }
    }

    public class JournalIntrusionMessageFormatString1012 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1012;
        public override string FormatKey => "JournalIntrusionMessageFormatString1012";
        /// <summary>
        /// Extends the 1002 layout with a fourth placeholder for the user who made the change.
        /// </summary>
        public override string DefaultFormatString => "Partition '{0}' is {1} on Panel '{2}' by User '{3}'";

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_New_State_Change, StateChangeOptions));
                tags.Add(new FormatTagData(TAG_Secondary_ObjectName, ObjectNameOptions));
                // The user name carries no translation options, unlike the object-name and
                // state-change tags.
                tags.Add(new FormatTagData(TAG_UserName, LogFormatTranslationOptions.None));

                return tags.ToArray();
            }
        }
    }


    public class JournalIntrusionMessageFormatString1013 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1013;
        public override string FormatKey => "JournalIntrusionMessageFormatString1013";
        /// <summary>
        /// No state placeholder here, so only the two name tags are listed: the partition for {0}
        /// and the panel for {1}.
        /// </summary>
        public override string DefaultFormatString => "System Test is performed on Partition '{0}' on Panel '{1}'";
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_Secondary_ObjectName, ObjectNameOptions));

                return tags.ToArray();
            }
        }
    }

    public class JournalIntrusionMessageFormatString1014 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1014;
        public override string FormatKey => "JournalIntrusionMessageFormatString1014";
        /// <summary>
        /// Same two-tag layout as 1013.
        /// </summary>
        public override string DefaultFormatString => "Silence Trouble is performed on Partition '{0}' on Panel '{1}'";
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));
                tags.Add(new FormatTagData(TAG_Secondary_ObjectName, ObjectNameOptions));

                return tags.ToArray();
            }
        }
    }

    public class JournalIntrusionMessageFormatString1015 : JournalIntrusionMessageFormat
    {
        public override int MessageId => 1015;
        public override string FormatKey => "JournalIntrusionMessageFormatString1015";
        /// <summary>
        /// A single placeholder, filled by the panel name through the primary object-name tag.
        /// </summary>
        public override string DefaultFormatString => "Synchronizing to panel  on Panel '{0}'";
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();

                // The one tag listed matches the single placeholder {0}. Adding tags here without
                // adding placeholders would leave them out of the default text.
                tags.Add(new FormatTagData(TAG_Primary_ObjectName, ObjectNameOptions));

                return tags.ToArray();
            }
        }
    }

}
