using System.Windows.Media;

namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines interface for IZone
    /// </summary>
    public interface IZone
    {

        /// <summary>
        /// Gets the zone number
        /// </summary>
        /// <value>Zone number</value>
        int ZoneNumber { get; }

        /// <summary>
        /// Gets the zone Name
        /// </summary>
        /// <value>Zone name</value>
        string Name { get; }

        /// <summary>
        /// Gets the zone fault status
        /// </summary>
        /// <value>Zone fault status</value>
        ImageSource FaultStatus { get; }

        /// <summary>
        /// Gets the allowed action which can be done on zone
        /// </summary>
        /// <value>Allowed actions on the zone</value>
        string AllowedAction { get; }

        /// <summary>
        /// Gets the zone open close status
        /// </summary>
        /// <value>Zone open close status</value>
        ImageSource OpenCloseStatus { get; }

        /// <summary>
        /// Gets the object id of the zone
        /// </summary>
        /// <value>Object id</value>
        int ObjectID { get; }

        /// <summary>
        /// Gets the brush for bypass reset color
        /// </summary>
        SolidColorBrush ZoneBypassResetColor { get; }
    }
}
