/*
 * Applies a single-zone bypass status message to the matching zone. When both the zone number and
 * bypass flag are present and the zone exists and is enabled, it stores Bypassed or NotBypassed on
 * the zone and journals the same value with the zone and panel names, using the PersistMessage
 * from the filter check. Failures are logged and the handler reports Default on every path.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class SingleZoneBypassStatusHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2BusinessLayer.Models.Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // The per-second event counter is bumped for every message, including ones ignored
                // below.
                ObjectHelper.IncrementNoOfEventsReceivedPerSecond(() => PerfCounter.NoOfEventsReceivedPerSecondSample.Increment());

                // Messages lacking either key are dropped silently and still return Default.
                if (values.ContainsKey("Zone") && values.ContainsKey("BypassStatus"))
                {
                    // Throws if the value is not a boxed bool; the catch below logs it.
                    bool isBypassed = (bool)values["BypassStatus"];

                    Itv2Zone zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId((int)values["Zone"], panel.ObjectId);

                    string[] propertyNames = new string[] { "BypassStatus" };

                    if (zone != null && zone.Enabled)
                    {
                        CoreDSO dsoZone = new CoreDSO(zone.ObjectKey);
                        dsoZone["Name"] = zone.Name;

                        CoreDSO dsoPanel = new CoreDSO(panel.ObjectKey);
                        dsoPanel["Name"] = panel.Name;

                        DataServiceObject dsoZoneObject = dsoZone.ToDataServiceObject();

                        DataServiceObject dsoPanelObject = dsoPanel.ToDataServiceObject();

                        // The stored status is written before journaling, so a journal failure
                        // leaves the update in place.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, propertyNames, isBypassed ? new object[] { ZoneBypassStatusEnum.Bypassed } : new object[] { ZoneBypassStatusEnum.NotBypassed });

                        //Generate Journal Events
                        EventNotificationHandlers.NotificationUtility notificationUtility = new EventNotificationHandlers.NotificationUtility();
                        BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage persistMessage;
                        notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.BypassStatusEventNotifications, out persistMessage);
                        // The journaled value mirrors the one just stored, derived from the same
                        // flag.
                        if (isBypassed)
                            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneBypassStatusActivity(dsoZoneObject, dsoPanelObject, ZoneBypassStatusEnum.Bypassed, persistMessage);
                        else
                            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneBypassStatusActivity(dsoZoneObject, dsoPanelObject, ZoneBypassStatusEnum.NotBypassed, persistMessage);
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "SingleZoneBypassStatusHandler.Handle().", panel.Name);
            }
            // Default is returned on every path, including after a logged exception, matching
            // GetHandleType.
            return MessageHandlingReturnType.Default;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
