/*
 * Decodes fault event codes for a panel into either a zone fault or a panel-level fault and
 * records it. After the panel lookup, the code is tested against five non-overlapping ranges. A
 * matching branch obtains its own filter result, then either marks the zone's FaultStatus and
 * journals through the intrusion framework helper, or journals a FaultJournalEnum value with a
 * 1-based number. Codes outside every range do nothing, and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

using CoreDSO = LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
using DataServiceObject = LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    class FaultHandler
    {
        /// <summary>
        /// Needs a boxed int under "EventCode"; a missing key or a boxed value of another type is
        /// caught and logged.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                NotificationUtility notificationUtility = new NotificationUtility();
                // Fetched before the code is examined and passed unchecked to whichever journal
                // call runs.
                var existingPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                var eventCode = (int)values["EventCode"];

                if (eventCode >= int.Parse("070001", NumberStyles.HexNumber) && eventCode <= int.Parse("070200", NumberStyles.HexNumber))
                {
                    // The filter is checked inside each branch rather than once up front, so a
                    // code that matches no range never reaches CheckAlarmFilter. Each
                    // persistMessage is scoped to its own branch.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarm, out PersistMessage persistMessage);
                    // 0x070001 gives zone 1 and 0x070200 gives zone 512.
                    var zoneNumber = (eventCode - int.Parse("070001", NumberStyles.HexNumber)) + 1;
                    var zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);
                    // An unknown or disabled zone gets no status write and no journal entry.
                    if (zone != null && zone.Enabled)
                    {
                        // Writes only FaultStatus, with names and values paired by position. The
                        // journal object built next copies just the key and Name, so building it
                        // after the write changes nothing.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, new[] { "FaultStatus" }, new object[] { ZoneFaultStatusEnum.Fault });
                        DataServiceObject zoneObject = new CoreDSO((ObjectIdentifier)zone.ObjectKey) { ["Name"] = zone.Name }.ToDataServiceObject();
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneFaultStatusActivity(zoneObject, existingPanel, ZoneFaultStatusEnum.Fault, persistMessage);
                    }
                }// wire fault
                else if (eventCode >= int.Parse("075026", NumberStyles.HexNumber) && eventCode <= int.Parse("075045", NumberStyles.HexNumber))
                {
                    // This range and the three after it are filtered as PanelFaultAndDisconnection
                    // and journaled with a FaultJournalEnum value and a number.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PanelFaultAndDisconnection, out PersistMessage persistMessage);
                    // 32 codes: 0x075026 gives 1 and 0x075045 gives 32.
                    var wireFaultNumber = (eventCode - int.Parse("075026", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultOccuredEventNotificationActivity(existingPanel, FaultJournalEnum.WireFault, wireFaultNumber, persistMessage);
                }// ac fail
                else if (eventCode >= int.Parse("073000", NumberStyles.HexNumber) && eventCode <= int.Parse("073BB7", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PanelFaultAndDisconnection, out PersistMessage persistMessage);
                    // The range starts at 0x073000 itself, so that code gives 1 and 0x073BB7 gives
                    // 3000.
                    var acFail = (eventCode - int.Parse("073000", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultOccuredEventNotificationActivity(existingPanel, FaultJournalEnum.AcFail, acFail, persistMessage);
                }// battery fail
                else if (eventCode >= int.Parse("075134", NumberStyles.HexNumber) && eventCode <= int.Parse("07513B", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PanelFaultAndDisconnection, out PersistMessage persistMessage);
                    // Eight codes: 0x075134 to 0x07513B give numbers 1 to 8.
                    var batteryFail = (eventCode - int.Parse("075134", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultOccuredEventNotificationActivity(existingPanel, FaultJournalEnum.BatteryFail, batteryFail, persistMessage);
                }// bell trouble
                else if (eventCode >= int.Parse("075144", NumberStyles.HexNumber) && eventCode <= int.Parse("075163", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PanelFaultAndDisconnection, out PersistMessage persistMessage);
                    // 0x075144 gives 1 and 0x075163 gives 32.
                    var bellTrouble = (eventCode - int.Parse("075144", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultOccuredEventNotificationActivity(existingPanel, FaultJournalEnum.BellTrouble, bellTrouble, persistMessage);
                }
            }
            catch (Exception exception)
            {
                // Logs the exception with the panel name; a zone status already written before the
                // throw stays written.
                Utility.LogException(exception, "FaultHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
