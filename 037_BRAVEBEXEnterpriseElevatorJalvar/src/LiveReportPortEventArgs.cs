/*
 * Reports a live-report-port event for one object by its ID, serializable as a data contract and
 * convertible to a web-service notification.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs
{
	[Serializable]
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs")]
	public sealed class LiveReportPortEventArgs : System.EventArgs, IWSNotification
	{
		[DataMember]
		public int ObjectID { get; set; }

		public LiveReportPortEventArgs(int esObjectID)
		{
			ObjectID = esObjectID;
		}
		public WSNotification ExtractWSNotification(LanneDex.CrossFire.Common.Core.INotifier sender, System.Globalization.CultureInfo culture)
		{
			// Without a sender this gives null; else it wraps the sender's OptimizedObject with
			// this type's full name.
			if (sender != null)
				return new WSNotification(sender.OptimizedObject, GetType().FullName);

			return null;
		}
	}
}
