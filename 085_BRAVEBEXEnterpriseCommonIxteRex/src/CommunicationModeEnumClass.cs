namespace BRAVEBEX.Enterprise.Common.IxteRex {
    /// <summary>
    /// Simple wrapper class for the communication mode enumeration.
    /// </summary>
    public class CommunicationModeEnumClass {
        
        /// <summary>
        /// The constructor has no body; the type only serves as a container for the nested
        /// CommunicationModeEnum.
        /// </summary>
        public CommunicationModeEnumClass() {
        }
        
        /// <summary>
        /// Permitted Values.
        /// </summary>
        public enum CommunicationModeEnum : int {
            
            /// <summary>
            /// Broadcast.
            /// </summary>
            Broadcast = 0,
            
            /// <summary>
            /// Unicast.
            /// </summary>
            Unicast = 1,

            // the names the client (074) and the C•CURE objects (114) use for the same enum
            BROADCAST = Broadcast,
            UNICAST = Unicast,
            USB = 2,
            USB_IP = 3,
        }
    }
}
