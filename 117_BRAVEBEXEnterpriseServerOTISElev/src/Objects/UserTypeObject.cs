/*
 * Loads and unloads the cache of elevator direct call records and looks up a record by elevator
 * object ID. Initialize and UnInitialize are instance methods, so a caller needs a UserTypeObject
 * instance to start and stop the cache. The finder is static and reads that same cache, so it
 * depends on Initialize having run.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    public class UserTypeObject
    {
        public void Initialize()
        {
            try
            {
                // Requests all records in one page with no change callbacks; load failures go only
                // to trace output, so the caller is not told the cache is missing.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISCCUREElevatorDirectCall).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true
                });
            }
            catch (Exception exception)
            {
                var loggingMessage = String.Format(CultureInfo.InvariantCulture,
                                                   "Exception:  UserTypeObject.Initialize()  Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, loggingMessage);
            }
        }

        public void UnInitialize()
        {
            try
            {
                // Unload failures are likewise only traced, so shutdown continues.
                BaseServerComponent.UnLoadCache(typeof(OTISCCUREElevatorDirectCall));
            }
            catch (Exception exception)
            {
                var loggingMessage = String.Format(CultureInfo.InvariantCulture,
                                                   "Exception:  UserTypeObject.UnInitialize()  Exception Details: {0}",
                                                   exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, loggingMessage);
            }
        }

        /// <summary>
        /// Searches the cache by ElevatorObjectID and returns only the first match; null is
        /// returned when nothing matches or when that match does not convert to
        /// OTISESElevatorDirectCall.
        /// </summary>
        public static OTISESElevatorDirectCall FindEdaObjectByElevatorObjectId(int edaObjectId)
        {
            var helper = new Helper();
            var objects = helper.FindAnyObjectFromCache(typeof(OTISCCUREElevatorDirectCall), new[] { "ElevatorObjectID" },
                                                        new object[] { edaObjectId });
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as OTISESElevatorDirectCall;
            }
            return null;
        }
    }
}
