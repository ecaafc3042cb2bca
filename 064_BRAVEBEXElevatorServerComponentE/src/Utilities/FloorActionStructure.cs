/*
 * A property bag for one floor action: the floor index, its override status, and the manual
 * action, event and action-source details set with it. No property is checked or defaulted here.
 */
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    public class FloorActionStructure
    {
        public int FloorIndex { get; set; }
        public FloorStatus FloorOverrideStatus { get; set; }
        public ManualAction ManualActionObject { get; set; }
        public XFEvent EventActionObject { get; set; }
        public VictorActionSturcture ActionEventArgs { get; set; }
    }
}
