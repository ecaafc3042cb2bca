/*
 * Parameterless sync action that fixes ConfigurationType; the base sets the synchronization
 * property and value.
 */
using System;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class SyncCommand : Itv2SynchronizeManualAction
    {
        public SyncCommand() :
            base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.SynchronizationAction")
        {
        }
    }
}
