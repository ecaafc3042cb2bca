using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace IntrusionUserAddin
{
    /// <summary>
    /// Class image of an ITV2 panel user. A user has no live state, so only the template
    /// flag picks between the two images.
    /// </summary>
    public class Itv2UserClassImage : StateImageBase
    {
        /// <summary>
        /// This must stay the same as the key enum in Itv2UserClassImageSource, since both index
        /// identical image arrays.
        /// </summary>
        private enum key
        {
            ITV2_USER = 0, ITV2_USER_TEMPLATE = 1
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Itv2UserClassImage()
        {
            StateImageKeys = new[] {
                "_4216_User",
                "_4216_User_Template" };
            StateImageDescriptionKeys = new[] {
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "ITV2_USER_TEMPLATE" };
        }

        /// <summary>
        /// Picks the image of the user this image shows: the template image for a template user,
        /// the plain user image otherwise and when there is no object.
        /// </summary>
        public override void LoadCustomImage()
        {
            _currentKey = (int)key.ITV2_USER;
            if (_dataObject != null)
            {
                var userLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as IntrusionLiteObjects.Itv2UserLite;
                if (userLite != null && userLite.Template)
                {
                    _currentKey = (int)key.ITV2_USER_TEMPLATE;
                }
            }
        }
    }

    /// <summary>
    /// The image source published for ITV2 panel users (the same images and states as
    /// Itv2UserClassImage).
    /// </summary>
    public class Itv2UserClassImageSource : StateImageSourceBase
    {
        private enum key
        {
            ITV2_USER = 0, ITV2_USER_TEMPLATE = 1
        }

        public override string[] StateImageKeys
        {
            get
            {
                return new[] {
                    "_4216_User",
                    "_4216_User_Template" };
            }
        }

        /// <summary>
        /// Provides the type name of the object for which it draws an image
        /// </summary>
        protected override string ClassImageTypeName
        {
            get { return typeof(Itv2UserClassImage).FullName; }
        }

        public Itv2UserClassImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            StateImageDescriptionKeys = new[] {
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "ITV2_USER_TEMPLATE" };
        }

        public Itv2UserClassImageSource() : this(null)
        {
        }

        public override void LoadCustomImage()
        {
            CurrentKey = (int)key.ITV2_USER;
            if (DataObject != null)
            {
                var userLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as IntrusionLiteObjects.Itv2UserLite;
                if (userLite != null && userLite.Template)
                {
                    CurrentKey = (int)key.ITV2_USER_TEMPLATE;
                }
            }
        }
    }
}
