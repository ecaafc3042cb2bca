/*
 * Holds a device's integer identifier and name as plain settable properties.
 */
namespace BRAVEBEX.Enterprise.Common.AlarmFWInterface
{
    public class Device
    {
        public int DeviceId { get; set; }
        public string Name { get; set; }
    }
}
