namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;

    /// <summary>
    /// Executor for the 'Reset zone' command.
    /// </summary>
    public class ZoneResetAction : ResetZoneClientComponent
    {
    }
}
