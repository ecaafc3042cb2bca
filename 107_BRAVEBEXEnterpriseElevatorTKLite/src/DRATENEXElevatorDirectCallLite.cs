/*
 * Wraps the data object of an elevator direct-call edge device for the client. Each stored
 * property reads or writes one named key in the inherited _dataObject and substitutes a fixed
 * value when that key holds null. SetCoreDso takes in a data object and then refreshes the related
 * action-source container keyed by this object's GUID. GetEsName turns ElevatorObjectID into a
 * display name, and InternalSave stores nothing and always reports success.
 */
using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// Purpose: Represent the lite object of the ESElevatorDirectCall
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations=true, SupportClassFoldersInDeviceList = true)]

    public class DRATENEXElevatorDirectCallLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Returns true without saving anything or touching errMessage.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// The GUID passed here is this class's own GUID property, read from the GUID key after the
        /// base call has run.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
            AccessMisc.UpdateLiteContainer(this, new Dictionary<Type, string> { { typeof(ActionSourceLite), "SourceGUID=?" } }, GUID);
        }
        /// <summary>
        /// The parameterless and dso-only constructors fix the type name to
        /// BelreRenLiteType.UserTypeFullName, while the string overloads pass a caller-chosen name
        /// to the base.
        /// </summary>
        public DRATENEXElevatorDirectCallLite()
            : base(BelreRenLiteType.UserTypeFullName) 
        {}

        public DRATENEXElevatorDirectCallLite(CoreDSO dso)
            : base(dso, BelreRenLiteType.UserTypeFullName) 
        {
        }

        public DRATENEXElevatorDirectCallLite(string type)
            : base(type)
        {}

        public DRATENEXElevatorDirectCallLite(CoreDSO dso, string type)
            : base(dso, type)
        {}

        public virtual Guid ElevatorGUID
        {
            get
            {
                object o = _dataObject["ElevatorGUID"];
                // A missing value yields a fixed Guid. Any stored value that is not a boxed Guid
                // makes the unboxing cast throw.
                if(o == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                else
                {
                    return (Guid)o;
                }
            }
            set
            {
                _dataObject["ElevatorGUID"] = value;
                // Asks bound views to re-read GetEsName after the elevator reference changes.
                NotifyPropertyChanged("GetEsName");
            }
        }

        public virtual int PersonalGroupID
        {
            get
            {
                object o = _dataObject["PersonalGroupID"];
                // int.MinValue marks an absent ID, so it cannot be confused with a stored 0.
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
                _dataObject["PersonalGroupID"] = value;
            }
        }

        /// <summary>
        /// Follows the same int.MinValue rule as PersonalGroupID. GetEsName passes this value to
        /// the name lookup, so an unset ID is looked up as int.MinValue.
        /// </summary>
        public virtual int ElevatorObjectID
        {
            get
            {
                object o = _dataObject["ElevatorObjectID"];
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
                _dataObject["ElevatorObjectID"] = value;
            }
        }

        /// <summary>
        /// Description and Name are the first two default columns, with Name as the ascending sort
        /// key. Both read as an empty string when unset.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public override string Description
        {
            get
            {
                object o = _dataObject["Description"];
                if(o == null)
                {
                    return "";
                }
                else
                {
                    return (string)o;
                }
            }
            set
            {
                _dataObject["Description"] = value;
            }
        }

        /// <summary>
        /// SetCoreDso reads this property to key the action-source container. It returns Guid.Empty
        /// when the data object holds no GUID.
        /// </summary>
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

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0,
            ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                object o = _dataObject["Name"];
                if(o == null)
                {
                    return "";
                }
                else
                {
                    return (string)o;
                }
            }
            set
            {
                _dataObject["Name"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public string GetEsName
        {
            get
            {
                // Fetches the display name of the elevator object by ElevatorObjectID on every
                // read, so nothing is cached here.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES", this.ElevatorObjectID);
            }
            // Assigned values are discarded, because the name is always recomputed from
            // ElevatorObjectID.
            set
            {
            }
        }
    }
}
