/*
 * Groups a server IP address, an integer id and an acknowledgement type into one settable record
 * with no logic of its own.
 */
using System.Net;
using System.Net.Sockets;
using OTISElevatorProtocolMessages.Messages;
using TransportLibrary.v2;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager
{
    public class AckPacketInformation
    {
        public IPAddress ServerAddress { get; set; }
        public int PcId { get; set; }
        public AckType Pctype { get; set; }
    }
}
