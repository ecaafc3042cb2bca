namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines interface for partition action handler
    /// </summary>
    public interface IVkPartitionActionHandler
    {
        /// <summary>
        /// Sets the SelectedPartition to the specified value
        /// </summary>
        int SelectedPartition { get; set;}

        /// <summary>
        /// Arms specified partition
        /// </summary>
        /// <typeparam name="T">Type parameter passed in this method</typeparam>
        /// <param name="mode">Type of mode during arm</param>
        /// <param name="partitionNumber">Partition number to be armed</param>
        void ArmPartition<T>(T mode, int partitionNumber);

        /// <summary>
        /// Disarms specified partition
        /// </summary>
        /// <param name="partitionNumber">Partition number to be disarmed</param>
        void DisarmPartition(int partitionNumber);
    }
}
