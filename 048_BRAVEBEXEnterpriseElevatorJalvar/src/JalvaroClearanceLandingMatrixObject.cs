/*
 * Describes a clearance landing matrix for one elevator: clearance and schedule indexes, the
 * elevator's GUID and ID, an untyped LandingMatrixValues payload, folder, name and description.
 * Each of these is read through the indexer with a fallback for unset columns. GUID, ObjectID and
 * PartitionID pass straight through to the base class. Delete looks up the schedule named by
 * ScheduleIndex with FindScheduleObject and throws a DataServiceException with reason
 * CannotDeleteObject when that schedule is active. JalvaroElevatorObject.Delete finds these
 * matrices by ElevatorObjectID and queues them for deletion along with the elevator.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using System;
	using System.Globalization;
	using LanneDex.CrossFire.Common.ClientInterfaceLayer;
	using LanneDex.CrossFire.Common.DataServiceLayer;
	using LanneDex.CrossFire.Common.Objects;

	/// <summary>
	/// This represents the object corresponding for a data service objects.
	/// This File describes about the clearance landing matrix of an Elevator for the object.
	/// </summary>
	public class JalvaroClearanceLandingMatrixObject : DataServiceObjects.JalvaroClearanceLandingMatrix
	{
        #region Public Properties

        public override int ClearanceIndex 
        {
            get
            {
                object returnValue = this[JalvaroClearanceLandingMatrixObject.ClearanceIndexProperty.PropertyName];
                // Like the other integer columns, an unset clearance index reads as int.MinValue.
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroClearanceLandingMatrixObject.ClearanceIndexProperty.PropertyName] = value; }
        }

        public override int ScheduleIndex
        {
            get
            {
                object returnValue = this[JalvaroClearanceLandingMatrixObject.ScheduleIndexProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroClearanceLandingMatrixObject.ScheduleIndexProperty.PropertyName] = value; }
        }

        public override Guid ElevatorGUID
        {
            get
			{
				object returnValue = this[JalvaroClearanceLandingMatrixObject.ElevatorGUIDProperty.PropertyName];
				return returnValue == null ? new Guid("00000000000000000000000000000000") : (Guid)returnValue;
			}
            set { this[JalvaroClearanceLandingMatrixObject.ElevatorGUIDProperty.PropertyName] = value; }
        }

        public override int ElevatorObjectID
        {
            get
            {
                object returnValue = this[JalvaroClearanceLandingMatrixObject.ElevatorObjectIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroClearanceLandingMatrixObject.ElevatorObjectIDProperty.PropertyName] = value; }
        }

        public override object LandingMatrixValues
        {
            get
            {
                object returnValue = this[JalvaroClearanceLandingMatrixObject.LandingMatrixValuesProperty.PropertyName];
                // The payload is passed through as a plain object with no conversion, and an unset
                // column gives null.
                return returnValue == null ? null : returnValue;
            }
            set { this[JalvaroClearanceLandingMatrixObject.LandingMatrixValuesProperty.PropertyName] = value; }
        }

        public override int FolderID
        {
            get
            {
                object returnValue = this[JalvaroClearanceLandingMatrixObject.FolderIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[JalvaroClearanceLandingMatrixObject.FolderIDProperty.PropertyName] = value; }
        }

        /// <summary>
        /// Unlike the indexer-backed properties, GUID, ObjectID and PartitionID read and write the
        /// base members directly, so their fallbacks are whatever the base class returns.
        /// </summary>
        public override Guid GUID { get => base.GUID; set => base.GUID = value; }

        public override int ObjectID { get => base.ObjectID;}

        public override string Name
        {
            get
            {
                object returnValue = this[JalvaroClearanceLandingMatrixObject.NameProperty.PropertyName];
                return returnValue == null ? "" : (string)returnValue;
            }
            set { this[JalvaroClearanceLandingMatrixObject.NameProperty.PropertyName] = value; }
        }

        public override string Description
        {
            get
            {
                object returnValue = this[JalvaroClearanceLandingMatrixObject.DescriptionProperty.PropertyName];
                return returnValue == null ? "" : (string)returnValue;
            }
            set { this[JalvaroClearanceLandingMatrixObject.DescriptionProperty.PropertyName] = value; }
        }

        public override int PartitionID { get => base.PartitionID; set => base.PartitionID = value; }

        #endregion

        #region Methods

        protected override void Delete()
        {
            // ScheduleIndex is used as the ObjectID of a ScheduleTimeZonePair; an unset index
            // reads as int.MinValue and is looked up like any other value.
            ScheduleTimeZonePair schedule = FindScheduleObject(ScheduleIndex);
			if (schedule != null)
			{
				// A missing schedule, or one that is not active, lets Delete return without
				// throwing; only an active schedule blocks the deletion.
				if (schedule != null && schedule.Active)
				{
					// The exception's ReasonCode is set to CannotDeleteObject through an object
					// initializer, alongside the warning key string and this type.
					throw new DataServiceException("ActiveScheduleMatrixDeleteWarningMsg", typeof(JalvaroClearanceLandingMatrixObject))
					{
						ReasonCode = DataServiceLayerExceptionCode.CannotDeleteObject,
					};
				}
			}
        }
        /// <summary>
        /// Public and static, so it can be called without a matrix instance. It returns the first
        /// ScheduleTimeZonePair whose ObjectID equals scheduleID, or null.
        /// </summary>
        public static ScheduleTimeZonePair FindScheduleObject(int scheduleID)
        {
            string expression = string.Empty;
            object[] parameters = new object[1];

			try
			{
				expression = "ObjectID = ?";
				parameters[0] = scheduleID;

				// When several rows match, only the first is returned; a first item that is not a
				// ScheduleTimeZonePair also gives null through the as-cast.
				var result = ClientServerConnection.Instance.FindCollection(typeof(ScheduleTimeZonePair), expression, parameters) as DataServiceCollection;
				if (result != null && result.Count > 0)
				{
					return result[0] as ScheduleTimeZonePair;
				}
			}
			catch (Exception ex)
			{
				// An exception from the lookup is caught here and the method falls through to
				// return null, so a failed lookup reads the same as no match.
				string message = String.Format(CultureInfo.InvariantCulture,
					 "Exception: ClearanceLandingMatrixObject.FindScheduleObject().  Exception Details: {0}",
					 ex.Message);
			}

            return null;
        }
        #endregion
    }
}
