using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.VeldadexDataServiceObjects
{
    /// <summary>
    /// Type of Disconnect Override on the DOP.
    /// </summary>
    public enum DOPDisconnectLock
    {
        /// <summary>
        /// Numeric values 0, 1 and 2 may be what persists, so append new members rather than
        /// reorder.
        /// </summary>
        Specific = 0,
        Open,
        Lock
    }
    ;

}
