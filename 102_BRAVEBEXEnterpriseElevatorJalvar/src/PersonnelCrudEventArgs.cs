/*
 * Event data carrying a Personnel record, a delete flag and a clearance-pair ID that stays
 * int.MinValue unless assigned.
 */
using System;

using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent {
	public class PersonnelCrudEventArgs : EventArgs {
		public bool IsDelete { get; set; }

		public Personnel PersonnelRecord { get; set; }

		public int PCPairClearanceID {
			get { return personnelClearancePair; }
			set { personnelClearancePair = value; }
		}
		private int personnelClearancePair = int.MinValue;
	}
}
