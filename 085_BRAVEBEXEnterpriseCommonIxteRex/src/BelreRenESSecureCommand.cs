using System;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    [Serializable]
    public class BelreRenESSecureCommand : BRAVEBEX.Enterprise.Common.ElevatorObjects.SecureCommand
    {
        /// <summary>
        /// Ties floor-secure commands to the BelreRen client handler named by this string; the
        /// name must match the receiving side.
        /// </summary>
        public BelreRenESSecureCommand()
            : base("BRAVEBEX.Enterprise.Client.BelreRen.SecureFloor")
        { 
        
        }
    }
}
