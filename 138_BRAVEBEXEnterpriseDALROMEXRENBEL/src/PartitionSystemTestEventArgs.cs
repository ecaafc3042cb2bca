/*
 * Carries a system test request for a partition as serializable event data, with the same three
 * values as the disarm request: object id, partition number and access code.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class PartitionSystemTestEventArgs : EventArgs, IWSNotification
    {

        public PartitionSystemTestEventArgs(Type objectType,
            int objectId,
            int partitionNumber,
            string accessCode)
        {
            this.ObjectId = objectId;
            this.PartitionNumber = partitionNumber;
            this.AccessCode = accessCode;
        }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public int PartitionNumber { get; set; }

        [DataMember]
        public string AccessCode { get; set; }

        /// <summary>
        /// Same explicit mapping as its siblings: only the sender's OptimizedObject and
        /// GetType().FullName go into the WSNotification.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
