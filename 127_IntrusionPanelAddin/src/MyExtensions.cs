/*
 * Adds an int extension reporting whether a value lies outside an inclusive minimum-to-maximum
 * range.
 */
namespace IntrusionPanelAddin
{
    public static class MyExtensions
    {
        public static bool IsWithin(this int value, int minimum, int maximum)
        {
            // Bounds count as inside: 10 with range 1..10 gives false, 11 gives true.
            if (minimum > value || value > maximum)
            {
                return true;
            }
            else return
               false;
        }
    }
}
