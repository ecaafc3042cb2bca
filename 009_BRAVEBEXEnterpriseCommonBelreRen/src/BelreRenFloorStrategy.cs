/*
 * Registers an action-target strategy for the floor object type through the ObjectStrategy
 * attribute; both interface methods ignore the given key and return false.
 */
using LanneDex.CrossFire.Server.EventServer;
using LanneDex.CrossFire.Common.Core;


namespace BRAVEBEX.Enterprise.Common.BelreRenStatergy
{
    /// <summary>
    /// The object strategy class for the LanlaVel floor.
    /// </summary>
    [ObjectStrategy(typeof(BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor))]
    public class BelreRenFloorStrategy : IActionTargetStrategyHandler
    {
        #region Implementation of IActionTargetStrategyHandler

        public bool CanDirectExecute(ObjectKey objKey)
        {
            // The result is constant, so no per-object state is read for whatever key is passed.
            return false;
        }

        public bool ManageCauseList(ObjectKey objKey)
        {
            return false;
        }
        #endregion
    }
}
