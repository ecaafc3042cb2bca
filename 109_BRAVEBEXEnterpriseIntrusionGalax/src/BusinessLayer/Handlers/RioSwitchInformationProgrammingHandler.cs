/*
 * Accepts RIO switch programming messages and returns Default without reading the panel or the
 * values, so this command changes no stored data.
 */
using System.Collections.Generic;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class RioSwitchInformationProgrammingHandler : IHandler
    {
        public MessageHandlingReturnType Handle(GalaxyLocalPanel panel, Dictionary<string, object> values)
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
