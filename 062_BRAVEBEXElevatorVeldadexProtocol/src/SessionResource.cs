// Used by 063. The floor count matches the 255-entry landing matrices the driver sends.
namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages.SessionResource
{
    public static class LiftKOMConstants
    {
        /// <summary>Number of floor entries in a landing-point (mask) array.</summary>
        public const int MAX_LP_FLOOR_COUNT = 255;
    }
}
