using System.Collections.Generic;
using System.Windows.Media;

namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines interface for IPartition
    /// </summary>
    public interface IPartition
    {
        /// <summary>
        /// Gets the number
        /// </summary>
        /// <value>The number</value>
        int Number { get; }

        /// <summary>
        /// Gets the name
        /// </summary>
        /// <value>The name</value>
        string Name { get; }

        /// <summary>
        /// Gets the status
        /// </summary>
        /// <value>The status</value>
        string Status { get; }

        /// <summary>
        /// Gets the status image
        /// </summary>
        /// <value>The status image</value>
        ImageSource StatusImage { get; }

        /// <summary>
        /// Gets the list current status enum
        /// </summary>
        Dictionary<object, ImageSource> ListCurrentStatusEnum { get; }



        /// <summary>
        /// Gets the status color
        /// </summary>
        /// <value>The status color</value>
        Color StatusColor { get; }

        /// <summary>
        /// Gets the next action
        /// </summary>
        /// <value>The next action</value>
        string NextAction { get; }

        /// <summary>
        /// Gets a value indicating whether is partition arm disarm enabled
        /// </summary>
        /// <value>The is partition arm disarm enabled</value>
        bool IsPartitionArmDisarmEnabled { get; }
    }
}
