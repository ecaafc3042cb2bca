/*
 * A SetProperty action preset to write the Unsecure floor status into the FloorStatus property,
 * with the caller naming the configuration type it applies to.
 */
using System;
using System.Globalization;
// ReSharper disable RedundantUsingDirective
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.ElevatorObjects.Properties;
// ReSharper restore RedundantUsingDirective

namespace BRAVEBEX.Enterprise.Common.ElevatorObjects
{
	[Serializable]
	public class UnSecureCommand : SetProperty
	{
		public UnSecureCommand(string configurationtype)
		{
	        Property = "FloorStatus";
            // The member is turned into its name and parsed back, then converted, giving its
            // integer value, 2 for Unsecure.
            Value =  Convert.ToInt32(Enum.Parse(typeof(FloorStatus), FloorStatus.Unsecure.ToString()), CultureInfo.InvariantCulture);
			ConfigurationType = configurationtype;
		}
	}
}
