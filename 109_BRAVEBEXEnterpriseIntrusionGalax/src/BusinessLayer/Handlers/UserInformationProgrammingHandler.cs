/*
 * Accepts user-programming messages and returns Default without touching the panel or the values,
 * so user data is not stored here.
 */
using System.Collections.Generic;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class UserInformationProgrammingHandler : IHandler
    {
        public MessageHandlingReturnType Handle(GalaxyLocalPanel panel, Dictionary<string, object> values)
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
