/*
 * Chooses the class image for an ITV2 virtual zone. LoadCustomImage reads the zone's lite object
 * and sets CurrentKey to disabled, open or inactive, and sets key 0 when there is no data object.
 * StateImageKeys and StateImageDescriptionKeys supply the image and description keys for the three
 * states.
 */
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;

namespace IntrusionVirtualZoneAddin
{
    public class VirtualZoneAddinClassImageSource : StateImageSourceBase
    {
        #region AvailableStates enum
        /// <summary>
        /// AvailableStates enum.
        /// Defines all the available states.
        /// </summary>
        private enum key
        {
            /// <summary>
            /// Numbered from 1 and stored as CurrentKey by LoadCustomImage. Value 0 is used when
            /// there is no data object.
            /// </summary>
            ZONE_STATUS_INACTIVE = 1,
            ZONE_OPEN_CLOSE_STATUS_OPEN,
            ZONE_DISABLED,
        }

        #endregion

        #region Fields

        /// <summary>
        /// The ClassImage type name, this is to be overridden in a derived class.
        /// </summary>
        protected override string ClassImageTypeName
        {
            get
            {
                // Names the VirtualZoneAddinClassImage type, the same class that UITypeNames
                // registers for the ClassImage verb.
                return typeof(VirtualZoneAddinClassImage).FullName;
            }
        }

        /// <summary>
        /// The standard class image state key names, this is to be overridden in a derived class.
        /// </summary>
        public override string[] StateImageKeys
        {
            // Returns a new array on each call, with three keys listed in the same order as the
            // enum members above.
            get { return new[] { "_4232_Zone", "_4232_Zone_Open", "_4232_Zone_Disabled" }; }
        }

        #endregion

        public VirtualZoneAddinClassImageSource()
            : this(null)
        {
        }

        public VirtualZoneAddinClassImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            // Descriptions for the three states, in the same order as StateImageKeys.
            StateImageDescriptionKeys = new[]
                                            {
                                                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                                                "ITV2_ZONE_OPEN_CLOSE_STATUS_OPEN",
                                                "ITV2_ZONE_DISABLED",
                                            };
        }

        public override void LoadCustomImage()
        {
            // set the default
            if (DataObject != null)
            {
                IntrusionLiteObjects.Itv2VirtualZoneLite zoneLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as IntrusionLiteObjects.Itv2VirtualZoneLite;
                // When the data object is not an ITV2 virtual zone, CurrentKey is left unchanged.
                if (zoneLite != null)
                {
                    // Disabled takes priority over open. Example: Enabled false with status Open
                    // gives ZONE_DISABLED (3). An enabled zone with status Close or Unknown gives
                    // ZONE_STATUS_INACTIVE (1).
                    if (!zoneLite.Enabled)
                    {
                        CurrentKey = (int)key.ZONE_DISABLED;
                    }
                    else if (zoneLite.OpenCloseStatus == IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum.Open)
                    {
                        CurrentKey = (int)key.ZONE_OPEN_CLOSE_STATUS_OPEN;
                    }
                    else
                    {
                        CurrentKey = (int)key.ZONE_STATUS_INACTIVE;
                    }
                }
            }
            else //Pseudo
            {
                CurrentKey = 0;
            }
        }
    }
}
