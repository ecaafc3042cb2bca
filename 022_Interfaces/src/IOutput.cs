using System.Windows.Media;

namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines the interface for IOutput
    /// </summary>
    public interface IOutput
    {
        /// <summary>
        /// Gets the output id
        /// </summary>
        /// <value>The output id</value>
        int OutputID { get; }

        /// <summary>
        /// Gets the allowed action
        /// </summary>
        /// <value>The allowed action</value>
        string AllowedAction { get; }

        /// <summary>
        /// Gets the output type name
        /// </summary>
        /// <value>The output type name</value>
        string OutputTypeName { get; }

        /// <summary>
        /// Gets the output status color brush
        /// </summary>
        /// <value>The output status color brush</value>
        SolidColorBrush OutputStatusColor { get; }
    }
}
