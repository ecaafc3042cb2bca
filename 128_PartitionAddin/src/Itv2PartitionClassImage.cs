/*
 * Chooses the status icon for a partition. When the image has a data object, the partition is
 * fetched again by its ObjectID and turned into a lite partition. Its enabled, alarm-in-memory and
 * arm states are then tested in that order. The first match sets `_currentKey`, which is an index
 * into `StateImageKeys` and `StateImageDescriptionKeys`. With no data object the key is reset to
 * 0.
 */
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using System.Windows.Controls;
using IntrusionLiteObjects;

namespace PartitionAddin
{
    public class Itv2PartitionClassImage : StateImageBase
    {
        /// <summary>
        /// Values start at 1 because index 0 of both arrays is the plain partition image with the
        /// standard description. The other values line up with the later entries: 1 armed, 2
        /// disarmed, 3 alert, 4 disabled.
        /// </summary>
        private enum key
        {
            ARMED_STATE_ARMED = 1,
            ARMED_STATE_DISARM,
            PARTITION_ALARM,
            PARTITION_DISABLED
        }

        public Itv2PartitionClassImage()
        {
            // Both arrays must stay the same length and in the same order as the `key` enum.
            // `_currentKey` indexes each of them.
            StateImageKeys = new string[] {	"_4230_Partition",
											        "_4230_Partition_Armed",
											        "_4230_Partition_Disarmed",
											        "_4230_Partition_Alert",
                                                    "_4230_Partition_Disabled"
											        };

            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", 
                                                                                    "ITV2_ARMED_STATE_ARMED", 
                                                                                    "ITV2_ARMED_STATE_DISARM",
                                                                                    "ITV2_PARTITION_ALERT",
                                                                                    "ITV2_PARTITION_DISABLED"};
        }

        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {

                // The partition is looked up by the `ObjectID` read from `_dataObject` rather than
                // converting `_dataObject` directly. If the lookup or conversion yields nothing,
                // `partitionLite` is null and the key keeps its previous value.
                Itv2PartitionLite partitionLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(ClientServerConnection.Instance.FindCoreDSO(new IntrusionLiteObjects.Itv2PartitionLite().DsoType, "ObjectID = ?", new object[] { _dataObject["ObjectID"] }, false) as CoreDSO) as Itv2PartitionLite;

                if (partitionLite != null)
                {
                    // Disabled wins over every other state, so a disabled partition with alarms in
                    // memory still shows the disabled image.
                    if (!partitionLite.Enabled)
                    {
                        this._currentKey = (int)key.PARTITION_DISABLED;
                        return;
                    }
                    else if (partitionLite.AlarmInMemoryStatus == IntrusionLiteObjects.PartitionAlarmInMemoryStatusLiteEnum.AlarmsInMemory)
                    {
                        this._currentKey = (int)key.PARTITION_ALARM;
                        return;
                    }
                    else if (partitionLite.ArmStatus != IntrusionLiteObjects.PartitionArmedStateLiteEnum.Disarm && partitionLite.ArmStatus != IntrusionLiteObjects.PartitionArmedStateLiteEnum.Unknown)
                    {
                        this._currentKey = (int)key.ARMED_STATE_ARMED;
                        return;
                    }
                    else if (partitionLite.ArmStatus == IntrusionLiteObjects.PartitionArmedStateLiteEnum.Disarm)
                    {
                        this._currentKey = (int)key.ARMED_STATE_DISARM;
                        return;
                    }
                }
            }
            else
            {
                // With no data object the key goes back to 0, the plain partition image.
                this._currentKey = 0;
            }
        }
    }
}
