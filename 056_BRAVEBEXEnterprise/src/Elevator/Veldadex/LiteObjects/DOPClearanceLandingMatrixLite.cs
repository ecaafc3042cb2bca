/*
 * Holds one DOP clearance landing matrix record as a read-only client row over the inherited
 * _dataObject store. Besides name and clearance it keeps a home floor, a floor side and an RCGIF
 * call type. Each property maps one key and returns a fixed default when the entry is absent:
 * int.MinValue for ClearanceIndex and ElevatorObjectID, 0 for HomeFloor, 0x14 for RCGIFCallType
 * and FloorSide.FRONT for HomeFloorSide. ClearanceName and GetEsName are recomputed through
 * GuiStaticLibrary.GetNameOfObject on each read. SetCoreDso registers an ActionSourceLite
 * association for the object's GUID after the base call.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.AccessMisc;
using LanneDex.NextGen.Common.SecurityObjects;

#endregion

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    #region Enumeration

    /// <summary>
    /// Floor Side for the home floor
    /// </summary>
    public enum FloorSide
    {
        /// <summary>
        /// The explicit numbers matter because HomeFloorSide casts the stored value straight to
        /// this enum: if it is kept as its number, 1 reads as REAR, and renumbering would change
        /// how saved values read.
        /// </summary>
        FRONT = 0,
        REAR = 1
    }
#endregion

    [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, ExcludeFromDeviceList = true)]
    public class DopClearanceLandingMatrixLite : CoreDeviceLite
    {
        /// <summary>
        /// Returns success and leaves errMessage untouched; nothing is validated, so even an unset
        /// HomeFloor or ClearanceIndex passes.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Set data service object:
        /// 1. set the Dictionary of Association, to associate the ActionSourceLite with this object.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        public override void SetCoreDso(CoreDSO dso)
        {
            // GUID is read only after the base call returns, so the association is built for the
            // GUID present once dso has been handed to the base.
            base.SetCoreDso(dso);
            Dictionary<Type, string> associationDict = new Dictionary<Type, string>
                {
                    { typeof(ActionSourceLite), "SourceGUID=?" }                    
                };
            AccessMisc.UpdateLiteContainer(this, associationDict, GUID);
        }

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixLite class.
        /// </summary>
        public DopClearanceLandingMatrixLite()
            : base(VeldadexLiteType.DopClmTypeFullName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixLite class.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        public DopClearanceLandingMatrixLite(CoreDSO dso)
            : base(dso, VeldadexLiteType.DopClmTypeFullName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixLite class.
        /// </summary>
        /// <param name="type">Type of the full class to instantiate.</param>
        public DopClearanceLandingMatrixLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixLite class.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        /// <param name="type">Type of the full class to instantiate.</param>
        public DopClearanceLandingMatrixLite(CoreDSO dso, string type)
            : base(dso, type)
        {
        }

        // Editable.
        /// <summary>
        /// Property represented the clearance for floors that is shown on the kiosk/DOP.
        /// </summary>
        public virtual int ClearanceIndex
        {
            get
            {
                // int.MinValue marks no clearance, so index 0 stays usable as a real value;
                // ClearanceName then calls GetNameOfObject with int.MinValue.
                object o = _dataObject["ClearanceIndex"];
                if (null == o)
                {
                    return int.MinValue;
                }

                return (int)o;
            }
            set
            {
                _dataObject["ClearanceIndex"] = value;
                // ClearanceName reads this index and ignores assignments, so this notice is what
                // refreshes it in bound views.
                NotifyPropertyChanged("ClearanceName");
            }
        }

        /// <summary>
        /// The elevator GUID.
        /// </summary>
        public virtual Guid ElevatorGUID
        {
            get
            {
                object o = _dataObject["ElevatorGUID"];
                if (null == o)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }

            set
            {
                _dataObject["ElevatorGUID"] = value;
                // Same pattern for GetEsName, which derives from ElevatorGUID.
                NotifyPropertyChanged("GetEsName");
            }
        }

        /// <summary>
        /// Get/set home floor number.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int HomeFloor
        {
            get
            {
                object o = _dataObject["HomeFloor"];
                if (null == o)
                {
                    // Unlike the IDs, an unset HomeFloor reads as 0, so a missing entry and an
                    // explicit floor 0 look the same to callers.
                    return 0;
                }
                return (int)o;
            }

            set
            {
                _dataObject["HomeFloor"] = value;
            }
        }

        /// <summary>
        /// Get/set RCGIF call type
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int RCGIFCallType
        {
            get
            {
                object o = _dataObject["RCGIFCallType"];
                if (null == o)
                {
                    // An absent call type reads as the fixed value 0x14 rather than int.MinValue;
                    // a stored value must be a boxed int.
                    return 0x14;
                }
                return (int)o;
            }

            set
            {
                _dataObject["RCGIFCallType"] = value;
            }
        }



        /// <summary>
        /// Get/set ElevatorID.
        /// </summary>
        public virtual int ElevatorObjectID
        {
            get
            {
                object o = _dataObject["ElevatorObjectID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }

            set
            {
                _dataObject["ElevatorObjectID"] = value;
            }
        }
        /// <summary>
        /// Get/set HomeFloorSide.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual FloorSide HomeFloorSide
        {
            get
            {
                object o = _dataObject["HomeFloorSide"];
                if (null == o)
                {
                    // An unset side reads as FRONT, the 0 member, so absent and explicitly front
                    // cannot be told apart.
                    return FloorSide.FRONT;
                }
                // The cast accepts a boxed FloorSide or a boxed int, since unboxing to an enum
                // allows its underlying type; any other type throws.
                return (FloorSide)o;
            }

            set
            {
                _dataObject["HomeFloorSide"] = value;
            }
        }

        public override Guid GUID
        {
            get
            {
                object o = _dataObject["GUID"];
                if (null == o)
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

        /// <summary>
        /// Name of the object.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                // An absent name gives a non-null default text; a stored non-string value throws
                // on the cast.
                object o = _dataObject["Name"];
                if (null == o)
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

        /// <summary>
        /// Description of the object.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public override string Description
        {
            get
            {
                object o = _dataObject["Description"];
                if (null == o)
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

        public virtual bool Template
        {
            get
            {
                object o = _dataObject["Template"];
                if (null == o)
                {
                    return false;
                }
                return (bool)o;
            }
            set
            {
                _dataObject["Template"] = value;
            }
        }

        /// <summary>
        /// Default view column order: Name 0, Description 1, GetEsName 2, ClearanceName 3,
        /// HomeFloor 5, HomeFloorSide 6, RCGIFCallType 7.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public string ClearanceName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Clearance", ClearanceIndex);
            }
            // Assignments are dropped; the displayed text always comes from ClearanceIndex.
            set
            {
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public string GetEsName
        {
            get
            {
                // Resolved on each read from ElevatorGUID with the VeldadexES type name; an unset
                // GUID passes the fixed default GUID.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", ElevatorGUID);
            }
            set
            {
            }
        }
    }
}
