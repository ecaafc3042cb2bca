namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines interface for zone action handler
    /// </summary>
    public interface IVkZoneActionHandler
    {
        /// <summary>
        /// Sets the SelectedZone value to specified value
        /// </summary>
        int SelectedZone { get; set; }

        /// <summary>
        /// Does Bypass reset based on mode
        /// </summary>
        /// <param name="mode">Type of operation Bypass or reset</param>
        /// <param name="zoneNumber">Zone number on which operation is performed</param>
        void ByPassReset(BypassReset mode, int zoneNumber);
    }
}
