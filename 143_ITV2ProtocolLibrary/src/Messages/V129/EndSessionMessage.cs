namespace ITV2ProtocolLibrary.Messages.V129
{
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to create end session message
    /// </summary>
    public class EndSessionMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Gets a value indicating whether to ack this message or not
        /// </summary>
        public override bool IsAckNeeded
        {
            get 
            {
                return false; 
            }
        }

        #region public methods

        /// <summary>
        /// Used to prepare byte array ready to send to panel
        /// </summary>
        /// <param name="context">Protocol Appp connetion context object</param>
        /// <returns>Byte array ready to send to panel</returns>
        public override byte[] PrepareData(ref object context)
        {
            // This message overrides PrepareData itself, so the command is set here; an end
            // session carries no data and no application sequence.
            this.Command = new byte[2] { 6, 11 };
            this.CommandData = new byte[0];
            this.IsAppSequence = false;

            var data = MessageHelper.CreateMessageData(
                this.Command, 
                this.CommandData, 
                this.IsAppSequence,
                this.IsAppSequenceIncrement,
                context as Itv2ProtocolLayerContext,
                false);

            // context is reassigned to the result of the as cast, so an object of another type
            // comes back as null to the caller.
            Itv2ProtocolLayerContext protocolAppConnectionContext = context as Itv2ProtocolLayerContext;
            context = protocolAppConnectionContext;

            LogHelper.PrintPrepareValue(this.GetType().Name, data);
            
            return data;
        }
        
        #endregion
    }
}
