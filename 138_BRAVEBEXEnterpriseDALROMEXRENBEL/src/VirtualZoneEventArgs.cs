/*
 * Carries a virtual zone number and a status value as serializable event data, and turns itself
 * into a WSNotification built from the sender and its own type name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class VirtualZoneEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// VirtualZoneEventArgs
        /// </summary>
        public VirtualZoneEventArgs(Type objectType,
            int virtualZoneNumber, double bitStatus)
        {
            this.VirtualZoneNumber = virtualZoneNumber;
            // BitStatus keeps the double exactly as passed; no conversion happens here.
            this.BitStatus = bitStatus;
        }

        [DataMember]
        public int VirtualZoneNumber { get; set; }
        [DataMember]
        public double BitStatus { get; set; }

        /// <summary>
        /// Explicit interface implementation, reachable only through IWSNotification.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(
            INotifier sender,
            System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
