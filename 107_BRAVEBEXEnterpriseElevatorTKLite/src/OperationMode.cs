/*
 * Four numbered modes, 0 to 3, pairing PIN entry with sleep-mode settings.
 */
namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    public enum OperationMode
    {
        PinEntrySleepModeDisabled = 0,
        PinEnableSleepDisabledMode = 1,
        PinDisableSleepEnabledMode = 2,
        PinEntrySleepModeEnabled = 3
    }
}
