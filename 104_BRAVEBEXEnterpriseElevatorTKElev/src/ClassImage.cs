/*
 * Chooses which elevator icon to show from the communication status of the lite object behind the
 * current data object. The base class gets four image names, and `_currentKey` is an index into
 * that list: 0 is the plain icon, and 1 to 3 are online, offline and unknown.
 * `StateImageDescriptionKeys` gives a description key for each image at the same position.
 */
using TORLEVO.Enterprise.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    public class ClassImage : StateImageBase
    {
        /// <summary>
        /// Each value is a position in the base image list, so 1 selects "4605-Elevator-Online", 2
        /// "-Offline" and 3 "-Unknown". Index 0 has no member here.
        /// </summary>
        private enum key { ONLINE_STATUS_ONLINE = 1, ONLINE_STATUS_OFFLINE = 2, ONLINE_STATUS_UNKNOWN = 3 };

        public ClassImage()
            : base(new[]
            {
                "4605-Elevator",
                "4605-Elevator-Online",
                "4605-Elevator-Offline",
                "4605-Elevator-Unknown",
            }
        )
        {
            // Must stay in the same order as the image names, since both arrays are read by the
            // same index.
            StateImageDescriptionKeys = new[]
            {
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                CommunicationStateEnum.Online.ToString(),
                CommunicationStateEnum.Offline.ToString(),
                CommunicationStateEnum.Unknown.ToString(),
            };
        }

        public override void LoadCustomImage()
        {
            // With no data object, `_currentKey` keeps whatever value it already had.
            if (_dataObject != null)
            {
                BelreRenESLite esl = TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as BelreRenESLite;
                // If the lite object is not an BelreRenESLite, key 0 is used, which is the first
                // name in the image list.
                if (esl != null)
                {
                    // A status that matches none of the three checks also leaves `_currentKey`
                    // unchanged.
                    if (esl.CommunicationStatus == CommunicationStateEnum.Offline)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_OFFLINE;
                    }
                    if (esl.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_ONLINE;
                    }
                    if (esl.CommunicationStatus == CommunicationStateEnum.Unknown)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                    }
                }
                else
                {
                    _currentKey = 0;
                }
            }
        }
    }
}
