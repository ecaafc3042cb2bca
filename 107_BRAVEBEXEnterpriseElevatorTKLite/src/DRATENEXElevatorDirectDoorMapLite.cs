/*
 * Holds one door-to-floor mapping for an elevator direct call. The ID properties read named keys
 * from the inherited _dataObject and return int.MinValue when a key is absent, while SourceSide
 * defaults to SIDE_NONE and GUID to Guid.Empty. The Standard and TD flags are plain instance
 * fields, so they live only on this object and are never read from or written to the data object.
 * PersonnelGroupName is computed through a name lookup on each read.
 */
using System;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
	/// <summary>
	/// Purpose: Represent the lite object of the ESElevatorDirectDoorMapLite
	/// </summary>
	public class DRATENEXElevatorDirectDoorMapLite : DsoLiteBase
	{
		/// <summary>
		/// The parameterless and dso-only constructors bind to the DRATENEXElevatorDirectDoorMap
		/// type name, while the string overloads take a caller-chosen one.
		/// </summary>
		public DRATENEXElevatorDirectDoorMapLite()
			: base("BRAVEBEX.Enterprise.Common.IxteRex.DRATENEXElevatorDirectDoorMap")
		{}

		public DRATENEXElevatorDirectDoorMapLite(CoreDSO dso)
			: base(dso, "BRAVEBEX.Enterprise.Common.IxteRex.DRATENEXElevatorDirectDoorMap")
		{}

		public DRATENEXElevatorDirectDoorMapLite(string type)
			: base(type)
		{}

		public DRATENEXElevatorDirectDoorMapLite(CoreDSO dso, string type)
			: base(dso, type)
		{}


		/// <summary>
		/// int.MinValue stands for an absent ID, distinct from a stored 0. DoorID, FloorID and
		/// TerminalID follow the same rule.
		/// </summary>
		public virtual int ElevatorDirectCallObjectID
		{
			get
			{
				object o = _dataObject["ElevatorDirectCallObjectID"];
				if(o == null)
				{
					return int.MinValue;
				}
				else
				{
					return (int)o;
				}
			}
			set
			{
				_dataObject["ElevatorDirectCallObjectID"] = value;
			}
		}

		public virtual int DoorID
		{
			get
			{
				object o = _dataObject["DoorID"];
				if(o == null)
				{
					return int.MinValue;
				}
				else
				{
					return (int)o;
				}
			}
			set
			{
				_dataObject["DoorID"] = value;
			}
		}

		/// <summary>
		/// Resolves the name of a Group object using DoorID as the ID. The setter discards any
		/// assigned value.
		/// </summary>
		public string PersonnelGroupName
		{
			get
			{
				return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.Group", this.DoorID);
			}
			set
			{
			}
		}

		public virtual int FloorID
		{
			get
			{
				object o = _dataObject["FloorID"];
				if(o == null)
				{
					return int.MinValue;
				}
				else
				{
					return (int)o;
				}
			}
			set
			{
				_dataObject["FloorID"] = value;
			}
		}

		public virtual int TerminalID
		{
			get
			{
				object o = _dataObject["TerminalID"];
				if(o == null)
				{
					return int.MinValue;
				}
				else
				{
					return (int)o;
				}
			}
			set
			{
				_dataObject["TerminalID"] = value;
			}
		}

		/// <summary>
		/// An absent value reads as SIDE_NONE. A stored value of an incompatible type makes the
		/// cast throw.
		/// </summary>
		public virtual Definitions.FloorSide SourceSide
		{
			get
			{
				object o = _dataObject["SourceSide"];
				if(o == null)
				{
					return Definitions.FloorSide.SIDE_NONE;
				}
				else
				{
					return (Definitions.FloorSide)o;
				}
			}
			set
			{
				_dataObject["SourceSide"] = value;
			}
		}

		public virtual Guid GUID
		{
			get
			{
				object o = _dataObject["GUID"];
				if(o == null)
				{
					return Guid.Empty;
				}
				else
				{
					return (Guid)o;
				}
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}

		/// <summary>
		/// These fields back Standard and TD04 through TD80. No constructor sets them, so they
		/// start false on every new instance, including one built from a CoreDSO.
		/// </summary>
		private bool standard;
		private bool td04;
		private bool td08;
		private bool td10;
		private bool td20;
		private bool td40;
		private bool td80;

		public bool Standard
		{
			get
			{
				return standard;
			}
			set
			{
				this.standard = value;
			}
		}

		public bool TD04
		{
			get
			{
				return td04;
			}
			set
			{
				td04 = value;
			}
		}

		public bool TD08
		{
			get
			{
				return td08;
			}
			set
			{
				td08 = value;
			}
		}

		public bool TD10
		{
			get
			{
				return td10;
			}
			set
			{
				td10 = value;
			}
		}

		public bool TD20
		{
			get
			{
				return td20;
			}
			set
			{
				td20 = value;
			}
		}

		public bool TD40
		{
			get
			{
				return td40;
			}
			set
			{
				td40 = value;
			}
		}

		public bool TD80
		{
			get
			{
				return td80;
			}
			set
			{
				td80 = value;
			}
		}

	}
}
