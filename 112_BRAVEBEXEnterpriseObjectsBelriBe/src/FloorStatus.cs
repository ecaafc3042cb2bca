namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Properties of Veldadex Elevator Floor
    /// </summary>
    public enum FloorStatus
    {
        /// <summary>
        /// Values are implicit, so Normal is zero and reordering changes stored numbers.
        /// </summary>
        Normal,
        Secure,
        Unsecure
    }
}
