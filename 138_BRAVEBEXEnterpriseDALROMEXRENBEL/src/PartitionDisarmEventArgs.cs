/*
 * Holds a disarm request for a partition as serializable event data: the object id, partition
 * number and access code. Unlike the arm request, it carries no target state.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class PartitionDisarmEventArgs : EventArgs, IWSNotification
    {
        public PartitionDisarmEventArgs(Type objectType,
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
        /// Reachable only through IWSNotification; the result carries the sender's OptimizedObject
        /// and this type's full name.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
