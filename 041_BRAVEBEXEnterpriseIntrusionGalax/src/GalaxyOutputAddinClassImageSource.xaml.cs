/*
 * Applies the same state-to-icon mapping as GalaxyOutputAddinClassImage, but to an image source
 * built from a CoreDSO. LoadCustomImage reads the lite form of DataObject and sets CurrentKey,
 * which indexes StateImageKeys and StateImageDescriptionKeys. ClassImageTypeName returns
 * GalaxyOutputAddinClassImage's full type name.
 */
using System.Windows;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    public class GalaxyOutputAddinClassImageSource : StateImageSourceBase
    {

        /// <summary>
        /// The values are positions in the key arrays: 1 is active, 2 inactive and 3 disabled,
        /// while 0 is the standard icon.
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
        public GalaxyOutputAddinClassImageSource() : this(null)
        {
        }

        /// <summary>
        /// The parameterless constructor passes null here, so LoadCustomImage can run with a null
        /// DataObject.
        /// </summary>
        public GalaxyOutputAddinClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "Galaxy_ACTIVE_STATE_ACTIVE",
                "Galaxy_ACTIVE_STATE_INACTIVE", "Galaxy_OUTPUT_DISABLED"};
        }

        protected override string ClassImageTypeName
        {
            get { return typeof(GalaxyOutputAddinClassImage).FullName; }
        }

        /// <summary>
        /// A new array is built on each call, in the same order as the description keys and the
        /// enum.
        /// </summary>
        public override string[] StateImageKeys
        {
            get
            {
                return new[] { "_4216_Output", "_4216_Output_Active", "_4216_Output_Inactive", "_4216_Output_Disabled" };
            }
        }

        public override void LoadCustomImage()
        {
            if (this.DataObject != null)
            {
                // The lite object is disposed when this block ends, including on the early return
                // for a disabled output.
                using (GalaxyOutputLite galaxyOutputLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as GalaxyOutputLite)
                {
                    if (galaxyOutputLite != null)
                    {
                        // Disabled takes precedence, so an output that is active but disabled gets
                        // key 3.
                        if (galaxyOutputLite.Enabled == false)
                        {
                            CurrentKey = (int)key.Galaxy_OUTPUT_DISABLED;
                            return;
                        }
                        // Any status other than Active or Inactive leaves CurrentKey as it was.
                        switch (galaxyOutputLite.ActiveStatus)
                        {
                            case OutputActiveStatusLiteEnum.Active:
                                CurrentKey = (int)key.ACTIVE_STATE_ACTIVE;
                                break;
                            case OutputActiveStatusLiteEnum.Inactive:
                                CurrentKey = (int)key.ACTIVE_STATE_INACTIVE;
                                break;
                        }
                    }
                    else
                    {
                        // Unlike the image class, a null DataObject leaves CurrentKey untouched,
                        // while an object that does not convert to GalaxyOutputLite resets it to
                        // 0.
                        CurrentKey = 0;
                    }
                }
            }
        }
    }
}
