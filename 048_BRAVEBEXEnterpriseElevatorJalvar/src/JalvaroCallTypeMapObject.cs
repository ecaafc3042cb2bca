/*
 * Maps a call type object to a personal group. Each column is read and written through the base
 * class's string-keyed indexer, and an unset (null) column turns into a fallback: int.MinValue for
 * the IDs and CallType.Front for the call type. The two LookUpID attributes name the call type's
 * GUID property and the group's ObjectID property that pair with this map's two ID columns.
 * Validate copies the owning call type's ObjectID into JalvaroCallTypeObjectID.
 * JalvaroCallTypeObject.Initialize and Delete, and JalvaroElevatorObject.Delete, all query maps by
 * that same column.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using LanneDex.CrossFire.Common.DataServiceLayer;
	using LanneDex.CrossFire.Common.Objects;
	using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

	/// <summary>
	/// This represents the object corresponding for a data service objects.
	/// This File describes about the call types which account to the various land call for the object.
	/// </summary>
	[LookUpID(typeof(JalvaroCallTypeObject),
		JalvaroCallTypeObject.GUIDProperty.PropertyName,
		JalvaroCallTypeMapObject.JalvaroCallTypeObjectIDProperty.PropertyName,
		CoreFolderObject.ObjectIDProperty.PropertyName,
		JalvaroCallTypeObject.GUIDProperty.PropertyName,
		IsImportable = false)]
	[LookUpID(typeof(Group),
		JalvaroCallTypeMapObject.PersonalGroupIDProperty.PropertyName,
		GroupObject.ObjectIDProperty.PropertyName,
		false)]
    public class JalvaroCallTypeMapObject : JalvaroCallTypeMap
    {
        #region Public Properties

        public override int JalvaroCallTypeObjectID
        {
            get
            {
                object returnValue = this[JalvaroCallTypeObjectIDProperty.PropertyName];
                // An unset ID reads as int.MinValue, so a missing value can be told apart from a
                // stored 0.
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroCallTypeObjectIDProperty.PropertyName] = value; }
        }

        public override BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallType CallTypeID
        {
            get
            {
                object returnValue = this[CallTypeIDProperty.PropertyName];
                return returnValue == null ? BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallType.Front : (BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallType)returnValue;
            }
            // The setter stores the enum as its int value, and the getter casts the stored value
            // back to CallType; an unset column reads as CallType.Front.
            set { this[CallTypeIDProperty.PropertyName] = (int)value; }
        }

        public override int PersonalGroupID
        {
            get
            {
                object returnValue = this[PersonalGroupIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[PersonalGroupIDProperty.PropertyName] = value; }
        }

        /// <summary>
        /// Read-only here; the ?? replaces a null column with int.MinValue before the unboxing
        /// cast, so an unset ID never makes the cast throw.
        /// </summary>
        public override int ObjectID { get => (int)(this[DataServiceObjects.JalvaroCallTypeMap.ObjectIDProperty.PropertyName] ?? int.MinValue); }

		#endregion

		#region Methods

		protected override void Validate()
        {
            // If the aggregate is not a JalvaroCallTypeObject, the stored ID is left as it is.
            if (Aggregate is JalvaroCallTypeObject)
            {
                // Copying the parent's ObjectID keeps this foreign key equal to the call type that
                // owns the map, which is the value the call type's Initialize and Delete query on.
                JalvaroCallTypeObjectID = (Aggregate as JalvaroCallTypeObject).ObjectID;
            }
        }

		#endregion
	}
}
