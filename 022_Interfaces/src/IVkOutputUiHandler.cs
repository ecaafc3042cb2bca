using System;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines interface for output UI handler
    /// </summary>
    public interface IVkOutputUiHandler
    {
        /// <summary>
        /// returns list of outputs
        /// </summary>
        /// <returns>Returns list of outputs</returns>
        List<IOutput> GetOutputs();

        /// <summary>
        /// Event to update UI
        /// </summary>
        event EventHandler UpdateUi;

    }
}
