using LanneDex.CrossFire.Common;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects
{
    /// <summary>
    /// Possible states for the Jalvaro Elevator Monitor 
    /// </summary>    
    public enum JalvaroElevatorMonitorState
    {
        /// <summary>
        /// State has not been determined.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Jalvaro Elevator Monitor object's status has been determined to be Online (Device is in communication with the server).
        /// </summary>
        Online = 1,

        /// <summary>
        /// Jalvaro Elevator Monitor object's status has been determined to be Offline (Device is not in communication with the server).
        /// </summary>
        Offline = 2,

        /// <summary>
        /// The personnel are being pushed to the elevator.
        /// </summary>
        Synchronizing = 3,

        /// <summary>
        /// Emergency Recall is in ON state.
        /// </summary>
        EmergencyRecallON = 4
    };
}
