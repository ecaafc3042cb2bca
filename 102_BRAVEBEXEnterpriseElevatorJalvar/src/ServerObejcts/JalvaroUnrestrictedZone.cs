/*
 * Keeps a live cache of the non-template unrestricted landing matrix records and triggers
 * schedule-based allow/restrict dispatches when records are created or when key fields change.
 * Initialize loads the records and registers changed and created callbacks. Both callbacks look up
 * the record's schedule by ScheduleIndex and, if it is found, pass the record and the schedule's
 * Active value to SchedulesObject.DispatchAllowRestrictForActiveSchedules. The Find methods read
 * the same cache by object id, schedule index or elevator object id, and UnInitialize releases it.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    /// <summary>
    /// Provides Static Helper methods for LandingMatrix object
    /// </summary>
    public static class JalvaroUnrestrictedZone
    {

        /// <summary>
        /// Static initialization sets these handlers before Initialize hands them to the cache
        /// filter.
        /// </summary>
        private static EventHandler _customChangedCallback = UnrestrictedlandingmatrixobjChanged;
        private static EventHandler _customCreatedCallback = UnrestrictedlandingmatrixobjCreated;

        public static void Initialize()
        {
            try
            {
                CacheFilter _filter = new CacheFilter();
                _filter.TypeFullName = typeof(JalvaroUnrestrictedCLM).FullName;
                // Binding false to Template keeps template records out of the cache, so both
                // callbacks and all the Find methods see only non-template matrices.
                _filter.WhereClause = "Template=?";
                _filter.Arguments = new object[] { false };
                _filter.PageNumber = 1;
                _filter.PageSize = Int32.MaxValue;
                _filter.KeepLive = true;
                _filter.customChangedCallback = _customChangedCallback;
                _filter.customCreatedCallback = _customCreatedCallback;

                BaseServerComponent.LoadCache(_filter);

            }
            catch (ArgumentException ae)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JalvaroUnrestrictedCLM.Initialize().Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);
            }

        }
        private static void UnrestrictedlandingmatrixobjChanged(object sender, EventArgs eventArgs)
        {
            JalvaroUnrestrictedCLM dsUnrestrictedCLM = null;
            ObjectChangedEventArgs changedEvent;
            bool elevGroupPropsChanged = false;
            try
            {
                // Events without a sender or arguments are ignored.
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                changedEvent = eventArgs as ObjectChangedEventArgs;
                dsUnrestrictedCLM = ((CoreDSO)sender).ToDataServiceObject() as JalvaroUnrestrictedCLM;

				// A sender that does not convert to JalvaroUnrestrictedCLM ends the handler
				// without a dispatch.
				if (dsUnrestrictedCLM == null) return;
				
				// The schedule is looked up before the changed properties are checked. A schedule
				// that is not found rules out any dispatch.
				ScheduleTimeZonePair scheduleTimeZonePair = SchedulesObject.FindScheduleObject(dsUnrestrictedCLM.ScheduleIndex);

				if (changedEvent != null)
				{
					//Dispatch updates to elevators only when LandingMatrix values, CallTypeID or schedule has changed.
					foreach (PropertyChangedEventArgs args in changedEvent.ChangedProperties)
					{
						// Only these seven properties can cause a dispatch. An event that changes
						// only other properties leaves elevGroupPropsChanged false and dispatches
						// nothing.
						if (args.Property == "UnrestrictedLandingMatrixValues" ||
							args.Property == "ScheduleIndex" ||
							args.Property == "CallTypeID" ||
							args.Property == "CallTypePort" ||
							args.Property == "RedundantCallTypePort" ||
							args.Property == "SecureTemplate" ||
							args.Property == "FreeTemplate")
						{
							if (args.NewValue != args.OldValue)
							{
								elevGroupPropsChanged = true;
							}
						}
					}
					// There is at most one dispatch per event, however many of the listed
					// properties changed.
					if (elevGroupPropsChanged && scheduleTimeZonePair != null)
					{
						SchedulesObject.DispatchAllowRestrictForActiveSchedules(((CoreDSO)sender), scheduleTimeZonePair.Active);
					}
				}	
            }
            catch (DataServiceException de)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: UnrestrictedlandingmatrixobjChanged.UnrestrictedLandingMatrixValuesChanged,ScheduleIndexChanged  Exception Details: {0}",
                        de.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);
            }
        }

        /// <summary>
        /// For a newly created record, the schedule's active state is sent out at once if the
        /// record's schedule exists.
        /// </summary>
        private static void UnrestrictedlandingmatrixobjCreated(object sender, EventArgs eventArgs)
        {
            JalvaroUnrestrictedCLM dsUnrestrictedLandingMatrix = null;
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                ObjectChangedEventArgs changedEvent = eventArgs as ObjectChangedEventArgs;
                dsUnrestrictedLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as JalvaroUnrestrictedCLM;

				if (dsUnrestrictedLandingMatrix == null) return;
				
				ScheduleTimeZonePair scheduleTimeZonePair = SchedulesObject.FindScheduleObject(dsUnrestrictedLandingMatrix.ScheduleIndex);

				// The dispatch happens only when the arguments are not ObjectChangedEventArgs, so
				// create events carrying change details dispatch nothing here.
				if (changedEvent == null && scheduleTimeZonePair != null)
				{
					SchedulesObject.DispatchAllowRestrictForActiveSchedules(((CoreDSO)sender), scheduleTimeZonePair.Active);
				}
				
            }
            catch (DataServiceException de)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: ClearancelandingobjCreated. Exception Details: {0}",
                        de.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(JalvaroUnrestrictedCLM));
            }
            catch (ArgumentException ae)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JalvaroUnrestrictedCLM.UnInitialize().Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

            }
        }

        /// <summary>
        /// The id is matched as an invariant-culture string, for example 42 becomes "42", while the
        /// other Find methods pass the id as an int.
        /// </summary>
        public static JalvaroUnrestrictedCLM FindUnrestrictedLandingMatrixObject(int objectID)
        {
            CoreDSO[] cLandingMatrices = null;
            String[] Columns = new string[1];
            String[] Values = new string[1];
            try
            {
                Columns[0] = "ObjectID";
                Values[0] = objectID.ToString(CultureInfo.InvariantCulture);

                cLandingMatrices = BaseServerComponent.GetObjectFromCache(typeof(JalvaroUnrestrictedCLM),
                    Columns,
                    Values);

                // Only the first cached match is returned, converted to JalvaroUnrestrictedCLM, or
                // null when nothing matches.
                return cLandingMatrices == null || cLandingMatrices.Length == 0
                    ? null
                    : cLandingMatrices[0].ToDataServiceObject() as JalvaroUnrestrictedCLM;
            }
            catch (ArgumentException ae)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JalvaroUnrestrictedCLM.FindJalvaroUnrestrictedCLMObject().  Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

                return null;
            }


        }

        /// <summary>
        /// Returns every cached matrix that uses the given schedule index as raw CoreDSO entries,
        /// or null after a logged ArgumentException.
        /// </summary>
        public static CoreDSO[] FindAllCLMByScheduleID(int ScheduleID)
        {
            String[] Columns = new string[1];
            

            object[] Values = new object[1];
            
            try
            {
                Columns[0] = "ScheduleIndex";
                Values[0] = ScheduleID;

                return BaseServerComponent.GetObjectFromCache(typeof(JalvaroUnrestrictedCLM),
                    Columns,
                    Values);

            }
            catch (ArgumentException ae)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JalvaroUnrestrictedCLM.FindAllJalvaroUnrestrictedCLM().  Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

                return null;
            }

        }

        /// <summary>
        /// Returns every cached non-template matrix for the elevator object as raw CoreDSO entries,
        /// or null after a logged ArgumentException.
        /// </summary>
        public static CoreDSO[] FindAllLandingMatrixByESObjectID(Int32 esObjectID)
        {
            String[] Columns = new string[1];
            
            Object[] Values = new object[1];
            try
            {
                Columns[0] = "ElevatorObjectID";
                Values[0] = esObjectID;


                return BaseServerComponent.GetObjectFromCache(typeof(JalvaroUnrestrictedCLM),
                    Columns,
                    Values);
            }
            catch (ArgumentException ae)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JalvaroUnrestrictedCLM.FindAllLandingMatrixObjects().  Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

                return null;
            }


        }


    }
}
