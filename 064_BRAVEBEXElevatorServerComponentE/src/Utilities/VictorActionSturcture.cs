/*
 * A plain property bag that identifies an action by guid and its source by guid, type string and
 * data service object; it contains no logic.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    public class VictorActionSturcture
    {
        public Guid ActionGUID { get; set; }

        public Guid SourceGUID { get; set; }

        public string SourceType { get; set; }

        public CoreDSO SourceDSO { get; set; }
    }
}
