/*
 * Galaxy partition record built on IntrusionGroup, where the group number serves as the partition
 * number. Its four overrides forward to the base unchanged, so arm and alarm state are stored and
 * validated only as IntrusionGroup does.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    /// <summary>
    /// This class represents a Galaxy panel partition on the enterprise server.
    /// </summary>
    [Guid("073E7663-E1CE-43C5-BD91-A696A47F805B")]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
    public class Partition : BRAVEBEX.Enterprise.Common.IntrusionObjects.IntrusionGroup
    {
        #region Overridden Properties

        /// <summary>
        /// Partition number.
        /// </summary>
        public override int GroupNumber
        {
            get
            {
                return base.GroupNumber;
            }
            set
            {
                base.GroupNumber = value;
            }
        }

        /// <summary>
        /// Arm state.
        /// </summary>
        public override int ArmedState
        {
            // ArmedState is a plain int rather than an enum. Nothing in this class converts it or
            // checks its range, so a caller must choose values that the base and its readers
            // understand.
            get
            {
                return base.ArmedState;
            }
            set
            {
                base.ArmedState = value;
            }
        }

        /// <summary>
        /// Device GUID.
        /// </summary>
        public override Guid DeviceGUID
        {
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
        /// Alarm state.
        /// </summary>
        public override PartitionAlarmStateEnum AlarmState
        {
            // AlarmState is forwarded as a PartitionAlarmStateEnum without change.
            get
            {
                return base.AlarmState;
            }
            set
            {
                base.AlarmState = value;
            }
        }
        #endregion
    }
}
