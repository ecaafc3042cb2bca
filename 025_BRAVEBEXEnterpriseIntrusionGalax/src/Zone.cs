/*
 * Galaxy zone record built on IntrusionZone. Most members override base properties and forward get
 * and set straight to the base. The seven extra properties keep their values in the object's
 * string-keyed indexer under keys matching their PersistentProperty names; each getter unboxes the
 * stored object and replaces a null entry with a default, and each setter writes back under the
 * same key. The hardware, supervision and input-state statuses are held separately from the base
 * AlarmStatus, and nothing here keeps them in step.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System.Data;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    /// <summary>
    /// Galaxy Zone extension.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
    [Guid("4F600B58-856F-4EB7-B6F3-5B6AE4FB0183")]
    [PersistentClass("GalaxyZone", false)]
    public class Zone : BRAVEBEX.Enterprise.Common.IntrusionObjects.IntrusionZone
    {
        #region Overridden Properties

        /// <summary>
        /// Object id.
        /// </summary>
        public override int ObjectID
        {
            // Only the getter is overridden, and it returns the base identifier unchanged.
            get
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Device GUID.
        /// </summary>
        public override Guid DeviceGUID
        {
            // Both accessors delegate to the base, so DeviceGUID and GUID stay two independent
            // values.
            set
            {
                base.DeviceGUID = value;
            }
            get
            {
                return base.DeviceGUID;
            }
        }

        /// <summary>
        /// Guid.
        /// </summary>
        public override Guid GUID
        {
            set
            {
                base.GUID = value;
            }
            get
            {
                return base.GUID;
            }
        }

        /// <summary>
        /// Zone number.
        /// </summary>
        public override int ZoneNumber
        {
            // Forwarded unchanged; this class does not check that zone numbers are unique or in
            // range.
            get
            {
                return base.ZoneNumber;
            }
            set
            {
                base.ZoneNumber = value;
            }
        }

        /// <summary>
        /// ZoneType.
        /// </summary>
        public override int ZoneType
        {
            get
            {
                return base.ZoneType;
            }
            set
            {
                base.ZoneType = value;
            }
        }

        /// <summary>
        /// AlarmStatus.
        /// </summary>
        public override ZoneAlarmStatus AlarmStatus
        {
            // The base ZoneAlarmStatus is independent of the Galaxy hardware and supervision
            // statuses below, and setting one does not update the others.
            get
            {
                return base.AlarmStatus;
            }
            set
            {
                base.AlarmStatus = value;
            }
        }

        /// <summary>
        /// Enabled.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        #endregion

        #region Extra Properties for EX500i
        /// <summary>
        /// Galaxy Hardware Status.
        /// </summary>
        [PersistentProperty("GalaxyInputHardwareStatus", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual GalaxyInputHardwareStatusEnum GalaxyInputHardwareStatus
        {
            // Reads the value stored under "GalaxyInputHardwareStatus"; a null entry reads as
            // Unknown (0). The cast unboxes either a boxed GalaxyInputHardwareStatusEnum or a
            // boxed Int32, because the runtime allows unboxing an enum from its underlying type.
            // An integer outside the named members, such as 30, comes back as an unnamed enum
            // value rather than failing.
            get
            {
                object tmp = this["GalaxyInputHardwareStatus"];

                return tmp == null ? GalaxyInputHardwareStatusEnum.Unknown : (GalaxyInputHardwareStatusEnum)tmp;
            }
            set
            {
                // Stores the enum boxed as itself, and the getter's cast reads it back unchanged;
                // for example, Tamper comes back as Tamper (18).
                this["GalaxyInputHardwareStatus"] = value;
            }
        }

        /// <summary>
        /// Galaxy Supervision Status.
        /// </summary>
        [PersistentProperty("GalaxyInputSupervisionStatus", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual GalaxyInputSupervisionStatusEnum GalaxyInputSupervisionStatus
        {
            get
            {
                // Same pattern for supervision status: a null entry reads as Unknown (0), and a
                // stored Int32 such as 43 unboxes to BypassActive.
                object tmp = this["GalaxyInputSupervisionStatus"];

                return tmp == null ? GalaxyInputSupervisionStatusEnum.Unknown : (GalaxyInputSupervisionStatusEnum)tmp;
            }
            set
            {
                this["GalaxyInputSupervisionStatus"] = value;
            }
        }

        /// <summary>
        /// InputStateStatus ( maintained seperate from actual picture state.
        /// </summary>
        [PersistentProperty("InputStateStatus", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual InputStateStatusEnum InputStateStatus
        {
            get
            {
                // A null entry reads as InputStateStatusEnum.Unknown, and the same unboxing rule
                // applies as for the two Galaxy status properties above.
                object tmp = this["InputStateStatus"];

                return tmp == null ? InputStateStatusEnum.Unknown : (InputStateStatusEnum)tmp;
            }
            set
            {
                this["InputStateStatus"] = value;
            }
        }

        /// <summary>
        /// Zone Index - This is the numerical representation of the Alarm Input Labels Index for the zone.
        /// </summary>
        [PersistentProperty("ZoneIndex", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual int ZoneIndex
        {
            get
            {
                // A null entry reads as 0, matching the attribute's DefaultValue; the stored
                // object must be a boxed Int32 for the cast to succeed.
                object tmp = this["ZoneIndex"];
                return tmp == null ? 0 : (int)tmp;
            }
            set
            {
                this["ZoneIndex"] = value;
            }
        }

        /// <summary>
        /// Flag to states sent to monitor station.
        /// </summary>
        [PersistentProperty("SendToMonitorStation", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual Boolean SendToMonitorStation
        {
            get
            {
                // A null entry reads as false, and a stored entry must be a boxed Boolean. Unlike
                // the Output flags, these keys carry no Op prefix.
                object tmp = this["SendToMonitorStation"];
                return tmp == null ? false : (Boolean)tmp;
            }
            set
            {
                this["SendToMonitorStation"] = value;
            }
        }

        /// <summary>
        /// Flag to states sent to journal.
        /// </summary>
        [PersistentProperty("SendToJournal", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual Boolean SendToJournal
        {
            get
            {
                // Same as SendToMonitorStation but under "SendToJournal", so the two flags are
                // stored and read independently.
                object tmp = this["SendToJournal"];
                return tmp == null ? false : (Boolean)tmp;
            }
            set
            {
                this["SendToJournal"] = value;
            }
        }

        /// <summary>
        /// Galaxy Zone Type.
        /// </summary>
        [PersistentProperty("GalaxyZoneType", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual GalaxyZoneTypes GalaxyZoneType
        {
            get
            {
                // A null entry reads as GalaxyZoneTypes.Final, not as the attribute's DefaultValue
                // of 0. The getter never consults the attribute, so an unset zone and one stored
                // as 0 read differently unless Final's underlying value is 0.
                object tmp = this["GalaxyZoneType"];

                return tmp == null ? GalaxyZoneTypes.Final : (GalaxyZoneTypes)tmp;
            }
            set
            {
                // Writes the enum under the same key the getter reads.
                this["GalaxyZoneType"] = value;
            }
        }
        #endregion

        #region Overriden .

        /// <summary>
        /// Device
        /// </summary>
        public override string Device
        {
            // Device is a string forwarded unchanged and kept apart from DeviceID and DeviceGUID;
            // this class does not derive one from another.
            get
            {
                return base.Device;
            }
            set
            {
                base.Device = value;
            }
        }

        /// <summary>
        /// Folder ID
        /// </summary>
        public override int FolderID
        {
            get
            {
                return base.FolderID;
            }
            set
            {
                base.FolderID = value;
            }
        }
        /// <summary>
        /// Partition ID
        /// </summary>
        public override int PartitionID
        {
            // PartitionID is stored on the base as given; this class does not check it against any
            // Partition record.
            get
            {
                return base.PartitionID;
            }
            set
            {
                base.PartitionID = value;
            }
        }
        /// <summary>
        /// Device ID
        /// </summary>
        public override int DeviceID
        {
            get
            {
                return base.DeviceID;
            }
            set
            {
                base.DeviceID = value;
            }
        }


        /// <summary>
        /// Template
        /// </summary>
        public override bool Template
        {
            // Forwarded unchanged, as in Output.
            get
            {
                return base.Template;
            }
            set
            {
                base.Template = value;
            }
        }

        #endregion

    }
}
