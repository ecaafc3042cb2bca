namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Kept parallel to the primary enum: Unknown is 0 and the default. Reordering members shifts
    /// their implicit numbers, and renaming them or the namespace changes the shared contract.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
    public enum RcgifBackupCommunicationStateEnum
    {
        /// <summary>
        ///   <para>Indicates an unknown connection state for the rcgif backup controller.</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        /// <summary>
        ///   <para>Indicates a connection state offline for the rcgif backup controller.</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Offline,
        /// <summary>
        ///   <para>Indicates a connection state online for the rcgif backup controller.</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Online
    }
}
