namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

    #endregion

    /// <summary>
    /// form for output operation
    /// </summary>
    public partial class OutputOperationForm : Form
    {
        /// <summary>
        /// hold value for User Itv2CCurePartition
        /// </summary>
        private Itv2CCurePartition _partition;

        /// <summary>
        /// to hold value for user output
        /// </summary>
        private Itv2CCureOutput _output;

        /// <summary>
        /// to detect activate and de acive button click
        /// </summary>
        private readonly bool _active;

        /// <summary>
        /// list  of outputs
        /// </summary>
        private List<int> outputIds;

        /// <summary>
        /// partition operation form constructor
        /// </summary>
        public OutputOperationForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// constructor for output operation form
        /// </summary>
        /// <param name="output">parameter in</param>
        /// <param name="value">value to detect it is activate or deactivate</param>
        public OutputOperationForm(Itv2CCureOutput output, bool value)
        {
            this.InitializeComponent();
            this._output = output;
            // True sends activate requests and false sends deactivate requests when OK is pressed.
            this._active = value;

            // Only the first partition with group number 1 is used; its GroupNumber tags every
            // request and its ObjectKey keys the callbacks. If the lookup returns no collection or
            // an empty one, the partition stays unset.
            if (ClientServerConnection.Instance.FindCollection(typeof(Itv2CCurePartition), "GroupNumber = ?", 1) is IDataServiceCollection collection && collection.Count > 0)
            {
                this._partition = collection[0] as Itv2CCurePartition;
            }
        }

        /// <summary>
        /// constructor for output operation form
        /// </summary>
        /// <param name="otuputIdsParam">parameter in</param>
        /// <param name="value">value to detect it is activate or deactivate</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OutputOperationForm(List<int> otuputIdsParam, bool value)
        {
            this.InitializeComponent();
            // The ids are copied into a list of its own, so later changes to the caller's list do
            // not alter which outputs are sent.
            this.outputIds = new List<int>();
            this._active = value;
            foreach (int i in otuputIdsParam)
            {
                this.outputIds.Add(i);
            }

            if (ClientServerConnection.Instance.FindCollection(typeof(Itv2CCurePartition), "GroupNumber = ?", 1) is IDataServiceCollection collection && collection.Count > 0)
            {
                this._partition = collection[0] as Itv2CCurePartition;
            }
        }

        /// <summary>
        /// Output operation form loading
        /// </summary>
        /// <param name="sender">parameter in</param>
        /// <param name="e">event parameter in</param>
        private void OutputOperationFormLoad(object sender, EventArgs e)
        {
            // Callbacks are keyed to the partition's ObjectKey, so the partition must be set
            // before the form is shown.
            this.RegisterObjectKeyClientCallback();
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Texts come from resources and replace the ones set in the designer.
            this.Text = Resources.Itv2OutputOperationFormText;
            this.lblOutput.Text = Resources.Itv2SelectOutputText;
            this.labelAccessCode.Text = Resources.Itv2LabelAccessCodeText;
            this.btnOk.Text = Resources.Itv2OKButtonText;
            this.btnCancel.Text = Resources.Itv2CancelButtonText;
        }

        /// <summary>
        /// method to register object key client callback
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void RegisterObjectKeyClientCallback()
        {
            // One handler serves both the activate and deactivate event types.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(ActivateOutputEventArgs), this._partition.ObjectKey, this.OutputActionOccured,
                NotificationReturn.Cluster);
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(DeactivateOutputEventArgs), this._partition.ObjectKey, this.OutputActionOccured,
                NotificationReturn.Cluster);
        }

        /// <summary>
        /// method to unregister object key client callback
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void UnRegisterObjectKeyClientCallback()
        {
            // Removal goes by event type and handler only, without the partition key.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ActivateOutputEventArgs), this.OutputActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(DeactivateOutputEventArgs), this.OutputActionOccured);
        }

        /// <summary>
        /// method to callback if object is changed
        /// </summary>
        /// <param name="sender">parameter in</param>
        /// <param name="e">event parameter in</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void OutputActionOccured(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// form closing event for output operation form
        /// </summary>
        /// <param name="sender">parameter in</param>
        /// <param name="e">event parameter in</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void PartitionOperationFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Close raises FormClosing, so this also runs after OK and Cancel and removes the
            // callbacks whichever way the form ends.
            this.UnRegisterObjectKeyClientCallback();
        }

        /// <summary>
        /// Button ok click for output operation form
        /// </summary>
        /// <param name="sender">parameter in</param>
        /// <param name="e">event parameter in</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void ButtonOkClick(object sender, EventArgs e)
        {
            // Clear any earlier error so a corrected entry does not keep the old marker.
            this.errorProvider1.Clear();
            // Only an empty code is rejected here; any other text is sent as typed.
            if (string.IsNullOrEmpty(this.textBoxAccessCode.Text))
            {
                this.errorProvider1.SetError(this.textBoxAccessCode, Resources.OutputAccessCodeErrorText);
                // Returning keeps the dialog open so the operator can enter the code and press OK
                // again.
                return;
            }

            // A single output from the other constructor takes precedence; the id list is only
            // read when no single output was given.
            if (this._output is object)
            {
                if (this._active)
                {
                        // The group number comes from the partition and the output type from the
                        // output's own ITV2OutputType field; Convert.ToInt32 turns a null field
                        // into 0.
                        var eventArgument = new ActivateOutputEventArgs(null, this._output.ObjectID, Convert.ToInt32(this._partition["GroupNumber"]), Convert.ToInt32(this._output["ITV2OutputType"]), this.textBoxAccessCode.Text);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", this._output, eventArgument, true);
                    }
                else
                {
                        var eventArgument = new DeactivateOutputEventArgs(null, this._output.ObjectID, Convert.ToInt32(this._partition["GroupNumber"]), Convert.ToInt32(this._output["ITV2OutputType"]), this.textBoxAccessCode.Text);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", this._output, eventArgument, true);
                }
            }
            else if (this.outputIds.Count > 0)
            {
                this.RegisterObjectKeyClientCallback();

                // multiple selection
                foreach (int i in this.outputIds)
                {
                    // Ids that do not resolve to an output are skipped without notice, and the
                    // remaining outputs are still sent.
                    Itv2CCureOutput outputObj = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureOutput), i) as Itv2CCureOutput;
                    if (this._active)
                    {
                        if (outputObj is object)
                        {
                            var eventArgument = new ActivateOutputEventArgs(null, outputObj.ObjectID, Convert.ToInt32(this._partition["GroupNumber"]), Convert.ToInt32(outputObj["ITV2OutputType"]), this.textBoxAccessCode.Text);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", outputObj, eventArgument, true);
                        }
                    }
                    else
                    {
                        if (outputObj is object)
                        {
                            var eventArgument = new DeactivateOutputEventArgs(null, outputObj.ObjectID, Convert.ToInt32(this._partition["GroupNumber"]), Convert.ToInt32(outputObj["ITV2OutputType"]), this.textBoxAccessCode.Text);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", outputObj, eventArgument, true);
                        }
                    }
                }
            }

            // The form closes once the requests are sent, whatever their outcome.
            this.Close();
            this.UnRegisterObjectKeyClientCallback();
        }

        /// <summary>
        /// Button cancel click for output operation form
        /// </summary>
        /// <param name="sender">parameter in</param>
        /// <param name="e">event parameter in</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void ButtonCancelClick(object sender, EventArgs e)
        {
            this.UnRegisterObjectKeyClientCallback();
            this.Close();
        }
    }
}
