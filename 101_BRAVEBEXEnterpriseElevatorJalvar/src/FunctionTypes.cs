namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// This Enum reperesents all the types of the Function which are there in the system
    /// </summary>
    public enum FunctionTypes
    {
        /// <summary>
        /// To keep the Communication between the 2 when there is nothing to talk
        /// </summary>
        IamAlive = 0x00,

        /// <summary>
        /// The Reply for Iam Alive
        /// </summary>
        IamAliveAck = 0x01,

        /// <summary>
        /// The Reply for the Telegram type Add Date and Change Date
        /// </summary>
        ChangeInsertAck = 0x03,

        /// <summary>
        /// The Replies for the Delete Person
        /// </summary>
        DeletePersonAck = 0x05,

        /// <summary>
        /// The Insert/Change Person message
        /// </summary>
        InsertChangePersonNack = 0x06,

        /// <summary>
        /// The Reply sent back for Add/Change Person 
        /// </summary>
        InsertChangeNack = 0x07,

        /// <summary>
        /// The Sent for the Delete Person
        /// </summary>
        DeletePersonWithNack = 0x08,

        /// <summary>
        /// The Response message sent back for the above request
        /// </summary>
        DeleteNack = 0x09,

        /// <summary>
        /// The Function to be used for the Zone Access
        /// </summary>
        SetZoneAccess = 0x0A,

        /// <summary>
        /// The Response function type for the Zone Access
        /// </summary>
        SetZoneAccessAck = 0x0B,

        /// <summary>
        /// The Response function type to the above Request
        /// </summary>
        SetZoneAccessNack = 0x0C,
        // Codes 102 names (from the message classes beside them: echoes are the acks, the record requests the messages sent).
        HeartBeat = IamAlive,
        InsertChangePerson = 0x02,
        InsertChangePersonEcho = ChangeInsertAck,
        DeletePersonnel = 0x04,
        DeletePersonnelEcho = DeletePersonAck,
        FunctionAddPersonnelOrPropertyRecordRequest = InsertChangePersonNack,
        FunctionDeleteSpecificPersonnelOrPropertyRecordRequest = DeletePersonWithNack,
        DeleteCardholderRecord = DeletePersonWithNack,
        RestrictedLandingMatrix = SetZoneAccess,
        RestrictedLandingMatrixEcho = SetZoneAccessAck,
        PcpInsertion = FunctionAddPersonnelOrPropertyRecordRequest,
        PcpDeletion = FunctionDeleteSpecificPersonnelOrPropertyRecordRequest
    }
}
