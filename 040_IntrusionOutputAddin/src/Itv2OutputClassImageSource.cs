using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace IntrusionOutputAddin
{
    public class Itv2OutputClassImageSource : StateImageSourceBase
    {
        /// <summary>
        /// The values are positions in StateImageKeys, and 0 is the plain "_4216_Output" image.
        /// Both arrays must keep this order.
        /// </summary>
        private enum key
        {
            ACTIVE_STATE_ACTIVE = 1, ACTIVE_STATE_INACTIVE = 2, ITV2_OUTPUT_DISABLED = 3
        }

        /// <summary>
        /// Protected member of string[] type to be overriden in derived class to represent
        /// a set of image keys associated with the implementing class.
        /// This is an accessor that allows a client to retrieve the list of images at any given sequence.
        /// </summary>
        public override string[] StateImageKeys
        {
            get
            {
                return new[] { 
                    "_4216_Output", 
                    "_4216_Output_Active",
                    "_4216_Output_Inactive", 
                    "_4216_Output_Disabled" };
            }
        }

        /// <summary>
        /// Provides the type name of the object for which it draws an image
        /// </summary>
        protected override string ClassImageTypeName
        {
            get { return typeof(Itv2OutputClassImage).FullName; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dataObject"></param>

        public Itv2OutputClassImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            // The description keys are matched to StateImageKeys by position and must keep the
            // same length and order.
            StateImageDescriptionKeys = new[] { 
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", 
                "ITV2_ACTIVE_STATE_ACTIVE", 
                "ITV2_ACTIVE_STATE_INACTIVE", 
                "ITV2_OUTPUT_DISABLED" };
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Itv2OutputClassImageSource() : this(null)
        {
        }

        /// <summary>
        /// the class image source provider encapsulates an add-in specific visual state which will 
        /// be displayed for a specified DataObject instance. this method is used to capture the appropriate
        /// "state" of a data object instance so that it can be added to a previously-created image collection
        /// </summary>
        public override void LoadCustomImage()
        {
            if (DataObject != null)
            {
                var outputLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as IntrusionLiteObjects.Itv2OutputLite;
                if (outputLite != null)
                {
                    // The disabled state takes priority over the active status. An enabled output
                    // with any status other than Active or NotActive keeps its previous
                    // CurrentKey.
                    if (!outputLite.Enabled)
                    {
                        CurrentKey = (int)key.ITV2_OUTPUT_DISABLED;
                    }
                    else
                    {
                        if (outputLite.ActiveStatus == IntrusionLiteObjects.OutputActiveStatusLiteEnum.Active)
                        {
                            CurrentKey = (int)key.ACTIVE_STATE_ACTIVE;
                        }
                        else if (outputLite.ActiveStatus == IntrusionLiteObjects.OutputActiveStatusLiteEnum.Inactive)
                        {
                            CurrentKey = (int)key.ACTIVE_STATE_INACTIVE;
                        }
                    }
                }
            }
            else
            {
                // With no data object, the plain output image at index 0 is used.
                CurrentKey = 0;
            }
            
        }
    }
}
