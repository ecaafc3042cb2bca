/*
 * Carries an object id and a boolean state as a serializable event payload; ExtractWSNotification
 * works like the one in SecureZoneEventArgs, giving null for a null sender.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs
{
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs")]
    public sealed class SecureZonesEventArgs:System.EventArgs,IWSNotification 
    {
        /// <summary>
        /// ulmObjectId is stored as ObjectId; both values stay writable afterwards through the
        /// public setters.
        /// </summary>
        public SecureZonesEventArgs(int ulmObjectId, bool state)
        {
            this.ObjectId = ulmObjectId;
            State = state;
        }
        [DataMember]
        public int ObjectId { get; set; }
        [DataMember]
        public bool State { get; set; }
        #region Implementation of IWSNotification

        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return sender != null ? new WSNotification(sender.OptimizedObject, this.GetType().FullName) : null;
        }

        #endregion
    }
}
