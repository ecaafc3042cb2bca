// Stand-in for the TORLEVO Enterprise journal library (TORLEVO.Enterprise.Common.Journal): a journal
// message of a log type with its format, sent to the journal; this stand-in records what is sent.
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;

namespace TORLEVO.Enterprise.Common.Journal
{
    /// <summary>Base of a journal log type: names its message-format base type and its resources.</summary>
    public abstract class CoreJournalLogTypeBase
    {
        public virtual Type FormatBaseType { get { return null; } }
        public virtual string Name { get { return GetType().Name; } }
        public virtual string ResourceName { get { return null; } }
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
