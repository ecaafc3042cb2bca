/*
 * Holds the action values for zones, partitions and panels; each enum numbers its members from
 * zero in declaration order.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    #region Enumerations
    public enum GalaxyZoneActions
    {
        Bypass,
        Reset
    }
    public enum GalaxyPartitionActions
    {
        Set,
        Unset
    }
    public enum GalaxyPanelActions
    {
        Synchronize,
        // members the Galaxy server component (109) names
        ForceSynchronizeAction = 1,
    }
    #endregion

}
