namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// Pairs a virtual zone index with a panel zone number; neither value is range-checked here.
    /// </summary>
    internal class VirtualZoneMapping
    {
        public int VirtualZoneIndex { get; set; }
        public int ZoneNumber { get; set; }
    }

    /// <summary>
    /// Extension helpers on built-in types for this client.
    /// </summary>
    public static class MyExtensions
    {
        /// <summary>
        /// Check if a given number lies outside a given range
        /// </summary> 
        public static bool IsWithin(this int value, int minimum, int maximum)
        {
            // The result is true when the value is outside the inclusive range, despite the method
            // name. For example, 5.IsWithin(1, 4) is true and 3.IsWithin(1, 4) is false. If
            // minimum is greater than maximum, every value counts as outside.
            if (minimum > value || value > maximum)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
