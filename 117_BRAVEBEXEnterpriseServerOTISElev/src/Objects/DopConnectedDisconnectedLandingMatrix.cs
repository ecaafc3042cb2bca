/*
 * Keeps the cache of DOP connected/disconnected landing matrix records loaded and live, and sends
 * a fresh landing matrix packet to a kiosk's edge device when one of its records is created,
 * deleted, or has its ConnectedLandingMatrixID changed. Initialize registers the three static
 * callbacks with the cache and UnInitialize unloads it, so Initialize must run before any callback
 * fires or either Find method returns results. Each callback resolves the record to its kiosk and
 * splits the kiosk's full matrix into 32-byte connected and disconnected halves. It then applies
 * floor override status, builds a dotted identifier and hands everything to the elevator
 * interface. The two Find methods query the same cache, one by kiosk and one by connected matrix
 * ID.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    internal class DopConnectedDisconnectedLandingMatrix
    {
        /// <summary>
        /// The delegates are built once when the type initializes, so every Initialize call hands
        /// the same instances to the cache.
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = DopLandingMatrixCreated;
        private static readonly EventHandler CustomChangedCallback = DopLandingMatrixChanged;
        private static readonly EventHandler CustomDeletedCallback = DopLandingMatrixDeleted;

        public static void Initialize()
        {
            try
            {
                // Requests the whole type as a single page (page 1 with int.MaxValue size) and
                // wires the create, change and delete callbacks; a failure is logged rather than
                // thrown, so the caller carries on even if the cache did not load.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISESDOPConnectedDisconnectedLandingMatrix).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = CustomCreatedCallback,
                    customChangedCallback = CustomChangedCallback,
                    customDeletedCallback = CustomDeletedCallback,
                });
            }
            catch (Exception ex)
            {
                var loggingMessage = string.Format(CultureInfo.InvariantCulture,
                                                   "Exception: DOPConnectedDisconnectedCallType.Initialize().  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(loggingMessage, EventLogEntryType.Error);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                // Failures are logged and swallowed, so shutdown proceeds even if unloading
                // throws.
                BaseServerComponent.UnLoadCache(typeof(OTISESDOPConnectedDisconnectedLandingMatrix));
            }
            catch (Exception ex)
            {
                var loggingMessage = string.Format(CultureInfo.InvariantCulture,
                                                   "Exception: DOPConnectedDisconnectedCallType.UnInitialize().  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(loggingMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// A new record triggers the same full rebuild and send as a deletion; see ProcessCallback.
        /// </summary>
        private static void DopLandingMatrixCreated(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        /// Unlike create and delete, a change is acted on only when the change event lists
        /// ConnectedLandingMatrixID among its changed properties; other property changes, or event
        /// args of another type, send nothing.
        /// </summary>
        private static void DopLandingMatrixChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                // A direct cast, so a sender that is not a CoreDSO throws and is caught below; a
                // record of another type, or one whose kiosk is not found, ends the callback
                // quietly.
                var eSDOPConnectedDisconnectedLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as OTISESDOPConnectedDisconnectedLandingMatrix;

                if (eSDOPConnectedDisconnectedLandingMatrix == null)
                {
                    return;
                }
                var kiosk = KioskObject.FindKioskObject(eSDOPConnectedDisconnectedLandingMatrix.KioskObjectID);
                if (kiosk == null)
                {
                    return;
                }
                if (eventArgs is LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs objectChangedEventArgs)
                {
                    // Each entry named ConnectedLandingMatrixID triggers its own full rebuild and
                    // send, so the packet goes out once per matching entry.
                    foreach (var eventArgses in objectChangedEventArgs.ChangedProperties)
                    {
                        if (eventArgses.Property == "ConnectedLandingMatrixID")
                        {
                            // From here the steps match ProcessCallback: the matrix is rebuilt
                            // from the kiosk's current data, and only the record's KioskObjectID
                            // is used.
                            var kioskObject = new KioskObject();
                            var fullLandingMatrix = kioskObject.GetFullLandingMatrix(kiosk, false);
                            if (fullLandingMatrix != null)
                            {
                                var landingMatrixConnectedStatus = new byte[32];
                                var landingMatrixDisconnectedStatus = new byte[32];
                                Array.Copy(fullLandingMatrix, landingMatrixConnectedStatus, 32);
                                Array.Copy(fullLandingMatrix, 32, landingMatrixDisconnectedStatus, 0, landingMatrixDisconnectedStatus.Length);

                                var kioskIndex = BitConverter.GetBytes(kiosk.KioskIndex);
                                var connectedLandingMatrixId = BitConverter.GetBytes(kiosk.DefaultLandingMatrixID);

                                var kiosklandingmatrixId = $"{connectedLandingMatrixId[0]}.{connectedLandingMatrixId[1]}.{kioskIndex[0]}.{kioskIndex[1]}";
                                var floorObject = FloorObject.FindFloorObject(kiosk.LandingObjectID);
                                ManualActionServerObject.GetOverrideStatusLandingMatrix(landingMatrixConnectedStatus, landingMatrixDisconnectedStatus, floorObject.LandingIndex, (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)floorObject.FloorStatus);


                                var edgeDevice = OtisdecObject.FindDecObject(kiosk.ObjectID);
                                var activeOperationMode = ScheduleOperationMode.FindActiveOperationMode(kiosk.ObjectID, kiosk.DefaultDisconnectedLandingMatrixID);
                                if (edgeDevice != null)
                                {
                                    ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(landingMatrixConnectedStatus, landingMatrixDisconnectedStatus, kiosklandingmatrixId,
                                        activeOperationMode, edgeDevice.AuditLog, Convert.ToBoolean(edgeDevice.EnablePin));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var loggingMessage = string.Format(CultureInfo.InvariantCulture,
                                                   "Exception: DOPConnectedDisconnectedCallType.DopLandingMatrixChanged.Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(loggingMessage, EventLogEntryType.Error);
            }
        }

        private static void DopLandingMatrixDeleted(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        /// Shared by create and delete: finds the kiosk owning the record, rebuilds its complete
        /// landing matrix and sends it to the kiosk's edge device; every exception is logged and
        /// swallowed so the cache callback never throws.
        /// </summary>
        private static void ProcessCallback(object sender)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                // A direct cast, so a non-CoreDSO sender throws and is caught below; a data object
                // of another type just returns.
                var eSDOPConnectedDisconnectedLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as OTISESDOPConnectedDisconnectedLandingMatrix;
                if (eSDOPConnectedDisconnectedLandingMatrix == null)
                {
                    return;
                }
                var kiosk = KioskObject.FindKioskObject(eSDOPConnectedDisconnectedLandingMatrix.KioskObjectID);
                if (kiosk == null)
                {
                    return;
                }
                var kioskObject = new KioskObject();
                var fullLandingMatrix = kioskObject.GetFullLandingMatrix(kiosk, false);
                // A null matrix from the kiosk means nothing is sent.
                if (fullLandingMatrix != null)
                {
                    var landingMatrixConnectedStatus = new byte[32];
                    var landingMatrixDisconnectedStatus = new byte[32];
                    // The full matrix is read as two halves: bytes 0 to 31 become the connected
                    // status and bytes 32 to 63 the disconnected status, so it must hold at least
                    // 64 bytes or Array.Copy throws.
                    Array.Copy(fullLandingMatrix, landingMatrixConnectedStatus, 32);
                    Array.Copy(fullLandingMatrix, 32, landingMatrixDisconnectedStatus, 0, landingMatrixDisconnectedStatus.Length);

                    // BitConverter returns bytes in host order, so on a little-endian host element
                    // [0] is the low byte.
                    var kioskIndex = BitConverter.GetBytes(kiosk.KioskIndex);
                    var connectedLandingMatrixId = BitConverter.GetBytes(kiosk.DefaultLandingMatrixID);

                    var kiosklandingmatrixId = $"{connectedLandingMatrixId[0]}.{connectedLandingMatrixId[1]}.{kioskIndex[0]}.{kioskIndex[1]}";
                    var floorObject = FloorObject.FindFloorObject(kiosk.LandingObjectID);
                    // Floor override status for the kiosk's landing is applied using the two
                    // arrays; the call's result is not captured, and these same arrays are what is
                    // sent below.
                    ManualActionServerObject.GetOverrideStatusLandingMatrix(landingMatrixConnectedStatus, landingMatrixDisconnectedStatus, floorObject.LandingIndex, (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)floorObject.FloorStatus);


                    var edgeDevice = OtisdecObject.FindDecObject(kiosk.ObjectID);
                    // The active operation mode is looked up with the kiosk's default disconnected
                    // landing matrix ID before the edge device check, so this lookup runs even
                    // when nothing will be sent.
                    var activeOperationMode = ScheduleOperationMode.FindActiveOperationMode(kiosk.ObjectID, kiosk.DefaultDisconnectedLandingMatrixID);
                    if (edgeDevice != null)
                    {

                        // EnablePin goes through Convert.ToBoolean, so a numeric value counts as
                        // true when non-zero and a string must read true or false.
                        ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(landingMatrixConnectedStatus, landingMatrixDisconnectedStatus, kiosklandingmatrixId,
                            activeOperationMode, edgeDevice.AuditLog, Convert.ToBoolean(edgeDevice.EnablePin));
                    }
                }
            }
            catch (Exception exception)
            {
                var loggingMessage = string.Format(CultureInfo.InvariantCulture,
                                                   "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}", exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(loggingMessage, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Returns every cached landing matrix record whose KioskObjectID equals the given ID, or
        /// null (never an empty array) when none match or the lookup throws.
        /// </summary>
        public static CoreDSO[] FindLandingMatrixDopObject(int dopObjectId)
        {
            var helper = new Helper();

            try
            {
                var objects = helper.FindAnyObjectFromCache(typeof(OTISESDOPConnectedDisconnectedLandingMatrix), new[] { "KioskObjectID" }, new object[] { dopObjectId });
                if (objects?.Length > 0)
                {
                    return objects;
                }

                return null;
            }
            catch (Exception ex)
            {
                var loggingMessage = string.Format(CultureInfo.InvariantCulture,
                                                   "Exception: DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject().  Exception Details: {0}",
                                                   ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(loggingMessage, EventLogEntryType.Error);


                return null;
            }
        }

        /// <summary>
        /// Same as FindLandingMatrixDopObject but keyed on ConnectedLandingMatrixID; it also
        /// returns null for no match or on error.
        /// </summary>
        public static CoreDSO[] FindLandingMatrixDopObjectByLandingMatrixObjectId(int connectedLandingMatrixId)
        {
            var helper = new Helper();

            try
            {
                var objects = helper.FindAnyObjectFromCache(typeof(OTISESDOPConnectedDisconnectedLandingMatrix), new[] { "ConnectedLandingMatrixID" }, new object[] { connectedLandingMatrixId });
                if (objects?.Length > 0)
                {
                    return objects;
                }

                return null;
            }
            catch (Exception ex)
            {
                var loggingMessage = string.Format(CultureInfo.InvariantCulture,
                                                   "Exception: DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject().  Exception Details: {0}",
                                                   ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(loggingMessage, EventLogEntryType.Error);


                return null;
            }
        }
    }
}
