namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines activate/deactivate operations
    /// </summary>
    public enum ActivateDeactivate
    {
        /// <summary>
        /// Activate
        /// </summary>
        Activate = 0,
        /// <summary>
        /// Deactivate
        /// </summary>
        Deactivate = 1
    }
}
