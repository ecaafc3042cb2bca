/*
 * Mutable data holder for one panel: its key, object id, account number, Guid, name, online state
 * and whether system status was requested.
 */
using LanneDex.CrossFire.Common.Core;
using System;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{

    internal class GalaxyLocalPanel
    {
        public ObjectKey ObjectKey { get; set; }
        public int ObjectId { get; set; }
        public int AccountNumber { get; set; }
        public Guid Guid { get; set; }
        public bool IsOnline { get; set; }
        public string Name { get; set; }
        public bool SystemStatusRequested { get; set; }
    }
}
