/*
 * Holds a list of panel ids and an enable flag as serializable event data, and yields a
 * WSNotification carrying only the sender's OptimizedObject and this type's full name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class PanelEnableOpenCloseEventArgs : EventArgs, IWSNotification
    {
        public PanelEnableOpenCloseEventArgs(Type objectType,
            List<int> panels,
            bool isEnable)
        {
            // The list is kept by reference; an empty or null list is stored as it is.
            this.Panels = panels;
            this.IsEnable = isEnable;
        }

        [DataMember]
        public List<int> Panels { get; set; }

        [DataMember]
        public bool IsEnable { get; set; }

        /// <summary>
        /// Explicit implementation, reached through an IWSNotification reference.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
