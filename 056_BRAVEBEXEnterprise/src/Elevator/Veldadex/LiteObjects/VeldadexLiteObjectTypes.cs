/*
 * Returns a fixed full type name for Veldadex landings through a static read-only property.
 */
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	public static class VeldadexLiteObjectTypes
	{
		public static string VeldadexLandingTypeFullName
		{
			get
			{
				return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREFloor";
			}
		}
	}
}
