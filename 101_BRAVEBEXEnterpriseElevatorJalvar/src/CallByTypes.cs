namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Telegram Types for the comuincation
    /// </summary>
    public enum CallByTypes
    {
        /// <summary>
        /// To keep the Communication between the 2 when there is nothing to talk
        /// </summary>
        IamAlive = 0,

        /// <summary>
        /// The reply for the Iam Alive
        /// </summary>
        IamAliveAck = 1,

        /// <summary>
        /// The acknowledgement for the call by profile
        /// </summary>
        CallByProfileAck = 3,

        /// <summary>
        /// The acknowledgement for the call by ID
        /// </summary>
        CallByIDWithAck = 5,

        /// <summary>
        /// The acknowledgement for the direct call
        /// </summary>
        DirectCallWithAck = 7,

        /// <summary>
        /// The call by profile
        /// </summary>
        CallByProfileWithNack = 12,

        /// <summary>
        /// The negative reply for the call by profile
        /// </summary>
        CallByProfileNack = 13,

        /// <summary>
        /// The call by ID
        /// </summary>
        CallbyIDWithNack =14,

        /// <summary>
        /// The negative reply for the call by ID
        /// </summary>
        CallbyIDNack = 15,

        /// <summary>
        /// The direct call
        /// </summary>
        DirectCallWithNack = 16,

        /// <summary>
        /// The negative reply for the direct call
        /// </summary>
        DirectCallNack = 17,
        // Codes 102 names (from the message classes beside them: echoes are the acks, the record requests the messages sent).
        HeartBeat = IamAlive,
        CallbyIDAck = 6,
        DirectCallAck = 8,
        ZONEALLOCATIONMATRIXWRITE = 18,
        ZONEALLOCATIONMATRIXWRITELT = 19,
    }
}
