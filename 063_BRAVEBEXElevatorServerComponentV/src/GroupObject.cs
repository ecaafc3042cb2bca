/*
 * Loads live caches of non-template Group records and of GroupMember records, and routes their
 * creation and deletion callbacks to manual-action and event bookkeeping. Only groups and members
 * whose GroupType is VeldadexCCUREFloor are passed on. Each handler calls ManualActionServerObject
 * first and EventServerObject second. FindGroupMembers reads the members of one group back from
 * the same cache.
 */
using System;
using System.Diagnostics;

using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Objects.BelriBex;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

using SHCore = LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    public class GroupObject
    {
        #region Public functions

        /// <summary>
        /// Loads the group cache, then the member cache; if the first load throws, the second is
        /// skipped. The finally block journals server initialization whether or not either load
        /// succeeded.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Group Object Cache
                var cacheFilterGroups = new CacheFilter
                {
                    TypeFullName = typeof(Group).FullName,
                    WhereClause = "Template = ?",
                    Arguments = new object[] { false },
                    customDeletedCallback = GroupObjectDeletionHandler,
                    KeepLive = true
                };
                // Page 1 with Int32.MaxValue rows requests every non-template group in a single
                // page.
                cacheFilterGroups.KeepLive = true;
                cacheFilterGroups.PageNumber = 1;
                cacheFilterGroups.PageSize = Int32.MaxValue;
                BaseServerComponent.LoadCache(cacheFilterGroups);

                // Group Member Object Cache
                var cacheFilterGroupMems = new CacheFilter { TypeFullName = typeof(GroupMember).FullName };
                // The member cache has no where clause, so members of every group type are loaded;
                // the handlers filter them by GroupType.
                cacheFilterGroupMems.customCreatedCallback = GroupMemberObjectCreationHandler;
                cacheFilterGroupMems.customDeletedCallback = GroupMemberObjectDeletionHandler;
                cacheFilterGroupMems.KeepLive = true;
                cacheFilterGroupMems.KeepLive = true;
                cacheFilterGroupMems.PageNumber = 1;
                cacheFilterGroupMems.PageSize = Int32.MaxValue;
                BaseServerComponent.LoadCache(cacheFilterGroupMems);
            }
            catch (Exception exception)
            {
                // Logs the inner exception rather than the exception itself. When the inner
                // exception is null, string.Format writes an empty string in its place.
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: {0}.{1}(). Exception Details: {2} ",
                                  "GroupObject.Static", "Initialize", exception.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
            finally
            {
                JournalEvents.JornalVeldadexServerInitialized();
            }
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Called when a cached group is deleted. For a floor group, manual actions and then events
        /// tied to its ObjectID are handled. Other group types, and senders that do not convert to
        /// a Group, are ignored.
        /// </summary>
        private static void GroupObjectDeletionHandler(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                var group = ((CoreDSO)sender).ToDataServiceObject() as Group;
                if (group != null && group.GroupType == typeof(VeldadexCCUREFloor))
                {
                    ManualActionServerObject.FloorActionForGroupDelete(group.ObjectID);
                    EventServerObject.FloorEventForGroupDelete(group.ObjectID);
                }
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: {0}.{1}(). Exception Details: {2} ",
                                  "GroupObject.Static", "GroupObjectDeletionHandler", exception.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// On member deletion, the member's TargetObjectID and GroupID go first to the
        /// manual-action check and then to event handling. An exception in the first call skips the
        /// second.
        /// </summary>
        private static void GroupMemberObjectDeletionHandler(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                var groupMember = ((CoreDSO)sender).ToDataServiceObject() as GroupMember;
                if (groupMember != null && groupMember.GroupType == typeof(VeldadexCCUREFloor))
                {
                    ManualActionServerObject.GroupMemberDeleteCheck(groupMember.TargetObjectID, groupMember.GroupID);
                    EventServerObject.GroupMemberDeleteForEvent(groupMember.TargetObjectID, groupMember.GroupID);
                }
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: {0}.{1}(). Exception Details: {2} ",
                                  "GroupObject.Static", "GroupMemberObjectDeletionHandler", exception.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Mirrors the deletion handler for newly created members, passing the same TargetObjectID
        /// and GroupID pair to both servers in the same order.
        /// </summary>
        public static void GroupMemberObjectCreationHandler(object groupObject, EventArgs e)
        {
            try
            {
                if (groupObject == null)
                {
                    return;
                }
                var groupMember = ((CoreDSO)groupObject).ToDataServiceObject() as GroupMember;
                if (groupMember != null && groupMember.GroupType == typeof(VeldadexCCUREFloor))
                {
                    ManualActionServerObject.GroupMemberAddForAction(groupMember.TargetObjectID, groupMember.GroupID);
                    EventServerObject.GroupMemberAddForEvent(groupMember.TargetObjectID, groupMember.GroupID);
                }
            }
            catch (Exception exception)
            {
                var errorMessage =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: {0}.{1}(). Exception Details: {2} ",
                                  "GroupObject.Static", "GroupMemberObjectCreationHandler", exception.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// The GroupID is compared as a string, so 42 is searched as "42". The method returns
        /// whatever the cache call returns, and with no try its exceptions reach the caller.
        /// </summary>
        public static CoreDSO[] FindGroupMembers(int groupObjectID)
        {
            var propNames = new string[1];
            var propvalues = new string[1];
            propNames[0] = "GroupID";
            propvalues[0] = groupObjectID.ToString();
            Type memberType = typeof(GroupMember);
            string[] memberPropNames = propNames;
            object[] memberPropvalues = propvalues;
            return BaseServerComponent.GetObjectFromCache(memberType, memberPropNames, memberPropvalues);
        }
        #endregion
    }
}
