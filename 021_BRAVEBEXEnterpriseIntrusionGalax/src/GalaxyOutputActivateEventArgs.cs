using LanneDex.CrossFire.Common.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs
{
    /// <summary>
    /// The event object for on / off notification of Galaxy Output
    /// Contains a dictionary that associates Output IDs to Panel IDs
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs")]
    public class GalaxyOutputActivateEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the GalaxyOutputActivateEventArgs class.
        /// </summary>
        /// <param name="objectType">The type of object that has been activated</param>
        /// <param name="outputNumbers">The dictionary that associates Output IDs to panel IDs</param>
        public GalaxyOutputActivateEventArgs(Type objectType, Dictionary<int, List<int>> outputNumbers)
        {
            // A new dictionary is built so that adding or removing keys in the caller's dictionary
            // later does not change this payload. The lists themselves are not copied, so a change
            // to a caller's list still shows here.
            OutputNumbers = new Dictionary<int, List<int>>();
            // A null outputNumbers throws here. An empty one gives an empty dictionary. Keys
            // cannot repeat, because they come from another dictionary.
            foreach (var dict in outputNumbers)
            {
                OutputNumbers.Add(dict.Key, dict.Value);
            }
        }

        /// <summary>
        /// Gets the output numbers of the Galaxy objects
        /// </summary>
        [DataMember]
        public Dictionary<int, List<int>> OutputNumbers { get; private set; }

        #region Implementation of IWSNotification

        /// <summary>
        /// Gets the serialized notification
        /// </summary>
        /// <param name="sender">The notifier that sent this notification</param>
        /// <param name="culture">The culture information</param>
        /// <returns>The serialized notification that has been sent</returns>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            // Only the sender's object and this type's full name go into the notification.
            // OutputNumbers is not passed, and the culture is not used. Renaming or moving this
            // class changes the name that clients receive.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
