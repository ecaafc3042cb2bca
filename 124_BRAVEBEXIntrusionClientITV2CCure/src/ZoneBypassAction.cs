namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

    /// <summary>
    /// Executor for the use Bypass Zone action.
    /// </summary>
    public class ZoneBypassAction : BypassZoneClientComponent
    {
    }
}
