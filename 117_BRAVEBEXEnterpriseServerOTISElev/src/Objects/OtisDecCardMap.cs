/*
 * Holds the OTIS DEC card links in the shared server cache and looks them up by DEC GUID or by
 * card-format GUID, plus one direct server query by card-format id. Initialize loads every
 * OTISDECCardLink with KeepLive set, and UnInitialize removes it. CardFormatObject's change and
 * delete handlers read this cache through GetCardFormatFromCache, so it needs to be loaded for
 * them to find any links. The two cache finders return null rather than an empty array when
 * nothing matches.
 */
#region Using

using System;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;

#endregion Using

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// OtisDecCardMap object for OTISElevatorDriver process.
    /// </summary>
    public class OtisDecCardMap
    {
        /// <summary>
        /// This method is used to Initialized OtisDecCardLink.
        /// </summary>
        public static void Initialize()
        {
            // Page 1 with a page size of int.MaxValue loads every link; no callbacks are attached,
            // the cache is only read by the finders below. Failures are traced and the driver
            // continues.
            try
            {
                // Get OtisDecCardLink from cache.
                var cacheFilter = new CacheFilter
                                      {
                                          TypeFullName = typeof(OTISDECCardLink).FullName,
                                          PageNumber = 1,
                                          PageSize = int.MaxValue,
                                          KeepLive = true,
                                      };
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  OtisDecCardLink.Initialize()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to Cleanup the OtisDecCardLink cache.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(OTISDECCardLink));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  OtisDecCardLink.UnInitialize()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to Get the mult cards assigned to the same DEC using the decGuid.
        /// </summary>
        /// <param name="decGuid">The passed GUID.</param>
        /// <returns>returns the list of CoreDSO.</returns>
        public static CoreDSO[] GetAssignedCardFormats(Guid decGuid)
        {
            Helper dequeueObject = new Helper();
            // Matches links whose DecGuid equals the given GUID; several cards assigned to one DEC
            // give several entries.
            var coreArray = dequeueObject.FindAnyObjectFromCache(typeof(OTISDECCardLink),
                                                          new[] { "DecGuid" }, new object[] { decGuid });
            // An empty result is folded into null, so callers only need to test for null.
            if (coreArray != null && coreArray.Length > 0)
            {
                return coreArray;
            }

            return null;
        }

        /// <summary>
        /// Queries the server rather than the cache, with the id bound to the ? placeholder; the as
        /// cast turns a missing or differently typed result into null.
        /// </summary>
        public static OTISDECCardLink GetCardFormat(int cardFormatid)
        {
            return
                ClientServerConnection.Instance.FindObject(typeof (OTISDECCardLink), "CardFormatID = ?", new object[]{cardFormatid}) as OTISDECCardLink;
        }

        /// <summary>
        /// The GUID passed in is matched against each link's CardFormatGuid; CardFormatObject
        /// passes CardFormat.GUID here.
        /// </summary>
        public static CoreDSO[] GetCardFormatFromCache(Guid cardFormatid)
        {
            // This method gets the cached card links of the card format.
            Helper dequeueObject = new Helper();
            var coreObjects = dequeueObject.FindAnyObjectFromCache(typeof(OTISDECCardLink),
                                                                   new[] { "CardFormatGuid" },
                                                                   new object[] { cardFormatid });
            // As with GetAssignedCardFormats, no match returns null instead of an empty array.
            if (coreObjects != null && coreObjects.Length > 0)
            {
                return coreObjects;
            }

            return null;
        }
    }
}
