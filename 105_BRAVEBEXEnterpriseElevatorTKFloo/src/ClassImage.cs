/*
 * Chooses which state image a floor shows from its elevator floor status. The constructor fills
 * two parallel arrays, one of image keys and one of description keys. In both, position 0 is the
 * default landing image and positions 1 to 3 are the override images. LoadCustomImage then sets
 * _currentKey to one of those positions, read from the floor lite object's FloorStatus.
 */
namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    #region--Using Directives
    #endregion

    public class ClassImage : TORLEVO.Enterprise.Client.Core.MiscControls.StateImageBase
    {
        /// <summary>
        /// Values 1 to 3 match positions 1 to 3 of both key arrays, so the Null status selects
        /// OverrideNormal and Release selects OverrideUnSecured; reordering either array or this
        /// enum breaks that match.
        /// </summary>
        private enum key
        {
            FLOOR_STATUS_NORMAL = 1,
            FLOOR_STATUS_SECURE = 2,
            FLOOR_STATUS_UNSECURE = 3
        }

        public ClassImage()
        {
            StateImageKeys = new[] {"4612-ElevatorLanding", //default image
                "4612-ElevatorLanding-OverrideNormal",
                "4612-ElevatorLanding-OverrideSecured",
                "4612-ElevatorLanding-OverrideUnSecured"
            };

            //The following descriptions are returned for each corresponding key.
            StateImageDescriptionKeys = new[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Null.ToString(),
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Secure.ToString(),
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Release.ToString()
           };
        }

        /// <summary>
        /// This function will be called from base functions to load the custom image/state and its descriptions.
        /// </summary>
        public override void LoadCustomImage()
        {
            // With no data object, _currentKey keeps whatever value it had; a status other than
            // the three handled values also leaves it unchanged, while a data object that is not a
            // floor resets it to the default position 0.
            if(_dataObject != null)
            {
                var devLite =
                    TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as
                        BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESFloorLite;


                if (devLite != null)
                {
                    if (devLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Null)
                        _currentKey = (int)key.FLOOR_STATUS_NORMAL;
                    else if (devLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Secure)
                        _currentKey = (int)key.FLOOR_STATUS_SECURE;
                    else if (devLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Release)
                        _currentKey = (int)key.FLOOR_STATUS_UNSECURE;
                }
                else
                    _currentKey = 0;
            }
        }
    }
}
