/*
 * Presents an elevator landing as an edge device whose properties are columns of the _dataObject
 * bag, with ClientDisplay attributes choosing which ones appear in dynamic views and in what
 * order. Several values are derived for display: DisplayFloorStatus turns FloorStatus into a
 * resource string, and GetEsName looks up the name of the object whose ID is in ElevatorObjectID.
 * The ElevatorObjectID setter raises a change notice for GetEsName so that views refresh that
 * derived name. InternalSave reports success without writing anything.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	[ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, SupportClassFoldersInDeviceList = true, EnableAlertConfiguration = true)]
	public class LandingLite : CoreEdgeDeviceLite
	{
		public override bool InternalSave(ref string errMessage)
		{
			return true;
		}

		public override void SetCoreDso(CoreDSO dso)
		{
			base.SetCoreDso(dso);
			System.Collections.Generic.Dictionary<Type, string> childrenWithFilters = new System.Collections.Generic.Dictionary<Type, string>();
			childrenWithFilters.Add(typeof(ActionSourceLite), "SourceGUID=?");
		}

		/// <summary>
		/// Only a newly created landing is marked Enabled; constructors that take a data object
		/// keep the stored value.
		/// </summary>
		public LandingLite() : base(VeldadexLiteType.LandingTypeFullName)
		{
			_dataObject["Enabled"] = true;
		}

		public LandingLite(CoreDSO dataObject) : base(dataObject, VeldadexLiteType.LandingTypeFullName)
		{
		}

		public LandingLite(string type) : base(type)
		{
		}

		public LandingLite(CoreDSO dataObject, string type) : base(dataObject, type)
		{
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		[ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
		public override string ExternalID
		{
			get
			{
				return base.ExternalID;
			}
			set
			{
				base.ExternalID = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				base.Description = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Falls back on a fixed default Guid when the ElevatorGUID column is missing; DeviceGUID
		/// below does the same.
		/// </summary>
		public virtual Guid ElevatorGUID
		{
			get
			{
				object obj = _dataObject["ElevatorGUID"];
				if (obj == null)
				{
					return new Guid("00000000000000000000000000000000");
				}
				return (Guid)obj;
			}
			set
			{
				_dataObject["ElevatorGUID"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
		public virtual int LandingIndex
		{
			get
			{
				// Utility.ConvertToType is given int.MinValue as its fallback, the same
				// missing-value marker that the other int getters return.
				return Utility.ConvertToType<int>(_dataObject["LandingIndex"], int.MinValue);
			}
			set
			{
				_dataObject["LandingIndex"] = value;
			}
		}

		public virtual int ElevatorObjectID
		{
			get
			{
				object obj = _dataObject["ElevatorObjectID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["ElevatorObjectID"] = value;
				// GetEsName is computed from ElevatorObjectID, so its change is announced here
				// rather than by a setter of its own.
				base.NotifyPropertyChanged("GetEsName");
			}
		}

		public virtual Guid DeviceGUID
		{
			get
			{
				object obj = _dataObject["DeviceGUID"];
				if (obj == null)
				{
					return new Guid("00000000000000000000000000000000");
				}
				return (Guid)obj;
			}
			set
			{
				_dataObject["DeviceGUID"] = value;
			}
		}

		[ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
		public override string Device
		{
			get
			{
				return base.Device;
			}
		}

		public virtual Definitions.FloorStatus FloorStatus
		{
			get
			{
				object obj = _dataObject["FloorStatus"];
				if (obj == null)
				{
					// A missing status reads as Normal; the setter stores the plain int value
					// rather than the enum.
					return Definitions.FloorStatus.Normal;
				}
				return (Definitions.FloorStatus)obj;
			}
			set
			{
				_dataObject["FloorStatus"] = (int)value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
		public string DisplayFloorStatus
		{
			get
			{
				// Builds the resource key from the enum name; for example, FloorStatus Normal
				// looks up "FloorStatus_Normal".
				return ManagedResources.FindResourceString("FloorStatus_" + FloorStatus.ToString());
			}
			// Assignments are ignored, and the text always follows FloorStatus.
			set
			{
			}
		}

		public virtual Guid GUID
		{
			get
			{
				object obj = _dataObject["GUID"];
				if (obj == null)
				{
					return Guid.Empty;
				}
				return (Guid)obj;
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}

		public string GetEsName
		{
			get
			{
				// Looks up the name by the VeldadexES type name and ElevatorObjectID; an unset ID
				// is passed on as int.MinValue.
				return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", ElevatorObjectID);
			}
			set
			{
			}
		}
	}
}
