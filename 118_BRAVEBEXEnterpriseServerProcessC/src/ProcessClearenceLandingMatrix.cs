namespace BRAVEBEX.Enterprise.Server.ProcessClearanceLandingMatrix
{
    using System;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Elevator.Common;

    /// <summary>
    /// Represent ProcessClearenceLandingMatrix class
    /// </summary>
    public class ProcessClearenceLandingMatrix : IProcessClearenceLandingMatrix
    {
        #region Fields
        private readonly ElevatorSystemPerformanceCounters performanceCounters;
        private readonly PersonnelClearanceMap personnelClearanceMap;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessClearenceLandingMatrix" /> class.
        /// </summary>
        /// <param name="perfCounters">ElevatorSystemPerformanceCounters object</param>
        public ProcessClearenceLandingMatrix(ElevatorSystemPerformanceCounters perfCounters)
        {
            this.performanceCounters = perfCounters;
            this.personnelClearanceMap = new PersonnelClearanceMap();
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Process Clearance Landing Matrix
        /// </summary>
        /// <param name="personID">person ID</param>
        /// <param name="elevatorObjectID">Elevator Object ID</param>
        /// <param name="clearanceLandingMatrix">type of ClearanceLandingMatrix table</param>
        /// <returns>returns array of objects</returns>
        public CoreDSO[] ProcessClearanceLandingMatrix(uint personID, int elevatorObjectID, Type clearanceLandingMatrix)
        {
            try
            {
                // Counters are optional, so a null counter set or aggregate skips sampling.
                if (this.performanceCounters != null && this.performanceCounters.CpuDatabasePerformanceAggregate != null)
                {
                    // Samples the database CPU counter before the lookup; the value read is
                    // discarded.
                    this.performanceCounters.CpuDatabasePerformanceAggregate.NextValue();
                }

                // Null means no match for any reason: no clearances, no matrix type, no rows for
                // the elevator or no overlap. Callers must check for null, not for an empty array.
                return this.personnelClearanceMap.FindAllClearanceLandingMatrixForPersonnel(personID, elevatorObjectID, clearanceLandingMatrix);
            }
            catch (Exception exception)
            {
                // Unwraps one level of inner exception, as the map does, so the caller gets the
                // innermost rethrown error.
                throw exception.InnerException ?? exception;
            }
        }
        #endregion Public Methods
    }
}
