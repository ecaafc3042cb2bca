using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace IntrusionOutputAddin
{
    public class Itv2OutputClassImage : StateImageBase
    {
        /// <summary>
        /// This must stay the same as the key enum in Itv2OutputClassImageSource, since both index
        /// identical image arrays.
        /// </summary>
        private enum key
        {
            ACTIVE_STATE_ACTIVE = 1, ACTIVE_STATE_INACTIVE = 2, ITV2_OUTPUT_DISABLED = 3
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Itv2OutputClassImage()
        {
            StateImageKeys = new[] { 
                "_4216_Output", 
                "_4216_Output_Active",
                "_4216_Output_Inactive", 
                "_4216_Output_Disabled"  };
            StateImageDescriptionKeys = new[] { 
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", 
                "ITV2_ACTIVE_STATE_ACTIVE", 
                "ITV2_ACTIVE_STATE_INACTIVE", 
                "ITV2_OUTPUT_DISABLED" };
        }

        /// <summary>
        /// the class image source provider encapsulates an add-in specific visual state which will 
        /// be displayed for a specified DataObject instance. this method is used to capture the appropriate
        /// "state" of a data object instance so that it can be added to a previously-created image collection
        /// </summary>
        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                var outputLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as IntrusionLiteObjects.Itv2OutputLite;
                if (outputLite != null)
                {
                    // The disabled state comes first. Any other status on an enabled output leaves
                    // _currentKey unchanged.
                    if (!outputLite.Enabled)
                    {
                        _currentKey = (int)key.ITV2_OUTPUT_DISABLED;
                    }
                    else
                    {
                        if (outputLite.ActiveStatus == IntrusionLiteObjects.OutputActiveStatusLiteEnum.Active)
                        {
                            _currentKey = (int)key.ACTIVE_STATE_ACTIVE;
                        }
                        else if (outputLite.ActiveStatus == IntrusionLiteObjects.OutputActiveStatusLiteEnum.Inactive)
                        {
                            _currentKey = (int)key.ACTIVE_STATE_INACTIVE;
                        }
                    }
                }
            }
            else
            {
                // Index 0 is the plain "_4216_Output" image, used when there is no object.
                _currentKey = 0;
            }
        }
    }
}
