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
    public class GalaxyPartitionArmEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the GalaxyPartitionArmEventArgs class.
        /// </summary>
        /// <param name="objectType">The type of object that has been armed</param>
        /// <param name="areaNumbers">The dictionary of Area IDs to panel IDs</param>
        public GalaxyPartitionArmEventArgs(Type objectType, Dictionary<int, List<int>> areaNumbers)
        {
            // A new dictionary is built, so adding or removing keys in the caller's map later does
            // not change AreaNumbers. The value lists are shared, not copied.
            AreaNumbers = new Dictionary<int, List<int>>();
            // A null areaNumbers throws here. An empty one gives an empty AreaNumbers.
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
            // Only the sender's object and the full type name go into the notification.
            // AreaNumbers and the culture are not used, so a rename changes what clients receive.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
