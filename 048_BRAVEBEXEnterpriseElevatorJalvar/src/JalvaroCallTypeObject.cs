/*
 * Holds one call type for an elevator: its elevator GUID and object ID, door, folder, name,
 * description and call type port, each read through the indexer with a fallback for unset columns.
 * A call type owns the JalvaroCallTypeMap rows whose JalvaroCallTypeObjectID equals its ObjectID.
 * When asked to load aggregates, Initialize queries those maps and adds them to Container before
 * the base initialization runs. Delete queries the same maps, deletes each one on the server at
 * once, and then lets the base delete the call type itself.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

	/// <summary>
	/// This represents the object corresponding for a data service objects.
	/// This File describes about the call types which account to the various land call for the object.
	/// </summary>
	public class JalvaroCallTypeObject : JalvaroCallType
    {
        #region Public Properties

        public override Guid ElevatorGuid
        {
            get
            {
                object returnValue = this[ElevatorGuidProperty.PropertyName];
                // ElevatorGuid links the call type to its elevator; JalvaroElevatorObject.Delete
                // finds call types by this property, not by ElevatorObjectID.
                return returnValue == null ? new Guid("00000000000000000000000000000000") : (Guid)returnValue;
            }
            set { this[ElevatorGuidProperty.PropertyName] = value; }
        }

        public override int ElevatorObjectID
        {
            get
            {
                object returnValue = this[ElevatorObjectIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[ElevatorObjectIDProperty.PropertyName] = value; }
        }

        public override int DoorID
        {
            get
            {
                object returnValue = this[DoorIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[DoorIDProperty.PropertyName] = value; }
        }

        public override Guid GUID
        {
            get
            {
                object returnValue = this[GUIDProperty.PropertyName];
                return returnValue == null ? new Guid("00000000000000000000000000000000") : (Guid)returnValue;
            }
            set { this[GUIDProperty.PropertyName] = value; }
        }

        public override int FolderID
        {
            get
            {
                object returnValue = this[FolderIDProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[FolderIDProperty.PropertyName] = value; }
        }

        public override string Description
        {
            get
            {
                object returnValue = this[DescriptionProperty.PropertyName];
                return returnValue == null ? "" : (string)returnValue;
            }
            set { this[DescriptionProperty.PropertyName] = value; }
        }

        public override string Name
        {
            get
            {
                object returnValue = this[NameProperty.PropertyName];
                return returnValue == null ? "" : (string)returnValue;
            }
            set { this[NameProperty.PropertyName] = value; }
        }

        public override int CallTypePort
        {
            get
            {
                object returnValue = this[CallTypePortProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[CallTypePortProperty.PropertyName] = value; }
        }
        #endregion
		#region Methods

		protected override void Initialize(bool loadAggregateCollection)
        {
            // With loadAggregateCollection false, no query is made and only the base
            // initialization runs.
            if (loadAggregateCollection)
            {
                // Finds the maps whose JalvaroCallTypeObjectID equals this object's ObjectID.
                // The ID is passed as the single query parameter that fills the "?" placeholder.
                var result = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCallTypeMap), string.Format(null, "{0} = ?", JalvaroCallTypeMapObject.JalvaroCallTypeObjectIDProperty.PropertyName), ObjectID) as DataServiceCollection;

                // A null result, which also covers a return value that is not a
                // DataServiceCollection, or an empty result leaves Container unchanged.
                if (result != null && result.Count > 0)
                {
                    foreach (DataServiceObject item in result)
                    {
                        Container.Add(item);
                    }
                }
            }

            // The base call comes after the maps are added, so it runs with Container already
            // filled.
            base.Initialize(loadAggregateCollection);
        }

        protected override void Delete()
        {
            // The ID is wrapped in an object array here, while Initialize passes it directly; both
            // forms supply the single value for the "?" placeholder.
            object[] parameters = { ObjectID };
            var result = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCallTypeMapObject), string.Format(null, "{0} = ?", JalvaroCallTypeMapObject.JalvaroCallTypeObjectIDProperty.PropertyName), parameters) as DataServiceCollection;

            if (result != null)
            {
                foreach (IDataServiceObject item in result)
                {
                    // Each map is deleted on the server by its key right away, unlike
                    // JalvaroElevatorObject.Delete, which only flags its dependents and adds them
                    // to Container.
                    ClientServerConnection.Instance.DeleteObject(item.ObjectKey);
                }

                // The collection is disposed once all of its items have been deleted; when the
                // query gave null there is nothing to dispose.
                result.Dispose();
            }

            // The call type itself is deleted only after its maps have been removed.
            base.Delete();
        }

        #endregion
    }
}
