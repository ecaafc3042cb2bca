/*
 * Attaches a strategy to OTISCCUREFloor objects that returns false from both handler methods,
 * whatever key is passed.
 */
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Server.EventServer;

namespace BRAVEBEX.Enterprise.Common.OTISStrategy
{
    [ObjectStrategy(typeof(OTISCCUREFloor))]
    public class OTISFloorStrategy: IActionTargetStrategyHandler
    {
        #region IActionTargetStrategyHandler implementation

        /// <summary>
        /// The key is ignored, so the answer never varies.
        /// </summary>
        public bool CanDirectExecute(ObjectKey objKey)
        {
            return false;
        }

        /// <summary>
        /// This also ignores its key and always answers false.
        /// </summary>
        public bool ManageCauseList(LanneDex.CrossFire.Common.Core.ObjectKey objKey)
        {
            return false;
        }

        #endregion
    }
}
