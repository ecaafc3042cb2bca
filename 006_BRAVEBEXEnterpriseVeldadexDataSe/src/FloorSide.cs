using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.VeldadexDataServiceObjects
{
    /// <summary>
    /// Type of Floor Side a floor has.
    /// </summary>
    public enum FloorSide
    {
        /// <summary>
        /// Stored as Int32 in HomeFloorSide. SIDE_NONE (2) is the default, so keep the existing
        /// order.
        /// </summary>
        FRONT = 0,
        REAR,
        SIDE_NONE,
        // the name 083 reads when no side is stored
        None = SIDE_NONE
    }
    ;



}
