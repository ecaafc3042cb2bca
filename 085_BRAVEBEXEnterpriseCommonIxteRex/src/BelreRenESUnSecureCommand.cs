using System;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    [Serializable]
    public class BelreRenESUnSecureCommand : BRAVEBEX.Enterprise.Common.ElevatorObjects.UnSecureCommand
    {
        
        /// <summary>
        /// Ties floor-unsecure commands to the BelreRen client handler named by this string;
        /// the name must match the receiving side.
        /// </summary>
        public BelreRenESUnSecureCommand()
            : base("BRAVEBEX.Enterprise.Client.BelreRen.UnSecureFloor")
        {
        
        }
    }
}
