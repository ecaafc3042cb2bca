/*
 * Pushes landing-matrix settings for one elevator system out to its controller connections.
 * ProcessGlobalLandingMatrix sends the system-wide connected and disconnected matrices. For the
 * disconnected state it picks either the stored matrix or a fixed 255-byte array, based on
 * GlobalDisconnectedMaskID. The two ProcessDefaultLandingMatrix variants go through the kiosks and
 * COPs bound to the system's GUID, and each item's own server object sends its configuration. The
 * last three methods send one kiosk-and-floor mask (call-type, event or cleared form) to one named
 * channel, or to every non-null channel manager when no single channel matches. They then advance
 * the server object's GetSenderMessageID once per call.
 */
using TORLEVO.Enterprise.Common.EventManagement;
using MonotonicClockLibrary;
using Quartz;
using Quartz.Impl;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    public partial class ElevatorSystem
    {
        /// <summary>
        /// Works from the data-layer VeldadexES. The live server object is looked up by ObjectID,
        /// and the send happens only if that object exists. The connected and disconnected parts
        /// are independent, so both may be sent in one call. isBlank only matters when a referenced
        /// matrix is not found. In that case a clear command goes out instead of a configuration,
        /// and without isBlank nothing is sent for that half.
        /// </summary>
        public static void ProcessGlobalLandingMatrix(VeldadexES veldadexEsObject, bool isConnectedMask, bool isDisconnectedMask, ElevatorChannelType channel, bool isBlank = false)
        {
            // Any exception is logged and swallowed here, so callers get no signal that a send
            // failed.
            try
            {
                var lESServerObject = FindElevatorSystemObject(veldadexEsObject.ObjectID);
                if (lESServerObject != null)
                {
                    // The true flag passed below selects the connected matrix on the receiving
                    // side. The disconnected branch passes false.
                    if (isConnectedMask)
                    {
                        // The matrix ID comes from the data object, not the server object. An ID
                        // with no stored matrix gives null and falls through to the isBlank check.
                        var globalLandingMatrixConnectedObject = ServerObjects.GlobalLandingMatrixObject.FindGlobalLandingMatrixObject(veldadexEsObject.GlobalConnectedLandingMatrixID);
                        if (globalLandingMatrixConnectedObject != null)
                        {
                            // LandingMatrixValues is cast directly to byte[]. A stored value of
                            // another type throws InvalidCastException, which the outer catch
                            // logs.
                            lESServerObject.GlobalSendESConfiguration(veldadexEsObject, (byte[])globalLandingMatrixConnectedObject.LandingMatrixValues, true, channel);
                        }
                        else if (isBlank)
                        {
                            // Sent only when the connected matrix lookup fails and the caller
                            // asked for blanking, so a missing matrix is cleared rather than left
                            // at its previous value.
                            lESServerObject.SendESClearGLM(veldadexEsObject, true, channel);
                        }
                    }
                    // A GlobalDisconnectedMaskID that is none of Specific, Open or Lock matches no
                    // branch, and nothing is sent for the disconnected state.
                    if (isDisconnectedMask)
                    {
                        // Only the Specific setting uses the stored disconnected matrix. Open and
                        // Lock ignore it and send a fixed 255-entry matrix.
                        if (veldadexEsObject.GlobalDisconnectedMaskID == DOPDisconnectLock.Specific)
                        {
                            // Same lookup-then-fallback pattern as the connected half. It uses
                            // GlobalDisconnectedLandingMatrixID, and the clear goes out with the
                            // false flag.
                            var globalLandingMatrixDisconnectedObject =
                                ServerObjects.GlobalLandingMatrixObject.FindGlobalLandingMatrixObject(veldadexEsObject.GlobalDisconnectedLandingMatrixID);
                            if (globalLandingMatrixDisconnectedObject != null)
                            {
                                lESServerObject.GlobalSendESConfiguration(veldadexEsObject, (byte[])globalLandingMatrixDisconnectedObject.LandingMatrixValues, false, channel);
                            }
                            else if (isBlank)
                            {
                                lESServerObject.SendESClearGLM(veldadexEsObject, false, channel);
                            }
                        }
                        else if (veldadexEsObject.GlobalDisconnectedMaskID == DOPDisconnectLock.Open)
                        {
                            // The Open case fills all 255 positions with the same constant byte.
                            // Every landing gets an identical entry, whatever the floor count.
                            var defLm = new byte[255];
                            for (int idx = 0; idx < 255; idx++)
                            {
                                defLm[idx] = 27;
                            }
                            // Goes through the same GlobalSendESConfiguration path as a stored
                            // matrix, so the receiver cannot tell a generated array from a stored
                            // one.
                            lESServerObject.GlobalSendESConfiguration(veldadexEsObject, defLm, false, channel);
                        }
                        else if (veldadexEsObject.GlobalDisconnectedMaskID == DOPDisconnectLock.Lock)
                        {
                            // With Lock, all 255 entries are zero for the disconnected state.
                            var defLm = new byte[255];
                            for (int idx = 0; idx < 255; idx++)
                            {
                                defLm[idx] = 0;
                            }
                            // Same shape as the Open case: one 255-byte array sent as the
                            // disconnected matrix with the false flag.
                            lESServerObject.GlobalSendESConfiguration(veldadexEsObject, defLm, false, channel);
                        }    
                    }
                }
            }
            catch (Exception exception)
            {
                // Only InnerException is put into the message, not the outer exception's own text
                // or stack.
                var exMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessGlobalLandingMatrix().Exception Details: {0}", exception.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Each kiosk and COP bound to esObject's GUID is handled on the thread pool. Each one is
        /// re-resolved and pushed through its own elevator server object. Parallel.ForEach blocks
        /// until all kiosk iterations finish, so every kiosk send completes before any COP send
        /// starts. The order within each collection is not fixed.
        /// </summary>
        public static void ProcessDefaultLandingMatrix(VeldadexES esObject, bool isConnected, bool isDisconnected, ElevatorChannelType channel)
        {
            try
            {
                // A null or empty result skips the kiosk loop without error. The COP loop below
                // still runs.
                var kioskObjectCollection = KioskObject.FindKioskObjectByElevatorGuID(esObject.GUID);
                if (kioskObjectCollection != null && kioskObjectCollection.Any())
                {
                    // If any iteration throws, Parallel.ForEach rethrows the exceptions as one
                    // AggregateException after the loop. That jumps to the catch, so the COP loop
                    // does not run on that call.
                    Parallel.ForEach(kioskObjectCollection, item =>
                    {
                        // Items whose data-service form is not a VeldadexESDOP are skipped
                        // silently.
                        if (item.ToDataServiceObject() is VeldadexESDOP kioskObj)
                        {
                            // The kiosk is fetched again by ObjectID rather than reusing kioskObj.
                            // If that lookup returns null, reading ElevatorGUID throws inside the
                            // iteration, and that ends up in the AggregateException.
                            VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskObjectId(kioskObj.ObjectID);
                            // The server object is chosen by the kiosk's own ElevatorGUID, not by
                            // esObject. A kiosk whose elevator has no server object is skipped.
                            var elevatorServerObject = GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                            if (elevatorServerObject != null)
                            {
                                // The final false argument is passed the same way for every kiosk
                                // and COP in this method and in the EliV1 variant.
                                elevatorServerObject.SendESConfiguration(kiosk.ObjectID, isConnected, isDisconnected, channel, false);
                            }
                        }
                    });
                }

                // Same pattern as the kiosk loop, but for COPs. It uses the COP lookup functions
                // and SendESCOPConfiguration.
                var copObjectCollection = COPObject.FindCopObjectByElevatorGuID(esObject.GUID);
                if (copObjectCollection != null && copObjectCollection.Any())
                {
                    Parallel.ForEach(copObjectCollection, item =>
                    {
                        if (item.ToDataServiceObject() is VeldadexESCOP copObj)
                        {
                            VeldadexESCOP cop = COPObject.FindCopObjectByObjectID(copObj.ObjectID);
                            var elevatorServerObject = GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID);
                            if (elevatorServerObject != null)
                            {
                                elevatorServerObject.SendESCOPConfiguration(cop.ObjectID, isConnected, isDisconnected, channel, false);
                            }
                        }
                    });
                }
            }
            catch (AggregateException exception)
            {
                // Each inner exception gets its own log entry. Only AggregateException is caught,
                // so an exception thrown by the collection lookups outside Parallel.ForEach
                // reaches the caller.
                foreach (Exception innerException in exception.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(innerException.ToString(), EventLogEntryType.Error);
                }
            }
        }
        /// <summary>
        /// Same as ProcessDefaultLandingMatrix, with the same ordering, skipping and error
        /// handling. The one difference is that kiosks are sent with SendESConfigurationForEliV1.
        /// </summary>
        public static void ProcessDefaultLandingMatrixForEliV1(VeldadexES esObject, bool isConnected, bool isDisconnected, ElevatorChannelType channel)
        {
            try
            {
                var kioskObjectCollection = KioskObject.FindKioskObjectByElevatorGuID(esObject.GUID);
                if (kioskObjectCollection != null && kioskObjectCollection.Any())
                {
                    Parallel.ForEach(kioskObjectCollection, item =>
                    {
                        if (item.ToDataServiceObject() is VeldadexESDOP kioskObj)
                        {
                            VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskObjectId(kioskObj.ObjectID);
                            var elevatorServerObject = GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                            if (elevatorServerObject != null)
                            {
                                // Only the kiosk send differs from the non-EliV1 method.
                                elevatorServerObject.SendESConfigurationForEliV1(kiosk.ObjectID, isConnected, isDisconnected, channel, false);
                            }
                        }
                    });
                }

                var copObjectCollection = COPObject.FindCopObjectByElevatorGuID(esObject.GUID);
                if (copObjectCollection != null && copObjectCollection.Any())
                {
                    Parallel.ForEach(copObjectCollection, item =>
                    {
                        if (item.ToDataServiceObject() is VeldadexESCOP copObj)
                        {
                            VeldadexESCOP cop = COPObject.FindCopObjectByObjectID(copObj.ObjectID);
                            var elevatorServerObject = GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID);
                            if (elevatorServerObject != null)
                            {
                                // COPs go through the same SendESCOPConfiguration call as in
                                // ProcessDefaultLandingMatrix. This method has no separate EliV1
                                // COP path.
                                elevatorServerObject.SendESCOPConfiguration(cop.ObjectID, isConnected, isDisconnected, channel, false);
                            }
                        }
                    });
                }
            }
            catch (AggregateException exception)
            {
                foreach (Exception innerException in exception.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(innerException.ToString(), EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Sends the call-type default mask for one kiosk at one floor. It uses kioskId,
        /// floorIndex, the call-type dictionary, openCalltypes and the system's NumberOfFloors. The
        /// target is chosen by channel: Primary, Backup, ServerC, ServerD or ServerE sends to that
        /// manager only. None (the default) or any other value sends to every manager that is not
        /// null. All sends in one call share the same message ID, because it is incremented only
        /// after the switch.
        /// </summary>
        public static void ProcessCreatedDefaultLandingMatrix(int kioskId, int floorIndex, ConcurrentDictionary<int, CallTypeStructure> callTypeObj, VeldadexES esObject, int openCalltypes, bool bVal, VeldadexESDOP kiosk, VeldadexESFloor floorDetails, ElevatorChannelType channel = ElevatorChannelType.None)
        {
            try
            {
                // Zero for kioskId or floorIndex, or a missing dictionary, ends the call before
                // any lookup. The message ID is then left unchanged.
                if (kioskId == 0 || floorIndex == 0 || callTypeObj == null)
                    return;

                var lESServerObject = FindElevatorSystemObject(esObject.ObjectID);
                if (lESServerObject == null)
                    return;

                // Without a primary link, nothing is sent when the caller asked for the primary.
                if (lESServerObject._tcpClientCommManager_Primary == null && channel == ElevatorChannelType.Primary)
                    return;

                // kioskId is cast to byte, floorIndex to ushort and openCalltypes to byte in every
                // branch. Values outside those ranges do not fit the wire fields.
                switch (channel)
                {
                    // The guard above means the Primary manager is non-null when this case is
                    // reached, so it is called without a check.
                    case ElevatorChannelType.Primary:
                        {
                            lESServerObject._tcpClientCommManager_Primary.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            break;
                        }
                    // Backup, ServerC, ServerD and ServerE each skip the send when their manager
                    // is null. They still fall through to the message-ID increment.
                    case ElevatorChannelType.Backup:
                        {
                            if (lESServerObject._tcpClientCommManager_Backup != null)
                            {
                                lESServerObject._tcpClientCommManager_Backup.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                     (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }
                            break;
                        }
                    case ElevatorChannelType.ServerC:
                        {
                            if (lESServerObject._tcpClientCommManager_ELIServerC != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerC.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                    (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }
                            break;
                        }
                    case ElevatorChannelType.ServerD:
                        {
                            if (lESServerObject._tcpClientCommManager_ELIServerD != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerD.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                    (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }
                            break;
                        }
                    case ElevatorChannelType.ServerE:
                        {
                            if (lESServerObject._tcpClientCommManager_ELIServerE != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerE.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                    (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }
                            break;
                        }
                    // Broadcast path. Each non-null manager is called in turn, in the order
                    // Primary, Backup, ServerC, ServerD, ServerE. If none exist, nothing is sent.
                    default:
                        {
                            if (lESServerObject._tcpClientCommManager_Primary != null)
                            {
                                lESServerObject._tcpClientCommManager_Primary.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                    (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }

                            if (lESServerObject._tcpClientCommManager_Backup != null)
                            {
                                lESServerObject._tcpClientCommManager_Backup.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                   (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }
                            if (lESServerObject._tcpClientCommManager_ELIServerC != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerC.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                     (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }
                            if (lESServerObject._tcpClientCommManager_ELIServerD != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerD.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                     (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }
                            if (lESServerObject._tcpClientCommManager_ELIServerE != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerE.SendDopCallTypeDefaultMaskToKgc(lESServerObject.GetSenderMessageID, bVal,
                                     (byte)kioskId, (ushort)floorIndex, (byte)openCalltypes, callTypeObj, kiosk, floorDetails, esObject.NumberOfFloors);
                            }

                            break;
                        }
                }
                // The increment runs once per call, whether the mask reached zero, one or several
                // channels. A channel that was skipped still uses up an ID.
                lESServerObject.GetSenderMessageID++;
            }
            catch (AggregateException exception)
            {
                foreach (Exception innerException in exception.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(innerException.ToString(), EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// The EliV1 counterpart of ProcessCreatedDefaultLandingMatrix. It sends a uint[] default
        /// landing matrix and an event count through SendDOPDefaultMaskToKGC instead of the
        /// call-type dictionary and floor count. The guards, channel dispatch, broadcast order and
        /// single message-ID increment are the same.
        /// </summary>
        public static void ProcessCreatedDefaultLandingMatrixForEliV1(int kioskId, int floorIndex, uint[] defaultLm, VeldadexES esObject, int openEvents, bool bVal, VeldadexESDOP kiosk, VeldadexESFloor floorDetails, ElevatorChannelType channel = ElevatorChannelType.None)
        {
            try
            {
                // A null defaultLm stops the call here. This is the only content check on the
                // array; its length is not checked.
                if (kioskId == 0 || floorIndex == 0 || defaultLm == null)
                    return;

                var lESServerObject = FindElevatorSystemObject(esObject.ObjectID);
                if (lESServerObject == null)
                    return;

                if (lESServerObject._tcpClientCommManager_Primary == null && channel == ElevatorChannelType.Primary)
                    return;

                switch (channel)
                {
                    case ElevatorChannelType.Primary:
                        {
                            // openEvents is narrowed to ushort, so it carries at most 65535.
                            // kioskId and floorIndex are narrowed as in the call-type version.
                            lESServerObject._tcpClientCommManager_Primary.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                            (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            break;
                        }
                    case ElevatorChannelType.Backup:
                        {
                            if (lESServerObject._tcpClientCommManager_Backup != null)
                            {
                                lESServerObject._tcpClientCommManager_Backup.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                      (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }
                            break;
                        }
                    case ElevatorChannelType.ServerC:
                        {
                            if (lESServerObject._tcpClientCommManager_ELIServerC != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerC.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                       (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }
                            break;
                        }
                    case ElevatorChannelType.ServerD:
                        {
                            if (lESServerObject._tcpClientCommManager_ELIServerD != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerD.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                       (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }
                            break;
                        }
                    case ElevatorChannelType.ServerE:
                        {
                            if (lESServerObject._tcpClientCommManager_ELIServerE != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerE.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                       (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }
                            break;
                        }
                    default:
                        {
                            if (lESServerObject._tcpClientCommManager_Primary != null)
                            {
                                lESServerObject._tcpClientCommManager_Primary.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }

                            if (lESServerObject._tcpClientCommManager_Backup != null)
                            {
                                lESServerObject._tcpClientCommManager_Backup.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                           (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }
                            if (lESServerObject._tcpClientCommManager_ELIServerC != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerC.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                          (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }
                            if (lESServerObject._tcpClientCommManager_ELIServerD != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerD.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                          (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }
                            if (lESServerObject._tcpClientCommManager_ELIServerE != null)
                            {
                                lESServerObject._tcpClientCommManager_ELIServerE.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                          (byte)kioskId, (ushort)floorIndex, defaultLm, (ushort)openEvents, kiosk, floorDetails);
                            }

                            break;
                        }
                }
                lESServerObject.GetSenderMessageID++;
            }
            catch (AggregateException exception)
            {
                foreach (Exception innerException in exception.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(innerException.ToString(), EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Clears a kiosk's default mask at one floor. It reuses the SendDOPDefaultMaskToKGC
        /// message with the caller's clearMask as the matrix and zero as the other-events value.
        /// Channel selection, broadcast and message-ID handling match
        /// ProcessCreatedDefaultLandingMatrixForEliV1.
        /// </summary>
        public static void ProcessDopClearMask(int kioskId, int floorIndex, VeldadexES esObject, uint[] clearMask, bool bVal, VeldadexESDOP kiosk, VeldadexESFloor floorDetails, ElevatorChannelType channel = ElevatorChannelType.None)
        {
            try
            {
                // Unlike the two methods above, this method does not check its array argument.
                // clearMask is passed to the send calls as given, even when null.
                if (kioskId == 0 || floorIndex == 0)
                    return;

                var lESServerObject = FindElevatorSystemObject(esObject.ObjectID);
                if (lESServerObject == null)
                    return;

                if (lESServerObject._tcpClientCommManager_Primary == null && channel == ElevatorChannelType.Primary)
                    return;

                // The narrowing casts below are in an unchecked block, so out-of-range values are
                // truncated rather than throwing. For example, kioskId 300 becomes byte 44 (300 −
                // 256) and floorIndex 70000 becomes ushort 4464 (70000 − 65536).
                unchecked
                {
                    // Always zero here. The event count is what separates a clear from a
                    // default-mask send in ProcessCreatedDefaultLandingMatrixForEliV1.
                    ushort clearDefaultMaskOtherEvents = 0;
                    // Same dispatch as the other per-kiosk methods. A named channel targets its
                    // own manager, and Primary is guaranteed non-null by the earlier guard.
                    switch (channel)
                    {
                        case ElevatorChannelType.Primary:
                            {
                                lESServerObject._tcpClientCommManager_Primary.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                break;
                            }
                        case ElevatorChannelType.Backup:
                            {
                                if (lESServerObject._tcpClientCommManager_Backup != null)
                                {
                                    lESServerObject._tcpClientCommManager_Backup.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                      (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                break;
                            }
                        case ElevatorChannelType.ServerC:
                            {
                                if (lESServerObject._tcpClientCommManager_ELIServerC != null)
                                {
                                    lESServerObject._tcpClientCommManager_ELIServerC.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                       (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                break;
                            }
                        case ElevatorChannelType.ServerD:
                            {
                                if (lESServerObject._tcpClientCommManager_ELIServerD != null)
                                {
                                    lESServerObject._tcpClientCommManager_ELIServerD.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                      (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                break;
                            }
                        case ElevatorChannelType.ServerE:
                            {
                                if (lESServerObject._tcpClientCommManager_ELIServerE != null)
                                {
                                    lESServerObject._tcpClientCommManager_ELIServerE.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                      (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                break;
                            }
                        // None, and any value not listed above, sends the clear to every non-null
                        // manager with one shared message ID.
                        default:
                            {
                                if (lESServerObject._tcpClientCommManager_Primary != null)
                                {
                                    lESServerObject._tcpClientCommManager_Primary.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                    (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }

                                if (lESServerObject._tcpClientCommManager_Backup != null)
                                {
                                    lESServerObject._tcpClientCommManager_Backup.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                                (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                if (lESServerObject._tcpClientCommManager_ELIServerC != null)
                                {
                                    lESServerObject._tcpClientCommManager_ELIServerC.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                                (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                if (lESServerObject._tcpClientCommManager_ELIServerD != null)
                                {
                                    lESServerObject._tcpClientCommManager_ELIServerD.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                                (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                if (lESServerObject._tcpClientCommManager_ELIServerE != null)
                                {
                                    lESServerObject._tcpClientCommManager_ELIServerE.SendDOPDefaultMaskToKGC(lESServerObject.GetSenderMessageID, bVal,
                                                (byte)kioskId, (ushort)floorIndex, clearMask, clearDefaultMaskOtherEvents, kiosk, floorDetails);
                                }
                                break;
                            }
                    }
                    // Runs after the switch, inside the same unchecked block, so one ID is used
                    // per clear request whatever the number of channels sent to.
                    lESServerObject.GetSenderMessageID++;
                }
            }
            catch (AggregateException exception)
            {
                // Only AggregateException is handled. Other exceptions from the send calls go to
                // the caller unlogged.
                foreach (Exception innerException in exception.InnerExceptions)
                {
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(innerException.ToString(), EventLogEntryType.Error);
                }
            }
        }
    }
}
