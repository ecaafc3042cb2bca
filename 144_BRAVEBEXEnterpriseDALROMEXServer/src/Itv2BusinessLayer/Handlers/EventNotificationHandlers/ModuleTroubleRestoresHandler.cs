/*
 * Processes a panel notification that a module trouble or tamper condition has restored. The one
 * method reads the numeric event code from the values dictionary and tests it against fixed
 * hexadecimal codes and inclusive code ranges. In the matching branch it sets one trouble property
 * of the stored panel object back to TroubleTypesEnum.None through the client-server connection,
 * then writes a journal entry of the matching ModuleTroublesRestoreJournalEnum kind. For ranged
 * codes, the offset from the range start becomes a numbered position passed with the entry. Codes
 * that match no branch change nothing, and any exception along the way is logged with the panel
 * name rather than passed to the caller.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    //THIS CLASS HANDLE NOTIFICATION WHEN MODULE TROUBLES RESTORES
    class ModuleTroubleRestoresHandler
    {
        /// <summary>
        /// The panel argument supplies the ObjectId used for both the alarm filter check and the
        /// persistence lookup, and its Name for the log. The values dictionary must hold an
        /// "EventCode" entry boxed as an int. The whole body sits in one try block, so a missing
        /// key, a value boxed as another type or a failed lookup ends the call with a logged
        /// exception and no journal entry.
        /// </summary>
        public void HandleNotification(Models.Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // A new utility instance is made on each call, so nothing from the filter check is
                // kept between notifications.
                var notificationUtility = new NotificationUtility();
                // Left unassigned here and filled by the out parameter below. The same value is
                // then handed unchanged to whichever journal call runs, so every branch journals
                // under the filter result taken once at the start.
                Intrusion.Common.JournalMessageContract.PersistMessage persistObj;
                //Note: based on severity filters 
                notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Trouble, out persistObj);


                // The lookup runs after the filter check and before the code is read. Its
                // ObjectKey picks the object that UpdateObject changes, and it is the panel given
                // to the journal helper. If it comes back null, the first branch that matches
                // throws a NullReferenceException into the catch block, while an unmatched code
                // passes without error.
                var itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);

                // The (int) cast is an unbox, so the stored value must be a boxed int exactly; a
                // boxed long or short throws InvalidCastException and goes to the catch. Every
                // single code and every inclusive range tested below is disjoint from the others,
                // so at most one branch runs and the order of the else-if chain does not decide
                // the match.
                var code = (int)values["EventCode"];
                // The bounds are parsed from hex text at run time each time the condition is
                // checked, and both ends are inclusive. This range, 0x174C51 through 0x174C54,
                // covers four codes.
                if (code >= int.Parse("174C51", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174C54", System.Globalization.NumberStyles.HexNumber)) // tamper internal bus data resides
                {
                    // The trouble property is cleared before the journal call. If journaling then
                    // throws, the object has already been updated, and the exception is only
                    // logged.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // The offset from the range start becomes a 1-based number: 0x174C53 gives 2,
                    // then 3 after the next line. The whole range maps to the numbers 1 through 4.
                    int sensorNumber = code - int.Parse("174C51", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    // This overload takes the computed number between the journal kind and the
                    // persist object. The single-code branches use the overload without it.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_INTERNAL_DATA_BUS_RESTORE, sensorNumber, persistObj);
                }
                else if (code == int.Parse("174C56", System.Globalization.NumberStyles.HexNumber))// Tamper Internal Bus Address Conflict restore
                {
                    // This is a single code, so no number is computed and the journal call carries
                    // only the kind and the persist object.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_INTERNAL_BUS_ADDRESS_CONFLICT_RESTORE, persistObj);

                }
                else if (code == int.Parse("174C58", System.Globalization.NumberStyles.HexNumber) )
                {
                    // Codes 0x174C55, 0x174C57, 0x174C5A and 0x174C5C, which fall between the
                    // tested values in this block, match nothing, so they fall through every
                    // branch and cause neither an update nor a journal entry.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_INTERNAL_BUS_RS485_2_THRU_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C59", System.Globalization.NumberStyles.HexNumber))
                {
                    // Like the other branches in this block, this one resets CommunicationTrouble
                    // rather than any other property.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_INTERNAL_DATA_BUS_2_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C5B", System.Globalization.NumberStyles.HexNumber))
                {
                    // The same two-step pattern is used here: clear CommunicationTrouble, then
                    // journal with no number.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_INTERNAL_EXPANDER_BUS_2_THRU_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C5D", System.Globalization.NumberStyles.HexNumber))
                {
                    // Like its neighbours, this code clears CommunicationTrouble and journals.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // Journals the restore kind for 0x174C5D without a number, after the clear
                    // above.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_2_USB_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C66", System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x174C66 through 0x174C68 are tested before 0x174C5E through 0x174C65. Each
                    // test is an exact equality, so this listing order does not change which
                    // branch a code reaches.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_2_RS485_1_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C67", System.Globalization.NumberStyles.HexNumber))
                {
                    // The single code 0x174C67 leads to this CommunicationTrouble clear.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_2_RS485_2_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C68", System.Globalization.NumberStyles.HexNumber))
                {
                    // The clear for 0x174C68 is the same as the one in the neighbouring branches.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_2_EXPANDER_BUS_1_THRU_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C5E", System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x174C5E is tested here, after the 0x174C66 group, and still resets
                    // CommunicationTrouble.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_2_EXPANDER_BUS_2_THRU_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C5F", System.Globalization.NumberStyles.HexNumber))
                {
                    // The clear for 0x174C5F follows the same CommunicationTrouble pattern as the
                    // rest of this block.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_3_RS485_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C60", System.Globalization.NumberStyles.HexNumber))
                {
                    // The single code 0x174C60 leads to this clear, followed by a journal entry
                    // with no number.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_3_USB_BUS_THRU_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C61", System.Globalization.NumberStyles.HexNumber))
                {
                    // Used for the single code 0x174C61.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_3_RS485_BUS_2_THRU_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C62", System.Globalization.NumberStyles.HexNumber))
                {
                    // Used for the single code 0x174C62.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_3_EXPANDER_BUS_1_THRU_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C63", System.Globalization.NumberStyles.HexNumber))
                {
                    // Used for the single code 0x174C63.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_3_EXPANDER_BUS_2_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C64", System.Globalization.NumberStyles.HexNumber))
                {
                    // Used for the single code 0x174C64.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_3_EXP_BUS_ADDRESS_CONFLICT_RESTORE, persistObj);
                }
                else if (code == int.Parse("174C65", System.Globalization.NumberStyles.HexNumber))
                {
                    // This is the last of the CommunicationTrouble branches. Every branch after
                    // this one resets SystemPeripheralTrouble, except the 0x175134 range, which
                    // resets SensorTrouble.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_3_CHILD_BUS_RESTORE, persistObj);

                }
                else if (code >= int.Parse("176001", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("176020", System.Globalization.NumberStyles.HexNumber))
                {
                    // From here on the cleared property is SystemPeripheralTrouble rather than
                    // CommunicationTrouble. This range spans 0x176001 to 0x176020, which is 32
                    // codes.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // 0x176020 minus 0x176001 is 31, so after the +1 the numbers run from 1 to 32.
                    // For example, 0x176010 gives 15 and then 16.
                    int sensorNumber = code - int.Parse("176001", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_EXPANDER_DATA_BUS_THRU_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("175026", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("175045", System.Globalization.NumberStyles.HexNumber))
                {
                    // This range, 0x175026 through 0x175045, begins one code after the upper end
                    // of the 0x174FE9 range tested further down. The two ranges touch but do not
                    // overlap.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // 0x175030 minus 0x175026 is 10, and the +1 below makes 11. The range runs
                    // from 1 to 32.
                    int sensorNumber = code - int.Parse("175026", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                                                      ModuleTroublesRestoreJournalEnum.TAMPER_EXPANDER_ADDRESS_CONFLICT_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("175134", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("17513B", System.Globalization.NumberStyles.HexNumber)) // ModuleTroublesRestoreJournalEnum.TAMPER_EXPANDER_SENSOR_CONFIGURATION_MISMATCH_RESTORE
                {
                    // This is the only branch that resets SensorTrouble. It covers the eight codes
                    // 0x175134 through 0x17513B.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // The offsets 0 through 7 become the numbers 1 through 8. For example,
                    // 0x17513B gives 7 and then 8.
                    int sensorNumber = code - int.Parse("175134", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.TAMPER_EXPANDER_SENSOR_CONFIGURATION_MISMATCH_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("175144", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("175163", System.Globalization.NumberStyles.HexNumber))
                {
                    // This range covers 0x175144 through 0x175163, which is 32 codes, and maps
                    // them to the numbers 1 through 32 by the same offset-plus-one rule.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("175144", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                                                      ModuleTroublesRestoreJournalEnum.TAMPER_EXPANDER_WIRING_THRU_RESTORE, sensorNumber, persistObj);
                }
                else if (code == int.Parse("175279", System.Globalization.NumberStyles.HexNumber))
                {
                    // A single code with no number: it clears SystemPeripheralTrouble and journals
                    // the kind alone.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                                                      ModuleTroublesRestoreJournalEnum.GSM_TAMPER_SWITCH_RESTORE, persistObj);
                }
                else if (code == int.Parse("17527A", System.Globalization.NumberStyles.HexNumber))
                {
                    // The next code after 0x175279 journals a different kind but clears the same
                    // SystemPeripheralTrouble property.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                  ModuleTroublesRestoreJournalEnum.INTERNAL_GSM_TAMPER_SWITCH_RESTORE, persistObj);
                }
                else if (code == int.Parse("174E7B", System.Globalization.NumberStyles.HexNumber))
                {
                    // The single code 0x174E7B sits just below the 0x174E7C range, which is tested
                    // later.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                                                          ModuleTroublesRestoreJournalEnum.TAMPER_WIRELESS_RECEIVER_RESTORE, persistObj);
                }
                else if (code >= int.Parse("174FC4", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FC7", System.Globalization.NumberStyles.HexNumber))
                {
                    // The range covers four codes, but no number is computed, so 0x174FC4 through
                    // 0x174FC7 all produce the same journal entry with nothing to tell them apart.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                     ModuleTroublesRestoreJournalEnum.PANEL_TAMPER_GROUND_FAULT_RESTORE, persistObj);
                }
                else if (code == int.Parse("174FE8", System.Globalization.NumberStyles.HexNumber))
                {
                    // The number is fixed at 1 for this one code. The next range starts at 2, so
                    // the two branches together number one series from 1 upward.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                        ModuleTroublesRestoreJournalEnum.TAMPER_AC_BUS_RESTORE, 1, persistObj);
                }
                else if (code >= int.Parse("174FE9", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("175025", System.Globalization.NumberStyles.HexNumber))
                {
                    // This range, 0x174FE9 through 0x175025, shares its journal kind with the
                    // single code 0x174FE8 just above.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // The offset gets +2, not +1, because number 1 belongs to 0x174FE8. 0x175025
                    // minus 0x174FE9 is 0x3C, or 60, so the numbers run from 2 to 62. 0x174FE9
                    // itself gives 2.
                    int sensorNumber = code - int.Parse("174FE9", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 2;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.TAMPER_AC_BUS_RESTORE, sensorNumber, persistObj);

                }
                else if (code == int.Parse("174E9C", System.Globalization.NumberStyles.HexNumber))
                {
                    // This follows the same split as the block above: the single code 0x174E9C is
                    // journaled with a fixed number of 1.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.INPUT_TAMPER_RESTORE, 1, persistObj);

                }
                else if (code >= int.Parse("174E9D", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174ED9", System.Globalization.NumberStyles.HexNumber))
                {
                    // This range covers 0x174E9D through 0x174ED9 and continues the numbering that
                    // 0x174E9C starts.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // 0x174ED9 minus 0x174E9D is 60. With the +2 below, the numbers run from 2 to
                    // 62, and 0x174EA0 gives 3 plus 2, which is 5.
                    int sensorNumber = code - int.Parse("174E9D", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 2;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.INPUT_TAMPER_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174E7C", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174E8B", System.Globalization.NumberStyles.HexNumber))
                {
                    // This is the first of two adjacent 16-code ranges that journal the same kind,
                    // 0x174E7C through 0x174E8B and then 0x174E8C through 0x174E9B.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // The offsets 0 through 15 become the numbers 1 through 16.
                    int sensorNumber = code - int.Parse("174E7C", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.TAMPER_PSU_11_END_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174E8C", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174E9B", System.Globalization.NumberStyles.HexNumber))
                {
                    // The second half continues the same journal kind, so its numbers have to
                    // start where the first half stopped.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // Adding 17 gives 17 through 32 here: 0x174E8C gives 17 and 0x174E9B gives 15
                    // plus 17, which is 32. The two ranges together number 1 through 32 with no
                    // gaps.
                    int sensorNumber = code - int.Parse("174E8C", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 17;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                        ModuleTroublesRestoreJournalEnum.TAMPER_PSU_11_END_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174FC8", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FD7", System.Globalization.NumberStyles.HexNumber))
                {
                    // The same two-half split is used again, with 0x174FC8 through 0x174FD7
                    // numbered 1 through 16.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // For example, 0x174FCF minus 0x174FC8 is 7, which becomes 8.
                    int sensorNumber = code - int.Parse("174FC8", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.TAMPER_PSU_11_ENDS_V2_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174FD8", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FE7", System.Globalization.NumberStyles.HexNumber))
                {
                    // This second half, 0x174FD8 through 0x174FE7, uses the same journal kind as
                    // the branch above.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // The +17 offset maps it to 17 through 32, so 0x174FE7 gives 15 plus 17, which
                    // is 32.
                    int sensorNumber = code - int.Parse("174FD8", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 17;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.TAMPER_PSU_11_ENDS_V2_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174EDA", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174EDD", System.Globalization.NumberStyles.HexNumber))
                {
                    // This is a four-code range numbered 1 through 4. The next several branches
                    // use the same offset-plus-one rule on adjacent four-code blocks.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    // 0x174EDC minus 0x174EDA is 2, and that becomes 3.
                    int sensorNumber = code - int.Parse("174EDA", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                        ModuleTroublesRestoreJournalEnum.FIRE_TAMPER_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174FAC", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FAF", System.Globalization.NumberStyles.HexNumber))
                {
                    // This four-code block, 0x174FAC through 0x174FAF, is numbered 1 through 4.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FAC", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.TAMPER_RF_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174FB0", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FB3", System.Globalization.NumberStyles.HexNumber))
                {
                    // The block 0x174FB0 through 0x174FB3 starts right after the previous one and
                    // restarts its numbering at 1.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FB0", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.FIRE_GROUND_FAULT_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174FB4", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FB7", System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x174FB4 through 0x174FB7 are numbered 1 through 4; for example, 0x174FB6
                    // gives 3.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FB4", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                       ModuleTroublesRestoreJournalEnum.CSD_GROUND_FAULT_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174FB8", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FBB", System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x174FB8 through 0x174FBB are numbered 1 through 4 under their own journal
                    // kind.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FB8", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.CSD_AMBUSH_GROUND_FAULT_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174FBC", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FBF", System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x174FBC through 0x174FBF are numbered 1 through 4; for example, 0x174FBF
                    // gives 4.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FBC", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.CSD_TAMPER_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174FC0", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FC3", System.Globalization.NumberStyles.HexNumber))
                {
                    // This four-code block ends at 0x174FC3, just before the unnumbered 0x174FC4
                    // range handled earlier in the chain.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FC0", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                     ModuleTroublesRestoreJournalEnum.CSD_AMBUSH_TAMPER_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174EDE", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174EE1", System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x174EDE through 0x174EE1 continue directly after the 0x174EDA block and are
                    // also numbered 1 through 4.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174EDE", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.INSTRUCTION_TAMPER_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174F90", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174F93", System.Globalization.NumberStyles.HexNumber))
                {
                    // This block starts a run of adjacent four-code blocks from 0x174F90 to
                    // 0x174FAB. Each block has its own journal kind and its own numbering from 1.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174F90", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                    ModuleTroublesRestoreJournalEnum.NOT_PROGRAMMABLE_TAMPER_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174F94", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174F97", System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x174F95 minus 0x174F94 is 1, and that becomes 2.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174F94", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                    ModuleTroublesRestoreJournalEnum.NOT_PROGRAMMABLE_TAMPER_2_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174F98", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174F9B", System.Globalization.NumberStyles.HexNumber))
                {
                    // The block 0x174F98 through 0x174F9B is numbered 1 through 4.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174F98", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.NOT_PROGRAMMABLE_TAMPER_3_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174F9C", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174F9F", System.Globalization.NumberStyles.HexNumber))
                {
                    // The block 0x174F9C through 0x174F9F is numbered 1 through 4.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174F9C", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.SD_BUS_TAMPER_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174FA0", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FA3", System.Globalization.NumberStyles.HexNumber))
                {
                    // The block 0x174FA0 through 0x174FA3 is numbered 1 through 4.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FA0", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.SD_BUS_WITHSECURITY_RESTORE, sensorNumber, persistObj);
                }
                else if (code >= int.Parse("174FA4", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FA7", System.Globalization.NumberStyles.HexNumber))
                {
                    // The block 0x174FA4 through 0x174FA7 is numbered 1 through 4.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FA4", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                                                      ModuleTroublesRestoreJournalEnum.SD_COM_BUS_TAMPER_RESTORE, sensorNumber, persistObj);

                }
                else if (code >= int.Parse("174FA8", System.Globalization.NumberStyles.HexNumber) && code <= int.Parse("174FAB", System.Globalization.NumberStyles.HexNumber))
                {
                    // This is the last branch. A code above 0x174FAB that falls outside every
                    // earlier range and value reaches the end of the try block with nothing
                    // updated or journaled.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.None });//clear trouble
                    int sensorNumber = code - int.Parse("174FA8", System.Globalization.NumberStyles.HexNumber);
                    sensorNumber = sensorNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesRestoreEventNotificationActivity(itv2Panel,
                      ModuleTroublesRestoreJournalEnum.CE_TPI_RESTORE, sensorNumber, persistObj);
                }
            }
            catch (Exception exception)
            {
                // The exception is logged with a fixed method label and the panel name, then
                // swallowed, so the caller sees a normal return. Any update made before the
                // failure is not rolled back.
                Utility.LogException(exception, "ModuleTroubleRestoresHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
