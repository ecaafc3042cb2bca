using System;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// This class contains methods for managing the Schedules Landing Matrix Map Objects.
    /// </summary>
    public class SchedulesLandingMatrix
    {
        /// <summary>
        /// The three callbacks are held in static fields so one delegate instance is passed to the
        /// cache filter and stays alive for as long as the live cache can raise events.
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = ScheduleObjectMappingChanged;
        private static readonly EventHandler CustomDeletedCallback = ScheduleObjectMappingDeleted;
        private static readonly EventHandler CustomCreatedCallback = ScheduleObjectMappingCreated;
        /// <summary>
        /// Loads every landing-matrix schedule map into a live cache in one page (PageSize is
        /// Int32.MaxValue), so create, change and delete events for those maps reach
        /// ProcessCallback. Failures are only traced, so the driver keeps running with no callbacks
        /// registered.
        /// </summary>
        public void Initialize()
        {
            try
            {
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISESLandingMatrixScheduleMap).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = CustomCreatedCallback,
                    customChangedCallback = CustomChangedCallback,
                    customDeletedCallback = CustomDeletedCallback
                });

            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesLandingMatrix.Initialize()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }
        }
        /// <summary>
        /// Releases the cache loaded by Initialize. Errors are traced and not rethrown, so shutdown
        /// continues.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(OTISESLandingMatrixScheduleMap));
            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesLandingMatrix.UnInitialize()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }

        }
        /// <summary>
        /// Create, change and delete are all handled alike: whichever map changed, the kiosk's full
        /// landing matrix is rebuilt and sent again.
        /// </summary>
        private static void ScheduleObjectMappingCreated(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }
        private static void ScheduleObjectMappingChanged(object sender, EventArgs eventArgs)
        {
            ProcessCallback(sender);
        }
        private static void ScheduleObjectMappingDeleted(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }
        /// <summary>
        /// Rebuilds and resends the landing matrix of the kiosk that the changed map points at. A
        /// null sender, a sender that is not a schedule map, an unknown kiosk, a null matrix or a
        /// kiosk with no DEC object ends the call quietly and sends nothing. Any exception is
        /// caught and traced here, so none escapes to the cache's event raiser.
        /// </summary>
        private static void ProcessCallback(object sender)
        {
            try
            {
                if (sender == null)
                    return;
                var map = ((CoreDSO)sender).ToDataServiceObject() as OTISESLandingMatrixScheduleMap;
                if (map == null)
                    return;
                var kiosk = KioskObject.FindKioskObject(map.KioskObjectID);
                if (kiosk == null)
                    return;
                var kioskObject = new KioskObject();
                var getLMatrix = kioskObject.GetFullLandingMatrix(kiosk, false);
                if (getLMatrix != null)
                {
                    // The full matrix holds the up half in bytes 0 to 31 and the down half in
                    // bytes 32 to 63. The copies need at least 64 bytes, and a shorter array
                    // throws ArgumentException, which the catch below traces.
                    var upLMatrix = new byte[32];
                    var downLMatrix = new byte[32];
                    Array.Copy(getLMatrix, upLMatrix, 32);
                    Array.Copy(getLMatrix, 32, downLMatrix, 0, downLMatrix.Length);

                    var kioskIndexbytes = BitConverter.GetBytes(kiosk.KioskIndex);
                    var lmIndexbytes = BitConverter.GetBytes(kiosk.DefaultLandingMatrixID);
                    var kioskIndex = string.Format("{2}.{3}.{0}.{1}", kioskIndexbytes[0], kioskIndexbytes[1], lmIndexbytes[0], lmIndexbytes[1]);
                    var decObject = OtisdecObject.FindDecObject(kiosk.ObjectID);
                    // The active operation mode is looked up before the DEC check, so it is found
                    // even when nothing is sent.
                    var OpMode = ScheduleOperationMode.FindActiveOperationMode(kiosk.ObjectID,kiosk.DefaultDisconnectedLandingMatrixID);
                    if (decObject != null)
                    {
                        ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(upLMatrix, downLMatrix, kioskIndex, OpMode,
                            decObject.AuditLog, Convert.ToBoolean(decObject.EnablePin));
                    }
                }
            }
            catch (Exception dex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesLandingMatrix.ProcessCallback()  Exception Details: {0}", dex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }

        }
        /// <summary>
        /// This method gets the schedule object mapping objects from cache by a Kiosk Object Id.
        /// </summary>
        /// <param name="objectId">The objectId</param>
        /// <returns>Returns the schedule object mapping objects</returns>
        public CoreDSO[] FindLandingMatrixScheduleObject(int objectId)
        {
            var helper = new Helper();
            try
            {
                CoreDSO[] objects = helper.FindAnyObjectFromCache(typeof(OTISESLandingMatrixScheduleMap), new[] { "KioskObjectID" }, new object[] { objectId });
                if ((objects != null) && (objects.Length > 0))
                    return objects;
            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesLandingMatrix.FindLandingMatrixScheduleObject()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }
            return null;
        }

        /// <summary>
        /// This method gets the schedule object mapping objects from cache by Schedule Id.
        /// </summary>
        /// <param name="scheduleId">Schedule Id</param>
        /// <returns>The schedule object mapping list</returns>
        public static CoreDSO[] FindLandingMatrixByScheduleId(int scheduleId)
        {
            var helper = new Helper();
            try
            {
                CoreDSO[] objects = helper.FindAnyObjectFromCache(typeof(OTISESLandingMatrixScheduleMap), new[] { "ScheduleID" }, new object[] { scheduleId });
                if ((objects != null) && (objects.Length > 0))
                    return objects;
            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesLandingMatrix.FindLandingMatrixByScheduleId()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }
            return null;
        }

        /// <summary>
        /// This method gets the schedule object mapping objects from cache by Landing Matrix Id.
        /// </summary>
        /// <param name="landingMatrixId">Landing Matrix Id</param>
        /// <returns>The schedule object mapping list</returns>
        public static CoreDSO[] FindLandingMatrixByLandingMatrixId(int landingMatrixId)
        {
            var helper = new Helper();
            try
            {
                CoreDSO[] objects = helper.FindAnyObjectFromCache(typeof(OTISESLandingMatrixScheduleMap), new[] { "LandingMatrixID" }, new object[] { landingMatrixId });
                if ((objects != null) && (objects.Length > 0))
                    return objects;
            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesLandingMatrix.FindLandingMatrixByLandingMatrixId()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }
            return null;
        }

        /// <summary>
        /// This method returns the Landing Matrix Schedule Map object based on kioskId and scheduleId.
        /// </summary>
        /// <param name="kioskId">Unique integer value corresponding to a specific kiosk(DOP) device.</param>
        /// <param name="scheduleId">Unique integer value of schedule object to which the landing matrix is mapped to</param>
        /// <returns>The schedule object mapping</returns>
        public CoreDSO[] FindLMbyScheduleAndKioskId(int kioskId, int scheduleId)
        {
            var searchCriteria = new string[2];
            var searchvalue = new string[2];
            try
            {
                searchCriteria[0] = "KioskObjectID";
                searchvalue[0] = kioskId.ToString(CultureInfo.InvariantCulture);
                searchCriteria[1] = "ScheduleID";
                searchvalue[1] = scheduleId.ToString(CultureInfo.InvariantCulture);
                CoreDSO[] objects = BaseServerComponent.GetObjectFromCache(typeof(OTISESLandingMatrixScheduleMap),
                                                                           searchCriteria, searchvalue);
                if ((objects != null) && (objects.Length > 0))
                    return objects;
            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesLandingMatrix.FindLMbyScheduleAndKioskId()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }
            return null;
        }
    }
}
