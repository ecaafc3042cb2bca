/*
 * Reuses SynchronizationClientComponent unchanged, adding no members of its own.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class SynchronizeAction : SynchronizationClientComponent
    {
    }
}
