// Stand-in for a member of JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase that the ITV2
// partition add-in (128) names: the verb its class image is registered under.
namespace JALBERIO.Unified.Client.Core.MiscControls
{
    public partial class StateImageSourceBase
    {
        public const string ClassImageVerb = "ClassImage";
    }
}
