/*
 * Wraps the data object of an elevator register-call edge device for the client. Each stored
 * property reads or writes one named key in the inherited _dataObject, substituting an empty
 * string, int.MinValue, Guid.Empty or a fixed Guid when the key holds null. SetCoreDso takes in a
 * data object and then refreshes the action-source container keyed by GUID. GetEsName derives a
 * display name from ElevatorObjectID, and InternalSave stores nothing and always returns true.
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
    /// Purpose: Represent the lite object of the ESRegisterCall
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations=true, SupportClassFoldersInDeviceList = true)]

    public class DRATENEXRegisterCallObjectLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Reports success without saving anything or changing errMessage.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// The base call runs first, and then this class's own GUID property, read from the GUID
        /// key, keys the ActionSourceLite container with the filter SourceGUID=?.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
            AccessMisc.UpdateLiteContainer(this, new Dictionary<Type, string> { { typeof(ActionSourceLite), "SourceGUID=?" } }, GUID);
        }
        /// <summary>
        /// The parameterless and dso-only constructors fix the type name to
        /// BelreRenLiteType.RegisterCallFullName, while the string overloads pass a caller-chosen
        /// name to the base.
        /// </summary>
        public DRATENEXRegisterCallObjectLite() 
            : base(BelreRenLiteType.RegisterCallFullName) 
        { }

        public DRATENEXRegisterCallObjectLite(CoreDSO dso) 
            : base(dso, BelreRenLiteType.RegisterCallFullName)
        {
        }

        public DRATENEXRegisterCallObjectLite(string type)
            : base(type)
        {}

        public DRATENEXRegisterCallObjectLite(CoreDSO dso, string type)
            : base(dso, type)
        {}

        public virtual Guid ElevatorGUID
        {
            get
            {
                object o = _dataObject["ElevatorGUID"];
                // A missing value yields a fixed Guid. A stored value that is not a boxed Guid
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
                // Prompts bound views to re-read GetEsName after the elevator reference changes.
                NotifyPropertyChanged("GetEsName");
            }
        }

        /// <summary>
        /// Returns int.MinValue when unset, so an absent ID is distinct from 0. That value then
        /// reaches the name lookup in GetEsName.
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
        /// Shown as the second default column after Name. A missing description reads as an empty
        /// string.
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
        /// SetCoreDso reads this to key the action-source container. It returns Guid.Empty when the
        /// data object has no GUID.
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

        /// <summary>
        /// Name is the first default column and the ascending sort key, and an unset value reads as
        /// an empty string.
        /// </summary>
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
                // Looks up the elevator object's display name by ElevatorObjectID each time it is
                // read.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES", this.ElevatorObjectID);
            }
            // Ignores assigned values, because the name is always derived from ElevatorObjectID.
            set
            {
            }
        }
    }
}
