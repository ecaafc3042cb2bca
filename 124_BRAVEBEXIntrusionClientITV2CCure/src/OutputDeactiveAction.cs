using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CommonUtilityClasses;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// Context-menu command that switches the selected programmable outputs off, whether they are
    /// picked singly or through output groups.
    /// </summary>
    public class OutputDeactiveAction : IBroadcastExecutor
    {
        #region implements IBroadcastExecutor

        /// <summary>
        /// Occurs when the execution of an action is invoked.
        /// </summary>
        public event System.EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
        #endregion

        #region implements IExecutor

        /// <summary>
        /// Gets the name of the button displayed on the cix.
        /// </summary>
        public string DisplayName
        {
            get { return Properties.Resources.Itv2DeactivateCommandOutput; }
        }

        /// <summary>
        /// Gets the icon displayed on the cix.
        /// </summary>
        public Icon DisplayIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating whether or not to show the separator in the layout.
        /// </summary>
        public bool Separator
        {
            // No separator here, so this command sits directly under the activate command, which
            // draws one.
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the client component that the executor was invoked from.
        /// </summary>
        public IClientComponent ClientComponent
        {
            get { return this.component; }
            set { this.component = value; }
        }

        IClientComponent component;

        /// <summary>
        /// Called when the executor is invoked, the supplied event argument should contained the command type parameter.
        /// </summary>
        /// <param name="args">The action event arguments.</param>
        /// <returns>The optional return object of execution.</returns>
        public object Execute(EventArgs args)
        {
            // Collects output IDs from both group members and directly selected outputs. IDs are
            // not de-duplicated, so an output in two selected groups appears twice.
            List<int> list = new List<int>();
            Itv2CCureOutput firstOutput = null;
            if (this.component != null)
            {
                foreach (object objKey in this.component.DataObjectKeys)
                {
                    // A key that resolves to a Group is expanded into its members. Any other key
                    // is tried as an output.
                    Group group = ClientServerConnection.Instance.FindObject(objKey as ObjectKey) as Group;
                    if (group != null)
                    {
                        IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { group.ObjectID }) as IDataServiceCollection;
                        if (collection != null)
                        {
                            foreach (DataServiceObject member in (IEnumerable<DataServiceObject>)collection)
                            {
                                // Only members whose TargetObjectID resolves to an Itv2CCureOutput
                                // are kept. Other member types in the same group are skipped.
                                if ((member != null) && (ClientServerConnection.Instance.FindObject(typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput), Convert.ToInt32(member["TargetObjectID"])) is Itv2CCureOutput) && (member != null))
                                {
                                    if (firstOutput == null)
                                    {
                                        firstOutput = (ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput), new object[] { Convert.ToInt32(member["TargetObjectID"]) })) as Itv2CCureOutput);
                                    }
                                    list.Add(Convert.ToInt32(member["TargetObjectID"]));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Looked up with the second argument false, and skipped if it is not an
                        // output.
                        Itv2CCureOutput output = ClientServerConnection.Instance.FindObject(objKey as ObjectKey, false) as Itv2CCureOutput;
                        if (output != null)
                        {
                            list.Add(output.ObjectID);
                        }
                    }
                }
                // The false argument opens the form in deactivate mode. ShowDialog blocks until
                // the operator closes it.
                OutputOperationForm form = new OutputOperationForm(list, false);
                form.ShowDialog();
            }
            // Always returns null. If no component is set, nothing is shown.
            return null;
        }

        /// <summary>
        /// OutputDeactiveAction Occured
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputActionOccured(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Called when the executor is invoked, the supplied event argument should contained the command type parameter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void Execute(object sender, EventArgs args)
        {
            this.Execute(args);
        }

        /// <summary>
        /// Gets a value indicating whether or not to show the action on the context menu.
        /// </summary>
        public bool ShowOnContextMenu
        {
            get
            {
                // Builds one parameterised OR query so all selected outputs are fetched in a
                // single call.
                string whereClause = string.Empty;
                List<object> parameters = new List<object>();
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    int i = 0;
                    foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCureOutput))
                        {
                            // Joins each term after the first to the one before it. With three
                            // selected outputs and nothing else, the clause is
                            // "ObjectID = ? OR ObjectID = ? OR ObjectID = ?" with three parameters.
                            if (i > 0)
                            {
                                whereClause += " OR ";
                            }
                            whereClause += "ObjectID = ?";
                            // The first identifier value is taken as the output's ObjectID for the
                            // matching placeholder.
                            parameters.Add(((object[])key.ObjectIdentifier.Values)[0]);
                            i++;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // The first group key met decides the whole answer. Output keys before
                            // it and any keys after it are not checked.
                            return ClientUtility.CanShowInContextMenuForOutputGroup(key);
                        }
                    }

                    // Empty when no output keys were selected, so the query is skipped and the
                    // command is hidden.
                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureOutput), whereClause, parameters.ToArray()) as DataServiceCollection;
                        if (collection != null)
                        {
                            // A single disabled output hides the command for the whole selection.
                            if (collection.Any(p => (bool)p["Enabled"] == false)) return false;
                            foreach (DataServiceObject output in collection)
                            {
                                // Only PGM1, PGM2, PGM3 and TP7_PGM outputs can be switched. The
                                // empty branch falls through to the panel check, and any other
                                // type hides the command.
                                if (((ITV2OutputTypeEnum)output["ITV2OutputType"] == ITV2OutputTypeEnum.PGM1) ||
                                    ((ITV2OutputTypeEnum)output["ITV2OutputType"] == ITV2OutputTypeEnum.PGM2) ||
                                    ((ITV2OutputTypeEnum)output["ITV2OutputType"] == ITV2OutputTypeEnum.PGM3) ||
                                    ((ITV2OutputTypeEnum)output["ITV2OutputType"] == ITV2OutputTypeEnum.TP7_PGM)
                                    )
                                {

                                }
                                else return false;
                                // The output's DeviceID identifies the panel that owns it.
                                Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { output["DeviceID"] }), false) as Itv2CCurePanel;

                                // The panel must exist, be enabled and online, not be
                                // synchronizing or failed in synchronization, and not be
                                // downloading firmware. Otherwise the command is hidden.
                                if ((panel == null) ||
                                    (panel.Enabled == false) ||
                                    (panel.OnlineStatus != OnlineStatusEnum.Online) ||
                                    (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing) ||
                                    (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.SynchronizationFailed) ||
                                    (panel.FirmwareDownloadStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus.Download)
                                    ) return false;
                            }
                            // Reached only when every returned output passed both the type check
                            // and the panel check.
                            return true;
                        }
                    }
                }
                // Hidden when there are no keys, no output keys, or the query returned no
                // collection.
                return false;
            }
        }
        #endregion
    }
}
