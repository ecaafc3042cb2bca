/*
 * Builds per-floor landing matrices for this elevator system and hands them to the Process and
 * SendCardSwipe send methods, for DOP kiosks, COPs and the whole system. The configuration paths
 * look up the kiosk or COP and fetch its linked default matrix, plus any scheduled matrices for
 * connected masks. They merge these through Helper, overlay active manual actions from
 * ManualActionServerObject, and widen the bytes into a uint array sized to a floor count. The
 * global paths do the same for a whole-system matrix and strip COP copies down to the up and down
 * call bits. ProcessLM and ProcessLMForEliV1 turn an admitted card swipe into clearance masks,
 * apply overrides unless the person is in the exemption group, send the result and add ticks
 * elapsed since initCallTime to shared performance counters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using TransportLibrary;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Shared;

using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    public partial class ElevatorSystem
    {
        /// <summary>
        /// Sends the connected and/or disconnected default landing matrix for one kiosk, one send
        /// per set flag. isBlank replaces the looked-up matrix with a zero-length one on either
        /// path. Nothing is sent when the kiosk or its elevator system can't be found.
        /// </summary>
        internal void SendESConfigurationForEliV1(int kioskObjectID, bool isConnectedMask, bool isDisconnectedMask, Enums.ElevatorChannelType channel, bool isBlank = false)
        {
          
            int kioskId = 0;
            int floorID = 0;            
            VeldadexESDOP kiosk = null;         
            kiosk = KioskObject.FindKioskObjectByKioskID(kioskObjectID);
            if (kiosk == null) return;
            // A kiosk ID that matches no kiosk is skipped above, before the kiosk is read here.
            VeldadexES veldadexES = FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
            if (veldadexES == null) return;
            // The kiosk index packs two values. On a little-endian machine, byte 0 is the floor
            // and byte 1 the kiosk, so KioskIndex 0x0305 gives floorID 5 and kioskId 3.
            byte[] kioskBytes = BitConverter.GetBytes(kiosk.KioskIndex);
            kioskId = kioskBytes[1];
            floorID = kioskBytes[0];
            VeldadexESFloor kioskFloorDetails = null;
            // The floor lookup is scoped to this elevator system's object ID. The result may be
            // null and is passed to the send as is.
            kioskFloorDetails = FloorObject.FindFloorObjectByFloorId(floorID, veldadexES.ObjectID);
            if (kiosk != null && veldadexES != null)
            {
                if (isConnectedMask)
                {
                    if (isBlank)
                    {   
                        uint[] glMatrix = new uint[] { };
                        // A blank request skips every matrix lookup and sends a zero-length matrix
                        // flagged as connected.
                        ProcessCreatedDefaultLandingMatrixForEliV1(kioskId, floorID, glMatrix, veldadexES, glMatrix.Length, true, kiosk, kioskFloorDetails, channel);
                    }
                    else
                    {
                        //Get the all the matrixs for the kiosk.
                        CoreDSO[] coreDsoLandingMatrixs = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kiosk.ObjectID);

                        // Scheduled matrices are read alongside the DOP links, so a kiosk that has
                        // schedules but no link still gets a matrix built from the schedules
                        // alone.
                        CoreDSO[] CoredDSlandingMatrixScheduleObject = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kiosk.ObjectID);
                        //Send Default Landing Matrix
                        if (coreDsoLandingMatrixs != null||CoredDSlandingMatrixScheduleObject!=null)
                        {
                            VeldadexESDefaultLandingMatrix dopConnectedLandingMatrix = null;
                            if (coreDsoLandingMatrixs != null)
                            {
                                // Each link overwrites dopConnectedLandingMatrix, so when several
                                // links exist only the last one's connected matrix is merged. A
                                // last link whose ID finds nothing leaves it null.
                                foreach (VeldadexESDOPConnectedDisconnectedLandingMatrix dopDisconnectedLandingMatrix in coreDsoLandingMatrixs.Select(t => t.ToDataServiceObject()).OfType<VeldadexESDOPConnectedDisconnectedLandingMatrix>())
                                {
                                    dopConnectedLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dopDisconnectedLandingMatrix.ConnectedLandingMatrixID);
                                }
                            }
                            byte[] defaultLandingMatrix = null;
                            // Merges the scheduled matrices with the connected default first. The
                            // active manual action overlay is then applied to that merged result,
                            // and that overlaid result is what gets sent.
                            defaultLandingMatrix = Helper.AggregateLandingMatricesForSchedulesEliV1(CoredDSlandingMatrixScheduleObject, dopConnectedLandingMatrix);
                            defaultLandingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(defaultLandingMatrix, veldadexES);
                            uint[] defaultLandingMatrixUint = new uint[veldadexES.NumberOfFloors];
                            //Resize the array to meet eliv4 size requirement.
                            if (defaultLandingMatrix.Length < 255)
                            {
                                Array.Resize(ref defaultLandingMatrix, 255);
                            }
                            // Padding to 255 first lets this copy take NumberOfFloors entries
                            // without running past a shorter matrix, for systems of up to 255
                            // floors. Each byte becomes one uint; for example, a 3-floor system
                            // sends {b0, b1, b2}.
                            Array.Copy(defaultLandingMatrix, defaultLandingMatrixUint, veldadexES.NumberOfFloors);
                            // The length sent is the system's floor count, unlike the disconnected
                            // path below, which sends the full 255 entries.
                            ProcessCreatedDefaultLandingMatrixForEliV1(kioskId, floorID, defaultLandingMatrixUint, veldadexES, defaultLandingMatrixUint.Length, true, kiosk, kioskFloorDetails, channel);


                        }
                        else
                        //Although this is not a valid scenario to reach we are sending a empty array as the landing matrix So that the VELDADEX will mark it as Error

                        {
                            uint[] defaultLandingMatrixUint = new uint[] { };
                            ProcessCreatedDefaultLandingMatrixForEliV1(kioskId, floorID, defaultLandingMatrixUint, veldadexES, defaultLandingMatrixUint.Length, true, kiosk, kioskFloorDetails, channel);
                        }
                    }
                }

                // Runs independently of the connected branch, so with both flags set two messages
                // go out, connected first. This path ignores schedules and uses only the linked
                // disconnected matrix.
                if (isDisconnectedMask)
                {
                    if (isBlank)
                    {
                        uint[] glMatrix = new uint[] { };
                        ProcessCreatedDefaultLandingMatrixForEliV1(kioskId, floorID, glMatrix, veldadexES, glMatrix.Length, false, kiosk, kioskFloorDetails, channel);
                    }
                    else
                    {
                        //Get the all the matrixs for the kiosk.
                        CoreDSO[] coreDsoLandingMatrixs = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kiosk.ObjectID);
                        //Send Default Landing Matrix
                        if (coreDsoLandingMatrixs != null)
                        {
                            VeldadexESDefaultLandingMatrix dopDisconnectedLandingMatrix = null;
                            // Same last-link-wins rule as the connected branch. Objects that are
                            // not link objects are skipped by the as cast.
                            foreach (CoreDSO csDSO in coreDsoLandingMatrixs)
                            {
                                VeldadexESDOPConnectedDisconnectedLandingMatrix dopConnectedDisconnectedLandingMatrix = csDSO.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                                if (dopConnectedDisconnectedLandingMatrix != null)
                                {
                                    dopDisconnectedLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dopConnectedDisconnectedLandingMatrix.DisconnectedLandingMatrixID);
                                }
                            }
                            byte[] defaultLandingMatrix = null;
                            // When the loop above found no linked disconnected matrix, nothing is
                            // sent.
                            if (dopDisconnectedLandingMatrix == null) return;
                            defaultLandingMatrix = (byte[])dopDisconnectedLandingMatrix.LandingMatrixValues;
                            defaultLandingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(defaultLandingMatrix, veldadexES);
                            // Fixed at 255 entries, so this message carries the whole padded
                            // matrix whatever NumberOfFloors is. Floors past the matrix's real
                            // length are zero after the resize.
                            uint[] defaultLandingMatrixUint = new uint[255];
                            //Resize the array to meet eliv4 size requirement.
                            if (defaultLandingMatrix.Length < 255)
                            {
                                Array.Resize(ref defaultLandingMatrix, 255);
                            }
                            Array.Copy(defaultLandingMatrix, defaultLandingMatrixUint, defaultLandingMatrix.Length);
                            ProcessCreatedDefaultLandingMatrixForEliV1(kioskId, floorID, defaultLandingMatrixUint, veldadexES, defaultLandingMatrixUint.Length, false, kiosk, kioskFloorDetails, channel);

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Sends a COP's connected and/or disconnected default landing matrix, addressed by the
        /// COP's elevator ID and the system's group ID. Unlike the kiosk path, isBlank only takes
        /// effect when neither a default nor a scheduled matrix exists, and it never applies to the
        /// disconnected mask.
        /// </summary>
        internal void SendESCOPConfiguration(int copObjectID,bool isConnectedMask, bool isDisconnectedMask, Enums.ElevatorChannelType channel, bool isBlank = false)
        {

            VeldadexESCOP copObj = null;
            VeldadexES veldadexES = null;
            copObj = COPObject.FindCopObjectByObjectID(copObjectID);
            // The system lookup is skipped when the COP is unknown. The guard below then sends
            // nothing if either the COP or the system is missing.
            veldadexES = copObj != null ? FindElevatorSystemByElevatorGUID(copObj.ElevatorGUID) : null;
            if (copObj != null && veldadexES != null)
            {
                if (isConnectedMask)
                {
                    //Get the Landing Matrix values from the linked COP and the scheduled COP Landing Matrixes
                    //ES might have the scheduasle COP landing matrics but no main default LM in that case proocess the LM
                    VeldadexESDefaultLandingMatrix defaultCopLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(copObj.DefaultLandingMatrixID);
                    CoreDSO[] CoredDSlandingMatrixScheduleObject = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(copObj.ObjectID);
                    if (defaultCopLandingMatrix != null||CoredDSlandingMatrixScheduleObject!=null)
                    {
                        // Merges the scheduled COP matrices with the default. Either one may be
                        // null here; only the case where both are null is excluded above.
                        byte[] defaultLM = Helper.AggregateCopLandingMatricesForSchedules(CoredDSlandingMatrixScheduleObject, defaultCopLandingMatrix);
                        defaultLM = ManualActionServerObject.GetActiveManualActionLandingMatrix(defaultLM, veldadexES);
                        uint[] defaultLmUint = new uint[copObj.NumberOfFloors];
                        // Copies exactly the COP's own floor count, not the system's. Array.Copy
                        // throws if the merged matrix is shorter than that.
                        Array.Copy(defaultLM, defaultLmUint, copObj.NumberOfFloors);
                        ProcessCOPDefaultLandingMatrix(copObj.ElevatorID, veldadexES.GroupID, defaultLmUint, veldadexES, defaultLmUint.Length, isConnectedMask, copObj, channel);
                    }
                    else if (isBlank)
                    {
                        uint[] glMatrix = new uint[] { };
                        ProcessCOPDefaultLandingMatrix(copObj.ElevatorID, veldadexES.GroupID, glMatrix, veldadexES, glMatrix.Length, isConnectedMask, copObj, channel);
                    }
                }
             
                if (isDisconnectedMask)
                {
                    VeldadexESDefaultLandingMatrix defaultCopLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(copObj.DefaultDisconnectedLandingMatrixID);
                    // A disconnected send needs a found matrix and a positive floor count. This
                    // path has no schedules and no blank handling.
                    if (defaultCopLandingMatrix != null && copObj.NumberOfFloors > 0)
                    {
                        byte[] defaultLM = ManualActionServerObject.GetActiveManualActionLandingMatrix((byte[])defaultCopLandingMatrix.LandingMatrixValues, veldadexES);
                        uint[] defaultLmUint = new uint[copObj.NumberOfFloors];
                        Array.Copy(defaultLM, defaultLmUint, copObj.NumberOfFloors);
                        ProcessCOPDefaultLandingMatrix(copObj.ElevatorID, veldadexES.GroupID, defaultLmUint, veldadexES, defaultLmUint.Length, false, copObj, channel);
                    }

                }
            }

        }
        /// <summary>
        /// Builds the COP form of a global matrix: each floor keeps only its LandingCallUp and
        /// LandingCallDown bits, narrowed to a byte, so an entry holding both bits plus others
        /// comes out with just those two set. The input needs at least NumberOfFloors entries, or
        /// the copy before the try throws to the caller. A failure inside the loop is logged, and
        /// the array is returned with the remaining floors left at zero.
        /// </summary>
        private uint[] FormatCOPGLMatrixFromGLMatrix(uint[] GLMatrix)
        {
            uint[] COPGLMat = new uint[NumberOfFloors];
            uint[] tmpGLMatrix = new uint[NumberOfFloors];
            Array.Copy(GLMatrix, tmpGLMatrix, NumberOfFloors);
            try
            {
                for (int floorIndex = 0; floorIndex < NumberOfFloors; floorIndex++)
                {
                    uint up = GLMatrix[floorIndex] & (uint)FloorStatus.LandingCallUp;
                    uint down = GLMatrix[floorIndex] & (uint)FloorStatus.LandingCallDown;
                    COPGLMat[floorIndex] = (byte)(up | down);
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FormatCOPGLMatrixFromGLMatrix().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, System.Diagnostics.EventLogEntryType.Error);
            }
            return COPGLMat;
        }





        /// <summary>
        /// Pushes a whole-system matrix. It overlays active manual actions and takes this
        /// instance's NumberOfFloors entries as uints. It then sends the full matrix to DOPs and
        /// the call-bit-only form to COPs, each only when the system's SendToDOP or SendToCOP flag
        /// is set.
        /// </summary>
        internal void GlobalSendESConfiguration(VeldadexES veldadexEsObject, byte[] arr, bool bVal, Enums.ElevatorChannelType channel)
        {
            if (veldadexEsObject != null)
            {
                arr = ManualActionServerObject.GetActiveManualActionGLM(arr, veldadexEsObject);
                uint[] tmpGLMatrix = new uint[NumberOfFloors];
                Array.Copy(arr, tmpGLMatrix, NumberOfFloors);
                if (veldadexEsObject.SendToDOP)
                {
                    ProcessCreatedGlobalLandingMatrix(tmpGLMatrix, veldadexEsObject, tmpGLMatrix.Length, bVal, channel);
                }
                if (veldadexEsObject.SendToCOP)
                {
                    ProcessCOPGlobalLandingMatrix(FormatCOPGLMatrixFromGLMatrix(tmpGLMatrix), veldadexEsObject, tmpGLMatrix.Length, bVal, channel);
                }
            }
        }

        /// <summary>
        /// Sends a zero-length global matrix to DOPs and/or COPs as the clear message. The COP copy
        /// skips FormatCOPGLMatrixFromGLMatrix because there is nothing to filter.
        /// </summary>
        internal void SendESClearGLM(VeldadexES veldadexEsObject, bool bVal, Enums.ElevatorChannelType channel)
        {
            if (veldadexEsObject != null)
            {
                uint[] tmpGLMatrix = new uint[0];
                if (veldadexEsObject.SendToDOP)
                {
                    ProcessCreatedGlobalLandingMatrix(tmpGLMatrix, veldadexEsObject, tmpGLMatrix.Length, bVal, channel);
                }
                if (veldadexEsObject.SendToCOP)
                {
                    ProcessCOPGlobalLandingMatrix(tmpGLMatrix, veldadexEsObject, tmpGLMatrix.Length, bVal, channel);
                }
            }
        }

        /// <summary>
        /// Same as the overload above, except that a NoNextCallContiguous action sends the array
        /// without the manual action overlay, so active manual actions do not change it.
        /// </summary>
        internal void GlobalSendESConfiguration(VeldadexES veldadexEsObject,FloorStatus floorAction, byte[] arr, bool bVal, Enums.ElevatorChannelType channel)
        {
            if (veldadexEsObject != null)
            {
                if (floorAction != FloorStatus.NoNextCallContiguous)
                {
                    arr = ManualActionServerObject.GetActiveManualActionGLM(arr, veldadexEsObject);
                }
                uint[] tmpGLMatrix = new uint[NumberOfFloors];
                Array.Copy(arr, tmpGLMatrix, NumberOfFloors);
                if (veldadexEsObject.SendToDOP)
                {
                    ProcessCreatedGlobalLandingMatrix(tmpGLMatrix, veldadexEsObject, tmpGLMatrix.Length, bVal, channel);
                }
                if (veldadexEsObject.SendToCOP)
                {
                    ProcessCOPGlobalLandingMatrix(FormatCOPGLMatrixFromGLMatrix(tmpGLMatrix), veldadexEsObject, tmpGLMatrix.Length, bVal, channel);
                }
            }
        }

        /// <summary>
        /// Process the landing matrix columns
        /// </summary>
        private void ProcessLM(uint personalID, VeldadexESDOP kiosk, VeldadexESFloor KioskFloorDetails, JournalLogMessageTypes cardSwipeMessageType, long initCallTime,DataServiceObject dso)
        {
            try
            {
                // Clearances are grouped per call type. CallTypeId 0 entries go out as ELI V1
                // swipes, and the rest go out together in one SendCardSwipe call.
                bool bExempted = false;
                CoreDSO[] csDSOLandingMatrix = null;
                // Stops early only when no link is up: the primary is disconnected and each of
                // backup, C, D and E is either absent or disconnected. A single connected link
                // lets processing continue.
                if (!_tcpClientCommManager_Primary.isConnected && ((_tcpClientCommManager_Backup == null || !_tcpClientCommManager_Backup.isConnected) && (_tcpClientCommManager_ELIServerC == null || !_tcpClientCommManager_ELIServerC.isConnected) && (_tcpClientCommManager_ELIServerD == null || !_tcpClientCommManager_ELIServerD.isConnected) && (_tcpClientCommManager_ELIServerE == null || !_tcpClientCommManager_ELIServerE.isConnected))) return; 
                VeldadexES veldadexEs = FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
                byte[] kioskBytes = BitConverter.GetBytes(kiosk.KioskIndex);
                // Only the high byte of the kiosk index is sent as the kiosk number, so 0x0305
                // gives 3.
                ushort kioskIndex = kioskBytes[1];

                // Track the time stamp at which the CPU processing process began
                if (ESPerformanceCounters._CPUDatabasePerformanceAggregate != null) ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                // Only admit swipes query clearances. Any other message type leaves the array null
                // and falls to the else branch, which traces and releases the queue counter.
                if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                {
                    //query DB using personalId
                    csDSOLandingMatrix = DopClearanceLandingMatrix.FindAllClearanceLandingMatrixForPersonnel(personalID, ObjectID);
                }
                if (csDSOLandingMatrix != null && csDSOLandingMatrix.Count() >= 1)
                {
                    ConcurrentDictionary<int, ClearanceCallTypeStructure> finalMask = new ConcurrentDictionary<int, ClearanceCallTypeStructure>();
                    // Aggregates all of the person's clearance matrices into keyed entries, each
                    // carrying a call type and a mask.
                    finalMask = Helper.AggregateDopLandingMatrices(csDSOLandingMatrix);
                    if (ExemptionGroup > 0)
                    {
                        GroupMember[] groups = EDAObject.FindGroupByGroupID(ExemptionGroup);
                        if (groups != null && groups.Count() >= 1)
                        {
                            // A group member whose TargetObjectID equals the person sets
                            // bExempted. Further matches just set it again.
                            foreach (GroupMember groupMemberID in groups.Where(groupSel => personalID == groupSel.TargetObjectID))
                            {
                                bExempted = true;
                                continue;
                            }
                        }
                    }
                    // Exempted people skip the secure manual action override, so their masks stay
                    // as aggregated.
                    if (!bExempted)
                    {
                        // if personnel not in exemption group, check for accessibility
                        foreach (KeyValuePair<int, ClearanceCallTypeStructure> entry in finalMask)
                        {
                            //for secured call process overrider
                            entry.Value.Mask = ManualActionServerObject.GetActiveSecureManualAction(entry.Value.Mask, veldadexEs);

                            if (finalMask.ContainsKey(entry.Key))
                            {
                                finalMask[entry.Key].Mask = entry.Value.Mask;
                            }
                        }
                    }
                    
                    // Runs after the overrides, so it receives the overridden masks when building
                    // each entry's FinalMask.
                    finalMask = Helper.GetDopLandingMatrixStructure(finalMask);

                    // Track the time stamp at which the CPU processing process ended
                    if ( ESPerformanceCounters._CPUDatabasePerformanceAggregate != null && ESPerformanceCounters._AverageDurationBaseForCPUDatabase != null )
                    {
                        // Adds the ticks elapsed since initCallTime to the CPU/database aggregate
                        // and bumps its base, which together give an average duration.
                        ESPerformanceCounters._CPUDatabasePerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                        ESPerformanceCounters._AverageDurationBaseForCPUDatabase.Increment();
                        ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                    }
                    if (finalMask.Count > 0)
                    {
                        foreach (KeyValuePair<int, ClearanceCallTypeStructure> entry in finalMask)
                        {
                            // Call type 0 entries go out one at a time as ELI V1 swipes. Each is
                            // removed from the dictionary during the enumeration, which
                            // ConcurrentDictionary allows. The person's DSO is cached before each
                            // send.
                            if (entry.Value.CallTypeId == 0)
                            {
                                ManageCache.AddPersonnelDsoCache((int)personalID, dso);
                                SendCardSwipeELIV1(personalID, kioskIndex, KioskFloorDetails.LandingIndex, entry.Value.FinalMask.Count, entry.Value.FinalMask.ToArray(), initCallTime, KioskFloorDetails, kiosk);

                                ClearanceCallTypeStructure tempClearanceCallTypeStructure = new ClearanceCallTypeStructure();
                                finalMask.TryRemove(entry.Key, out tempClearanceCallTypeStructure);

                            }
                        }
                        //Remove the processed Call type floors from the main mask, only Eli V4 will send Call Type for now.
                        if (finalMask.Count > 0)
                        {
                            ManageCache.AddPersonnelDsoCache((int)personalID, dso);
                            // What remains are entries with a non-zero call type, and they are
                            // sent together in one message.
                            SendCardSwipe(personalID, kioskIndex, KioskFloorDetails.LandingIndex, finalMask, initCallTime, KioskFloorDetails, kiosk);

                        }
                    }

                    // Track the time stamp at which the network processing ended
                    if (ESPerformanceCounters._NetworkPerformanceAggregate != null && ESPerformanceCounters._AverageDurationBaseForCLMFetch != null)
                    {
                        // Network time is also measured from initCallTime, so it includes the
                        // CPU/database span recorded above.
                        ESPerformanceCounters._NetworkPerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                        ESPerformanceCounters._AverageDurationBaseForCLMFetch.Increment();
                        ESPerformanceCounters._NetworkPerformanceAggregate.NextValue();
                    }
                }
                else
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Clearance or Clearance Landing Matrix is not mapped,UserId=" + personalID + " ESObjectID=" + ObjectID + " DOP Name=" + kiosk.Name));
                    if (ESPerformanceCounters._ProcessQueueCounter != null)
                    {
                        // In this method the queue counter is decremented only here and in the
                        // catch; the success path does not touch it.
                        ESPerformanceCounters._ProcessQueueCounter.Decrement();
                        ESPerformanceCounters._ProcessQueueCounter.NextValue();
                    }
                }
              
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, and the queue counter is still released for
                // the dropped swipe.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLM().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// ELI V1 variant of ProcessLM. It has no link check, merges clearances into one
        /// byte-per-floor array, and lets exemption skip the plain manual action overlay. The
        /// resulting uint list goes out in a single ELI V1 swipe, without caching the person's DSO.
        /// </summary>
        private void ProcessLMForEliV1(uint personalID, VeldadexESDOP kiosk, VeldadexESFloor KioskFloorDetails, JournalLogMessageTypes cardSwipeMessageType, long initCallTime)
        {
            try
            {
                bool bExempted = false;
                CoreDSO[] csDSOLandingMatrix = null;
                VeldadexES veldadexEs = FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
          
                byte[] kioskBytes = BitConverter.GetBytes(kiosk.KioskIndex);
                ushort kioskIndex = kioskBytes[1];

                // Track the time stamp at which the CPU processing process began
                if (ESPerformanceCounters._CPUDatabasePerformanceAggregate != null) ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                {
                    //query DB using personalId
                    csDSOLandingMatrix = DopClearanceLandingMatrix.FindAllClearanceLandingMatrixForPersonnel(personalID, ObjectID);
                }
                if (csDSOLandingMatrix != null && csDSOLandingMatrix.Count() >= 1)
                {
               
                    // One byte per floor, aggregated across every clearance matrix the person
                    // holds.
                    byte[] aggregatedByte = Helper.AggregateLandingMatricesForEliV1(csDSOLandingMatrix);
                    if (ExemptionGroup > 0)
                    {
                        GroupMember[] groups = EDAObject.FindGroupByGroupID(ExemptionGroup);
                        if (groups != null && groups.Count() >= 1)
                        {
                            foreach (GroupMember groupMemberID in groups.Where(groupSel => personalID == groupSel.TargetObjectID))
                            {
                                bExempted = true;
                                continue;
                            }
                        }
                    }
                    if (!bExempted)
                    {
                        // if personnel not in exemption group, check for accessibility
                        aggregatedByte = ManualActionServerObject.GetActiveManualActionLandingMatrix(aggregatedByte, veldadexEs);
                    }
                    // Convert the byte array to a landing mask that the ES understands.
                    List<uint> finalMask = Helper.GetLandingMatrixStructure(aggregatedByte);
                    // Track the time stamp at which the CPU processing process ended
                    if (ESPerformanceCounters._CPUDatabasePerformanceAggregate != null && ESPerformanceCounters._AverageDurationBaseForCPUDatabase != null)
                    {
                        ESPerformanceCounters._CPUDatabasePerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                        ESPerformanceCounters._AverageDurationBaseForCPUDatabase.Increment();
                        ESPerformanceCounters._CPUDatabasePerformanceAggregate.NextValue();
                    }
                    // An empty mask sends nothing, but the network counters below are still
                    // updated.
                    if (finalMask.Count > 0)
                    {
                        SendCardSwipeELIV1(personalID, kioskIndex, KioskFloorDetails.LandingIndex, finalMask.Count, finalMask.ToArray(), initCallTime, KioskFloorDetails, kiosk);

                    }

                    // Track the time stamp at which the network processing ended
                    if (ESPerformanceCounters._NetworkPerformanceAggregate != null && ESPerformanceCounters._AverageDurationBaseForCLMFetch != null)
                    {
                        ESPerformanceCounters._NetworkPerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                        ESPerformanceCounters._AverageDurationBaseForCLMFetch.Increment();
                        ESPerformanceCounters._NetworkPerformanceAggregate.NextValue();
                    }
                }
                else
                {
                    // Covers no clearance or a non-admit message: the trace is written only when
                    // verbose tracing is on, and the queue counter is released.
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Clearance or Clearance Landing Matrix is not mapped,UserId=" + personalID + " ESObjectID=" + ObjectID + " DOP Name=" + kiosk.Name));
                    if (ESPerformanceCounters._ProcessQueueCounter != null)
                    {
                        ESPerformanceCounters._ProcessQueueCounter.Decrement();
                        ESPerformanceCounters._ProcessQueueCounter.NextValue();
                    }
                }
            }
            catch (Exception ex)
            {
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
                // Logged and swallowed, after releasing the queue counter as in ProcessLM.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLMForEliV1().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, System.Diagnostics.EventLogEntryType.Error);
            }
        }


    }
}
