namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Channel Status Enumration
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum ChannelStatusEnum
    {
        /// <summary>
        /// Channel status unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Channel disabled.
        /// </summary>
        [EnumMember]
        Disabled,

        /// <summary>
        /// Channel disconnected from panel.
        /// </summary>
        [EnumMember]
        Offline,

        /// <summary>
        /// Channel connected to panel.
        /// </summary>
        [EnumMember]
        Online,
        // members the Galaxy objects (038) name
        Idle = 4,
    }
}
