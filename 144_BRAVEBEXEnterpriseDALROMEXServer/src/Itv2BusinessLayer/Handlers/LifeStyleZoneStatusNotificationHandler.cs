/*
 * Tracks whether zones are open or closed from lifestyle status reports. It finds the zone by
 * number under the panel and compares the reported status with the stored OpenCloseStatus. The
 * zone is updated and a journal entry is written only when the state actually changes, so repeated
 * reports of the same state do nothing. The journal entry uses the message contract from the
 * ZoneStatusChanged alarm filter check. Errors are logged, and Default is always returned.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
  internal class LifeStyleZoneStatusNotificationHandler : IHandler
  {
    public MessageHandlingReturnType Handle(Models.Itv2LocalPanel panel, Dictionary<string, object> values)
    {
      try
      {
        var zoneNumber = (int)values["ZoneNumber"];
        // If no zone has this number, zone is null and the first use of zone.ObjectKey throws; the
        // catch block logs it and nothing is updated.
        var zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);
        var status = values["Status"];
        var notificationUtility = new NotificationUtility();
        // The filter check runs before the status is known, so it happens even for reports that
        // end up changing nothing.
        notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneStatusChanged, out PersistMessage messageContract);

        ////Create DSO object for journal
        var zoneObject = new LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO(zone.ObjectKey)
        {
          ["Name"] = zone.Name
        };

        var panelObject = new LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO(panel.ObjectKey)
        {
          ["Name"] = panel.Name
        };

        var dsoZoneObject = zoneObject.ToDataServiceObject();
        var dsoPanelObject = panelObject.ToDataServiceObject();

        // Status values are compared by their enum names, so a boxed enum or the matching string
        // both work. Any status other than open or closed changes nothing.
        if (status.ToString() == ITV2ProtocolLibrary.Itv2LifeStyleZoneStatusEnum.ZoneOpen.ToString())
        {
          // Comparing with the stored state drops duplicate open reports. A zone already Open gets
          // neither an update nor a journal entry.
          if (zone.OpenCloseStatus != BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Open)
          {
            // The stored state is written before the journal entry, so a failure in journalling
            // still leaves the zone marked Open.
            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, new[] { nameof(zone.OpenCloseStatus) }, new object[] { BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Open });
            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneOpenCloseStatusActivity(dsoZoneObject, dsoPanelObject, BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Open, messageContract);
          }
        }
        else if (status.ToString() == ITV2ProtocolLibrary.Itv2LifeStyleZoneStatusEnum.ZoneClosed.ToString() && zone.OpenCloseStatus != BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Close)
        {
          // This mirrors the open branch: only a zone not already Close is updated and then
          // journalled.
          ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, new[] { nameof(zone.OpenCloseStatus) }, new object[] { BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Close });
          Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneOpenCloseStatusActivity(dsoZoneObject, dsoPanelObject, BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Close, messageContract);
        }
      }
      catch (Exception e)
      {
        e.LogException($"LifeStyleZoneStatusNotificationHandler.Handle().", panel.Name);
      }
      return MessageHandlingReturnType.Default;
    }

    /// <summary>
    /// Returns Default regardless of state, the same value Handle returns.
    /// </summary>
    public MessageHandlingReturnType GetHandleType()
    {
      return MessageHandlingReturnType.Default;
    }
  }
}
