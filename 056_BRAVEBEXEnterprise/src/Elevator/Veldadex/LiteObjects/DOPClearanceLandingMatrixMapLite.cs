/*
 * Represents one map entry holding a DOP clearance landing matrix object ID, a landing matrix ID,
 * a call type, a priority and a lift selection, all in the inherited _dataObject store. The
 * integer getters turn an absent entry into int.MinValue, either by a null check or through
 * Utility.ConvertToType. Lifts is passed through as a raw object. SelectedItems is the one member
 * held in a private field instead, and LandingMatrixName is recomputed from LandingMatrixID on
 * each read.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;

using JALBERIO.Unified.Client.Core.Misc;

using LanneDex.CrossFire.Common.DataServiceLayer;

#endregion

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    /// <summary>
    /// Description of a dop clearance landing matrix map lite class.
    /// </summary>
    public class DopClearanceLandingMatrixMapLite : DsoLiteBase
    {
        /// <summary>
        /// Kept outside _dataObject: these properties neither read it from nor write it to the data
        /// store, it raises no change notice, and it stays null until assigned.
        /// </summary>
        private ObservableCollection<string> _selectedItems;

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixMapLite class.
        /// </summary>
        public DopClearanceLandingMatrixMapLite()
            : base("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPClearanceLandingMatrixMap")
        {
        }

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixMapLite class.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        public DopClearanceLandingMatrixMapLite(CoreDSO dso)
            : base(dso, "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPClearanceLandingMatrixMap")
        {
        }

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixMapLite class.
        /// </summary>
        /// <param name="type">Type of the full class to instantiate.</param>
        public DopClearanceLandingMatrixMapLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DOPClearanceLandingMatrixMapLite class.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        /// <param name="type">Type of the full class to instantiate.</param>
        public DopClearanceLandingMatrixMapLite(CoreDSO dso, string type)
            : base(dso, type)
        {
        }
        
        public virtual int DOPClearanceLandingMatrixObjectID
        {
            get
            {
                object o = _dataObject["DOPClearanceLandingMatrixObjectID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["DOPClearanceLandingMatrixObjectID"] = value;
            }
        }

        public virtual int CallType
        {
            get
            {
                // ConvertToType gives int.MinValue when there is no CallType entry and otherwise
                // unboxes; a stored value of another type throws.
                return Utility.ConvertToType(_dataObject["CallType"], int.MinValue);
            }
            set
            {
                _dataObject["CallType"] = value;
            }
        }

        public virtual object Lifts
        {
            get
            {
                // Returned exactly as stored, without a cast; an absent entry gives null.
                object o = _dataObject["Lifts"];
                if (null == o)
                {
                    return null;
                }
                return o;
            }
            set
            {
                _dataObject["Lifts"] = value;
            }
        }

        public ObservableCollection<string> SelectedItems
        {
            get
            {
                // Plain field access: the caller gets the same collection instance, so changes to
                // its items show up here.
                return _selectedItems;
            }
            set
            {
                _selectedItems = value;
            }
        }

        public virtual int LandingMatrixID
        {
            get
            {
                object o = _dataObject["LandingMatrixID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["LandingMatrixID"] = value;
                // LandingMatrixName is derived from this ID and has an empty setter, so this
                // notice is what refreshes it.
                NotifyPropertyChanged("LandingMatrixName");
            }
        }

        public virtual int Priority
        {
            get
            {
                // An absent priority reads as int.MinValue, the lowest int, so any stored priority
                // compares greater than an unset one.
                return Utility.ConvertToType(_dataObject["Priority"], int.MinValue);
            }
            set
            {
                _dataObject["Priority"] = value;
            }
        }

        public virtual Guid GUID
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

        public string LandingMatrixName
        {
            get
            {
                // Uses the VeldadexESDefaultLandingMatrix type name; while LandingMatrixID is
                // unset it passes int.MinValue.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDefaultLandingMatrix", LandingMatrixID);
            }
            set
            {
                //intentionally blank
            }
        }
    }
}
