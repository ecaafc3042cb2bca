/*
 * Turns a panel's tamper notification into journal entries and, for some codes, stored state. It
 * reads the integer EventCode from the values dictionary and looks up the stored panel for the
 * local panel's ObjectId. It then walks an if/else chain of disjoint hex ranges, where the
 * matching range picks a journal enum and a device number taken from the code's offset into that
 * range. Zone-range codes also set the matching enabled zone's TamperStatus to Tamper. The
 * branches from 054E7B to 054EE1, and 055279, also flag the panel's SystemPeripheralTrouble. Codes
 * outside every range do nothing, and exceptions are logged rather than rethrown.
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
    internal class TamperHandler
    {
        /// <summary>
        /// values must hold a boxed int under "EventCode". A missing key or a value of another type
        /// throws before any branch runs, and the catch below logs it, so nothing is written.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            { 
                // The alarm filter is checked before the event code is looked at, so it runs for
                // every notification, whether or not a range matches. The PersistMessage it
                // returns through the out parameter is handed to whichever journal call runs.
                NotificationUtility notificationUtility = new NotificationUtility();
                PersistMessage intruMessageObject;
                notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out intruMessageObject);

                // Looked up once and shared by every branch. If it comes back null, any branch
                // that reads ncpPanel.ObjectKey throws and ends in the catch.
                Itv2IntrusionPanel ncpPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                var eventCode = (int)values["EventCode"];
                //Alarm:
                //[ALARM_PART_0][ ZONE_NUM]
                //Where: ALARM_PART_0 + ( ZONE_NUM -1) = local zones tamper alarm.
                if (eventCode >= int.Parse("050001", NumberStyles.HexNumber) && eventCode <= int.Parse("050200", NumberStyles.HexNumber))
                {
                    // Per the comment above, the zone number is the offset from the first code
                    // plus one. For example, 0x050001 gives zone 1 and 0x050200 gives zone 0x1FF +
                    // 1 = 512.
                    int zoneNo = eventCode - int.Parse("050001", NumberStyles.HexNumber);
                    zoneNo = zoneNo + 1;
                    var zoneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNo, panel.ObjectId); ;
                    // An unknown or disabled zone is skipped completely, with no status update and
                    // no journal entry.
                    if (zoneObject != null && zoneObject.Enabled == true)
                    {
                        // The zone's TamperStatus is written before the journal call. If
                        // journaling then throws, the stored status stays as Tamper and only the
                        // log records the failure.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zoneObject.ObjectKey, new string[] { "TamperStatus" },
                        new object[] { ZoneTamperStatusEnum.Tamper });
                        //JournalZoneTamperStatusActivity
                        DataServiceObject dbo = new CoreDSO(zoneObject.ObjectKey)
                        {
                            ["Name"] = zoneObject.Name
                        }.ToDataServiceObject();
                        // The journal gets a DataServiceObject that carries only the zone's key
                        // and Name, not the full zone object.
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneTamperStatusActivity(dbo, ncpPanel, ZoneTamperStatusEnum.Tamper, intruMessageObject);
                    }
                }
                else if (eventCode >= int.Parse("050301", NumberStyles.HexNumber) && eventCode <= int.Parse("050320", NumberStyles.HexNumber))
                {
                    // 0x050301..0x050320 maps to device numbers 1..32, so 0x050301 gives 1.
                    int tamperNo = eventCode - int.Parse("050301", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmPanel, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("054000", NumberStyles.HexNumber) && eventCode <= int.Parse("054007", NumberStyles.HexNumber))
                {
                    // 0x054000..0x054007 gives numbers 1..8.
                    int tamperNo = eventCode - int.Parse("054000", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmOtherSystem, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("055026", NumberStyles.HexNumber) && eventCode <= int.Parse("055045", NumberStyles.HexNumber))
                {
                    // 0x055026..0x055045 spans 0x1F + 1 codes, giving numbers 1..32.
                    int tamperNo = eventCode - int.Parse("055026", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmPeripheralKeypads, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("055144", NumberStyles.HexNumber) && eventCode <= int.Parse("055183", NumberStyles.HexNumber))
                {
                    // 0x055144..0x055183 gives numbers 1..64, because 0x183 - 0x144 = 63.
                    int tamperNo = eventCode - int.Parse("055144", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmRemotePeripherals, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("055134", NumberStyles.HexNumber) && eventCode <= int.Parse("05513B", NumberStyles.HexNumber))
                {
                    // This range lies wholly below the 0x055144 range tested first. Because the
                    // two do not overlap, swapping the branches would not change which one
                    // matches.
                    int tamperNo = eventCode - int.Parse("055134", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmRemoteModules, tamperNo, intruMessageObject);
                }
                else if (eventCode == int.Parse("054F90", NumberStyles.HexNumber))
                {
                    // A single code with no device number, so the journal overload without a
                    // number is used.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmModem, intruMessageObject);
                }
                else if (eventCode >= int.Parse("056001", NumberStyles.HexNumber) && eventCode <= int.Parse("056200", NumberStyles.HexNumber))
                {
                    // Same layout as the zone range, giving numbers 1..512 for 0x056001..0x056200.
                    int tamperNo = eventCode - int.Parse("056001", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmExpansionModuleLoss, tamperNo, intruMessageObject);
                }
                else if (eventCode >= int.Parse("054E7C", NumberStyles.HexNumber) && eventCode <= int.Parse("054E8B", NumberStyles.HexNumber))
                {
                    // 0x054E7C..0x054E8B gives numbers 1..16.
                    int tamperNo = eventCode - int.Parse("054E7C", NumberStyles.HexNumber);
                    tamperNo++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmRemoteRteOrPanelTamper, tamperNo, intruMessageObject);
                    // From this branch onward, except for the modem code above, each tamper also
                    // sets the stored panel's SystemPeripheralTrouble to TroubleTamper through the
                    // client-server connection, after the journal entry is written.
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
                else if (eventCode >= int.Parse("054E8C", NumberStyles.HexNumber) && eventCode <= int.Parse("054E9B", NumberStyles.HexNumber))
                {
                    int tamperNo = eventCode - int.Parse("054E8C", NumberStyles.HexNumber);
                    // Numbering continues where the previous range stops. 0x054E8C gives 0 + 17 =
                    // 17 and 0x054E9B gives 15 + 17 = 32, so the 16 codes here become numbers
                    // 17..32.
                    tamperNo = tamperNo + 17;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmZoneModuleTamper, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
                else if (eventCode == int.Parse("054E9C", NumberStyles.HexNumber))
                {
                    // A single code, journaled with a fixed device number of 1.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmIn118vMaxTamper, 1, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
                else if (eventCode >= int.Parse("054E9D", NumberStyles.HexNumber) && eventCode <= int.Parse("054ED9", NumberStyles.HexNumber))
                {
                    int tamperNo = eventCode - int.Parse("054E9D", NumberStyles.HexNumber);
                    // The offset starts at 2, so 0x054E9D gives 2 and 0x054ED9 gives 0x3C + 2 =
                    // 62.
                    tamperNo = tamperNo + 2;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmRemoteModuleTamper, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
                else if (eventCode >= int.Parse("054EDE", NumberStyles.HexNumber) && eventCode <= int.Parse("054EE1", NumberStyles.HexNumber))
                {
                    // 0x054EDE..0x054EE1 gives numbers 1..4.
                    int tamperNo = eventCode - int.Parse("054EDE", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmDosDeviceTamper, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
                else if (eventCode >= int.Parse("054EDA", NumberStyles.HexNumber) && eventCode <= int.Parse("054EDD", NumberStyles.HexNumber))
                {
                    // This range sits just below the previous one (0x054EDA..0x054EDD) and gives
                    // its own numbers 1..4. The two ranges are disjoint, so the order of the tests
                    // does not matter.
                    int tamperNo = eventCode - int.Parse("054EDA", NumberStyles.HexNumber);
                    tamperNo = tamperNo + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmRemoteDeviceTamper, tamperNo, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
                else if (eventCode == int.Parse("054E7B", NumberStyles.HexNumber))
                {
                    // A single code, one below the 0x054E7C range, journaled with device number 1.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmLcdModuleTamper, 1, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
                else if (eventCode == int.Parse("055279", NumberStyles.HexNumber))
                {
                    // Uses the journal overload without a device number, but still raises the
                    // panel trouble flag.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTamperOccuredEventNotificationActivity(ncpPanel, TamperJournalEnum.TamperAlarmRemoteCabinetTamper, intruMessageObject);
                    ClientServerConnection.Instance.UpdateObject(ncpPanel.ObjectKey, new string[] { "SystemPeripheralTrouble" },
                        new object[] { TroubleTypesEnum.TroubleTamper });
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging with the method label and the panel's
                // Name. Any zone update or journal entry made before the failure is not undone.
                Utility.LogException(ex, "TamperHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
