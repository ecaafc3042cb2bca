/*
 * Records a call type port for an elevator together with that port's registration status, reading
 * each column through the indexer. An unset ID or port reads as int.MinValue, and an unset status
 * reads as CallTypeStatusEnum.NotRegistered. Validate copies the owning elevator's ObjectID into
 * ElevatorObjectID when the aggregate is a JalvaroElevator.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

	/// <summary>
	/// This represents the object corresponding for a data service objects.
	/// This File describes about the call types which account to the various land call for the object.
	/// </summary>
	public class JalvaroCallTypePortMapObject : JalvaroCallTypePortMap
    {
        #region Public Properties

        public override int ElevatorObjectID
        {
            get
            {
                object returnValue = this[ElevatorObjectIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[ElevatorObjectIDProperty.PropertyName] = value; }
        }

        public override int CallTypePort
        {
            get
            {
                object returnValue = this[JalvaroCallTypePortMapObject.CallTypePortProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroCallTypePortMapObject.CallTypePortProperty.PropertyName] = value; }
        }

        public override CallTypeStatusEnum CallTypePortStatus
        {
            get
            {
                object returnValue = this[JalvaroCallTypePortMapObject.CallTypePortStatusProperty.PropertyName];
                // A status that has never been written reads as NotRegistered rather than throwing
                // on the cast.
                return returnValue == null ? CallTypeStatusEnum.NotRegistered : (CallTypeStatusEnum)returnValue;
            }
            set { this[JalvaroCallTypePortMapObject.CallTypePortStatusProperty.PropertyName] = value; }
        }

        /// <summary>
        /// Read-only; the null check happens before the cast, so an unset ID gives int.MinValue
        /// instead of an exception.
        /// </summary>
        public override int ObjectID { get => (int)(this[JalvaroCallTypePortMap.ObjectIDProperty.PropertyName] ?? int.MinValue); }

		#endregion

		#region Methods

		protected override void Validate()
        {
            // Any other aggregate, or none, leaves the stored ElevatorObjectID unchanged.
            if (Aggregate is JalvaroElevator)
            {
				ElevatorObjectID = (Aggregate as JalvaroElevator).ObjectID;
			}
		}

		#endregion
	}
}
