/*
 * Maintains a server-side cache of CardFormatField records and reads from it. Initialize loads
 * them through BaseServerComponent.LoadCache with a filter asking the cache to stay live, and
 * UnInitialize unloads that type. GetAssignedCardFormatFields looks up fields whose CardFormatID
 * matches the given id through Helper.FindAnyObjectFromCache. Failures while loading or unloading
 * are traced and swallowed, so callers are never told that the cache is missing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    public class CardFormatFieldObject

    {
        /// <summary>
        /// This method is used to initialize the card format field cache.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                var cacheFilter = new CacheFilter();
                cacheFilter.TypeFullName = typeof(CardFormatField).FullName;
                cacheFilter.PageNumber = 1;
                // Page 1 with a page size of int.MaxValue requests every CardFormatField record in
                // a single page.
                cacheFilter.PageSize = int.MaxValue;
                cacheFilter.KeepLive = true;
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception exception)
            {
                var message =
                    string.Format(CultureInfo.InvariantCulture,
                        "Exception:  CardFormatObject.Initialize()  Exception Details: {0}",
                        exception.Message);
                // The exception is not rethrown and appears in the trace only when verbose tracing
                // is on.
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(CardFormatField));
            }
            catch (Exception exception)
            {
                string message =
                    string.Format(CultureInfo.InvariantCulture,
                        "Exception:  CardFormatObject.UnInitialize()  Exception Details: {0}",
                        exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }


        public static CoreDSO[] GetAssignedCardFormatFields(int id)
        {
            var helperInstance = new Helper();
            var cardFormatFields =
                helperInstance.FindAnyObjectFromCache(typeof(CardFormatField), new[] { "CardFormatID" }, new object[] { id });
            // An empty array is turned into null, so callers must check for null, not only for
            // zero length.
            if (cardFormatFields != null && cardFormatFields.Length > 0)
            {
                return cardFormatFields;
            }
            return null;
        }
    }
}
