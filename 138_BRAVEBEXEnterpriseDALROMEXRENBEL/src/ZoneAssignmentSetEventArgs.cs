/*
 * Describes zone assignments for one partition of a panel as serializable event data: the
 * partition number, the panel Guid and a map from integer keys to bool flags.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// This uses the LanneDex.CrossFire.Common.Core contract namespace. Changing it alters the
    /// serialized element names.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class ZoneAssignmentSetEventArgs : EventArgs, IWSNotification
    {
        public ZoneAssignmentSetEventArgs(Type objectType, int partitionNumber,
            Guid panelGuid,
            Dictionary<int, bool> assignedZones)
        {
            this.PartitionNumber = partitionNumber;
            // The dictionary is the caller's instance, so entries added or removed later are
            // visible here; PanelGuid is a value type and is copied.
            this.AssignedZones = assignedZones;
            this.PanelGuid = panelGuid;
        }

        [DataMember]
        public int PartitionNumber { get; set; }

        [DataMember]
        public Dictionary<int, bool> AssignedZones { get; set; }

        [DataMember]
        public Guid PanelGuid { get; set; }

        /// <summary>
        /// Public, unlike the explicit versions on several siblings, so it can be called on the
        /// class directly.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
