namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines arm disarm operations
    /// </summary>
    public enum ArmDisarm
    {
        /// <summary>
        /// Arm
        /// </summary>
        Arm = 0,
        /// <summary>
        /// Disarm
        /// </summary>
        Disarm = 1
    }
}
