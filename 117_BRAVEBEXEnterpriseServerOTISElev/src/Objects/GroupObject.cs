/*
 * Keeps groups and group members loaded in the BaseServerComponent cache and passes their
 * lifecycle changes on to the manual action and event servers. Initialize sets up two cache
 * filters whose custom callbacks fire when a group is deleted or a group member is created or
 * deleted. For floor groups, those handlers tell ManualActionServerObject and EventServerObject
 * which group and floor changed, so their floor lists stay current; personnel membership changes
 * are only traced. FindGroupMembers reads the loaded GroupMember cache by group ID. Each method
 * catches its own exceptions and logs them instead of rethrowing.
 */
using static BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorDriver;
using System;
using System.Linq;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;

using LanneDex.CrossFire.Common.Core;
using System.Globalization;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.OTISObjects;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// This class is responsible for Group Object initilization.
    /// </summary>
    public class GroupObject
    {
        #region Public

        /// <summary>
        /// This function is responsible for loading group member in cache and register call callbacks.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // The group filter loads only non-template groups: the "?" in WhereClause is bound
                // to the first element of Arguments, here false.
                CacheFilter groupFilter = new CacheFilter();
                groupFilter.TypeFullName = typeof(Group).FullName;
                groupFilter.WhereClause = "Template = ?";
                groupFilter.Arguments = new object[] { false };
                // This deletion handler is an instance method, so the cache filter keeps a
                // reference to this GroupObject for as long as the filter is registered.
                groupFilter.customDeletedCallback += new EventHandler(GroupObjectDeletionHandler);

                // the keep alive ensures that group members never
                // get removed from the BSC cache
                groupFilter.KeepLive = true;
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(groupFilter);

                // The member filter has no where clause and asks for one page of Int32.MaxValue
                // rows, so every GroupMember row comes back in a single load, template or not.
                CacheFilter groupMemberFilter = new CacheFilter { TypeFullName = typeof(GroupMember).FullName, PageNumber = 1, PageSize = Int32.MaxValue };
                // Only creation and deletion of group members get handlers; a member whose
                // properties change in place raises nothing here.
                groupMemberFilter.customCreatedCallback += new EventHandler(GroupMemberObjectCreationHandler);
                groupMemberFilter.customDeletedCallback += new EventHandler(GroupMemberObjectDeletionHandler);

                // the keep alive ensures that group members never
                // get removed from the BSC cache
                groupMemberFilter.KeepLive = true;
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(groupMemberFilter);
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  GroupObject.Initialize()  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// This function is responsible for cleaning up registered and initilized call backs.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                // Only the two group member handlers are unregistered here, each keyed by its
                // event-args type; the caches loaded in Initialize stay loaded.
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs), GroupMemberObjectCreationHandler);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), GroupMemberObjectDeletionHandler);
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  GroupObject.UnInitialize()  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// This function is a callback fuction which handles the group deletion function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupObjectDeletionHandler(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Groupmember deletion callback received");
                // The sender is the cached CoreDSO of the deleted group; a null sender ends the
                // handler without any action.
                if (sender == null)
                {
                    return;
                }

                // The as-cast yields null for anything that is not a Group, and the null check
                // below then skips it.
                Group changedObject = ((CoreDSO)sender).ToDataServiceObject() as Group;

                // Only groups whose GroupType is OTISESFloor matter to the elevator driver; manual
                // actions are cleared for the group before events are.
                if (changedObject != null && changedObject.GroupType == typeof(OTISESFloor))
                {

                    ManualActionServerObject.FloorActionForGroupDelete(changedObject.ObjectID);
                    EventServerObject.FloorEventForGroupDelete(changedObject.ObjectID);

                }
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  GroupObject.GroupObjectDeletionHandler()  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// This function is a call back function, which updates manual action and group member map when a group member has a new 
        /// update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void GroupMemberObjectDeletionHandler(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }

                // The deleted member still carries its GroupID and TargetObjectID, which are all
                // the downstream servers need to drop the floor from that group.
                GroupMember changedObject = ((CoreDSO)sender).ToDataServiceObject() as GroupMember;


                if (changedObject != null)
                {
                    // For a floor member, TargetObjectID is the floor and GroupID is its group;
                    // both servers drop that floor from the floor lists they keep for actions and
                    // events using the group.
                    if (changedObject.GroupType == typeof(OTISESFloor))
                    {
                        //update Manual Action Structure to have latest floor list
                        ManualActionServerObject.GroupMemberDeleteCheck(changedObject.TargetObjectID, changedObject.GroupID);
                        EventServerObject.GroupMemberDeleteForEvent(changedObject.TargetObjectID, changedObject.GroupID);
                    }

                    // The two GroupType checks are independent; a personnel member changes no
                    // action or event state and is only traced.
                    if (changedObject.GroupType == typeof(Personnel))
                    {
                        Trace.WriteLineIf(BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics.TraceXfireCallback, "Personnel" + changedObject.TargetObjectID.ToString() + "got removed to group" + changedObject.GroupID.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  GroupObject.GroupMemberObjectDeletionHandler()  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// This function is a call back funciton, which updates manual action and group member map when a group member has a new update
        /// </summary>
        /// <param name="groupObject"></param>
        /// <param name="e"></param>
        public static void GroupMemberObjectCreationHandler(object groupObject, EventArgs e)
        {
            try
            {
                Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Groupmember added callback received");

                // groupObject is the newly created cached CoreDSO; a null value ends the handler
                // silently.
                if (groupObject == null)
                {
                    return;
                }

                GroupMember newGroupMemberObject = ((CoreDSO)groupObject).ToDataServiceObject() as GroupMember;


                if (newGroupMemberObject != null)
                {
                    // This mirrors the deletion handler: a floor added to a group is added to the
                    // floor lists of manual actions and events that use the group, so they cover
                    // it without being edited.
                    if (newGroupMemberObject.GroupType == typeof(OTISESFloor))
                    {
                        //update Manual Action Structure to have latest floor list
                        ManualActionServerObject.GroupMemberAddForAction(newGroupMemberObject.TargetObjectID, newGroupMemberObject.GroupID);
                        EventServerObject.GroupMemberAddForEvent(newGroupMemberObject.TargetObjectID, newGroupMemberObject.GroupID);
                    }

                    if (newGroupMemberObject.GroupType == typeof(Personnel))
                    {
                        Trace.WriteLineIf(BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics.TraceXfireCallback, "Personnel" + newGroupMemberObject.TargetObjectID.ToString() + "got added to group" + newGroupMemberObject.GroupID.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  GroupObject.GroupMemberObjectCreationHandler()  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// This function is responsible for finding floor objects which are memeber of the given group id.
        /// </summary>
        /// <param name="groupObjectID"></param>
        /// <returns>This function returns floor objects</returns>
        public static CoreDSO[] FindGroupMembers(int groupObjectID)
        {
            try
            {
                Trace.WriteLineIf(BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics.Traceverbose, "finding groupmembers for groupid:" + groupObjectID.ToString());

                // The cache lookup takes parallel arrays of field names and values, so index 0 of
                // each pairs GroupID with its value.
                string[] groupFileds = new string[] { "GroupID" };
                // The ID is formatted with the invariant culture, so group 1234 becomes "1234"
                // with no group separators whatever the server locale.
                string[] groupValue = new string[] { groupObjectID.ToString(CultureInfo.InvariantCulture) };


                // The result holds GroupMember entries of any GroupType rather than the floor
                // objects themselves; a null from the cache is passed straight through.
                return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(GroupMember), groupFileds, groupValue);

            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  GroupObject.FindGroupMembers()  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }

            // Reached only after an exception, so callers must handle null both for a failed
            // lookup and for a null cache result.
            return null;
        }
        #endregion
    }
}
