/*
 * Carries an emergency command for one object, with on and off texts and a state flag, as a
 * serializable event payload that can be turned into a web-service notification through the sender
 * that raised it.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs
{
	[Serializable]
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs")]
	public sealed class EmergencyCommandEventArgs : System.EventArgs, IWSNotification
	{
		[DataMember]
		public int ObjectID { get; set; }

		[DataMember]
		public string EmergencyONText { get; set; }

		[DataMember]
		public string EmergencyOFFText { get; set; }

		[DataMember]
		public bool State { get; set; }

		public EmergencyCommandEventArgs(int esObjectID, string emergencyONText, string emergencyOFFText, bool state)
		{
			ObjectID = esObjectID;
			EmergencyONText = emergencyONText;
			EmergencyOFFText = emergencyOFFText;
			State = state;
		}
		public WSNotification ExtractWSNotification(LanneDex.CrossFire.Common.Core.INotifier sender, System.Globalization.CultureInfo culture)
		{
			// A null sender gives null; otherwise the notification holds the sender's
			// OptimizedObject and this class's full type name, not these property values.
			if (sender != null)
				return new WSNotification(sender.OptimizedObject, GetType().FullName);

			return null;
		}
	}
}
