/*
 * Handler result codes: Default is -1, Reconnect is 1, and later members count up from it, ending
 * with Offline at 7.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal enum MessageHandlingReturnType
    {
        Default = -1,
        Reconnect = 1,

        ProceedToNext,

        HandleSuccess,

        HandleError,

        Completed,

        Online,

        Offline
    }
}
