namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.Panel
{
    using TORLEVO.Enterprise.Client.Core.Objects;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using JALBERIO.Unified.Client.Framework;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

    /// <summary>
    ///     GalaxyPanelHealthImage class definition.
    /// </summary>
    public class GalaxyPanelHealthImage : StateImageBase
    {
        #region Constructors

        /// <summary>
        ///     This class is a child of the StateImageBase class which
        ///     is required for providing custom Health Status images.
        /// </summary>
        public GalaxyPanelHealthImage()
        {
            // Index equals key value (0 unknown, 1 at risk, 2 normal, 3 device alert). The
            // description array beside it must keep the same order.
            this.StateImageKeys = new[] { "_PanelHealth_Unknown", "_PanelHealth_AtRisk", "_PanelHealth_Normal", "_PanelHealth_DeviceAlert" };
            this.StateImageDescriptionKeys = new[] { "HealthImageState_Unknown", "HealthImageState_AtRisk", "HealthImageState_Normal", "HealthImageState_DeviceAlert" };
        }
        #endregion

        #region Enums

        /// <summary>Map to the strings which we have placed in the resource dictionary</summary>
        private enum key
        {
            /// <summary>
            /// Panel Health is unknown
            /// </summary>
            PanelHealthUnknown = 0, 

            /// <summary>
            /// Panel Health is at risk
            /// </summary>
            PanelHealthAtRisk = 1, 

            /// <summary>
            /// Panel Health is Normal
            /// </summary>
            PanelHealthNormal = 2, 

            /// <summary>
            /// Panel Health is at risk with device alert
            /// </summary>
            PanelHealthDeviceAlert = 3
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The display image will be set depending on the health status of the panel,
        /// optionally including the health of its children.
        /// </summary>
        public override void LoadCustomImage()
        {
            if (this._dataObject == null)
            {
                return;
            }

            // Not a GalaxyPanelLite: _currentKey keeps its previous value.
            var panel = GuiStaticLibrary.GetLiteDsoFromCoreDso(this._dataObject) as GalaxyPanelLite;
            if (panel == null)
            {
                return;
            }

            HealthStates panelHealth = panel.HealthStatus;

            // "HealthImageIncludeChildren" defaults to false when absent. When true, the health
            // that includes the panel's children replaces the panel's own.
            if ((this._optionalArgs != null) && Utilities.GetArgValue(this._optionalArgs, "HealthImageIncludeChildren", false))
            {
                panelHealth = panel.HealthStatusIncludeChildren;
            }

            // A health state other than these four leaves _currentKey at its previous value.
            switch (panelHealth)
            {
                case HealthStates.Unknown:
                    this._currentKey = (int)key.PanelHealthUnknown;
                    break;

                case HealthStates.Normal:
                    this._currentKey = (int)key.PanelHealthNormal;
                    break;

                case HealthStates.Warning:
                    this._currentKey = (int)key.PanelHealthAtRisk;
                    break;

                case HealthStates.DeviceAlert:
                    this._currentKey = (int)key.PanelHealthDeviceAlert;
                    break;
            }
        }
        #endregion
    }
}
