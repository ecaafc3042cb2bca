/*
 * Four context-menu executors act on selected intrusion panels and panel groups. Each turns the
 * selection into a list of panel IDs: a group key is expanded through its GroupMember rows, whose
 * TargetObjectID values are taken, and a panel key adds its own ObjectID. The away-arm, stay-arm
 * and disarm actions pass that list to a modal PanelAccessCodeForm in the matching mode. The
 * enable open/close action instead sends a PanelEnableOpenCloseEventArgs through a Notify service
 * request on the client interface engine. In all four, ShowOnContextMenu applies the same
 * visibility rule, based on each selected panel's state or on a group check in ClientUtility.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using CommonUtilityClasses;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using System.Diagnostics;
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// Away-arm executor. It gathers panel IDs from the host's selection and opens the access-code
    /// dialog in AwayArm mode.
    /// </summary>
    public class Itv2PanelGlobalAwayArmAction : IBroadcastExecutor
    {
        /// <summary>
        /// The hosting component, assigned through ClientComponent. Execute and ShowOnContextMenu
        /// both read its DataObjectKeys.
        /// </summary>
        private IClientComponent component;

        public string DisplayName
        {
            get
            {
                return Resources.Itv2PanelGlobalAwayArmAction;
            }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        public bool Separator
        {
            get
            {
                // True, so a separator is drawn above this item. The stay-arm and disarm executors
                // return false here.
                return true;
            }
        }

        public IClientComponent ClientComponent
        {
            get
            {
                return this.component;
            }
            set
            {
                this.component = value;
            }
        }

        /// <summary>
        /// Walks every selected key, resolves it to a group or a panel, and collects panel IDs. If
        /// at least one ID was found, it blocks on the access-code dialog. It returns null in every
        /// case, including when component is null.
        /// </summary>
        public object Execute(EventArgs args)
        {
            // Holds panel IDs even though it is named for groups. Duplicates are kept: with a
            // group whose members are 5 and 7, plus panel 7 selected directly, the list is [5, 7,
            // 7].
            List<int> groupIds = new List<int>();

            try
            {
                if (component != null)
                {
                    foreach (object obj in component.DataObjectKeys)
                    {
                        // A key that does not resolve to a Group yields null here, so it falls
                        // through to the panel lookup below.
                        Group group = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as Group;
                        if (group != null)
                        {
                            // Fetches the GroupMember rows whose GroupID matches this group's
                            // ObjectID. The "?" placeholder is filled from the parameter array.
                            IDataServiceCollection groupObjectPartitionsMapping = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[1]
                            {
                group.ObjectID
                            }) as IDataServiceCollection;
                            if (groupObjectPartitionsMapping != null)
                            {
                                // Null rows are skipped, and each remaining row's TargetObjectID
                                // is converted with Convert.ToInt32. A value that cannot convert
                                // throws, which abandons the whole action in the catch below, so
                                // no dialog is shown.
                                groupIds.AddRange(((IEnumerable<DataServiceObject>)groupObjectPartitionsMapping).Where(groupObjectOfPartitions => (DataServiceObject)groupObjectOfPartitions != null).Select(groupObjectOfPartitions => Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"])));
                            }
                        }
                        else
                        {
                            // A non-group key is looked up with the two-argument FindObject
                            // overload. Anything that is not an Itv2CCurePanel is silently
                            // ignored.
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey, false) as Itv2CCurePanel;
                            if (panel != null)
                            {
                                groupIds.Add(panel.ObjectID);
                            }
                        }
                    }

                    // If no group members and no panels were found, nothing is shown.
                    if (groupIds.Count > 0)
                    {
                        // The form receives the full ID list and the AwayArm mode. ShowDialog
                        // blocks until the user closes it.
                        var frm = new PanelAccessCodeForm(groupIds, PanelAccessCodeForm.GlobalArmActions.AwayArm);
                        frm.ShowDialog();

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is traced. The caller gets no error, and Execute
                // still returns null.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Event-handler shaped overload. The sender is ignored and the call is forwarded to
        /// Execute(EventArgs).
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            this.Execute(args);
        }

        /// <summary>
        /// Keys are checked in order. The first panel that is missing, disabled or busy makes the
        /// result false. The first Group key decides the result on its own through ClientUtility,
        /// and later keys are not examined. Example: [good panel, group] gives the group check's
        /// result; [group, offline panel] gives the group check's result too. The result is true
        /// only when every key seen was an acceptable panel.
        /// </summary>
        public bool ShowOnContextMenu
        {
            get
            {
                bool show = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    // Casts DataObjectKeys to IEnumerable<ObjectKey>, so the collection must hold
                    // ObjectKey items.
                    foreach (ObjectKey key in (IEnumerable<ObjectKey>)this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel itv2CcurePanel;
                            // The nested assignment only stores the FindObject result, which is
                            // null when the key is not a panel.
                            itv2CcurePanel = (itv2CcurePanel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel) == null ? null : itv2CcurePanel;
                            if (itv2CcurePanel == null || !itv2CcurePanel.Enabled)
                            {
                                return false;
                            }

                            // Hides the action while the panel is not online, while
                            // synchronization is starting or running, while an import is pending
                            // or in progress, or while a firmware download is initiated or
                            // underway.
                            if (itv2CcurePanel.OnlineStatus != OnlineStatusEnum.Online ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.Pending ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.ImportInProgress ||

                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download ||
                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                            {
                                return false;
                            }

                            // The loop continues after a panel passes, so a later panel or group
                            // can still change the outcome.
                            show = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // Returns straight away, and any remaining keys are not inspected.
                            return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                        }
                    }
                    // False when no key was a panel or a group, for example with an empty
                    // selection.
                    return show;
                }
                return false;
            }
        }

        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
    }

    /// <summary>
    /// Stay-arm executor. It is built the same way as the away-arm one but opens the dialog in
    /// StayArm mode and draws no separator.
    /// </summary>
    public class Itv2PanelGlobalStayArmAction : IBroadcastExecutor
    {
        /// <summary>
        /// The hosting component whose DataObjectKeys drive both Execute and ShowOnContextMenu.
        /// </summary>
        private IClientComponent component;

        public string DisplayName
        {
            get
            {
                return Resources.Itv2PanelGlobalStayArmAction;
            }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        public bool Separator
        {
            get
            {
                // False, so no separator is drawn above this item.
                return false;
            }
        }

        public IClientComponent ClientComponent
        {
            get
            {
                return this.component;
            }
            set
            {
                this.component = value;
            }
        }

        /// <summary>
        /// Resolves the selection into panel IDs, expanding groups through their GroupMember rows,
        /// then blocks on the access-code dialog when the list is not empty. It always returns
        /// null.
        /// </summary>
        public object Execute(EventArgs args)
        {
            // Collects panel IDs from group members and from directly selected panels, without
            // removing duplicates.
            List<int> groupIds = new List<int>();

            try
            {
                if (component != null)
                {
                    foreach (object obj in component.DataObjectKeys)
                    {
                        Group group = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as Group;
                        if (group != null)
                        {
                            IDataServiceCollection groupObjectPartitionsMapping = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[1]
                            {
                group.ObjectID
                            }) as IDataServiceCollection;
                            if (groupObjectPartitionsMapping != null)
                            {
                                // Each non-null member's TargetObjectID becomes an int. A
                                // conversion failure is caught below, and no dialog is shown.
                                groupIds.AddRange(((IEnumerable<DataServiceObject>)groupObjectPartitionsMapping).Where(groupObjectOfPartitions => (DataServiceObject)groupObjectOfPartitions != null).Select(groupObjectOfPartitions => Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"])));
                            }
                        }
                        else
                        {
                            // A key that is neither a group nor a panel adds nothing.
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey, false) as Itv2CCurePanel;
                            if (panel != null)
                            {
                                groupIds.Add(panel.ObjectID);
                            }
                        }
                    }

                    if (groupIds.Count > 0)
                    {
                        // Passes the gathered IDs and the StayArm mode to the modal dialog.
                        var frm = new PanelAccessCodeForm(groupIds, PanelAccessCodeForm.GlobalArmActions.StayArm);
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is only traced, and the method still returns null.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Forwards to Execute(EventArgs), ignoring the sender.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            this.Execute(args);
        }

        /// <summary>
        /// Same rule as the away-arm action. Any unavailable panel hides the item, the first group
        /// key decides through ClientUtility, and otherwise at least one acceptable panel is
        /// needed.
        /// </summary>
        public bool ShowOnContextMenu
        {
            get
            {
                bool show = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey key in (IEnumerable<ObjectKey>)this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel itv2CcurePanel;
                            // Stores the looked-up panel, or null when the key does not resolve to
                            // one.
                            itv2CcurePanel = (itv2CcurePanel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel) == null ? null : itv2CcurePanel;
                            if (itv2CcurePanel == null || !itv2CcurePanel.Enabled)
                            {
                                return false;
                            }

                            // Offline, synchronizing, importing or firmware-downloading panels
                            // hide the action.
                            if (itv2CcurePanel.OnlineStatus != OnlineStatusEnum.Online ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.Pending ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.ImportInProgress ||

                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download ||
                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                            {
                                return false;
                            }

                            show = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // The first Group key ends the scan with the ClientUtility result.
                            return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                        }
                    }
                    return show;
                }
                return false;
            }
        }

        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
    }

    /// <summary>
    /// Disarm executor. It collects panel IDs the same way as the arm actions and opens the
    /// access-code dialog in Disarm mode.
    /// </summary>
    public class Itv2PanelGlobalDisarmAction : IBroadcastExecutor
    {
        /// <summary>
        /// The hosting component supplying the selected keys.
        /// </summary>
        private IClientComponent component;

        public string DisplayName
        {
            get
            {
                return Resources.Itv2PanelGlobalDisarmAction;
            }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        public bool Separator
        {
            get
            {
                // False, so no separator is drawn above this item.
                return false;
            }
        }

        public IClientComponent ClientComponent
        {
            get
            {
                return this.component;
            }
            set
            {
                this.component = value;
            }
        }

        /// <summary>
        /// Builds the panel ID list from the selected groups and panels, then shows the Disarm
        /// dialog if the list is not empty. It returns null on every path.
        /// </summary>
        public object Execute(EventArgs args)
        {
            // Panel IDs from group members and direct panel selections. The same panel can appear
            // more than once.
            List<int> groupIds = new List<int>();

            try
            {
                if (component != null)
                {
                    foreach (object obj in component.DataObjectKeys)
                    {
                        Group group = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as Group;
                        if (group != null)
                        {
                            IDataServiceCollection groupObjectPartitionsMapping = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[1]
                            {
                group.ObjectID
                            }) as IDataServiceCollection;
                            if (groupObjectPartitionsMapping != null)
                            {
                                // Null rows are dropped, and TargetObjectID is converted to int.
                                // Any conversion error ends the action in the catch below.
                                groupIds.AddRange(((IEnumerable<DataServiceObject>)groupObjectPartitionsMapping).Where(groupObjectOfPartitions => (DataServiceObject)groupObjectOfPartitions != null).Select(groupObjectOfPartitions => Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"])));
                            }
                        }
                        else
                        {
                            // Keys that are not panels are skipped.
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey, false) as Itv2CCurePanel;
                            if (panel != null)
                            {
                                groupIds.Add(panel.ObjectID);
                            }
                        }
                    }

                    if (groupIds.Count > 0)
                    {
                        // The dialog receives the ID list in Disarm mode and blocks until it is
                        // closed.
                        var frm = new PanelAccessCodeForm(groupIds, PanelAccessCodeForm.GlobalArmActions.Disarm);
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is traced and otherwise swallowed.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return null;
        }

        public void Execute(object sender, EventArgs args)
        {
            // Forwards to Execute(EventArgs). The sender is unused.
            this.Execute(args);
        }

        /// <summary>
        /// Uses the same visibility rule as the arm actions: an unavailable panel gives false, the
        /// first group key is decided by ClientUtility, and otherwise the item shows only if a
        /// panel passed.
        /// </summary>
        public bool ShowOnContextMenu
        {
            get
            {
                bool show = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey key in (IEnumerable<ObjectKey>)this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel itv2CcurePanel;
                            // Holds the panel found for this key, or null.
                            itv2CcurePanel = (itv2CcurePanel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel) == null ? null : itv2CcurePanel;
                            if (itv2CcurePanel == null || !itv2CcurePanel.Enabled)
                            {
                                return false;
                            }

                            // Panel states that block the action: not online, synchronizing,
                            // importing, or downloading firmware.
                            if (itv2CcurePanel.OnlineStatus != OnlineStatusEnum.Online ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.Pending ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.ImportInProgress ||

                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download ||
                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                            {
                                return false;
                            }

                            show = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // The group check result is returned immediately, and later keys are
                            // not considered.
                            return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                        }

                    }
                    return show;
                }
                return false;
            }
        }

        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
    }

    /// <summary>
    /// Executor that sends an enable open/close request for the selected panels through a server
    /// Notify call instead of opening a dialog.
    /// </summary>
    public class EnableOpenCloseAction : IBroadcastExecutor
    {
        /// The client component that's hosting the executor.
        private IClientComponent component;

        /// The name that will be used on the context menu item - if not used inside a context menu (e.g. on a command bar item) it will also be used as the name of the command bar item.
        /// The name as it should be displayed (if the context menu item name is different from the executor name this property is used when executing).
        public string DisplayName
        {
            get
            {
                return Resources.EnableOpenCloseManualActionText;
            }
        }

        /// <summary>
        /// The icon that will be used for the context menu item - and also if the executor is used on a command bar item.
        /// </summary>
        /// <value>
        /// The display icon.
        /// </value>
        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Indicates if the context menu item should have a separator above it.
        /// </summary>
        public bool Separator
        {
            get
            {
                return true;
            }
        }

        /// The client component that's hosting the executor.
        public IClientComponent ClientComponent
        {
            get
            {
                return this.component;
            }
            set
            {
                this.component = value;
            }
        }


        /// The function that will be called when the right click context menu command is used.
        public object Execute(EventArgs args)
        {
            List<int> groupIds = new List<int>();
            // The panel that is passed as the Notify target. It is reassigned as keys are
            // processed, so its value below comes from the last key handled.
            Itv2CCurePanel flagPanel = null;

            try
            {
                if (component != null)
                {
                    // Each key is resolved as a group first and as a panel otherwise, as in the
                    // arm actions.
                    foreach (object obj in component.DataObjectKeys)
                    {

                        Group group = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as Group;
                        if (group != null)
                        {
                            IDataServiceCollection groupObjectPartitionsMapping = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[1]
                            {
                group.ObjectID
                            }) as IDataServiceCollection;
                            if (groupObjectPartitionsMapping != null)
                            {
                                // Appends the group's member IDs. Null rows are skipped, and
                                // conversion failures go to the catch.
                                groupIds.AddRange(((IEnumerable<DataServiceObject>)groupObjectPartitionsMapping).Where(groupObjectOfPartitions => (DataServiceObject)groupObjectOfPartitions != null).Select(groupObjectOfPartitions => Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"])));

                                // groupIds[0] is the first ID in the list built so far, which may
                                // come from an earlier key. Example: panel 9 selected, then a
                                // group with members 5 and 7, gives the list [9, 5, 7], and panel
                                // 9 becomes flagPanel.
                                if (groupIds.Count > 0)
                                {
                                    // Looks up the panel by type and integer ID. The result is
                                    // null if that ID is not an Itv2CCurePanel.
                                    flagPanel = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), groupIds[0]) as Itv2CCurePanel;
                                }
                            }
                        }
                        else
                        {
                            // Overwrites flagPanel on every non-group key. A key that is not a
                            // panel leaves it null.
                            flagPanel = ClientServerConnection.Instance.FindObject(obj as ObjectKey, false) as Itv2CCurePanel;
                            if (flagPanel != null)
                            {
                                groupIds.Add(flagPanel.ObjectID);
                            }
                        }

                    }

                    // Both an ID list and a target panel are needed before the request is sent.
                    if (groupIds.Count > 0 && flagPanel != null)
                    {
                        // Wraps the collected IDs with a null first argument and true as the third
                        // argument.
                        PanelEnableOpenCloseEventArgs openCloseEventArgs = new PanelEnableOpenCloseEventArgs(null, groupIds, true);
                        // Calls Notify on the service registered under IClientInterfaceEngine's
                        // full type name. The arguments are the target panel, the event args and
                        // true.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[]
                        {
                            flagPanel,
                            openCloseEventArgs,
                            true
                        });

                    }
                }
            }
            catch (Exception ex)
            {
                // Lookup or service failures are only traced, and the method returns null.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return null;
        }

        public void Execute(object sender, EventArgs args)
        {
            // Lets the executor serve as an event handler. The sender is discarded.
            this.Execute(args);
        }

        /// Used to determine if the executor should be visible on the context menu or not.
        public bool ShowOnContextMenu
        {
            get
            {
                bool show = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey key in (IEnumerable<ObjectKey>)this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel itv2CcurePanel;
                            // Gets the selected panel, or null if the key does not resolve to one.
                            itv2CcurePanel = (itv2CcurePanel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel) == null ? null : itv2CcurePanel;
                            if (itv2CcurePanel == null || !itv2CcurePanel.Enabled)
                            {
                                return false;
                            }

                            // Same blocking states as the arm actions: offline, synchronizing,
                            // importing, or firmware download in progress.
                            if (itv2CcurePanel.OnlineStatus != OnlineStatusEnum.Online ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ||
                            itv2CcurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.Pending ||
                            itv2CcurePanel.ImportStatus == ImportStatusEnum.ImportInProgress ||

                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download ||
                            itv2CcurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                            {
                                return false;
                            }

                            // The remaining keys are still checked and can still hide the item.
                            show = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // The first group key alone decides visibility.
                            return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                        }
                    }
                    // False when the selection held neither a panel nor a group.
                    return show;
                }
                return false;

            }
        }

        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
    }
}
