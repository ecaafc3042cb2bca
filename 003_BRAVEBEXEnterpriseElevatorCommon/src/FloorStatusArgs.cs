using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Enterprise.Elevator.Common.EventArgs
{
    /// <summary>
    ///Event Args class for the Status changed Event.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.ElevatorEventArgs")]
    [Serializable]
    public class FloorStatusArgs : System.EventArgs, IWSNotification
    {
        #region IWSNotification Members

        /// <summary>
        /// The culture argument is not used here.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            // The notification carries only the sender's optimized object and this type's full
            // name; the floor ID and status are not copied into it.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
        #endregion

        /// <summary>
        /// Getter and Setter for the FloorID Variable.
        /// </summary>
        [DataMember]
        public int FloorID { get; set; }
        /// <summary>
        /// Getter and Setter for the Status Variable
        /// </summary>
        [DataMember]
        public FloorStatus Status { get; set; }

        /// <summary>
        /// The parametrized constructor that initializes the FloorStatusArgs.
        /// </summary>
        /// <param name="floorId">floor Id</param>
        /// <param name="status">status of a floor</param>
        public FloorStatusArgs(int floorId, FloorStatus status)
        {
            FloorID = floorId;
            Status = status;
            // Each construction registers this type as a known service type so notifications
            // carrying it can be serialized and delivered; drop this and delivery of these args
            // can fail.
            ServiceKnownTypesProvider.AddServiceKnownTypes(new Type[] { typeof (FloorStatusArgs)});
        }
    }

}
