/*
 * Contract implemented by message handlers: each receives the local panel and the parsed field
 * dictionary and returns a MessageHandlingReturnType.
 */
using System.Collections.Generic;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal interface IHandler
    {
        MessageHandlingReturnType Handle(GalaxyLocalPanel panel, Dictionary<string, object> values);
    }
}
