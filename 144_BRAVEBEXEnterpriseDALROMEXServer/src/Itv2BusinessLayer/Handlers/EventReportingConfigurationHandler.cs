/*
 * Applies a panel's reply about which events it reports to the stored data. For the zone
 * open/close event type, it sets the NotifyOpenClose flag on every stored zone of the panel, based
 * on whether that zone's number is in the reported list. For lifestyle events, it saves the
 * panel's event buffer bytes and buffer-enable flag on the panel record. Exceptions are logged
 * with the panel name and not rethrown. The method returns ProceedToNext on every path except a
 * null dictionary, which returns Default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
  internal class EventReportingConfigurationHandler : IHandler
  {
    public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
    {
      try
      {
        // A null dictionary is the only input that returns Default; a missing EventType key, an
        // unhandled event type and a caught exception all fall through to ProceedToNext.
        if (values == null)
          return MessageHandlingReturnType.Default;

        //Get event type
        if (values.ContainsKey("EventType"))
        {
          // This is a direct cast, so the stored value must be a boxed EventType; any other type
          // throws InvalidCastException, and the catch block only logs it.
          var eventType = (ITV2ProtocolLibrary.EventType)values["EventType"];
          switch (eventType)
          {
            //Zone enable/disable notifications
            case ITV2ProtocolLibrary.EventType.ZoneOpenClose:
              if (values.ContainsKey("Zones"))
              {
                // Each entry is an object key, an array of property names and a matching array of
                // values, in that order, as the bulk update call expects.
                var zoneWiseData = new List<object[]>();
                //Get list of active zones
                var zoneNumbers = ((byte[])values["Zones"]).ToList();
                //Get all zones
                var zones = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindAllZoneBasedOnDeviceId(panel.ObjectId).Select(z => z as Itv2IntrusionZone).ToList();

                for (int index = 0; index < zones.Count; index++)
                {
                  var zone = zones[index];
                  // The zone number is narrowed to byte so that Contains compares it against the
                  // byte list the panel sent.
                  var zoneNum = (byte)zone.ZoneNumber;
                  //If zone is part of active zone list then set flag to true, otherwise false
                  var enableDisableFlagValue = zoneNumbers.Contains(zoneNum);
                  // Every stored zone gets an entry, not just the listed ones, so zones left out
                  // of the list are switched off. For example, the list {1, 3} with zones 1 to 4
                  // stored sets 1 and 3 to true and 2 and 4 to false.
                  zoneWiseData.Add(new object[] { zone.ObjectKey, new[] { "NotifyOpenClose" }, new object[] { enableDisableFlagValue } });
                }

                // When the panel has no stored zones, the list stays empty and no bulk update is
                // sent.
                if(zoneWiseData.Count>0)
                  ClientServerConnection.Instance.BulkUpdateObject(zoneWiseData.ToArray(), true);
              }
              break;
            //Panel event reporting
            case ITV2ProtocolLibrary.EventType.LifeStyleEvents:
              if(values.ContainsKey("PanelEventBufferByte"))
              {
                var panelEvents = values["PanelEventBufferByte"];
                // EnableEventBuffer is read without a key check. If it is absent,
                // KeyNotFoundException is caught below and the panel record is left unchanged.
                var enableBuffer = (bool)values["EnableEventBuffer"];

                var panelobj = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                // The property names and values are matched by position: EventConfiguration gets
                // the raw buffer object, and EnablePanelEventBuffer gets the bool.
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(panelobj, new[] { "EventConfiguration", "EnablePanelEventBuffer" }, new object[] { panelEvents, enableBuffer });
              }
              break;
          }
        }
      }
      catch (Exception e)
      {
        e.LogException($"EventReportingConfigurationHandler.Handle().", panel.Name);
      }
      // The caller receives ProceedToNext even after a logged exception.
      return MessageHandlingReturnType.ProceedToNext;
    }
  }
}
