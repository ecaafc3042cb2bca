using System;
using System.Collections;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// DOPObjectID is resolved by the parent kiosk's GUID, and both matrix IDs by the matrices'
	/// GUIDs, when merging. The Name entries let import name the matrices.
	/// </summary>
	[LookUpID(typeof(Kiosk), "GUID", "DOPObjectID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof(VeldadexESDefaultLandingMatrix), "ConnectedLandingMatrixName", "ConnectedLandingMatrixID", "ObjectID", "Name")]
	[LookUpID(typeof(VeldadexESDefaultLandingMatrix), "DisconnectedLandingMatrixName", "DisconnectedLandingMatrixID", "ObjectID", "Name")]
	[LookUpID(typeof(DefaultLandingMatrix), "GUID", "ConnectedLandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof(DefaultLandingMatrix), "GUID", "DisconnectedLandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
	public class VeldadexESDOPConnectedDisconnectedLandingMatrix : DOPConnectedDisconnectedLandingMatrix
	{
		#region property
		/// <summary>Gets/Sets the DOPObjectID.</summary>
		public override int DOPObjectID
		{
			get
			{
				object db = this["DOPObjectID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["DOPObjectID"] = value;
			}
		}
		/// <summary>Gets/Sets the CallType.</summary>
		public override int CallType
		{
			get
			{
				object db = this["CallType"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["CallType"] = value;
			}
		}
		/// <summary>Gets/Sets the ConnectedLandingMatrixID.</summary>
		public override int ConnectedLandingMatrixID
		{
			get
			{
				object db = this["ConnectedLandingMatrixID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["ConnectedLandingMatrixID"] = value;
			}
		}
		/// <summary>Gets/Sets the DisconnectedLandingMatrixID.</summary>
		public override int DisconnectedLandingMatrixID
		{
			get
			{
				object db = this["DisconnectedLandingMatrixID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["DisconnectedLandingMatrixID"] = value;
			}
		}
		/// <summary>Gets/Sets the GUID.</summary>
		public override Guid GUID
		{
			get
			{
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
		/// <summary>Gets/Sets the ConnectedLandingMatrixName.</summary>
		[PropertyCacheEnabled("ConnectedLandingMatrixID")]
		public ObjectKey ConnectedLandingMatrixName
		{
			get
			{
				// Unset IDs become key 0, the same as in LandingMatrixName. For example,
				// ConnectedLandingMatrixID = 7 gives key [7].
				return new ObjectKey(typeof(VeldadexESDefaultLandingMatrix),
					new object[] { (int.MinValue == ConnectedLandingMatrixID) ? 0 : ConnectedLandingMatrixID });
			}
			set
			{
				// Index 0 of the key must be a boxed int. Both Name setters write straight to the
				// matching ID property.
				ConnectedLandingMatrixID = (int)((object[])value.Values)[0];
			}
		}
		/// <summary>Gets/Sets the DisconnectedLandingMatrixName.</summary>
		[PropertyCacheEnabled("DisconnectedLandingMatrixID")]
		public ObjectKey DisconnectedLandingMatrixName
		{
			get
			{
				return new ObjectKey(typeof(VeldadexESDefaultLandingMatrix),
					new object[] { (int.MinValue == DisconnectedLandingMatrixID) ? 0 : DisconnectedLandingMatrixID });
			}
			set
			{
				DisconnectedLandingMatrixID = (int)((object[])value.Values)[0];
			}
		}
		#endregion

		#region property override
		/// <summary>Gets the ObjectID.</summary>
		public override int ObjectID
		{
			get
			{
				return (int)this["ObjectID"];
			}
		}
		#endregion

		#region Validation
		/// <summary>Validates the object before saving to the database.</summary>
		protected override void Validate()
		{
			// VeldadexESCOP is checked before VeldadexESDOP, and either one supplies DOPObjectID. The
			// order matters only if one type derives from the other.
			if (Aggregate is VeldadexESCOP)
			{
				DOPObjectID = (Aggregate as VeldadexESCOP).ObjectID;
				return;
			}
			else if (Aggregate is VeldadexESDOP)
			{
				DOPObjectID = (Aggregate as VeldadexESDOP).ObjectID;
				return;
			}
			else
			{
				// Any other aggregate, including none, rejects the save with PropertyValueInvalid.
				throw new DataServiceException("VeldadexESDOPConnectedDisconnectedLandingMatrixInvalidParent", typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix),
					new object[] { ObjectID }) { ReasonCode = DataServiceLayerExceptionCode.PropertyValueInvalid };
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
			// Both matrix IDs are shown by name only in field-level change audits.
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
