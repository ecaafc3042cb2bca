/*
 * Implements the handler contract for a cancel-download message as a no-op. Neither the panel nor
 * the values are read, and both methods report Default.
 */
using System.Collections.Generic;

using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class CancelDownloadHandler : IHandler
    {
        /// <summary>
        /// The arguments are ignored, and returning Default is the whole result of handling this
        /// message.
        /// </summary>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            return MessageHandlingReturnType.Default;
        }


        /// <summary>
        /// returns MessageHandlingReturnType
        /// </summary>
        /// <returns>MessageHandlingReturnType</returns>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
