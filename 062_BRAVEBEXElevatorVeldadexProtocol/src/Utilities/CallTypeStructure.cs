/*
 * Per-call-type masks; ProtocolLib widens one of them to a uint per floor.
 */
namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities
{
    public class CallTypeStructure
    {
        public int CallTypeId { get; set; }

        public byte[] Mask { get; set; }

        public byte[] DisconnectedMask { get; set; }
    }
}
