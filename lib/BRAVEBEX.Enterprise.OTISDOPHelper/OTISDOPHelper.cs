using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise
{
    /// <summary>
    /// Helpers for OTIS DOPs (kiosks) and their landings, named by 084's OTISESFloor.Delete.
    /// </summary>
    public static class OTISDOPHelper
    {
        /// <summary>
        /// Removes the card properties that refer to a landing being deleted. No object type in this
        /// suite stores per-card landing properties (the card-to-landing rights live in the clearance
        /// landing matrices, which the caller deletes itself), so there is nothing further to remove.
        /// </summary>
        public static void DeleteLandingCardProperties(Landing landing)
        {
        }
    }
}
