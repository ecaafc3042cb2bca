/*
 * Implements the handler contract for a start-download message without acting on it. Both methods
 * return ProceedToNext, and the panel and values are not read.
 */
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{

    internal class StartDownloadHandler : IHandler
    {
        /// <summary>
        /// Nothing is read or changed here; ProceedToNext is the whole result, the same value
        /// GetHandleType reports.
        /// </summary>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            return MessageHandlingReturnType.ProceedToNext;
        }

        /// <summary>
        /// returns MessageHandlingReturnType
        /// </summary>
        /// <returns>MessageHandlingReturnType</returns>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
