// Stand-in for the TORLEVO Enterprise journal library (TORLEVO.Enterprise.Common.Journal): a journal
// message of a log type with its format, sent to the journal; this stand-in records what is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace TORLEVO.Enterprise.Common.Journal
{
    /// <summary>Base of a journal log type: names its message-format base type and its resources.</summary>
    public abstract class CoreJournalLogTypeBase
    {
        public virtual Type FormatBaseType { get { return null; } }
        public virtual string Name { get { return GetType().Name; } }
        public virtual string ResourceName { get { return null; } }
    }

    /// <summary>Base of a journal message format: its id, resource key, default text and item tags; a
    /// format's constructor hands it the objects the message is about and the values of its tags.</summary>
    public abstract class CoreMessageFormatBase
    {
        private readonly List<CoreDSO> messageObjects = new List<CoreDSO>();
        private readonly List<object> messageItems = new List<object>();

        public virtual int MessageId { get { return 0; } }
        public virtual string FormatKey { get { return null; } }
        public virtual string DefaultFormatString { get { return null; } }
        public virtual FormatTagData[] MessageItemTags { get { return new FormatTagData[0]; } }

        /// <summary>Keeps the objects and the item values (in MessageItemTags order) of this message.</summary>
        protected void BuildJournalMessage(List<CoreDSO> objects, List<object> items)
        {
            messageObjects.Clear(); messageObjects.AddRange(objects);
            messageItems.Clear(); messageItems.AddRange(items);
        }

        public List<CoreDSO> MessageObjects { get { return messageObjects; } }
        public List<object> MessageItems { get { return messageItems; } }

        /// <summary>Tag and value of each message item, paired in order.</summary>
        public Dictionary<string, object> TaggedItems
        {
            get
            {
                var d = new Dictionary<string, object>();
                FormatTagData[] tags = MessageItemTags;
                for (int i = 0; i < tags.Length && i < messageItems.Count; i++) d[tags[i].Tag] = messageItems[i];
                return d;
            }
        }

        /// <summary>The message as the journal shows it: the format text with the items filled in.</summary>
        public string Format(string formatText)
        {
            try { return string.Format(formatText, messageItems.ToArray()); }
            catch (FormatException) { return formatText; }
        }
    }

    /// <summary>One journal message on its way to the journal.</summary>
    public class JournalTransport
    {
        private static readonly List<JournalTransport> sent = new List<JournalTransport>();

        private JournalTransport(Type logType, object messageFormat) { LogType = logType; MessageFormat = messageFormat; }

        /// <summary>A message of the log type carrying the filled message format.</summary>
        public static JournalTransport CreateJournalTransport(Type logType, object messageFormat)
        {
            return new JournalTransport(logType, messageFormat);
        }

        public Type LogType { get; private set; }
        public object MessageFormat { get; private set; }
        public NotificationType PersistOption { get; set; }
        public DateTime MessageUTC { get; set; }
        public DateTime MessageDateTime { get; set; }

        /// <summary>The text the journal shows: the format's entry in the log type's resources (by
        /// FormatKey), else its default text, with the items filled in.</summary>
        public string Text
        {
            get
            {
                var format = MessageFormat as CoreMessageFormatBase;
                if (format == null) return null;
                string text = null;
                try
                {
                    var logType = (CoreJournalLogTypeBase)Activator.CreateInstance(LogType);
                    if (LogType.Assembly.GetManifestResourceNames().Contains(logType.ResourceName + ".resources"))
                        text = new ResourceManager(logType.ResourceName, LogType.Assembly).GetString(format.FormatKey);
                }
                catch (Exception) { }
                return format.Format(text ?? format.DefaultFormatString);
            }
        }

        /// <summary>Sends the message to the journal (here: records it).</summary>
        public ServerResult Send()
        {
            lock (sent) sent.Add(this);
            return new ServerResult();
        }

        /// <summary>Messages sent so far, oldest first.</summary>
        public static JournalTransport[] Sent { get { lock (sent) return sent.ToArray(); } }
    }
}
