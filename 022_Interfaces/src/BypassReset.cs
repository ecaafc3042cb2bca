namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines bypass reset operations
    /// </summary>
    public enum BypassReset
    {
        /// <summary>
        /// Bypass
        /// </summary>
        Bypass = 0,
        /// <summary>
        /// Reset
        /// </summary>
        Reset = 1
    }
}
