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
    public class GalaxyOutputDeactivateEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the GalaxyOutputDeactivateEventArgs class.
        /// </summary>
        /// <param name="objectType">The type of object that has been deactivated</param>
        /// <param name="outputNumbers">The dictionary that associates Output IDs to panel IDs</param>
        public GalaxyOutputDeactivateEventArgs(Type objectType, Dictionary<int, List<int>> outputNumbers)
        {
            // This is a separate dictionary, so later changes to the caller's keys are not seen.
            // Each value list is shared with the caller, not copied.
            OutputNumbers = new Dictionary<int, List<int>>();
            // A null outputNumbers throws at this loop. An empty one leaves OutputNumbers empty,
            // not null.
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
            // The notification is made from the sender's object and this type's full name only. It
            // does not carry the output numbers, and the culture is not used.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
