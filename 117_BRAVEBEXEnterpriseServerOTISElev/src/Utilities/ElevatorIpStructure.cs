/*
 * Holds a primary and a secondary IP address as plain, unchecked strings.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
    public class ElevatorIpStructure
    {
        public string PrimaryIpAddress { get; set; }
        public string SecondaryIpAddress { get; set; }
    }
}
