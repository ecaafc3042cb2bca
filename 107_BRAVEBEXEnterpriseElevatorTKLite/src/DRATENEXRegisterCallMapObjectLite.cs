/*
 * Holds one register-call mapping entry. Each value is read from a named key of the inherited
 * _dataObject, with a default for that property when the key is missing. DoorID feeds the computed
 * DoorName, and its setter raises a change notice for that name.
 */
using System;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
	public class DRATENEXRegisterCallMapObjectLite : DsoLiteBase
	{
        public DRATENEXRegisterCallMapObjectLite()
            : base("BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKRegisterCallMapObject")
		{}

        public DRATENEXRegisterCallMapObjectLite(CoreDSO dso)
            : base(dso, "BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKRegisterCallMapObject")
		{}

        public DRATENEXRegisterCallMapObjectLite(string type)
			: base(type)
		{}

        public DRATENEXRegisterCallMapObjectLite(CoreDSO dso, string type)
			: base(dso, type)
		{}


		/// <summary>
		/// int.MinValue marks an absent register-call ID, and DoorID follows the same rule.
		/// </summary>
		public virtual int ElevatorRegisterCallObjectID
		{
			get
			{
				object o = _dataObject["ElevatorRegisterCallObjectID"];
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
				_dataObject["ElevatorRegisterCallObjectID"] = value;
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
				NotifyPropertyChanged("DoorName");
			}
		}

		public virtual int FloorID
		{
			get
			{
				object o = _dataObject["FloorID"];
				// Unlike the ID properties above, FloorID and TerminalID fall back to 0 through
				// Utility.ConvertToType.
				return Utility.ConvertToType(o, 0);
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
				return Utility.ConvertToType(o, 0);
			}
			set
			{
				_dataObject["TerminalID"] = value;
			}
		}

		public virtual RegisterCallFloorSide SourceSide
		{
			get
			{
				object o = _dataObject["SourceSide"];
				if(o == null)
				{
                    // An unset side reads as FRONT, so an absent value and an explicit front side
                    // look the same to callers.
                    return RegisterCallFloorSide.FRONT;
				}
				else
				{
                    return (RegisterCallFloorSide)o;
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

        public string DoorName
        {
            get
            {
                // Fetches the name of the door object whose ID is DoorID on every read. Assigned
                // values are dropped.
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Door", this.DoorID);
            }
            set
            {
            }
        }
	}
}
