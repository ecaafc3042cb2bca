/*
 * Holds a map from integer keys to lists of integers plus an enable flag as serializable event
 * data, and yields a WSNotification from the sender's OptimizedObject and this type's full name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class ZoneEnableOpenCloseEventArgs : EventArgs, IWSNotification
    {
        public ZoneEnableOpenCloseEventArgs(Type objectType,
            Dictionary<int, List<int>> zones,
            bool isEnable)
        {
            // The nested dictionary and its lists are shared with the caller, not copied.
            this.Zones = zones;
            this.IsEnable = isEnable;
        }

        [DataMember]
        public Dictionary<int, List<int>> Zones { get; set; }

        [DataMember]
        public bool IsEnable { get; set; }

        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
