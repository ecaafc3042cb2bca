/*
 * Card swipe outcomes stored as a byte, and the message type that SharedTimerLogic checks to
 * decide whether to update its card-swipe performance counters.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    public class Enums
    {
        public enum CardSwipe :byte
        {
            CardAdmitted = 0,
            CardRejected = 1,
            InvalidCard = 2,
            DoubleSwipe = 3
        }

        public enum MessageType : int
        {
            None = 0,
            CardSwipe = 1
        }
    }
}
