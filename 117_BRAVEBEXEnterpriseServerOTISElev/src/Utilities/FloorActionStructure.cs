/*
 * Carries what one floor action needs: the floor index and its override status, the related manual
 * action or event, and a VictorActionSturcture that identifies the source by GUID, type string and
 * data object.
 */
using System;
using BRAVEBEX.Enterprise.Elevator.Helper;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;


namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
	public class FloorActionStructure
    {
		public int FloorIndex { get; set; }
		public FloorStatus FloorOverrideStatus { get; set; }
		public ManualAction ManualActionObject { get; set; }
		public XFEvent EventActionObject { get; set; }
		public VictorActionSturcture ActionEventArgs { get; set; }
    }

	public class VictorActionSturcture
	{
		public Guid ActionGUID { get; set; }
		public Guid SourceGUID { get; set; }
		public string SourceType { get; set; }
		public CoreDSO SourceDSO { get; set; }

	}
}
