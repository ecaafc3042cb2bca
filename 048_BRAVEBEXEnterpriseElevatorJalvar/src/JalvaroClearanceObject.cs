/*
 * Stores a clearance for a Jalvaro elevator: the elevator's object ID, the clearance ID, and an
 * optional home floor and card format. The integer IDs read as int.MinValue when unset, while
 * HomeFloor and CardFormatID are nullable and read as null. The LookUpID attribute declares a
 * lookup on JalvaroElevatorObject by its GUID property. Validate copies the owning elevator's
 * ObjectID into JalvaroElevatorObjectID. JalvaroElevatorObject.Delete finds clearances by that
 * column to queue them for deletion with the elevator.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

	/// <summary>
	/// This represents the object corresponding for a data service objects.
	/// This File describes about the clereances for the object.
	/// </summary>
	[LookUpID(typeof(JalvaroElevatorObject),
		JalvaroElevatorObject.GUIDProperty.PropertyName,
		"ElevatorObjectID",
		CoreDeviceObject.ObjectIDProperty.PropertyName,
		JalvaroElevatorObject.GUIDProperty.PropertyName, IsImportable = false)]
    public class JalvaroClearanceObject : JalvaroClearance
    {
        #region Public Properties

        public override int JalvaroElevatorObjectID
        {
            get
            {
                object returnValue = this[JalvaroClearanceObject.JalvaroElevatorObjectIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroClearanceObject.JalvaroElevatorObjectIDProperty.PropertyName] = value; }
        }

        public override int? HomeFloor
        {
            get
            {
				object returnValue = this[JalvaroClearanceObject.HomeFloorProperty.PropertyName];
                // Null here means no home floor is set; unlike the int properties, there is no
                // int.MinValue fallback.
                return returnValue == null ? null : (int)returnValue;
            }
            // Assigning null stores null, which reads back as null.
            set { this[JalvaroClearanceObject.HomeFloorProperty.PropertyName] = value; }
        }

        public override int ClearanceID
        {
            get
            {
                object returnValue = this[JalvaroClearanceObject.ClearanceIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroClearanceObject.ClearanceIDProperty.PropertyName] = value; }
        }

        /// <summary>
        /// Like the other properties, an unset value reads as int.MinValue.
        /// </summary>
        public override int ObjectID => (int)(this[JalvaroClearance.ObjectIDProperty.PropertyName] ?? int.MinValue);

        public override int? CardFormatID
        {
            get
            {
                object returnValue = this[JalvaroClearanceObject.CardFormatIDProperty.PropertyName];
                // CardFormatID follows the same nullable pattern as HomeFloor: an unset column
                // gives null, not int.MinValue.
                return returnValue == null ? null : (int)returnValue;
            }
            set { this[JalvaroClearanceObject.CardFormatIDProperty.PropertyName] = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Before saving, the clearance takes its JalvaroElevatorObjectID from the owning
        /// elevator.
        /// </summary>
        protected override void Validate()
        {
            if (Aggregate is JalvaroElevatorObject)
            {
                // Aggregate is checked against the concrete JalvaroElevatorObject, while the port
                // and live reporting maps test for the base JalvaroElevator type.
                JalvaroElevatorObjectID = (Aggregate as JalvaroElevatorObject).ObjectID;
            }
        }

        #endregion

    }
}
