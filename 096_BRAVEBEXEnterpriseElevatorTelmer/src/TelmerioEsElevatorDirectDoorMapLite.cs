/*
 * Maps a direct call record to a door, floor, terminal and source side, each stored by key in the
 * inherited _dataObject with Int32.MinValue, SIDE_NONE or Guid.Empty as the fallback for a missing
 * key. PersonnelGroupName is derived by a name lookup on each read and holds nothing itself. The
 * Standard and TD flags are plain auto-properties with their own backing fields, so they are
 * neither loaded from nor written to the data object.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    public class TelmerioEsElevatorDirectDoorMapLite : DsoLiteBase
    {
        public TelmerioEsElevatorDirectDoorMapLite()
            : base("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESElevatorDirectDoorMap")
        {

        }


        /// <summary>
        /// Binds an existing data object under the fixed direct door map type name; the string
        /// overloads take the type name from the caller.
        /// </summary>
        public TelmerioEsElevatorDirectDoorMapLite(CoreDSO dso)
                : base(dso, "BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESElevatorDirectDoorMap")
        {

        }

        public TelmerioEsElevatorDirectDoorMapLite(string type)
            : base(type)
        {

        }

        public TelmerioEsElevatorDirectDoorMapLite(CoreDSO dso, string type)
            : base(dso, type)
        {

        }

        public virtual int ElevatorDirectCallObjectID
        {
            get
            {
                object o = _dataObject["ElevatorDirectCallObjectID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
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
                // A missing DoorID reads as Int32.MinValue, and that value then becomes the lookup
                // key used by PersonnelGroupName.
                object o = _dataObject["DoorID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["DoorID"] = value;
            }
        }



        public string PersonnelGroupName
        {
            get
            {
                // Passes the Group type name with DoorID to GuiStaticLibrary.GetNameOfObject on
                // every read; assignments through the setter are discarded.
                return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.Group", DoorID);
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
                if (o == null)
                {
                    // FloorID and TerminalID follow the same rule: Int32.MinValue when the key is
                    // missing, and their setters raise no notices.
                    return Int32.MinValue;
                }
                return (int)o;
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
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["TerminalID"] = value;

            }
        }

        public virtual Definitions.FloorSide SourceSide
        {
            get
            {
                object o = _dataObject["SourceSide"];
                if (o == null)
                {
                    return Definitions.FloorSide.SIDE_NONE;
                }
                // The stored object must be a boxed FloorSide or its underlying integer for the
                // cast to succeed.
                return (Definitions.FloorSide)o;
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
                if (o == null)
                {
                    return Guid.Empty;
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }

        /// <summary>
        /// Standard starts true and each TD flag starts false on every new instance, including ones
        /// built from a data object, because these initialisers do not read _dataObject.
        /// </summary>
        public bool Standard { get; set; } = true;

        public bool TD04 { get; set; } = false;

        public bool TD08 { get; set; } = false; 
            

        public bool TD10 { get; set; } = false;


        public bool TD20 { get; set; } = false;
            

        public bool TD40 { get; set; } = false;


        public bool TD80 { get; set; } = false;
    }
}
