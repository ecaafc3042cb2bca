using System;

namespace BRAVEBEX.Enterprise.Elevator.Common
{
    /// <summary>
    /// Enum values are single bytes and are meant to match the codes sent by the controllers.
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// Enum defining the common access control events which may be sent by the controller
        /// </summary>
        public enum CardSwipe : byte
        {
            CardAdmitted = 0x00,
            CardRejected = 0x01,
            InvalidCard = 0x02,
            DoubleSwipe = 0x03,
            CardSwipedLocal = 0x04
        }

        /// <summary>
        /// Enum defining the endian byte message format
        /// </summary>
        public enum Endian : byte
        {
            /// <summary>
            /// These are marker bytes for the byte order of a controller message.
            /// </summary>
            Big = 0x80,
            Little = 0x81,

        }
    }

}
