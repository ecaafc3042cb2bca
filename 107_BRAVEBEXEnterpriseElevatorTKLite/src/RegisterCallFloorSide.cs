/*
 * Floor side for register calls. FRONT is 0 and is the SourceSide default.
 */
namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    public enum RegisterCallFloorSide
    {
        FRONT = 0,
        REAR = 1
    }
}
