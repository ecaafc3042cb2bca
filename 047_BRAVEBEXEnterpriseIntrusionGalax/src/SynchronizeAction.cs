/*
 * Exposes the framework's panel synchronization component under this executor type name.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class SynchronizeAction : SynchronizationClientComponent
    {
        public SynchronizeAction(): base()
        {

        }
    }

}
