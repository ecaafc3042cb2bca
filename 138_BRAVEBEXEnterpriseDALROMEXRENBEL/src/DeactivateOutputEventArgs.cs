/*
 * Counterpart of the activate-output data: holds the object id, partition number, output id and
 * access code for a deactivation request, and serializes them under this namespace's contract.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class DeactivateOutputEventArgs : EventArgs, IWSNotification
    {
        public DeactivateOutputEventArgs(
            Type objectType,
            int objectId,
            int partitionNumber,
            int outputId,
            string accessCode)
        {

            this.ObjectId = objectId;
            this.PartitionNumber = partitionNumber;
            this.AccessCode = accessCode;
            this.OutputId = outputId;
        }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public int OutputId
        {
            get;
            set;
        }

        [DataMember]
        public int PartitionNumber { get; set; }

        [DataMember]
        public string AccessCode { get; set; }

        /// <summary>
        /// The notification is built only from the sender's OptimizedObject and GetType().FullName,
        /// so the receiver learns the event kind but none of the four values above; being explicit,
        /// it is callable only through IWSNotification.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(
            INotifier sender,
            System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
