/*
 * Names a side as none, front or rear, each with an explicit numeric value.
 */
namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    public enum DOP_SIDE
    {
        SIDE_NONE = 0,
        FRONT = 1,
        REAR = 2
    }
}
