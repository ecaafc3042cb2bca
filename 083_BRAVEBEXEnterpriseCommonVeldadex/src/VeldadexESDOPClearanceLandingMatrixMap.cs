using System;
using System.Collections;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// The first entry maps LandingMatrixName to a matrix by its Name and is importable. The GUID
	/// entries serve merging only.
	/// </summary>
	[LookUpID(typeof(VeldadexESDefaultLandingMatrix), "LandingMatrixName", "LandingMatrixID", "ObjectID", "Name")]
	[LookUpID(typeof(DefaultLandingMatrix), "GUID", "LandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof(DOPClearanceLandingMatrix), "GUID", "DOPClearanceLandingMatrixObjectID", "ObjectID", "GUID", IsImportable = false)]
	public class VeldadexESDOPClearanceLandingMatrixMap : DOPClearanceLandingMatrixMap
	{
		#region property
		/// <summary>Gets/Sets the DOPClearanceLandingMatrixObjectID.</summary>
		public override int DOPClearanceLandingMatrixObjectID
		{
			get
			{
				object db = this["DOPClearanceLandingMatrixObjectID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["DOPClearanceLandingMatrixObjectID"] = value;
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
		/// <summary>Gets/Sets the Lifts.</summary>
		public override object Lifts
		{
			get
			{
				// Lifts is kept as an opaque object and returned as stored, or null when it is
				// absent.
				object db = this["Lifts"];
				if (db != null)
				{
					return db;
				}
				return null;
			}
			set
			{
				this["Lifts"] = value;
			}
		}
		/// <summary>Gets/Sets the LandingMatrixID.</summary>
		public override int LandingMatrixID
		{
			get
			{
				object db = this["LandingMatrixID"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["LandingMatrixID"] = value;
			}
		}
		/// <summary>Gets/Sets the Priority.</summary>
		public override int Priority
		{
			get
			{
				object db = this["Priority"];
				if (db != null)
				{
					return (int)db;
				}
				return int.MinValue;
			}
			set
			{
				this["Priority"] = value;
			}
		}
		/// <summary>Gets/Sets the LandingMatrixName.</summary>
		[PropertyCacheEnabled("LandingMatrixID")]
		public ObjectKey LandingMatrixName
		{
			get
			{
				// An unset ID (int.MinValue) becomes key 0. For example, LandingMatrixID =
				// int.MinValue gives ObjectKey(VeldadexESDefaultLandingMatrix, [0]), and 42 gives
				// [42].
				return new ObjectKey(typeof(VeldadexESDefaultLandingMatrix),
					new object[] { (int.MinValue == LandingMatrixID) ? 0 :  LandingMatrixID });
			}
			set
			{
				// Takes the first key value as the ID. The key must hold a boxed int at index 0,
				// or the cast throws.
				LandingMatrixID = (int)((object[])value.Values)[0];
			}
		}
		#endregion

		#region property override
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
		/// <summary>Gets the ObjectID.</summary>
		public override int ObjectID
		{
			get
			{
				// Casts without a null check, unlike the other getters. It throws if no ObjectID
				// is stored.
				return (int)this["ObjectID"];
			}
		}
		#endregion

		#region Validation
		/// <summary>Validates the object before saving to the database.</summary>
		protected override void Validate()
		{
			// The parent ID is always overwritten from the aggregate on save, so a value set by
			// hand does not last.
			if (Aggregate is VeldadexESDOPClearanceLandingMatrix)
			{
				DOPClearanceLandingMatrixObjectID = (Aggregate as VeldadexESDOPClearanceLandingMatrix).ObjectID;
				return;
			}
			else
			{
				// Saving a map with any other parent, or with none, fails with
				// PropertyValueInvalid and carries this row's ObjectID.
				throw new DataServiceException("VeldadexESDOPClearanceLandingMatrixMapInvalidParent", typeof(VeldadexESDOPClearanceLandingMatrixMap),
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
			// Only field-level change audits convert matrix IDs into names.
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
