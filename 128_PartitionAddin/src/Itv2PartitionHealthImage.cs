/*
 * Maps a partition's health status onto one of three health icons. The data object is converted to
 * a lite partition. Its `HealthStatus` selects an index into `StateImageKeys` and
 * `StateImageDescriptionKeys`, with `Warning` shown as the at-risk image. A null data object
 * resets the index to 0.
 */
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using IntrusionLiteObjects;

namespace PartitionAddin
{
    public class Itv2PartitionHealthImage : StateImageBase
    {
        /// <summary>
        /// Enum order must match both arrays: 0 unknown, 1 at risk, 2 normal.
        /// </summary>
        private enum key
        {
            PartitionHealthUnknown = 0,
            PartitionHealthAtRisk,
            PartitionHealthNormal
        }

        public Itv2PartitionHealthImage()
        {
            StateImageKeys = new string[] { "_PartitionHealth_Unknown", "_PartitionHealth_AtRisk",	"_PartitionHealth_Normal"};
            StateImageDescriptionKeys = new string[] { "HealthImageState_Unknown", "HealthImageState_AtRisk", "HealthImageState_Normal" };
        }

        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                // Unlike the class image, the data object is converted directly without a lookup
                // by `ObjectID`. If the object is not a partition, the method returns and the key
                // is left unchanged.
                Itv2PartitionLite partitionLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as IntrusionLiteObjects.Itv2PartitionLite;
                if (partitionLite == null)
                {
                    return;
                }

                // A status not covered by these three cases leaves `_currentKey` as it was.
                switch (partitionLite.HealthStatus)
                {
                    case HealthStates.Unknown:
                        this._currentKey = (int)key.PartitionHealthUnknown;
                        break;

                    case HealthStates.Normal:
                        this._currentKey = (int)key.PartitionHealthNormal;
                        break;

                    // The warning state is shown with the at-risk image, index 1.
                    case HealthStates.Warning:
                        this._currentKey = (int)key.PartitionHealthAtRisk;
                        break;
                }
            }
            else
            {
                // Index 0 is the unknown-health image, so a missing data object shows unknown.
                this._currentKey = 0;
            }
        }
    }
}
