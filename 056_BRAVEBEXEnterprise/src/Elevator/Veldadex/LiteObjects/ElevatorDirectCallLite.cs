using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	/// <summary>
	/// Lite object for BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESElevatorDirectCallItem DSO
	/// </summary>
	[ClientDisplayAttribute(DisplayInDynamicView = true,
		ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, SupportClassFoldersInDeviceList = true)]
	public class ElevatorDirectCallLite : CoreEdgeDeviceLite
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
		/// Override the SetCoreDso method to actually analyze the associations
		/// between the ActionSourceLite and the ElevatorDirect
		/// </summary>
		/// <param name="dso"></param>
		public override void SetCoreDso(CoreDSO dso)
		{
			// The base call must run first, because GUID below is read from the newly set DSO.
			base.SetCoreDso(dso);

			Dictionary<Type, string> defConds = new Dictionary<Type, string>();
			// The "?" placeholder is filled, in order, from the argument array passed to
			// UpdateLiteContainer.
			defConds.Add(typeof(ActionSourceLite), "SourceGUID=?");

			// Linked ActionSourceLite objects are loaded by matching their SourceGUID to this
			// object's GUID. If GUID is missing, the query uses the all-zero Guid.
			LanneDex.NextGen.AccessMisc.AccessMisc.UpdateLiteContainer(this, defConds, new object[] { this.GUID });
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public ElevatorDirectCallLite()
			: base(VeldadexLiteType.RcgifTypeFullName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		public ElevatorDirectCallLite(CoreDSO dso) :
			base(dso, VeldadexLiteType.RcgifTypeFullName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">DataObject type</param>
		public ElevatorDirectCallLite(string type) :
			base(type)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		/// <param name="type">DataObject type</param>
		public ElevatorDirectCallLite(CoreDSO dso, string type) :
			base(dso, type)
		{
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
		/// Accessor property for PersonalGroupID
		/// </summary>
		public virtual System.Int32 PersonalGroupID
		{
			get
			{
				object val = _dataObject["PersonalGroupID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				// VipGroupName is resolved from this ID, so a change is raised for it.
				_dataObject["PersonalGroupID"] = value;
				NotifyPropertyChanged("VipGroupName");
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
		/// Accessor property for Name
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true,
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0,
			ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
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
		/// PartitionID extended property
		/// </summary>
		public virtual Int32 PartitionID
		{
			get
			{
				object val = _dataObject["PartitionID"];
				// A missing partition reads as int.MinValue.
				return (val == null ? int.MinValue : (int)val);
			}
			set
			{
				_dataObject["PartitionID"] = value;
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
				return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", this.ElevatorGUID);
			}
			set
			{
				//no need to implement set.
				//this is read-only.
			}
		}

		/// <summary>
		/// Accessor property for VipGroupName
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true,
			DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
		public string VipGroupName
		{
			get
			{
				// The group name is looked up by PersonalGroupID; the int.MinValue default matches
				// no group.
				return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.Group", this.PersonalGroupID);
			}
			set
			{
				//no need to implement set.
				//this is read-only.
			}
		}
	}
}
