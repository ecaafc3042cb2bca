using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	/// <summary>
	/// Lite object for BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESElevatorDirectDoorMap DSO
	/// </summary>
	public class ElevatorDirectDoorMapLite : DsoLiteBase
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ElevatorDirectDoorMapLite()
			: base("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESElevatorDirectDoorMap")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		public ElevatorDirectDoorMapLite(CoreDSO dso) :
			base(dso, "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESElevatorDirectDoorMap")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">DataObject type</param>
		public ElevatorDirectDoorMapLite(string type) :
			base(type)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		/// <param name="type">DataObject type</param>
		public ElevatorDirectDoorMapLite(CoreDSO dso, string type) :
			base(dso, type)
		{
		}

		/// <summary>
		/// Accessor property for ElevatorDirectCallObjectID
		/// </summary>
		public virtual System.Int32 ElevatorDirectCallObjectID
		{
			get
			{
				object val = _dataObject["ElevatorDirectCallObjectID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["ElevatorDirectCallObjectID"] = value;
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
				// DoorName depends on DoorID, so the setter raises a change for it.
				_dataObject["DoorID"] = value;
				NotifyPropertyChanged("DoorName");
			}
		}
		
		/// <summary>
		/// Accessor property for FloorID
		/// </summary>
		public virtual System.Int32 FloorID
		{
			get
			{
				// A missing floor defaults to 0, not int.MinValue, so 0 cannot be told apart from
				// an unset value.
				return Utility.ConvertToType<int>(_dataObject["FloorID"], 0);
			}
			set
			{
				_dataObject["FloorID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for TerminalID
		/// </summary>
		public virtual System.Int32 TerminalID
		{
			get
			{
				// As with FloorID, a missing terminal reads as 0.
				return Utility.ConvertToType<int>(_dataObject["TerminalID"], 0);
			}
			set
			{
				_dataObject["TerminalID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for SourceSide
		/// </summary>
		public virtual FloorSide SourceSide
		{
			get
			{
				object val = _dataObject["SourceSide"];
				// A missing side reads as FRONT. The value is stored as an int, and unboxing it to
				// the enum works only while the enum's underlying type is int.
				return (val == null ? FloorSide.FRONT : (FloorSide) val);
			}
			set
			{
				// The value is stored as a plain int rather than the enum, so the data object
				// holds a numeric side.
				_dataObject["SourceSide"] = (int)value;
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
				return (val == null ? new System.Guid("00000000000000000000000000000000") : (System.Guid)val);
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for DoorName
		/// </summary>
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
	}
}
