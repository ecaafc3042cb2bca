/*
 * Keeps a live cache of card formats and carries card-format edits and deletions over to the OTIS
 * DEC card links that point at them. Initialize loads every CardFormat into the shared server
 * cache with the changed and deleted callbacks attached, so the two static handlers run when the
 * cache reports a change; UnInitialize drops that cache. Both handlers skip template formats and
 * find links through OtisDecCardMap.GetCardFormatFromCache by the format's GUID, so they rely on
 * the OTISDECCardLink cache being loaded as well. On change each link gets the format's current
 * CHUIDFormatID; on delete each link is deleted on the server.
 */
#region Using

using System;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using LanneDex.CrossFire.Common.Core;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;

#endregion Using

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// CardFormat object for OTISElevatorDriver process.
    /// </summary>
    public class CardFormatObject
    {
        /// <summary>
        /// The custom changed callback for CardFormat.
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = CardFormatChanged;

        /// <summary>
        /// The custom deleted callback for CardFormat.
        /// </summary>
        private static readonly EventHandler CustomDeletedCallback = CardFormatDeleted;

        /// <summary>
        /// This method is used to Initialized CardFormatObject.
        /// </summary>
        public void Initialize()
        {
            // Page 1 with a page size of int.MaxValue asks for all card formats in one page, and
            // KeepLive keeps the cache current so the callbacks fire on later edits. A failure is
            // only traced, so the driver carries on without this cache and without the callbacks.
            try
            {
                // Get CardFormat from cache.
                var cacheFilter = new CacheFilter
                    {
                        TypeFullName = typeof(CardFormat).FullName,
                        PageNumber = 1,
                        PageSize = int.MaxValue,
                        KeepLive = true,
                        customChangedCallback = CustomChangedCallback,
                        customDeletedCallback = CustomDeletedCallback
                    };
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CardFormatObject.Initialize()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to UnInitialized CardFormatObject.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                // Removes the CardFormat cache that Initialize loaded.
                BaseServerComponent.UnLoadCache(typeof(CardFormat));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CardFormatObject.UnInitialize()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to handle the changed card format.
        /// </summary>
        /// <param name="sender"> object sending event.</param>
        /// <param name="eventArgs"> event arguments.</param>
        private static void CardFormatChanged(object sender, EventArgs eventArgs)
        {
            try 
            {
                // A null sender or null arguments leave nothing to map, so the event is ignored.
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                // Only ObjectChangedEventArgs are acted on; any other EventArgs type falls through
                // and nothing happens.
                var objChangedEventArgs = eventArgs as ObjectChangedEventArgs;
                if (objChangedEventArgs != null)
                {
                    // The cached core object is turned into its data service object; anything that
                    // is not a CardFormat becomes null through the as cast and is skipped below.
                    var cardFormat = ((CoreDSO)sender).ToDataServiceObject() as CardFormat;
                    // Template card formats are never pushed to links.
                    if (cardFormat == null || cardFormat.Template)
                    {
                        return;
                    }
                    
                    // Gives null when no link carries this format's GUID; the next check treats
                    // null and an empty array alike.
                    var cardFormatLink = OtisDecCardMap.GetCardFormatFromCache(cardFormat.GUID);
                    if (cardFormatLink != null && cardFormatLink.Any())
                    {
                        foreach (CoreDSO coreDso in cardFormatLink)
                        {
                            var link = coreDso.ToDataServiceObject() as OTISDECCardLink;
                            if (link != null)
                            {
                                // Writes only the CHUIDFormatID column of the link, keyed by the
                                // link's ObjectID. For example, a format whose CHUIDFormatID is
                                // now 5 sets CHUIDFormatID = 5 on every cached link that has its
                                // GUID.
                                ClientServerConnection.Instance.UpdateObject(new ObjectKey(
                                    typeof(OTISDECCardLink),
                                    new object[] { link.ObjectID }), new[] { "CHUIDFormatID" }, new object[] { cardFormat.CHUIDFormatID });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed update partway through the loop is traced here and the remaining links
                // are not visited; links updated before the failure keep the new value.
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CardFormatObject.CardFormatChanged()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to handle the deleted card format.
        /// </summary>
        /// <param name="sender"> object sending event.</param>
        /// <param name="eventArgs"> event arguments.</param>
        private static void CardFormatDeleted(object sender, EventArgs eventArgs)
        {
            try
            {
                // Same conversion and template skip as in CardFormatChanged.
                var cardFormat = ((CoreDSO)sender).ToDataServiceObject() as CardFormat;
                if (cardFormat == null || cardFormat.Template)
                {
                    return;
                }

                var cardFormatLink = OtisDecCardMap.GetCardFormatFromCache(cardFormat.GUID);
                if (cardFormatLink != null && cardFormatLink.Any())
                {
                    foreach (CoreDSO coreDso in cardFormatLink)
                    {
                        // Each link returned for the format's GUID is deleted through its own
                        // ObjectKey.
                        ClientServerConnection.Instance.DeleteObject(coreDso.ToDataServiceObject().ObjectKey);
                    }
                }
            }
            catch (DataServiceException ex)
            {
                // Only DataServiceException is caught here; any other exception type leaves this
                // handler and goes to whatever raised the callback.
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CardFormatObject.CardFormatDeleted()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }
    }
}
