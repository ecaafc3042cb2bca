using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines the interface for ITroubleUiHandler
    /// </summary>
    public interface ITroubleUiHandler
    {
        /// <summary>
        /// Gets the Troubles
        /// </summary>
        /// <value>The Troubles</value>
        Dictionary <ImageSource, string> Troubles { get; }

        /// <summary>
        /// Defines the UpdateUi
        /// </summary>
        event EventHandler UpdateUi;
    }
}
