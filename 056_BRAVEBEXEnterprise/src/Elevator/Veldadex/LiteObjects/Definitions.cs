namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    /// <summary>
    /// It is a class that includes different enumerations that are needed across different classes and objects.
    /// </summary>
    public class Definitions
    {
        /// <summary>
        /// Floor Status.
        /// </summary>
        public enum FloorStatus
        {
            /// <summary>
            /// Normal level.
            /// </summary>
            Normal,
            /// <summary>
            /// Secure level.
            /// </summary>
            Secure,
            /// <summary>
            /// Unsecure level.
            /// </summary>
            Unsecure,
        };

        /// <summary>
        /// Kiosk Activity Control - disconnect lock mode type
        /// </summary>
        public enum DOPDisconnectLock
        {
            /// <summary>
            /// Lock to specific landing
            /// </summary>
            Specific,
            /// <summary>
            /// Lock to Open
            /// </summary>
            Open,
            /// <summary>
            /// Lock to close
            /// </summary>
            Lock,
            /// <summary>
            /// The elevator editor's (090) name for "neither Open nor Lock": the specific disconnected
            /// landing matrix applies, so it is stored as Specific.
            /// </summary>
            None = Specific,
        };
    }
}
