namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
    using BRAVEBEX.Enterprise.Elevator.Common;
    using BRAVEBEX.Enterprise.OTISDataServiceObjects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

    /// <summary>
    /// This class provides the implementation to maintain the current mode of the given elevator as per the operation mode schedule configured in the system.
    /// </summary>
    public class ScheduleOperationMode
    {
        #region Private Members

        /// <summary>
        /// The callbacks are held in static readonly fields so the same delegate instances are
        /// handed to the cache loader every time.
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = ScheduleObjectMappingChanged;

        /// <summary>
        /// Schedule Operation Mode object deleted callback.
        /// </summary>
        private static readonly EventHandler CustomDeletedCallback = ScheduleObjectMappingDeleted;

        /// <summary>
        /// Schedule Operation Mode object created callback.
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = ScheduleObjectMappingCreated;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize schedule Operation mode mapping.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // PageSize int.MaxValue loads every schedule map in one page. KeepLive keeps the
                // cache subscribed, so later create, change and delete events reach
                // ProcessCallback.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISESDECOperationModeScheduleMap).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = CustomCreatedCallback,
                    customChangedCallback = CustomChangedCallback,
                    customDeletedCallback = CustomDeletedCallback
                });
            }
            catch (Exception exception)
            {
                string errMsg = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Exception:  ScheduleOperationMode.Initialize()  Exception Details: {0}",
                    exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errMsg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Un initialize ScheduleOperationMode object mapping.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(OTISESDECOperationModeScheduleMap));
            }
            catch (Exception exception)
            {
                string errMsg = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Exception:  ScheduleOperationMode.UnInitialize()  Exception Details: {0}",
                    exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errMsg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Call back handler for OTISDecOperationModeScheduleMapping object created.
        /// </summary>
        /// <param name="sender">Schedule operation mode object.</param>
        /// <param name="e">Event argument.</param>
        private static void ScheduleObjectMappingCreated(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        /// Call back handler for OTISDecOperationModeScheduleMapping object changed.
        /// </summary>
        /// <param name="sender">Schedule operation mode object.</param>
        /// <param name="eventArgs">Event argument.</param>
        private static void ScheduleObjectMappingChanged(object sender, EventArgs eventArgs)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        /// Call back handler for OTISDecOperationModeScheduleMapping object deleted.
        /// </summary>
        /// <param name="sender">Schedule operation mode object.</param>
        /// <param name="e">Event argument.</param>
        private static void ScheduleObjectMappingDeleted(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        /// Process the callback on create,changed, deleted of OtisDecOperationModeScheduleMap object.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        private static void ProcessCallback(object sender)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }

                // This throws InvalidCastException if the sender is not a CoreDSO. The catch below
                // logs that case.
                var scheduleOperationMode = ((CoreDSO)sender).ToDataServiceObject()
                                                as OTISESDECOperationModeScheduleMap;

                if (scheduleOperationMode == null)
                {
                    return;
                }

                OTISESDOP kioskObject = KioskObject.FindKioskObject(scheduleOperationMode.KioskObjectID);

                if (kioskObject == null)
                {
                    return;
                }

                // The kiosk's DefaultDisconnectedLandingMatrixID is passed as the fallback
                // operation mode when no active schedule maps to this kiosk.
                int activeMode = FindActiveOperationMode(kioskObject.ObjectID, kioskObject.DefaultDisconnectedLandingMatrixID);
                OTISDEC decObject = OtisdecObject.FindDecObject(kioskObject.ObjectID);
                if (decObject != null)
                {
                    OtisdecObject.UpdateScheduledOperationMode(decObject.ObjectID, activeMode);
                }

                // A landing matrix is sent only to kiosks that are currently communicating.
                // Offline kiosks just get the stored mode update above.
                if (kioskObject.CommunicationStatus == CommunicationStateEnum.Online)
                {
                    KioskObject kiosk = new KioskObject();
                    byte[] floorMasks = kiosk.GetFullLandingMatrix(kioskObject, false);
                    if (floorMasks != null)
                    {
                        // The full matrix is taken as two 32-byte halves. Bytes 0–31 go to the
                        // connected mask and bytes 32–63 go to the leading mask, so floorMasks
                        // must hold at least 64 bytes or Array.Copy throws.
                        byte[] connectedFloorMask = new byte[32];
                        byte[] leadingFloorMask = new byte[32];
                        Array.Copy(floorMasks, connectedFloorMask, 32);
                        Array.Copy(floorMasks, 32, leadingFloorMask, 0, leadingFloorMask.Length);

                        // Only the low two bytes of each integer are used. On little-endian
                        // hardware, KioskIndex 258 gives kioskIndex[0]=2 and kioskIndex[1]=1.
                        byte[] kioskIndex = BitConverter.GetBytes(kioskObject.KioskIndex);
                        byte[] dlmIndex = BitConverter.GetBytes(kioskObject.DefaultLandingMatrixID);
                        string interlockId = string.Format("{2}.{3}.{0}.{1}", kioskIndex[0], kioskIndex[1], dlmIndex[0], dlmIndex[1]);
                        if (decObject != null)
                        {
                            ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(connectedFloorMask, leadingFloorMask, interlockId, activeMode, decObject.AuditLog, Convert.ToBoolean(decObject.EnablePin));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string errMsg = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Exception:  ScheduleOperationMode.ProcessCallback()  Exception Details: {0}",
                    exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errMsg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This method find the OTISESDECOperationModeScheduleMap object associated with the input kiosk and schedule.
        /// </summary>
        /// <param name="objectId">The kiosk object id.</param>
        /// <returns>Return OTISESDECOperationModeScheduleMap objects.</returns>
        public static LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO[] FindOperationModeScheduleObject(int objectId)
        {
            Helper helper = new Helper();
            try
            {
                LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO[] elevators = helper.FindAnyObjectFromCache
                    (typeof(OTISESDECOperationModeScheduleMap), new[] { "KioskObjectID" }, new object[] { objectId });

                // An empty result is reported as null, so callers only need a null check.
                if (elevators != null && elevators.Length > 0)
                {
                    return elevators;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Find the OTISESDECOperationModeScheduleMap object associated with given schedule.
        /// </summary>
        /// <param name="scheduleId">The schedule id.</param>
        /// <returns>Return OTISESDECOperationModeScheduleMap objects.</returns>
        public static LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO[] FindOperationModeByScheduleId(int scheduleId)
        {
            Helper helper = new Helper();
            try
            {
                LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO[] elevators = helper.FindAnyObjectFromCache
                    (typeof(OTISESDECOperationModeScheduleMap), new[] { "ScheduleID" }, new object[] { scheduleId });

                if (elevators != null && elevators.Length > 0)
                {
                    return elevators;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This method find OTISESDECOperationModeScheduleMap object associated with the input kiosk and schedule.
        /// </summary>
        /// <param name="kioskId">The kiosk id.</param>
        /// <param name="scheduleId">The schedule id.</param>
        /// <returns>Return OTISESDECOperationModeScheduleMap objects.</returns>
        public static LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO[] FindOperationModebyScheduleAndKioskId(int kioskId, int scheduleId)
        {
            // This lookup uses the string-filter cache API, so the ids are formatted with the
            // invariant culture to match stored values.
            string[] filtername = new string[2];
            string[] filtervalue = new string[2];

            try
            {
                filtername[0] = "KioskObjectID";
                filtervalue[0] = kioskId.ToString(System.Globalization.CultureInfo.InvariantCulture);

                filtername[1] = "ScheduleID";
                filtervalue[1] = scheduleId.ToString(System.Globalization.CultureInfo.InvariantCulture);

                LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO[] elevators = BaseServerComponent.GetObjectFromCache
                    (typeof(OTISESDECOperationModeScheduleMap), filtername, filtervalue);

                if (elevators != null && elevators.Length > 0)
                {
                    return elevators;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This method identifies the name of the operation mode of the elevator at the current time based on the schedule.
        /// </summary>
        /// <param name="kioskObjectId">The kiosk object id.</param>
        /// <param name="defaultOpMode">The default operation mode of the kiosk to be returned if there are no matching schedules or if there are any errors.</param>
        /// <returns>The resulting operation mode of the elevator at the current time.</returns>
        public static int FindActiveOperationMode(int kioskObjectId, int defaultOpMode)
        {
            try
            {
                var schedObj = new SchedulesObject();
                var elevatorOperationModeId = defaultOpMode;

                // Get the active schedule items from the cache.
                // All of these schedules will be active right now (this minute)
                // because they have already been filtered on criteria.
                var schedules = schedObj.FindActiveScheduleObjectsInCache();
                for (var i = 0; i < schedules.Length; i++)
                {
                    var timeSpec = schedules[i].ToDataServiceObject() as TimeSpec;
                    if (timeSpec != null)
                    {
                        var opModeSchedMaps = ScheduleOperationMode.FindOperationModebyScheduleAndKioskId(kioskObjectId, timeSpec.ObjectID);
                        if (opModeSchedMaps != null)
                        {
                            foreach (
                                var schedMap in
                                    opModeSchedMaps.Select(coreDsoSlm => coreDsoSlm.ToDataServiceObject())
                                        .OfType<OTISESDECOperationModeScheduleMap>())
                            {
                                // Each match overwrites the previous one, so when several active
                                // schedules map to this kiosk, the last one found wins. The result
                                // depends on the order of the cache results.
                                elevatorOperationModeId = schedMap.OperationModeID;
                            }
                        }
                    }
                }

                return elevatorOperationModeId;
            }
            catch (Exception)
            {
                // Any failure falls back to the caller's default instead of leaving the kiosk
                // without a mode.
                return defaultOpMode;
            }
        }

        /// <summary>
        /// This method identifies the name of the operation mode of the elevator at the current time based on the schedule.
        /// </summary>
        /// <param name="kioskObjectId">
        /// The kiosk object Id.
        /// </param>
        /// <param name="scheduleObjectId">
        /// The schedule object Id.
        /// </param>
        /// <param name="defaultOpMode">The default operation mode of the kiosk to be returned if there are no matching schedules or if there are any errors.</param>
        /// <returns>The resulting operation mode of the elevator at the current time.</returns>
        public static int FindActiveOperationMode(int kioskObjectId, int scheduleObjectId, int defaultOpMode)
        {
            try
            {
                var elevatorOperationModeId = defaultOpMode;

                var opModeSchedMaps = FindOperationModebyScheduleAndKioskId(kioskObjectId, scheduleObjectId);
                if (opModeSchedMaps != null)
                {
                    foreach (
                        var schedMap in
                            opModeSchedMaps.Select(coreDsoSlm => coreDsoSlm.ToDataServiceObject())
                                .OfType<OTISESDECOperationModeScheduleMap>())
                    {
                        // When several maps match this kiosk and schedule, the last one returned
                        // wins.
                        elevatorOperationModeId = schedMap.OperationModeID;
                    }
                }

                return elevatorOperationModeId;
            }
            catch (Exception)
            {
                return defaultOpMode;
            }
        }

        #endregion
    }
}
