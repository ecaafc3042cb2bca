namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    using BRAVEBEX.Enterprise.Common.BaseServerComponent;

    using BRAVEBEX.Enterprise.Common.IxteRex;
    using BRAVEBEX.Enterprise.Common.ElevatorObjects;

    using LanneDex.CrossFire.Common.DataServiceLayer;

    /// <summary>
    /// SchedulesLandingMatrix Class
    /// </summary>
    internal class SchedulesLandingMatrix  
    {
        #region ServerObject Members
        #region Construction
        /// <summary>
        /// Static handler fields give the cache filter stable delegate instances for this type.
        /// </summary>
        private static EventHandler _customChangedCallback = ScheduleObjectMappingChanged;
        private static EventHandler _customDeletedCallback = ScheduleObjectMappingDeleted;
        private static EventHandler _customCreatedCallback = ScheduleObjectMappingCreated;
        #endregion

        #region Initialization/Uninitialization Routine

        /// <summary>
        /// Initializes specified member.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Load & subscribe into cache
                var cacheFilter = new CacheFilter
                {
                    TypeFullName = typeof(BelreRenESLandingMatrixScheduleMap).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = _customCreatedCallback,
                    customChangedCallback = _customChangedCallback,
                    customDeletedCallback = _customDeletedCallback
                };

                // Loads all landing-matrix schedule mappings in one page and keeps them live so
                // the callbacks fire.
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception exc)
            {
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: SchedulesLandingMatrix.Initialize().  Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
                // Errors are both written to the log and traced when verbose tracing is on.
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorString);
            }
        }
        
        /// <summary>
        /// Uns the Initializes.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // After unloading, the Find methods below return null.
                BaseServerComponent.UnLoadCache(typeof(BelreRenESLandingMatrixScheduleMap));
            }
            catch (Exception exc)
            {
                var errorString =
                    string.Format(CultureInfo.InvariantCulture, "Exception: SchedulesObject.UnInitialize().  Exception Details: {0}",
                                  exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorString);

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
            // Every create, change or delete resends the configuration for the kiosk the mapping
            // belongs to.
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
                if (sender == null)
                    return;

                // A sender that is not a CoreDSO throws InvalidCastException, which the
                // DataServiceException catch does not handle.
                var createdObject = ((CoreDSO)sender).ToDataServiceObject() as BelreRenESLandingMatrixScheduleMap;

               
                if (createdObject == null) return;

                var decKiosk = KioskObject.FindKioskObject(createdObject.KioskObjectID);
                // Mappings for kiosks not in the cache are ignored.
                if (decKiosk == null) return;

                // The elevator system is found by the kiosk's ElevatorGUID, not by group number,
                // and a missing one skips the send.
                var es = BelreRenServerBusinessLogic.GetESByElevatorGUID(decKiosk.ElevatorGUID);
                if (es != null)
                    es.SendESConfiguration((uint)decKiosk.KioskIndex);
            }
            catch (DataServiceException exc)
            {
                // Only DataServiceException is caught; other exceptions propagate to the cache
                // notifier.
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorString);
            }

        }
        #endregion

        /// <summary>
        /// Find LandingMatrix schedule object based on Kiosk DB ID
        /// </summary>
        /// <param name="objectID">Kiosk's database ID to search for</param>
        /// <returns>Array of CoreDSO's that represent the Landing Matrix schedule objects for this Kiosk</returns>
        public static CoreDSO[] FindLandingMatrixScheduleObject(int objectID)
        {
            CoreDSO[] srvLMTSchedules = null;
            var keys = new string[1];
            var values = new object[1];

            try
            {
                keys[0] = "KioskObjectID";
                values[0] = objectID;

                // Returns all mappings for the kiosk; an empty result becomes null.
                srvLMTSchedules = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESLandingMatrixScheduleMap), keys, values);

                if (srvLMTSchedules != null && srvLMTSchedules.Length > 0)
                    return srvLMTSchedules;

                return null;
            }
            catch (Exception exc)
            {
                // Lookup failures are logged and reported as null, the same as no match.
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESLandingMatrixScheduleMap.FindLandingMatrixScheduleObject().  Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorString);
                return null;
            }
        }

        /// <summary>
        /// Find LandingMatrix schedule object based on schedule object id
        /// </summary>
        /// <param name="ScheduleID">Schedule Object ID to look for</param>
        /// <returns>Array of CoreDSO's that represent the Landing Matrix schedule objects for the given schedule object id</returns>
        public static CoreDSO[] FindLandingMatrixByScheduleID(int ScheduleID)
        {
            CoreDSO[] srvLMTSchedules = null;
            var keys = new string[1];
            var values = new object[1];

            try
            {
                keys[0] = "ScheduleID";
                values[0] = ScheduleID;

                // Several kiosks can share a schedule, so all matches are returned.
                srvLMTSchedules = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESLandingMatrixScheduleMap), keys, values);

                if (srvLMTSchedules != null && srvLMTSchedules.Length > 0)
                    return srvLMTSchedules;

                return null;
            }
            catch (Exception exc)
            {
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESLandingMatrixScheduleMap.FindLandingMatrixByScheduleID().  Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorString);
                return null;
            }
        }

        /// <summary>
        /// Find LandingMatrix schedule mapping objects based on landing matrix object id
        /// </summary>
        /// <param name="LandingMatrixID">Landing matrix id to focus on</param>
        /// <returns>Array of CoreDSO that represent the Landing Matrix schedule objects, governed by the landing matrix object in question</returns>
        public static CoreDSO[] FindLandingMatrixByLandingMatrixID(int LandingMatrixID)
        {
            CoreDSO[] srvLMTSchedules = null;
            var keys = new string[1];
            var values = new object[1];

            try
            {
                keys[0] = "LandingMatrixID";
                values[0] = LandingMatrixID;

                // Returns every mapping that uses the given landing matrix, across kiosks and
                // schedules.
                srvLMTSchedules = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESLandingMatrixScheduleMap), keys, values);

                if (srvLMTSchedules != null && srvLMTSchedules.Length > 0)
                    return srvLMTSchedules;

                return null;
            }
            catch (Exception exc)
            {
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenESLandingMatrixScheduleMap.FindLandingMatrixByLandingMatrixID().  Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorString);
                return null;
            }

        }
        #endregion

    }

}
