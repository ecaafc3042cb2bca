/*
 * Handles tamper-restore notifications from a panel, using the same flow as tamper alarms but over
 * a separate set of hex event-code ranges. It reads EventCode, looks up the stored panel, and
 * tests disjoint ranges in an if/else chain. Each range picks a restoral journal enum and a device
 * number computed from the code's offset. Zone-range codes set an enabled zone's TamperStatus to
 * NotInTamper. The branches from 064E7B to 064EE1, and 065279, set the panel's
 * SystemPeripheralTrouble to None. Unmatched codes are ignored and exceptions are only logged.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    internal class TamperRestoreHandler
    {
        /// <summary>
        /// A missing "EventCode" entry, or one that is not a boxed int, throws before any branch
        /// and is logged by the catch, so no state changes.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // The alarm filter is checked for every notification before any range test. The
                // PersistMessage it returns is attached to the restoral journal entry, if any
                // entry is written.
                NotificationUtility notificationUtility = new NotificationUtility();
                PersistMessage intruMessageObject;
                notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out intruMessageObject);
                // Shared by all branches. A null result makes the trouble-flag branches throw on
                // ncpPanel.ObjectKey, and the catch handles that.
                Itv2IntrusionPanel ncpPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                var eventCode = (int)values["EventCode"];
                if (eventCode >= int.Parse("060001", NumberStyles.HexNumber) && eventCode <= int.Parse("060200", NumberStyles.HexNumber))
                {
                    // Zone number is the offset plus one. 0x060001 gives zone 1 and 0x060200 gives
                    // zone 512.
                    int zoneNo = eventCode - int.Parse("060001", NumberStyles.HexNumber);
                    zoneNo = zoneNo + 1;
                    var zoneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNo, panel.ObjectId); ;
                    // A zone that does not exist or is disabled gets neither a status change nor a
                    // journal entry.
                    if (zoneObject != null && zoneObject.Enabled == true)
                    {
                        // The status is stored before journaling, so a journal failure leaves the
                        // zone already marked NotInTamper.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zoneObject.ObjectKey, new string[] { "TamperStatus" },
                        new object[] { ZoneTamperStatusEnum.NotInTamper });
                        //JournalZoneTamperStatusActivity
                        DataServiceObject dbo = new CoreDSO(zoneObject.ObjectKey)
                        {
                            ["Name"] = zoneObject.Name
                        }.ToDataServiceObject();
                        // Only the zone's key and Name reach the journal, wrapped in a
                        // DataServiceObject.
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneTamperStatusActivity(dbo, ncpPanel, ZoneTamperStatusEnum.NotInTamper, intruMessageObject);
                    }
                }

                else if (eventCode >= int.Parse("064000", NumberStyles.HexNumber) && eventCode <= int.Parse("064007", NumberStyles.HexNumber))
                {
                    // 0x064000..0x064007 gives numbers 1..8.
                    int tamperNo = eventCode - int.Parse("064000", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmPanel, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("065026", NumberStyles.HexNumber) && eventCode <= int.Parse("065045", NumberStyles.HexNumber))
                {
                    // 0x065026..0x065045 gives numbers 1..32.
                    int tamperNo = eventCode - int.Parse("065026", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmOtherSystem, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("065144", NumberStyles.HexNumber) && eventCode <= int.Parse("065183", NumberStyles.HexNumber))
                {
                    // 0x065144..0x065183 gives numbers 1..64.
                    int tamperNo = eventCode - int.Parse("065144", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmPeripheralKeypad, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("065134", NumberStyles.HexNumber) && eventCode <= int.Parse("06513B", NumberStyles.HexNumber))
                {
                    // 0x065134..0x06513B gives numbers 1..8. This range is below the 0x065144
                    // range and disjoint from it, so test order does not affect the result.
                    int tamperNo = eventCode - int.Parse("065134", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmRemotePeripherals, tamperNo, intruMessageObject);
                }
                else if (eventCode == int.Parse("064F90", NumberStyles.HexNumber))
                {
                    // A single code with no device number, using the matching journal overload.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmModem, intruMessageObject);
                }
                else if (eventCode >= int.Parse("066001", NumberStyles.HexNumber) && eventCode <= int.Parse("066200", NumberStyles.HexNumber))
                {
                    // Same numbering as the zone range, giving 1..512 for 0x066001..0x066200.
                    int tamperNo = eventCode - int.Parse("066001", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmExpansionModuleLoss, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("064E7C", NumberStyles.HexNumber) && eventCode <= int.Parse("064E8B", NumberStyles.HexNumber))
                {
                    // 0x064E7C..0x064E8B gives numbers 1..16.
                    int tamperNo = eventCode - int.Parse("064E7C", NumberStyles.HexNumber);
                    tamperNo++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmRemoteRteOrPanelTamper, tamperNo, intruMessageObject);
                    // From here on, after the journal call, the panel's SystemPeripheralTrouble is
                    // overwritten with None. This value does not depend on which device restored.
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
                else if (eventCode >= int.Parse("064E8C", NumberStyles.HexNumber) && eventCode <= int.Parse("064E9B", NumberStyles.HexNumber))
                {
                    int tamperNo = eventCode - int.Parse("064E8C", NumberStyles.HexNumber);
                    // Adding 17 continues the numbering after the preceding 16-code range.
                    // 0x064E8C gives 17 and 0x064E9B gives 32.
                    tamperNo = tamperNo + 17;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmZoneModuleTamperRestore, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
                else if (eventCode == int.Parse("064E9C", NumberStyles.HexNumber))
                {
                    // A single code, journaled with the fixed device number 1.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmIn118vMaxTamperRestore, 1, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
                else if (eventCode >= int.Parse("064E9D", NumberStyles.HexNumber) && eventCode <= int.Parse("064ED9", NumberStyles.HexNumber))
                {
                    int tamperNo = eventCode - int.Parse("064E9D", NumberStyles.HexNumber);
                    // The offset plus 2 maps 0x064E9D to 2 and 0x064ED9 to 62.
                    tamperNo = tamperNo + 2;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmRemoteModuleTamperRestore, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
                else if (eventCode >= int.Parse("064EDE", NumberStyles.HexNumber) && eventCode <= int.Parse("064EE1", NumberStyles.HexNumber))
                {
                    // 0x064EDE..0x064EE1 gives numbers 1..4.
                    int tamperNo = eventCode - int.Parse("064EDE", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmDosDeviceTamperRestore, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
                else if (eventCode >= int.Parse("064EDA", NumberStyles.HexNumber) && eventCode <= int.Parse("064EDD", NumberStyles.HexNumber))
                {
                    // 0x064EDA..0x064EDD gives numbers 1..4. This block ends just below the
                    // previous one, so the two never overlap.
                    int tamperNo = eventCode - int.Parse("064EDA", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmRemoteDeviceTamperRestore, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
                else if (eventCode == int.Parse("064E7B", NumberStyles.HexNumber))
                {
                    // A single code, one below the 0x064E7C range, journaled as device 1.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmLcdModuleTamperRestore, 1, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
                else if (eventCode == int.Parse("065279", NumberStyles.HexNumber))
                {
                    // Passes an explicit device number of 1 to the numbered journal overload, then
                    // clears the panel trouble flag.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperRestoredEventNotificationActivity(ncpPanel, TamperRestoralJournalEnum.TamperRestoreAlarmRemoteCabinetTamperRestore, 1, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.None });
                }
            }
            catch (Exception ex)
            {
                // Logs with the method label and the panel's Name and does not rethrow. Changes
                // made before the exception are left in place.
                Utility.LogException(ex, "TamperRestoreHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
