// Elevator floor status, used by 003 FloorStatusArgs, 015 floor journaling and the server components
// 063 Veldadex, 064 ElleTia and 117 OTIS. Normal/Secure/Unsecure keep the values of 044's
// ElevatorObjects.FloorStatus, which the stored FloorStatus property uses.
namespace BRAVEBEX.Enterprise.Elevator.Helper
{
    /// <summary>The access state of a floor (landing) as the elevator drivers report and journal it.</summary>
    public enum FloorStatus
    {
        Normal = 0,
        Secure = 1,
        Unsecure = 2,
        None,
        Locked,
        Unlocked,
        Lock,
        Unlock,
        Disabled,
        DestinationLocked,
        DestinationUnlocked,
        LandingCallUp,
        LandingCallDown,
        NoNextCallContiguous,
        // members the TK floor views (105) name
        Null,
        Release,
        FLOOR_STATUS_NORMAL,
        FLOOR_STATUS_SECURE,
        FLOOR_STATUS_UNSECURE,
    }
}
