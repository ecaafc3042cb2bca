/*
 * Wraps a data object that links a secondary device to a zone, with each side given by an object
 * type name and a GUID. Every property reads or writes the _dataObject field of the same name and
 * substitutes a fallback when that field is null: an empty string for text, a GUID built from a
 * constant string for identifiers, and int.MinValue for DeviceID. ObjectID and GUID have no
 * setters in this class.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    public class GalaxySecondaryDeviceZonePairLite : DsoLiteBase
    {
        #region .9 Constructors

        /// <summary>
        /// The parameterless constructor and the data-object constructor both tag the object with
        /// the SecondaryDeviceZoneLink type name.
        /// </summary>
        public GalaxySecondaryDeviceZonePairLite()
            : base("BRAVEBEX.Enterprise.Common.IntrusionObjects.SecondaryDeviceZoneLink")
        {
        }

        public GalaxySecondaryDeviceZonePairLite(CoreDSO dataObject)
            : base(dataObject, "BRAVEBEX.Enterprise.Common.IntrusionObjects.SecondaryDeviceZoneLink")
        {
        }

        /// <summary>
        /// This overload and the next let a caller or subclass use another type name in place of
        /// the link type.
        /// </summary>
        public GalaxySecondaryDeviceZonePairLite(string type)
            : base(type)
        {
        }

        public GalaxySecondaryDeviceZonePairLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
        }

        #endregion

        #region 1.2 Properties

        /// <summary>
        /// All eight properties stay UserSelectable but are hidden from both dynamic views by
        /// default; indexes 1 to 8 fix their column order when they are shown.
        /// </summary>
        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 1)]
        public virtual int ObjectID
        {
            // Unlike the other getters, this one has no null fallback, so the ObjectID field must
            // hold a boxed int when it is read.
            get { return (int)_dataObject["ObjectID"]; }
        }

        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 2)]
        public virtual string Name
        {
            get
            {
                // A null field and a stored empty string both read as string.Empty, so callers
                // cannot tell an unset name from a blank one.
                if (_dataObject["Name"] == null)
                {
                    return string.Empty;
                }

                return (string)_dataObject["Name"];
            }
            set { _dataObject["Name"] = value; }
        }

        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 3)]
        public virtual Guid GUID
        {
            get
            {
                if (_dataObject["GUID"] == null)
                {
                    // The fallback GUID is parsed from the constant string on every read that
                    // finds the field null. SecondaryDeviceGUID and ZoneGUID use the same
                    // fallback.
                    return new Guid("00000000000000000000000000000000");
                }

                return (Guid)_dataObject["GUID"];
            }
        }

        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 4)]
        public virtual string SecondaryDeviceObjectType
        {
            // This type name and SecondaryDeviceGUID make up the secondary-device half of the
            // pair, while ZoneObjectType and ZoneGUID make up the zone half.
            get
            {
                if (_dataObject["SecondaryDeviceObjectType"] == null)
                {
                    return string.Empty;
                }

                return (string)_dataObject["SecondaryDeviceObjectType"];
            }
            set { _dataObject["SecondaryDeviceObjectType"] = value; }
        }

        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 5)]
        public virtual Guid SecondaryDeviceGUID
        {
            get
            {
                if (_dataObject["SecondaryDeviceGUID"] == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }

                return (Guid)_dataObject["SecondaryDeviceGUID"];
            }
            set { _dataObject["SecondaryDeviceGUID"] = value; }
        }

        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 6)]
        public virtual string ZoneObjectType
        {
            get
            {
                if (_dataObject["ZoneObjectType"] == null)
                {
                    return string.Empty;
                }

                return (string)_dataObject["ZoneObjectType"];
            }
            set { _dataObject["ZoneObjectType"] = value; }
        }

        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 7)]
        public virtual Guid ZoneGUID
        {
            get
            {
                if (_dataObject["ZoneGUID"] == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }

                return (Guid)_dataObject["ZoneGUID"];
            }
            set { _dataObject["ZoneGUID"] = value; }
        }

        [ClientDisplay(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = false,
            DefaultDynamicViewDisplayIndex = 8)]
        public virtual int DeviceID
        {
            get
            {
                // DeviceID uses int.MinValue as its missing-value result instead of 0, so a stored
                // 0 stays distinguishable from an unset field.
                if (_dataObject["DeviceID"] == null)
                    return int.MinValue;

                return (int)_dataObject["DeviceID"];
            }

            set
            {
                _dataObject["DeviceID"] = value;
            }
        }

        #endregion
    }
}
