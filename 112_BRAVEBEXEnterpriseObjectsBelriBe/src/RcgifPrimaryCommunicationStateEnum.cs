namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Unknown is first, so it has the value 0 and is what a default or unset field holds. Renaming
    /// the namespace or members changes the contract other services expect.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
    public enum RcgifPrimaryCommunicationStateEnum
    {
        /// <summary>
        ///   <para>Indicates an unknown connection state for the rcgif primary controller.</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        /// <summary>
        ///   <para>Indicates a connection state offline for the rcgif primary controller.</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Offline,
        /// <summary>
        ///   <para>Indicates a connection state online for the rcgif primary controller.</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Online
    }
}
