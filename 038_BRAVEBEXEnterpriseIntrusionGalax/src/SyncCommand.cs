/*
 * Serializable preset of the manual synchronize action that passes a fixed client action type
 * string as its configuration type.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    [System.Serializable]
    public class SyncCommand : BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.SynchronizeManualAction
    {
        public SyncCommand()
            : base("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.SynchronizationAction")
        {
        }
    }
}
