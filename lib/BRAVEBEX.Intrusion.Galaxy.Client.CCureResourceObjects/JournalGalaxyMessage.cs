// Galaxy journal message type for the CrossFire (CCURE) journal (043's
// GalaxyMessage sends Journaling entries of this log type with codes 9001-9004), like the TORLEVO
// counterpart in 004 (BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects).
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;

namespace BRAVEBEX.Intrusion.Galaxy.Client.CCureResourceObjects
{
    /// <summary>Journal log type of the Galaxy panel messages; its formats derive from GalaxyMessageFormat.</summary>
    public class JournalGalaxyMessage : JournalLogTypeBase
    {
        /// <summary>
        /// All four format classes below derive from GalaxyMessageFormat, the type named here.
        /// </summary>
        public override Type FormatBaseType { get { return typeof(GalaxyMessageFormat); } }

        /// <summary>
        /// GetType() makes Name the runtime type's name, so a subclass would report its own name.
        /// </summary>
        public override string Name { get { return GetType().Name; } }

        /// <summary>
        /// The resource base name is built from the assembly's simple name: an assembly named Foo
        /// gives "Foo.Properties.Resources".
        /// </summary>
        public override string ResourceName { get { return GetType().Assembly.GetName().Name + ".Properties.Resources"; } }
    }

    /// <summary>Tag names of the Galaxy formats (the message-item tags 043 fills).</summary>
    public class GalaxyMessageFormat : MessageFormatBase
    {
        /// <summary>
        /// Tag names that MessageItemTags refer to. A tag carries the string value, not the
        /// constant's name, as with TAG_Primary_ObjectName holding "PrimaryDsoObjectName".
        /// </summary>
        public const string TAG_DateTime = "DateTime";
        public const string TAG_Message = "Message";
        public const string TAG_ObjectType = "ObjectType";
        public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";
        public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";
        public const string TAG_New_State_Change = "NewStateChange";
    }

    /// <summary>Partition state change on a panel.</summary>
    public class JournalGalaxyMessageFormatString9001 : GalaxyMessageFormat
    {
        public override int MessageId { get { return 9001; } }
        /// <summary>
        /// FormatKey repeats the class name as a literal, so renaming the class leaves the key
        /// unchanged.
        /// </summary>
        public override string FormatKey { get { return "JournalGalaxyMessageFormatString9001"; } }
        public override string DefaultFormatString { get { return "Partition '{0}' is {1} on Panel '{2}'"; } }
        /// <summary>
        /// The order of the tags gives the placeholder indexes: Primary fills {0}, the state fills
        /// {1} and Secondary fills {2}. With partition "P1", state "Armed" and panel "Main", the
        /// default reads "Partition 'P1' is Armed on Panel 'Main'".
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Only the state tag is translated as a status resource lookup; both names go
                // through related-object-name translation.
                return new FormatTagData[] {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.ResourceLookupStatus),
                    new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName) };
            }
        }
    }

    /// <summary>Panel state change.</summary>
    public class JournalGalaxyMessageFormatString9002 : GalaxyMessageFormat
    {
        public override int MessageId { get { return 9002; } }
        public override string FormatKey { get { return "JournalGalaxyMessageFormatString9002"; } }
        public override string DefaultFormatString { get { return "{0} on Panel '{1}'"; } }
        /// <summary>
        /// Here the state comes first: state "Armed" and panel "Main" give "Armed on Panel 'Main'".
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                return new FormatTagData[] {
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.ResourceLookupStatus),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName) };
            }
        }
    }

    /// <summary>State change of an object of a given type (zone, output, ...).</summary>
    public class JournalGalaxyMessageFormatString9003 : GalaxyMessageFormat
    {
        public override int MessageId { get { return 9003; } }
        public override string FormatKey { get { return "JournalGalaxyMessageFormatString9003"; } }
        /// <summary>
        /// Same default text as 9004; the two differ only in the tag behind {2}.
        /// </summary>
        public override string DefaultFormatString { get { return "{0} '{1}' is {2}."; } }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // ObjectType is translated as a related-object name like the primary name, and the
                // third slot is a status lookup. For example, "Zone", "Z1" and "Open" give "Zone
                // 'Z1' is Open.".
                return new FormatTagData[] {
                    new FormatTagData(TAG_ObjectType, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.ResourceLookupStatus) };
            }
        }
    }

    /// <summary>A message about an object of a given type.</summary>
    public class JournalGalaxyMessageFormatString9004 : GalaxyMessageFormat
    {
        public override int MessageId { get { return 9004; } }
        public override string FormatKey { get { return "JournalGalaxyMessageFormatString9004"; } }
        public override string DefaultFormatString { get { return "{0} '{1}' is {2}."; } }
        /// <summary>
        /// The third slot carries the Message tag, translated as a related-object name rather than
        /// as a status lookup as in 9003.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                return new FormatTagData[] {
                    new FormatTagData(TAG_ObjectType, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_Message, LogFormatTranslationOptions.JournalRelatedObjectName) };
            }
        }
    }
}
