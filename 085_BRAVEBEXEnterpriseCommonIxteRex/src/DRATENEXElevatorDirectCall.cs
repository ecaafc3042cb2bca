using System;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
	/// <summary>
	/// This class represents an elevator direct call together with
	/// its door mappings.
	/// </summary>
	[LookUpID(typeof(ElevatorObjects.Elevator), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(Group), "GUID", "PersonalGroupID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(ElevatorObjects.Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class DRATENEXElevatorDirectCall : ElevatorDirectCall
	{
        // Initializing



        #region DataServiceObject Overrides


        /// <summary>
        /// Overrides the base object initialize method
        /// </summary>
        /// <param name="loadAggregateCollection">True to load any aggregate collections</param>
        protected override void Initialize(bool loadAggregateCollection)
        {
            // If the aggregate should be initialized also
            if (loadAggregateCollection == true)
            {
                // Get the value of the key property
                string wherePart = "ElevatorDirectCallObjectID = ?";

                // Load the collection of aggregated objects
                DataServiceCollection elevatorDirectDoorMaps = ClientServerConnection.Instance.FindCollection(typeof(ElevatorDirectDoorMap), wherePart, this.ObjectID) as DataServiceCollection;

                // Check that the collection is not null
                if (elevatorDirectDoorMaps != null)
                {
                    // An empty collection adds nothing; the count check only skips the loop.
                    if (elevatorDirectDoorMaps.Count > 0)
                    {
                        // Iterate thru the collection of found aggregated objects
                        foreach (DataServiceObject elevatorDirectDoorMap in elevatorDirectDoorMaps)
                        {
                            // Add the object to the aggregated container
                            this.Container.Add(elevatorDirectDoorMap);
                        }
                    }

                }

            }

            // Call the base
            base.Initialize(loadAggregateCollection);
        }
        #endregion
		// Public Properties

		#region ElevatorDirectCall Overrides


		public override System.Guid ElevatorGUID
		{
			// Get the value of ElevatorGUID for this object
			get
			{
				// Unset fields read back as null, so each getter maps null to a sentinel: the
				// all-zero Guid here, Int32.MinValue for integers, "" for strings.
				object val = this["ElevatorGUID"];
				if(val == null)
					return new Guid("00000000000000000000000000000000");
				return (System.Guid)val; 
			}
			// Set the value of ElevatorGUID for this object
			set
			{
				this["ElevatorGUID"] = value;
			}
		}

        /// <summary>
        /// The personal group resolves through the Group lookup declared on the class;
        /// Int32.MinValue means none is set.
        /// </summary>
        public override int PersonalGroupID
        {
            // Get the value of PersonalGroupID for this object
            get
            {
                object val = this["PersonalGroupID"];
                if (val == null)
                    return Int32.MinValue;
                return (int)val;
            }
            // Set the value of PersonalGroupID for this object
            set
            {
                this["PersonalGroupID"] = value;
            }
        }

		public override int ElevatorObjectID
		{
			// Get the value of ElevatorObjectID for this object
			get
			{
				object val = this["ElevatorObjectID"];
				if(val == null)
					return Int32.MinValue;
				return (int)val; 
			}
			// Set the value of ElevatorObjectID for this object
			set
			{
				this["ElevatorObjectID"] = value;
			}
		}

		public override int FolderID
		{
			// Get the value of FolderID for this object
			get
			{
				object val = this["FolderID"];
				if(val == null)
					return Int32.MinValue;
				return (int)val; 
			}
			// Set the value of FolderID for this object
			set
			{
				this["FolderID"] = value;
			}
		}

		public override string Description
		{
			// Get the value of Description for this object
			get
			{
				object val = this["Description"];
				if(val == null)
					return "";
				return (string)val; 
			}
			// Set the value of Description for this object
			set
			{
				this["Description"] = value;
			}
		}

		public override System.Guid GUID
		{
			// Get the value of GUID for this object
			get{return base.GUID;}
			// Set the value of GUID for this object
			set{base.GUID = value;}
		}

		/// <summary>
		/// Read-only: the object ID is assigned by the data layer.
		/// </summary>
		public override int ObjectID
		{
			// Get the value of ObjectID for this object
			get{return base.ObjectID;}
		}

		public override string Name
		{
			// Get the value of Name for this object
			get
			{
				object val = this["Name"];
				if(val == null)
					return "";
				return (string)val; 
			}
			// Set the value of Name for this object
			set
			{
				this["Name"] = value;
			}
		}

		public override int PartitionID
		{
			// Get the value of PartitionID for this object
			get
			{
				object val = this["PartitionID"];
				if(val == null)
					return Int32.MinValue;
				return (int)val; 
			}
			// Set the value of PartitionID for this object
			set
			{
				this["PartitionID"] = value;
			}
		}
		#endregion

        #region DRATENEXElevatorDirectCall Overrides


        /// <summary>
        /// This method is used to delete the object from the database sub-system
        /// It should be protected to prevent any direct access.
        /// </summary>
        protected override void Delete()
        {
            // Get the value of the key property
            string wherePart = "ElevatorDirectCallObjectID = ?";

            // Load the collection of aggregated objects           
            DataServiceCollection<DRATENEXElevatorDirectDoorMap> collection = ClientServerConnection.Instance.FindCollection(typeof(DRATENEXElevatorDirectDoorMap), wherePart, this.ObjectID) as DataServiceCollection<DRATENEXElevatorDirectDoorMap>;

            // Iterate thru the collection of found aggregated objects
            foreach (IDataServiceObject obj in collection)
            {
                // Maps are found by ElevatorDirectCallObjectID and deleted by key before the call
                // itself is removed.
                ClientServerConnection.Instance.DeleteObject(obj.ObjectKey);
            }

            // The "as" cast yields null if FindCollection returns a non-generic collection, and
            // the loop above would then throw.
            collection.Dispose();

            // Call the base
            base.Delete();
        }

        #endregion
    }
}
