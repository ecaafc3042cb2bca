/*
 * Serializable event data naming an output to activate: the target object id, partition number,
 * output id and access code, each exposed as a data member. The notification it produces carries
 * only the sender's OptimizedObject and the full type name, not these values.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;


    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class ActivateOutputEventArgs : EventArgs, IWSNotification
    {
        public ActivateOutputEventArgs(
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
        /// Explicit interface implementation, so it can be called only through an IWSNotification
        /// reference, not on the class itself.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(
            INotifier sender,
            System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
