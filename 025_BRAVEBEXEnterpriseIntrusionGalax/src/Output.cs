/*
 * Galaxy-specific output record for the enterprise intrusion layer, built on IntrusionOutput. The
 * overridden properties each forward straight to the base implementation, so reads and writes
 * behave exactly as they do in IntrusionOutput. The three extra properties keep their values in
 * the object's string-keyed indexer rather than in fields, under keys that match the names in
 * their PersistentProperty attributes. Each getter turns a null entry into a default on read, and
 * each setter writes back under the same key.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Data;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    /// <summary>
    /// This class represents a Galaxy panel output on the enterprise server.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
    [Guid("B023468C-9F3C-44A0-A867-A3397B590B16")]
    [PersistentClass("GalaxyOutput", false)]
    public class Output : BRAVEBEX.Enterprise.Common.IntrusionObjects.IntrusionOutput
    {
        #region Overriden Properties
        /// <summary>
        /// Object ID.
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
            // Setter and getter both delegate to the base, so a GUID assigned here ends up
            // wherever IntrusionOutput keeps it.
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
        /// Output Number.
        /// </summary>
        public override int OutputNumber
        {
            get
            {
                return base.OutputNumber;
            }
            set
            {
                base.OutputNumber = value;
            }
        }

        /// <summary>
        /// Output Type.
        /// </summary>
        public override int OutputType
        {
            get
            {
                return base.OutputType;
            }
            set
            {
                base.OutputType = value;
            }
        }

        /// <summary>
        /// Active Status.
        /// </summary>
        public override OutputActiveStatusEnum ActiveStatus
        {
            // Passes the OutputActiveStatusEnum through unchanged and adds no range check, so any
            // value the base accepts is accepted here.
            get
            {
                return base.ActiveStatus;
            }
            set
            {
                base.ActiveStatus = value;
            }
        }
        /// <summary>
        /// Device
        /// </summary>
        public override string Device
        {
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
        /// Partition ID
        /// </summary>
        public override int PartitionID
        {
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
        #region Extra Properties for EX500i
        /// <summary>
        /// Output Index - This is the numerical representation of the Alarm Output Labels Index for the Output.
        /// </summary>
        [PersistentProperty("OutputIndex", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual int OutputIndex
        {
            // Reads the boxed value stored under "OutputIndex"; a null entry reads as 0, the same
            // as the attribute's DefaultValue. The unboxing cast needs the stored object to be a
            // boxed Int32; a value of any other numeric type would raise InvalidCastException.
            get
            {
                object tmp = this["OutputIndex"];
                return tmp == null ? 0 : (int)tmp;
            }
            set
            {
                // Stores the value under the same key the getter reads; the two key strings must
                // stay identical, or reads will fall back to 0.
                this["OutputIndex"] = value;
            }
        }

        /// <summary>
        /// Flag to states sent to monitor station.
        /// </summary>
        [PersistentProperty("OpSendToMonitorStation", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual Boolean OpSendToMonitorStation
        {
            // A null entry reads as false, and a stored entry must be a boxed Boolean for the cast
            // to succeed.
            get
            {
                object tmp = this["OpSendToMonitorStation"];
                return tmp == null ? false : (Boolean)tmp;
            }
            set
            {
                this["OpSendToMonitorStation"] = value;
            }
        }

        /// <summary>
        /// Flag to states sent to journal.
        /// </summary>
        [PersistentProperty("OpSendToJournal", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual Boolean OpSendToJournal
        {
            // Same pattern as OpSendToMonitorStation but under the key "OpSendToJournal", so the
            // two flags are stored and read independently.
            get
            {
                object tmp = this["OpSendToJournal"];
                return tmp == null ? false : (Boolean)tmp;
            }
            set
            {
                this["OpSendToJournal"] = value;
            } 
        }

        #endregion
    }
}
