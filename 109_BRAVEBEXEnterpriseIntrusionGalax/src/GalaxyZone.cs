/*
 * Turns the zone lists a panel reports into saved Zone objects, and keeps their live status in
 * step with later status messages. CreateGalaxyZoneObjects walks the zone numbers and drops
 * numbers outside the ranges each panel type allows. It sends each remaining zone either to the
 * panel-level CreateZone or, after finding or creating its secondary device, to the device-level
 * overload. Both overloads update a zone already found by number and panel GUID instead of adding
 * a second one. SetGalaxyZoneObjectsStatus decodes hex status words with ParseZoneStatus, records
 * them in the panel controller's ZoneStatusCache, then writes them back through UpdateObject;
 * CreateZone seeds a new zone's status from that same cache when it holds an entry for the zone
 * number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.Properties;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Holds no per-instance data besides a lock object. Every method works through
    /// ClientServerConnection.Instance and the shared
    /// GalaxyServerComponent.PanelControllersCollection, so separate instances act on the same
    /// data.
    /// </summary>
    public class GalaxyZone
    {
        /// <summary>
        /// Longest name RenameNamesForObjects lets through. A longer name is cut to its first 100
        /// characters, not rejected.
        /// </summary>
        private const int DEFAULT_LENGTH_NAME_COLUMN = 100;

        /// <summary>
        /// Builds or updates one zone per entry of zoneNumber. zoneNameList, zoneTypeList and
        /// areaNumberList are read at the same index i, so they must be at least as long as
        /// zoneNumber; otherwise the exception ends the run in the catch below. zoneNameList may be
        /// null, but zoneTypeList and areaNumberList may not. zoneIndex is passed unchanged to
        /// every zone created in this call.
        /// </summary>
        public void CreateGalaxyZoneObjects(Panel panel, string[] zoneNumber, string[] zoneNameList, string[] zoneTypeList,
                                            string[] areaNumberList, int zoneIndex, string zoneSupervisedInfo, string RioSwitchStatus)
        {
            // A single try spans the whole loop. The first exception, such as a bad area number, a
            // short parallel array or a failed lookup, stops all remaining zones, while zones
            // already handled stay saved.
            try
            {
                // zoneList also feeds the area pairing below, which walks every entry again for
                // each zone handled.
                List<string> zoneList = new List<string>(zoneNumber);
                // Must line up with zoneNumber index by index. Each area number is parsed as an
                // integer when the pairs are built, so leading zeros vanish, e.g. "03" becomes 3.
                List<string> areaNoList = new List<string>(areaNumberList);
                for (int i = 0; i < zoneList.Count; i++)
                {
                    var number = zoneList[i];
                    // Set only in the final else branch below. It routes the zone to the
                    // secondary-device CreateZone overload instead of the panel-level one.
                    bool createSecondaryZone = false;
                    // A null entry is passed over here. The area pairing below trims every entry
                    // of zoneList, though, so a null anywhere in the list throws there and the
                    // catch ends the run.
                    if (number != null)
                    {
                        int zoneNo;
                        // A number that does not parse leaves zoneNo at 0. That value passes every
                        // range check below and falls into the secondary-device branch.
                        Int32.TryParse(number.Trim(), out zoneNo);
                        // Filled by the TryParse below. The branches further down reset it to 0
                        // for on-board zone numbers.
                        int deviceNo;
                        // The first three characters of the zone number are taken as the module
                        // number, e.g. "1023" gives device 102. A string shorter than three
                        // characters is read whole.
                        Int32.TryParse(number.Trim().Substring(0, Math.Min(3, number.Trim().Length)), out deviceNo);
                        //Handle zone number 1001 to 1008 to secondary device info
                        if (panel.PanelType == (int)PanelType.Integriti && zoneNo > 2058)
                            continue;

                        // Integriti_29v2 accepts zone numbers up to 2158, 100 more than the
                        // Integriti limit just above. Types other than the three checked here have
                        // no upper limit.
                        if (panel.PanelType == (int)PanelType.Integriti_29v2 && zoneNo > 2158)
                            continue;

                        // Premis_747_rev4 reaches 4158. Its extra gap checks below leave accepted
                        // banks up to 1160, 2001-2160, 3001-3160 and 4001-4158.
                        if (panel.PanelType == (int)PanelType.Premis_747_rev4 && zoneNo > 4158)
                            continue;

                        // The gaps between the zone banks differ per panel type: 1061-2000 for
                        // Integriti, 1161-2000 for the two larger types, plus 2161-3000 and
                        // 3161-4000 for Premis_747_rev4. Any number inside a gap is skipped.
                        if (panel.PanelType == (int)PanelType.Integriti &&
                            zoneNo >= 1061 && zoneNo < 2001)
                        {
                            // Example: zone 1500 on an Integriti panel stops here and gets no
                            // zone, no area pair and no secondary device.
                            continue;// ignore the zone 1061 to 2000 because this zone use for PC-33
                        }
                        if (panel.PanelType == (int)PanelType.Integriti_29v2 ||
                            panel.PanelType == (int)PanelType.Premis_747_rev4)
                        {
                            if (zoneNo >= 1161 && zoneNo < 2001)
                            {
                                continue;// ignore the zone 1161 to 2000 because this zone use for PC-33
                            }
                        }
                        // Only Premis_747_rev4 can reach this range, since Integriti and
                        // Integriti_29v2 numbers above 2058 and 2158 were already dropped.
                        if (panel.PanelType == (int)PanelType.Premis_747_rev4 && zoneNo >= 2161 && zoneNo < 3001)
                        {
                            continue;// ignore the zone 2161 to 3000 because this zone use for PC-33
                        }

                        // Same test for the third bank. A number such as 3500 stops here, while
                        // 3100 and 4100 go on.
                        if (panel.PanelType == (int)PanelType.Premis_747_rev4 && zoneNo >= 3161 && zoneNo < 4001)
                        {
                            continue;// ignore the zone 3161 to 4000 because this zone use for PC-33
                        }
                        //We need to remove RIO device number format xxx, so not available in Zone name
                        List<string> areaInfo;
                        // Zone numbers 1001 to 1008 are treated as on-board for every panel type.
                        // deviceNo is forced to 0 and createSecondaryZone stays false, so no
                        // secondary device is looked up or created.
                        if (zoneNo >= 1001 && zoneNo <= 1008)
                        {
                            // The expression evaluates to 0. For zone 1005 the name therefore ends
                            // with the RIO resource + "0-" + panel name, rather than the "100-"
                            // its first three characters would give.
                            deviceNo = Int32.Parse((0).ToString(CultureInfo.InvariantCulture));
                        }

                        else if (zoneNo >= 1011 && zoneNo <= 1018
                            && (panel.PanelType == (byte)PanelType.Standard || panel.PanelType == (byte)PanelType.Integriti))
                        {
                            deviceNo = Int32.Parse((0).ToString(CultureInfo.InvariantCulture));
                        }
                        else if (zoneNo >= 1011 && zoneNo <= 1018
                            && (panel.PanelType == (byte)PanelType.Integriti_29v2 || panel.PanelType == (byte)PanelType.Premis_747_rev4))
                        {
                            // For these two types 1011-1018 behave exactly like the branch above.
                            // Together the two branches make 1011-1018 on-board for Standard,
                            // Integriti, Integriti_29v2 and Premis_747_rev4; on any other type
                            // these numbers reach the secondary-device branch.
                            deviceNo = Int32.Parse((0).ToString(CultureInfo.InvariantCulture));
                        }
                        else if (zoneNo >= 11 && zoneNo <= 18
                            && (panel.PanelType == (byte)PanelType.Integriti_29v2 || panel.PanelType == (byte)PanelType.Premis_747_rev4))
                        {
                            // Zones 11 to 18 count as on-board only for Integriti_29v2 and
                            // Premis_747_rev4. On Standard or Integriti they reach the
                            // secondary-device branch with the module number read from their first
                            // characters, e.g. "0011" gives module 1 and "11" gives module 11.
                            deviceNo = Int32.Parse((0).ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            // Here the zone belongs to module deviceNo, e.g. zone 1023 on an
                            // Integriti panel lands here with module 102.
                            createSecondaryZone = true;
                            // Looks the module up by panel ObjectID and module number. Zones 1021
                            // to 1028 all map to module 102, so they share this lookup key.
                            var galSecondaryDevice =
                                ClientServerConnection.Instance.FindObject(typeof(SecondaryDevice), "ParentId=? AND DeviceNumber=?",
                                    new object[] { panel.ObjectID, deviceNo }) as SecondaryDevice;
                            if (null == galSecondaryDevice)
                            {
                                GalaxyServerHelper.WriteTraceLog(string.Format("Handling secondary device for zone Information - {0}", deviceNo));
                                // The device name is the RIO resource + module number + "-" +
                                // panel name, cut to 100 characters; e.g. module 102 gives RIO +
                                // "102-" + panel name.
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.CreateGalaxySecondaryDevice(deviceNo,
                                RenameNamesForObjects(Resources.RIO + deviceNo.ToString() + "-" + panel.Name), 1, panel); //Create galaxy RIO object
                            }
                        }
                        // Falls back to the ZoneName resource when the panel sent no name list, no
                        // name or only blanks. The zone number, module number and panel name are always
                        // appended, e.g. "Door" for zone "1023" on module 102 gives "Door1023-" +
                        // RIO + "102-" + panel name, cut to 100 characters.
                        var zoneName = zoneNameList?[i] == null
                                           ? RenameNamesForObjects(Resources.ZoneName + zoneList[i].Trim() + "-" + Resources.RIO + deviceNo.ToString() + "-" + panel.Name)
                                           : RenameNamesForObjects(zoneNameList[i].Trim() == string.Empty
                                                                       ? Resources.ZoneName + zoneList[i].Trim() + "-" + Resources.RIO + deviceNo.ToString() + "-" + panel.Name
                                                                       : zoneNameList[i].Trim() + zoneList[i].Trim() + "-" + Resources.RIO + deviceNo.ToString() + "-" + panel.Name);
                        // Type names must match a case exactly after Trim. Any other text,
                        // including different casing, gives Unknown (52).
                        GalaxyZone.GalaxyZoneTypes zoneType = GetIntrusionZoneType(zoneTypeList[i].Trim());




                        // On-board zones are created with the panel as their board. Module zones
                        // need a SecondaryDevice and are skipped when none is found.
                        if (!createSecondaryZone)
                        {//Handling zone information
                            // zoneName is already cut to 100 characters, so this second
                            // RenameNamesForObjects call returns it unchanged.
                            CreateZone(panel, RenameNamesForObjects(zoneName),
                                       zoneNo, (int)zoneType, zoneIndex);

                        }
                        else //Handling Secondary device zone information
                        {
                            // A second lookup is needed because galSecondaryDevice stays null when
                            // the device was just created above. This call supplies the device in
                            // both cases.
                            SecondaryDevice secondaryDevice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(deviceNo, panel.ObjectID);

                            // If the device still cannot be found, no zone is created, yet the
                            // area pair below is still stored for zoneNo.
                            if (null != secondaryDevice)
                            {
                                // Saves the zone with BoardID set to the module number instead of
                                // the panel's ObjectID.
                                CreateZone(zoneNo, RenameNamesForObjects(zoneName),
                                secondaryDevice, panel, (int)zoneType, zoneIndex);

                                // Runs after CreateZone even when CreateZone only updated an
                                // existing zone, so the assignment is repeated on every call for
                                // that zone number.
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.SecondaryDeviceZoneAssignment(panel, zoneNo, secondaryDevice);
                            }
                        }

                        // Builds a pair for every zone in the list, not just this one, as trimmed
                        // zone number + "_" + area number. For example, zones {"1023","1024"} with
                        // areas {"02","5"} give {"1023_2","1024_5"}. Zones skipped above are
                        // included, and the same full list is stored under each zone number.
                        areaInfo = zoneList.Select((t1, index) => t1.Trim() + "_" + int.Parse(areaNoList[index].Trim()).ToString(CultureInfo.InvariantCulture)).ToList();

                        //Store Area zone pair in `GalaxyPanelController` Hashtable
                        GalaxyPanelController galaxyPanelController;
                        // TryGetValue leaves the controller null when the panel has no entry, and
                        // then no pairs are stored.
                        GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out galaxyPanelController);

                        if (null != galaxyPanelController)
                        {
                            // The indexer adds or replaces, so a later call overwrites the earlier
                            // list for the same zone number.
                            galaxyPanelController.zoneStatus.ZoneAreaPair[zoneNo] = areaInfo;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Traced only when the trace switch is verbose, but always written to the event
                // log as an error. The caller gets no sign of the failure.
                string error = string.Format(CultureInfo.InvariantCulture, "Exception: TCPClientCommunicationManager.Protocol.CreateGalaxyZoneObjects(). Exception Details: {0} ", e.Message);
                Trace.WriteLineIf(GalaxyServerComponent.GalaxyTraceSwitch.TraceVerbose, error);
                GalaxyServerComponent.ErrorHandler.WriteLogEntry(error, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Rename the names of objects with respective max length of their corresponding columns in database
        /// </summary>
        /// <param name="oldName"></param>
        /// <returns></returns>
        private string RenameNamesForObjects(string oldName)
        {
            // Counts UTF-16 characters. A 130-character name keeps its first 100, so the zone
            // number and panel name at its end may be lost; a null name throws.
            if (oldName.Length > DEFAULT_LENGTH_NAME_COLUMN)
                return oldName.Substring(0, DEFAULT_LENGTH_NAME_COLUMN);
            return oldName;
        }

        /// <summary>
        /// Gets the zone type
        /// </summary>
        /// <param name="zoneType"></param>
        /// <returns>The zone type</returns>
        private GalaxyZone.GalaxyZoneTypes GetIntrusionZoneType(string zoneType)
        {
            // Matching is ordinal and case-sensitive, as with any string switch. Each case returns
            // the enum member of the same name, so the number kept for a zone is that member's
            // value, e.g. "Fire" gives 18.
            switch (zoneType)
            {
                case "Final":
                    return GalaxyZoneTypes.Final;
                case "Exit":
                    return GalaxyZoneTypes.Exit;
                case "Intruder":
                    return GalaxyZoneTypes.Intruder;
                case "Hours24":
                    return GalaxyZoneTypes.Hours24;
                case "Security":
                    return GalaxyZoneTypes.Security;
                case "Dual":
                    return GalaxyZoneTypes.Dual;
                case "Entry":
                    return GalaxyZoneTypes.Entry;
                case "PushSet":
                    return GalaxyZoneTypes.PushSet;
                case "KeySwitch":
                    return GalaxyZoneTypes.KeySwitch;
                case "SecureFinal":
                    return GalaxyZoneTypes.SecureFinal;
                case "PartFinal":
                    return GalaxyZoneTypes.PartFinal;
                case "PartEntry":
                    return GalaxyZoneTypes.PartEntry;
                case "PA":
                    return GalaxyZoneTypes.PA;
                case "PASilent":
                    return GalaxyZoneTypes.PASilent;
                case "PADelay":
                    return GalaxyZoneTypes.PADelay;
                case "PADelaySilent":
                    return GalaxyZoneTypes.PADelaySilent;
                case "Link":
                    return GalaxyZoneTypes.Link;
                case "Spare":
                    return GalaxyZoneTypes.Spare;
                case "Fire":
                    return GalaxyZoneTypes.Fire;
                case "Tamper":
                    return GalaxyZoneTypes.Tamper;
                case "BellTamper":
                    return GalaxyZoneTypes.BellTamper;
                case "BeamPair":
                    return GalaxyZoneTypes.BeamPair;
                case "BatteryLow":
                    return GalaxyZoneTypes.BatteryLow;
                case "LineFail":
                    return GalaxyZoneTypes.LineFail;
                case "ACFail":
                    return GalaxyZoneTypes.ACFail;
                case "Log":
                    return GalaxyZoneTypes.Log;
                case "RemoteAccess":
                    return GalaxyZoneTypes.RemoteAccess;
                case "Video":
                    return GalaxyZoneTypes.Video;
                case "VideoExit":
                    return GalaxyZoneTypes.VideoExit;
                case "IntruderDelay":
                    return GalaxyZoneTypes.IntruderDelay;
                case "LogDelay":
                    return GalaxyZoneTypes.LogDelay;
                case "SetLog":
                    return GalaxyZoneTypes.SetLog;
                case "CustomA":
                    return GalaxyZoneTypes.CustomA;
                case "CustomB":
                    return GalaxyZoneTypes.CustomB;
                case "Exitguard":
                    return GalaxyZoneTypes.Exitguard;
                case "Mask":
                    return GalaxyZoneTypes.Mask;
                case "Urgent":
                    return GalaxyZoneTypes.Urgent;
                case "PAUnset":
                    return GalaxyZoneTypes.PAUnset;
                case "KeyswitchReset":
                    return GalaxyZoneTypes.KeyswitchReset;
                case "BellFail":
                    return GalaxyZoneTypes.BellFail;
                case "IntrLow":
                    return GalaxyZoneTypes.IntrLow;
                case "IntrHigh":
                    return GalaxyZoneTypes.IntrHigh;
                case "PSUFault":
                    return GalaxyZoneTypes.PSUFault;
                case "NotUsed":
                    return GalaxyZoneTypes.NotUsed;
                case "NotUsed1":
                    return GalaxyZoneTypes.NotUsed1;
                case "NotUsed2":
                    return GalaxyZoneTypes.NotUsed2;
                case "Vibration":
                    return GalaxyZoneTypes.Vibration;
                case "ATM1":
                    return GalaxyZoneTypes.ATM1;
                case "ATM2":
                    return GalaxyZoneTypes.ATM2;
                case "ATM3":
                    return GalaxyZoneTypes.ATM3;
                case "ATM4":
                    return GalaxyZoneTypes.ATM4;
                case "AlarmExtend":
                    return GalaxyZoneTypes.AlarmExtend;
                // Unlisted strings, e.g. "Chime", end here.
                default:
                    return GalaxyZoneTypes.Unknown;
            }
        }

        #region Find Methods


        /// <summary>
        /// Looks up a zone by number within one panel; both CreateZone overloads and the status
        /// updater depend on it. Zone numbers therefore act as the zone key per panel GUID. Returns
        /// null when nothing matches or the result is not a Zone.
        /// </summary>
        internal Zone FindZoneByZoneNumberAndPanelGuid(int zoneNumber, Guid panelGuid)
        {
            var args = new object[] { zoneNumber, panelGuid };
            var galaxyZone = (ClientServerConnection.Instance.FindObject(typeof(Zone), "ZoneNumber = ? and DeviceGUID = ?", args)) as Zone;

            if (null != galaxyZone)
            {
                return galaxyZone;
            }
            return null;
        }

        /// <summary>
        /// Same lookup keyed on ZoneIndex. CreateGalaxyZoneObjects passes one zoneIndex to every
        /// zone it creates, so several zones can share an index, while FindObject hands back a
        /// single Zone or null.
        /// </summary>
        internal Zone FindZoneByZoneIndexAndPanelGuid(int zoneIndex, Guid panelGuid)
        {
            var args = new object[] { zoneIndex, panelGuid };
            var galaxyZone = (ClientServerConnection.Instance.FindObject(typeof(Zone), "ZoneIndex = ? and DeviceGUID = ?", args)) as Zone;

            if (null != galaxyZone)
            {
                return galaxyZone;
            }
            return null;
        }

        /// <summary>
        /// Returns every zone with this DeviceID as one page, since PageSize int.MaxValue with page
        /// 1 puts all matches on the first page. Zones made in this class for a panel, including
        /// those under a secondary device, all carry the panel's ObjectID as DeviceID.
        /// </summary>
        internal ObservableDSOCollection FindAllZoneBasedOnDeviceId(int objectId)
        {
            CollectionCriteria crit = new CollectionCriteria
            {
                TypeFullName = typeof(Zone).FullName,
                WhereClause = "DeviceID = ?",
                Arguments = new object[] { objectId },
                PageSize = int.MaxValue,
                PageNumber = 1
            };
            return ClientServerConnection.Instance.FindObservableCollection(crit, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
        }


        /// <summary>
        /// Fetches only ObjectID, ZoneType and GUID for each zone of the panel.
        /// UpdateAllZoneStatusToDefault reads ZoneType from these partial rows, so that column must
        /// stay in the list.
        /// </summary>
        internal CoreDSO[] FindZoneColBasedOnGUID(Guid panelGuid)
        {
            string[] strArr = { "ObjectID", "ZoneType", "GUID" };
            object[] param = { panelGuid };

            return ClientServerConnection.Instance.FindCollection(typeof(Zone), "DeviceGUID = ?", param, strArr) as CoreDSO[];
        }


        #endregion
        /// <summary>
        /// Unlike the other finders, this one logs a DataServiceException and turns it into null.
        /// Other exception types still reach the caller.
        /// </summary>
        public Zone FindZoneByGuid(Guid zoneGuid)
        {
            try
            {
                var args = new object[] { zoneGuid };
                var galaxyZone = (ClientServerConnection.Instance.FindObject(typeof(Zone), "GUID= ?", args)) as Zone;

                if (null != galaxyZone)
                {
                    return galaxyZone;
                }
            }
            catch (DataServiceException e)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneHelper.FindZoneByGuid().  Exception Details: {0}", e.Message));
            }
            return null;
        }

        /// <summary>
        /// Find the zone by object id
        /// </summary>
        /// <param name="objectId">Object-ID of the galaxy zone</param>
        /// <returns>Zone Object</returns>
        public Zone FindZoneByObjectId(int objectId)
        {
            // Exceptions from FindObject are not caught here, unlike in FindZoneByGuid.
            var args = new object[] { objectId };
            var galaxyZone = (ClientServerConnection.Instance.FindObject(typeof(Zone), "ObjectID= ?", args)) as Zone;

            if (null != galaxyZone)
            {
                return galaxyZone;
            }
            return null;
        }

        /// <summary>
        /// Find the zone by device id
        /// </summary>
        /// <param name="deviceId">Device-ID of the galaxy panel device</param>
        /// <returns>Zone Object</returns>
        public Zone FindGalaxyZoneByDeviceObjectId(int deviceId)
        {
            // Every zone created in this class for a panel carries that panel's ObjectID as
            // DeviceID. For a panel with many zones this returns a single one of them, or null
            // when none exist.
            var args = new object[] { deviceId };
            var galaxyZone = (ClientServerConnection.Instance.FindObject(typeof(Zone), "DeviceID= ?", args)) as Zone;

            if (null != galaxyZone)
            {
                return galaxyZone;
            }
            return null;
        }

        #region Private Methods

        /// <summary>
        /// Create galaxy zone
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="inputName"></param>
        /// <param name="zoneIndex"></param>
        /// <param name="zoneType"></param>
        /// <returns></returns>
        internal Zone CreateZone(Panel panel, string inputName, int zoneNumber, int zoneType, int zoneIndex)
        {
            // Finding by number and panel GUID first means a repeated call with the same zone
            // number renames and retypes the existing zone instead of adding a duplicate.
            Zone zone = FindZoneByZoneNumberAndPanelGuid(zoneNumber, panel.GUID);

            GalaxyPanelController galaxyPanelController;
            // A null controller leaves the four status fields of a new zone at whatever values
            // CreateObject gave them.
            GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out galaxyPanelController);
            if (null != zone)
            {

                // An existing zone only gets Name, ZoneType and GalaxyZoneType; its ZoneIndex,
                // status and description stay as stored. The same int is written both as ZoneType
                // and, cast, as the common GalaxyZoneTypes enum, e.g. 18 in both.
                UpdateObject(zone.ObjectKey, new[] {"Name", "ZoneType", "GalaxyZoneType"}, new object[] {inputName, zoneType, (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneTypes)zoneType});
                return zone;
            }

            // Returns null without saving when the store does not hand back a Zone.
            // CreateGalaxyZoneObjects ignores the return value.
            var galaxyZone = ClientServerConnection.Instance.CreateObject(typeof(Zone)) as Zone;
            if (galaxyZone == null)
            {
                return null;
            }

            galaxyZone.ZoneNumber = zoneNumber;
            galaxyZone.ZoneIndex = zoneIndex;
            galaxyZone.Enabled = true;
            // For zone 1005 this gives "Zone Description_" + panel name + "_1005". Unlike the
            // name, it is not cut to 100 characters.
            galaxyZone.Description = "Zone Description_" + panel.Name + "_" + zoneNumber;
            galaxyZone.DeviceGUID = panel.GUID;
            galaxyZone.BypassStatus = ZoneBypassStatusEnum.NotBypassed;
            galaxyZone.FaultStatus = ZoneFaultStatusEnum.NoFault;
            galaxyZone.TamperStatus = ZoneTamperStatusEnum.NotInTamper;


            if (galaxyPanelController != null)
            {
                // Seeds the new zone from the status FillZoneStatusCache last stored for this zone
                // number. Without an entry the zone starts idle: alarm restored, input inactive,
                // switch closed, not supervised.
                if (galaxyPanelController.zoneStatus.ZoneStatusCache.ContainsKey(zoneNumber))
                {
                    var zoneStatusInfoVal = galaxyPanelController.zoneStatus.ZoneStatusCache[zoneNumber];
                    galaxyZone.AlarmStatus = zoneStatusInfoVal.zoneAlarmStatus;
                    galaxyZone.InputStateStatus = zoneStatusInfoVal.inputStateStatusEnum;
                    galaxyZone.GalaxyInputHardwareStatus = zoneStatusInfoVal.galaxyInputHardwareStatusEnum;
                    galaxyZone.GalaxyInputSupervisionStatus = zoneStatusInfoVal.galaxyInputSupervisionStatusEnum;
                }
                else
                {
                    galaxyZone.AlarmStatus = ZoneAlarmStatus.AlarmRestore;
                    galaxyZone.InputStateStatus = InputStateStatusEnum.NormalInactive;
                    galaxyZone.GalaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.SwitchClosed;
                    galaxyZone.GalaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.NotSupervised;
                }
            }

            // The cast keeps the number unchanged, so the two GalaxyZoneTypes enums are matched by
            // value, not by name.
            galaxyZone.GalaxyZoneType = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneTypes)zoneType;

            if (galaxyPanelController != null)
            {
                if (galaxyPanelController.zoneStatus.ZoneStatusCache.ContainsKey(zoneNumber))
                {
                    var zoneStatusInfoVal = galaxyPanelController.zoneStatus.ZoneStatusCache[zoneNumber];
                    galaxyZone.AlarmStatus = zoneStatusInfoVal.zoneAlarmStatus;
                    galaxyZone.InputStateStatus = zoneStatusInfoVal.inputStateStatusEnum;
                    galaxyZone.GalaxyInputHardwareStatus = zoneStatusInfoVal.galaxyInputHardwareStatusEnum;
                    galaxyZone.GalaxyInputSupervisionStatus = zoneStatusInfoVal.galaxyInputSupervisionStatusEnum;
                }
                else
                {
                    galaxyZone.AlarmStatus = ZoneAlarmStatus.AlarmRestore;
                    galaxyZone.InputStateStatus = InputStateStatusEnum.NormalInactive;
                    galaxyZone.GalaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.SwitchClosed;
                    galaxyZone.GalaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.NotSupervised;
                }
            }

            // ZoneType holds the plain number from GalaxyZone.GalaxyZoneTypes.
            // UpdateAllZoneStatusToDefault later copies it back into GalaxyZoneType.
            galaxyZone.ZoneType = zoneType;
            galaxyZone.GalaxyZoneType = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneTypes)zoneType;
            galaxyZone.DeviceID = panel.ObjectID;
            galaxyZone.PartitionID = panel.PartitionID;
            galaxyZone.Name = inputName;
            // For on-board zones the board is the panel itself.
            galaxyZone.BoardID = panel.ObjectID;
            galaxyZone.SendToJournal = (true);
            galaxyZone.SendToMonitorStation = (true);


            ClientServerConnection.Instance.PersistObject(galaxyZone);

            return galaxyZone;
        }

        /// <summary>
        /// Create Secondary Galaxy Zone Device
        /// </summary>
        /// <param name="zoneNumber"></param>
        /// <param name="inputName"></param>
        /// <param name="device"></param>
        /// <param name="panel"></param>
        /// <param name="zoneType"></param>
        /// <param name="zoneIndex"></param>
        /// <returns></returns>
        internal Zone CreateZone(int zoneNumber, string inputName, SecondaryDevice device, Panel panel, int zoneType, int zoneIndex)
        {
            // Keyed by zone number and panel GUID, not by device. A zone number already saved
            // under the panel is updated here even if it was first created as an on-board zone.
            Zone zone = FindZoneByZoneNumberAndPanelGuid(zoneNumber, panel.GUID);

            GalaxyPanelController galaxyPanelController;
            GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out galaxyPanelController);
            if (null != zone)
            {
                UpdateObject(zone.ObjectKey, new[] {"Name", "ZoneType", "GalaxyZoneType"}, new object[] {inputName, zoneType, (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneTypes)zoneType});
                return zone;
            }

            Zone galaxyZone = ClientServerConnection.Instance.CreateObject(typeof(Zone)) as Zone;
            if (galaxyZone == null)
            {
                return null;
            }

            galaxyZone.ZoneNumber = zoneNumber;
            galaxyZone.ZoneIndex = zoneIndex;
            galaxyZone.Enabled = true;
            // Uses the device name, e.g. "Zone Description_" + device name + "_1023".
            galaxyZone.Description = "Zone Description_" + device.Name + "_" + zoneNumber;
            galaxyZone.DeviceGUID = panel.GUID;
            galaxyZone.BypassStatus = ZoneBypassStatusEnum.NotBypassed;
            galaxyZone.FaultStatus = ZoneFaultStatusEnum.NoFault;
            // Same cache seeding as the panel-level overload; the idle defaults apply when the
            // cache has no entry for the number.
            if (galaxyPanelController != null)
            {
                if (galaxyPanelController.zoneStatus.ZoneStatusCache.ContainsKey(zoneNumber))
                {
                    var zoneStatusInfoVal = galaxyPanelController.zoneStatus.ZoneStatusCache[zoneNumber];
                    galaxyZone.AlarmStatus = zoneStatusInfoVal.zoneAlarmStatus;
                    galaxyZone.InputStateStatus = zoneStatusInfoVal.inputStateStatusEnum;
                    galaxyZone.GalaxyInputHardwareStatus = zoneStatusInfoVal.galaxyInputHardwareStatusEnum;
                    galaxyZone.GalaxyInputSupervisionStatus = zoneStatusInfoVal.galaxyInputSupervisionStatusEnum;
                }
                else
                {
                    galaxyZone.AlarmStatus = ZoneAlarmStatus.AlarmRestore;
                    galaxyZone.InputStateStatus = InputStateStatusEnum.NormalInactive;
                    galaxyZone.GalaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.SwitchClosed;
                    galaxyZone.GalaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.NotSupervised;
                }
            }

            galaxyZone.GalaxyZoneType = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneTypes)zoneType;
            galaxyZone.TamperStatus = ZoneTamperStatusEnum.NotInTamper;



            galaxyZone.ZoneType = zoneType;
            galaxyZone.DeviceID = panel.ObjectID;
            galaxyZone.PartitionID = panel.PartitionID;
            galaxyZone.Name = inputName;
            // Stores the module number, e.g. 102 for zone 1023, instead of the panel's ObjectID
            // used by the other overload.
            galaxyZone.BoardID = device.DeviceNumber;
            galaxyZone.SendToJournal = true;
            galaxyZone.SendToMonitorStation = true;

            ClientServerConnection.Instance.PersistObject(galaxyZone);

            return galaxyZone;
        }

        #endregion

        /// <summary>
        /// Using for Cross fire Update the input object status.
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="values"></param>
        internal void SetGalaxyZoneObjectsStatus(Panel panel, Dictionary<string, object> values)
        {
            // Handles two independent pairs of arrays from values: ZoneNumberList with
            // ZoneStatusList, then ZoneNumberListLine0 with ZoneStatusListLine0. A missing key
            // skips that pair. Any exception, e.g. a non-numeric zone number, abandons the rest of
            // both passes.
            try
            {
                object zoneNumber;
                // TryGetValue leaves zoneNumber null when the key is absent. A value that is not a
                // string array is dropped by the as-cast below.
                values.TryGetValue("ZoneNumberList", out zoneNumber);

                GalaxyPanelController galaxyPanelController;
                GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out galaxyPanelController);
                // The first pass needs a controller, because every zone it handles gets its status
                // cached there.
                if ((null != zoneNumber) && (null != galaxyPanelController))
                {
                    var zoneList = zoneNumber as string[];
                    if (null != zoneList)
                        for (int i = 0; i < zoneList.Length; i++)
                        {
                            GalaxyInputHardwareStatusEnum galaxyInputHardwareStatus = 0;
                            GalaxyInputSupervisionStatusEnum galaxyInputSupervisionStatus = 0;
                            ZoneAlarmStatus galaxyInputAlarmStatus = ZoneAlarmStatus.Unknown;
                            InputStateStatusEnum galaxyInputActiveStatus = 0;

                            // A null entry ends the pass rather than skipping one entry, so zones
                            // listed after it get no update.
                            if (null == zoneList[i])
                                break;
                            // Int32.Parse throws on text that is not a number, which ends both
                            // passes in the catch. Zone numbers not yet saved for this panel are
                            // skipped without caching their status.
                            Zone galaxyZone = FindZoneByZoneNumberAndPanelGuid(Int32.Parse(zoneList[i].Trim()), panel.GUID);

                            if (null != galaxyZone)
                            {
                                object zoneStatus;
                                values.TryGetValue("ZoneStatusList", out zoneStatus);
                                var zoneStatusArr = zoneStatus as string[];
                                // The status string is taken at the same index i as the zone
                                // number. Without a status array the four values stay at their
                                // defaults (0 or Unknown); they are still cached, but the check
                                // below then writes nothing.
                                if (null != zoneStatusArr)
                                {
                                    ParseZoneStatus(zoneStatusArr[i], ref galaxyInputHardwareStatus,
                                                    ref galaxyInputSupervisionStatus, ref galaxyInputAlarmStatus, ref galaxyInputActiveStatus);
                                }

                                ZoneStatus zoneStatusInfoVal;
                                // Reads the previous cache entry before FillZoneStatusCache
                                // replaces it. UpdateOnlyTamperAlarmMessages compares against this
                                // entry to spot alarm and retrigger restores, so swapping the two
                                // calls would lose those transitions.
                                galaxyPanelController.zoneStatus.ZoneStatusCache.TryGetValue(Int32.Parse(zoneList[i].Trim()), out zoneStatusInfoVal);

                                // The cache is refreshed for every saved zone, enabled or not, so
                                // the next message is compared against this one.
                                FillZoneStatusCache(Int32.Parse(zoneList[i].Trim()), galaxyPanelController, galaxyInputHardwareStatus,
                                                      galaxyInputSupervisionStatus, galaxyInputAlarmStatus, galaxyInputActiveStatus);

                                // ParseZoneStatus sets the alarm status to Alarm or AlarmRestore
                                // for any non-empty string. This check therefore fails only when
                                // no status string was parsed.
                                if ((galaxyInputHardwareStatus != 0) || (galaxyInputSupervisionStatus != 0) ||
                                    (galaxyInputAlarmStatus != ZoneAlarmStatus.Unknown) || (galaxyInputActiveStatus != 0))
                                {
                                    var prop = new[] { "AlarmStatus", "GalaxyInputHardwareStatus", "GalaxyInputSupervisionStatus", "InputStateStatus" };
                                    var arg = new object[] { galaxyInputAlarmStatus, galaxyInputHardwareStatus, galaxyInputSupervisionStatus, galaxyInputActiveStatus };
                                    // Disabled zones are written only when AllowTamperMessages is
                                    // set, and then only for tamper, supervision-alarm or alarm
                                    // activity; with the setting off they are never written.
                                    // Enabled zones always get all four values.
                                    if ((!galaxyZone.Enabled) && AppConfigReader.AllowTamperMessages)
                                    {
                                        UpdateOnlyTamperAlarmMessages(galaxyZone, galaxyInputHardwareStatus, galaxyInputSupervisionStatus,
                                            galaxyInputAlarmStatus, prop, arg, zoneStatusInfoVal);
                                    }
                                    else if (galaxyZone.Enabled)
                                    {
                                        UpdateObject(galaxyZone.ObjectKey, prop, arg);
                                    }
                                }
                            }
                        }
                }

                // The second pass repeats the first for the Line0 arrays, with the same
                // break-on-null and parse rules. It uses the controller looked up above.
                object zoneNumberLine0;
                values.TryGetValue("ZoneNumberListLine0", out zoneNumberLine0);
                if (null != zoneNumberLine0)
                {
                    var zoneList = zoneNumberLine0 as string[];
                    if (null != zoneList)
                        for (int i = 0; i < zoneList.Length; i++)
                        {
                            GalaxyInputHardwareStatusEnum galaxyInputHardwareStatus = 0;
                            GalaxyInputSupervisionStatusEnum galaxyInputSupervisionStatus = 0;
                            ZoneAlarmStatus galaxyInputAlarmStatus = ZoneAlarmStatus.Unknown;
                            InputStateStatusEnum galaxyInputActiveStatus = 0;

                            if (null == zoneList[i])
                                break;
                            Zone galaxyZone = FindZoneByZoneNumberAndPanelGuid(Int32.Parse(zoneList[i].Trim()), panel.GUID);

                            if (null != galaxyZone)
                            {
                                object zoneStatus;
                                // Reads ZoneStatusListLine0, so the Line0 zone numbers pair with
                                // their own status array by index.
                                values.TryGetValue("ZoneStatusListLine0", out zoneStatus);
                                var zoneStatusArr = zoneStatus as string[];
                                if (null != zoneStatusArr)
                                {
                                    ParseZoneStatus(zoneStatusArr[i], ref galaxyInputHardwareStatus,
                                                    ref galaxyInputSupervisionStatus, ref galaxyInputAlarmStatus, ref galaxyInputActiveStatus);
                                }

                                ZoneStatus zoneStatusInfoVal;
                                galaxyPanelController.zoneStatus.ZoneStatusCache.TryGetValue(Int32.Parse(zoneList[i].Trim()), out zoneStatusInfoVal);

                                FillZoneStatusCache(Int32.Parse(zoneList[i].Trim()), galaxyPanelController, galaxyInputHardwareStatus,
                                                      galaxyInputSupervisionStatus, galaxyInputAlarmStatus, galaxyInputActiveStatus);

                                if ((galaxyInputHardwareStatus != 0) || (galaxyInputSupervisionStatus != 0) ||
                                    (galaxyInputAlarmStatus != ZoneAlarmStatus.Unknown) || (galaxyInputActiveStatus != 0))
                                {
                                    var prop = new[] { "AlarmStatus", "GalaxyInputHardwareStatus", "GalaxyInputSupervisionStatus", "InputStateStatus" };
                                    var arg = new object[] { galaxyInputAlarmStatus, galaxyInputHardwareStatus, galaxyInputSupervisionStatus, galaxyInputActiveStatus };
                                    if ((!galaxyZone.Enabled) && AppConfigReader.AllowTamperMessages)
                                    {
                                        UpdateOnlyTamperAlarmMessages(galaxyZone, galaxyInputHardwareStatus, galaxyInputSupervisionStatus,
                                            galaxyInputAlarmStatus, prop, arg, zoneStatusInfoVal);
                                    }
                                    else if (galaxyZone.Enabled)
                                    {
                                        UpdateObject(galaxyZone.ObjectKey, prop, arg);
                                    }
                                }
                            }
                        }
                }
            }
            catch (Exception e)
            {
                // Same reporting as in CreateGalaxyZoneObjects, with the exception text set in
                // single quotes.
                string error = string.Format(CultureInfo.InvariantCulture, "Exception: TCPClientCommunicationManager.Protocol.SetGalaxyZoneObjectsStatus(). Exception Details: '{0}' ", e.Message);
                Trace.WriteLineIf(GalaxyServerComponent.GalaxyTraceSwitch.TraceVerbose, error);
                GalaxyServerComponent.ErrorHandler.WriteLogEntry(error, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Update only the tamper, alarm related information
        /// </summary>
        /// <param name="galaxyInputServerObject"> Input Galaxy input server. </param>
        /// <param name="galaxyInputHardwareStatus"> Hardware status of the input </param>
        /// <param name="galaxyInputSupervisionStatus"> supervision status of the input </param>
        /// <param name="galaxyInputAlarmStatus"> Alarm status of the input </param>
        /// <param name="prop"> properties to update the status </param>
        /// <param name="arg"> value to update </param>
        /// <param name="prvZoneStatus">Previous Zone status</param>
        private void UpdateOnlyTamperAlarmMessages(Zone galaxyInputServerObject, GalaxyInputHardwareStatusEnum galaxyInputHardwareStatus,
            GalaxyInputSupervisionStatusEnum galaxyInputSupervisionStatus, ZoneAlarmStatus galaxyInputAlarmStatus, string[] prop, object[] arg, ZoneStatus prvZoneStatus)
        {
            // Decides whether a disabled zone's new status is written. It is written if the
            // hardware shows a wiring fault, the supervision shows one of the listed alarm states,
            // or the zone is leaving retrigger or alarm. prop and arg are then written unchanged,
            // all four fields at once.
            bool tamperActivity = false;
            // Of the hardware values ParseZoneStatus can produce, only SwitchClosed and
            // SwitchOpen, from low bits 0 and 1, fail this test.
            if (galaxyInputHardwareStatus == GalaxyInputHardwareStatusEnum.DualFootHold ||
                galaxyInputHardwareStatus == GalaxyInputHardwareStatusEnum.DualOpenCircuit ||
                galaxyInputHardwareStatus == GalaxyInputHardwareStatusEnum.DualShortCircuit ||
                galaxyInputHardwareStatus == GalaxyInputHardwareStatusEnum.OpenCircuit ||
                galaxyInputHardwareStatus == GalaxyInputHardwareStatusEnum.ShortCircuit ||
                galaxyInputHardwareStatus == GalaxyInputHardwareStatusEnum.AnyShort_OpenCircuit
                )
            {
                tamperActivity = true;
            }
            bool supervisionAlarmActivity = false;
            if (galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.InputRetrigger || //11 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.WaterCut ||      //1 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.WaterLevel ||    //10 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.SupervisionAlarmRq|| //4
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.DualDependancy ||      //7 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.WaterHeat ||           //2 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.WaterFlow ||           //6 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.SupervisionTamperRq ||         //12 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.TimedEgressDoor ||      //5 
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.TimedExtendedAccess            //3 
                )
            {
                supervisionAlarmActivity = true;
            }

            // A zone whose cached supervision was InputRetrigger and now reads NotSupervised is
            // written too, so the store sees it return to normal. prvZoneStatus is null for the
            // first message about a zone, which rules out both transition checks.
            if (prvZoneStatus != null && prvZoneStatus.galaxyInputSupervisionStatusEnum == GalaxyInputSupervisionStatusEnum.InputRetrigger &&
                galaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.NotSupervised)
            {
                supervisionAlarmActivity = true;
            }

            bool alarmActivity = false;
            if (galaxyInputAlarmStatus == ZoneAlarmStatus.Alarm)
            {
                alarmActivity = true;
            }
            // Example: the cache holds Alarm, and the new status is AlarmRestore with SwitchClosed
            // and NotSupervised. There is no tamper or supervision activity, but this branch lets
            // the restore reach the store.
            if (prvZoneStatus != null && prvZoneStatus.zoneAlarmStatus == ZoneAlarmStatus.Alarm &&
                galaxyInputAlarmStatus == ZoneAlarmStatus.AlarmRestore)
            {
                alarmActivity = true;
            }
            if (tamperActivity || supervisionAlarmActivity || alarmActivity)
                UpdateObject(galaxyInputServerObject.ObjectKey, prop, arg);
        }

        /// <summary>
        /// Fill the zone status in cache
        /// </summary>
        /// <param name="zoneNumber"></param>
        /// <param name="controller"></param>
        /// <param name="galaxyInputHardwareStatus"></param>
        /// <param name="galaxyInputSupervisionStatus"></param>
        /// <param name="galaxyInputAlarmStatus"></param>
        /// <param name="galaxyInputActiveStatus"></param>
        private void FillZoneStatusCache(int zoneNumber, GalaxyPanelController controller, GalaxyInputHardwareStatusEnum galaxyInputHardwareStatus,
            GalaxyInputSupervisionStatusEnum galaxyInputSupervisionStatus, ZoneAlarmStatus galaxyInputAlarmStatus, InputStateStatusEnum galaxyInputActiveStatus)
        {
            // Stores a fresh ZoneStatus, replacing any earlier entry for the number. With a null
            // controller nothing is cached.
            if (controller != null)
            {
                ZoneStatus zoneStatusInfoVal = new ZoneStatus
                {
                    galaxyInputHardwareStatusEnum = galaxyInputHardwareStatus,
                    galaxyInputSupervisionStatusEnum = galaxyInputSupervisionStatus,
                    inputStateStatusEnum = galaxyInputActiveStatus,
                    zoneAlarmStatus = galaxyInputAlarmStatus
                };
                controller.zoneStatus.ZoneStatusCache[zoneNumber] = zoneStatusInfoVal;
            }
        }

        /// <summary>
        /// Parse the zone status info
        /// </summary>
        /// <param name="statusVal"> a string containing status</param>
        /// <param name="galaxyInputHardwareStatus">reference to Input hardware status which is got updated based on statusVal</param>
        /// <param name="galaxyInputSupervisionStatus">reference to Input Supervision status which is got updated based on statusVal</param>
        /// <param name="galaxyInputAlarmStatus">reference to Input alarm status which is got updated based on statusVal</param>
        /// <param name="galaxyInputActiveStatus">reference to Input Active status which is got updated based on statusVal</param>
        private static void ParseZoneStatus(string statusVal, ref GalaxyInputHardwareStatusEnum galaxyInputHardwareStatus,
                                           ref GalaxyInputSupervisionStatusEnum galaxyInputSupervisionStatus, ref ZoneAlarmStatus galaxyInputAlarmStatus,
                                           ref InputStateStatusEnum galaxyInputActiveStatus)
        {
            // Null or empty text leaves all four ref values as the caller set them.
            if (!string.IsNullOrEmpty(statusVal))
            {
                // Reads the string as hexadecimal in upper or lower case; other characters throw
                // FormatException, which the caller's catch handles. Example: "1A" is 26, that is
                // 16 + 8 + 2. Bits above 6, such as 0x80, have no effect.
                int statusValue = System.Convert.ToInt32(statusVal, 16);
                int trimBits = (0x7 & statusValue); //Remove trailing status bits
                // The low three bits choose hardware status, input state and supervision together.
                // All eight values are covered, so these three are always set here. For 26 the low
                // bits are 2, giving OpenCircuit, NormalActive and InputRetrigger.
                switch (trimBits)
                {
                    case 0:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.SwitchClosed;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalInactive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.NotSupervised;
                        break;
                    case 1:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.SwitchOpen;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.NotSupervisedOpen;
                        break;
                    case 2:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.OpenCircuit;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.InputRetrigger;
                        break;
                    case 3:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.ShortCircuit;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.InputRetrigger;
                        break;
                    case 4:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.AnyShort_OpenCircuit;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.WaterLevel;
                        break;
                    case 5:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.DualOpenCircuit;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.WaterLevel;
                        break;
                    case 6:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.DualShortCircuit;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.WaterCut;
                        break;
                    case 7:
                        galaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.DualFootHold;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.WaterHeat;
                        break;
                }

                // Continuing 26: bit 3 (8) is set, so the alarm becomes Alarm, and bit 4 (16)
                // replaces InputRetrigger with SupervisionAlarmRq. Bits 4, 5 and 6 are tested in
                // that order, so only the lowest one set counts.
                if ((statusValue & 0x8) > 0)//bit 3 is set, tampered
                {
                    galaxyInputAlarmStatus = ZoneAlarmStatus.Alarm;
                    galaxyInputActiveStatus = InputStateStatusEnum.NormalActive;
                    if ((statusValue & 0x10) > 0) //bit 4 is set- Trigger input alarm
                    {
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.SupervisionAlarmRq;
                    }
                    else if ((statusValue & 0x20) > 0)//bit 5 is set -  Post input alarm
                    {
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.TimedEgressDoor;
                    }
                    else if ((statusValue & 0x40) > 0)//bit 6 is set -   DISK CHANGE
                    {
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.WaterFlow;
                    }
                }
                else //bit 3 is not  set, not tampered
                {
                    // Example: "21" is 33. Its low bits 1 give SwitchOpen, bit 3 is clear and bit
                    // 5 (32) is set. The result is AlarmRestore, NormalInactive and
                    // TimedEgressDoor, so on this path a flag bit also turns the input state back
                    // to inactive.
                    if ((statusValue & 0x10) > 0) //bit 4 is set - Trigger input alarm
                    {
                        galaxyInputAlarmStatus = ZoneAlarmStatus.AlarmRestore;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalInactive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.SupervisionAlarmRq;
                    }
                    else if ((statusValue & 0x20) > 0)//bit 5 is set - Post input alarm
                    {
                        galaxyInputAlarmStatus = ZoneAlarmStatus.AlarmRestore;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalInactive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.TimedEgressDoor;
                    }
                    else if ((statusValue & 0x40) > 0)//bit 6 is set -  DISK CHANGE
                    {
                        galaxyInputAlarmStatus = ZoneAlarmStatus.AlarmRestore;
                        galaxyInputActiveStatus = InputStateStatusEnum.NormalInactive;
                        galaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.WaterFlow;
                    }
                    else
                    {
                        // With no flag bits, e.g. "02", the hardware status and supervision from
                        // the low bits stay and only the alarm is marked restored. The input state
                        // keeps NormalActive from the switch table.
                        galaxyInputAlarmStatus = ZoneAlarmStatus.AlarmRestore;
                    }
                }
            }
        }

        /// <summary>
        /// Passes straight to the connection. Every caller in this class builds prop and args so
        /// that they pair by position.
        /// </summary>
        internal void UpdateObject(ObjectKey objectKey, string[] prop, object[] args)
        {
            ClientServerConnection.Instance.UpdateObject(objectKey, prop, args);
        }

        /// <summary>
        /// Adds one zone per GalaxyInputTypes value that the panel does not have yet and leaves
        /// existing zones as they are. The enum value is the zone number and 600 + value the index,
        /// e.g. value 3 gives zone 3 with index 603. GalaxyZoneType is not set here.
        /// </summary>
        internal void CreateMainBoardZone(Panel panel)
        {
            foreach (GalaxyInputTypes eItem in Enum.GetValues(typeof(GalaxyInputTypes)))
            {
                if (FindZoneByZoneNumberAndPanelGuid((int)eItem, panel.GUID) == null)
                {
                    var galaxyZone = ClientServerConnection.Instance.CreateObject(typeof(Zone)) as Zone;
                    // A failed CreateObject returns from the whole method, so later enum values
                    // get no zone in this call. A later call adds them, since zones already
                    // present are skipped.
                    if (galaxyZone == null)
                    {
                        return;
                    }

                    galaxyZone.ZoneNumber = (int)eItem;
                    galaxyZone.ZoneIndex = 600 + (int)eItem;
                    galaxyZone.Enabled = true;
                    galaxyZone.Description = "Zone Description_" + panel.Name + "_" + (600 + (int)eItem);
                    galaxyZone.DeviceGUID = panel.GUID;
                    // 52 equals GalaxyZoneTypes.Unknown in the nested enum.
                    galaxyZone.ZoneType = 52;

                    galaxyZone.GalaxyInputHardwareStatus = GalaxyInputHardwareStatusEnum.SwitchClosed;
                    galaxyZone.AlarmStatus = ZoneAlarmStatus.AlarmRestore;
                    galaxyZone.GalaxyInputSupervisionStatus = GalaxyInputSupervisionStatusEnum.NotSupervised;
                    galaxyZone.InputStateStatus = InputStateStatusEnum.NormalInactive;
                    galaxyZone.DeviceID = panel.ObjectID;
                    galaxyZone.PartitionID = panel.PartitionID;
                    // The enum member's name + "-" + panel name. Unlike other zone names, it is
                    // not cut to 100 characters.
                    galaxyZone.Name = (eItem) + "-" + panel.Name;
                    galaxyZone.BoardID = panel.ObjectID;
                    galaxyZone.SendToJournal = (true);
                    galaxyZone.SendToMonitorStation = (true);
                    ClientServerConnection.Instance.PersistObject(galaxyZone);
                }
            }
        }


        /// <summary>
        /// Resets status on the panel's zones in one bulk call, and returns without a call when the
        /// panel has no zones.
        /// </summary>
        internal void UpdateAllZoneStatusToDefault(Guid panelGuid)
        {
            CoreDSO[] coreDSOs = FindZoneColBasedOnGUID(panelGuid);
            if (coreDSOs == null || (!coreDSOs.Any()))
            {
                return;
            }
            var size = coreDSOs.Count();
            // Each slot holds { ObjectKey, property names, values }. A row that does not convert
            // to a Zone leaves its slot null in the array passed on.
            object[][] updateObjArray = new object[size][];
            for (var i = 0; i < coreDSOs.Count(); i ++)
            {
                var zone = coreDSOs[i].ToDataServiceObject() as Zone;
                if (zone != null)
                {
                    // GalaxyZoneType is refreshed from the stored ZoneType number, e.g. 52 for a
                    // main-board zone.
                    updateObjArray[i] = new object[] {
                        new ObjectKey(typeof(Zone), zone.ObjectID),
                        new[] { "AlarmStatus", "GalaxyInputHardwareStatus", "GalaxyInputSupervisionStatus", "InputStateStatus", "GalaxyZoneType" },
                        new object[] { ZoneAlarmStatus.AlarmRestore, GalaxyInputHardwareStatusEnum.SwitchClosed, GalaxyInputSupervisionStatusEnum.NotSupervised, InputStateStatusEnum.NormalInactive, zone.ZoneType}
                    };
                }
            }
            ClientServerConnection.Instance.BulkUpdateObject(updateObjArray, true);
        }

        private readonly object _objectLock = new object();

        #region Nested type: GalaxyZoneTypes

        /// <summary>
        /// Names match the strings GetIntrusionZoneType accepts, one for one. Each member's number
        /// is what gets stored as ZoneType and cast into the common GalaxyZoneTypes enum, so
        /// renumbering a member changes what stored numbers mean. EnumMember marks each value for
        /// data-contract serialization.
        /// </summary>
        public enum GalaxyZoneTypes
        {
            [System.Runtime.Serialization.EnumMember]
            Final = 0,
            [System.Runtime.Serialization.EnumMember]
            Exit = 1,
            [System.Runtime.Serialization.EnumMember]
            Intruder = 2,
            [System.Runtime.Serialization.EnumMember]
            Hours24 = 3,
            [System.Runtime.Serialization.EnumMember]
            Security = 4,
            [System.Runtime.Serialization.EnumMember]
            Dual = 5,
            [System.Runtime.Serialization.EnumMember]
            Entry = 6,
            [System.Runtime.Serialization.EnumMember]
            PushSet = 7,
            [System.Runtime.Serialization.EnumMember]
            KeySwitch = 8,
            [System.Runtime.Serialization.EnumMember]
            SecureFinal = 9,
            [System.Runtime.Serialization.EnumMember]
            PartFinal = 10,
            [System.Runtime.Serialization.EnumMember]
            PartEntry = 11,
            [System.Runtime.Serialization.EnumMember]
            PA = 12,
            [System.Runtime.Serialization.EnumMember]
            PASilent = 13,
            [System.Runtime.Serialization.EnumMember]
            PADelay = 14,
            [System.Runtime.Serialization.EnumMember]
            PADelaySilent = 15,
            [System.Runtime.Serialization.EnumMember]
            Link = 16,
            [System.Runtime.Serialization.EnumMember]
            Spare = 17,
            [System.Runtime.Serialization.EnumMember]
            Fire = 18,
            [System.Runtime.Serialization.EnumMember]
            Tamper = 19,
            [System.Runtime.Serialization.EnumMember]
            BellTamper = 20,
            [System.Runtime.Serialization.EnumMember]
            BeamPair = 21,
            [System.Runtime.Serialization.EnumMember]
            BatteryLow = 22,
            [System.Runtime.Serialization.EnumMember]
            LineFail = 23,
            [System.Runtime.Serialization.EnumMember]
            ACFail = 24,
            [System.Runtime.Serialization.EnumMember]
            Log = 25,
            [System.Runtime.Serialization.EnumMember]
            RemoteAccess = 26,
            [System.Runtime.Serialization.EnumMember]
            Video = 27,
            [System.Runtime.Serialization.EnumMember]
            VideoExit = 28,
            [System.Runtime.Serialization.EnumMember]
            IntruderDelay = 29,
            [System.Runtime.Serialization.EnumMember]
            LogDelay = 30,
            [System.Runtime.Serialization.EnumMember]
            SetLog = 31,
            [System.Runtime.Serialization.EnumMember]
            CustomA = 32,
            [System.Runtime.Serialization.EnumMember]
            CustomB = 33,
            [System.Runtime.Serialization.EnumMember]
            Exitguard = 34,
            [System.Runtime.Serialization.EnumMember]
            Mask = 35,
            [System.Runtime.Serialization.EnumMember]
            Urgent = 36,
            [System.Runtime.Serialization.EnumMember]
            PAUnset = 37,
            [System.Runtime.Serialization.EnumMember]
            KeyswitchReset = 38,
            [System.Runtime.Serialization.EnumMember]
            BellFail = 39,
            [System.Runtime.Serialization.EnumMember]
            IntrLow = 40,
            [System.Runtime.Serialization.EnumMember]
            IntrHigh = 41,
            [System.Runtime.Serialization.EnumMember]
            PSUFault = 42,
            [System.Runtime.Serialization.EnumMember]
            NotUsed = 43,
            [System.Runtime.Serialization.EnumMember]
            NotUsed1 = 44,
            [System.Runtime.Serialization.EnumMember]
            NotUsed2 = 45,
            [System.Runtime.Serialization.EnumMember]
            Vibration = 46,
            [System.Runtime.Serialization.EnumMember]
            ATM1 = 47,
            [System.Runtime.Serialization.EnumMember]
            ATM2 = 48,
            [System.Runtime.Serialization.EnumMember]
            ATM3 = 49,
            [System.Runtime.Serialization.EnumMember]
            ATM4 = 50,
            [System.Runtime.Serialization.EnumMember]
            AlarmExtend = 51,
            /// <summary>
            /// Returned for any unmatched type string, and also the literal ZoneType
            /// CreateMainBoardZone writes.
            /// </summary>
            [System.Runtime.Serialization.EnumMember]
            Unknown = 52
        }

        #endregion
    }
}
