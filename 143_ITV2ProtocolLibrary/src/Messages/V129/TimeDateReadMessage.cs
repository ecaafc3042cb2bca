/*
 * Builds a time and date read request: command 0x07 0x31 with an empty payload and no
 * acknowledgement required.
 */
namespace ITV2ProtocolLibrary.Messages.V129
{
    public class TimeDateReadMessage : BaseItv2ProtocolMessage
    {
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x07, 0x31 };
            CommandData = new byte[] {};
        }
    }
}
