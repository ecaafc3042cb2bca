using System.IO;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
    public interface iVELDADEXMessage
    {
        /// <summary>
        /// Returns the wire bytes. DeSerialize reads the same layout back.
        /// </summary>
        byte[] Serialize();
        /// <summary>
        /// DeSerialize , Construct the object from byte stream.
        /// </summary>
        /// <param name="binReader"></param>
        void DeSerialize(BinaryReader binReader);
    }
}
