// The elevator actions run by the action sources (e.g. schedules). Called at the component's start
// (Initialize) and when an ELI channel comes up (DoAction4ScheduleOnElevator).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    public static class VeldadexElevatorActionObject
    {
        /// <summary>Keeps the elevator actions (VeldadexElevatorAction) in the live cache.</summary>
        public static void Initialize()
        {
            try
            {
                CacheFilter actionCacheFilter = new CacheFilter();
                actionCacheFilter.TypeFullName = typeof(VeldadexElevatorAction).FullName;
                actionCacheFilter.KeepLive = true;
                BaseServerComponent.LoadCache(actionCacheFilter);
            }
            catch (Exception exception)
            {
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture,
                    "Exception: VeldadexElevatorActionObject.Initialize(). Exception Details: {0}", exception.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// When a channel of the elevator system comes up, the floor overrides that action sources
        /// (ActionEventArgs) hold on its floors are sent again, since the controller may have missed them.
        /// </summary>
        public static void DoAction4ScheduleOnElevator(int elevatorId, Guid elevatorGuid)
        {
            try
            {
                foreach (KeyValuePair<int, FloorActionStructure> entry in ManualActionServerObject.ExecutedFloorManualActions)
                {
                    if (entry.Value == null || entry.Value.ActionEventArgs == null)
                        continue;
                    VeldadexESFloor floor = FloorObject.FindFloorObject(entry.Key);
                    if (floor != null && (floor.ElevatorObjectID == elevatorId || floor.ElevatorGUID == elevatorGuid))
                        ManualActionServerObject.DoFloorAction(floor, entry.Value.FloorOverrideStatus);
                }
            }
            catch (Exception exception)
            {
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture,
                    "Exception: VeldadexElevatorActionObject.DoAction4ScheduleOnElevator(). Exception Details: {0}", exception.Message), EventLogEntryType.Error);
            }
        }
    }
}
