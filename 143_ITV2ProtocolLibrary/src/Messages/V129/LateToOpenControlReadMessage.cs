using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Late To Open Control message is to Late To Open Control Window for Specific Partitions.
    /// </summary>
    public class LateToOpenControlReadMessage : BaseItv2ProtocolMessage
    {
        #region Public Properties

        /// <summary>
        /// Get Value indicating Acknowledgment of Message sent to Panel.
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Formation of the set Late To Open Control command and command data
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            //Set Command
            Command = new byte[] { 0x07, 0x32 };
            CommandData = new byte[0];
        }

        #endregion
    }
}
