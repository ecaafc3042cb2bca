/*
 * Wraps an AlarmType data object that links an alarm number and its description text to an alarm
 * filter through AlarmFilterID. Each property reads its key from the inherited _dataObject store.
 * A missing ID or alarm returns -1, and a missing description returns an empty string. Setters
 * write values straight back, and saving reports success without persisting anything.
 */
using System;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects
{
    [ClientDisplay(DisplayInDynamicView = false, ReadOnly = true, DisplayInDefaultDynamicView = false, ShowInMaps = false)]
    public class AlarmTypeLite : DsoLiteBase
    {
        /// <summary>
        /// Always returns true and leaves errMessage unchanged.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// Uses the fixed AlarmType type name and stores Enabled as false; the overloads below
        /// accept a caller-supplied type name instead.
        /// </summary>
        public AlarmTypeLite()
            : base("BRAVEBEX.Enterprise.Common.AlarmFWObjects.AlarmType")
        {
            _dataObject["Enabled"] = false;
        }
        public AlarmTypeLite(CoreDSO dataObject)
           : base(dataObject, "BRAVEBEX.Enterprise.Common.AlarmFWObjects.AlarmType")
        {
        }

        public AlarmTypeLite(string type) : base(type) { }
        public AlarmTypeLite(CoreDSO dataObject, string type) : base(dataObject, type) { }


        // filter id
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual int AlarmFilterID
        {
            get
            {
                object filterID = _dataObject["AlarmFilterID"];
                if (filterID == null)
                {
                    // -1 marks a missing filter reference; AlarmFilterMappingLite uses 0 for the
                    // same key.
                    return -1;
                }

                return (int)filterID;
            }
            set
            {
                _dataObject["AlarmFilterID"] = value;
            }
        }

        // alarm
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public int Alarm
        {
            get
            {
                object alarm = _dataObject["Alarm"];
                if (alarm == null)
                {
                    // A missing alarm number also reads as -1, so it cannot be told apart from a
                    // stored value of -1.
                    return -1;
                }

                return (int)alarm;
            }
            set
            {
                _dataObject["Alarm"] = value;
            }
        }

        // alarm description string
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 3, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public string AlarmDescription
        {
            get
            {
                object desc = _dataObject["AlarmDescription"];
                if (desc == null)
                {
                    return String.Empty;

                }

                // ToString turns any stored value into text, so a non-string description is
                // converted rather than causing a cast failure.
                return desc.ToString();
            }
            set
            {
                _dataObject["AlarmDescription"] = value;
            }
        }

    }
}
