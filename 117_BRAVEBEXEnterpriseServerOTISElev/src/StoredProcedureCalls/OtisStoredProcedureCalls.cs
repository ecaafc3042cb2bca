/*
 * Runs the OTISFetchClearancesBasedOnActiveSchedules stored procedure through a service request to
 * IDataServiceEngine's ExecuteStoredProcedure. It returns the DataReturn collection of the
 * parameter object that comes back. Trace lines bracket the call and log the row count. Any
 * exception is caught and logged, so callers get null on failure, when no result comes back, or
 * when the result is not of the expected type.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.OTISObjects.StoredProcedures;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.StoredProcedureCalls
{
    public class OtisStoredProcedureCalls
    {
        /// <summary>
        /// Fetches clearances based on active schedules.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns>List of Core DSO.</returns>
        public static IEnumerable<CoreDSO> GetClearancesForActiveSchedules(OTISFetchClearancesBasedOnActiveSchedules param)
        {
            ObservableDSOCollection dataReturn = null;
            try
            {
                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                    "Started Executing the stored procedure GetClearancesForActiveSchedules to get active clearances for a person");
                // The parameter object is passed as the only element of the argument array for
                // ExecuteStoredProcedure.
                var result = ClientServerConnection.Instance.ServiceRequest(
                    typeof(IDataServiceEngine).FullName, "ExecuteStoredProcedure", new object[] { param });
                if (result != null && result.OperationResult != null)
                {
                    // The result is expected to be the same parameter type with DataReturn filled
                    // in. Any other type returns null at once.
                    param = result.OperationResult as OTISFetchClearancesBasedOnActiveSchedules;
                    if (param == null) return null;
                    dataReturn = param.DataReturn;
                }

                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                    "After Executing the stored procedure GetClearancesForActiveSchedules");
                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                    "Active clearances count for a personnel  " +
                    (dataReturn != null ? dataReturn.Count : 0));
            }
            catch (System.Exception exception)
            {
                var message =
                    string.Format(
                    CultureInfo.InvariantCulture,
                        "Exception: StoredProcedureHelper.GetClearancesForActiveSchedules().  Exception Details: {0}",
                        exception.Message);
                // The message is always written, and written again when the cardswipe switch is
                // on, so it can appear twice.
                Trace.WriteLine(message);
                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch, message);
            }
            // This is still null if the result or its OperationResult was null, or if an exception
            // came before the assignment.
            return dataReturn;
        }
    }
}
