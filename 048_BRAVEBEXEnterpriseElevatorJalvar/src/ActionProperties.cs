// The properties the Jalvaro manual actions set:
// emergency recall on/off writes the elevator's EmergencyReCallStatus, personnel synchronization its SynchronizingStatus.
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

    internal static class EmergencyReCallOnProperty
    {
        public const string MethodName = JalvaroElevator.EmergencyReCallStatusProperty.MethodName;
    }

    internal static class PersonnelSynchronizationOffProperty
    {
        public const string MethodName = JalvaroElevator.SynchronizingStatusProperty.MethodName;
    }
}
