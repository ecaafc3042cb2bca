/*
 * Stores a default landing matrix record: each getter reads its field through the object's string
 * indexer and returns a type default when the field is null. The map and connected/disconnected
 * matrix classes build ObjectKey values of this type from their matrix IDs to resolve names. GUID,
 * ObjectID and PartitionID come from the base class.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;
namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// Resolves FolderID to a HardwareFolder's GUID through its ObjectID; the lookup is marked not
	/// importable.
	/// </summary>
	[LookUpID(typeof(HardwareFolder), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]//For merging purpose
	public class VeldadexESDefaultLandingMatrix : DefaultLandingMatrix
	{
		#region property
		/// <summary>Gets/Sets the LandingMatrixValues.</summary>
		public override object LandingMatrixValues
		{
			get
			{
				object db = this["LandingMatrixValues"];
				if (db != null)
				{
					return db;
				}
				// An unset matrix reads as null; any stored object is returned as is, without a
				// cast.
				return null;
			}
			set
			{
				this["LandingMatrixValues"] = value;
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
				// An unset FolderID reads as int.MinValue, not 0, so callers test for int.MinValue
				// to detect a missing folder.
				return int.MinValue;
			}
			set
			{
				this["FolderID"] = value;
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
		#region property override

		/// <summary>Gets/Sets the GUID.</summary>
		public override Guid GUID
		{
			get
			{
				// Defers to the base class instead of reading the indexer.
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
		#endregion
	}
}
