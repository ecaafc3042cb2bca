#region

using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;

#endregion

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    #region

    #endregion

    /// <summary>
    ///   This class has the responsibility to parse and manage time schedules.
    /// </summary>
    internal class SchedulesLandingMatrix
    {
        /// <summary>
        /// The three handlers are held in static fields so the same delegate instances are passed
        /// to the cache on every load.
        /// </summary>
        private static EventHandler _customChangedCallback = new EventHandler(ScheduleObjectMappingChanged);
        private static EventHandler _customDeletedCallback = new EventHandler(ScheduleObjectMappingDeleted);
        private static EventHandler _customCreatedCallback = new EventHandler(ScheduleObjectMappingCreated);

        /// <summary>
        ///   Initializes the realtime support for cached scheduled objects and class constructor.
        /// </summary>
        public static void Initialize()
        {
            // Failures are logged and swallowed, so the component keeps starting even if the
            // schedule map cache could not be loaded.
            try
            {
                // Load Schedules Object.
                var cacheFilter = new CacheFilter
                    {
                        TypeFullName = typeof(VeldadexESLandingMatrixScheduleMap).FullName, PageNumber = 1,
                        PageSize = int.MaxValue, KeepLive = true,
                        customCreatedCallback = _customCreatedCallback,
                        customChangedCallback = _customChangedCallback,
                        customDeletedCallback = _customDeletedCallback
                    };
                // KeepLive with a single page of int.MaxValue keeps every landing matrix schedule
                // map in the cache and routes later create, change and delete notices to the
                // callbacks above.
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SchedulesObject.Initialize().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///   Cleans up any resources being used. Called before the instance is reclaimed by the .NET framework.
        /// </summary>
        public static void UnInitialize()
        {
            // Errors are only logged, so shutdown goes on even if the cache could not be unloaded.
            try
            {
                // Unload Schedules Object.
                BaseServerComponent.UnLoadCache(typeof(VeldadexESLandingMatrixScheduleMap));
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SchedulesObject.UnInitialize().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///   Callback that receives notification that a new ScheduleObjectMapping has been created.
        /// </summary>
        /// <param name="sender">The Schedule object that was changed.</param>
        /// <param name="e">Event arguments.</param>
        private static void ScheduleObjectMappingCreated(object sender, EventArgs e)
        {
            // Create, change and delete all lead to the same resend, since the panel's full
            // configuration is rebuilt from the cache either way.
            ProcessCallback(sender);
        }

        /// <summary>
        ///   Callback that receives notification when a ScheduleObjectMapping has been changed.
        /// </summary>
        /// <param name="sender">The Schedule object that was changed.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private static void ScheduleObjectMappingChanged(object sender, EventArgs eventArgs)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        ///   Callback that recieves notification when a ScheduleObjectMapping has been deleted.
        /// </summary>
        /// <param name="sender">The Schedule object that was changed.</param>
        /// <param name="e">Event arguments.</param>
        private static void ScheduleObjectMappingDeleted(object sender, EventArgs e)
        {
            ProcessCallback(sender);
        }

        /// <summary>
        ///   Process callback on Create, Update or Delete.
        /// </summary>
        /// <param name="sender"> The Schedule object that was Created/Changed/Deleted. </param>
        private static void ProcessCallback(object sender)
        {
            try
            {
                // A null sender carries no map to act on, so the notice is dropped.
                if (sender == null)
                {
                    return;
                }

                // Get Schedule object .
                var veldadexESLandingMatrixScheduleMap = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESLandingMatrixScheduleMap;

                // Notices whose object is not a landing matrix schedule map are ignored.
                if (veldadexESLandingMatrixScheduleMap == null)
                {
                    return;
                }


                
                // The same KioskObjectID is looked up both as a hall-call panel and as a car-call
                // panel; either or both may match.
                VeldadexESDOP matchingDOP = KioskObject.FindKioskObjectByKioskID(veldadexESLandingMatrixScheduleMap.KioskObjectID);
                VeldadexESCOP matchingCOP = COPObject.FindCopObjectByObjectID(veldadexESLandingMatrixScheduleMap.KioskObjectID);
                // A map that names neither a known hall-call nor a known car-call panel needs no
                // resend.
                if (matchingDOP == null && matchingCOP == null)
                {
                    return;
                }

                if (matchingDOP != null)
                {
                    // The panel is only reconfigured if its elevator system is present in the
                    // dictionary; otherwise nothing is sent.
                    ElevatorSystem matchingElevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(matchingDOP.ElevatorGUID);

                    if (matchingElevatorSystem != null)
                    {
                        CoreDSO[] matchingSchedObject = FindLandingMatrixScheduleObject(matchingDOP.ObjectID);
                        CoreDSO[] matchingLMSchedObject = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(matchingDOP.ObjectID);

                        // A full configuration is sent only when the panel has both a schedule map
                        // and a landing matrix entry; otherwise only the schedule part is sent,
                        // with the active state from Helper.CheckDOPSchActive.
                        if (matchingSchedObject != null && matchingLMSchedObject != null)
                        {
                            matchingElevatorSystem.SendESConfiguration(matchingDOP.ObjectID, true, false, Enums.ElevatorChannelType.None, false);
                        }
                        else
                        {
                             bool status = Helper.CheckDOPSchActive(matchingDOP.ObjectID);
                             matchingElevatorSystem.SendSchDopConfiguration(matchingDOP.ObjectID, Enums.ElevatorChannelType.None, status);
                        }
                    }
                }
                
                // Not an else branch, so a KioskObjectID matching both panel kinds reconfigures
                // both.
                if (matchingCOP != null)
                {
                    ElevatorSystem matchingElevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(matchingCOP.ElevatorGUID);
                    if (matchingElevatorSystem != null)
                    {
                        CoreDSO[] matchingSchedObject = FindLandingMatrixScheduleObject(matchingCOP.ObjectID);
                        // The last argument is false while a schedule map still exists for the
                        // car-call panel and true once none is left, for example after the last
                        // map is deleted.
                        if (matchingSchedObject != null)
                        {
                            matchingElevatorSystem.SendESCOPConfiguration(matchingCOP.ObjectID, true, false, Enums.ElevatorChannelType.None, false);
                        }

                        else
                        {
                            matchingElevatorSystem.SendESCOPConfiguration(matchingCOP.ObjectID, true, false, Enums.ElevatorChannelType.None, true);
                        }
                    }
                }
                
                

            }
            catch (DataServiceException ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}",
                        ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///   Method to get the landing matrix schedule object from the cached,
        ///   the list should always contain only non-template objects which are fully populated
        ///   with the ObjectReferences collaction set
        /// </summary>
        public static CoreDSO[] FindLandingMatrixScheduleObject(int kioskObjectID)
        {
            CoreDSO[] returnLandingMatrixMap = null;

            try
            {
                returnLandingMatrixMap = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESLandingMatrixScheduleMap), new[] { "KioskObjectID" }, new object[] { kioskObjectID });

                // An empty result is turned into null, so callers need only test for null.
                if (returnLandingMatrixMap != null && returnLandingMatrixMap.Length > 0)
                {
                    return returnLandingMatrixMap;
                }

                return null;
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: KioskObject.FindKioskObject().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                // Lookup failures are logged and reported as null, the same as no match.
                return null;
            }
        }

        /// <summary>
        ///   Method to get the landing matrix schedule maps from the cache for given schedule id.
        /// </summary>
        /// <returns> the cached landing matrix schedule maps that use the schedule, or null if there are none </returns>
        public static CoreDSO[] FindLandingMatrixByScheduleID(int ScheduleID)
        {
            try
            {
                CoreDSO[] returnLandingMatrixMap = ElevatorSystem.FindAnyObjectFromCache(
                    typeof(VeldadexESLandingMatrixScheduleMap),
                    new[] { "ScheduleID" },
                    new object[] { ScheduleID });

                // An empty result is turned into null, so callers need only test for null.
                if (returnLandingMatrixMap != null && returnLandingMatrixMap.Length > 0)
                {
                    return returnLandingMatrixMap;
                }

                return null;
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: KioskObject.FindKioskObject().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                return null;
            }
        }
    }
}
