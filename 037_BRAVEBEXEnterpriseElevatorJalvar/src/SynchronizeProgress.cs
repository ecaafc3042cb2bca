/*
 * Reports synchronization progress for one object as current and total personnel counts,
 * serializable and convertible to a web-service notification from its sender.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs
{
	[Serializable]
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs")]
	public sealed class SynchronizeProgress : System.EventArgs, IWSNotification
	{
		[DataMember]
		public int TotalPersonnelCount { get; set; }

		[DataMember]
		public int CurrentSyncCount { get; set; }

		[DataMember]
		public int ObjectID { get; set; }

		/// <summary>
		/// Arguments run ID, total, current: (5, 200, 40) gives ObjectID 5, TotalPersonnelCount
		/// 200, CurrentSyncCount 40; nothing is range-checked.
		/// </summary>
		public SynchronizeProgress(int esObjectID, int totalCount, int curCount)
		{
			TotalPersonnelCount = totalCount;
			CurrentSyncCount = curCount;
			ObjectID = esObjectID;
		}
		public WSNotification ExtractWSNotification(LanneDex.CrossFire.Common.Core.INotifier sender, System.Globalization.CultureInfo culture)
		{
			if (sender != null)
				return new WSNotification(sender.OptimizedObject, GetType().FullName);

			return null;
		}
	}
}
