/*
 * Lists monitor states; Unknown comes first, so it is zero and the default value.
 */
namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    public enum VeldadexESMonitorState
    {
        Unknown,
        Online,
        Offline
    }
}
