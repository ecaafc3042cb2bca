/*
 * Carries a text update for a panel display as serializable event data: the panel id, the starting
 * line and column, a message length and the message itself. It maps itself to a WSNotification
 * tagged with its own type name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class LCDUpdateEventArgs : EventArgs, IWSNotification
    {
        public LCDUpdateEventArgs(Type objectType,
            int panelID,
            int lineNumber,
            int columnNumber,
            int messageLength,
            string message)
            : base()
        {
            this.PanelID = panelID;
            this.LineNumber = lineNumber;
            this.ColumnNumber = columnNumber;
            // MessageLength and Message are stored independently; nothing here derives one from
            // the other.
            this.MessageLength = messageLength;
            this.Message = message;
        }

        [DataMember]
        public int PanelID { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public int ColumnNumber { get; set; }

        [DataMember]
        public int MessageLength { get; set; }

        [DataMember]
        public string Message { get; set; }

        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject,this.GetType().FullName);
        }
    }
}
