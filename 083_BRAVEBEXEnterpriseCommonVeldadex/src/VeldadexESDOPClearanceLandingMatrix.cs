using System;
using System.Collections;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using Elevator = BRAVEBEX.Enterprise.Common.ElevatorObjects.Elevator;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Common.Objects;

using FloorSide = BRAVEBEX.Enterprise.VeldadexDataServiceObjects.FloorSide;
using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;
namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// Elevator and folder references are matched by GUID during merge. They are left out of
	/// import.
	/// </summary>
	[LookUpID(typeof(Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof(HardwareFolder), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]//For merging purpose
	public class VeldadexESDOPClearanceLandingMatrix : DOPClearanceLandingMatrix
	{
		#region property
		/// <summary>Gets/Sets the ClearanceIndex.</summary>
		public override int ClearanceIndex
		{
			get
			{
				object db = this["ClearanceIndex"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["ClearanceIndex"] = value;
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
		/// <summary>Gets/Sets the HomeFloor.</summary>
		public override int HomeFloor
		{
			get
			{
				object db = this["HomeFloor"];
				if (db != null)
				{
					return (int)db;
				}
				// HomeFloor falls back to 0, unlike the ID properties, which fall back to
				// int.MinValue. An unset floor cannot be told apart from floor 0.
				return 0;
			}
			set
			{
				this["HomeFloor"] = value;
			}
		}
		/// <summary>Gets/Sets the ElevatorObjectID.</summary>
		public override int ElevatorObjectID
		{
			get
			{
				object db = this["ElevatorObjectID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["ElevatorObjectID"] = value;
			}
		}
		/// <summary>Gets/Sets the HomeFloorSide.</summary>
		public override FloorSide HomeFloorSide
		{
			get
			{
				object db = this["HomeFloorSide"];
				if (db != null)
				{
					return (FloorSide)db;
				}
				// FloorSide.None is returned when no side is stored.
				return FloorSide.None;
			}
			set
			{
				this["HomeFloorSide"] = value;
			}
		}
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
				// GUID is read from the property bag here. The default landing matrix and the
				// panel read it through the base property instead.
				object db = this["GUID"];
				if (db != null)
				{
					return (System.Guid)db;
				}
				return new System.Guid("00000000000000000000000000000000");
			}
			set
			{
				this["GUID"] = value;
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
		/// <summary>Gets/Sets the Template.</summary>
		public override bool Template
		{
			get
			{
				object db = this["Template"];
				if (db != null)
				{
					return (bool)db;
				}
				return false;
			}
			set
			{
				this["Template"] = value;
			}
		}
		#endregion

		#region Initialize
		/// <summary>Initializes this instance.</summary>
		/// <param name="loadAggregateCollection">load aggregate collection.</param>
		protected override void Initialize(bool loadAggregateCollection)
		{
			// Map rows join the Container only on an aggregate load. Without that, the maps'
			// Validate would not find this matrix as their Aggregate.
			if (loadAggregateCollection)
			{
				// The column name must match the property that the map's Validate fills from this
				// object's ObjectID.
				string strWhere = "DOPClearanceLandingMatrixObjectID = ?";
				DataServiceCollection DOPClearanceLandingMatrixMapChildren = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(DOPClearanceLandingMatrixMap), strWhere, new object[] { this.ObjectID }) as DataServiceCollection;
				if (null != DOPClearanceLandingMatrixMapChildren)
				{
					if (DOPClearanceLandingMatrixMapChildren.Count > 0)
					{
						foreach (DataServiceObject item in DOPClearanceLandingMatrixMapChildren)
						{
							this.Container.Add(item);
						}
					}
				}

			}
			base.Initialize(loadAggregateCollection);
		}
		#endregion

		#region Delete
		protected override void Delete()
		{
			// Map rows are marked for deletion and added to the Container so they are removed with
			// the matrix. Errors are swallowed.
			try
			{
				string strWhere = "DOPClearanceLandingMatrixObjectID = ?";
				DataServiceCollection DOPClearanceLandingMatrixMapChildren = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(DOPClearanceLandingMatrixMap), strWhere, new object[] { this.ObjectID }) as DataServiceCollection;
				if (null != DOPClearanceLandingMatrixMapChildren)
				{
					// The rows are added to this Container by hand, so enumeration must not load
					// them into another one.
					DOPClearanceLandingMatrixMapChildren.LoadContainerOnEnumeration = false;
					foreach (DataServiceObject item in DOPClearanceLandingMatrixMapChildren)
					{
						item.MarkForDeletion = true;
						this.Container.Add(item);
					}
					DOPClearanceLandingMatrixMapChildren.Dispose();
				}

			}
			catch (Exception)
			{

			}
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
			// Names replace IDs only in field-level "ObjectChanged" audits that have args and a
			// property list.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}

			#endregion
			return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);

		}
		#endregion
	}
}
