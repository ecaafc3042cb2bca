/*
 * Dialog that switches one or more ITV2 outputs on or off after the user enters an access code.
 * The constructor takes the outputs and a flag that chooses activation or deactivation. OK
 * validates the code, then for each output looks up the partition with group number 1 and sends an
 * activate or deactivate event through the client interface engine's Notify request before
 * closing. Cancel closes without sending anything.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using System.Globalization;
using IntrusionLiteObjects;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;

namespace IntrusionOutputAddin
{
    /// <summary>
    /// Interaction logic for Operation Form
    /// </summary>
    public partial class OutputOperationForm
    {

        
        #region private variables
        private readonly DataServiceObject _dscOutput;
        /// <summary>
        /// Outputs to act on; only the parameterized constructor sets this list.
        /// </summary>
        private readonly List<CoreDSO> _dscOutputs;
        /// <summary>
        /// True sends activate events and false sends deactivate events; the value is fixed for the
        /// life of the dialog.
        /// </summary>
        private readonly bool _active;
        #endregion
        
        #region Constructor

        /// <summary>
        /// Initializes the output operation form.
        /// </summary>
        public OutputOperationForm()
        {
            // This constructor leaves the output list null and the activation flag false.
            InitializeComponent();
        }

        /// <summary>
        /// Parameterized constructor of Output operation form.
        /// </summary>
        /// <param name="dscOutputsList"></param>
        /// <param name="value"></param>
        public OutputOperationForm(List<CoreDSO> dscOutputsList, bool value)
        {
            InitializeComponent();
            _dscOutputs = dscOutputsList;
            _active = value;
            Loaded += OutputOperationFormLoaded;
        }

        #endregion

        #region private method

        /// <summary>
        /// On Loaded method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputOperationFormLoaded(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// This event gets raised in case of Ok Clicked and 
        /// active / inactive the output according to the value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // An empty code shows an error and returns, leaving the dialog open so the user can
            // try again.
            if(String.IsNullOrEmpty(passwordBoxAccessCode.Password))
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DalroMexOutputAccessCodeRequired"), ManagedResources.FindResourceString("DalroMexPartitionMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            foreach (var selectedDsc in _dscOutputs)
            {
                // Null entries, and entries whose ToDataServiceObject returns null, are skipped.
                if (selectedDsc != null)
                {
                    var outputDso = selectedDsc.ToDataServiceObject();
                    if (outputDso != null)
                    {
                        string whereClause = null;
                        object[] arguments = new object[0];

                        // The partition is chosen by the fixed group number 1 and is queried again
                        // for each output with the same criteria.
                        whereClause = "GroupNumber = ? ";
                        arguments = new object[] { 1 };


                        var groupFilter = new CollectionCriteria
                        {
                            TypeFullName = new Itv2PartitionLite().DsoType,
                            WhereClause = whereClause,
                            Arguments = arguments,
                            PageSize = Int32.MaxValue,
                            PageNumber = 1,
                            RemoteProxyOption = RemoteProxyOption.Browse
                        };

                        var groups =
                            ClientServerConnection.Instance.FindObservableCollection(groupFilter, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                        // If the partition query returns no collection or an empty one, this output
                        // is skipped without a message.
                        if (groups != null && groups.Count > 0)
                        {
                            // Only the first partition returned is used; its GroupNumber goes into
                            // the event.
                            var groupDso = groups[0];

                            if (_active)
                            {

                                // The event carries the output's ObjectID, the partition's group
                                // number, the output type as an integer and the trimmed access
                                // code; its first argument is passed as null.
                                var eventArgs = new ActivateOutputEventArgs
                                                    (
                                                        null,
                                                        Convert.ToInt32(outputDso["ObjectID"]),
                                                        Convert.ToInt32(groupDso["GroupNumber"]),
                                                        Convert.ToInt32(outputDso["ITV2OutputType"]),
                                                        passwordBoxAccessCode.Password.Trim()
                                                    );

                                // Notify receives the original CoreDSO, the event arguments and
                                // true; the deactivate branch below sends the same shape with
                                // DeactivateOutputEventArgs.
                                ClientServerConnection.Instance.ServiceRequest
                                    (
                                        typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { selectedDsc, eventArgs, true }
                                    );
                            }
                            else
                            {

                                var eventArgs = new DeactivateOutputEventArgs
                                                    (
                                                        null,
                                                        Convert.ToInt32(outputDso["ObjectID"]),
                                                        Convert.ToInt32(groupDso["GroupNumber"]),
                                                        Convert.ToInt32(outputDso["ITV2OutputType"]),
                                                        passwordBoxAccessCode.Password.Trim()
                                                    );

                                ClientServerConnection.Instance.ServiceRequest
                                    (
                                        typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { selectedDsc, eventArgs, true }
                                    );
                            }
                        }
                    }
                }
            }
            // Closes after the loop whether or not any request was sent, including when the list
            // is empty.
            Close();
        }

        /// <summary>
        /// This event gets raised in case of Cancel Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            // Closes without sending any request.
            Close();
        }
        #endregion
    }
}
