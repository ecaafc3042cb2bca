namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    using System;
    using System.Globalization;
    using System.Linq;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.IxteRex.Objects;

    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using Utilities;

    /// <summary>
    /// OperationMode class for Schedule
    /// </summary>
    public class ScheduleOperationMode
    {
        #region Construction

        private static readonly EventHandler CustomChangedCallback = ScheduleObjectMappingChanged;
        private static readonly EventHandler CustomDeletedCallback = ScheduleObjectMappingDeleted;
        private static readonly EventHandler CustomCreatedCallback = ScheduleObjectMappingCreated;

        #endregion

        #region ServerObject Members

        #region Initialization/Uninitialization Routine

        /// <summary>
        /// Initializes specified member.
        /// </summary>
        public static void Initialize()
        {
            // Errors are caught and the formatted message is logged.
            try
            {
                // Load & subscribe into cache
                var cacheFilter = new CacheFilter()
                {
                    TypeFullName = typeof(TKESDECOperationModeScheduleMap).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = CustomCreatedCallback,
                    customChangedCallback = CustomChangedCallback,
                    customDeletedCallback = CustomDeletedCallback
                };

                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception exc)
            {
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception:  ScheduleOperationMode.Initialize()  Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, System.Diagnostics.EventLogEntryType.Error);
               
            }
        }

        /// <summary>
        /// Uns the Initializes.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(TKESDECOperationModeScheduleMap));
            }
            catch (Exception exc)
            {
                
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception:  ScheduleOperationMode.UnInitialize()  Exception Details: {0}", exc.Message);
                
            }
        }
        #endregion

        #region MappingCallback and utility functions
        /// <summary>
        /// Schedule object mapping created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void ScheduleObjectMappingCreated(object sender, EventArgs e)
        {
            // Create, change and delete all lead to the same configuration resend for the affected
            // kiosk.
            ProcessCallback(sender);
        }

        /// <summary>
        /// Schedule object mapping changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void ScheduleObjectMappingChanged(object sender, EventArgs eventArgs)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        /// Schedule object mapping deleted.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void ScheduleObjectMappingDeleted(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        /// Called when [schedule object] [the callback].
        /// </summary>
        /// <param name="sender">The sender.</param>
        private static void ProcessCallback(object sender)
        {
            try
            {
                // A null sender carries no mapping to act on.
                if (sender == null)
                {
                    return;
                }

                // Casting a sender that is not a CoreDSO throws and is swallowed by the catch
                // below.
                var createdObject = ((CoreDSO)sender).ToDataServiceObject() as TKESDECOperationModeScheduleMap;

                if (createdObject == null) return;

                // A mapping whose kiosk is missing from the cache triggers no resend.
                var decKiosk = KioskObject.FindKioskObject(createdObject.KioskObjectID);
                if (decKiosk == null) return;

                // The group number is byte 3 of KioskIndex as laid out by BitConverter; on a
                // little-endian machine KioskIndex 0x05000002 gives group 5.
                var es = BelreRenServerBusinessLogic.GetESByElevatorGroupNumber(BitConverter.GetBytes(decKiosk.KioskIndex)[3]);

                // A null result here throws and is swallowed, so no configuration is sent.
                es.SendESConfiguration((uint)decKiosk.KioskIndex);
            }
            catch (Exception ex)
            {
                string errorString = string.Format(CultureInfo.InvariantCulture, "Exception:  ScheduleOperationMode.ProcessCallback()  Exception Details: {0}", ex.Message);
               
            }
        }
        #endregion

        /// <summary>
        /// Finds the Schedule of Operation Mode for particular Kisok.
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns>Schedule of Operation Mode</returns>
        public static CoreDSO[] FindOperationModeScheduleObject(int objectId)
        {
            try
            {
                // Empty results are turned into null so callers only test for null.
                var coreDsoKiosks = Helper.FindAnyObjectFromCache(typeof(TKESDECOperationModeScheduleMap), new[] { "KioskObjectID" }, new object[] { objectId });
                return coreDsoKiosks != null && coreDsoKiosks.Length > 0 ? coreDsoKiosks : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Find the Operation Mode By Schedule Id
        /// </summary>
        /// <param name="scheduleId"></param>
        /// <returns>Operation Mode</returns>
        public static CoreDSO[] FindOperationModeByScheduleId(int scheduleId)
        {
            try
            {
                var coreDsoKiosks = Helper.FindAnyObjectFromCache(typeof(TKESDECOperationModeScheduleMap), new[] { "ScheduleID" }, new object[] { scheduleId });
                return coreDsoKiosks != null && coreDsoKiosks.Length > 0 ? coreDsoKiosks : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Find the Mode Schedule By Kiosk and Schedule Id
        /// </summary>
        /// <param name="kioskId"></param>
        /// <param name="scheduleId"></param>
        /// <returns>Schdeule Operation Mode</returns>
        public static CoreDSO[] FindOperationModebyScheduleAndKioskId(int kioskId, int scheduleId)
        {
            // Both filter values are passed as invariant-culture strings, unlike the other lookups
            // that pass boxed ints.
            var filterKeys = new string[2];
            var filterValues = new string[2];
            try
            {
                filterKeys[0] = "KioskObjectID";
                filterValues[0] = kioskId.ToString(CultureInfo.InvariantCulture);

                filterKeys[1] = "ScheduleID";
                filterValues[1] = scheduleId.ToString(CultureInfo.InvariantCulture);

                var objects = BaseServerComponent.GetObjectFromCache(typeof(TKESDECOperationModeScheduleMap), filterKeys,
                    filterValues);

                if (objects != null && objects.Length > 0)
                    return objects;

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Find active operation mode. If Missing, return default operation mode "0"
        /// </summary>
        /// <param name="kioskObjectId">Kiosk Database Object ID</param>
        /// <param name="defaultOpMode">Default Operation Mode if no schedule object is present</param>
        /// <returns></returns>
        public static int FindActiveOperationMode(int kioskObjectId, int defaultOpMode)
        {
            // Any failure while scanning schedules falls back to 0, not to defaultOpMode.
            int opModeId;
           
            try
            {
                var scheduleSrv = new SchedulesObject();
                // get default operation mode
                opModeId = defaultOpMode;
                // get list of schedules from cache, that are active 
                var cSchedules = scheduleSrv.FindActiveScheduleObjectsInCache();

                // When several active schedules match the kiosk, the last one visited wins.
                for (int i = 0; i < cSchedules.Length; i++)
                {
                    var activeSchedule = cSchedules[i].ToDataServiceObject() as TimeSpec;
                    if (activeSchedule != null)
                    {
                        // The Aggregate keeps only the last matching mapping's OperationModeID;
                        // with none, the current value is kept.
                        var result = FindOperationModebyScheduleAndKioskId(kioskObjectId, activeSchedule.ObjectID);
                        if (result != null)
                            opModeId = result.Select(coreDsoSlm => coreDsoSlm.ToDataServiceObject()).OfType<TKESDECOperationModeScheduleMap>()
                                .Aggregate(opModeId, (current, kSchedule) => kSchedule.OperationModeID);
                    }
                }
            }
            catch (Exception)
            {
                opModeId = 0;
            }
            return opModeId;
        }

        /// <summary>
        /// Finds active operation mode
        /// </summary>
        /// <param name="kioskObjectId">kiosk database object Id</param>
        /// <param name="scheduleObjectId">schedule object associated with particular operation mode and Kiosk</param>
        /// <param name="defaultOpMode">default operation mode value</param>
        /// <returns></returns>
        public static int FindActiveOperationMode(int kioskObjectId, int scheduleObjectId, int defaultOpMode)
        {
            try
            {
                // get default operation mode
                int opModeId = defaultOpMode;

                // get operation mode for WD

                var decsWd = FindOperationModeScheduleObject(kioskObjectId);

                // With no mappings for the kiosk, defaultOpMode is returned; scheduleObjectId is
                // not used in this overload.
                if (decsWd != null)
                {
                    // A mapping whose schedule is missing counts as active, and the last
                    // qualifying mapping decides the mode.
                    foreach (var decWd in decsWd.Select(coreDsoSlm => coreDsoSlm.ToDataServiceObject()).OfType<TKESDECOperationModeScheduleMap>())
                    {
                        // get schedule
                        var sched = SchedulesObject.FindScheduleObject(decWd.ScheduleID);

                        // check if schedule is active
                        if (sched == null || sched.Active)
                            opModeId = decWd.OperationModeID;
                    }
                }

                return opModeId;
            }
            catch (Exception)
            {
                // Unlike the two-argument overload, failures here return defaultOpMode.
                return defaultOpMode;
            }
        }
        #endregion

    }
}
