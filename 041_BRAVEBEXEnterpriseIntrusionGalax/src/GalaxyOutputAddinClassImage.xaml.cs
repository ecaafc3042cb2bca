/*
 * Picks which of four output icons to show for a data object. LoadCustomImage converts the core
 * object to its lite form and sets the inherited _currentKey, which indexes both arrays filled in
 * by the constructor.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using System.Windows;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    public class GalaxyOutputAddinClassImage : StateImageBase
    {

        /// <summary>
        /// Each value is a position in StateImageKeys and StateImageDescriptionKeys, so the enum
        /// and both arrays must stay in the same order; index 0 is the standard icon.
        /// </summary>
        private enum key
        {
            ACTIVE_STATE_ACTIVE = 1,
            ACTIVE_STATE_INACTIVE = 2,
            Galaxy_OUTPUT_DISABLED = 3
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public GalaxyOutputAddinClassImage()
        {
            StateImageKeys = new[] { "_4216_Output", "_4216_Output_Active", "_4216_Output_Inactive", "_4216_Output_Disabled" };
            StateImageDescriptionKeys = new[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "Galaxy_ACTIVE_STATE_ACTIVE",
                "Galaxy_ACTIVE_STATE_INACTIVE", "Galaxy_OUTPUT_DISABLED"};
        }
        public override void LoadCustomImage()
        {
            if (this._dataObject != null)
            {
                GalaxyOutputLite galaxyOutputLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as GalaxyOutputLite;

                if (galaxyOutputLite != null)
                {
                    // This is checked before ActiveStatus, so a disabled output that is also
                    // active gets key 3, not 1.
                    if (galaxyOutputLite.Enabled == false)
                    {
                        _currentKey = (int)key.Galaxy_OUTPUT_DISABLED;
                        return;
                    }
                    // Any status other than Active or Inactive leaves _currentKey unchanged.
                    switch (galaxyOutputLite.ActiveStatus)
                    {
                        case OutputActiveStatusLiteEnum.Active:
                            _currentKey = (int)key.ACTIVE_STATE_ACTIVE;
                            break;
                        case OutputActiveStatusLiteEnum.Inactive:
                            _currentKey = (int)key.ACTIVE_STATE_INACTIVE;
                            break;
                    }
                }
            }
            else
            {
                // With no data object the key resets to 0. A non-null object that does not convert
                // to GalaxyOutputLite keeps the old key.
                _currentKey = 0;
            }
        }

    }
}
