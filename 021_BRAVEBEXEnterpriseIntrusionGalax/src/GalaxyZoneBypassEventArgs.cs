using LanneDex.CrossFire.Common.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs
{    
    /// <summary>
    /// The event object for zone bypass of Galaxy Zone
    /// Contains a dictionary that associates Zone IDs to Panel IDs
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs")]
    public class GalaxyZoneBypassEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the GalaxyZoneBypassEventArgs class.
        /// </summary>
        /// <param name="objectType">The type of object that has been bypassed</param>
        /// <param name="zoneNumbers">The dictionary that associates Zone IDs to panel IDs</param>
        public GalaxyZoneBypassEventArgs(Type objectType, Dictionary<int, List<int>> zoneNumbers)
        {
            // The key-to-list pairs are copied into a new dictionary, so changes to the caller's
            // keys do not reach here. The lists are shared, so edits to them do.
            ZoneNumbers = new Dictionary<int, List<int>>();
            // A null zoneNumbers throws here. An empty map gives an empty ZoneNumbers.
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
            // Only the sender's object and the full type name are sent. ZoneNumbers and culture
            // are left out, and a class rename changes the name clients see.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
