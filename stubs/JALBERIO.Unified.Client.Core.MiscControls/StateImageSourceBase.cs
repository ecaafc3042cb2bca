// Stand-in for JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase: the image source of
// a class and its states, by resource keys.
namespace JALBERIO.Unified.Client.Core.MiscControls
{
    public class StateImageSourceBase
    {
        public string[] StateImageKeys { get; set; }
        public string[] StateImageDescriptionKeys { get; set; }
    }
}
