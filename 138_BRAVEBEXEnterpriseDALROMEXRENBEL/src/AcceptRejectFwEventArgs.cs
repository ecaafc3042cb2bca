/*
 * Carries a panel id and an accept-or-reject flag as serializable event data, and turns itself
 * into a WSNotification built from the sender's OptimizedObject and this object's runtime type
 * name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class AcceptRejectFwEventArgs : EventArgs, IWSNotification
    {
        public AcceptRejectFwEventArgs(int panelId, bool isAccepted)
        {
            this.PanelId = panelId;
            this.IsAccepted = isAccepted;
        }

        /// <summary>
        /// Private setters fix both values after construction; the data contract serializer can
        /// still fill them when reading, without running the constructor.
        /// </summary>
        [DataMember]
        public int PanelId { get; private set; }

        [DataMember]
        public bool IsAccepted { get; private set; }

        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
