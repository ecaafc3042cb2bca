/*
 * Loads non-template Group records and all GroupMember records into the cache, and forwards
 * changes to floor groups to the manual action and event subsystems. Deleting a group, or creating
 * or deleting a group member, triggers a handler. That handler acts only when the GroupType is
 * LanlaVelFloor, and then calls ManualActionServerObject followed by EventServerObject with the
 * same ids. Each handler logs and swallows its own exceptions. FindGroupMembers reads the member
 * cache directly.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    public class GroupObject
    {
        /// <summary>
        /// The group cache is loaded first. Because both loads share one try block, a failure
        /// loading groups means the member cache is never loaded.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                CacheFilter groupObjectFilter = new CacheFilter();
                groupObjectFilter.TypeFullName = typeof(Group).FullName;
                // The argument false fills the placeholder, so only groups with Template false are
                // cached and reach the deletion handler.
                groupObjectFilter.WhereClause = "Template = ?";
                groupObjectFilter.Arguments = new object[] { false };
                groupObjectFilter.customDeletedCallback += new EventHandler(GroupObjectDeletionHandler);
                groupObjectFilter.KeepLive = true;

                BaseServerComponent.LoadCache(groupObjectFilter);

                CacheFilter groupMemberObjectFilter = new CacheFilter();
                // This filter has no WhereClause, so every GroupMember is cached whatever its
                // group's template flag.
                groupMemberObjectFilter.TypeFullName = typeof(GroupMember).FullName;
                groupMemberObjectFilter.customCreatedCallback += new EventHandler(GroupMemberObjectCreationHandler);
                groupMemberObjectFilter.customDeletedCallback += new EventHandler(GroupMemberObjectDeletionHandler);
                groupMemberObjectFilter.KeepLive = true;
                BaseServerComponent.LoadCache(groupMemberObjectFilter);
            }
            catch (Exception ex)
            {
                String errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GroupObject.Static.Initialize(). Exception Details: {0} ", ex);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        private static void GroupObjectDeletionHandler(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                    return;

                Group deletedGroup = ((CoreDSO)sender).ToDataServiceObject() as Group;
                // When a floor group is deleted, its manual actions and then its events are
                // cleaned up by the group's ObjectID.
                if (deletedGroup != null && deletedGroup.GroupType == typeof(LanlaVelFloor))
                {
                    ManualActionServerObject.FloorActionForGroupDelete(deletedGroup.ObjectID);                                         
                    EventServerObject.FloorEventForGroupDelete(deletedGroup.ObjectID);
                }
            }
            catch (Exception ex)
            {
                String errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GroupObject.Static.GroupObjectDeletionHandler(). Exception Details: {0} ", ex.InnerException);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        private static void GroupMemberObjectDeletionHandler(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                    return;

                GroupMember deletedGroupMember = ((CoreDSO)sender).ToDataServiceObject() as GroupMember;
                // Only members whose GroupType is LanlaVelFloor matter here; members of
                // any other group type pass through unchanged.
                if (deletedGroupMember != null && deletedGroupMember.GroupType == typeof(LanlaVelFloor))
                {
                    // Both calls receive the floor's TargetObjectID and the GroupID of the group
                    // it left.
                    ManualActionServerObject.GroupMemberDeleteCheck(deletedGroupMember.TargetObjectID, deletedGroupMember.GroupID);
                    EventServerObject.GroupMemberDeleteForEvent(deletedGroupMember.TargetObjectID, deletedGroupMember.GroupID);
                }
            }
            catch (Exception ex)
            {
                String errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GroupObject.Static.GroupMemberObjectDeletionHandler(). Exception Details: {0} ", ex.InnerException);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Mirrors the member deletion handler: a new member of a floor group is added to that
        /// group's manual actions and then its events. Unlike the other handlers, this one is
        /// public.
        /// </summary>
        public static void GroupMemberObjectCreationHandler(Object groupObject, EventArgs e)
        {
            try
            {
                if (groupObject == null)
                    return;

                GroupMember createdGroupMember = ((CoreDSO)groupObject).ToDataServiceObject() as GroupMember;
                if (createdGroupMember != null && createdGroupMember.GroupType == typeof(LanlaVelFloor))
                {
                    ManualActionServerObject.GroupMemberAddForAction(createdGroupMember.TargetObjectID, createdGroupMember.GroupID);
                    EventServerObject.GroupMemberAddForEvent(createdGroupMember.TargetObjectID, createdGroupMember.GroupID);
                }
            }
            catch (Exception ex)
            {
                String errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GroupObject.Static.GroupMemberObjectDeletionHandler(). Exception Details: {0} ", ex.InnerException);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns the cached GroupMember records whose GroupID matches, with the id passed as a
        /// string. There is no try/catch, so failures reach the caller.
        /// </summary>
        public static CoreDSO[] FindGroupMembers(Int32 groupObjectID)
        {
            String[] columnNames = new String[1];
            String[] columnValues = new String[1];
            columnNames[0] = "GroupID";
            columnValues[0] = groupObjectID.ToString();

            return BaseServerComponent.GetObjectFromCache(typeof(GroupMember), columnNames, columnValues);            
        }
    }
}
