/*
 * Applies a zone status response, whose keys pair a zone number with a status name, to the panel's
 * zones. It loads all zones of the panel once. For each key of the form number-property, it finds
 * the enabled zone, checks the alarm filter for that property's category, journals the new state
 * only when it differs from the loaded one, and writes the new value to the zone. AlarmStatus,
 * OpenCloseStatus, FaultStatus and TamperStatus are handled; other names are skipped. Any
 * exception stops the remaining keys, and the handler returns ProceedToNext on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    class ZoneStatusResponseHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                List<string> messages = new List<string>() { "ZoneStatus", Convert.ToString(panel.ObjectId) };

                //Get Zone list for current panel
                List<Itv2IntrusionZone> zones = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindAllZoneBasedOnDeviceId(panel.ObjectId).Select(z =>z as Itv2IntrusionZone).ToList(); 

                // The zones list is a snapshot taken before the loop, so the change checks below
                // compare against status as it was loaded, not against updates made earlier in
                // this loop.
                foreach (string key in values.Keys)
                {
                    //Do not process zone hardware reset in this
                    if (key == "HardwareReset" || key == "Type")
                    {
                        // HardwareReset and Type are skipped before parsing, so they never reach
                        // the zone number conversion.
                        continue;
                    }
                    // Example: "12-AlarmStatus" splits into "12" and "AlarmStatus"; a key with no
                    // dash or more than one dash gives a length other than 2 and is ignored.
                    var keyParts = key.Split('-');

                    //keyParts should contains two items here. 1) zone number, 2) property name
                    if (keyParts.Length == 2)
                    {
                        //Find zone based on thier zone number
                        int zoneNumber = Convert.ToInt32(keyParts[0]);
                        // A non-numeric first part makes Convert.ToInt32 above throw, which aborts
                        // the remaining keys; the second part is used unchanged as the zone
                        // property to update.
                        string propertyName = keyParts[1];
                        // With no zones for the panel every key is skipped.
                        if (zones != null && zones.Count > 0)
                        {
                            // Find returns the first zone with that number, or null when none
                            // matches.
                            Itv2IntrusionZone zone = zones.Find(z => z.ZoneNumber == zoneNumber);

                            // Missing or disabled zones get no filter check, journal entry or
                            // update.
                            if (zone != null && zone.Enabled)
                            {
                                // The journal calls need only key and name, so lightweight zone
                                // and panel objects carry just those.
                                CoreDSO dsoZone = new CoreDSO(zone.ObjectKey);
                                dsoZone["Name"] = zone.Name;

                                CoreDSO dsoPanel = new CoreDSO(panel.ObjectKey);
                                dsoPanel["Name"] = panel.Name;

                                DataServiceObject dsoZoneObject = dsoZone.ToDataServiceObject();

                                DataServiceObject dsoPanelObject = dsoPanel.ToDataServiceObject();

                                // Assigned in each handled case by CheckAlarmFilter and read only
                                // by that case's journal call.
                                BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage persistMessage;

                                // A new utility is made for each matching zone key and used only
                                // for the filter check.
                                EventNotificationHandlers.NotificationUtility notificationUtility = new EventNotificationHandlers.NotificationUtility();
                                // If the status is true then set Property/Property values based on bool value
                                bool isStatus = Convert.ToBoolean(values[key]);
                                // The property name from the key is passed as the zone property
                                // that UpdateZone writes.
                                string[] propertyNames = new string[] { propertyName };
                                // Stays empty for names the switch does not handle; those fall
                                // through with no update.
                                object[] propertyValues = new object[0];

                                switch (propertyName)
                                {
                                    case "AlarmStatus":
                                        notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarms, out persistMessage);
                                        // AlarmStatus builds its own value array; true means Alarm
                                        // and false means AlarmRestore.
                                        object[] propertyValuesAlarm = new object[] { isStatus ? ZoneAlarmStatus.Alarm : ZoneAlarmStatus.AlarmRestore };
                                        //Journal the Alarm
                                        if (isStatus)
                                        {

                                            // Journaling happens only on a change; for example, a
                                            // zone loaded as Alarm that receives true gets no new
                                            // journal entry, but the update below still runs.
                                            if ((zone).AlarmStatus != ZoneAlarmStatus.Alarm)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneAlarmStatusActivity(dsoZoneObject, dsoPanelObject, ZoneAlarmStatus.Alarm, persistMessage);
                                        }
                                        else
                                        {
                                            if ((zone).AlarmStatus != ZoneAlarmStatus.AlarmRestore)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneAlarmStatusActivity(dsoZoneObject, dsoPanelObject, ZoneAlarmStatus.AlarmRestore, persistMessage);
                                        }
                                        // The update runs whether or not the status changed.
                                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, propertyNames, propertyValuesAlarm);
                                        break;
                                    case "OpenCloseStatus":
                                        // Open and close changes use the ZoneOpenClose filter
                                        // category; true maps to Open, false to Close.
                                        notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneOpenClose, out persistMessage);
                                        if (isStatus)
                                        {
                                            propertyValues = new object[] { ZoneOpenCloseStatus.Open };
                                            if ((zone).OpenCloseStatus != ZoneOpenCloseStatus.Open)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneOpenCloseStatusActivity(dsoZoneObject, dsoPanelObject, ZoneOpenCloseStatus.Open, persistMessage);
                                        }
                                        else
                                        {
                                            propertyValues = new object[] { ZoneOpenCloseStatus.Close };
                                            if ((zone).OpenCloseStatus != ZoneOpenCloseStatus.Close)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneOpenCloseStatusActivity(dsoZoneObject, dsoPanelObject, ZoneOpenCloseStatus.Close, persistMessage);
                                        }
                                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, propertyNames, propertyValues);
                                        break;
                                    case "FaultStatus":
                                        // Fault changes share the ZoneAlarms filter category with
                                        // alarms; true maps to Fault, false to NoFault.
                                        notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarms, out persistMessage);
                                        if (isStatus)
                                        {
                                            propertyValues = new object[] { ZoneFaultStatusEnum.Fault };

                                            if ((zone).FaultStatus != ZoneFaultStatusEnum.Fault)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneFaultStatusActivity(dsoZoneObject, dsoPanelObject, ZoneFaultStatusEnum.Fault, persistMessage);
                                        }
                                        else
                                        {
                                            propertyValues = new object[] { ZoneFaultStatusEnum.NoFault };
                                            if ((zone).FaultStatus != ZoneFaultStatusEnum.NoFault)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneFaultStatusActivity(dsoZoneObject, dsoPanelObject, ZoneFaultStatusEnum.NoFault, persistMessage);
                                        }
                                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, propertyNames, propertyValues);
                                        break;
                                    case "TamperStatus":
                                        // Tamper changes use the Tamper category; true maps to
                                        // Tamper, false to NotInTamper.
                                        notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                                        if (isStatus)
                                        {
                                            propertyValues = new object[] { ZoneTamperStatusEnum.Tamper };

                                            if ((zone).TamperStatus != ZoneTamperStatusEnum.Tamper)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneTamperStatusActivity(dsoZoneObject, dsoPanelObject, ZoneTamperStatusEnum.Tamper, persistMessage);
                                        }
                                        else
                                        {
                                            propertyValues = new object[] { ZoneTamperStatusEnum.NotInTamper };
                                            if ((zone).TamperStatus != ZoneTamperStatusEnum.NotInTamper)
                                                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneTamperStatusActivity(dsoZoneObject, dsoPanelObject, ZoneTamperStatusEnum.NotInTamper, persistMessage);
                                        }

                                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, propertyNames, propertyValues);
                                        break;
                                }

                                if (isStatus)
                                {
                                    messages.Add(Convert.ToString(zone.ObjectID));
                                    messages.Add(propertyName);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                // Keys already processed keep their updates and journal entries; the rest of the
                // message is dropped.
                Utility.LogException(exception, "ZoneStatusResponseHandler.Handle().", panel.Name);
            }
            // ProceedToNext is returned even after an exception, matching GetHandleType.
            return MessageHandlingReturnType.ProceedToNext;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
