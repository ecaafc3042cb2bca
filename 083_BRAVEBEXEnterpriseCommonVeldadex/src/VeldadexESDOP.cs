using System;
using System.Collections;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using Elevator = BRAVEBEX.Enterprise.Common.ElevatorObjects.Elevator;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Common.Objects;

using DOPDisconnectLock = BRAVEBEX.Enterprise.Common.ElevatorObjects.DOPDisconnectLock;
namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// Elevator, landing and folder links are matched by GUID during merge, so ObjectID references
	/// can be rewritten on the target system.
	/// </summary>
	[LookUpID(typeof(Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof(Landing), "GUID", "LandingObjectID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof(Landing), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]//For merging purpose
	public class VeldadexESDOP : Kiosk
	{
		#region Initialize
		/// <summary>Initializes this instance.</summary>
		/// <param name="loadAggregateCollection">load aggregate collection.</param>
		protected override void Initialize(bool loadAggregateCollection)
		{
			// Children load only when the aggregate is requested. A plain load leaves the
			// Container without schedule maps or matrix assignments.
			if (loadAggregateCollection)
			{
				string strWhere = "KioskObjectID = ?";
				// Schedule maps point back to this panel through KioskObjectID, not DOPObjectID.
				// The two child types use different foreign-key columns.
				DataServiceCollection LandingMatrixScheduleMapChildren = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(LandingMatrixScheduleMap), strWhere, new object[] { this.ObjectID }) as DataServiceCollection;
				if (null != LandingMatrixScheduleMapChildren)
				{
					if (LandingMatrixScheduleMapChildren.Count > 0)
					{
						foreach (DataServiceObject item in LandingMatrixScheduleMapChildren)
						{
							// Adding each child to the Container makes it part of this aggregate,
							// so it is saved and validated with the panel.
							this.Container.Add(item);
						}
					}
				}

				// Connected/disconnected rows are matched on DOPObjectID. Their Validate sets that
				// column from the aggregate's ObjectID.
				strWhere = "DOPObjectID = ?";
				DataServiceCollection VeldadexESDOPConnectedDisconnectedLandingMatrixChildren = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), strWhere, new object[] { this.ObjectID }) as DataServiceCollection;
				if (null != VeldadexESDOPConnectedDisconnectedLandingMatrixChildren)
				{
					if (VeldadexESDOPConnectedDisconnectedLandingMatrixChildren.Count > 0)
					{
						foreach (DataServiceObject item in VeldadexESDOPConnectedDisconnectedLandingMatrixChildren)
						{
							this.Container.Add(item);
						}
					}
				}
			}
			// The base class is called last, after the children are already in the Container.
			base.Initialize(loadAggregateCollection);
		}
		#endregion

		#region property
		/// <summary>Gets/Sets the KioskIndex.</summary>
		public override int KioskIndex
		{
			get
			{
				object db = this["KioskIndex"];
				if (db != null)
				{
					return (int)db;
				}
				// int.MinValue stands for "not set" on every ID property of this class. The Name
				// key properties elsewhere turn it into 0 before building a key.
				return int.MinValue;
			}
			set
			{
				this["KioskIndex"] = value;
			}
		}
		/// <summary>Gets/Sets the ElevatorGUID.</summary>
		public override Guid ElevatorGUID
		{
			get
			{
				object db = this["ElevatorGUID"];
				if (db != null)
				{
					return (System.Guid)db;
				}
				return new System.Guid("00000000000000000000000000000000");
			}
			set
			{
				this["ElevatorGUID"] = value;
			}
		}
		/// <summary>Gets/Sets the LandingGUID.</summary>
		public override Guid LandingGUID
		{
			get
			{
				object db = this["LandingGUID"];
				if (db != null)
				{
					return (System.Guid)db;
				}
				return new System.Guid("00000000000000000000000000000000");
			}
			set
			{
				this["LandingGUID"] = value;
			}
		}
		/// <summary>Gets/Sets the DefaultLandingMatrixID.</summary>
		public override int DefaultLandingMatrixID
		{
			get
			{
				object db = this["DefaultLandingMatrixID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["DefaultLandingMatrixID"] = value;
			}
		}
		/// <summary>Gets/Sets the DefaultDisconnectedLandingMatrixID.</summary>
		public override int DefaultDisconnectedLandingMatrixID
		{
			get
			{
				object db = this["DefaultDisconnectedLandingMatrixID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["DefaultDisconnectedLandingMatrixID"] = value;
			}
		}
		/// <summary>Gets/Sets the LandingObjectID.</summary>
		public override int LandingObjectID
		{
			get
			{
				object db = this["LandingObjectID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["LandingObjectID"] = value;
			}
		}
		/// <summary>Gets/Sets the DisconnectedMaskID.</summary>
		public override DOPDisconnectLock DisconnectedMaskID
		{
			get
			{
				return base.DisconnectedMaskID;
			}
			set
			{
				base.DisconnectedMaskID = (DOPDisconnectLock)value;
			}
		}
		/// <summary>Gets/Sets the DoorID.</summary>
		public override int DoorID
		{
			get
			{
				object db = this["DoorID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["DoorID"] = value;
			}
		}
		#endregion

		#region propery override

		/// <summary>Gets/Sets the FolderID.</summary>
		public override int FolderID
		{
			get
			{
				object db = this["FolderID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["FolderID"] = value;
			}
		}

		/// <summary>Gets/Sets the GUID.</summary>
		public override Guid GUID
		{
			get
			{
				return base.GUID;
			}
			set
			{
				base.GUID = (Guid)value;
			}
		}

		/// <summary>Gets the ObjectID.</summary>
		public override int ObjectID
		{
			get
			{
				return base.ObjectID;
			}
		}

		/// <summary>Gets/Sets the Name.</summary>
		public override string Name
		{
			get
			{
				object db = this["Name"];
				if (db != null)
				{
					return (string)db;
				}
				return "";
			}
			set
			{
				this["Name"] = value;
			}
		}

		/// <summary>Gets/Sets the Description.</summary>
		public override string Description
		{
			get
			{
				object db = this["Description"];
				if (db != null)
				{
					return (string)db;
				}
				return "";
			}
			set
			{
				this["Description"] = value;
			}
		}

		/// <summary>Gets/Sets the PartitionID.</summary>
		public override int PartitionID
		{
			get
			{
				return base.PartitionID;
			}
			set
			{
				base.PartitionID = (int)value;
			}
		}

		/// <summary>Gets/Sets the DeviceGUID.</summary>
		public override Guid DeviceGUID
		{
			get
			{
				object db = this["DeviceGUID"];
				if (db != null)
				{
					return (System.Guid)db;
				}
				return new System.Guid("00000000000000000000000000000000");
			}
			set
			{
				this["DeviceGUID"] = value;
			}
		}
		#endregion

		#region Delete
		/// <summary>
		/// Marks every dependent row for deletion and adds it to the Container before the base
		/// delete runs, so the rows go away together with the panel.
		/// </summary>
		protected override void Delete()
		{
			string strWhere = "KioskObjectID = ?";
			DataServiceCollection LandingMatrixScheduleMapChildren = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(LandingMatrixScheduleMap), strWhere, new object[] { this.ObjectID }) as DataServiceCollection;
			if (null != LandingMatrixScheduleMapChildren)
			{
				// Turned off so that walking the collection does not pull the rows into a
				// container as well. Each row is added to this panel's Container explicitly
				// just below.
				LandingMatrixScheduleMapChildren.LoadContainerOnEnumeration = false;
				foreach (DataServiceObject item in LandingMatrixScheduleMapChildren)
				{
					item.MarkForDeletion = true;
					this.Container.Add(item);
				}
				// The query collection is disposed once its items are in the Container. The
				// marked items themselves stay in use.
				LandingMatrixScheduleMapChildren.Dispose();
			}

			strWhere = "DOPObjectID = ?";
			DataServiceCollection VeldadexESDOPConnectedDisconnectedLandingMatrixChildren = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(DOPConnectedDisconnectedLandingMatrix), strWhere, new object[] { this.ObjectID }) as DataServiceCollection;
			if (null != VeldadexESDOPConnectedDisconnectedLandingMatrixChildren)
			{
				VeldadexESDOPConnectedDisconnectedLandingMatrixChildren.LoadContainerOnEnumeration = false;
				foreach (DataServiceObject item in VeldadexESDOPConnectedDisconnectedLandingMatrixChildren)
				{
					item.MarkForDeletion = true;
					this.Container.Add(item);
				}
				VeldadexESDOPConnectedDisconnectedLandingMatrixChildren.Dispose();
			}

			// Runs only after both child sets are marked. Any exception in this block is
			// passed on to the caller, so a failed lookup ends the delete with an error.
			base.Delete();
		}
		#endregion
		#region Object auditing
		/// <summary>This method returns an objects information that must be audited. This also takes into account any sub types for this object. 
		/// Example, the message type may be ObjectAdded or ObjectDeleted. The UtilityFunctions.GetAuditInfoFromArgs() utility function is provided 
		/// to allow all objects the ability to gather the basic audit information. This must be done by each object since each object needs to determine 
		/// what unique information it needs to have audited. Each object inherits this method from DataServiceObject.
		/// Override this method if the object being implemented supports auditing, otherwise this method will return null.</summary>
		/// <param name="messageType">Audit message type.range is "ObjectAdded", "ObjectChanged", "ObjectDeleted", "RelationshipAdded",
		/// "RelationshipDeleted", "ObjectOpened", "ObjectClosed".</param>
		/// <param name="args">The args is use for change field detail message,(Object changed event containning property name,old value and new value)</param>
		/// <param name="noAuditDetailList">The list contain property defined not show audit detail.</param>
		/// <param name="auditProperties">The list contain all propertyies will be audited in full audit mode.(only use for show property name )</param>
		/// <param name="enableFieldAudit">Field level audit mode enable or not.</param>
		/// <param name="enableNoDetailAudit">Audit field not show detail or not.</param>
		/// <param name="reserved">reserved.</param>
		/// <returns>Typically an object returns an array of seven parameters to correspond to the parameters of the AddObjectEvent()
		/// method of the audit component, the object key, the category, the action, the action message type, the action type, a status 
		/// message, and a parameter array. If the object is not handled for auditing then reutrn null.</returns>
		protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties,
			bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
		{
			#region Full audit
			// IDs are swapped for display names only for field-level audits of changes, and only
			// when there are change args and a property list to match against. Every other audit
			// type passes the raw values through.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				// args is passed by ref, so the converted array is what the base method receives
				// just below.
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}

			#endregion
			return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);

		}
		#endregion
	}
}
