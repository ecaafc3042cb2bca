// Stand-in for the JALBERIO framework's two-argument CreateUIElement that the TK kiosk add-in (106) calls on
// its services (a screen of a lite type and verb, without arguments).

namespace JALBERIO.Unified.Client.Framework.Interfaces
{
    public static class ElevatorAppServicesExtensions
    {
        public static object CreateUIElement(this IAppServices appServices, string guiType, string guiVerb)
        {
            return appServices == null ? null : appServices.CreateUIElement(guiType, guiVerb, null);
        }
    }
}
