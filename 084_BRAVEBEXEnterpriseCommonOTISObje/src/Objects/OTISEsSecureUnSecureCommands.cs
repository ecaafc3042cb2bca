using System;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// Serializable so the command can be copied or sent as a whole object.
    /// </summary>
    [Serializable]
    public class OTISEsSecureCommand : SecureCommand
    {
        /// <summary>
        /// Creates a SecureFloor command object
        /// </summary>
        public OTISEsSecureCommand() : base("BRAVEBEX.Enterprise.Client.OTIS.SecureFloor")
        {
        }
    }

    [Serializable]
    public class OTISEsUnSecureCommand : UnSecureCommand
    {
        /// <summary>
        /// Creates a UnSecureFloor command object
        /// </summary>
        public OTISEsUnSecureCommand() : base("BRAVEBEX.Enterprise.Client.OTIS.UnSecureFloor")

        {
        }
    }
}
