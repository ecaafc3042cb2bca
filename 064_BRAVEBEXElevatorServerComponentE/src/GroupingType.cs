// The grouping of a kiosk's operation-mode schedules. ElevatorSystem passes
// GroupingType.None as the default operation mode of ScheduleOperationMode.FindActiveOperationMode, whose
// documentation names that default "0".
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    public static class GroupingType
    {
        public const int None = 0;
    }
}
