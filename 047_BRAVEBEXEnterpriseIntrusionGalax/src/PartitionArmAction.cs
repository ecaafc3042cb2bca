using System;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Client side managed class for Partition Arm Action.
    /// </summary>
    public class PartitionArmAction : PartitionArmClientComponent
    { 
    }
}
