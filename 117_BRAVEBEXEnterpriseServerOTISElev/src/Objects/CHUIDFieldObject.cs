#region Using

using System;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

#endregion Using

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// CHUIDField object for OTISElevatorDriver process.
    /// </summary>
    public class CHUIDFieldObject
    {
        /// <summary>
        /// This method is used to Initialized CHUIDFieldObject.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Get CHUIDFieldObject from cache.
                var cacheFilter = new CacheFilter
                {
                    TypeFullName = typeof(CHUIDField).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                };
               // CHUID fields are loaded without change callbacks; KeepLive keeps the cache in
               // step with the data store.
               BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CHUIDFieldObject.Initialize()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to UnInitialized CHUIDFieldObject.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // After this call GetAssignedCHUIDFields finds nothing in the cache.
                BaseServerComponent.UnLoadCache(typeof(CHUIDField));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CHUIDFieldObject.UnInitialize()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to gets the CHuidField object given the chuid format id and the field number
        /// </summary>
        /// <param name="chuidFormatid"> the chuid format id.</param>
        /// <param name="fieldnumber"> the field number.</param>
        /// <returns> the chuid field object.</returns>
        public static CoreDSO[] GetAssignedCHUIDFields(int chuidFormatid, int fieldnumber)
        {
            var decHelper = new Helper();
            // Both the format ID and the field number must match; more than one field can be
            // returned.
            var coreDetails = decHelper.FindAnyObjectFromCache(typeof(CHUIDField),
                new[] { "CHUIDFormatID", "FieldNumber" }, new object[] { chuidFormatid, fieldnumber });
            if (coreDetails != null && coreDetails.Length != 0)
            {
                return coreDetails;
            }

            // An empty result is returned as null, not as an empty array, so callers must check
            // for null.
            return null;
        }
    }
}
