using System;
using System.Collections;

namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines interface for Partition UI handler
    /// </summary>
    public interface IVkPartitionUiHandler
    {
        /// <summary>
        /// Event to update UI
        /// </summary>
        event EventHandler UpdateUi;

        /// <summary>
        /// Returns partitions array
        /// </summary>
        /// <returns>Returns partitions array</returns>
        IPartition[] GetPartitions();

        /// <summary>
        /// Returns arm enum string map
        /// </summary>
        /// <returns>Returns arm enums string map</returns>
        IDictionary GetArmEnumsButtonStringMap();

        /// <summary>
        /// disposes timer if timer exists
        /// </summary>
        void DisposeTimer();
        /// <summary>
        /// intitializes timer if timer does not exists
        /// </summary>
        void IntitializeTimer();
    }
}
