/*
 * Answers every poll message by returning Online, without reading the panel or the received
 * values.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    using System.Collections.Generic;

    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

    internal class PollHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            return MessageHandlingReturnType.Online;
        }
    }
}
