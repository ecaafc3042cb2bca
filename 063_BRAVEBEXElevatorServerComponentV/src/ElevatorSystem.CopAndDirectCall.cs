/*
 * Turns an admitted card swipe into an elevator command for this elevator system, and builds the
 * connected and disconnected landing masks sent for a kiosk. ProcessLMForCop merges the person's
 * clearance landing matrices and applies secure manual actions unless the person is in the
 * exemption group. It then sends the resulting landing values for a COP. ProcessElevatorDirectMap
 * picks a destination home floor and call type from the DOP clearance records and the cached
 * personnel object, then sends a direct access call from the EDA door map's terminal.
 * SendESConfiguration loads per-call-type landing matrix blobs for a kiosk, filters each by manual
 * actions and floor overrides, and sends call type 0 apart from the rest. Both swipe handlers
 * return early when the primary and all four other connection managers are present and
 * disconnected, update shared performance counters, and log exceptions instead of rethrowing them.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using TransportLibrary;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using System.Text;
using System.Timers;

using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// Holds information about each of the Elevator System.
    /// </summary>
    public partial class ElevatorSystem
    {
        /// <summary>
        /// Processes the LM request
        /// </summary>
        /// <param name="personalID">Authenticated personnel's ID</param>
        /// <param name="cop">COP to unlock</param>
        /// <param name="cardSwipeMessageType">Specifies if the card swipe is for granted or rejected event</param>
        /// <param name="initCallTime"></param>
        private void ProcessLMForCop(uint personalID, VeldadexESCOP cop, JournalLogMessageTypes cardSwipeMessageType, long initCallTime, DataServiceObject dso)
        {
            // All the work runs inside one try, so an exception is logged in the catch, which also
            // decrements the process queue counter, and is not passed back to the caller.
            try
            {
                // Becomes true when the swipe's personnel ID is a member of this system's
                // exemption group; exempt people skip the secure manual action filter applied to
                // the merged landing matrix.
                bool isExempted = false;
                CoreDSO[] clearancelandingmatrix = null;
                // Returns without sending or touching counters only when the primary manager is
                // disconnected and Backup, ELIServerC, ELIServerD and ELIServerE are all non-null
                // and disconnected; if any of those four is null the condition is false and
                // processing continues.
                if (this._tcpClientCommManager_Primary.isConnected == false && this._tcpClientCommManager_Backup != null && this._tcpClientCommManager_Backup.isConnected == false && this._tcpClientCommManager_ELIServerC != null && this._tcpClientCommManager_ELIServerC.isConnected == false && this._tcpClientCommManager_ELIServerD != null && this._tcpClientCommManager_ELIServerD.isConnected == false && this._tcpClientCommManager_ELIServerE != null && this._tcpClientCommManager_ELIServerE.isConnected == false)
                { return; }
                // Looked up by the COP's elevator GUID; the result goes to the secure manual
                // action filter and to SendCardSwipeForCop.
                VeldadexES elevatorSystemObject = ElevatorSystem.FindElevatorSystemByElevatorGUID(cop.ElevatorGUID);
                // Samples the CPU/database aggregate before the lookup starts; it is sampled again
                // after the elapsed time is added further down.
                if (ESPerformanceCounters._CPUDatabasePerformanceAggregateForCOP != null)
                { ESPerformanceCounters._CPUDatabasePerformanceAggregateForCOP.NextValue(); }

                // The clearance matrix is loaded only for admitted swipes. Any other swipe type
                // leaves it null and falls through to the "not mapped" branch, which only traces
                // and updates counters.
                if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                { clearancelandingmatrix = ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixForPersonnel(personalID, this.ObjectID); }

                // Proceeds only with at least one clearance record; a non-admit swipe, or an
                // admitted person with no records, takes the else branch and nothing is sent.
                if (clearancelandingmatrix != null && clearancelandingmatrix.Count() >= 1)
                {
                    //Aggregate all landing matrices into a single matrix.
                    var landingMatrix = Helper.AggregateLandingMatrices(clearancelandingmatrix);
                    // An ExemptionGroup of 0 or below means no exemption group is set, so
                    // isExempted stays false.
                    if (this.ExemptionGroup > 0)
                    {
                        var member = EDAObject.FindGroupByGroupID(this.ExemptionGroup);
                        if (member != null && member.Count() >= 1)
                        {
                            // The loop body only raises the flag; several matching entries give
                            // the same result as one.
                            foreach (var mem in member.Where(groupSel => personalID == groupSel.TargetObjectID))
                            {
                                isExempted = true;
                            }
                        }
                    }

                    //Destination Control System bug : Only if the presonel is not exempted then check for any manual action overrides
                    if (!isExempted)
                    {
                        // Replaces the merged matrix with one that has active secure manual
                        // actions applied for this elevator system; that result is what gets
                        // padded to 255 and converted to landing values below.
                        landingMatrix = ManualActionServerObject.GetActiveSecureManualAction(landingMatrix,  elevatorSystemObject);
                    }

                    // Ensure that landing matrix always has a length of 255 even if clearance botched
                    if (landingMatrix.Length < 255)
                        Array.Resize(ref landingMatrix, 255);

                    //Extract Landing Matrix Values
                    var lmValues = Helper.GetLandingMatrixStructure(landingMatrix);
                    // Adds the ticks elapsed since initCallTime (DateTime.UtcNow.Ticks,
                    // 100-nanosecond units) to the aggregate and one sample to its base, so an
                    // average duration can be formed; for example 20,000 ticks is 2 ms.
                    // initCallTime must be in the same UtcNow tick units for this to hold.
                    if (ESPerformanceCounters._CPUDatabasePerformanceAggregateForCOP != null
                        && ESPerformanceCounters._AverageDurationBaseForCPUDatabaseCOP != null)
                    {
                        ESPerformanceCounters._CPUDatabasePerformanceAggregateForCOP.IncrementBy((DateTime.UtcNow.Ticks - initCallTime));
                        ESPerformanceCounters._AverageDurationBaseForCPUDatabaseCOP.Increment();
                        ESPerformanceCounters._CPUDatabasePerformanceAggregateForCOP.NextValue();
                    }

                    // Nothing is cached or sent when GetLandingMatrixStructure yields no values,
                    // yet the network counters below are still updated.
                    if (lmValues.Count > 0)
                    {
                        //Manage Cache if legislative mode is enabled.
                        ManageCache.AddPersonnelDsoCache((int)personalID, dso);
                        // Sends the value count and the values as an array, with initCallTime so
                        // that the send can still be timed from the original swipe.
                        this.SendCardSwipeForCop(personalID, lmValues.Count, lmValues.ToArray(), initCallTime, elevatorSystemObject, cop);
                    }

                    // Measured again from initCallTime, after the send, so this figure includes
                    // the database time recorded above.
                    if (ESPerformanceCounters._NetworkPerformanceAggregateForCOP != null
                        && ESPerformanceCounters._AverageDurationBaseForCLMFetchForCOP != null)
                    {
                        ESPerformanceCounters._NetworkPerformanceAggregateForCOP.IncrementBy((DateTime.UtcNow.Ticks - initCallTime));
                        ESPerformanceCounters._AverageDurationBaseForCLMFetchForCOP.Increment();
                        ESPerformanceCounters._NetworkPerformanceAggregateForCOP.NextValue();
                    }
                }
                else //Clareance OR Clearance Landing Matrix is not available for personnel.
                {
                    // Written only when VeldadexServerComponent.Traceverbose is true; the message
                    // names the person, this system's ObjectID and the COP.
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, String.Format(CultureInfo.InvariantCulture,
                      "Clearance or Clearance Landing Matrix is not mapped,UserId=" + personalID.ToString() + " ESObjectID=" + this.ObjectID.ToString() +
                      " COP Name=" + cop.Name));

                    // On this path the queue counter is decremented here; the mapped path above
                    // does not change it anywhere in this method.
                    if (ESPerformanceCounters._ProcessQueueCounter != null)
                    {
                        ESPerformanceCounters._ProcessQueueCounter.Decrement();
                        ESPerformanceCounters._ProcessQueueCounter.NextValue();
                    }
                }
            }
            catch (Exception ex)
            {
                //Perfmon.
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    // The catch decrements the counter too, so a failed request is counted off the
                    // same way as an unmapped one.
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }

                //Log exception 
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLM().Exception Details: {0}", ex.Message);
                // Only ex.Message is logged, as an Error entry; the stack trace is not included.
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Processes the DOP request
        /// </summary>
        /// <param name="personalID">Authenticated personnel's ID</param>
        /// <param name="eda">EDA to process</param>
        /// <param name="cardSwipeMessageType">Specifies if the card swipe is for granted or rejected event</param>
        /// <param name="initCallTime"></param>
        private void ProcessElevatorDirectMap(uint personalID, VeldadexESElevatorDirectCall eda, VeldadexESElevatorDirectDoorMap edaDoorMap, JournalLogMessageTypes cardSwipeMessageType, long initCallTime, DataServiceObject dso)
        {
            // Same structure as ProcessLMForCop: any exception is logged in the catch along with a
            // queue counter decrement, and it is not passed back to the caller.
            try
            {
                // Fetch all the Clearances.
                CoreDSO[] clearancelandingmatrix = null;
                // -1 marks that no call type was found; together with int.MinValue it is later
                // replaced by the normal call type from AppConfigReader.
                int callType = -1;
                // 0 means no destination; nothing is sent unless a positive floor is found and
                // survives the manual action check.
                int floorId = 0;
                int floorSide = 0;

                // Filled only from ManageCache.PersonnelCacheDictionary; if the person is not
                // cached it stays null, and the swipe is then treated as unmapped even when
                // clearance records exist.
                BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects.PersonnelObject personnelObject = null;
                bool isVIP = false;
                // isExempted indicates whether person has to go to old hard coded way or set as per Exemption Group.
                bool isExempted = false;

                // Same early return as the COP path but on the EDA managers: it happens only when
                // the primary is disconnected and Backup, ServerC, ServerD and ServerE are all
                // non-null and disconnected.
                if (this._tcpEdaClientCommManager_Primary.isEdaConnected == false && this._tcpEdaClientCommManager_Backup != null && this._tcpEdaClientCommManager_Backup.isEdaConnected == false && this._tcpEdaClientCommManager_ServerC != null && this._tcpEdaClientCommManager_ServerC.isEdaConnected == false && this._tcpEdaClientCommManager_ServerD != null && this._tcpEdaClientCommManager_ServerD.isEdaConnected == false && this._tcpEdaClientCommManager_ServerE != null && this._tcpEdaClientCommManager_ServerE.isEdaConnected == false)
                { return; }

                //perform monitoring for CPU and Database performance.
                if (ESPerformanceCounters._CPUDatabasePerformanceAggregateForRCGIF != null)
                { ESPerformanceCounters._CPUDatabasePerformanceAggregateForRCGIF.NextValue(); }

                // Clearances and the cached personnel object are read only for admitted swipes;
                // any other swipe type falls through to the not-mapped branch.
                if (cardSwipeMessageType == JournalLogMessageTypes.CardSwipeAdmit)
                {
                    // Uses the DOP variant of the clearance landing matrix lookup, keyed by person
                    // and this system's ObjectID.
                    clearancelandingmatrix = DopClearanceLandingMatrix.FindAllClearanceLandingMatrixForPersonnel(personalID, ObjectID);

                    // Fetch the personel Data from Cache.
                    // Check if the personnelObject is previously got into cache , if yes retrieve it from cache else create one.
                    // Refresh PersonnelCache after RCGIF is processed.
                    if (ManageCache.PersonnelCacheDictionary.ContainsKey((int)personalID))
                        personnelObject = ManageCache.PersonnelCacheDictionary[(int)personalID];
                }

                // All three are required; the personnel object is needed later for its
                // AlternateShunt flag.
                if (clearancelandingmatrix != null && clearancelandingmatrix.Count() >= 1 && personnelObject != null)
                {
                    // Calculating floor DOP destination.
                    var highestRCGIFFloorList = from des in clearancelandingmatrix
                                                where (des.ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix).HomeFloor != 0
                                                select des;

                    // Calculating floor DOP destination.
                    if (highestRCGIFFloorList != null)
                    {
                        // Takes the first record with a non-zero HomeFloor, in the order the
                        // lookup returned them; if none qualifies, floorId, floorSide and callType
                        // keep 0, 0 and -1.
                        var highestCGIFRecord = (highestRCGIFFloorList).FirstOrDefault();
                        if (highestCGIFRecord != null)
                        {
                            floorId = (highestCGIFRecord.ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix).HomeFloor;
                            floorSide = (int)(highestCGIFRecord.ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix).HomeFloorSide;
                            // The call type is read from the same record viewed as
                            // VeldadexCCUREDOPClearanceLandingMatrix, the type that carries
                            // RCGIFCallType.
                            callType = (highestCGIFRecord.ToDataServiceObject() as BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOPClearanceLandingMatrix).RCGIFCallType;
                        }
                    }

                    // If the destination floor is disabled in Manual Action , then set it to 0 to treat it as non floor destination.
                    if (this.ExemptionGroup > 0)
                    {
                        // Exemption is decided the same way as for COP swipes: any member of this
                        // system's exemption group whose TargetObjectID equals the personnel ID.
                        var member = EDAObject.FindGroupByGroupID(this.ExemptionGroup);
                        if (member != null && member.Count() >= 1)
                        {
                            foreach (var mem in member.Where(groupSel => personalID == groupSel.TargetObjectID))
                            {
                                isExempted = true;
                            }
                        }
                    }

                    // CheckFloor is consulted only for non-exempt people; when it returns true the
                    // destination becomes 0 and the send below is skipped.
                    if (!isExempted && ManualActionServerObject.CheckFloor(floorId))
                    {
                        floorId = 0;
                    }

                    // Option group is checked here to set the call type as empty car
                    if (eda.PersonalGroupID > 0)
                    {
                        // VIP membership comes from the EDA's PersonalGroupID, tested on each
                        // member's TargetObjectID after converting it to a GroupMember.
                        var personal = GroupObject.FindGroupMembers(eda.PersonalGroupID);
                        if (personal != null && personal.Count() >= 1)
                        {
                            foreach (var per in personal.Where(groupSel => personalID == (groupSel.ToDataServiceObject() as GroupMember).TargetObjectID))
                            {
                                isVIP = true;
                            }
                        }
                    }

                    // If the preson is VIP PersonalOptionGroup then set the callType to VIP else check for shunting or set to normal.
                    if (isVIP)
                    {
                        // Precedence is VIP, then AlternateShunt, then the record's own call type.
                        // For example, a non-VIP, non-shunt person whose record gave 3 keeps 3,
                        // while one whose records had no home floor (-1) gets RCGIFNormalcall.
                        callType = AppConfigReader.RCGIFEmptyCarCall;
                    }
                    else if (personnelObject.AlternateShunt)
                    {
                        // Checked only when the person is not in the VIP group.
                        callType = AppConfigReader.RCGIFHandicapCall;
                    }
                    else if (callType == -1 || callType == int.MinValue)
                    {
                        callType = AppConfigReader.RCGIFNormalcall;
                    }

                    //perform monitoring for CPU and Database performance.

                    if (ESPerformanceCounters._CPUDatabasePerformanceAggregateForRCGIF != null
                        && ESPerformanceCounters._AverageDurationBaseForCPUDatabaseForRCGIF != null)
                    {
                        // Records the time from initCallTime to the point where floor and call
                        // type are decided, in DateTime ticks, and counts one sample in the base.
                        ESPerformanceCounters._CPUDatabasePerformanceAggregateForRCGIF.IncrementBy((DateTime.UtcNow.Ticks - initCallTime));
                        ESPerformanceCounters._AverageDurationBaseForCPUDatabaseForRCGIF.Increment();
                        ESPerformanceCounters._CPUDatabasePerformanceAggregateForRCGIF.NextValue();
                    }

                    // Process access only if the floor is greater than 0.
                    if (floorId != 0 && floorId > 0)
                    {
                        //Manage Cache if legislative mode is enabled.
                        ManageCache.AddPersonnelDsoCache((int)personalID, dso);

                        // The source is the door map's terminal, floor and side; the destination
                        // is the home floor and side chosen above; callState, noOfPassengers and
                        // lifts come from this system's instance fields.
                        this.SendElevatorDirectAccess(edaDoorMap.TerminalID, callType, this.callState, personalID,
                            edaDoorMap.FloorID, (int)edaDoorMap.SourceSide, floorId, floorSide,
                            this.noOfPassengers, this.lifts, initCallTime, eda);
                    }

                    // Updated whether or not a call was sent, measuring the time from initCallTime
                    // to this point.
                    if (ESPerformanceCounters._NetworkPerformanceAggregateForRCGIF != null && ESPerformanceCounters._AverageDurationBaseForCLMFetchForRCGIF != null)
                    {
                        ESPerformanceCounters._NetworkPerformanceAggregateForRCGIF.IncrementBy((DateTime.UtcNow.Ticks - initCallTime));
                        ESPerformanceCounters._AverageDurationBaseForCLMFetchForRCGIF.Increment();
                        ESPerformanceCounters._NetworkPerformanceAggregateForRCGIF.NextValue();
                    }
                }
                else //Clareance OR Clearance Landing Matrix is not available for personnel.
                {
                    // Written only when VeldadexServerComponent.Traceverbose is true; the message
                    // names the person, this system's ObjectID and the EDA.
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, String.Format(CultureInfo.InvariantCulture,
                      "Clearance or Clearance Landing Matrix is not mapped,UserId=" + personalID.ToString() + " ESObjectID=" + this.ObjectID.ToString() +
                      " EDA Name=" + eda.Name));

                    // As in the COP path, the queue counter is decremented only here and in the
                    // catch within this method.
                    if (ESPerformanceCounters._ProcessQueueCounter != null)
                    {
                        ESPerformanceCounters._ProcessQueueCounter.Decrement();
                        ESPerformanceCounters._ProcessQueueCounter.NextValue();
                    }
                }
            }
            catch (Exception ex)
            {
                //Perfmon
                if (ESPerformanceCounters._ProcessQueueCounter != null)
                {
                    ESPerformanceCounters._ProcessQueueCounter.Decrement();
                    ESPerformanceCounters._ProcessQueueCounter.NextValue();
                }
                //Log exception 
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLM().Exception Details: {0}", ex.Message);
                // Only ex.Message is logged, as an Error entry, under the same text as the COP
                // handler.
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Sends the Device Configuration based on Elevator Landing
        /// </summary>
        /// <param name="actionType">LandingCall/CarCall</param>
        /// <param name="isConnectedMask">is Connected Mask</param>
        /// <param name="isDisconnectedMask">is Disconnected Mask</param>
        internal void SendESConfiguration(int kioskObjectID, int landingIndex, FloorStatus actionType, bool isConnectedMask, bool isDisconnectedMask, Utilities.Enums.ElevatorChannelType channel)
        {
            // Both are overwritten once the kiosk index is split into two bytes below.
            int floorID = 0;
            int landingIndexId = 0;
                //X.XXX - COP LMI.1 FLOOR ID 
                var kioskObject = KioskObject.FindKioskObjectByKioskID(kioskObjectID);
                // An unknown kiosk ID ends the call silently, with nothing sent.
                if (kioskObject == null)
                    return;
                //X.XXX - KROC System device request configuration support.
                var elevatorSystemObject = ElevatorSystem.FindElevatorSystemByElevatorGUID(kioskObject.ElevatorGUID);
                // An unknown elevator system for the kiosk also ends the call silently.
                if (elevatorSystemObject == null)
                    return;
            //X.XXX - Support for 255 floors.
            var floorIdValue = BitConverter.GetBytes(kioskObject.KioskIndex);
            // The kiosk index is split into bytes in machine order; on a little-endian machine, an
            // index of 773 (0x0305) gives landingIndexId 5 from byte 0 and floorID 3 from byte 1.
            floorID = floorIdValue[1];
            landingIndexId = floorIdValue[0];
                //X.XXX - COP LMI.1 Preprocess Manual action and timed access group
                var floorObject = FloorObject.FindFloorObjectByFloorId(landingIndexId, elevatorSystemObject.ObjectID);

                if (kioskObject != null && elevatorSystemObject != null)
                {
                    // Connected and disconnected masks are built independently, so one call can
                    // send both when both flags are true.
                    if (isConnectedMask)
                    {
                        //Fixed unhandled exception alert

                        var connectedLandingMatrixDop = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kioskObject.ObjectID);
                        var schedulesLandingMatrix = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kioskObject.ObjectID);

                        // Either source is enough; with only schedules present, the dictionary
                        // starts empty and is filled by AggregateLandingMatricesForSchedules.
                        if (connectedLandingMatrixDop != null || schedulesLandingMatrix != null)
                        {
                            // Keyed by call type, so when two connected records share a call type
                            // only the later one's mask remains.
                            ConcurrentDictionary<int, CallTypeStructure> dictionaryLanding = new ConcurrentDictionary<int, CallTypeStructure>();

                            if (connectedLandingMatrixDop != null)
                            {
                                foreach (var callTypes in connectedLandingMatrixDop)
                                {
                                    var callTypeItem = callTypes.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                                    if (callTypeItem != null)
                                    {
                                        //Retrieving LM blobs
                                        VeldadexESDefaultLandingMatrix matrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(callTypeItem.ConnectedLandingMatrixID);
                                        // Records whose default landing matrix or its values are
                                        // missing are skipped.
                                        if (matrix != null && matrix.LandingMatrixValues != null)
                                        {
                                            var landingArray2Temp = (byte[])matrix.LandingMatrixValues;
                                            // Shorter blobs are zero-padded to 255 bytes; longer
                                            // ones keep their length.
                                            if (landingArray2Temp.Length < 255)
                                                Array.Resize(ref landingArray2Temp, 255);
                                            var callTypeStructure = new CallTypeStructure();
                                            callTypeStructure.CallTypeId = callTypeItem.CallType;
                                            // The mask is a new array filled by Array.Copy, so
                                            // changes to it cannot reach the array taken from
                                            // matrix.LandingMatrixValues.
                                            callTypeStructure.Mask = new byte[landingArray2Temp.Length];
                                            Array.Copy(landingArray2Temp, callTypeStructure.Mask, (landingArray2Temp.Length));
                                            dictionaryLanding[callTypeItem.CallType] = callTypeStructure;
                                        }
                                    }
                                }
                            }

                            //check schedule object
                            dictionaryLanding = Helper.AggregateLandingMatricesForSchedules(schedulesLandingMatrix, dictionaryLanding);

                            foreach (KeyValuePair<int, CallTypeStructure> entry in dictionaryLanding)
                            {
                                // Each mask is filtered in two steps: first by active manual
                                // actions for this elevator system, then by the floor override
                                // status for the landingIndex and actionType passed in.
                                entry.Value.Mask = ManualActionServerObject.GetActiveManualActionLandingMatrix((entry.Value.Mask), elevatorSystemObject);

                                //Get the floor override status.
                                //X.XXX - COP LMI.1(OverrideOptimize) - Based on call type Basic/advanced and floor status if its true (directional disable)
                                entry.Value.Mask = ManualActionServerObject.GetOverrideStatusLandingMatrix(entry.Value.Mask, landingIndex, actionType);
                                if (dictionaryLanding.ContainsKey(entry.Key))
                                    dictionaryLanding[entry.Key].Mask = entry.Value.Mask;
                            }

                            //X.XXX - COP LMI.1 ES Device type for CCURE
                            if (dictionaryLanding.Count > 0)
                            {
                                // Removing entries while enumerating is allowed on a
                                // ConcurrentDictionary, so call type 0 can be taken out inside
                                // this loop.
                                foreach (KeyValuePair<int, CallTypeStructure> entry in dictionaryLanding)
                                {
                                    //X.XXX - COP LMI.1 process call type lower or equal to 3 in this case only Default (84) processing call type
                                    if (entry.Value.CallTypeId == 0)
                                    {
                                        //LM mask
                                        //X.XXX - COP LMI.1 migreate old lm to 255 bytes for ESS
                                        // Convert to VELDADEX type.
                                        var convertedMask = new uint[255];
                                        // Each byte becomes one uint element; a 255-byte mask
                                        // fills the array exactly, and a shorter one leaves the
                                        // remaining elements zero.
                                        Array.Copy(entry.Value.Mask, convertedMask, entry.Value.Mask.Length);


                                        // Call type 0 goes through its own path with the system's
                                        // NumberOfFloors and true to mark a connected mask.
                                        ProcessCreatedDefaultLandingMatrixForEliV1(floorID, landingIndexId, convertedMask, elevatorSystemObject, elevatorSystemObject.NumberOfFloors, true, kioskObject, floorObject, channel);

                                        CallTypeStructure tmpCallType = new CallTypeStructure();
                                        // Removal keeps call type 0 out of the combined send
                                        // below.
                                        dictionaryLanding.TryRemove(entry.Key, out tmpCallType);
                                    }
                                }

                                if (dictionaryLanding.Count > 0)
                                {
                                    // Any remaining call types are sent together, with their count
                                    // and the connected flag.
                                    ProcessCreatedDefaultLandingMatrix(floorID, landingIndexId, dictionaryLanding, elevatorSystemObject, dictionaryLanding.Count, isConnectedMask, kioskObject, floorObject, channel);
                                }
                            }

                        }

                    }

                    // Reads the same connected/disconnected records again, but uses each record's
                    // DisconnectedLandingMatrixID.
                    if (isDisconnectedMask)
                    {
                        // Added declaration of connectedDisconnectedLandingMatrixDop within the mask check.
                        var connectedDisconnectedLandingMatrixDop = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kioskObject.ObjectID);
                        if (connectedDisconnectedLandingMatrixDop != null)
                        {
                            // A new dictionary, so no connected mask is carried into this pass.
                            ConcurrentDictionary<int, CallTypeStructure> dictionaryLanding = new ConcurrentDictionary<int, CallTypeStructure>();

                            foreach (var callTypes in connectedDisconnectedLandingMatrixDop)
                            {
                                var callTypeItem = callTypes.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                                if (callTypeItem != null)
                                {
                                    //Retrieving LM blobs
                                    VeldadexESDefaultLandingMatrix matrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(callTypeItem.DisconnectedLandingMatrixID);
                                    if (matrix != null && matrix.LandingMatrixValues != null)
                                    {
                                        // A repeated call type only has its disconnected mask
                                        // replaced by the manual-action-filtered matrix; the
                                        // override status filter is applied only when the call
                                        // type is first added.
                                        if (dictionaryLanding.ContainsKey(callTypeItem.CallType))
                                        {
                                            dictionaryLanding[callTypeItem.CallType].DisconnectedMask = ManualActionServerObject.GetActiveManualActionLandingMatrix((byte[])matrix.LandingMatrixValues, elevatorSystemObject);
                                        }
                                        else
                                        {
                                            var findCurruntFloorCallType = new CallTypeStructure();
                                            findCurruntFloorCallType.CallTypeId = callTypeItem.CallType;
                                            // Disconnected blobs are not padded to 255, so the
                                            // uint copy below takes the blob's own length and
                                            // leaves the rest of the array zero.
                                            findCurruntFloorCallType.DisconnectedMask = (byte[])matrix.LandingMatrixValues;
                                            findCurruntFloorCallType.DisconnectedMask = ManualActionServerObject.GetActiveManualActionLandingMatrix(findCurruntFloorCallType.DisconnectedMask, elevatorSystemObject);
                                            findCurruntFloorCallType.DisconnectedMask = ManualActionServerObject.GetOverrideStatusLandingMatrix(findCurruntFloorCallType.DisconnectedMask, landingIndex, actionType);
                                            dictionaryLanding[callTypeItem.CallType] = findCurruntFloorCallType;
                                        }
                                    }
                                }
                            }

                            if (dictionaryLanding.Count > 0)
                            {
                                foreach (KeyValuePair<int, CallTypeStructure> entry in dictionaryLanding)
                                {
                                    //X.XXX - COP LMI.1 process call type lower or equal to 3 in this case only Default (84) processing call type
                                    if (entry.Value.CallTypeId == 0)
                                    {
                                        var convertedMask = new uint[255];
                                        Array.Copy(entry.Value.DisconnectedMask, convertedMask, entry.Value.DisconnectedMask.Length);
                                        // Call type 0 is sent on its own, with false marking a
                                        // disconnected mask, and is then removed from the
                                        // dictionary.
                                        ProcessCreatedDefaultLandingMatrixForEliV1(floorID, landingIndexId, convertedMask, elevatorSystemObject, elevatorSystemObject.NumberOfFloors, false, kioskObject, floorObject, channel);

                                        CallTypeStructure tmpCallType = new CallTypeStructure();
                                        dictionaryLanding.TryRemove(entry.Key, out tmpCallType);
                                    }
                                }

                                if (dictionaryLanding.Count > 0)
                                {
                                    // Any remaining call types are sent together, with false
                                    // marking disconnected masks.
                                    ProcessCreatedDefaultLandingMatrix(floorID, landingIndexId, dictionaryLanding, elevatorSystemObject, dictionaryLanding.Count, false, kioskObject, floorObject, channel);
                                }
                            }

                        }
                    }
                }
        }


    }

}
