/*
 * Decodes device low battery event codes for a panel and journals each one with a 1-based device
 * number. The filter result is obtained first, then the panel is fetched and the code is tested
 * against five non-overlapping ranges. The matching range selects the DeviceLowBatteryJournalEnum
 * value, and the offset within that range becomes the device number. Codes outside every range are
 * ignored, and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    class DeviceLowBatteryHandler
    {
        /// <summary>
        /// Needs a boxed int under "EventCode". A missing key or a boxed value of another type
        /// throws after the filter call has already run, and the exception is logged.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                NotificationUtility notificationUtility = new NotificationUtility();
                // The filter is checked once, with WirelessDeviceEvents (the panel's device low
                // battery events), before the code is decoded. This happens for every code,
                // including ones that match no branch.
                notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.WirelessDeviceEvents, out PersistMessage persistMessage);

                var existingPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                var eventCode = (int)values["EventCode"];

                if (eventCode >= int.Parse("090001", NumberStyles.HexNumber) && eventCode <= int.Parse("090200", NumberStyles.HexNumber))
                {
                    // A 512-code range: 0x090001 gives device 1 and 0x090200 gives device 512.
                    var deviceNumber = (eventCode - int.Parse("090001", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryEventNotificationActivity(existingPanel, DeviceLowBatteryJournalEnum.ZoneExpander, deviceNumber, persistMessage);
                }// wireless keypad
                else if (eventCode >= int.Parse("095026", NumberStyles.HexNumber) && eventCode <= int.Parse("095045", NumberStyles.HexNumber))
                {
                    // 32 codes: 0x095026 gives 1 and 0x095045 gives 32.
                    var deviceNumber = (eventCode - int.Parse("095026", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryEventNotificationActivity(existingPanel, DeviceLowBatteryJournalEnum.WirelessKeypad, deviceNumber, persistMessage);
                }// wirelessless keyfob
                else if (eventCode >= int.Parse("092000", NumberStyles.HexNumber) && eventCode <= int.Parse("092BB7", NumberStyles.HexNumber))
                {
                    // This range starts at 0x092000 itself, so that code gives 1 and 0x092BB7
                    // gives 3000.
                    var deviceNumber = (eventCode - int.Parse("092000", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryEventNotificationActivity(existingPanel, DeviceLowBatteryJournalEnum.WirelessKeyfob, deviceNumber, persistMessage);
                }// keypad tamper
                else if (eventCode >= int.Parse("095134", NumberStyles.HexNumber) && eventCode <= int.Parse("09513B", NumberStyles.HexNumber))
                {
                    // Only eight codes: 0x095134 to 0x09513B give numbers 1 to 8.
                    var deviceNumber = (eventCode - int.Parse("095134", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryEventNotificationActivity(existingPanel, DeviceLowBatteryJournalEnum.KeypadTamper, deviceNumber, persistMessage);
                }// license number
                else if (eventCode >= int.Parse("095144", NumberStyles.HexNumber) && eventCode <= int.Parse("095163", NumberStyles.HexNumber))
                {
                    // 0x095144 gives 1 and 0x095163 gives 32.
                    var deviceNumber = (eventCode - int.Parse("095144", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryEventNotificationActivity(existingPanel, DeviceLowBatteryJournalEnum.LicenceNumber, deviceNumber, persistMessage);
                }

            }
            catch (Exception exception)
            {
                // Logs the exception with the panel name instead of rethrowing it to the caller.
                Utility.LogException(exception, "DeviceLowBatteryHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
