using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs
{
    /// <summary>
    /// The event object for on/off Galaxy Partitions.
    /// Contains a dictionary that associates Area IDs to Panel IDs
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs")] 
    public class GalaxyPartitionDisarmEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the GalaxyPartitionDisarmEventArgs class.
        /// </summary>
        /// <param name="objectType">The type of object that has been disarmed</param>
        /// <param name="areaNumbers">The dictionary of Area IDs to panel IDs</param>
        public GalaxyPartitionDisarmEventArgs(Type objectType, Dictionary<int, List<int>> areaNumbers)
        {
            // A separate dictionary keeps the caller's later key changes out of this payload. The
            // area lists are still the caller's instances.
            AreaNumbers = new Dictionary<int, List<int>>();
            // A null areaNumbers throws at this loop. An empty input leaves AreaNumbers empty, not
            // null.
            foreach (var dict in areaNumbers)
            {
                AreaNumbers.Add(dict.Key, dict.Value);
            }
        }

        /// <summary>
        /// Gets the area numbers of the Galaxy objects
        /// </summary>
        [DataMember]
        public Dictionary<int, List<int>> AreaNumbers { get; private set; }

        #region Implementation of IWSNotification

        /// <summary>
        /// Gets the serialized notification
        /// </summary>
        /// <param name="sender">The notifier that sent this notification</param>
        /// <param name="culture">The culture information</param>
        /// <returns>The serialized notification that has been sent</returns>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            // The notification is made from the sender's object and this type's full name.
            // AreaNumbers and the culture are not part of it.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
