/*
 * Supplies the partition status icon as an image source. It keeps the same five image keys and
 * description keys as the class image and maps its key names to the same indexes.
 * `ClassImageTypeName` gives the base class the full type name of `Itv2PartitionClassImage`.
 * `LoadCustomImage` repeats the class image's state tests but writes the result to `CurrentKey`
 * and reads the partition through `DataObject`. Both classes pick the same index for the same
 * partition only while their arrays, enums and branch order stay in step.
 */
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using IntrusionLiteObjects;

namespace PartitionAddin
{
    public class Itv2PartitionClassImageSource : StateImageSourceBase
    {
        /// <summary>
        /// Index 0 is the default image, so the enum starts at 1. These values must match the order
        /// of `StateImageKeys` and `StateImageDescriptionKeys`.
        /// </summary>
        private enum key
        {
            ARMED_STATE_ARMED = 1,
            ARMED_STATE_DISARM,
            PARTITION_ALARM,
            PARTITION_DISABLED
        }
        #region Override
        /// <summary>
        /// The getter returns a new array on each call. Changes made by a caller to the returned
        /// array are not kept.
        /// </summary>
        public override string[] StateImageKeys
        {
            get
            {
                return new string[] {	"_4230_Partition",
											        "_4230_Partition_Armed",
											        "_4230_Partition_Disarmed",
											        "_4230_Partition_Alert",
                                                    "_4230_Partition_Disabled"
											        };
            }
        }

        /// <summary>
        /// The base class receives the type name of the image class that draws these states.
        /// </summary>
        protected override string ClassImageTypeName
        {
            get { return typeof(Itv2PartitionClassImage).FullName; }
        }

        #endregion

        /// <summary>
        /// The parameterless constructor passes a null data object. `LoadCustomImage` then resets
        /// `CurrentKey` to 0 until a data object is set.
        /// </summary>
        public Itv2PartitionClassImageSource() : this(null) { }
        public Itv2PartitionClassImageSource(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject)
            : base(dataObject)
        {

            // The five description keys pair with the five image keys by index. For example, index
            // 3 pairs the alert image with `ITV2_PARTITION_ALERT`.
            StateImageDescriptionKeys = new string[] {
                                                                                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", 
                                                                                    "ITV2_ARMED_STATE_ARMED", 
                                                                                    "ITV2_ARMED_STATE_DISARM",
                                                                                    "ITV2_PARTITION_ALERT",
                                                                                    "ITV2_PARTITION_DISABLED"
                                                                                    };
        }
        public override void LoadCustomImage()
        {
            if (DataObject != null)
            {
                // The partition is fetched by the `ObjectID` taken from `DataObject`. A failed
                // lookup or a non-partition result makes `partitionLite` null, and the current key
                // is left as it was.
                Itv2PartitionLite partitionLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(ClientServerConnection.Instance.FindCoreDSO(new IntrusionLiteObjects.Itv2PartitionLite().DsoType, "ObjectID = ?", new object[] { DataObject["ObjectID"] }, false) as CoreDSO) as Itv2PartitionLite;

                if (partitionLite != null)
                {
                    // Branch order sets the priority: disabled, then alarms in memory, then armed,
                    // then disarmed. A disabled partition in alarm shows index 4.
                    if (!partitionLite.Enabled)
                    {
                        this.CurrentKey = (int)key.PARTITION_DISABLED;
                        return;
                    }
                    else if (partitionLite.AlarmInMemoryStatus == IntrusionLiteObjects.PartitionAlarmInMemoryStatusLiteEnum.AlarmsInMemory)
                    {
                        this.CurrentKey = (int)key.PARTITION_ALARM;
                        return;
                    }
                    else if (partitionLite.ArmStatus != IntrusionLiteObjects.PartitionArmedStateLiteEnum.Disarm && partitionLite.ArmStatus != IntrusionLiteObjects.PartitionArmedStateLiteEnum.Unknown)
                    {
                        this.CurrentKey = (int)key.ARMED_STATE_ARMED;
                        return;
                    }
                    else if (partitionLite.ArmStatus == IntrusionLiteObjects.PartitionArmedStateLiteEnum.Disarm)
                    {
                        this.CurrentKey = (int)key.ARMED_STATE_DISARM;
                        return;
                    }
                }
            }
            else
            {
                // A missing data object selects index 0, the plain partition image.
                this.CurrentKey = 0;
            }
        }
    }
}
