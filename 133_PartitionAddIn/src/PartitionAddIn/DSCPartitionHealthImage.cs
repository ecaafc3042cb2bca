using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Misc;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;

namespace PartitionAddIn
{
    public class DSCPartitionHealthImage : StateImageBase
    {
        /// <summary>
        /// Unlike the partition status keys, these start at 0, so the enum value is the index into
        /// both key arrays.
        /// </summary>
        private enum key : int //This key is the State Image Index into the GUI Image Cache on the appServices
        {
            PartitionHealthUnknown = 0,
            PartitionHealthAtRisk,
            PartitionHealthNormal
        }

        #region [Constructors]
        public DSCPartitionHealthImage()
        {
            // The order must match the key enum: Unknown is 0, AtRisk is 1, Normal is 2.
            this.StateImageKeys = new string[] { "_PartitionHealth_Unknown", "_PartitionHealth_AtRisk", "_PartitionHealth_Normal" };

            this.StateImageDescriptionKeys = new string[] { "HealthImageState_Unknown", "HealthImageState_AtRisk", "HealthImageState_Normal" };
        }
        #endregion
        #region [Public Methods - Override Base]
        // Base class calls this method to get a custom Image to represent how the icon looks.
        //  You get to decided what the rules are and simply set the CurrentKey member to
        //  determine which image is used to represent us.
        //  Looking at the dataObject that is currently associated with this control instance
        //  You can see if the Id (get the id and name from ValueId.Value...) its holding is 
        //  Normal, Warning, or error and return the proper image accordingly.
        //  You can also query the device to see if their are operator commands that can be
        //  performed that would exclude the device, etc. (show an exclude image over the normal icon?)
        //  The images referenced here can be other images in the Client or in a .Resource project.
        public override void LoadCustomImage()
        {
            if (null != this._dataObject)
            {
                PartitionLite _dscPartitionLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(this._dataObject) as PartitionLite;

                // If the data object is not a PartitionLite, the method returns and leaves
                // _currentKey as it was.
                if (_dscPartitionLite == null) return;

                var healthStatus = _dscPartitionLite.HealthStatus;

                switch (healthStatus)
                {
                    case JALBERIO.Unified.Client.Core.Misc.HealthStates.Normal:
                        this._currentKey = (int)key.PartitionHealthNormal;
                        break;
                    case JALBERIO.Unified.Client.Core.Misc.HealthStates.Warning:
                        this._currentKey = (int)key.PartitionHealthAtRisk;
                        break;
                    // An Error health state is shown with the Unknown image.
                    case JALBERIO.Unified.Client.Core.Misc.HealthStates.Error:
                        this._currentKey = (int)key.PartitionHealthUnknown;
                        // Any other health state leaves _currentKey as it was.
                        break;
                }
            }
            else
                this._currentKey = 0;  //IconUnknown img
        }
        #endregion
    }
}
