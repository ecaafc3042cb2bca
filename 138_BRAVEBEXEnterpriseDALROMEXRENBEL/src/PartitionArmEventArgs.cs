/*
 * Carries an arm request for one partition as serializable event data: the object id, partition
 * number, access code and the requested armed state. The notification it yields holds only the
 * sender and the type name, not these values.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
 
    /// <summary>
    /// ArmMode's type comes from BRAVEBEX.Intrusion.Common.ITV2Objects, so every peer reading this
    /// contract needs that type too.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class PartitionArmEventArgs : EventArgs, IWSNotification
    {
        public PartitionArmEventArgs(
            Type objectType,
            int objectId,
            int partitionNumber,
            string accessCode,
            PartitionArmedStateEnum armMode)
        {
            this.ObjectId = objectId;
            this.PartitionNumber = partitionNumber;
            this.AccessCode = accessCode;
            // ArmMode stores the PartitionArmedStateEnum value as given; no state is rejected
            // here.
            this.ArmMode = armMode;
        }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public int PartitionNumber { get; set; }

        [DataMember]
        public string AccessCode { get; set; }

        [DataMember]
        public PartitionArmedStateEnum ArmMode { get; set; }

        /// <summary>
        /// Explicit implementation, so callers need an IWSNotification reference.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
