/*
 * Wraps an AlarmFilterMapping data object that pairs an alarm filter ID with a device ID, exposing
 * both as int properties over the inherited _dataObject store. Getters return 0 when a key is
 * absent, and setters write values straight through. Saving reports success without writing
 * anything.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects
{
    [ClientDisplay(DisplayInDynamicView = false, ReadOnly = true, DisplayInDefaultDynamicView = false, ShowInMaps = false)]
    public class AlarmFilterMappingLite : DsoLiteBase
    {
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// Stores an Enabled value of false in the new data object. The CoreDSO constructor below
        /// leaves wrapped data untouched.
        /// </summary>
        public AlarmFilterMappingLite()
            : base("BRAVEBEX.Enterprise.Common.AlarmFWObjects.AlarmFilterMapping")
        {
            _dataObject["Enabled"] = false;
        }
        public AlarmFilterMappingLite(CoreDSO dataObject)
            : base(dataObject, "BRAVEBEX.Enterprise.Common.AlarmFWObjects.AlarmFilterMapping")
        {
        }

        public AlarmFilterMappingLite(string type) : base(type) { }
        public AlarmFilterMappingLite(CoreDSO dataObject, string type) : base(dataObject, type) { }

        // filter id
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public int AlarmFilterID
        {
            get
            {
                object alarmFilterID = _dataObject["AlarmFilterID"];
                if (alarmFilterID == null)
                {
                    // Absent IDs read as 0 here, not -1 as in AlarmFilterLite.ObjectID and
                    // AlarmTypeLite.AlarmFilterID, so callers testing for a missing value must
                    // compare against 0 for this class.
                    return 0;

                }

                return (int)alarmFilterID;
            }
            set
            {
                _dataObject["AlarmFilterID"] = value;
            }
        }

        // deviceID
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public int DeviceID
        {
            get
            {
                object deviceID = _dataObject["DeviceID"];
                if (deviceID == null)
                {
                    return 0;

                }

                // Unboxing requires a stored int; any other boxed type throws
                // InvalidCastException.
                return (int)deviceID;
            }
            set
            {
                _dataObject["DeviceID"] = value;
            }
        }

    }
}
