/*
 * A dialog that activates or deactivates one output of a partition's device. The constructor fixes
 * the partition and the direction, and registers for activate and deactivate notifications on the
 * partition's object key. On load the dialog lists the names of that device's outputs whose
 * ActiveStatus fits the direction. OK requires a numeric access code and a selected name, looks
 * the output up again by name and device, sends a matching request through the client interface
 * engine's Notify service, and closes.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Itv2OutputLite = IntrusionLiteObjects.Itv2OutputLite;
using OutputActivateEventArgs = BRAVEBEX.Enterprise.Common.IntrusionEventArgs.OutputActivateEventArgs;
using OutputDeactivateEventArgs = BRAVEBEX.Enterprise.Common.IntrusionEventArgs.OutputDeactivateEventArgs;
namespace PartitionAddin
{
    /// <summary>
    /// Interaction logic for OutputOperationForm.xaml
    /// </summary>
    public partial class OutputOperationForm : Window
    {
        #region Fields



        /// <summary>
        /// Supplies DeviceID for both queries, GroupNumber for the request and ObjectKey for the
        /// callbacks.
        /// </summary>
        private readonly DataServiceObject dscPartition;
        /// <summary>
        /// True makes the form activate and false makes it deactivate. It chooses both the status
        /// filter and the event-args type.
        /// </summary>
        private readonly Boolean active;
        private ObservableDSOCollection outputCollections;
        #endregion Fields

        /// <summary>
        /// Leaves the partition null, registers no callbacks and attaches no Loaded handler, so no
        /// outputs are ever listed.
        /// </summary>
        public OutputOperationForm()
        {
            this.InitializeComponent();
        }

        #region Constructors

        /// <summary>
        /// The callbacks are registered at construction, before the window loads.
        /// </summary>
        public OutputOperationForm(DataServiceObject dscPartition, bool value)
        {
            this.InitializeComponent();
            this.dscPartition = dscPartition;
            this.active = value;
            RegisterObjectKeyClientCallback();
            this.Loaded += this.OutputOperationFormLoaded;
        }

        private void OutputOperationFormLoaded(object sender, RoutedEventArgs e)
        {
            string statusToFilterBy = null;
            var arguments = new object[] { };

            // When active, outputs with ActiveStatus 2 or 0 are listed; otherwise those with 1 or
            // 0. The else-if covers every false case, so one filter always applies.
            if (active)
            {//  Active
                statusToFilterBy = "DeviceID = ? and (ActiveStatus = ? or ActiveStatus = ?)";
                arguments = new object[] { this.dscPartition["DeviceID"], 2, 0 };
            }
            else if (!active)
            {
                statusToFilterBy = "DeviceID = ? and (ActiveStatus = ? or ActiveStatus = ?)";
                arguments = new object[] { this.dscPartition["DeviceID"], 1, 0 };
            }

            // A PageSize of Int32.MaxValue with PageNumber 1 loads every matching output in a
            // single page.
            var criteria = new CollectionCriteria
            {
                TypeFullName = new Itv2OutputLite().DsoType,
                WhereClause = statusToFilterBy,
                Arguments = arguments,
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Default
            };
            this.outputCollections = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

            var result = this.outputCollections;
            // If the call returns null or another collection type, the as cast gives null and the
            // list box stays empty.
            if (result != null)
            {
                // The list holds names only, so the later selection is a name string. The output
                // object is therefore found again by Name and DeviceID.
                var nameList = result.Select(obj => (string)obj["Name"]).ToList();
                this.listBoxOutputs.ItemsSource = nameList;
            }
        }

        #endregion Constructors

        #region eventRegistration

        /// <summary>
        /// Both event types go to the same handler and are keyed on the partition's object key.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(OutputActivateEventArgs),
                this.dscPartition.ObjectKey,
                OutputActionOccured, NotificationReturn.None);

            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(OutputDeactivateEventArgs),
                this.dscPartition.ObjectKey,
                OutputActionOccured, NotificationReturn.None);
        }

        /// <summary>
        /// Unregisters by event type and handler; it is called from the cancel handler.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(OutputActivateEventArgs), OutputActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(OutputDeactivateEventArgs), OutputActionOccured);
        }

        private void OutputActionOccured(object sender, EventArgs e)
        {
        }
        #endregion eventRegistration

        #region EventHandlers

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            var outputsListBox = this.listBoxOutputs;

            int accessCode;
            // The password must be non-empty and parse as an int after trimming: " 42 " passes and
            // "4a" fails.
            if (string.IsNullOrEmpty(passwordBoxAccessCode.Password) || !int.TryParse(passwordBoxAccessCode.Password.Trim(), out accessCode))
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DalroMexOutputAccessCodeRequired"),
                    ManagedResources.FindResourceString("DalroMexPartitionMessageBoxCaption"),
                    MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            if (outputsListBox.SelectedItem == null)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DalroMexOutputListSelectionRequired"),
                    ManagedResources.FindResourceString("DalroMexPartitionMessageBoxCaption"),
                    MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            if (outputsListBox != null)
            {
                var listbox = outputsListBox;
                if (listbox.SelectedItem != null)
                {
                    var selected = listbox.SelectedItem;

                    // If no output matches the name and device, the cast gives null and no request
                    // is sent.
                    var itv2OutputObject =
                     ClientServerConnection.Instance.FindCoreDSO(new Itv2OutputLite().DsoType, "Name = ? and DeviceID = ?",
                         new object[] { selected, this.dscPartition["DeviceID"] }, false) as CoreDSO;

                    if (selected != null && itv2OutputObject != null)
                    {
                        var output = itv2OutputObject.ToDataServiceObject();

                        if (output != null)
                        {
                            if (this.active)
                            {
                                // The trimmed code parsed above is sent as a number, so leading
                                // zeros are dropped: "0123" becomes 123.
                                var activateArgs = new OutputActivateEventArgs(null, Convert.ToInt32(output["ObjectID"]),
                                    Convert.ToInt32(output["OutputNumber"]), Convert.ToInt32(this.dscPartition["GroupNumber"]), accessCode);

                                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName,
                                        "Notify", new object[] { itv2OutputObject, activateArgs, true });
                            }
                            else
                            {
                                var deactivateArgs = new OutputDeactivateEventArgs(null, Convert.ToInt32(output["ObjectID"]),
                                    Convert.ToInt32(output["OutputNumber"]), Convert.ToInt32(this.dscPartition["GroupNumber"]), accessCode);

                                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName,
                                   "Notify", new object[] { itv2OutputObject, deactivateArgs, true });
                            }
                        }
                    }
                }
            }

            // Reached on every path past the two input checks, so the form closes whether or not a
            // request was sent.
            this.Close();
        }

        /// <summary>
        /// Removes both callbacks before closing.
        /// </summary>
        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            UnRegisterObjectKeyClientCallback();
            this.Close();
        }
        #endregion EventHandlers
    }
}
