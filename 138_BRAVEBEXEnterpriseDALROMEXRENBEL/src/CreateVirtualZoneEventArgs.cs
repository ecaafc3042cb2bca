/*
 * Wraps an integer-to-integer dictionary as serializable event data and reports itself as a
 * WSNotification tagged with its own full type name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class CreateVirtualZoneEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// CreateVirtualZoneEventArgs
        /// </summary>
        public CreateVirtualZoneEventArgs(
            Dictionary<int, int> zoneInfo)
        {
            // The caller's dictionary is stored by reference, not copied, so later changes by the
            // caller show through ZoneInfo; a null argument is kept as null.
            this.ZoneInfo = zoneInfo;
        }

        [DataMember]
        public Dictionary<int, int> ZoneInfo { get; set; }

        WSNotification IWSNotification.ExtractWSNotification(
            INotifier sender,
            System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject,
                this.GetType().FullName);
        }
    }
}
