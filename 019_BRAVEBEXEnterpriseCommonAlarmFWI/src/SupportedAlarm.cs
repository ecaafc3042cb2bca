/*
 * Pairs an integer value with a description; GetAllSupportedAlarms yields these items.
 */
namespace BRAVEBEX.Enterprise.Common.AlarmFWInterface
{
    public class SupportedAlarm
    {
        public int Value { get; set; }

        public string Description { get; set; }
    }
}
