/*
 * Announces a personnel synchronization over a set of object IDs and its sync type, as a
 * serializable event payload convertible to a web-service notification.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs
{
	[Serializable]
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs")]
	public sealed class SynchronizeEventArgs : System.EventArgs, IWSNotification
	{
		public SynchronizeEventArgs(IEnumerable<int> objectIds, PersonnelSyncState synchronizationType)
		{
			// The sequence is kept as passed, with no copy or null check, so its contents are read
			// whenever it is enumerated.
			ObjectIds = objectIds;
			SynchronizationType = synchronizationType;
		}

		[DataMember]
		public IEnumerable<int> ObjectIds { get; set; }

		[DataMember]
		public PersonnelSyncState SynchronizationType { get; set; }

		/// <summary>
		/// Explicit implementation, callable only through an IWSNotification reference; a null
		/// sender gives null.
		/// </summary>
		WSNotification IWSNotification.ExtractWSNotification(LanneDex.CrossFire.Common.Core.INotifier sender, CultureInfo culture)
		{
			if (sender != null)
				return new WSNotification(sender.OptimizedObject, GetType().FullName);

			return null;
		}
	}
}
