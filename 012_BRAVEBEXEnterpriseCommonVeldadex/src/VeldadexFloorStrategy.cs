using LanneDex.CrossFire.Server.EventServer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Common.VeldadexStrategy
{
    /// <summary>
    /// Registers this strategy for VeldadexCCUREFloor objects; both answers are fixed and ignore the
    /// object key.
    /// </summary>
    [ObjectStrategy(typeof(VeldadexCCUREFloor))]

    public class VeldadexFloorStrategy : IActionTargetStrategyHandler
    {
        public bool CanDirectExecute(ObjectKey objKey)
        {
            // Always false, so actions on any floor are never executed directly here.
            return false;
        }

        public bool ManageCauseList(ObjectKey objKey)
        {
            return false;
        }
    }
}
