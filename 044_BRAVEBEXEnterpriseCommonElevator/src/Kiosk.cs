/*
 * Kiosk keeps its settings in a name-keyed value store inherited from CoreEdgeDevice, reached
 * through the indexer this[...]. Each typed getter reads its key, returns a fixed fallback when
 * nothing is stored, and casts the stored object otherwise; each setter writes the value straight
 * back under the same key. PersistentProperty attributes declare each column's name, DbType and
 * nullability. CommunicationStatus, ObjectID and PartitionID only delegate to the base class.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects.Properties;

namespace BRAVEBEX.Enterprise.Common.ElevatorObjects
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.ElevatorObjects")]
	[PersistentClass("Kiosk", false)]
    [Guid("4324AB83-83C8-495C-BE29-08CFC46DA325")]
	public class Kiosk : CoreEdgeDevice
	{
		public Kiosk()
		{
		}

		#region Persistent Properties

		/// <summary>
		/// Every int property in this class uses the same pattern as this one.
		/// </summary>
		[PersistentProperty("KioskIndex", DbType.Int32, Nullable = false, IsIndex = false)]
		public virtual int KioskIndex
		{
			get
			{
				var tempValue = this["KioskIndex"];
				// Int32.MinValue marks an unset integer in every int property here, so callers
				// must test for it rather than for zero.
				if (tempValue == null) return Int32.MinValue;
				// This is an unboxing cast, so a stored value of another boxed type, such as a
				// long, throws InvalidCastException instead of converting.
				return (Int32)tempValue;
			}
			set
			{
				this["KioskIndex"] = value;
			}
		}

		[PersistentProperty("ElevatorGUID", DbType.Guid, Nullable = false, IsIndex = false)]
		public virtual Guid ElevatorGUID
		{
			get
			{
				var tempValue = this["ElevatorGUID"];
				// Guid is a value type, so an unset key yields a fixed default Guid built from a
				// literal on each such read, never null.
				if (tempValue == null) return new Guid("00000000000000000000000000000000");
				return (Guid)tempValue;
			}
			set
			{
				this["ElevatorGUID"] = value;
			}
		}

		[PersistentProperty("ElevatorObjectID", DbType.Int32, Nullable = false, IsIndex = false)]
		public virtual int ElevatorObjectID
		{
			get
			{
				var tempValue = this["ElevatorObjectID"];
				if (tempValue == null) return Int32.MinValue;
				return (Int32)tempValue;
			}
			set
			{
				this["ElevatorObjectID"] = value;
			}
		}

		[PersistentProperty("LandingGUID", DbType.Guid, Nullable = false, IsIndex = false)]
		public virtual Guid LandingGUID
		{
			get
			{
				var tempValue = this["LandingGUID"];
				if (tempValue == null) return new Guid("00000000000000000000000000000000");
				return (Guid)tempValue;
			}
			set
			{
				this["LandingGUID"] = value;
			}
		}

		[PersistentProperty("LandingObjectID", DbType.Int32, Nullable = false, IsIndex = false)]
		public virtual int LandingObjectID
		{
			get
			{
				var tempValue = this["LandingObjectID"];
				if (tempValue == null) return Int32.MinValue;
				return (Int32)tempValue;
			}
			set
			{
				this["LandingObjectID"] = value;
			}
		}

		/// <summary>
		/// The attribute allows null, yet the getter still turns a missing value into
		/// Int32.MinValue, so callers never see null here.
		/// </summary>
		[PersistentProperty("DefaultLandingMatrixID", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int DefaultLandingMatrixID
		{
			get
			{
				var tempValue = this["DefaultLandingMatrixID"];
				if (tempValue == null) return Int32.MinValue;
				return (Int32)tempValue;
			}
			set
			{
				this["DefaultLandingMatrixID"] = value;
			}
		}

		[PersistentProperty("DefaultDisconnectedLandingMatrixID", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int DefaultDisconnectedLandingMatrixID
		{
			get
			{
				var tempValue = this["DefaultDisconnectedLandingMatrixID"];
				if (tempValue == null) return Int32.MinValue;
				return (Int32)tempValue;
			}
			set
			{
				this["DefaultDisconnectedLandingMatrixID"] = value;
			}
		}

		/// <summary>
		/// The attribute's DefaultValue and the getter's fallback agree, so an unset mask reads as
		/// Open, which is 1.
		/// </summary>
		[PersistentProperty("DisconnectedMaskID", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = DOPDisconnectLock.Open)]
		public virtual DOPDisconnectLock DisconnectedMaskID
		{
			get
			{
				var tempValue = this["DisconnectedMaskID"];
				if (tempValue == null) return DOPDisconnectLock.Open;
				// Unboxing to an enum whose underlying type is int accepts either a stored
				// DOPDisconnectLock or a stored Int32; a stored value of any other numeric type
				// throws.
				return (DOPDisconnectLock)tempValue;
			}
			set
			{
				// The value is stored boxed as the enum, not as an int.
				this["DisconnectedMaskID"] = value;
			}
		}

		[PersistentProperty("DoorID", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int DoorID
		{
			get
			{
				var tempValue = this["DoorID"];
				if (tempValue == null) return Int32.MinValue;
				return (Int32)tempValue;
			}
			set
			{
				this["DoorID"] = value;
			}
		}

		[PersistentProperty("FolderID", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int FolderID
		{
			get
			{
				var tempValue = this["FolderID"];
				if (tempValue == null) return Int32.MinValue;
				return (Int32)tempValue;
			}
			set
			{
				this["FolderID"] = value;
			}
		}

		/// <summary>
		/// Both accessors pass straight to the base class, and unlike the stored properties this
		/// one has no PersistentProperty attribute.
		/// </summary>
		public override LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum CommunicationStatus
		{
			get
			{
				return base.CommunicationStatus;
			}
			set
			{
				base.CommunicationStatus = value;
			}
		}

		[PersistentProperty("GUID", DbType.Guid, AutoGenerated = true, IsIndex = false)]
		public override Guid GUID
		{
			get
			{
				var tempValue = this["GUID"];
				if (tempValue == null) return new Guid("00000000000000000000000000000000");
				return (Guid)tempValue;
			}
			set
			{
				this["GUID"] = value;
			}
		}

		/// <summary>
		/// Only the getter is overridden, and it returns the base value unchanged.
		/// </summary>
		public override int ObjectID
		{
			get
			{
				return base.ObjectID;
			}
		}

		public override string Name
		{
			get
			{
				var tempValue = this["Name"];
				// Name and Description carry no PersistentProperty attribute but still use the
				// indexer, returning a fixed default string when unset.
				if (tempValue == null) return "";
				return (string)tempValue;
			}
			set
			{
				this["Name"] = value;
			}
		}

		public override string Description
		{
			get
			{
				var tempValue = this["Description"];
				if (tempValue == null) return "";
				return (string)tempValue;
			}
			set
			{
				this["Description"] = value;
			}
		}

		public override int PartitionID
		{
			get
			{
				// Unlike the stored properties, PartitionID does not touch the indexer; it passes
				// both accessors to the base class.
				return base.PartitionID;
			}
			set
			{
				base.PartitionID = value;
			}
		}

		public override Guid DeviceGUID
		{
			get
			{
				var tempValue = this["DeviceGUID"];
				if (tempValue == null) return new Guid("00000000000000000000000000000000");
				return (Guid)tempValue;
			}
			set
			{
				this["DeviceGUID"] = value;
			}
		}

		public override bool Enabled
		{
			get
			{
				var tempValue = this["Enabled"];
				// A kiosk with no stored Enabled value reads as disabled.
				if (tempValue == null) return false;
				return (bool)tempValue;
			}
			set
			{
				this["Enabled"] = value;
			}
		}

		#endregion

	}
}
