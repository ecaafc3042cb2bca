/*
 * Call-type data for DOP open frames: FinalMask and the nonzero Lifts become two attributes, and
 * the ids are sent truncated to byte.
 */
using System.Collections.Generic;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities
{
    public class ClearanceCallTypeStructure
    {
        public int CallTypeId { get; set; }

        public int CallTypeOverride { get; set; }

        public byte[] Mask { get; set; }

        public byte[] Lifts { get; set; }

        public List<uint> FinalMask { get; set; }        
    }
}
