using static BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorDriver;
using System;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Common;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using CrossFireObjects = LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// This class is responsible for watching the changes of floor, 
    /// finding out floor object, updating idea and xfs status of floors.
    /// </summary>
    public class FloorObject
    {
        #region Public

        #region Initialize/UnInitialize

        /// <summary>
        /// Load all floors from cache, set initial idea and xfs status for 
        /// those floors with status change, register call back for floor 
        /// status change
        /// </summary>
        public void Initialize()
        {
            // Any exception is swallowed, so a failure part way through leaves the floors possibly
            // cached but with no status callback registered, and nothing is logged.
            try
            {
                // Keep alive set to true to ensure that floor elevator association
                // never gets unloaded from cache
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(new CacheFilter { TypeFullName = typeof(OTISCCUREFloor).FullName, PageNumber = 1, PageSize = Int32.MaxValue, customChangedCallback = CustomChangedCallback, KeepLive = true });

                // Runs after the cache load so that the floors it reads are already in the cache;
                // any floor not in the normal state is pushed back to normal at startup.
                InitializeLanding();

                // The status-change callback is registered only after the reset, so the resets
                // issued by InitializeLanding do not arrive here as operator overrides.
                RegisterCallbacks();
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Unload all floors from cache, unregister callbacks
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                // Callbacks are removed before the cache is unloaded, so no status change is
                // handled against floors that are no longer cached.
                UnRegisterCallbacks();

                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.UnLoadCache(typeof(OTISCCUREFloor));
            }
            catch (Exception )
            {
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Register callbacks
        /// </summary>
        private static void RegisterCallbacks()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(FloorStatusArgs), new string[] { typeof(OTISESFloor).FullName }, OnFloorStatusChanged, NotificationReturn.UseDSO);
        }

        /// <summary>
        /// Unregister callbacks
        /// </summary>
        private static void UnRegisterCallbacks()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(FloorStatusArgs), OnFloorStatusChanged);
        }

        #endregion

        #endregion

        #region Private

        /// <summary>
        /// this function is responsible for watch the floor object changes.
        /// make journals if status changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        static readonly EventHandler CustomChangedCallback = new EventHandler(FloorObjectChanged);
        /// <summary>
        /// Journals only the six transitions between the normal, lock and unlock states. A change
        /// to or from any other value, or from a status to itself, writes no journal entry.
        /// </summary>
        private static void FloorObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // Both arguments are cast below, so a null in either one ends the handler before
                // those casts run.
                if (sender == null || eventArgs == null)
                {
                    return;
                }


                // If the cached object is not an OTISCCUREFloor, the cast yields null and the
                // Template read throws; the catch below drops that silently.
                OTISCCUREFloor changedObject = ((CoreDSO)sender).ToDataServiceObject() as OTISCCUREFloor;

                ObjectChangedEventArgs objectChangedEventArgs = eventArgs as ObjectChangedEventArgs;



                // Template floors are skipped. Only ObjectChangedEventArgs carry the list of
                // changed properties, so other event argument types are ignored.
                if (changedObject.Template == false && objectChangedEventArgs != null)
                {
                    foreach (PropertyChangedEventArgs argument in objectChangedEventArgs.ChangedProperties)
                    {
                        if (argument.Property == "FloorStatus")
                        {
                            // OldValue and NewValue are cast straight to FloorStatus, so a null or
                            // a value of another type throws and ends the whole loop through the
                            // catch.
                            if ((FloorStatus)argument.OldValue == FloorStatus.Normal && (FloorStatus)argument.NewValue == FloorStatus.Secure)
                            {
                                //Normal--> Lock
                                JournalEvents.JornalFloorLock(changedObject);
                            }
                            if ((FloorStatus)argument.OldValue == FloorStatus.Normal && (FloorStatus)argument.NewValue == FloorStatus.Unsecure)
                            {
                                //Normal--> Unlock
                                JournalEvents.JornalFloorUnlock(changedObject);
                            }
                            if ((FloorStatus)argument.OldValue == FloorStatus.Unsecure && (FloorStatus)argument.NewValue == FloorStatus.Secure)
                            {
                                //Unlock --> Lock
                                JournalEvents.JornalFloorLock(changedObject);
                            }
                            if ((FloorStatus)argument.OldValue == FloorStatus.Secure && (FloorStatus)argument.NewValue == FloorStatus.Unsecure)
                            {
                                //Lock-->Unlock
                                JournalEvents.JornalFloorUnlock(changedObject);
                            }
                            // Both the lock-to-normal and the unlock-to-normal transitions write
                            // the same normal journal entry.
                            if ((FloorStatus)argument.OldValue == FloorStatus.Secure && (FloorStatus)argument.NewValue == FloorStatus.Normal)
                            {
                                //Lock -->Normal
                                JournalEvents.JornalFloorNormal(changedObject);
                            }
                            if ((FloorStatus)argument.OldValue == FloorStatus.Unsecure && (FloorStatus)argument.NewValue == FloorStatus.Normal)
                            {
                                //Unlock -->Normal
                                JournalEvents.JornalFloorNormal(changedObject);
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// This function is responsible for handling floor status change, including icon and XFS status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnFloorStatusChanged(object sender, EventArgs e)
        {
            FloorStatusArgs floorStatusArgs = e as FloorStatusArgs;
            if (floorStatusArgs != null)
            {
                // If the floor is not found, this is null and the LandingIndex read below throws;
                // the catch then logs the error and no action is taken.
                OTISCCUREFloor floorObject = FindFloorObject(floorStatusArgs.FloorID);
                try
                {

                    //Create Manual action structure
                    FloorActionStructure floorActionStructure = new FloorActionStructure();
                    floorActionStructure.FloorIndex = floorObject.LandingIndex;
                    floorActionStructure.FloorOverrideStatus = floorStatusArgs.Status;
                    // An operator override carries no manual or event action object, so the
                    // recorded action is tied only to the floor index and the status.
                    floorActionStructure.ManualActionObject = null;
                    floorActionStructure.EventActionObject = null;
                    floorActionStructure.ActionEventArgs = null;

                    //Cancel any pending manual action on the same floor
                    ManualActionServerObject.CancelAction(floorObject.ObjectID);
                    //remove from executed list if any
                    ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);
                    // Cancelling and removing before adding leaves at most one executed entry per
                    // floor ObjectID, and the operator's override replaces any earlier action.
                    ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorActionStructure);



                    // The floor action runs only after the executed-action record is updated, so
                    // the record already shows this override when the action takes effect.
                    ManualActionServerObject.DoFloorAction(floorObject, floorStatusArgs.Status);
                }
                catch (Exception ex)
                {
                    string errorMessage=String.Format(CultureInfo.InvariantCulture,"Exception: FloorObject.OnFloorStatusChanged.Exception Details: {0}", ex.Message);
                    ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                    Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
                }
            }
        }

        /// <summary>
        /// This function is responsible for retrieving the landings and applying initial XFS status to all landings. 
        /// </summary>
        public static void InitializeLanding()
        {
            try
            {
                CoreDSO[] landingCache = FindAllLandingInCache();

                // FindAllLandingInCache returns null after logging an error, so a failed lookup
                // resets nothing.
                if (landingCache != null)
                {
                    foreach (CoreDSO landing in landingCache)
                    {
                        OTISCCUREFloor floor = landing.ToDataServiceObject() as OTISCCUREFloor;
                        // Only floors not already in the normal state are updated. This avoids
                        // writing a status that has not changed.
                        if (floor != null && (FloorStatus)floor.FloorStatus != FloorStatus.Normal)
                        {
                            // Each reset goes through the host's UpdateObject. When a floor was
                            // locked or unlocked, the resulting change event reaches
                            // FloorObjectChanged and is journaled as a return to normal.
                            UpdateFloorStatus(floor.ObjectID, FloorStatus.Normal);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.InitializeLanding().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This function is responsible for updating the landing status in host application. 
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="status"></param>
        public static void UpdateFloorStatus(Int32 ObjectID, FloorStatus status)
        {
            try
            {
                ObjectKey floorObjectKey = new ObjectKey(typeof(BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREFloor), ObjectID);
                // Only the FloorStatus property is written. A failure is logged and not rethrown,
                // so callers cannot tell that the update did not happen.
                ClientServerConnection.Instance.UpdateObject(floorObjectKey, new string[] { "FloorStatus" }, new object[] { status });
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.UpdateFloorStatus().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This function is responsible for returning all OTISCCUREFloor from BaseServerComponent cache.
        /// </summary>
        /// <returns>Returns all floor objects in BaseServerComponent cache</returns>
        public static CoreDSO[] FindAllLandingInCache()
        {
            try
            {
                // Returns null on failure, and callers must check for it.
                return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCacheByType(typeof(OTISCCUREFloor));
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindAllLandingInCache().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Finds a floor by its GUID in the cache. When several match, the first is used; null is
        /// returned when none match or on any exception.
        /// </summary>
        public static OTISCCUREFloor FindFloorObjectByGuid(Guid guid)
        {
            Helper helper = new Helper();

            try
            {
                // Find Floor from cache
                CoreDSO[] pCoreObject = helper.FindAnyObjectFromCache(typeof(OTISCCUREFloor),
                                                                    new string[] { "GUID" },
                                                                    new object[] { guid });
                if (pCoreObject != null && pCoreObject.Length > 0)
                {
                    return pCoreObject[0].ToDataServiceObject() as OTISCCUREFloor;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This function is responsible for retrieving OTISCCUREFloor
        /// </summary>
        /// <param name="elevatorGuid"></param>
        /// <param name="landingIndex"></param>
        /// <returns>TThis function returns OTISCCUREFloor</returns>
        public OTISCCUREFloor FindFloorObjectByElevatorGuidAndLanding(Guid elevatorGuid, int landingIndex)
        {
            string[] floorFields = new string[2];
            string[] floorValue = new string[2];

            try
            {
                floorFields[0] = "ElevatorGUID";
                floorValue[0] = elevatorGuid.ToString();

                floorFields[1] = "LandingIndex";
                // The landing index is matched as a string made with the current culture, unlike
                // the group lookup, which uses InvariantCulture.
                floorValue[1] = landingIndex.ToString();


                CoreDSO[] floors = BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(OTISCCUREFloor), floorFields, floorValue);

                // When several floors share an elevator and landing, only the first cached match
                // is returned.
                if (floors != null && floors.Length > 0)
                {
                    return floors[0].ToDataServiceObject() as OTISCCUREFloor;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This function is responsible for finding OTIS CCUREFloor object by objectid
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns>This function returns OTIS CCURE Elevator object if found otherwiswe return null</returns>
        public static OTISCCUREFloor FindFloorObject(int objectID)
        {
            Helper helper = new Helper();

            try
            {
                // A missing object makes FindObjectByObjectId's result null, and the
                // NullReferenceException that follows is turned into a null return.
                return helper.FindObjectByObjectId(objectID, typeof(OTISCCUREFloor)).ToDataServiceObject() as OTISCCUREFloor;
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// This function is responsible for retrieving floor object
        /// </summary>
        /// <param name="landingGUID"></param>
        /// <returns>This function returns OTIS Landing</returns>
        public static OTISESFloor FindFloorObjectByLandingGuid(Guid landingGUID)
        {
            CoreDSO[] floor = ElevatorSystemObject.FindAnyObjectFromCache(typeof(OTISESFloor),
                                                             new string[] { "GUID" },
                                                             new object[] { landingGUID });

            if (floor != null && floor.Length > 0)
            {
                return floor[0].ToDataServiceObject() as OTISESFloor;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This function is responsible for retrieving floor object
        /// </summary>
        /// <param name="landingGUID"></param>
        /// <returns>This function returns OTIS Landing</returns>
        public static OTISCCUREFloor FindFloorByLandingGuid(Guid landingGUID)
        {
            CoreDSO[] floor = ElevatorSystemObject.FindAnyObjectFromCache(typeof(OTISCCUREFloor),
                                                             new string[] { "GUID" },
                                                             new object[] { landingGUID });

            if (floor != null && floor.Length > 0)
            {
                return floor[0].ToDataServiceObject() as OTISCCUREFloor;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This fucntion is reponsible for retrieving floors for a particular elevator guid
        /// </summary>
        /// <param name="elevatorGUID"></param>
        /// <returns>This function will return all floors with matching elevator guid in the host cache</returns>
        public static CoreDSO[] FindAllFloorsByGuidInCache(Guid elevatorGUID)
        {
            string[] elevatorField = new string[] { "ElevatorGUID" };
            object[] elevatorValue = new object[] { elevatorGUID };


            return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(OTISCCUREFloor), elevatorField, elevatorValue);

        }
        #endregion
    }
}
