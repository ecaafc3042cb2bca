/*
 * Keeps a live cache of VeldadexESFloor landing records, resets their floor status at startup, and
 * turns floor status notifications into manual floor actions. Initialize loads the cache with
 * FloorObjectChanged as its change callback, then writes every cached landing back to Normal, then
 * subscribes OnFloorStatusChanged to FloorStatusArgs notifications. UnInitialize drops the
 * subscription and then unloads the cache, in reverse order. Changes to the FloorStatus property
 * become lock, unlock or normal journal entries. The Find methods are lookups, mostly against the
 * cache, that return the first match as a VeldadexESFloor, or null when nothing matches.
 */
using System;
using System.Diagnostics;

using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

using SHCore = LanneDex.CrossFire.Common.Core;

using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// All members are static, so the loaded cache and the callback registration are shared across
    /// the whole process rather than held per instance.
    /// </summary>
    public class FloorObject
    {
        #region Public Functions

        /// <summary>
        /// Runs three steps in order, each depending on the one before. The cache must be loaded
        /// before InitializeLanding can read landings from it, and landings are reset before status
        /// notifications are accepted. Any exception skips the remaining steps and is only logged,
        /// so a failed cache load leaves landings unreset and no callback registered.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, (string.Format
                                                                     (System.Globalization.CultureInfo.InvariantCulture,
                                                                      "Enter:  {0}",
                                                                      "FloorObject.InitializeFloorObjects()")));
                // Loading for caching Floor Objects
                CacheFilter cachefilter = new CacheFilter
                                              {
                                                  TypeFullName = (typeof(VeldadexESFloor).FullName),
                                                  PageNumber = 1,
                                                  PageSize = Int32.MaxValue,
                                                  customChangedCallback = customChangedCallback,
                                                  KeepLive = true
                                              };
                // The filter asks for page 1 with Int32.MaxValue as the page size, so the whole
                // VeldadexESFloor set comes back as one page. The customChangedCallback field
                // hands FloorObjectChanged to the cache layer.
                BaseServerComponent.LoadCache(cachefilter);

                // Initialize all the landings
                InitializeLanding();

                RegisterCallbacks();
            }
            catch (Exception exception)
            {
                // Errors are logged here and not rethrown, so a failure during startup does not
                // propagate to the caller of Initialize.
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: {0}().{1} Details: {2}",
                                  "FloorObject.InitializeFloorObjects",
                                  "Exception",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// The subscription is dropped before the cache is unloaded. If unregistering throws, the
        /// unload is skipped and the cache stays loaded.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, (string.Format
                                                                     (System.Globalization.CultureInfo.InvariantCulture,
                                                                      "Enter:  {0}",
                                                                      "FloorObject.UnInitialize()")));
                UnRegisterCallbacks();
                BaseServerComponent.UnLoadCache(typeof(VeldadexESFloor));
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: {0}().{1} Details: {2}",
                                  "FloorObject.UnInitialize",
                                  "Exception",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Registration is keyed by the FloorStatusArgs type and the VeldadexESFloor type name,
        /// with asynchronous notification return. UnRegisterCallbacks removes it by the same args
        /// type and handler.
        /// </summary>
        private static void RegisterCallbacks()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(FloorStatusArgs),
                new string[] { typeof(VeldadexESFloor).FullName },
                 new EventHandler(OnFloorStatusChanged),
                NotificationReturn.Asynchronous);
        }

        private static void UnRegisterCallbacks()
        {
            // A fresh delegate is built here. In .NET, two delegates for the same static method
            // compare equal, so it can match the one passed in RegisterCallbacks.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(FloorStatusArgs),
                                                                     new EventHandler(OnFloorStatusChanged));
        }

        /// <summary>
        /// Handles a floor status notification. It looks the floor up in the cache by FloorID, then
        /// records and performs a manual floor action with the requested status. Event args of any
        /// other type are ignored.
        /// </summary>
        private static void OnFloorStatusChanged(object sender, EventArgs e)
        {
            var lockArgs = e as FloorStatusArgs;
            if (lockArgs != null)
            {
                // This lookup sits outside the try and FindFloorObject has no catch of its own, so
                // a cache exception here is not caught by this handler. A null result makes the
                // first member access inside the try throw, and that exception is logged.
                VeldadexESFloor floorObject = FindFloorObject(lockArgs.FloorID);
                try
                {
                    // The record stored for the floor carries its LandingIndex and the new status,
                    // with no manual or event action object attached.
                    var floorInfo = new FloorActionStructure
                        {
                            FloorIndex = floorObject.LandingIndex,
                            FloorOverrideStatus = lockArgs.Status,
                            ManualActionObject = null,
                            EventActionObject = null
                        };
                    // The steps run in this order: cancel any pending action for this floor's
                    // ObjectID, drop the earlier executed record, store the new one, then apply
                    // the status. If one step throws, the later ones are skipped and the error is
                    // logged.
                    ManualActionServerObject.CancelAction(floorObject.ObjectID);
                    ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);
                    ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorInfo);

                    ManualActionServerObject.DoFloorAction(floorObject, lockArgs.Status);
                }
                catch (Exception unLockException)
                {
                    var errorMessage =
                        string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                      "Exception: FloorObject.OnFloorStatusChanged.Exception Details: {0}",
                                      // Invalid floor object cannot use floorObject.ObjectID
                                      unLockException.Message);
                    VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Unlike the other finders, this queries the data service rather than the cache. It
        /// matches floorId against LandingIndex and veldadexESObjectId against ElevatorObjectID,
        /// and returns only the first row. It returns null when the result is empty or is not a
        /// DataServiceCollection.
        /// </summary>
        public static VeldadexESFloor FindFloorObjectByFloorId(int floorId, int veldadexESObjectId)
        {
            var whereClause = "LandingIndex = ? and ElevatorObjectID = ?";
            var arguments = new object[] { floorId, veldadexESObjectId };
            var floors = ClientServerConnection.Instance.FindCollection(typeof(VeldadexESFloor), whereClause, arguments) as DataServiceCollection;
            if (floors != null && floors.Count > 0)
            {
                return floors[0] as VeldadexESFloor;
            }
            return null;
        }
        /// <summary>
        /// Looks up the cache by ObjectID and converts the first match with ToDataServiceObject. A
        /// match that is not a VeldadexESFloor also yields null through the as cast.
        /// </summary>
        public static VeldadexESFloor FindFloorObject(int objectID)
        {
            var argsType = typeof(VeldadexESFloor);
            var argsPropNames = new[] {"ObjectID"};
            var argsPropvalues = new object[] {objectID};
            var objects = ElevatorSystem.FindAnyObjectFromCache(argsType, argsPropNames, argsPropvalues);
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESFloor;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as FindFloorObject, but it matches the GUID property and passes the Guid as
        /// a Guid value. FindFloorObjectByGuid instead passes the string form to a different cache
        /// call.
        /// </summary>
        public static VeldadexESFloor FindFloorObjectByLandingGuid(Guid landingGUID)
        {
            var argsType = typeof (VeldadexESFloor);
            var argsPropNames = new[] {"GUID"};
            var argsPropvalues = new object[] {landingGUID};
            var objects = ElevatorSystem.FindAnyObjectFromCache(argsType, argsPropNames, argsPropvalues);
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESFloor;
            }
            return null;
        }
        /// <summary>
        /// Both LandingIndex and ElevatorGUID must match, which narrows the result to one landing
        /// of one elevator.
        /// </summary>
        public static VeldadexESFloor FindFloorObjectByLanding(int LandingIndex, Guid elevatorGUID)
        {
            var argsType = typeof(VeldadexESFloor);
            var argsPropNames = new[] { "LandingIndex", "ElevatorGUID" };
            var argsPropvalues = new object[] { LandingIndex, elevatorGUID };
            var objects = ElevatorSystem.FindAnyObjectFromCache(argsType, argsPropNames, argsPropvalues);
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESFloor;
            }
            return null;
        }


        /// <summary>
        /// ElevatorGUID alone matches every landing of that elevator, so this returns whichever one
        /// the cache lists first. FindAllFloorsByGuidInCache returns all of them.
        /// </summary>
        public static VeldadexESFloor FindFloorObjectByElvGUID(Guid elevatorGUID)
        {
            var argsType = typeof(VeldadexESFloor);
            var argsPropNames = new[] { "ElevatorGUID" };
            var argsPropvalues = new object[] { elevatorGUID };
            var objects = ElevatorSystem.FindAnyObjectFromCache(argsType, argsPropNames, argsPropvalues);
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESFloor;
            }
            return null;
        }
        
        /// <summary>
        /// Returns every cached floor of the elevator as raw, unconverted CoreDSO entries, through
        /// BaseServerComponent rather than ElevatorSystem. There is no try here, so cache
        /// exceptions reach the caller.
        /// </summary>
        public static CoreDSO[] FindAllFloorsByGuidInCache(Guid elevatorGUID)
        {
            var argsType = typeof (VeldadexESFloor);
            var argsPropNames = new[] {"ElevatorGUID"};
            var argsPropvalues = new object[] {elevatorGUID};
            return BaseServerComponent.GetObjectFromCache(argsType, argsPropNames, argsPropvalues);
        }

        /// <summary>
        /// The query runs against the elevator system type and the result is cast to VeldadexES.
        /// </summary>
        public static VeldadexES FindlevatorFloorObjectByGroupID(string primaryIPAddress)
        {
            // The property matched is ServerIPAddress, compared with the primaryIPAddress
            // argument.
            var argsPropNames = new[] { "ServerIPAddress" };
            var argsType = typeof(VeldadexES);
            var argsPropvalues = new object[] { primaryIPAddress };
            var objects = ElevatorSystem.FindAnyObjectFromCache(argsType, argsPropNames, argsPropvalues);
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexES;
            }
            return null;
        }

        /// <summary>
        /// Returns every cached VeldadexESFloor with no filtering, unconverted. On an exception it
        /// logs and returns null, so callers must handle null as well as an empty array.
        /// </summary>
        public static CoreDSO[] FindAllFloorObjects()
        {
            try
            {
                return BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexESFloor));
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: FloorObject.FindAllFloorObjects().Exception Details: {0}",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                return null;
            }
        }

        /// <summary>
        /// Change callback for cached floors, acting only on non-template floors. Normal or
        /// Unlocked to Locked journals a lock, Normal or Locked to Unlocked journals an unlock, and
        /// Locked or Unlocked to Normal journals a normal entry. A change whose old and new values
        /// are equal matches none of the six checks and is not journaled.
        /// </summary>
        private static void FloorObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                if ((sender == null) || (eventArgs == null))
                {
                    return;
                }
                // If the sender does not convert to a VeldadexESFloor, floor is null and the
                // Template check below throws, which the catch logs. Old and new values are
                // unboxed to FloorStatus, so a value that cannot unbox to it throws and ends the
                // loop.
                var floor = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESFloor;
                var changeArgs = eventArgs as ObjectChangedEventArgs;
                {
                    if (floor.Template == false && changeArgs != null)
                    {
                        // One change notification can carry several properties. Only FloorStatus
                        // entries are examined, and each produces at most one journal call because
                        // the six old/new pairs are distinct.
                        foreach (var changeProp in changeArgs.ChangedProperties)
                        {
                            if (changeProp.Property == "FloorStatus")
                            {
                                if (((FloorStatus)changeProp.OldValue == FloorStatus.Normal) &&
                                    ((FloorStatus)changeProp.NewValue == FloorStatus.Locked))
                                {
                                    JournalEvents.JornalFloorLock(floor);
                                }
                                if (((FloorStatus)changeProp.OldValue == FloorStatus.Normal) &&
                                    ((FloorStatus)changeProp.NewValue == FloorStatus.Unlocked))
                                {
                                    JournalEvents.JornalFloorUnlock(floor);
                                }
                                if (((FloorStatus)changeProp.OldValue == FloorStatus.Unlocked) &&
                                    ((FloorStatus)changeProp.NewValue == FloorStatus.Locked))
                                {
                                    JournalEvents.JornalFloorLock(floor);
                                }
                                if (((FloorStatus)changeProp.OldValue == FloorStatus.Locked) &&
                                    ((FloorStatus)changeProp.NewValue == FloorStatus.Unlocked))
                                {
                                    JournalEvents.JornalFloorUnlock(floor);
                                }
                                if (((FloorStatus)changeProp.OldValue == FloorStatus.Locked) &&
                                    ((FloorStatus)changeProp.NewValue == FloorStatus.Normal))
                                {
                                    JournalEvents.JornalFloorNormal(floor);
                                }
                                if (((FloorStatus)changeProp.OldValue == FloorStatus.Unlocked) &&
                                    ((FloorStatus)changeProp.NewValue == FloorStatus.Normal))
                                {
                                    JournalEvents.JornalFloorNormal(floor);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: FloorObject.FloorObjectChanged.Exception Details: {0}",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Startup reset: every cached landing whose FloorStatus is not Normal is written back as
        /// Normal, so a floor left Locked becomes Normal. A null array from FindAllLaningInCache is
        /// skipped, and so are entries that do not convert to a VeldadexESFloor.
        /// </summary>
        public static void InitializeLanding()
        {
            try
            {
                CoreDSO[] objects = FindAllLaningInCache();
                if (objects != null)
                {
                    foreach (var currentLandingObject in objects)
                    {
                        var landing = currentLandingObject.ToDataServiceObject() as VeldadexESFloor;
                        if (landing != null)
                        {
                            if ((FloorStatus)landing.FloorStatus != FloorStatus.Normal)
                            {
                                // UpdateFloorStatus catches its own errors, so one failed write
                                // does not stop the loop over the remaining landings.
                                FloorObject.UpdateFloorStatus(landing.ObjectID, FloorStatus.Normal);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: ElevatorSystem.InitializeLanding().  Exception Details: {0}",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Performs the same cache query as FindAllFloorObjects. It also writes the error to the
        /// trace when verbose tracing is on.
        /// </summary>
        public static CoreDSO[] FindAllLaningInCache()
        {
            try
            {
                Type type = typeof(VeldadexESFloor);
                return BaseServerComponent.GetObjectFromCacheByType(type);
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: ElevatorSystem.FindAllLaningInCache().  Exception Details: {0}",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Writes only the FloorStatus property of the object keyed by ObjectID, with the key built
        /// on the VeldadexCCUREFloor type. Errors are logged and traced, not rethrown, so callers
        /// get no signal of failure.
        /// </summary>
        public static void UpdateFloorStatus(int ObjectID, FloorStatus status)
        {
            try
            {
                ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(VeldadexCCUREFloor), new object[] {ObjectID}), new[]{"FloorStatus"}, new object[] {status});
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: ElevatorSystem.UpdateFloorStatus().  Exception Details: {0}",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// Looks up the cache by GUID in its string form, the hyphenated format that Guid.ToString
        /// produces by default. It returns null on no match, and also on an exception, which is
        /// logged under the FindFloorObject name.
        /// </summary>
        public static VeldadexESFloor FindFloorObjectByGuid(Guid guid)
        {
            CoreDSO[] floorObjects = null;
            var propNames = new string[1];
            var propvalues = new string[1];
            try
            {
                propNames[0] = "GUID";
                propvalues[0] = guid.ToString();
                Type floortype = typeof(VeldadexESFloor);
                string[] floorPropNames = propNames;
                object[] floorPropvalues = propvalues;
                floorObjects = BaseServerComponent.GetObjectFromCache(floortype, floorPropNames, floorPropvalues);
                if (floorObjects != null && floorObjects.Length > 0)
                {
                    return floorObjects[0].ToDataServiceObject() as VeldadexESFloor;
                }
                return null;
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: FloorObject.FindFloorObject().  Exception Details: {0}",
                                  exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                return null;
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Held in a static field so Initialize can hand it to the cache filter. The static
        /// initializer runs before Initialize first reads the field.
        /// </summary>
        static EventHandler customChangedCallback = FloorObjectChanged;

        #endregion
    }
}
