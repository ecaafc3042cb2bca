// Stand-in for JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase: the image source of
// a class and its states, by resource keys.
namespace JALBERIO.Unified.Client.Core.MiscControls
{
    public partial class StateImageSourceBase
    {
        public virtual string[] StateImageKeys { get; set; }
        public string[] StateImageDescriptionKeys { get; set; }
    }
}
