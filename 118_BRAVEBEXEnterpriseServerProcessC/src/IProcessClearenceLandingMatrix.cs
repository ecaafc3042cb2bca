namespace BRAVEBEX.Enterprise.Server.ProcessClearanceLandingMatrix
{
    using System;
    using LanneDex.CrossFire.Common.DataServiceLayer;

    /// <summary>
    /// Represent IProcessClearenceLandingMatrix interface
    /// </summary>
    internal interface IProcessClearenceLandingMatrix
    {
        #region Public Methods
        /// <summary>
        /// Process Clearance Landing Matrix
        /// </summary>
        /// <param name="personalID">person ID</param>
        /// <param name="elevtaorObjectId">Elevator object ID</param>
        /// <param name="clearanceLandingMatrix">type of clearanceLandingMatrix table</param>
        /// <returns>returns array of CoreDSO objects</returns>
        CoreDSO[] ProcessClearanceLandingMatrix(uint personalID, int elevtaorObjectId, Type clearanceLandingMatrix);
        #endregion Public Methods
    }
}
