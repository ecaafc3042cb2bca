/*
 * Lets an operator arm or disarm one partition, or several partitions given by ID, and sends each
 * request to the server as a "Notify" service request through the shared ClientServerConnection.
 * The form is built with either a partition object or a list of IDs, and that choice decides which
 * branch of ButtonOkClick runs. The radio button texts are filled in from resources at load time.
 * OK first checks the access code, then registers arm and disarm callbacks for the partition's
 * key, and sends the requests. Closing the form, by OK, Cancel or otherwise, removes the callbacks
 * by type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using PartitionArmEventArgs = BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionArmEventArgs;
using PartitionDisarmEventArgs = BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionDisarmEventArgs;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public partial class PartitionOperationForm : Form
    {
        /// <summary>
        /// Set only by the single-partition constructor; when it is non-null, ButtonOkClick takes
        /// the single-partition branch and ignores partitionIds.
        /// </summary>
        private Itv2CCurePartition partition;
        /// <summary>
        /// Set only by the list constructor. It is used when partition is null, and the first ID
        /// decides whether anything is sent.
        /// </summary>
        private List<int> partitionIds;
        /// <summary>
        /// Hold the last request built in the single-partition branch; the multi-partition branch
        /// uses locals instead.
        /// </summary>
        private PartitionArmEventArgs armEventArgs;
        private PartitionDisarmEventArgs disarmEventArgs;

        #region Constructor
        /// <summary>
        /// Leaves both partition and partitionIds null.
        /// </summary>
        public PartitionOperationForm()
        {
            InitializeComponent();
        }

        public PartitionOperationForm(Itv2CCurePartition partition)
        {
            InitializeComponent();
            this.partition = partition;
        }

        /// <summary>
        /// Copies the IDs into a new list, so later changes to the caller's list do not reach this
        /// form. An empty list makes OK send nothing and just close.
        /// </summary>
        public PartitionOperationForm(List<int> partitionIdsParam)
        {
            InitializeComponent();
            this.partitionIds = new List<int>();
            foreach (int partitionId in partitionIdsParam)
            {
                this.partitionIds.Add(partitionId);
            }
        }
        #endregion

        #region Control Event
        private void PartitionOperationFormLoad(object sender, EventArgs e)
        {
            // The designer leaves all captions empty, and the access-code label has zero size, so
            // every visible text comes from these resource lookups.
            this.Text = Resources.Itv2PartitionOperationFormText;

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.groupBoxOperationMode.Text = Resources.Itv2PartitionOperationGroupBoxText;
            this.radioButtonStayArm.Text = Resources.Itv2RadioButtonStayArmText;
            this.radioButtonQuickArm.Text = Resources.Itv2RadioButtonQuickArmText;
            this.radioButtonAwayArm.Text = Resources.Itv2RadioButtonAwayArmText;
            this.radioButtonUserArm.Text = Resources.Itv2RadioButtonUserArmText;
            this.radioButtonNightArm.Text = Resources.Itv2RadioButtonNightArmText;
            this.radioButtonInstantStayArm.Text = Resources.Itv2RadioButtonInstantStayArmText;
            this.radioButtonArmWithNoEntryDelay.Text = Resources.Itv2RadioButtonArmWithNoEntryDelayText;
            this.radioButtonStayArmWithNoEntryDelay.Text = Resources.Itv2RadioButtonStayArmWithNoEntryDelayText;
            this.radioButtonDisarm.Text = Resources.Itv2RadioButtonDisarmText;
            this.labelAccessCode.Text = Resources.Itv2LabelAccessCodeText;
            this.buttonOK.Text = Resources.Itv2OKButtonText;
            this.buttonCancel.Text = Resources.Itv2CancelButtonText;
        }

        private void RegisterObjectKeyClientCallback()
        {
            // Registers by this.partition.ObjectKey, so partition must be non-null. ButtonOkClick
            // does the same registration inline, using the freshly looked-up object's key.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionArmEventArgs), this.partition.ObjectKey,
                PartitionArmActionOccured, NotificationReturn.ItvUpdates);
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionDisarmEventArgs), this.partition.ObjectKey,
                PartitionDisarmActionOccured, NotificationReturn.ItvUpdates);
        }

        /// <summary>
        /// Its body is empty. The same method reference is passed when registering and when
        /// unregistering, which lets UnregisterClientCallback match it.
        /// </summary>
        private void PartitionArmActionOccured(object sender, EventArgs e)
        {
        }

        private void PartitionDisarmActionOccured(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unregisters by event type and handler only, with no object key, so one call covers
        /// callbacks registered for any partition key.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionArmEventArgs),
                PartitionArmActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionDisarmEventArgs),
                PartitionDisarmActionOccured);
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            // Only the two no-entry-delay modes, user arm and disarm need a code. For example,
            // Disarm with an empty box shows the error and keeps the dialog open, while AwayArm
            // with an empty box goes on and sends an empty code.
            if (string.IsNullOrEmpty(this.textBoxAccessCode.Text) &&
                (this.radioButtonArmWithNoEntryDelay.Checked ||
                this.radioButtonStayArmWithNoEntryDelay.Checked ||
                this.radioButtonUserArm.Checked ||
                this.radioButtonDisarm.Checked))
            {
                MessageBox.Show(Resources.PartitionAccessCodeErrorText, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.errorProviderPartitionArmDisarm.Clear();
            if (this.partition != null)
            {
                // Looks the partition up again by ObjectID through the connection. If that returns
                // null, no request is sent and the form still closes.
                Itv2CCurePartition tmp = ClientServerConnection.Instance.FindObject(typeof (Itv2CCurePartition), this.partition.ObjectID) as Itv2CCurePartition;
                if (tmp != null)
                {
                    ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionArmEventArgs), tmp.ObjectKey,
                    PartitionArmActionOccured, NotificationReturn.ItvUpdates);
                    ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionDisarmEventArgs), tmp.ObjectKey,
                        PartitionDisarmActionOccured, NotificationReturn.ItvUpdates);

                    // All nine buttons share groupBoxOperationMode, so at most one can be checked.
                    // This check catches the case where none is, and it keeps the dialog open.
                    if (!(this.radioButtonAwayArm.Checked || this.radioButtonNightArm.Checked ||
                        this.radioButtonArmWithNoEntryDelay.Checked || this.radioButtonQuickArm.Checked ||
                        this.radioButtonStayArm.Checked || this.radioButtonUserArm.Checked
                        || this.radioButtonInstantStayArm.Checked || this.radioButtonStayArmWithNoEntryDelay.Checked || this.radioButtonDisarm.Checked))
                    {
                        MessageBox.Show(Resources.PartitionOperationModeSelectionErrorText, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (this.radioButtonAwayArm.Checked || this.radioButtonNightArm.Checked ||
                        this.radioButtonArmWithNoEntryDelay.Checked || this.radioButtonQuickArm.Checked ||
                        this.radioButtonInstantStayArm.Checked || this.radioButtonStayArm.Checked || this.radioButtonUserArm.Checked || this.radioButtonStayArmWithNoEntryDelay.Checked)
                    {
                        PartitionArmedStateEnum partitionArmState = this.GetSelectedAreaArmedState();
                        // The ID and group number are read through the stored partition's indexer
                        // and converted, not taken from tmp. int.Parse throws if the value's text
                        // is not an integer.
                        this.armEventArgs = new PartitionArmEventArgs(null, int.Parse(this.partition["ObjectID"].ToString()),
                            Convert.ToInt32(this.partition["GroupNumber"]), this.textBoxAccessCode.Text, partitionArmState);
                        // The final true and the Notify target are passed unchanged to the server;
                        // the partition object goes along with the event args.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", this.partition, this.armEventArgs, true);
                    }
                    else if (this.radioButtonDisarm.Checked)
                    {
                        this.disarmEventArgs = new PartitionDisarmEventArgs(null, int.Parse(this.partition["ObjectID"].ToString()),
                            Convert.ToInt32(this.partition["GroupNumber"]), this.textBoxAccessCode.Text);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", this.partition, this.disarmEventArgs, true);
                    }
                }
            }
            else if (this.partitionIds.Count > 0)
            {
                // Only the first ID is checked here. If it cannot be found, nothing is sent for
                // any ID, and the form closes.
                Itv2CCurePartition tmp = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), this.partitionIds[0]) as Itv2CCurePartition;
                if (tmp != null)
                {
                    ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionArmEventArgs), tmp.ObjectKey,
                  PartitionArmActionOccured, NotificationReturn.ItvUpdates);
                    ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionDisarmEventArgs), tmp.ObjectKey,
                        PartitionDisarmActionOccured, NotificationReturn.ItvUpdates);

                    if (this.radioButtonAwayArm.Checked || this.radioButtonNightArm.Checked ||
                        this.radioButtonArmWithNoEntryDelay.Checked || this.radioButtonQuickArm.Checked ||
                        this.radioButtonInstantStayArm.Checked || this.radioButtonStayArm.Checked ||
                        this.radioButtonUserArm.Checked || this.radioButtonInstantStayArm.Checked || this.radioButtonStayArmWithNoEntryDelay.Checked)
                    {
                        // Readiness of every partition is checked before any request is sent.
                        // Example: for IDs [1, 2, 3] where 2 is not ready, the error shows, no
                        // partition is sent an arm request, and the dialog stays open.
                        List<Itv2CCurePartition> partitions = new List<Itv2CCurePartition>();
                        foreach (int partitionId in this.partitionIds)
                        {
                            // IDs that cannot be found are skipped instead of blocking the
                            // operation, so only found and ready partitions reach the send loop.
                            Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), partitionId) as Itv2CCurePartition;
                            if (partition != null)
                            {
                                if (partition.ReadyState != PartitionReadyStateEnum.Ready)
                                {
                                    MessageBox.Show(Resources.PartitionNotReadyErrorText, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                partitions.Add(partition);
                            }
                        }

                        foreach (Itv2CCurePartition partition in partitions)
                        {
                            // The selected mode does not change inside the loop, so every
                            // partition gets the same armed state.
                            PartitionArmedStateEnum partitionArmState = this.GetSelectedAreaArmedState();
                            PartitionArmEventArgs armEventArgs = new PartitionArmEventArgs(null, partition.ObjectID, partition.GroupNumber,
                                this.textBoxAccessCode.Text, partitionArmState);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", partition, armEventArgs, true);
                        }
                    }
                    else if (this.radioButtonDisarm.Checked)
                    {
                        // Disarm has no readiness check: each ID that can be found gets a request,
                        // and IDs that are missing are skipped.
                        foreach (int partitionId in this.partitionIds)
                        {
                            Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), partitionId) as Itv2CCurePartition;
                            if (partition != null)
                            {
                                PartitionDisarmEventArgs disArmEventArgs = new PartitionDisarmEventArgs(null, partition.ObjectID, partition.GroupNumber,
                                 this.textBoxAccessCode.Text);
                                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", partition, disArmEventArgs, true);
                            }
                        }
                    }
                }
            }

            // Close raises FormClosing, which unregisters again, so the callbacks are removed
            // twice on this path.
            this.UnRegisterObjectKeyClientCallback();
            this.Close();
        }

        /// <summary>
        /// Returns the armed state of the checked arm button, or NotArmed when none or only Disarm
        /// is checked. Each test overwrites the one before, but since the buttons share one group
        /// box at most one matches. For example, with Night checked every later test fails and
        /// NightArm is returned.
        /// </summary>
        public PartitionArmedStateEnum GetSelectedAreaArmedState()
        {
            PartitionArmedStateEnum armedState = PartitionArmedStateEnum.NotArmed;
            if (this.radioButtonAwayArm.Checked)
            {
                armedState = PartitionArmedStateEnum.AwayArm;
            }
            if (this.radioButtonNightArm.Checked)
            {
                armedState = PartitionArmedStateEnum.NightArm;
            }
            if (this.radioButtonArmWithNoEntryDelay.Checked)
            {
                armedState = PartitionArmedStateEnum.ArmWithNoEntryDelay;
            }
            if (this.radioButtonQuickArm.Checked)
            {
                armedState = PartitionArmedStateEnum.QuickArm;
            }
            if (this.radioButtonStayArm.Checked)
            {
                armedState = PartitionArmedStateEnum.StayArmed;
            }
            if (this.radioButtonUserArm.Checked)
            {
                armedState = PartitionArmedStateEnum.UserArm;
            }
            if (this.radioButtonStayArmWithNoEntryDelay.Checked)
            {
                armedState = PartitionArmedStateEnum.StayArmWithNoEntryDelay;
            }
            if (this.radioButtonInstantStayArm.Checked)
            {
                armedState = PartitionArmedStateEnum.InstantStayArm;
            }
            return armedState;

        }

        /// <summary>
        /// Nothing is sent. As with OK, Close also fires FormClosing, which unregisters a second
        /// time.
        /// </summary>
        private void ButtonCancelClick(object sender, EventArgs e)
        {
            this.UnRegisterObjectKeyClientCallback();
            this.Close();
        }

        /// <summary>
        /// This is the only cleanup that runs when the window is closed without using OK or Cancel,
        /// for example from the title bar.
        /// </summary>
        private void PartitionOperationFormFormClosing(object sender, FormClosingEventArgs e)
        {
            this.UnRegisterObjectKeyClientCallback();
        }
        #endregion
    }
}
