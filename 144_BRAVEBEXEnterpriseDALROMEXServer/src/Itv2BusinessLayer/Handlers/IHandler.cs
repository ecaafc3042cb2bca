/*
 * Defines the contract for a handler that takes a local panel and a dictionary of named values and
 * returns one of the outcome codes in the enum below.
 */
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal interface IHandler
    {
        MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values);
    }

    internal enum MessageHandlingReturnType
    {
        /// <summary>
        /// Default is the only negative member; the others run from 1 to 10 with no gaps.
        /// </summary>
        Default = -1,
        Reconnect = 1,
        ProceedToNext = 2,
        HandleSuccess = 3,
        HandleError = 4,
        Completed = 5,
        Online = 6,
        Offline = 7,
        RequestTrouble = 8,
        HandleFunctionNotAvailable = 9,
        EnableEventBuffer = 10

    }
}
