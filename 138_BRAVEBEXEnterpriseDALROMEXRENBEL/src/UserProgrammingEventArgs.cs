namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// The contract namespace is LanneDex.CrossFire.Common.Core rather than the CLR namespace.
    /// Serialized element names follow it, so both ends must agree.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class UserProgrammingEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// UserProgrammingEventArgs
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="panelObjectId"></param>
        /// <param name="userMapping"></param>
        public UserProgrammingEventArgs(Type objectType, int panelObjectId, Dictionary<int, int> userMapping)
        {
            // UserMapping is kept by reference. Being a Dictionary, it holds at most one entry per
            // key, and a null argument stays null.
            this.PanelObjectId = panelObjectId;
            this.UserMapping = userMapping;
        }

        [DataMember]
        public int PanelObjectId
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<int, int> UserMapping
        {
            get;
            set;
        }

        /// <summary>
        /// ExtractWSNotification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        WSNotification IWSNotification.ExtractWSNotification(
                INotifier sender, System.Globalization.CultureInfo culture)
        {
            // Only the sender's OptimizedObject and the type name are sent. The mapping itself
            // does not appear in the notification.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
