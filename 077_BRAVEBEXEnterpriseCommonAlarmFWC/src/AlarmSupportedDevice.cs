/*
 * Pairs a display name with the class type it was found on.
 */
namespace BRAVEBEX.Enterprise.Common.AlarmFWCommonUILibrary
{
    public class AlarmSupportedDevice
    {
        public string Name { get; set; }

        public System.Type DeviceType { get; set; }
    }
}
