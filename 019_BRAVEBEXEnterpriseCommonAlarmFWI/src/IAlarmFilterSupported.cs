using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Common.AlarmFWInterface
{
    /// <summary>
    /// Interface that can be implemented by a type that supports alarm filtering.
    /// </summary>
    public interface IAlarmFilterSupported
    {
        /// <summary>
        /// Gets the type name for the implementing type.
        /// </summary>
        string TypeDescription { get; }

        /// <summary>
        /// Provides all the supported alarms for the implementing type.
        /// </summary>
        /// <returns>Supported alarms.</returns>
        IEnumerable<SupportedAlarm> GetAllSupportedAlarms();
    }
}
