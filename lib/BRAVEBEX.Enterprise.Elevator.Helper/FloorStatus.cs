// Elevator floor status: written from its callers (003 FloorStatusArgs, 015 floor journaling, and the
// server components 063 Veldadex and 064 ElleTia). Normal/Secure/Unsecure keep the values of 044's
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
    }
}
