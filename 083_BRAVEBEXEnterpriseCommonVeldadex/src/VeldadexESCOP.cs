#region

using System;
using System.Collections;
using System.Linq.Expressions;
using System.Security.Permissions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using Elevator = BRAVEBEX.Enterprise.Common.ElevatorObjects.Elevator;

#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	[LookUpID(typeof (Door), "GUID", "FrontDoorID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof (Door), "GUID", "RearDoorID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof (Elevator), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof (Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof (DefaultLandingMatrix), "GUID", "DefaultLandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof (DefaultLandingMatrix), "GUID", "DefaultDisconnectedLandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
	public class VeldadexESCOP : COP
	{
		#region Overrides

		/// <summary>
		///   Initializes the COP
		/// </summary>
		/// <param name="loadAggregateCollection"></param>
		protected override void Initialize(bool loadAggregateCollection)
		{
			//
			// Schedule Group.
			//
			if (loadAggregateCollection)
			{
				string filter = "KioskObjectID = ?";

				// Schedule maps are keyed by KioskObjectID and matched against this COP's
				// ObjectID, so the COP must already be saved before any are found.
				DataServiceCollection sgc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (LandingMatrixScheduleMap), filter, this.ObjectID) as DataServiceCollection;
				// A null result or an empty result leaves the container unchanged.
				if ((sgc != null) && (sgc.Count > 0))
				{
					foreach (DataServiceObject dso in sgc)
					{
						base.Container.Add(dso);
					}
				}
			}

			// The base initialization runs after the schedule maps are added, so it sees them in
			// the container.
			base.Initialize(loadAggregateCollection);
		}

		/// <summary>
		/// Delete method
		/// </summary>
		protected override void Delete()
		{
			// Scheduled Group Deletion
			string whereClause = "KioskObjectID = ?";
			// ObjectID identifies the schedule maps that belong to this COP, in the same way
			// as in Initialize.
			object[] @params = {this.ObjectID};

			DataServiceCollection dsgc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (LandingMatrixScheduleMap), whereClause, @params) as DataServiceCollection;

			// Unlike the system delete, this has no null check. A null collection throws, the
			// exception is passed to the caller, and base.Delete is then skipped.
			dsgc.LoadContainerOnEnumeration = false;
			foreach (IDataServiceObject dso in dsgc)
			{
				dso.MarkForDeletion = true;
				this.Container.Add(dso);
			}

			dsgc.Dispose();

			// This is reached only if queueing the schedule maps succeeded. Otherwise the COP
			// is not deleted, and the exception reaches the caller.
			base.Delete();
		}

		#region IElevatorCOP Revised

		/// <summary>
		/// Overrides the parent property.
		/// </summary>
		public override int ElevatorID
		{
			get
			{
				object val = this["ElevatorID"];
				// A missing value reads as int.MinValue rather than zero; callers must test for
				// that value before using it as a real ID.
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["ElevatorID"] = value; }
		}

		/// <summary>
		/// Overrides the parent property.
		/// </summary>
		public override Guid ElevatorGUID
		{
			get
			{
				object val = this["ElevatorGUID"];
				return (val == null) ? new Guid("00000000000000000000000000000000") : ((Guid) val);
			}
			set { this["ElevatorGUID"] = value; }
		}

		/// <summary>
		/// Gets or sets the VeldadexESObjectID
		/// </summary>
		public override int ElevatorObjectID
		{
			get
			{
				object val = this["ElevatorObjectID"];
				return (val == null) ? int.MinValue : ((int) val);
			}

			set { this["ElevatorObjectID"] = value; }
		}

		/// <summary>
		/// Gets or sets the DefaultLandingMatix ID for the connected
		/// </summary>
		public override int DefaultLandingMatrixID
		{
			get
			{
				object val = this["DefaultLandingMatrixID"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["DefaultLandingMatrixID"] = value; }
		}

		/// <summary>
		/// Gets or sets the DefaultLandingMatix ID for the disconnected
		/// </summary>
		public override int DefaultDisconnectedLandingMatrixID
		{
			get
			{
				object val = this["DefaultDisconnectedLandingMatrixID"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["DefaultDisconnectedLandingMatrixID"] = value; }
		}

		/// <summary>
		/// Gets or sets the front Door ID
		/// </summary>
		public override int FrontDoorID
		{
			get
			{
				object val = this["FrontDoorID"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["FrontDoorID"] = value; }
		}

		/// <summary>
		/// Gets or sets the rear door ID
		/// </summary>
		public override int RearDoorID
		{
			get
			{
				object val = this["RearDoorID"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["RearDoorID"] = value; }
		}

		/// <summary>
		/// Gets or sets the number of Floors for this COP
		/// </summary>
		public override int NumberOfFloors
		{
			get
			{
				object val = this["NumberOfFloors"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["NumberOfFloors"] = value; }
		}

		#endregion

		#region IDataServiceObject Members

		/// <summary>
		/// Gets or sets the folder ID
		/// </summary>
		public override int FolderID
		{
			get
			{
				object val = this["FolderID"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["FolderID"] = value; }
		}

		public override Guid GUID
		{
			get { return base.GUID; }
			set { base.GUID = value; }
		}

		public override int ObjectID
		{
			get { return base.ObjectID; }
		}

		/// <summary>
		/// Gets or sets the name of the IDataServiceObject
		/// </summary>
		public override string Name
		{
			get
			{
				object val = this["Name"];
				return (val == null) ? "" : ((string) val);
			}
			set { this["Name"] = value; }
		}

		public override string Description
		{
			get
			{
				object val = this["Description"];
				return (val == null) ? "" : ((string) val);
			}
			set { this["Description"] = value; }
		}

		public override int PartitionID
		{
			get { return base.PartitionID; }
			set { base.PartitionID = value; }
		}

		#endregion

		#region IDefaultESDevice Members

		/// <summary>
		/// Gets or sets the device GUID
		/// </summary>
		public override Guid DeviceGUID
		{
			get
			{
				object val = this["DeviceGUID"];
				// An unset device reads as the empty GUID.
				return (val == null) ? new Guid("00000000000000000000000000000000") : ((Guid) val);
			}
			set { this["DeviceGUID"] = value; }
		}

		#endregion

		#region IObject members

		// IDataServiceObject overrides

		/// <summary>
		/// Object method that defines the audit properties that this object contributes to an audit message
		/// </summary>
		protected override object[] ObjectAuditInfo(string messageType,
			PropertyChangedEventArgs[] args,
			Hashtable noAuditDetailList,
			Hashtable auditProperties,
			bool enableFieldAudit,
			bool enableNoDetailAudit,
			object reserved)
		{
			// For field audits of changes, door, folder, elevator and matrix IDs are rendered as
			// names using the LookUpID attributes declared on this class.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}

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
		#endregion
	}
}
