namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

	/// <summary>
	/// This represents the object corresponding for a data service objects.
	/// </summary>
	public class JalvaroLiveReportingMapObject : JalvaroLiveReportingMap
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

        public override int LiveReportingPort
        {
            get
            {
                object returnValue = this[LiveReportingPortProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[LiveReportingPortProperty.PropertyName] = value; }
        }
        public override LiveReportingStatusEnum LiveReportingPortStatus
        {
            get
            {
                object returnValue = this[LiveReportingPortStatusProperty.PropertyName];
                // An unset live reporting status reads as Unknown, the column's default.
                return returnValue == null ? LiveReportingStatusEnum.Unknown : (LiveReportingStatusEnum)returnValue;
            }
            set { this[LiveReportingPortStatusProperty.PropertyName] = value; }
        }

        public override int ObjectID { get => (int)(this[JalvaroLiveReportingMap.ObjectIDProperty.PropertyName] ?? int.MinValue); }

		#endregion

		#region Methods

		/// <summary>
		/// Before saving, ElevatorObjectID is set from the owning elevator when the aggregate is a
		/// JalvaroElevator.
		/// </summary>
		protected override void Validate()
        {
            if (Aggregate is JalvaroElevator)
                {
                    ElevatorObjectID = ( Aggregate as JalvaroElevator ).ObjectID;
                }
        }

        #endregion
	}
}
