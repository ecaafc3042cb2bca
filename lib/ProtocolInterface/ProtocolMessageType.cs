namespace ProtocolInterface
{
    /// <summary>
    /// What a received packet is, as the protocol layer classifies it.
    /// </summary>
    public enum ProtocolMessageType
    {
        Normal,
        Response,
        Ack,
        Nack,
        Error,
        Invalid,
        Transaction
    }
}
