/*
 * Exposes one partition-to-zone link record to the client as typed properties over the inherited
 * _dataObject store. Each getter reads the raw entry and substitutes a fallback when it is
 * missing: a fixed Guid literal for identifiers, Int32.MinValue for numeric IDs and String.Empty
 * for text. Setters write the store directly and raise no change notification.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// The partition side is identified by PartitionGUID and PartitionObjectType, and the zone side
    /// by ZoneGUID and ZoneObjectType. DeviceID and ObjectID are plain integer entries stored
    /// alongside them.
    /// </summary>
    public class GalaxyPartitionZonePairLite : DsoLiteBase
    {
        /// <summary>
        /// The parameterless and data-object constructors bind to the PartitionZoneLink type name;
        /// the string overloads accept any type name.
        /// </summary>
        public GalaxyPartitionZonePairLite()
            : base("BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionZoneLink")
        {
        }

        public GalaxyPartitionZonePairLite(CoreDSO dataObject)
            : base(dataObject, "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionZoneLink")
        {
        }

        public GalaxyPartitionZonePairLite(string type)
            : base(type)
        {
        }

        public GalaxyPartitionZonePairLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1)]
        public virtual Guid GUID
        {
            get
            {
                var value = _dataObject["GUID"];
                // A missing GUID returns the fixed Guid literal. Casting null directly would
                // throw, because Guid is a value type.
                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)value;
            }
            set { _dataObject["GUID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 2)]
        public virtual Int32 ObjectID
        {
            get
            {
                var value = _dataObject["ObjectID"];
                // Int32.MinValue marks a missing ObjectID, so a stored 0 can still be told apart
                // from no value. Callers must test for MinValue, not 0.
                if (value == null)
                    return Int32.MinValue;
                return (Int32)value;
            }
            set { _dataObject["ObjectID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 3)]
        public virtual Int32 DeviceID
        {
            get {
                var value = _dataObject["DeviceID"];
                // DeviceID uses the same Int32.MinValue marker for a missing entry.
                if (value == null)
                    return Int32.MinValue;
                return (Int32)value;
            }
            set {_dataObject["DeviceID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4)]
        public virtual Guid PartitionGUID
        {
            get {
                var value = _dataObject["PartitionGUID"];
                // PartitionGUID and ZoneGUID fall back to the same Guid literal as GUID when their
                // entries are missing.
                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)value;
            }
            set { _dataObject["PartitionGUID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5)]
        public virtual String PartitionObjectType
        {
            get
            {
                var value = _dataObject["PartitionObjectType"];
                // A missing type name reads as an empty string, so these string getters never
                // return null.
                if (value == null)
                    return String.Empty;
                return (String)value;
            }
            set { _dataObject["PartitionObjectType"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6)]
        public virtual Guid ZoneGUID
        {
            get {
                var value = _dataObject["ZoneGUID"];
                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)value;
            }
            set { _dataObject["ZoneGUID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7)]
        public virtual String ZoneObjectType
        {
            get {
                var value = _dataObject["ZoneObjectType"];
                if (value == null)
                    return String.Empty;
                return (String)value;
            }
            set {_dataObject["ZoneObjectType"] = value; }
        }
        
		/// <summary>
		/// Name sits at display index 8 and, like every property here, is hidden from both dynamic
		/// views.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 8)]
        public virtual String Name
        {
            get {
                var value = _dataObject["Name"];
                if (value == null)
                    return String.Empty;
                return (String)value;
            }
            set {_dataObject["Name"] = value; }
        }
    }
}
