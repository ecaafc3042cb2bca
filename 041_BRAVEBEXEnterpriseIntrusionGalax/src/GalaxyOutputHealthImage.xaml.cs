/*
 * Chooses the health icon for an output. LoadCustomImage converts the data object to its lite form
 * and maps HealthStatus onto _currentKey, which indexes the two-entry image and description key
 * arrays set in the constructor.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    public class GalaxyOutputHealthImage : StateImageBase
    {
        /// <summary>
        /// The values index the key arrays: 0 is unknown and 1 is normal, so the order of those
        /// arrays must match.
        /// </summary>
        private enum key
        {
            OutputHealthUnknown = 0,
            OutputHealthNormal = 1
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        public GalaxyOutputHealthImage()
        {
            StateImageKeys = new[] { "_4501_OutputHealth_Unknownxaml", "_4501_OutputHealth_Normal" };
            StateImageDescriptionKeys = new[] { "HealthImageState_Unknown", "HealthImageState_Normal" };
        }

        public override void LoadCustomImage()
        {
            // A null data object, or one that is not a GalaxyOutputLite, returns without changing
            // _currentKey.
            if (_dataObject == null)
                return;

            GalaxyOutputLite galaxyOutputLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as GalaxyOutputLite;
            if (galaxyOutputLite == null)
                return;

            var healthStatus = galaxyOutputLite.HealthStatus;

            // Any health state other than Unknown or Normal leaves the key as it was.
            switch (healthStatus)
            {
                case HealthStates.Unknown:
                    _currentKey = (int)key.OutputHealthUnknown;
                    break;
                case HealthStates.Normal:
                    _currentKey = (int)key.OutputHealthNormal;
                    break;
            }

        }
    }
}
