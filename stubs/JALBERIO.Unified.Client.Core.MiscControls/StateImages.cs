// Stand-ins for the JALBERIO client's class/health image bases as the DSC add-ins (121, 132, 133)
// derive from them (JALBERIO.Unified.Client.Core.MiscControls): an image source or an image of an
// object's class and states, keyed by resource keys. The derived class picks the state in
// LoadCustomImage (CurrentKey / _currentKey = index into StateImageKeys); the stand-in loads no
// bitmaps.
using System.Windows.Controls;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace JALBERIO.Unified.Client.Core.MiscControls
{
    public partial class StateImageSourceBase
    {
        public StateImageSourceBase() : this(null) { }

        public StateImageSourceBase(CoreDSO dataObject)
        {
            DataObject = dataObject;
        }

        /// <summary>The object whose state is shown (null for the class image).</summary>
        public CoreDSO DataObject { get; set; }

        /// <summary>Index into StateImageKeys of the state shown.</summary>
        public int CurrentKey { get; set; }

        /// <summary>Full name of the image class drawn for this source.</summary>
        protected virtual string ClassImageTypeName { get { return null; } }

        /// <summary>Sets CurrentKey from DataObject's state; the base keeps the class image.</summary>
        public virtual void LoadCustomImage() { }
    }

    /// <summary>The image of an object's class and state.</summary>
    public class StateImageBase : Image
    {
        protected CoreDSO _dataObject;
        protected int _currentKey;
        /// <summary>The arguments the host passed with the image request (none here).</summary>
        protected System.Data.DataSet _optionalArgs;

        public string[] StateImageKeys { get; set; }
        public string[] StateImageDescriptionKeys { get; set; }

        /// <summary>The object shown; setting it picks the state image.</summary>
        public CoreDSO DataObject
        {
            get { return _dataObject; }
            set { _dataObject = value; LoadCustomImage(); }
        }

        /// <summary>Index into StateImageKeys of the state shown.</summary>
        public int CurrentKey { get { return _currentKey; } }

        /// <summary>Whether a change to the object calls for a new image; the base says no.</summary>
        public virtual bool RequiresImageRefresh(CoreDSO dataObject) { return false; }

        /// <summary>Sets _currentKey from _dataObject's state; the base keeps the class image.</summary>
        public virtual void LoadCustomImage() { }
    }
}
