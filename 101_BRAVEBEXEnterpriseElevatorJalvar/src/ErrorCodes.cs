namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Error Codes
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// When No Error
        /// </summary>
        NoError = 0,

        /// <summary>
        /// when Exception or the System is Occupied
        /// </summary>
        SystemOccupied = 1,

        /// <summary>
        /// When the Adapter is not able to communicate within a specific time with the DB Service
        /// </summary>
        DatabaseTimeout = 2,

        /// <summary>
        /// When any unknown command is found in the message
        /// </summary>
        UnknownCommand = 3,

        /// <summary>
        /// When the Transaction database is not able to contact the Main database
        /// </summary>
        MainDatabaseNotPresent = 4,

        /// <summary>
        /// When there is some issue at the Server Level
        /// </summary>
        UnexpectedAnswerFromDatabase = 5,

        /// <summary>
        /// When the Card is already assigned to an existing user
        /// </summary>
        CardAlreadyAssignedToAnotherUser = 6,

        /// <summary>
        /// When the Data related to insert chage is not-valid.
        /// </summary>
        DateInRecordNotValid = 10,

        /// <summary>
        /// When the length for the batch is more than 11 characters
        /// </summary>
        WrongLengthForBadgeNumber = 11,

        /// <summary>
        /// When the batch number is in wrong format (It should consists of only digits.) 
        /// </summary>
        WrongFormatForBadgeNumber = 12,

        /// <summary>
        /// When the Exit Date is before the Entry Date.
        /// </summary>
        ExitDateIsBeforeEntryDate = 13,

        /// <summary>
        /// People not found. Thye are in the iRIS database but not in the LAC database.
        /// </summary>
        UserNotFound = 14,

        /// <summary>
        /// No rights found for the floor requested.
        /// </summary>
        InvalidAccessSpecified = 15,
        // Codes 102 names (from the message classes beside them: echoes are the acks, the record requests the messages sent).
        InvalidRow1 = 16,
        InvalidRow2 = 17,
        ParseError = 20,
        SyncError = 21,
        UnknownError = 99,
    }
}
