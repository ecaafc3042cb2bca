/*
 * Keeps the TimeSpec schedules in a live cache and pushes their effects out to DEC devices.
 * Initialize registers a changed callback and a deleted callback. When a non-template schedule's
 * Active flag changes, ScheduleChanged walks the schedule's landing matrix maps and operation mode
 * maps. For each online kiosk that has a DEC object, it rebuilds the full landing matrix, splits
 * it into up and down halves and sends it with an operation mode. For operation mode maps, it
 * first stores that mode on the DEC. Deleting a schedule deletes both kinds of maps on the server,
 * and the Find methods read the cache and return null on no match or on error.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// This class manages Schedule objects. 
    /// </summary>
    public class SchedulesObject
    {
        /// <summary>
        /// Held in static fields so the same delegate instances are passed to the cache. No created
        /// callback is registered, so adding a schedule triggers nothing here.
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = ScheduleChanged;
        private static readonly EventHandler CustomDeletedCallback = ScheduleDeleted;

        public void Initialize()
        {
            try
            {
                // Loads every TimeSpec as a single page of size Int32.MaxValue, with KeepLive set
                // and the changed and deleted callbacks attached.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(TimeSpec).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true,
                    customChangedCallback = CustomChangedCallback,
                    customDeletedCallback = CustomDeletedCallback
                });

            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesObject.Initialize()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }
        }
        public void UnInitialize()
        {
            try
            {
                // Releases the cache that Initialize loaded.
                BaseServerComponent.UnLoadCache(typeof(TimeSpec));
            }
            catch (Exception ex)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesObject.UnInitialize()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }

        }
        /// <summary>
        /// This method processes the changed schedule callback
        /// </summary>        
        /// <param name="sender">The sender</param>
        /// <param name="eventArgs">The eventArgs</param>
        private static void ScheduleChanged(object sender, EventArgs eventArgs)
        {
            // activeChanged stays false unless the event reports an Active property change. In
            // that case the method does nothing after the schedule checks.
            bool activeChanged = false;
            bool active = false;
            try
            {
                if (sender == null || eventArgs == null)
                    return;
                // Event args of any other type leave activeChanged false, so no packet is sent.
                var args = eventArgs as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;
                if (args != null)
                {
                    foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs propertyChangedEventArgs in args.ChangedProperties)
                    {
                        // Only the first Active entry is used. A NewValue that is not a bool
                        // throws InvalidCastException, which the outer catch traces.
                        if (propertyChangedEventArgs.Property.Equals("Active"))
                        {
                            activeChanged = true;
                            active = (bool)propertyChangedEventArgs.NewValue;
                            break;
                        }
                    }
                }

                // A sender that is not a CoreDSO throws on the cast. Template schedules are
                // ignored.
                var schedule = ((CoreDSO)sender).ToDataServiceObject() as TimeSpec;
                if (schedule == null || schedule.Template)
                    return;
                if (activeChanged)
                {
                    // First pass: resend the landing matrix to each kiosk mapped to this schedule.
                    CoreDSO[] landingMatrixMaps = Objects.SchedulesLandingMatrix.FindLandingMatrixByScheduleId(schedule.ObjectID);
                    if (landingMatrixMaps != null)
                    {
                        foreach (CoreDSO landingMatrix in landingMatrixMaps)
                        {
                            var helperObject = new Helper();
                            var lmSchedule = landingMatrix.ToDataServiceObject() as Enterprise.Common.OTISObjects.Objects.OTISESLandingMatrixScheduleMap;
                            if (lmSchedule != null)
                            {
                                // The null-conditional call turns a missing object into a null
                                // kiosk, which the next check skips.
                                var kiosk = helperObject.FindObjectByObjectId(lmSchedule.KioskObjectID, typeof(Enterprise.Common.OTISObjects.Objects.OTISESDOP))?.ToDataServiceObject() as Enterprise.Common.OTISObjects.Objects.OTISESDOP;
                                // A missing kiosk skips only this map. Later maps and the
                                // operation-mode pass below still run.
                                if (kiosk == null)
                                    continue;
                                // Offline kiosks are skipped, and this handler does not send them
                                // the change later.
                                if (kiosk.CommunicationStatus == CommunicationStateEnum.Online)
                                {
                                    var kioskObject = new KioskObject();
                                    // The copies below need at least 64 bytes. A shorter matrix
                                    // throws ArgumentException, and the outer catch then abandons
                                    // every remaining map and the whole second pass.
                                    var getLM = kioskObject.GetFullLandingMatrix(kiosk, false);
                                    if (getLM != null)
                                    {
                                        var upLMatrix = new byte[32];
                                        var downLMatrix = new byte[32];
                                        Array.Copy(getLM, upLMatrix, 32);
                                        Array.Copy(getLM, 32, downLMatrix, 0, downLMatrix.Length);

                                        var kioskIndexbytes = BitConverter.GetBytes(kiosk.KioskIndex);
                                        var lmIndexbytes = BitConverter.GetBytes(kiosk.DefaultLandingMatrixID);
                                        var kioskIndex = string.Format("{2}.{3}.{0}.{1}", kioskIndexbytes[0], kioskIndexbytes[1], lmIndexbytes[0], lmIndexbytes[1]);
                                        var decObject = OtisdecObject.FindDecObject(kiosk.ObjectID);
                                       // This pass uses the overload without the schedule id,
                                       // while the second pass passes schedule.ObjectID.
                                       var OpMode= ScheduleOperationMode.FindActiveOperationMode(kiosk.ObjectID, kiosk.DefaultDisconnectedLandingMatrixID);
                                        if (decObject != null)
                                        {
                                            ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(upLMatrix, downLMatrix, kioskIndex, OpMode,
                                                decObject.AuditLog, Convert.ToBoolean(decObject.EnablePin));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Second pass: it runs whether or not the first pass found maps. A kiosk with
                    // both kinds of map for this schedule is sent a packet in each pass.
                    CoreDSO[] operationModeMaps = ScheduleOperationMode.FindOperationModeByScheduleId(schedule.ObjectID);
                    if (operationModeMaps != null)
                    {
                        foreach (CoreDSO operationMode in operationModeMaps)
                        {
                            var helperObject = new Helper();
                            var oModeSchedule = operationMode.ToDataServiceObject() as OTISESDECOperationModeScheduleMap;
                            if (oModeSchedule != null)
                            {
                                var kiosk = helperObject.FindObjectByObjectId(oModeSchedule.KioskObjectID, typeof(Enterprise.Common.OTISObjects.Objects.OTISESDOP))?.ToDataServiceObject() as Enterprise.Common.OTISObjects.Objects.OTISESDOP;
                                if (kiosk == null)
                                    continue;
                                if (kiosk.CommunicationStatus == CommunicationStateEnum.Online)
                                {
                                    var decObject = OtisdecObject.FindDecObject(kiosk.ObjectID);
                                    if (decObject != null)
                                    {
                                        int opMode;
                                        // When the schedule becomes active, the mode comes from
                                        // the schedule-specific lookup. When it becomes inactive,
                                        // the DEC's own OperationMode is restored. Either way, the
                                        // stored scheduled mode is updated before the packet goes
                                        // out.
                                        if (active)
                                        {
                                            opMode=ScheduleOperationMode.FindActiveOperationMode(kiosk.ObjectID, schedule.ObjectID, kiosk.DefaultDisconnectedLandingMatrixID);
                                             OtisdecObject.UpdateScheduledOperationMode(decObject.ObjectID, opMode);
                                        }
                                        else
                                        {
                                            opMode = decObject.OperationMode;
                                            OtisdecObject.UpdateScheduledOperationMode(decObject.ObjectID, decObject.OperationMode);
                                        }
                                        // Unlike the first pass, the DEC lookup and mode update
                                        // come before the matrix, so the mode is stored even when
                                        // GetFullLandingMatrix returns null and nothing is sent.
                                        var kioskObject = new KioskObject();
                                        var getLM = kioskObject.GetFullLandingMatrix(kiosk, false);
                                        if (getLM != null)
                                        {
                                            var upLMatrix = new byte[32];
                                            var downLMatrix = new byte[32];
                                            Array.Copy(getLM, upLMatrix, 32);
                                            Array.Copy(getLM, 32, downLMatrix, 0, downLMatrix.Length);
                                            var kioskIndexbytes = BitConverter.GetBytes(kiosk.KioskIndex);
                                            var lmIndexbytes = BitConverter.GetBytes(kiosk.DefaultLandingMatrixID);
                                            var kioskIndex = string.Format("{2}.{3}.{0}.{1}", kioskIndexbytes[0], kioskIndexbytes[1], lmIndexbytes[0], lmIndexbytes[1]);
                                            
                                            ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(upLMatrix, downLMatrix, kioskIndex, opMode,
                                                decObject.AuditLog, Convert.ToBoolean(decObject.EnablePin));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the handler, so kiosks not yet reached in either pass get no
                // packet.
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesObject.ScheduleChanged()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }

        }
        /// <summary>
        /// This method processes the deleted schedules callback
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="eventArgs">The eventArgs</param>
        private static void ScheduleDeleted(object sender, EventArgs eventArgs)
        {
            // Only DataServiceException is caught here; any other exception, such as a failed cast
            // of sender, propagates to whatever raised the event.
            try
            {
                var schedule = ((CoreDSO)sender).ToDataServiceObject() as TimeSpec;
                if (schedule == null || schedule.Template)
                    return;
                CoreDSO[] landingMatrixMaps = Objects.SchedulesLandingMatrix.FindLandingMatrixByScheduleId(schedule.ObjectID);
                if (landingMatrixMaps != null)
                {
                    foreach (CoreDSO landingMatrix in landingMatrixMaps)
                    {
                        // Each map is deleted on the server by its ObjectIdentifier. A
                        // DataServiceException from one delete stops the remaining deletes,
                        // including all the operation mode maps.
                        LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.DeleteObjectById(landingMatrix.ObjectIdentifier);
                    }
                }
                // Operation mode maps are removed only after every landing matrix map delete has
                // succeeded.
                CoreDSO[] operationModeMaps = ScheduleOperationMode.FindOperationModeByScheduleId(schedule.ObjectID);
                if (operationModeMaps != null)
                {
                    foreach (CoreDSO operationMode in operationModeMaps)
                    {
                        LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.DeleteObjectById(operationMode.ObjectIdentifier);
                    }
                }

            }
            catch (DataServiceException dse)
            {
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  SchedulesObject.ScheduleDeleted()  Exception Details: {0}", dse.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }

        }
        /// <summary>
        /// This method find the schedule object from cache by schedule Id
        /// </summary>
        /// <param name="scheduleId">The schedule Id</param>
        /// <returns>The schedule Object</returns>
        public static TimeSpec FindScheduleObject(int scheduleId)
        {
            var searchCriteria = new string[1];
            var searchValue = new object[1];
            try
            {
                // Only the first matching cached object is returned, cast to TimeSpec. A cached
                // object of another type gives null.
                searchCriteria[0] = "ObjectID";
                searchValue[0] = scheduleId;
                CoreDSO[] objects = BaseServerComponent.GetObjectFromCache(typeof(TimeSpec), searchCriteria, searchValue);
                if ((objects != null) && (objects.Length > 0))
                    return objects[0].ToDataServiceObject() as TimeSpec;
            }
            catch (Exception)
            {
                // Errors and misses both return null, so callers cannot tell them apart.
                return null;
            }
            return null;
        }
        /// <summary>
        /// This method gets the schedules from cache.
        /// </summary>
        /// <returns>The schedule object</returns>
        public static CoreDSO[] FindScheduleObjectsInCache()
        {
            try
            {
                // No Template or Active filter is applied, and an empty cache returns null rather
                // than an empty array.
                CoreDSO[] objects = BaseServerComponent.GetObjectFromCacheByType(typeof(TimeSpec));
                if ((objects != null) && (objects.Length > 0))
                    return objects;
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }

       
        /// <summary>
        /// This method gets the active schedules from cache.
        /// </summary>
        /// <returns>The schedule object</returns>
        public CoreDSO[] FindActiveScheduleObjectsInCache()
        {
            var searchCriteria = new string[1];
            var searchValue = new object[1];
            try
            {
                // Matches on Active being true only, so template schedules marked active are
                // included.
                searchCriteria[0] = "Active";
                searchValue[0] = true;
                CoreDSO[] objects = BaseServerComponent.GetObjectFromCache(typeof(TimeSpec), searchCriteria, searchValue);
                if ((objects != null) && (objects.Length > 0))
                    return objects;
            }
            catch (Exception)
            {
                // As in the other finders, an exception and a miss both give null.
                return null;
            }
            return null;
        }
    }
}
