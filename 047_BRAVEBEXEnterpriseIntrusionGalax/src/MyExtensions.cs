namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Extensions [ starting with C#3.0].
    /// </summary>
    public static class MyExtensions
    {
        /// <summary>
        /// Checks the value against the boundary.
        /// </summary>
        /// <param name="value">The value int.</param>
        /// <param name="minimum">The minimum int.</param>
        /// <param name="maximum">The maximum int.</param>
        /// <returns>True if the value lies outside the boundary.</returns>
        public static bool IsWithin(this int value, int minimum, int maximum)
        {
            // Returns true when the value is below minimum or above maximum. Values equal to
            // either bound count as inside and return false.
            if (minimum > value || value > maximum)
                return true;
            return false;       
        }
    }
}
