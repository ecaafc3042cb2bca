using System;

namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines Interface for zone UI handler
    /// </summary>
    public interface IVkZoneUiHandler
    {
        /// <summary>
        /// event to update UI
        /// </summary>
        event EventHandler UpdateUi;
        /// <summary>
        /// Returns the array of zones
        /// </summary>
        /// <returns>Returns array of zones</returns>
        IZone[] GetZones();
    }
}
