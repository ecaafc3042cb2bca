namespace ITV2ProtocolLibrary.Messages.V129
{
    using System.Collections.Generic;

    /// <summary>
    /// Class containing implementation of PollMessage
    /// </summary>
    public class PollMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Fill command and command data based 
        /// on the given user request along with command
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            // A poll carries no data and no application sequence.
            this.Command = new byte[2] { 6, 0 };
            this.CommandData = new byte[0];
            this.IsAppSequence = false;
        }

        /// <summary>
        /// Parse PollMessage 
        /// </summary>
        /// <param name="data">Array of byte to parse</param>
        /// <param name="protocolLayerContext">Protocol layer context reference</param>
        /// <returns>Dictionary containing the communication status</returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            // Any reply to the poll counts as a live connection; the data is not inspected.
            return new Dictionary<string, object>() { { Itv2ProtocolResponseKeyConstants.CommunicationStatus, (int)Itv2ProtocolCommunicationStatusEnum.ConnectionEstablished } };
        }
    }
}
