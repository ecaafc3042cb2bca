using System;
using System.Data;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	/// <summary>
	/// Lite object for BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPg DSO
	/// </summary>
	[ClientDisplayAttribute(ReadOnly = true, DisplayInDynamicView = true, ShowInMaps = true, DisplayAsFilterInHealthDashboard = false, SupportClassFoldersInDeviceList = true)]
	public class DopLite : CoreEdgeDeviceLite
	{
		/// <summary>
		/// This method should not even be here but since the ObjectModel 
		/// reference is old, the custom edit form is not working unless this is here.
		/// 
		/// </summary>
		public override bool InternalSave(ref string errMessage)
		{
			// Reports success without writing anything, so saving through this object never fails
			// and never persists.
			return true;
		}
		/// <summary>
		/// Override the SetCoreDso method to override the DSO.
		/// </summary>
		/// <param name="dso"></param>
		public override void SetCoreDso(CoreDSO dso)
		{
			// This only defers to the base; it is kept as an override point.
			base.SetCoreDso(dso);
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public DopLite()
			: base(VeldadexLiteType.KioskTypeFullName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		public DopLite(CoreDSO dso) :
			base(dso, VeldadexLiteType.KioskTypeFullName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">DataObject type</param>
		public DopLite(string type) :
			base(type)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		/// <param name="type">DataObject type</param>
		public DopLite(CoreDSO dso, string type) :
			base(dso, type)
		{
		}

		/// <summary>
		/// Accessor property for KioskIndex
		/// </summary>
		public virtual System.Int32 KioskIndex
		{
			get
			{
				// The int.MinValue default also feeds KioskID below.
				object val = _dataObject["KioskIndex"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["KioskIndex"] = value;
			}
		}

		/// <summary>
		/// Read-only accessor property for KioskID
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, 
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6)]
		public string KioskID
		{
			get
			{
				// BitConverter uses the machine's byte order; on little-endian hardware byte 0 is
				// the lowest byte. KioskIndex 258 (0x0102) gives bytes 2,1,0,0, so the result is
				// "1:2". Only the low two bytes are shown.
				byte[] kioskIDArray = BitConverter.GetBytes(this.KioskIndex);
				// The default int.MinValue has bytes 0,0,0,0x80 on little-endian hardware, so a
				// missing index displays as "0:0".
				return kioskIDArray[1].ToString() + ":" + kioskIDArray[0].ToString();
			}
			// The setter is required but ignores the value; KioskID is always derived from
			// KioskIndex.
			set
			{
				//Empty to satisiffy OOM
			}
		}
		
		/// <summary>
		/// Accessor property for GUID
		/// </summary>
		public virtual System.Guid GUID
		{
			get
			{
				object val = _dataObject["GUID"];
				return (val == null ? System.Guid.Empty : (System.Guid)val);
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for ElevatorGUID
		/// </summary>
		public virtual System.Guid ElevatorGUID
		{
			get
			{
				object val = _dataObject["ElevatorGUID"];
				return (val == null ? new System.Guid("00000000000000000000000000000000") : (System.Guid)val);
			}
			set
			{
				_dataObject["ElevatorGUID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for ElevatorObjectID
		/// </summary>
		public virtual System.Int32 ElevatorObjectID
		{
			get
			{
				object val = _dataObject["ElevatorObjectID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["ElevatorObjectID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for LandingIndex
		/// </summary>
		public virtual System.Int32 LandingIndex
		{
			get
			{
				object val = _dataObject["LandingIndex"];
				// This uses the private ConvertToType helper, which behaves like the null checks
				// elsewhere: a null field gives int.MinValue and an unboxing cast otherwise.
				return ConvertToType<int>(val, int.MinValue);
			}
			set
			{
				_dataObject["LandingIndex"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for LandingObjectID
		/// </summary>
		public virtual System.Int32 LandingObjectID
		{
			get
			{
				object val = _dataObject["LandingObjectID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["LandingObjectID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for LandingGUID
		/// </summary>
		public virtual System.Guid LandingGUID
		{
			get
			{
				object val = _dataObject["LandingGUID"];
				return (val == null ? new System.Guid("00000000000000000000000000000000") : (System.Guid)val);
			}
			set
			{
				_dataObject["LandingGUID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for DefaultLandingMatrixID
		/// </summary>
		public virtual System.Int32 DefaultLandingMatrixID
		{
			get
			{
				object val = _dataObject["DefaultLandingMatrixID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["DefaultLandingMatrixID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for DefaultDisconnectedLandingMatrixID
		/// </summary>
		public virtual System.Int32 DefaultDisconnectedLandingMatrixID
		{
			get
			{
				object val = _dataObject["DefaultDisconnectedLandingMatrixID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["DefaultDisconnectedLandingMatrixID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for DisconnectedMaskID
		/// </summary>
		public virtual BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.DOPDisconnectLock DisconnectedMaskID
		{
			get
			{
				// A missing mask reads as DOPDisconnectLock.Open.
				object val = _dataObject["DisconnectedMaskID"];
				return (val == null ?
					BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.DOPDisconnectLock.Open :
					(BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.DOPDisconnectLock)val);
			}
			set
			{
				_dataObject["DisconnectedMaskID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for DoorID
		/// </summary>
		public virtual System.Int32 DoorID
		{
			get
			{
				object val = _dataObject["DoorID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				// DoorName is looked up from DoorID, so the change notification keeps views
				// showing the right door.
				_dataObject["DoorID"] = value;
				NotifyPropertyChanged("DoorName");
			}
		}

		/// <summary>
		/// Accessor property for ObjectID
		/// </summary>
		public virtual System.Int32 ObjectID
		{
			get
			{
				object val = _dataObject["ObjectID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["ObjectID"] = value;
			}
		}

		/// <summary>
		/// Accessor property for Name
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true,
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0,
			ColumnSortOrder=ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override string Name
		{
			get
			{
				object val = _dataObject["Name"];
				return (val == null ? "" : (System.String)val);
			}
			set
			{
				_dataObject["Name"] = value;
			}
		}

		/// <summary>
		/// Accessor property for Description
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true,
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
		public override System.String Description
		{
			get
			{
				object val = _dataObject["Description"];
				return (val == null ? "" : (System.String)val);
			}
			set
			{
				_dataObject["Description"] = value;
			}
		}

		/// <summary>
		/// Accessor for the DeviceGUID
		/// </summary>
		public override Guid DeviceGUID { 
			get {
				object val = _dataObject["DeviceGUID"];
				return (val == null ? new System.Guid("00000000000000000000000000000000") : (System.Guid)val);
			}
			set
			{
				_dataObject["DeviceGUID"] = value;
			} 
		}

		/// <summary>
		/// Accessor property for GetEsName
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true,
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
		public string GetEsName
		{
			get
			{
				// This is looked up by GUID rather than by ElevatorObjectID, so ElevatorGUID must
				// be set for the name to resolve.
				return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", this.ElevatorGUID);
			}
			set
			{
				//no need to implement set.
				//this is read-only.
			}
		}

		/// <summary>
		/// Accessor property for GetFloorName
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true,
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
		public string GetFloorName
		{
			get
			{
				// The floor name comes from LandingGUID, not LandingObjectID or LandingIndex.
				return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESFloor", this.LandingGUID);
			}
			set
			{
				//no need to implement set.
				//this is read-only.
			}
		}

		/// <summary>
		/// This is overridden to disable it in the dynamic view.
		/// </summary>
		[ClientDisplayAttribute(ReadOnly = true,
			DisplayInDynamicView =false, DisplayInDefaultDynamicView =false)]
		public override string ExternalID
		{
			get
			{
				// This only forwards to the base; the override exists so the attribute can hide
				// the column.
				return base.ExternalID;
			}
			set
			{
				base.ExternalID = value;
			}
		}

		/// <summary>
		/// Accessor property for DoorName
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true,
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
		public string DoorName
		{
			get
			{
				return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Door", this.DoorID);
			}
			set
			{
				//no need to implement set.
				//this is read-only.
			}
		}
		private T ConvertToType<T>( object obj, T defaultvalue )
		{
			// A non-null obj must be exactly of type T, or the cast throws InvalidCastException.
			return(obj == null )? defaultvalue : ( T )obj;
		}

	}
}
