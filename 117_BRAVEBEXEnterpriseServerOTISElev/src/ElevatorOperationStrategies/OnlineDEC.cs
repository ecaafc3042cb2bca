/*
 * Handles a DEC-online report from an elevator system and brings the stored kiosk communication
 * states in line with it. ProcessElevatorOperation parses the packet with the encrypted or plain
 * parser, chosen by a flag in the argument dictionary. FillOnlineDecCollection then records the
 * reported terminal IDs in a caller-owned collection keyed by ES IP pair. It also finds the ES by
 * the sender's IP and rejects kiosks whose rebuilt address does not fall under that ES.
 * SetDECStatus first marks unreported online kiosks offline, then marks reported offline or
 * unknown ones online, matching each reported ID to a KioskIndex through GetKioskId. After every
 * packet the landing matrix is resent to each online kiosk of every online ES, and any exception
 * is caught and traced.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationStrategies
{
    #region START NAMESPACES
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using OTISElevatorProtocolMessages.Messages;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
    using BRAVEBEX.Enterprise.Common.ElevatorObjects;
    using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
    using BRAVEBEX.Enterprise.Common.OTISObjects;
    using BRAVEBEX.Enterprise.OTISDataServiceObjects;
    #endregion

    #region Class OnlineDEC

    /// <summary>
    /// OTIS DEC online strategy class
    /// </summary>
    [ElevatorOperationType(typeof(DECOnline))]
    public class OnlineDEC : ElevatorOperationStrategy
    {
        /// <summary>
        /// Process DEC Elevator Operation
        /// </summary>
        /// <param name="packet">binary data</param>
        /// <param name="arg">IPAddress</param>
        public override void ProcessElevatorOperation(byte[] packet, object arg)
        {
            // Every exception thrown below is caught at the end and only written to the verbose
            // trace, so a bad packet never escapes this method. This includes missing dictionary
            // keys, failed casts, parse errors and exceptions raised inside the helper methods.
            try
            {
                // IP Address received in the argument dictionary
                if (arg != null)
                {
                    // The argument must be a Dictionary<object, object> holding the keys
                    // IPADDRESS, DECCollection and Encryption. A missing key throws
                    // KeyNotFoundException and a wrong type throws InvalidCastException; both end
                    // in the catch below.
                    Dictionary<object, object> argument = (Dictionary<object, object>)arg;
                    object ipAddress = argument["IPADDRESS"];
                    // This collection is shared state owned by the caller. It maps an ES
                    // primary/backup IP pair to the terminal IDs last reported online, and
                    // FillOnlineDecCollection updates it in place.
                    ConcurrentDictionary<ElevatorIpStructure, Dictionary<int, bool>> decCollection = (ConcurrentDictionary<ElevatorIpStructure, Dictionary<int, bool>>)argument["DECCollection"];

                    // The Encryption flag only chooses the parser; both branches hand the same
                    // kind of detail dictionary to FillOnlineDecCollection.
                    if ((bool)argument["Encryption"])
                    {
                        var decOnlineEncryption = new DECOnlineEncryption();
                        object dataArgs = new object();
                        // The ref argument is not read afterwards; only the returned dictionary is
                        // used.
                        var decOnlineDetails = decOnlineEncryption.ParseData(packet, ref dataArgs);
                        this.FillOnlineDecCollection(decOnlineDetails, ipAddress, decCollection);
                    }
                    else
                    {
                        // Handle unencrypted version
                        var decOnline = new DECOnline();
                        object dataArgs = new object();
                        var decOnlineDetails = decOnline.ParseData(packet, ref dataArgs);
                        this.FillOnlineDecCollection(decOnlineDetails, ipAddress, decCollection);
                    }
                }

                // Runs after every packet, including when arg is null. It covers every online ES
                // in the cache, not just the one that sent this report.
                this.SendInitialLMtoAllOnlineDEC();

            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the stack trace is not.
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception:  DEC Online Strategy  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            } 
        }

        /// <summary>
        /// Fill the DEC Online Collection
        /// </summary>
        /// <param name="decOnlineDetails">DEC Info object</param>
        /// <param name="ipAddress">IP Address</param>
        /// <param name="decCollection">IP Address as a key, List of DEC ID as a Value</param>
        private void FillOnlineDecCollection(
                                                Dictionary<string,
                                                object> decOnlineDetails,
                                                object ipAddress,
                                                ConcurrentDictionary<ElevatorIpStructure, Dictionary<int, bool>> decCollection)
        {
            // Each guard below simply does nothing when its condition fails: null details, a
            // missing or null ID, a missing 4Octet, or a missing 3Octet or sender IP.
            if (decOnlineDetails != null)
            {
                if (decOnlineDetails.ContainsKey("ID") && decOnlineDetails["ID"] != null)
                {
                    OTISES elr = null;
                    OTISES eld = null;
                    bool isPrimary = false;
                    bool isSecondary = false;

                    if (decOnlineDetails.ContainsKey("4Octet"))
                    {
                        // The keys of this dictionary are the reported terminal IDs; their bool
                        // values are never read anywhere in the class. The cast throws if the
                        // parser stored another type.
                        Dictionary<int, bool> onlineDecCollection = (Dictionary<int, bool>)decOnlineDetails["4Octet"];
                        if (decOnlineDetails.ContainsKey("3Octet") && ipAddress != null)
                        {
                            string kioskIpAddress = ipAddress.ToString();
                            Guid elevatorGuid = new Guid();
                            // The sender IP is matched both as an ES primary address and as a
                            // backup address. When both lookups succeed, the backup ES's GUID wins
                            // because it is assigned second, while isPrimary stays true and still
                            // controls the address check further down.
                            elr = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressPrimary(kioskIpAddress);
                            eld = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressBackup(kioskIpAddress);
                            if (elr != null)
                            {
                                elevatorGuid = elr.GUID;
                                isPrimary = true;
                            }

                            if (eld != null)
                            {
                                elevatorGuid = eld.GUID;
                                isSecondary = true;
                            }

                            // A null terminal dictionary is the case handled by the else branch at
                            // the end, which sets every kiosk of the ES offline.
                            if (onlineDecCollection != null)
                            {
                                foreach (KeyValuePair<int, bool> pair in onlineDecCollection)
                                {
                                    // Each reported terminal ID is traced before any matching, so
                                    // the log shows the raw report even when later steps throw.
                                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Online Terminal ID received is: " + pair.Key);
                                }

                                bool decExist = false;
                                // ConcurrentDictionary.Keys returns a snapshot, so overwriting
                                // values inside this loop is allowed. Every key whose primary or
                                // secondary IP equals the sender is updated, not only the first.
                                if (decCollection != null)
                                {
                                    foreach (var entry in decCollection.Keys)
                                    {
                                        if (entry.PrimaryIpAddress == kioskIpAddress || entry.SecondaryIpAddress == kioskIpAddress)
                                        {
                                            decCollection[entry] = onlineDecCollection;
                                            decExist = true;
                                        }
                                    }

                                    // When no entry matched, a new key is built from the ES record
                                    // that was found, trying primary first and then backup. With
                                    // no ES known, the sender IP fills both slots. TryAdd leaves
                                    // an existing equal key untouched.
                                    if (!decExist)
                                    {
                                        if (elr != null)
                                        {
                                            decCollection.TryAdd(
                                                new ElevatorIpStructure
                                                {
                                                    PrimaryIpAddress = elr.ServerIPAddress,
                                                    SecondaryIpAddress = elr.BackupIPAddress
                                                },
                                                onlineDecCollection);
                                        }
                                        else if (eld != null)
                                        {
                                            decCollection.TryAdd(
                                                new ElevatorIpStructure
                                                {
                                                    PrimaryIpAddress = eld.ServerIPAddress,
                                                    SecondaryIpAddress =
                                                        eld.BackupIPAddress
                                                },
                                                onlineDecCollection);
                                        }
                                        else
                                        {
                                            decCollection.TryAdd(
                                                new ElevatorIpStructure
                                                {
                                                    PrimaryIpAddress =
                                                        kioskIpAddress,
                                                    SecondaryIpAddress =
                                                        kioskIpAddress
                                                },
                                                onlineDecCollection);
                                        }
                                    }
                                }

                                // When neither ES lookup succeeded, elevatorGuid still holds the
                                // default value it was given above.
                                var result = KioskObject.FindKioskObjectByElevatorGuId(elevatorGuid);

                                if (result != null)
                                {
                                    // Re-keys the kiosks by ObjectID so that rejected ones can be
                                    // removed by ID. The hard cast assumes every entry converts to
                                    // OTISESDOP, and a repeated ObjectID makes ToDictionary throw.
                                    var resultOnline =
                                            result.ToDictionary(key => ((OTISESDOP)key.ToDataServiceObject()).ObjectID, value => value);

                                    List<int> invalidDecObjectIdList = new List<int>();

                                    foreach (var device in resultOnline.Values)
                                    {
                                        var devStatus = device.ToDataServiceObject() as OTISESDOP;
                                        if (devStatus != null)
                                        {
                                            // Get Ip Address 3rd byte
                                            byte[] fulldecIpAddress = BitConverter.GetBytes(devStatus.KioskIndex);

                                            // Get Ip Address 1st and 2nd byte
                                            byte[] elevatorIpaddress = BitConverter.GetBytes(devStatus.DefaultLandingMatrixID);

                                            // KIOSK IP ADDRESS in DES 
                                            string kiosko3Octet = elevatorIpaddress[0] + "." + elevatorIpaddress[1] + "." + fulldecIpAddress[0] + "." + fulldecIpAddress[1];

                                            string checkDecip = elevatorIpaddress[0] + "." + elevatorIpaddress[1] + "." + fulldecIpAddress[0] + ".";

                                            // When the sender matched a primary ES, the primary
                                            // server address alone decides, and the loop always
                                            // continues here. The backup test below therefore runs
                                            // only when the sender was not matched as a primary.
                                            if (isPrimary)
                                            {
                                                if (!elr.ServerIPAddress.Contains(checkDecip))
                                                {
                                                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Invalid Dec ip :" + kiosko3Octet + " present under DES");
                                                    invalidDecObjectIdList.Add(devStatus.ObjectID);
                                                }
                                                continue;
                                            }

                                            // Any kiosk that gets past this test is rejected,
                                            // which includes every kiosk when the sender matched
                                            // no ES at all.
                                            if (isSecondary && eld.BackupIPAddress.Contains(checkDecip))
                                            {
                                                continue;
                                            }

                                            Trace.WriteLineIf(Diagnostics.Traceverbose, "Invalid Dec ip :" + kiosko3Octet + " present under DES");
                                            invalidDecObjectIdList.Add(devStatus.ObjectID);
                                        }
                                    }

                                    // Removal happens after the loop because the dictionary cannot
                                    // be changed while its values are being enumerated.
                                    foreach (int decObjectId in invalidDecObjectIdList)
                                    {
                                        resultOnline.Remove(decObjectId);
                                    }

                                    result = resultOnline.Values.ToArray();

                                    // The 3Octet value is later joined with each terminal ID as
                                    // "octet:id" for GetKioskId, so it must be a single number
                                    // from 0 to 255. The sender IP must parse as an IP address in
                                    // SetDECStatus.
                                    this.SetDECStatus(result, onlineDecCollection, decOnlineDetails["3Octet"].ToString(), kioskIpAddress);
                                }
                            }
                            else
                            {
                                // No online DEC reported, mark all DECs of the ES offline
                                foreach (CoreDSO core in KioskObject.FindKioskObjectByElevatorGuId(elevatorGuid))
                                {
                                    // Every kiosk of the ES found above that converts to OTISESDOP
                                    // is set offline. Each one uses its own ES record, looked up
                                    // by ElevatorObjectID.
                                    var kiosk = core.ToDataServiceObject() as OTISESDOP;
                                    if (kiosk != null)
                                    {
                                        OTISES es = ElevatorSystemObject.FindElevatorSystemObject(kiosk.ElevatorObjectID);
                                        OtisdecObject.SetOnlineStatus(kiosk, CommunicationStateEnum.Offline, es);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Manages the Communication state of DEC's
        /// </summary>
        /// <param name="kioskCollection">Collection of DECs</param>
        /// <param name="onlineDecCollection">List of Online DECs</param>
        /// <param name="octet3">aa.bb.cc is the IP Address of the kiosk. This is the aa.bb.</param>
        /// <param name="esIpaddress">ES IP Address</param>
        private void SetDECStatus(CoreDSO[] kioskCollection, Dictionary<int, bool> onlineDecCollection, string octet3, string esIpaddress)
        {
            string ipAddressfirsttwoOctets = string.Format("{0}.{1}", IPAddress.Parse(esIpaddress).GetAddressBytes()[0], IPAddress.Parse(esIpaddress).GetAddressBytes()[1]);
         
            // filter online decs
            var resultOnline = kioskCollection.Where(i =>
            {
                var decDop = i.ToDataServiceObject() as OTISESDOP;
                return decDop != null && decDop.CommunicationStatus == CommunicationStateEnum.Online;
            });

            // filter offline and unknown decs
            var resultOffline = kioskCollection.Where(i =>
            {
                var decDop = i.ToDataServiceObject() as OTISESDOP;
                // Unknown and NotConnected terminals are treated like offline ones, so a report can move them
                // straight to online.
                return decDop != null && (decDop.CommunicationStatus == CommunicationStateEnum.Offline || decDop.CommunicationStatus == CommunicationStateEnum.Unknown || decDop.CommunicationStatus == CommunicationStateEnum.NotConnected);
            });

            // Mark the Online DECs offline if they are not reported online
            this.SetOnlineDec2Offline(resultOnline, onlineDecCollection, octet3, ipAddressfirsttwoOctets);

            // Mark the Offline DECs online if they are reported online
            this.SetOfflineDec2Online(resultOffline, onlineDecCollection, octet3, ipAddressfirsttwoOctets);      
        }

        /// <summary>
        /// Gets the KIOSK Id.
        /// Eg: IP Address: 172.16.10.101
        ///     aa.bb.cc.dd gets parsed as aa.bb is the unique ES IP, cc.dd is the Kiosk ID
        /// </summary>
        /// <param name="kioskId">KIOSK Id</param>
        /// <returns>Parsed Kiosk Id</returns>
        private static int GetKioskId(string kioskId)
        {
            // Expects "x:y" where both parts parse as bytes: x becomes byte 0 and y becomes byte
            // 1, while bytes 2 and 3 stay zero. Example: "10:101" gives {10,101,0,0}, which
            // ToInt32 reads as 10 + 101*256 = 25866 on a little-endian machine, the same packing
            // the KioskIndex field uses. Values over 255, non-numeric parts or a missing colon
            // throw.
            var ipAddress = kioskId.Split(':');
            var kioskIndex = new byte[4];
            for (int index = 0; index < 2; index++)
            {
                kioskIndex[index] = byte.Parse(ipAddress[index]);
            }

            return BitConverter.ToInt32(kioskIndex, 0);
        }

        /// <summary>
        /// Sets the Kiosk objects that are not reported online to Offline. 
        /// </summary>
        /// <param name="resultOnline">List of Online DEC's</param>
        /// <param name="onlineDecCollection">List of DEC's Passed active from the onlinec dec packet.</param>
        /// <param name="octet3">aa.bb.cc is the IP Address of the kiosk. This is the aa.bb.</param>
        private void SetOnlineDec2Offline(IEnumerable<CoreDSO> resultOnline, Dictionary<int, bool> onlineDecCollection, string octet3, string ipAddressfirsttwoOctets)
        {
            // Materializes the deferred query once so that Any and the loop do not run the filter
            // twice.
            var decDops = resultOnline as CoreDSO[] ?? resultOnline.ToArray();
            if (decDops.Any())
            {               
                foreach (var core in decDops)
                {
                    var decDopObject = core;
                    var decDop = decDopObject.ToDataServiceObject() as OTISESDOP;
                    // A kiosk stays online only if some reported terminal ID, joined with octet3,
                    // packs to its KioskIndex. With an empty report, every online kiosk goes
                    // offline. GetKioskId runs once for each pairing of kiosk and reported ID.
                    if (!onlineDecCollection.Where(i =>
                    {
                        int dopId = GetKioskId(octet3 + ":" + i.Key.ToString());
                        return decDop != null && decDop.KioskIndex == dopId;
                    }
                       ).Any())
                    {
                        if (decDop != null)
                        {
                            OTISES es = ElevatorSystemObject.FindElevatorSystemObject(decDop.ElevatorObjectID);
                            OtisdecObject.SetOnlineStatus(decDop, CommunicationStateEnum.Offline, es); 
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Splits the kiosk's full landing matrix into two 32-byte halves and applies any manual
        /// override for the kiosk's floor. It then sends the result to the kiosk's address through
        /// the elevator interface, together with the DEC's schedule mode, audit log and PIN flag.
        /// </summary>
        private void GetLmMatrix4Dop(OTISESDOP otisesdop, string ipAddressfirsttwoOctets)
        {
            KioskObject ko = new KioskObject();

            // DLM for Primary ES
            byte[] fullMatrix = ko.GetFullLandingMatrix(otisesdop, false);
            byte[] luPrimary = new byte[32];
            byte[] ldPrimary = new byte[32];
            if (fullMatrix != null)
            {
                // The full matrix must hold at least 64 bytes: bytes 0–31 go to luPrimary and
                // bytes 32–63 go to ldPrimary. A shorter array makes Array.Copy throw, and a null
                // matrix leaves both halves zero-filled.
                Array.Copy(fullMatrix, luPrimary, 32);
                Array.Copy(fullMatrix, 32, ldPrimary, 0, ldPrimary.Length);
            }

            // Get the DEC IP Address
            byte[] kioskIpaddress = BitConverter.GetBytes(otisesdop.KioskIndex);

            // KIOSK IP ADDRESS in DES
            string fullipaddress = String.Format("{0}.{1}.{2}", ipAddressfirsttwoOctets, kioskIpaddress[0], kioskIpaddress[1]);
           
            // Get the ManualOverride Matrix
            OTISCCUREFloor floor = FloorObject.FindFloorObject(otisesdop.LandingObjectID);

            // Override matrix if floor status is not normal
            var matrixOverride = ManualActionServerObject.GetOverrideStatusLandingMatrix(luPrimary, ldPrimary, floor.LandingIndex, (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)floor.FloorStatus);

            // ld and lu for active Override.
            byte[] luLmToBeSend = new byte[32]; byte[] ldLmToBeSend = new byte[32];
            // The override result is split the same way. When it is null, the zero-filled arrays
            // are what gets sent, not the unmodified halves from above.
            if (matrixOverride != null)
            {
                Array.Copy(matrixOverride, luLmToBeSend, 32);
                Array.Copy(matrixOverride, 32, ldLmToBeSend, 0, ldLmToBeSend.Length);
            }

            // PrepareDLMPacket and Send DLM to Kiosk
            OTISDEC dec = OtisdecObject.FindDecObject(otisesdop.ObjectID);
            if (dec != null)
            {
                // The destination address joins ipAddressfirsttwoOctets with the low two
                // KioskIndex bytes; for example, "172.16" with 10 and 101 gives 172.16.10.101.
                // Nothing is sent when no DEC record matches the kiosk's ObjectID.
                ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(
                  luLmToBeSend,
                  ldLmToBeSend,
                  fullipaddress,
                  dec.ScheduledOperationMode,
                  dec.AuditLog,
                  Convert.ToBoolean(dec.EnablePin));
            }
        }


        /// <summary>
        /// Sets the Kiosk objects that are reported online to Online
        /// </summary>
        /// <param name="resultOffline">List of Offline DECs</param>
        /// <param name="onlineDecCollection">List of Online DECs</param>
        /// <param name="octet3">aa.bb.cc is the IP Address of the kiosk. This is the aa.bb.</param>
        private void SetOfflineDec2Online(IEnumerable<CoreDSO> resultOffline, Dictionary<int, bool> onlineDecCollection, string octet3, string ipAddressfirsttwoOctets)
        {
            // Materializes the deferred offline query once, as in SetOnlineDec2Offline.
            var decDops = resultOffline as CoreDSO[] ?? resultOffline.ToArray();
            if (decDops.Any())
            {
                // Iterates the reported IDs rather than the kiosks. Each ID is packed with octet3
                // into a KioskIndex, and every offline, unknown or not-connected kiosk with that
                // index is set online. Reported IDs with no matching kiosk are ignored.
                foreach (var key in onlineDecCollection)
                {
                    int dopId = GetKioskId(octet3 + ":" + key.Key.ToString());
                    var result = decDops.Where(i =>
                    {
                        var oTISESDOP = i.ToDataServiceObject() as OTISESDOP;
                        return oTISESDOP != null && oTISESDOP.KioskIndex == dopId;
                    });

                    var coreDSOs = result as CoreDSO[] ?? result.ToArray();
                    if (coreDSOs.Any())
                    {
                        foreach (var core in coreDSOs)
                        {
                            var otisesdop = core.ToDataServiceObject() as OTISESDOP;
                            if (otisesdop != null)
                            {
                                OTISES es = ElevatorSystemObject.FindElevatorSystemObject(otisesdop.ElevatorObjectID);
                                OtisdecObject.SetOnlineStatus(otisesdop, CommunicationStateEnum.Online, es);
                            }
                        }
                    }
                }
            }
        } 

        /// <summary>
        /// Send Initial Landing matrix to all online DEC on the ES 
        /// </summary>
        private void SendInitialLMtoAllOnlineDEC()
        {
            // Walks every ES in the cache. An ES counts as reachable if either its primary link or
            // its backup link is online.
            CoreDSO[] elevatorObjCache = ElevatorSystemObject.FindAllElevatorObjectInCache();
            foreach (CoreDSO core in elevatorObjCache)
            {
                var elevatorDop = core.ToDataServiceObject() as OTISES;
                if (elevatorDop != null)
                {
                    if (elevatorDop.CommunicationStatus == CommunicationStateEnum.Online || elevatorDop.BackupCommunicationStatus == CommunicationStateEnum.Online)
                    {
                        foreach (var kioskCore in KioskObject.FindKioskObjectByElevatorGuId(elevatorDop.GUID))
                        {
                            var kioskDop = kioskCore.ToDataServiceObject() as OTISESDOP;

                            if (kioskDop != null && kioskDop.CommunicationStatus == CommunicationStateEnum.Online)
                            {
                                // The active schedule is looked up for each online kiosk, using
                                // its ObjectID and DefaultDisconnectedLandingMatrixID. The
                                // resulting ID is handed to SendKioskMatrix along with the kiosk.
                                int activeScheduleId = ScheduleOperationMode.FindActiveOperationMode(kioskDop.ObjectID, kioskDop.DefaultDisconnectedLandingMatrixID);
                                OtisdecObject.SendKioskMatrix(kioskDop, activeScheduleId);
                            }
                        }
                    }
                }
            }
        }    

        #endregion Private Methods 
    }

    #endregion
}
