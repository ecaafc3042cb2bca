using System;

namespace CommunicationManager
{
    /// <summary>
    /// Device Settings
    /// </summary>
    public class DeviceSettings
    {
        /// <summary>
        /// Number of Communication Channels to be created and maintained by the transport layer interface
        /// </summary>
        public Int32 NumberOfChannels { get; set; }

        /// <summary>
        /// Device Identifier 
        /// </summary>
        public Guid DeviceId { get; set; }
    }
}
