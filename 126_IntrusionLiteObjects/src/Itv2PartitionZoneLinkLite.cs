/*
 * Wraps a partition-to-zone link record as a client-side lite object. Every property reads and
 * writes one named key of the `_dataObject` held by `DsoLiteBase`, so the class keeps no state of
 * its own. The four constructors pass the base either the fixed `PartitionZoneLink` type name or a
 * caller-supplied one, with or without an existing `CoreDSO`. When a key is missing, a getter
 * returns a sentinel: a fixed GUID, `int.MinValue` or `String.Empty`. Otherwise it casts the
 * stored object, so a value of another type throws `InvalidCastException`. Setters store the value
 * as given and raise no change notification.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace IntrusionLiteObjects
{
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DescriptionId = "IntrusionLiteObjects.Itv2PartitionZoneLinkLite", NotLoadOnDemand = true)]
    public class Itv2PartitionZoneLinkLite : DsoLiteBase
    {
        /// <summary>
        /// The parameterless form always uses the fixed `PartitionZoneLink` type name. The
        /// overloads taking a string let a caller substitute a different type name for the same
        /// property set.
        /// </summary>
        public Itv2PartitionZoneLinkLite()
            : base("BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionZoneLink")
        {
        }

        /// <summary>
        /// Used from the objectbrowser to create the Link.objects in JCDDCore from the DataObject.
        /// </summary>
        /// <param name="dataObject"></param>
        public Itv2PartitionZoneLinkLite(CoreDSO dataObject)
            : base(dataObject, "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionZoneLink")
        {
        }

        /// <summary>
        /// Use this constructor when creating an empty object
        /// </summary>
        /// <param name="type">Full type name of the located object (LiteObjectTypes.xxx)</param>
        public Itv2PartitionZoneLinkLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Used from the objectbrowser to create the Link.objects in JCDDCore from the DataObject.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="type"></param>
        public Itv2PartitionZoneLinkLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
        }

        /// <summary>
        /// Display indexes run from 1 to 7 in the order the properties are declared. All seven are
        /// user-selectable but hidden from both the dynamic view and the default dynamic view.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1)]
        public virtual Guid GUID
        {
            get
            {
                object o = _dataObject["GUID"];
                // A missing GUID yields the constant parsed from this literal on every read, so
                // two links with no stored GUID compare equal.
                if (o == null) return new Guid("00000000000000000000000000000000");
                 return (Guid)o;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 2)]
        public virtual Int32 ObjectID
        {
            get
            {
                object o = _dataObject["ObjectID"];
                // `int.MinValue` marks an absent `ObjectID`. A stored 0 comes back as 0, so only
                // `int.MinValue` distinguishes the unset case.
                if (o == null) return int.MinValue;
                return (Int32)o;
            }
            set
            {
                _dataObject["ObjectID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 3)]
        public virtual Int32 DeviceID
        {
            get
            {
                object o = _dataObject["DeviceID"];
                // `DeviceID` uses the same `int.MinValue` sentinel as `ObjectID` when the key is
                // absent.
                if (o == null) return int.MinValue;
                return (Int32)o;
            }
            set
            {
                _dataObject["DeviceID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4)]
        public virtual Guid PartitionGUID
        {
            get
            {
                object o = _dataObject["PartitionGUID"];
                // Same fixed fallback as `GUID`, so an unlinked partition reads back as the
                // constant from this literal.
                if (o == null) return new Guid("00000000000000000000000000000000");
                 return (Guid)o;
            }
            set
            {
                _dataObject["PartitionGUID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5)]
        public virtual string PartitionObjectType
        {
            get
            {
                object o = _dataObject["PartitionObjectType"];
                // An absent type name reads as `String.Empty` rather than null, so callers can
                // compare or concatenate it without a null check.
                if (o == null) return String.Empty;
                 return (string)o;
            }
            set
            {
                _dataObject["PartitionObjectType"] = value;
            }
        }
    
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6)]
        public virtual Guid ZoneGUID
        {
            get
            {
                object o = _dataObject["ZoneGUID"];
                // `ZoneGUID` falls back to the same constant as `PartitionGUID`, so an unset
                // partition and an unset zone compare equal.
                if (o == null) return new Guid("00000000000000000000000000000000");
                 return (Guid)o;
            }
            set
            {
                _dataObject["ZoneGUID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7)]
        public virtual string ZoneObjectType
        {
            get
            {
                object o = _dataObject["ZoneObjectType"];
                // An absent zone type reads as `String.Empty`, matching `PartitionObjectType`.
                if (o == null) return String.Empty;
                 return (string)o;
            }
            set
            {
                _dataObject["ZoneObjectType"] = value;
            }
        }
    }
}
