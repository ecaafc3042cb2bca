/*
 * Builds an outgoing message made of only the command bytes 0x03, 0x03 with empty command data.
 */
namespace ITV2ProtocolLibrary.Messages.V129
{
    public class DownloadCompleteMessage : BaseItv2ProtocolMessage
    {
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] {0x03, 0x03};
            CommandData = new byte[] { };
        }
    }
}
