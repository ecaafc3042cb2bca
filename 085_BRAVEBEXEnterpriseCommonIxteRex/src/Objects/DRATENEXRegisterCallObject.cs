using System;
using System.Collections;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Common.IxteRex.Objects
{
	/// <summary>
	/// This class represents an elevator register call together with
	/// its door, floor and terminal mappings.
	/// </summary>
	[LookUpID(typeof(ElevatorObjects.Elevator), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof(ElevatorObjects.Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
	public class DRATENEXRegisterCallObject : DRATENEXRegisterCall
	{
		// Constructors

		#region Public Constructors


		/// <summary>
		/// This constructor is used to create the 'In Memory' instance of the
		/// object.
		/// Note: Setting any mandatory property is required if you use this constructor
		/// </summary>
		public DRATENEXRegisterCallObject() : base() {}

		#endregion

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
            	string wherePart = "ElevatorRegisterCallObjectID = ?";

				// Load the collection of aggregated objects
                DataServiceCollection registerCallMaps = ClientServerConnection.Instance.FindCollection(typeof(TKRegisterCallMap),wherePart, this.ObjectID) as DataServiceCollection;

				// Check that the collection is not null
				if (registerCallMaps != null)
				{
					// An empty collection adds nothing; the count check only skips the loop.
					if (registerCallMaps.Count > 0)
					{
						// Iterate thru the collection of found aggregated objects
						foreach (DataServiceObject registerCallMap in registerCallMaps)
						{
							// Add the object to the aggregated container
							this.Container.Add(registerCallMap);
						}
					}
				}

			}

			// Call the base
			base.Initialize (loadAggregateCollection);
		}
		#endregion

		// Public Properties

		#region DRATENEXRegisterCall Overrides


		public override System.Guid ElevatorGUID
		{
			// Get the value of ElevatorGUID for this object
			get
			{
				// Unset fields read back as null from the property bag, so each getter maps null
				// to a sentinel instead of throwing on the cast.
				object val = this["ElevatorGUID"];
				// An unset elevator reads as the all-zero Guid, which callers must treat as "no
				// elevator".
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
        /// Int32.MinValue stands for "not set" here and in the other integer getters, so it cannot
        /// be a real stored value.
        /// </summary>
        public override int ElevatorObjectID
        {
            // Get the value of ElevatorObjectID for this object
            get
            {
                object val = this["ElevatorObjectID"];
                if (val == null)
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
		/// Read-only: the object ID is assigned by the data layer, never by this class.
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

        #region DRATENEXRegisterCallObject Overrides


		/// <summary>
        /// This method is used to delete the object from the database sub-system
        /// It should be protected to prevent any direct access.
		/// </summary>
		protected override void Delete()
		{
            // Get the value of the key property
            string wherePart = "ElevatorRegisterCallObjectID = ?";

            // Load the collection of aggregated objects           
            DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(TKRegisterCallMapObject), wherePart, this.ObjectID) as DataServiceCollection;

            // Iterate thru the collection of found aggregated objects
            foreach (IDataServiceObject obj in collection)
            {
                // Each map is deleted by key before the call itself, so no map is left pointing at
                // a deleted register call.
                ClientServerConnection.Instance.DeleteObject(obj.ObjectKey);
            }

            // If FindCollection returned null the loop above would already have thrown; this
            // disposal assumes a collection came back.
            collection.Dispose();
            
            // Call the base
            base.Delete ();
		}

		#endregion

        #region DRATENEXRegisterCall overrides


        /// <summary>
        /// This function is used to change the current IDs provided for LookUpIDs props
        /// to Name values provided by the ID for audit logging purposes
        /// </summary>
        protected override object[] ObjectAuditInfo(
            string messageType,
            PropertyChangedEventArgs[] args,
            Hashtable noAuditDetailList,
            Hashtable auditProperties,
            bool enableFieldAudit,
            bool enableNoDetailAudit,
            object reserved)
        {

            // Names replace IDs only for field-level audits of changes; every other message type
            // goes to the base unchanged.
            if (enableFieldAudit)
            {
                if (messageType.Equals("ObjectChanged"))
                {
                    // ConvertIdsToNames rewrites args by reference, so the base receives the
                    // name-converted array.
                    if (args != null && auditProperties != null)
                    {
                        LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
                    }
                }
            }

            // The base always runs, whether or not any conversion happened.
            return base.ObjectAuditInfo(
                messageType,
                args,
                noAuditDetailList,
                auditProperties,
                enableFieldAudit,
                enableNoDetailAudit,
                reserved);
        }
        #endregion
	}
}
