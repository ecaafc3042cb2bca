/*
 * Galaxy-named subclass of PartitionZoneLink that adds no members of its own.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    public class PartitionZonePair : BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionZoneLink
    {
    }
}
