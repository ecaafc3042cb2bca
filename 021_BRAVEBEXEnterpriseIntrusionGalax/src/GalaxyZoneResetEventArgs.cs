using LanneDex.CrossFire.Common.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs
{    
    /// <summary>
    /// The event object for Zone Reset of Galaxy Zone
    /// Contains a dictionary that associates Zone IDs to Panel IDs
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs")]
    public class GalaxyZoneResetEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the GalaxyZoneResetEventArgs class.
        /// </summary>
        /// <param name="objectType">The type of object that has been reset</param>
        /// <param name="zoneNumbers">The dictionary that associates Zone IDs to panel IDs</param>
        public GalaxyZoneResetEventArgs(Type objectType, Dictionary<int, List<int>> zoneNumbers)
        {
            // A new dictionary keeps this payload's keys apart from the caller's, but each zone
            // list is still the caller's own list.
            ZoneNumbers = new Dictionary<int, List<int>>();
            // A null zoneNumbers throws here. An empty input leaves ZoneNumbers empty, not null.
            foreach (var dict in zoneNumbers)
            {
                ZoneNumbers.Add(dict.Key, dict.Value);
            }
        }

        /// <summary>
        /// Gets the Zone numbers of the Galaxy objects
        /// </summary>
        [DataMember]
        public Dictionary<int, List<int>> ZoneNumbers { get; private set; }

        #region Implementation of IWSNotification

        /// <summary>
        /// Gets the serialized notification
        /// </summary>
        /// <param name="sender">The notifier that sent this notification</param>
        /// <param name="culture">The culture information</param>
        /// <returns>The serialized notification that has been sent</returns>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            // The notification holds the sender's object and this type's full name, not
            // ZoneNumbers. The culture goes unused.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
