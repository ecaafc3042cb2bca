#region

using System;
using System.Collections;
using System.Linq.Expressions;
using System.Security.Permissions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

#endregion

using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;
namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// Each LookUpID maps a stored ID column to the referenced object's GUID so audit and lookup
	/// code can resolve names. It is not used for import.
	/// </summary>
	[LookUpID(typeof (HardwareFolder), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
	[LookUpID(typeof (Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
	public class VeldadexESClearanceLandingMatrix : ClearanceLandingMatrix
	{
		#region IClearanceLandingMatrix Revised

		/// <summary>
		/// Gets or sets the clearance Index- This is mainly for Veldadex Compliance - DOP1.
		/// </summary>
		public override int ClearanceIndex
		{
			get
			{
				object val = this["ClearanceIndex"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["ClearanceIndex"] = value; }
		}

		/// <summary>
		/// Overrides the parent property.
		/// </summary>
		public override Guid ElevatorGUID
		{
			get
			{
				object val = this["ElevatorGUID"];
				// A missing elevator reference reads as the empty GUID, which matches no real
				// system.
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
		/// Gets or sets the LandingMatrixValues property. This is an array that contains the Elevator IDX
		/// for each DOP index.
		/// </summary>
		public override object LandingMatrixValues
		{
			get
			{
				// The value is returned as stored, with no copy or type check; null stays null.
				object val = this["LandingMatrixValues"];
				return (val == null) ? null : (val);
			}

			set { this["LandingMatrixValues"] = value; }
		}

		#endregion

		#region IClearanceLandingMatrix Members

		/// <summary>
		/// Gets or sets the FolderID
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

		/// <summary>
		/// Gets or sets the Template property for Client/Server communication
		/// </summary>
		public override bool Template
		{
			get
			{
				object val = this["Template"];
				return (val == null) ? false : ((bool) val);
			}
			set { this["Template"] = value; }
		}

		#endregion

		#region IDataServiceObject Members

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

		#region Overrides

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
	}
}
