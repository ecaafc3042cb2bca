// Stand-in for the LanneDex CrossFire server's journal message formats
// (LanneDex.CrossFire.Common.DataServiceLayer format bases, LanneDex.CrossFire.Common.Shared log types):
// the base types the journal message types derive from, and the journal viewer's translation of an
// entry into its text.
using System;
using System.Linq;
using System.Resources;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>How a message item is translated when the journal entry is shown.</summary>
    [Flags]
    public enum LogFormatTranslationOptions : long
    {
        None = 0,
        ANY = 1L << 0,
        All = 1L << 1,
        AsIs = 1L << 2,
        COLUMNTRANSLATE = 1L << 3,
        CardNumberTranslation = 1L << 4,
        DateTimeTranslation = 1L << 5,
        DefaultTranslation = 1L << 6,
        Description = 1L << 7,
        ENUMERATE = 1L << 8,
        EnumAuto = 1L << 9,
        Enumeration = 1L << 10,
        Enumerations = 1L << 11,
        EventIdTranslation = 1L << 12,
        FriendlyNameAndObjectId = 1L << 13,
        JournalRelatedObjectName = 1L << 14,
        LabelObjectNames = 1L << 15,
        Localize = 1L << 16,
        LogMessageDetailsReferenceObject = 1L << 17,
        NONE = 1L << 18,
        Name = 1L << 19,
        ObjectName = 1L << 20,
        ParameterisedText = 1L << 21,
        ResourceLookupStatus = 1L << 22,
        Station = 1L << 23,
        Tag = 1L << 24,
        Text = 1L << 25,
        Translatable = 1L << 26,
        Translate = 1L << 27,
        TranslateEnums = 1L << 28,
        TranslateGUIDToName = 1L << 29,
        TranslateNone = 1L << 30,
        TranslateObjectName = 1L << 31,
        TranslateObjectState = 1L << 32,
        TranslateObjectType = 1L << 33,
        TranslatePhrase = 1L << 34,
        TranslateReferenceObjectName = 1L << 35,
        TranslateString = 1L << 36,
        UsernameTranslation = 1L << 37,
        ANY_PIVOTS_TO_USERS = 1L << 38,
    }

    /// <summary>One message item (tag) of a format, with how it is translated.</summary>
    public class FormatTagData
    {
        /// <summary>Tags standing for the journal entry's own primary/secondary object names.</summary>
        public const string PrimaryObjectName = "PrimaryObjectName";
        public const string SecondaryObjectName = "SecondaryObjectName";
        public FormatTagData(string tag) : this(tag, LogFormatTranslationOptions.None) { }
        public FormatTagData(string tag, LogFormatTranslationOptions options) { Tag = tag; Options = options; }
        public string Tag { get; private set; }
        public LogFormatTranslationOptions Options { get; private set; }
    }

    /// <summary>Base of a journal message format: its id, resource key, default text and item tags.</summary>
    public abstract class MessageFormatBase
    {
        public virtual int MessageId { get { return 0; } }
        public virtual string FormatKey { get { return null; } }
        public virtual string DefaultFormatString { get { return null; } }
        public virtual FormatTagData[] MessageItemTags { get { return new FormatTagData[0]; } }
    }
}

namespace LanneDex.CrossFire.Common.Shared
{
    /// <summary>Base of a journal log type: names its message-format base type and its resources.</summary>
    public abstract class JournalLogTypeBase
    {
        public virtual Type FormatBaseType { get { return null; } }
        public virtual string Name { get { return GetType().Name; } }
        public virtual string ResourceName { get { return null; } }
    }

    /// <summary>The journal viewer's translation of an entry into its text (see Journaling.Text).</summary>
    public static class JournalLogTranslator
    {
        public static string Translate(LanneDex.CrossFire.Common.Objects.Journaling entry)
        {
            var logType = Activator.CreateInstance(entry.LogType) as JournalLogTypeBase;
            if (logType == null || logType.FormatBaseType == null) return null;
            Type baseType = logType.FormatBaseType;
            MessageFormatBase format = null;
            foreach (Type t in baseType.Assembly.GetTypes())
            {
                if (t.IsAbstract || !baseType.IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null) continue;
                var candidate = (MessageFormatBase)Activator.CreateInstance(t);
                if (candidate.MessageId == entry.MessageId) { format = candidate; break; }
            }
            if (format == null) return null;
            string text = null;
            if (logType.ResourceName != null && format.FormatKey != null)
            {
                try { text = new ResourceManager(logType.ResourceName, entry.LogType.Assembly).GetString(format.FormatKey); }
                catch (MissingManifestResourceException) { }
            }
            if (string.IsNullOrEmpty(text)) text = format.DefaultFormatString;
            var values = format.MessageItemTags.Select(tag => Value(entry, tag.Tag)).ToArray();
            return string.Format(text, values);
        }

        private static object Value(LanneDex.CrossFire.Common.Objects.Journaling entry, string tag)
        {
            var items = entry.MessageItems.Where(i => i.Key == tag).ToList();
            if (items.Count > 0) return items[items.Count - 1].Value;
            if (tag == FormatTagData.PrimaryObjectName) return entry.PrimaryObjectName;
            if (tag == FormatTagData.SecondaryObjectName) return entry.SecondaryObjectName;
            return null;
        }
    }
}
