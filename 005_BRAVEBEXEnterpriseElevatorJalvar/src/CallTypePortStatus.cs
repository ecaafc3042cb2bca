using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects
{
    /// <summary>
    /// Describes the current status of the call edit capability.
    /// </summary>
    public enum CallTypePortStatus 
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        [EnumMember]
        Unknown,
        
        /// <summary>
        /// Unable to determine, so show calls for manual edit.
        /// </summary>
        [EnumMember]
        Offline,
        
        /// <summary>
        /// Capable to perform call editing.
        /// </summary>
        [EnumMember]
        Online
    }    
}
