/*
 * Processes a panel trouble-restore notification: it finds the persisted intrusion panel by the
 * local panel's object id, runs the PanelTrouble alarm filter check to get a PersistMessage, reads
 * the int event code from values and compares it with a list of single codes and code ranges. The
 * first match sends a Restore value for one trouble property of the panel's client object (one
 * code only journals) and writes a journal entry, passing a one-based index for ranged codes, then
 * returns. Codes matching nothing cause no update or journal entry. Exceptions are logged with the
 * panel name, not rethrown.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    /// <summary>
    /// The handler holds no fields, so one instance can serve any panel and all the work happens
    /// inside HandleNotification.
    /// </summary>
    class PanelTroubleRestoresHandler
    {
        /// <summary>
        /// panel supplies the ObjectId used for the lookup and the filter check, and the Name used
        /// when logging. values must hold an "EventCode" entry whose boxed value is an int: the
        /// cast is an unboxing conversion, so another boxed type such as long throws
        /// InvalidCastException, and a missing key throws KeyNotFoundException. Both are caught and
        /// logged below.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // The try wraps the whole body, so a failed lookup, filter check, cast, client update
            // or journal call ends the handling with a logged exception; an UpdateObject call
            // already made before a later failure is not undone.
            try
            {
                // The persisted panel record supplies the ObjectKey that addresses the client-side
                // object in every UpdateObject call below, and it is passed to the journal helper
                // as the panel being journaled.
                Itv2IntrusionPanel itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                PersistMessage msg;
                NotificationUtility notificationUtilityObj = new NotificationUtility();
                // The filter check runs before the event code is read, and its out value msg is
                // passed unchanged into whichever journal call the matching branch makes.
                notificationUtilityObj.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PanelTrouble, out msg);

                // The code is compared against hex constants below. The tested single codes and
                // ranges do not overlap, so the order of the if blocks affects only how many
                // comparisons run before a match, not which branch fires.
                int tblConditionID = (int)values["EventCode"];

            #region PanelPeripheralTroub
                // Ranged codes become a one-based index: the offset from the range start has 1
                // added before journaling. Example: 0x150001 gives offset 0 and index 1, 0x150005
                // gives index 5, and the top code 0x150200 gives offset 0x1FF (511) and index 512.
                if ((tblConditionID >= 0x150001) && (tblConditionID <= 0x150200))
                {
                    // The client update is sent before the journal call, so the client sees the
                    // restore even if journaling then throws. The property name and value are
                    // passed as parallel one-element arrays, matched by position.
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x150001;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelPeripheralTroubleEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region OtherSystemTroub
                // Single-code branches call the journal overload without an index argument, unlike
                // the ranged branches, which pass peripheralIndex + 1.
                if (tblConditionID == 0x155288)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.OtherSystemTroubleEvent, msg);
                    return;
                }
            #endregion

            #region PeripheralSupervisionLoss
                // This range holds 256 codes, 0x155301 to 0x155400, so the journaled index runs
                // from 1 to 256; for example 0x155310 gives offset 15 and index 16.
                if ((tblConditionID >= 0x155301) && (tblConditionID <= 0x155400))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x155301;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PeripheralSupervisionLossEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region ExpanderRestart
                // Unlike the other matched codes, this one makes no UpdateObject call: the client
                // object's trouble properties are left as they are and only the journal entry is
                // written.
                if (tblConditionID == 0x154B01)
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.ExpanderRestartEvent, msg);
                    return;
                }
            #endregion

            #region BellsSupervisionLoss
                // Same 256-code pattern as the other ranges of this shape: 0x155501 is journaled
                // as index 1 and 0x155600 as index 256.
                if ((tblConditionID >= 0x155501) && (tblConditionID <= 0x155600))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x155501;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.BellsSupervisionLossEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region OtherSupervisionLoss
                // 0x155287 and the earlier 0x155288 are adjacent codes that both restore
                // SystemTrouble but pass different journal enum values.
                if (tblConditionID == 0x155287)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.OtherSupervisionLossEvent, msg);
                    return;
                }
            #endregion

            #region OutputTrouble
                // Example: 0x155780 lies inside this range with offset 0x7F (127) and is journaled
                // as index 128.
                if ((tblConditionID >= 0x155701) && (tblConditionID <= 0x155800))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x155701;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.OutputTroubleEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region TamperTrouble
                // The codes 0x154B00 to 0x154B03 are handled by four separate single-code branches
                // spread through the method; only 0x154B01 skips the client update.
                if (tblConditionID == 0x154B00)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.TamperTroubleEvent, msg);
                    return;
                }
            #endregion

            #region JamTroubleLoss
                // The range end 0x155A00 is inclusive, so exactly 0x155A00 is index 256, while
                // 0x155A01 matches none of the later checks and is dropped without an update or
                // journal entry.
                if ((tblConditionID >= 0x155901) && (tblConditionID <= 0x155A00))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x155901;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.JamTroubleLossEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region PowerSuppTrouble
                // This single code restores SystemTrouble, while the 256-code ranges around it
                // restore SystemPeripheralTrouble.
                if (tblConditionID == 0x154B02)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PowerSupplyTroubleEvent, msg);
                    return;
                }
            #endregion

            #region PowerSupTroubleLoss
                // Example: 0x155B02 gives offset 1 and is journaled as index 2; the range spans
                // indexes 1 to 256.
                if ((tblConditionID >= 0x155B01) && (tblConditionID <= 0x155C00))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x155B01;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PowerSupTroubleLossEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region BellRelayTroub
                if (tblConditionID == 0x154B03)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.BellRelayTroubleEvent, msg);
                    return;
                }
            #endregion

            #region BellTroub
                // This is the highest constant tested in the method, so any event code above
                // 0x155E00 matches no branch.
                if ((tblConditionID >= 0x155D01) && (tblConditionID <= 0x155E00))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x155D01;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.BellTroubleEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region LoopTroub
                // The 0x15527x and 0x15528x single codes are tested one at a time, so gaps between
                // them, such as 0x155283 and 0x155284, match no branch.
                if (tblConditionID == 0x155275)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.LoopTroubleEvent, msg);
                    return;
                }
            #endregion

            #region LoopShort
                if (tblConditionID == 0x15527B)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.LoopShortEvent, msg);
                    return;
                }
            #endregion

            #region CommFail
                // The branches that write CommunicationTrouble are this one, 0x154C66, and the
                // ranges starting at 0x15528C, 0x155290 and 0x1552B4; other updates go to
                // SystemTrouble, SystemPeripheralTrouble or SensorTrouble.
                if (tblConditionID == 0x15527C)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.CommFailEvent, msg);
                    return;
                }
            #endregion

            #region SWRevNum
                if (tblConditionID == 0x15527D)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.SWRevNumRestoreEvent, msg);
                    return;
                }
            #endregion

            #region SWBootRev
                if (tblConditionID == 0x15527E)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.SWBootRev, msg);
                    return;
                }
            #endregion

            #region CommFailed
                // A four-code range: 0x15528C to 0x15528F gives indexes 1 to 4, for example
                // 0x15528E has offset 2 and index 3.
                if ((tblConditionID >= 0x15528C) && (tblConditionID <= 0x15528F))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x15528C;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.CommFailedEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region CommFail_118_19
                // 0x155290 to 0x1552AB is 28 codes, indexes 1 to 28. It starts right after the
                // previous range ends, so 0x15528F is index 4 of that range and 0x155290 is index
                // 1 of this one.
                if ((tblConditionID >= 0x155290) && (tblConditionID <= 0x1552AB))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x155290;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.CommFail118_19Event, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region HardwareRev
                // 0x155280 to 0x155282 are three adjacent single-code branches, all restoring
                // SystemTrouble but with different journal enum values.
                if (tblConditionID == 0x155280)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.HardwareRevRestoreEvent, msg);
                    return;
                }
            #endregion

            #region StayModeOpen
                if (tblConditionID == 0x155281)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.StayModeOpenEvent, msg);
                    return;
                }
            #endregion

            #region StonlyStayFail
                if (tblConditionID == 0x155282)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.StonlyStayFailEvent, msg);
                    return;
                }
            #endregion

            #region ZoneAlarmMemory
                // SensorTrouble is written by this branch, the ranges starting at 0x1552B8 and
                // 0x1552BC, and the codes 0x154C76 to 0x154C79; the other single codes write
                // SystemTrouble or CommunicationTrouble, apart from 0x154B01, which writes
                // nothing.
                if (tblConditionID == 0x155285)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.ZoneAlarmMemoryEvent, msg);
                    return;
                }
            #endregion

            #region TamperMemory
                if (tblConditionID == 0x155286)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.TamperMemoryEvent, msg);
                    return;
                }
            #endregion

            #region PanelCommFail
                // This code restores CommunicationTrouble, while the later 0x154C6B to 0x154C79
                // codes restore SystemTrouble or SensorTrouble.
                if (tblConditionID == 0x154C66)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelCommFailEvent, msg);
                    return;
                }
            #endregion

            #region PanelCommFail_118_19
                // Example: 0x1552B6 gives offset 2 and index 3. Codes 0x1552AC to 0x1552B3,
                // between the 28-code range and this one, match no branch.
                if ((tblConditionID >= 0x1552B4) && (tblConditionID <= 0x1552B7))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x1552B4;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelCommFail118_19Event, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region ZoneAlarmMemory_Expander
                // The adjacent four-code ranges 0x1552B8 to 0x1552BB and 0x1552BC to 0x1552BF each
                // restart their index at 1, so 0x1552BB is index 4 here and 0x1552BC is index 1 of
                // the next range.
                if ((tblConditionID >= 0x1552B8) && (tblConditionID <= 0x1552BB))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x1552B8;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.ZoneAlarmMemoryExapnderEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region ZoneTroubleMemory_Expander
                if ((tblConditionID >= 0x1552BC) && (tblConditionID <= 0x1552BF))
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    int peripheralIndex = tblConditionID - 0x1552BC;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.ZoneTroubleMemoryExpanderEvent, peripheralIndex + 1, msg);
                    return;
                }
            #endregion

            #region PanelAlarmMemory
                // 0x154C6B to 0x154C70 are consecutive single codes; 0x154C71 to 0x154C74 lie
                // between them and 0x154C75 and match no branch.
                if (tblConditionID == 0x154C6B)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelAlarmMemoryEvent, msg);
                    return;
                }
            #endregion

            #region PanelTamperMemory
                if (tblConditionID == 0x154C6C)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelTamperMemoryEvent, msg);
                    return;
                }
            #endregion

            #region PanelPowerSuppTroubleLoss
                if (tblConditionID == 0x154C6D)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelPowerSupplyTroubleLossEvent, msg);
                    return;
                }
            #endregion

            #region PanelHardwareRev
                if (tblConditionID == 0x154C6E)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelHardwareRev, msg);
                    return;
                }
            #endregion

            #region PanelSWBootRev
                if (tblConditionID == 0x154C6F)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelSWBootRev, msg);
                    return;
                }
            #endregion

            #region PanelSWRevNum
                if (tblConditionID == 0x154C70)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelSWRevNumEvent, msg);
                    return;
                }
            #endregion

            #region PanelStayModeOpen
                if (tblConditionID == 0x154C75)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelStayModeOpenEvent, msg);
                    return;
                }
            #endregion

            #region PanelZoneAlarmMemory
                // The last four codes, 0x154C76 to 0x154C79, each restore SensorTrouble and, being
                // tested one at a time, use the journal overload without an index.
                if (tblConditionID == 0x154C76)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelZoneAlarmMemoryEvent, msg);
                    return;
                }
            #endregion

            #region PanelZoneTroubleMemory
                if (tblConditionID == 0x154C77)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelZoneTroubleMemoryEvent, msg);
                    return;
                }
            #endregion

            #region PanelZoneTamperMemory
                if (tblConditionID == 0x154C78)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelZoneTamperMemoryEvent, msg);
                    return;
                }
            #endregion

            #region PanelZoneFaultMemory
                // If this final check fails, the try block ends with no client update and no
                // journal entry, which is how unrecognised event codes are dropped.
                if (tblConditionID == 0x154C79)
                {
                    ClientServerConnection.Instance.UpdateObject(itv2Panel.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Restore });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroubleRestoresEventNotificationActivity(itv2Panel, PanelTroubleRestoresJournalEnum.PanelZoneFaultMemoryEvent, msg);
                    return;
                }
            #endregion
            }
            catch (Exception ex)
            {
                // The handler name string and panel.Name identify the source in the log. The
                // exception is not rethrown, so the caller gets a normal return whether or not
                // handling succeeded.
                Utility.LogException(ex, "PanelTroubleRestoresHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
