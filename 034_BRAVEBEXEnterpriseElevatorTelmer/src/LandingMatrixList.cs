using System.Collections.Generic;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    /// <summary>
    /// Landing Matrix List
    /// </summary>
    public class LandingMatrixList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LandingMatrixList"/> class.
        /// </summary>
        public LandingMatrixList()
        {
            // All three values start at zero. Two are set here, and DisconnectedMatrix keeps the
            // int default.
            ConnectedMatrix = 0;
            CallType = 0;
        }

        /// <summary>
        /// Gets or sets the type of the call.
        /// </summary>
        /// <value>The type of the call.</value>
        public int CallType { get; set; }

        /// <summary>
        /// Gets or sets the connected matrix.
        /// </summary>
        /// <value>The connected matrix.</value>
        public int ConnectedMatrix { get; set; }

        private int _disconnectedMatrix;

        /// <summary>
        /// Gets or sets the disconnected matrix.
        /// </summary>
        /// <value>The disconnected matrix.</value>
        public int DisconnectedMatrix
        {
            get { return _disconnectedMatrix; }
            set { _disconnectedMatrix = value; }
        }
    }
}
