/*
 * Exposes a read-only, display-oriented view of one clearance landing matrix record held in the
 * inherited _dataObject. Each stored property reads its own key from that object and substitutes a
 * fallback when the key is absent, and each setter writes straight back to the same key.
 * ClearanceName and GetEsName hold nothing themselves: they resolve display names from
 * ClearanceIndex and ElevatorGUID on every read, and the setters of those two source properties
 * raise change notices for the derived names. InternalSave reports success without storing
 * anything, so edits made through this class are not persisted by it.
 */
using System;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, ShowInMaps = false, AllowAssociations = false, DisplayAsFilterInHealthDashboard = false, EnableHealthMonitoring = false, EnableAlertConfiguration = false, ExcludeFromDeviceList = true)]
    public class TelmerioEsDopClearanceLandingMatrixLite : CoreDeviceLite
    {

        /// <summary>
        /// Only support Getting information
        /// </summary>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public override bool InternalSave(ref string errMessage)
        {
            // Returns true with no write and leaves errMessage untouched, so a save through this
            // object succeeds without changing stored data.
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            // Only delegates to the base; no related containers are loaded for this type.
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// Uses TelmerioLiteType.ClmTypeFullName as the type name; the overloads taking a string
        /// let the caller supply a different type name instead.
        /// </summary>
        public TelmerioEsDopClearanceLandingMatrixLite()
            : base(TelmerioLiteType.ClmTypeFullName)
        {

        }


        /// <summary>
        /// Binds an existing data object under the same fixed type name as the parameterless
        /// constructor.
        /// </summary>
        public TelmerioEsDopClearanceLandingMatrixLite(CoreDSO dso)
            : base(dso, TelmerioLiteType.ClmTypeFullName)
        {

        }

        public TelmerioEsDopClearanceLandingMatrixLite(string type)
            : base(type)
        {

        }

        public TelmerioEsDopClearanceLandingMatrixLite(CoreDSO dso, string type)
            : base(dso, type)
        {

        }
        #region Lite properties
        public virtual int ClearanceIndex
        {
            get
            {
                // A missing key reads as Int32.MinValue; a stored value that is not a boxed int
                // makes the unboxing cast throw InvalidCastException.
                object o = _dataObject["ClearanceIndex"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                // ClearanceName is computed from this index, so the change notice for it lets
                // listeners re-read the name after the index moves.
                _dataObject["ClearanceIndex"] = value;
                // also, if we're setting this we probably should refresh the association name too.
                NotifyPropertyChanged("ClearanceName");

            }
        }

        public virtual Guid ElevatorGUID
        {
            get
            {
                object o = _dataObject["ElevatorGUID"];
                if (o == null)
                {
                    // An absent key yields the GUID parsed from this constant, because unboxing a
                    // null to Guid would throw NullReferenceException.
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                // GetEsName looks up its name by this GUID, hence the notice after the write.
                _dataObject["ElevatorGUID"] = value;
                // also, if we're setting this we probably should refresh the association name too.
                NotifyPropertyChanged("GetEsName");

            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true,
            DefaultDynamicViewDisplayIndex = 5, DisplayInDefaultDynamicView = true)]
        public virtual int HomeFloor
        {
            get
            {
                // Unlike the ID properties, a missing HomeFloor reads as 0, so an unset value and
                // a stored floor 0 look the same to callers.
                object o = _dataObject["HomeFloor"];
                if (o == null)
                {
                    return 0;
                }
                return (int)o;
            }
            set
            {
                _dataObject["HomeFloor"] = value;
            }
        }

        public virtual int ElevatorObjectID
        {
            get
            {
                object o = _dataObject["ElevatorObjectID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["ElevatorObjectID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
            DefaultDynamicViewDisplayIndex = 6, DisplayInDefaultDynamicView = true)]
        public virtual Definitions.FloorSide HomeFloorSide
        {
            get
            {
                // A missing side reads as SIDE_NONE; the stored object must be a boxed FloorSide
                // or its underlying integer for the cast to succeed.
                object o = _dataObject["HomeFloorSide"];
                if (o == null)
                {
                    return Definitions.FloorSide.SIDE_NONE;
                }
                return (Definitions.FloorSide)o;
            }
            set
            {
                _dataObject["HomeFloorSide"] = value;
            }
        }

        /// <summary>
        /// The globally (to all instances of this class) unique ID for this object
        /// </summary>
        public override System.Guid GUID
        {
            get
            {
                object o = _dataObject["GUID"];
                if (o == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 0, DisplayInDefaultDynamicView = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                // A missing Name falls back to a literal rather than null, so callers can use the
                // result without a null check.
                object o = _dataObject["Name"];
                if (o == null)
                {
                    return "";
                }
                return (string)o;
            }
            set
            {
                _dataObject["Name"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 1, DisplayInDefaultDynamicView = true)]
        public override string Description
        {
            get
            {
                object o = _dataObject["Description"];
                if (o == null)
                {
                    return "";
                }
                return (string)o;
            }
            set
            {
                _dataObject["Description"] = value;
            }
        }

        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 3, DisplayInDefaultDynamicView = true)]
        public string ClearanceName
        {
            get
            {
                // Recomputed on every read by passing the Clearance type name and ClearanceIndex
                // to GuiStaticLibrary.GetNameOfObject; with no stored index the lookup key is
                // Int32.MinValue.
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Clearance", ClearanceIndex);
            }
            // Assignments are discarded; the value comes from the lookup in the getter.
            set
            {

            }
        }

        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 2, DisplayInDefaultDynamicView = true)]
        public string GetEsName
        {
            get
            {
                // Looks up by ElevatorGUID, so the result follows whatever ElevatorGUID holds,
                // matching the notice raised by that setter; the setter below ignores assignments.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISES", ElevatorGUID);
            }
            set
            {

            }
        }

        public virtual Object LandingMatrixValues
        {
            get
            {
                // Returned as an untyped object with no cast or copy here, so callers must know
                // the stored shape; a missing key gives null.
                object o = _dataObject["LandingMatrixValues"];
                if (o == null)
                {
                    return null;
                }
                return o;
            }
            set
            {
                _dataObject["LandingMatrixValues"] = value;
            }
        }
        #endregion // end of Lite properties
    }
}
