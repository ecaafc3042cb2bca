/*
 * Applies a batch of zone bypass states read from a panel. For each zone number in the message, it
 * finds the enabled zone record and journals a bypass or unbypass only when the reported state
 * differs from the stored one. It then writes the new BypassStatus. Disabled or unknown zones are
 * skipped. Any failure stops the loop and is logged, and zones earlier in the batch keep their
 * updates.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using ITV2ProtocolLibrary;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class BypassZoneReadHandler : IHandler
    {
        #region Private Attributes
        private readonly Object _objectLock = new Object();
        #endregion

        #region Public Methods
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                ObjectHelper.IncrementNoOfEventsReceivedPerSecond(() =>
                {
                    PerfCounter.NoOfEventsReceivedPerSecondSample.Increment();
                });

                // ZoneData must be a Dictionary<int, Itv2ZoneBypassUnbypassedEnum>; a missing key
                // or another type throws before any zone is touched.
                Dictionary<int, Itv2ZoneBypassUnbypassedEnum> dicZonesBypass = (Dictionary<int, Itv2ZoneBypassUnbypassedEnum>)values["ZoneData"];
                foreach (int zoneNumber in dicZonesBypass.Keys)
                {
                    // Ignoring hardware partition and zone events if disabled - for the panel
                    Itv2Zone itv2Zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone
                        .FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);
                    if (itv2Zone != null && itv2Zone.Enabled)
                    {
                        Itv2ZoneBypassUnbypassedEnum stateValue = dicZonesBypass[zoneNumber];
                        // A reported state that is neither Bypassed nor Unbypassed is stored as
                        // Unknown, with no journal entry.
                        ZoneBypassStatusEnum bypassStatus = ZoneBypassStatusEnum.Unknown;

                        var utility = new NotificationUtility();
                        // The alarm filter is checked inside the loop, so journalType is worked
                        // out again for every zone in the batch.
                        utility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneBypass, out var journalType);

                        var zoneDSO = new CoreDSO(itv2Zone.ObjectKey) { ["Name"] = itv2Zone.Name };
                        var itv2PanelDSO = new CoreDSO(panel.ObjectKey) { ["Name"] = panel.Name };
                        DataServiceObject zoneObject = zoneDSO.ToDataServiceObject();
                        DataServiceObject itv2PanelObject = itv2PanelDSO.ToDataServiceObject();
                        // Example: stored NotBypassed and reported Bypassed journals a bypass.
                        // Stored Bypassed and reported Bypassed journals nothing, so repeated
                        // reads do not repeat entries.
                        if (stateValue == Itv2ZoneBypassUnbypassedEnum.Bypassed)
                        {
                            bypassStatus = ZoneBypassStatusEnum.Bypassed;

                            // Bypass
                            if (itv2Zone.BypassStatus != ZoneBypassStatusEnum.Bypassed)
                            {
                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneBypassStatusActivity(zoneObject, itv2PanelObject, ZoneBypassStatusEnum.Bypassed, journalType);
                            }
                        }

                        if (stateValue == Itv2ZoneBypassUnbypassedEnum.Unbypassed)
                        {
                            bypassStatus = ZoneBypassStatusEnum.NotBypassed;

                            // Unbypass
                            if (itv2Zone.BypassStatus != ZoneBypassStatusEnum.NotBypassed)
                            {
                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneBypassStatusActivity(zoneObject, itv2PanelObject, ZoneBypassStatusEnum.NotBypassed, journalType);
                            }
                        }

                        // The status is written on every pass, even when unchanged or Unknown, so
                        // the stored value follows the latest read.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(itv2Zone.ObjectKey, new[] { "BypassStatus" }, new object[] { bypassStatus });
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "BypassZoneReadHandler.Handle().", panel.Name);
            }

            // ProceedToNext is returned both on success and after a logged failure.
            return MessageHandlingReturnType.ProceedToNext;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
        #endregion
    }
}
