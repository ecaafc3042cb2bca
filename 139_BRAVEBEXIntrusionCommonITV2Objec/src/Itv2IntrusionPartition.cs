using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.InteropServices;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Core;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// Persistent partition record stored as "ITV2Partition"; most members pass straight to
    /// IntrusionGroup, and the rest derive keypad display values from the arm and ready states.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    [Guid( "B6B40A0D-61A3-448F-A89B-F02C55EA3CDC" )]
    [PersistentClass( "ITV2Partition", false )]
    public class Itv2IntrusionPartition : IntrusionGroup, Interfaces.IPartition
    {
        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override int AccountCode
        {
            get
            {
                return base.AccountCode;
            }
            set
            {
                base.AccountCode = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override int AccountNumber
        {
            get
            {
                return base.AccountNumber;
            }
            set
            {
                base.AccountNumber = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override PartitionAlarmInMemoryStatusEnum AlarmInMemoryStatus
        {
            get
            {
                return base.AlarmInMemoryStatus;
            }
            set
            {
                base.AlarmInMemoryStatus = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override PartitionAlarmStateEnum AlarmState
        {
            get
            {
                return base.AlarmState;
            }
            set
            {
                base.AlarmState = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override int ArmedState
        {
            get
            {
                return base.ArmedState;
            }
            set
            {
                base.ArmedState = value;
            }
        }


        public virtual PartitionArmedStateEnum PartitionArmedState
        {
            get
            {
                // Shares the "ArmStatus" column with ArmStatus below, so setting either property
                // changes what both read back.
                object value = this["ArmStatus"];
                // A missing value reads as Unknown rather than throwing, which the display
                // properties below treat like Disarm.
                if (value == null)
                    return PartitionArmedStateEnum.Unknown;
                return (PartitionArmedStateEnum)value;
            }
            set
            {
                // Stored as int so the column keeps its Int32 type; the getter casts it back to
                // the enum.
                this["ArmStatus"] = (int)value;
            }
        }

        /// <summary>
        /// This is the persisted copy of the arm state; PartitionArmedState carries no attribute
        /// and reuses the same column.
        /// </summary>
        [PersistentProperty("ArmStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual PartitionArmedStateEnum ArmStatus
        {
            get
            {
                object value = this["ArmStatus"];
                if (value == null)
                    return PartitionArmedStateEnum.Unknown;
                return (PartitionArmedStateEnum)value;
            }
            set
            {
                this["ArmStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override Guid DeviceGUID
        {
            get
            {
                return base.DeviceGUID;
            }
            set
            {
                base.DeviceGUID = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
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
        /// Overriden to make a redundant setter/getter available to the subclasses.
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

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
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
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override Guid GUID
        {
            get
            {
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override bool IsSite
        {
            get
            {
                return base.IsSite;
            }
            set
            {
                base.IsSite = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override bool MarkForDeletion
        {
            get
            {
                return base.MarkForDeletion;
            }
            set
            {
                base.MarkForDeletion = value;
            }
        }

        /// <summary>
        /// Read-only alias of GroupNumber, so it has no column of its own and cannot be set through
        /// this name.
        /// </summary>
        public int Number
        {
            get
            {
                return GroupNumber;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public string Status
        {
            get
            {
                // Gives the enum member name, for example "AwayArm", or "Unknown" when no value is
                // stored.
                return PartitionArmedState.ToString();
            }
        }

        public ImageSource StatusImage
        {
            get
            {
                // Only Disarm shows the open lock; every other state, Unknown included, shows the
                // closed lock.
                if (PartitionArmedState == PartitionArmedStateEnum.Disarm)
                    return new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/openLock.png", UriKind.Absolute));
                else
                    return new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/CloseLock.png", UriKind.Absolute));
            }
        }

        /// <summary>
        /// Maps each action the keypad can offer next to its image: one entry, Disarm, when armed;
        /// two entries, AwayArm and StayArm, when disarmed.
        /// </summary>
        public Dictionary<object, ImageSource> ListCurrentStatusEnum
        {
            get
            {
                // Unknown is not Disarm, so a partition with no stored arm state is offered Disarm
                // only.
                if (PartitionArmedState != PartitionArmedStateEnum.Disarm)
                {
                    return new Dictionary<object, ImageSource>() { { PartitionArmedStateEnum.Disarm, new BitmapImage(new Uri( "pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/CloseLock.PNG", UriKind.Absolute)) } };
                }
                else
                {
                    return new Dictionary<object, ImageSource>() { { PartitionArmedStateEnum.AwayArm, new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/AwayArm.png", UriKind.Absolute)) }, { PartitionArmedStateEnum.StayArm, new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/StayArm.PNG", UriKind.Absolute)) } };
                }
            }
        }


        /// <summary>
        /// Green only when disarmed or unknown and also Ready; armed or not ready gives red.
        /// </summary>
        public Color StatusColor
        {
            get
            {
                if (PartitionArmedState == PartitionArmedStateEnum.Disarm || PartitionArmedState == PartitionArmedStateEnum.Unknown)
                {
                    if (ReadyState == PartitionReadyStateEnum.Ready)
                        return Colors.Green;
                    else
                        return Colors.Red;
                }
                else
                {
                    return Colors.Red;
                }
            }
        }

        public string NextAction
        {
            get
            {
                // Disarmed or unknown partitions are labelled by ready state; any armed state
                // falls through to "Disarm".
                if (PartitionArmedState == PartitionArmedStateEnum.Disarm || PartitionArmedState == PartitionArmedStateEnum.Unknown)
                {
                    if (ReadyState == PartitionReadyStateEnum.Ready)
                    {
                        return "Arm";
                    }
                    else if (ReadyState == PartitionReadyStateEnum.NotReady)
                    {
                        return "Not Ready";
                    }
                    else if (ReadyState == PartitionReadyStateEnum.Unknown)
                    {
                        // A ready value other than Ready, NotReady or Unknown also falls through
                        // and yields "Disarm" even though the partition is not armed.
                        return "Unknown";
                    }
                }

                return "Disarm";
            }
        }

        /// <summary>
        /// Gets a value indicating whether the partition is arm or disarm enabled.
        /// This checks the ready state and the arm state against one another to 
        /// determine whether the partition is arm/disarm enabled.
        /// </summary>
        public bool IsPartitionArmDisarmEnabled
        {
            get
            {
                // Enabled cases: disarmed and Ready, or armed in any state. Unknown arm state, or
                // disarmed and not Ready, stays false.
                bool isEnabled = false;

                // Disarmed and ready
                if (PartitionArmedState == PartitionArmedStateEnum.Disarm && ReadyState == PartitionReadyStateEnum.Ready)
                {
                    isEnabled = true;
                }

                // if not ready but armed
                else if (PartitionArmedState != PartitionArmedStateEnum.Disarm && PartitionArmedState != PartitionArmedStateEnum.Unknown)
                {
                    isEnabled = true;
                }

                return isEnabled;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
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
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override bool Protected
        {
            get
            {
                return base.Protected;
            }
            set
            {
                base.Protected = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override PartitionReadyStateEnum ReadyState
        {
            get
            {
                return base.ReadyState;
            }
            set
            {
                base.ReadyState = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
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

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override PartitionTroubleStatusEnum TroubleStatus
        {
            get
            {
                return base.TroubleStatus;
            }
            set
            {
                base.TroubleStatus = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override PartitionZoneBypassStatusEnum ZoneBypassStatus
        {
            get
            {
                return base.ZoneBypassStatus;
            }
            set
            {
                base.ZoneBypassStatus = value;
            }
        }

        [PersistentProperty("EntryDelay1", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int EntryDelay1
        {
            get
            {
                // Unset delays read as 0.
                object value = this["EntryDelay1"];
                if (value == null)
                    return 0;
                return ((int)value);
            }
            set
            {
                this["EntryDelay1"] = value;
            }
        }

        [PersistentProperty("EntryDelay2", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int EntryDelay2
        {
            get
            {
                object value = this["EntryDelay2"];
                if (value == null)
                    return 0;
                return ((int)value);
            }
            set
            {
                this["EntryDelay2"] = value;
            }
        }

        [PersistentProperty("ExitDelay1", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int ExitDelay1
        {
            get
            {
                object value = this["ExitDelay1"];
                if (value == null)
                    return 0;
                return ((int)value);
            }
            set
            {
                this["ExitDelay1"] = value;
            }
        }
    }
}
