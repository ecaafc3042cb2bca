/*
 * Wraps a clearance landing matrix record as a read-only client row. Each property reads or writes
 * one named entry of the inherited _dataObject store and swaps a missing entry for a fixed
 * default, such as int.MinValue for IDs and false for Template. ClearanceName and GetEsName hold
 * nothing of their own: on each read they pass ClearanceIndex or ElevatorGUID to
 * GuiStaticLibrary.GetNameOfObject. SetCoreDso reads GUID after the base call and registers an
 * ActionSourceLite association for it.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using TORLEVO.Enterprise.Client.Core.Objects;

using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using LanneDex.NextGen.Common.SecurityObjects;

#endregion

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, ExcludeFromDeviceList = true)]
    public class ClearanceLandingMatrixLite : CoreDeviceLite
    {
        /// <summary>
        /// Reports success without writing anything or setting errMessage, so a caller checking the
        /// result sees success whatever _dataObject holds.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// The base call runs first and GUID is read only afterwards, so the GUID handed on is the
        /// one present once the base has taken dso; swapping the two steps would read GUID
        /// beforehand.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
            // Maps ActionSourceLite to the text SourceGUID=?; UpdateLiteContainer gets this map
            // together with this object's GUID.
            Dictionary<Type, string> associationDict = new Dictionary<Type, string>
                {
                    { typeof(ActionSourceLite), "SourceGUID=?" }
                };
            AccessMisc.UpdateLiteContainer(this, associationDict, GUID);
        }

        /// <summary>
        /// The parameterless and dso constructors fix the type name to
        /// VeldadexLiteType.CopClmTypeFullName; the string overloads below let a caller pass
        /// another type name.
        /// </summary>
        public ClearanceLandingMatrixLite()
            : base(VeldadexLiteType.CopClmTypeFullName)
        {
        }

        public ClearanceLandingMatrixLite(CoreDSO dso)
            : base(dso, VeldadexLiteType.CopClmTypeFullName)
        {
        }

        public ClearanceLandingMatrixLite(string type)
            : base(type)
        {
        }

        public ClearanceLandingMatrixLite(CoreDSO dso, string type)
            : base(dso, type)
        {
        }

        public virtual int ClearanceIndex
        {
            get
            {
                // An unset index reads as int.MinValue rather than 0, so a stored index of 0 stays
                // distinct from no value; a stored value must be a boxed int or the unboxing cast
                // throws.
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
                // ClearanceName is computed from this index and its own setter does nothing, so
                // this notice is what makes bound views re-read it.
                NotifyPropertyChanged("ClearanceName");
            }
        }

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

        public virtual Guid ElevatorGUID
        {
            get
            {
                object o = _dataObject["ElevatorGUID"];
                if (null == o)
                {
                    // With no ElevatorGUID entry the getter returns a fixed default GUID instead
                    // of attempting the unboxing cast on null.
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["ElevatorGUID"] = value;
            }
        }

        public virtual object LandingMatrixValues
        {
            get
            {
                // Returned exactly as stored, with no cast; callers decide the type, and an absent
                // entry comes back as null.
                object o = _dataObject["LandingMatrixValues"];
                if (null == o)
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

        // Editable.
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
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
        /// Default view column order comes from DefaultDynamicViewDisplayIndex: Name 0, Description
        /// 1, GetEsName 2, ClearanceName 3, with Name also the first ascending sort key.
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

        /// <summary>
        /// Partition ID can be 0, which mean the object belong to no partition. So here we used int.MinValue
        /// </summary>
        public override int PartitionID
        {
            get
            {
                object o = _dataObject["PartitionID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["PartitionID"] = value;
            }
        }


        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public string ClearanceName
        {
            get
            {
                // Passes ClearanceIndex to GetNameOfObject with the clearance type name on every
                // read; while the index is unset that means passing int.MinValue.
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Clearance", ClearanceIndex);
            }
            // Assignments are accepted and dropped; the value always comes from ClearanceIndex.
            set
            {
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public string GetEsName
        {
            get
            {
                // Resolved from ElevatorGUID on each read; nothing is cached, so the result
                // follows whatever ElevatorGUID holds at that moment.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", ElevatorGUID);
            }
            set
            {                
            }
        }
    }
}
