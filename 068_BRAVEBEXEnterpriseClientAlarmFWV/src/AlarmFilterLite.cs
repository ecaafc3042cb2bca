/*
 * Wraps a CCureAlarmFilter data object as a client-side lite object, exposing each named field of
 * the inherited _dataObject store as a typed property. Each getter reads its key and substitutes a
 * default when the stored value is null, so a new or partly filled object still yields usable
 * values. Setters write the value back under the same key. Saving reports success without writing
 * anything, and the ClientDisplay attributes describe how the class and each field appear in
 * views.
 */
using System;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects
{
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true)]
    public class AlarmFilterLite : DsoLiteBase
    {
        /// <summary>
        /// Returns true unconditionally and leaves errMessage as passed in, so callers checking the
        /// result never see a save failure from this class.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Only forwards to the base, so attaching a CoreDSO behaves exactly as in DsoLiteBase.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// Creates an empty filter under the fixed CCureAlarmFilter type name and stores Enabled as
        /// false up front, so that key holds a value instead of relying on the getter's null
        /// fallback.
        /// </summary>
        public AlarmFilterLite()
            : base("BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects.CCureAlarmFilter")
        {
            _dataObject["Enabled"] = false;
        }
        /// <summary>
        /// Wraps an existing data object as it is; unlike the parameterless constructor, Enabled is
        /// not touched.
        /// </summary>
        public AlarmFilterLite(CoreDSO dataObject)
            : base(dataObject, "BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects.CCureAlarmFilter")
        {
        }

        /// <summary>
        /// These overloads let a caller supply a different type name instead of the
        /// CCureAlarmFilter default.
        /// </summary>
        public AlarmFilterLite(string type) : base(type) { }
        public AlarmFilterLite(CoreDSO dataObject, string type) : base(dataObject, type) { }


        //id
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual int ObjectID
        {
            get
            {
                // A null entry yields -1, so a filter whose ObjectID was never stored reads as -1
                // rather than 0.
                object objectID = _dataObject["ObjectID"];
                if (objectID == null)
                {
                    return -1;
                }

                // Unboxing needs a boxed int; a value stored as another numeric type such as long
                // throws InvalidCastException here.
                return (int)objectID;
            }
            set
            {
                _dataObject["ObjectID"] = value;
            }
        }

        //class type
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual Type ClassType
        {
            get
            {
                // There is no null check: a missing entry casts to null, while a value that is not
                // a Type throws. With no setter, ClassType is filled only through the data object.
                object classType = _dataObject["ClassType"];
                return (Type)classType;
            }

        }
        
        //alarm filter type
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false,
          DefaultDynamicViewDisplayIndex = 3, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual String FilterType
        {
            get
            {
                object filterType = _dataObject["FilterType"];
                if (filterType == null)
                {
                    return String.Empty;
                }

                // ToString accepts any stored type, so a non-string value still comes back as
                // text, unlike Name and Description, which cast directly.
                return filterType.ToString();
            }
            set
            {
                _dataObject["FilterType"] = value;
            }
        }

        //name
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true,
          DefaultDynamicViewDisplayIndex = 4, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual String Name
        {
            get
            {
                object name = _dataObject["Name"];
                if (name == null)
                {
                    // A missing name reads as an empty string, never null.
                    return "";
                }
                // A direct cast, so a stored value that is not a string throws instead of being
                // converted.
                return (String)name;
            }
            set
            {
                _dataObject["Name"] = value;
            }
        }

        //description
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true,
          DefaultDynamicViewDisplayIndex = 5, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual String Description
        {
            get
            {
                object description = _dataObject["Description"];
                if (description == null)
                {
                    return "";
                }
                return (String)description;
            }
            set
            {
                _dataObject["Description"] = value;
            }
        }

        //enabled
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true,
          DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual bool Enabled
        {
            get
            {
                // A missing Enabled reads as false; only objects built through the other
                // constructors can lack the key, since the parameterless one stores it.
                object enabled = _dataObject["Enabled"];
                if (enabled == null)
                {
                    return false;
                }
                return (bool)enabled;
            }
            set
            {
                _dataObject["Enabled"] = value;
            }
        }

        //send to db
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true,
          DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual bool SendToDB
        {
            get
            {
                // SendToDB and SendToJournal follow the same rule: absent means false, and a
                // non-bool value throws on unboxing.
                object sendToDB = _dataObject["SendToDB"];
                if (sendToDB == null)
                {
                    return false;
                }
                return (bool)sendToDB;
            }
            set
            {
                _dataObject["SendToDB"] = value;
            }
        }

        //send to journal
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true,
          DefaultDynamicViewDisplayIndex = 8, ColumnSortOrder = ColumnSortOrder.SortedAscending, ColumnSortOrderIndex = 0)]
        public virtual bool SendToJournal
        {
            get
            {
                object sendToJournal = _dataObject["SendToJournal"];
                if (sendToJournal == null)
                {
                    return false;
                }
                return (bool)sendToJournal;
            }
            set
            {
                _dataObject["SendToJournal"] = value;
            }
        }

    }
}
