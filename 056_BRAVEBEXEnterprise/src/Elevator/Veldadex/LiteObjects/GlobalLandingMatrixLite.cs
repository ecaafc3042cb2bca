/*
 * Wraps a global landing matrix record as a read-only, display-only lite object whose properties
 * read and write columns of the shared _dataObject bag. Loading goes through SetCoreDso, which
 * first lets the base class take the data object and then has UpdateLiteContainer fill child
 * ActionSourceLite entries filtered by SourceGUID, bound to this object's GUID. Getters fall back
 * on null, int.MinValue or an empty string when a column is missing, and InternalSave reports
 * success without writing anything.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	[ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, ExcludeFromDeviceList = true)]
	public class GlobalLandingMatrixLite : CoreDeviceLite
	{
		/// <summary>
		/// Returns true without touching the data object, so a save of this type always counts as
		/// successful.
		/// </summary>
		public override bool InternalSave(ref string errMessage)
		{
			return true;
		}

		public override void SetCoreDso(CoreDSO dso)
		{
			// The base class takes the new data object before the child lookup below reads GUID
			// for its filter argument.
			base.SetCoreDso(dso);
			System.Collections.Generic.Dictionary<Type, string> childrenWithFilters = new System.Collections.Generic.Dictionary<Type, string>
			{
				{ typeof(TORLEVO.Enterprise.Client.Core.Objects.ActionSourceLite), "SourceGUID=?" }
			};
			// The single ? in "SourceGUID=?" pairs with the one-element argument array that holds
			// this object's GUID.
			LanneDex.NextGen.AccessMisc.AccessMisc.UpdateLiteContainer(this, childrenWithFilters, new object[]
			{
				GUID
			});
		}

		/// <summary>
		/// The parameterless and dso-only constructors fix the type name to
		/// VeldadexLiteType.GlmTypeFullName, while the string overloads let a caller supply
		/// another.
		/// </summary>
		public GlobalLandingMatrixLite() : base(VeldadexLiteType.GlmTypeFullName)
		{  
		}

		public GlobalLandingMatrixLite(CoreDSO dso) : base(dso, VeldadexLiteType.GlmTypeFullName)
		{
		}

		public GlobalLandingMatrixLite(string type) : base(type)
		{  
		}

		public GlobalLandingMatrixLite(CoreDSO dso, string type) : base(dso, type)
		{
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

		/// <summary>
		/// Only this setter raises NotifyPropertyChanged; changes to FolderID, Name or Description
		/// are not announced.
		/// </summary>
		public virtual object LandingMatrixValues
		{
			get
			{
				object obj = _dataObject["LandingMatrixValues"];
				if (obj == null)
				{
					return null;
				}
				return obj;
			}
			set
			{
				_dataObject["LandingMatrixValues"] = value;
				base.NotifyPropertyChanged("LandingMatrixValues");
			}
		}

		public virtual int FolderID
		{
			get
			{
				// A missing column yields int.MinValue, and a stored value that is not a boxed int
				// makes the cast throw.
				object obj = _dataObject["FolderID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["FolderID"] = value;
			}
		}
		public override Guid GUID
		{
			get
			{
				return base.GUID;
			}
			set
			{
				base.GUID = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override string Name
		{
			get
			{
				object obj = _dataObject["Name"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				_dataObject["Name"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override string Description
		{
			get
			{
				object obj = _dataObject["Description"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				_dataObject["Description"] = value;
			}
		}

		public override int PartitionID
		{
			get
			{
				return base.PartitionID;
			}
			set
			{
				base.PartitionID = value;
			}
		}
	}
}
