/*
 * Decodes device low battery restore event codes and journals each one with a 1-based device
 * number. It follows the same steps as the low battery handler: filter first, then the panel
 * lookup, then five non-overlapping ranges of the same sizes. The differences are that the codes
 * take the form 0x10xxxx and the DeviceLowBatteryRestoreJournalEnum values and the restore journal
 * method are used. Unmatched codes are ignored, and exceptions are logged.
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
    class DeviceLowBatteryRestoreHandler
    {
        /// <summary>
        /// Needs a boxed int under "EventCode"; if that key or type is wrong, the exception is
        /// thrown after the filter call and then logged.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                NotificationUtility notificationUtility = new NotificationUtility();
                // WirelessDeviceEvents is filtered once, before decoding, for every event code.
                notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.WirelessDeviceEvents, out PersistMessage persistMessage);

                var existingPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                var eventCode = (int)values["EventCode"];

                if (eventCode >= int.Parse("100001", NumberStyles.HexNumber) && eventCode <= int.Parse("100200", NumberStyles.HexNumber))
                {
                    // 0x100001 gives device 1 and 0x100200 gives device 512.
                    var deviceNumber = (eventCode - int.Parse("100001", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryRestoreEventNotificationActivity(existingPanel, DeviceLowBatteryRestoreJournalEnum.ZoneExpander, deviceNumber, persistMessage);
                }// wireless keypad
                else if (eventCode >= int.Parse("105026", NumberStyles.HexNumber) && eventCode <= int.Parse("105045", NumberStyles.HexNumber))
                {
                    // 32 codes: 0x105026 gives 1 and 0x105045 gives 32.
                    var deviceNumber = (eventCode - int.Parse("105026", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryRestoreEventNotificationActivity(existingPanel, DeviceLowBatteryRestoreJournalEnum.WirelessKeypad, deviceNumber, persistMessage);
                }//wirelessless keyfob
                else if (eventCode >= int.Parse("102000", NumberStyles.HexNumber) && eventCode <= int.Parse("102BB7", NumberStyles.HexNumber))
                {
                    // The range begins at 0x102000 itself, so that code gives 1 and 0x102BB7 gives
                    // 3000.
                    var deviceNumber = (eventCode - int.Parse("102000", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryRestoreEventNotificationActivity(existingPanel, DeviceLowBatteryRestoreJournalEnum.WirelessKeyfob, deviceNumber, persistMessage);
                }// keypad tamper
                else if (eventCode >= int.Parse("105134", NumberStyles.HexNumber) && eventCode <= int.Parse("10513B", NumberStyles.HexNumber))
                {
                    // Eight codes, 0x105134 to 0x10513B, giving numbers 1 to 8.
                    var deviceNumber = (eventCode - int.Parse("105134", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryRestoreEventNotificationActivity(existingPanel, DeviceLowBatteryRestoreJournalEnum.KeypadTamper, deviceNumber, persistMessage);
                }// license number
                else if (eventCode >= int.Parse("105144", NumberStyles.HexNumber) && eventCode <= int.Parse("105163", NumberStyles.HexNumber))
                {
                    // 0x105144 gives 1 and 0x105163 gives 32.
                    var deviceNumber = (eventCode - int.Parse("105144", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalDeviceLowBatteryRestoreEventNotificationActivity(existingPanel, DeviceLowBatteryRestoreJournalEnum.LicenceNumber, deviceNumber, persistMessage);
                }

            }
            catch (Exception exception)
            {
                // Logs the exception with the panel name and returns normally.
                Utility.LogException(exception, "DeviceLowBatteryRestoreHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
