namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ClmAddin
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
    using static BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using JALBERIO.Unified.Client.Framework.Interfaces;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;

    using LanneDex.NextGen.Common.SecurityObjects;

    /// <summary>
    ///     Interaction logic for Decclearancedetails.xaml.
    /// </summary>
    public partial class DecClearanceDetails : UserControlBase, INotifyPropertyChanged
    {
        #region Data
       
        // Database record to create or edit
        private TelmerioEsDopClearanceLandingMatrixLite _dopClearanceLandingMatrixLite;

        // The dependency properties
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register(
            "InitiallyExpanded",
            typeof(bool),
            typeof(DecClearanceDetails),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register(
            "DisplayExpander", typeof(bool), typeof(DecClearanceDetails), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header text is looked up once, when the type is first initialized.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register(
            "HeaderTitle",
            typeof(object),
            typeof(DecClearanceDetails),
            new UIPropertyMetadata(ManagedResources.FindResourceString("OtisClmAddinDetails")));

        /// <summary>
        /// Registered without metadata, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(DecClearanceDetails));

        // Home floor side selected with the radio buttons
        private BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions.FloorSide selectedSide;

        #endregion

        #region Construction

        /// <summary>
        /// Full constructor of the control
        /// </summary>
        /// <param name="expanded">The control is initially expanded or not</param>
        public DecClearanceDetails(bool expanded)
        {
            // Must run first so that rdFront and rdRear exist before the Loaded handler uses them.
            this.InitializeComponent();

            // The handler removes itself after its first run, so reloading the control does not
            // reset the radio buttons.
            this.Loaded += new RoutedEventHandler(this.ReceiverGeneralEditor_Loaded);

            this.InitiallyExpanded = expanded;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validate name to not be the same as another receiver
        /// </summary>
        /// <param name="dso">The record to be saved</param>
        /// <param name="changedProps">The properties changed</param>
        /// <returns>True if the name is not the same as another receiver</returns>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            CollectionCriteria nameCriteria;
            ObservableDSOCollection receiverCol;

            try
            {
                // If the object is new then check if exist a other name
                if (dso.State == ObjectState.New)
                {
                    // The name is read from the field, not from dso, so the field must already
                    // hold the record being saved.
                    var args = new object[] { _dopClearanceLandingMatrixLite.Name };

                    // One page of int.MaxValue rows returns every record with this name. For a new
                    // record, any match is a duplicate.
                    nameCriteria = new CollectionCriteria
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsDopClearanceLandingMatrixLite)),
                        WhereClause = "Name = ?",
                        Arguments = args,
                        PageSize = int.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = RemoteProxyOption.ContextMenu
                    };

                    receiverCol = ClientServerConnection.Instance.FindObservableCollection(nameCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                    // A result that is not an ObservableDSOCollection comes back null here and
                    // counts as no duplicate.
                    if (receiverCol != null && receiverCol.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(
                            ManagedResources.FindResourceString("OtisClmAddin_ExistErrorMessage"),
                            ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                            MessageBoxButton.OK);

                        return false;
                    }
                }

                // If the record change then check if exist a other name
                foreach (string propertyName in changedProps)
                {
                    // An existing record is checked only when Name is among the changed
                    // properties. A changed name differs from the record's stored name, so any
                    // match is another record.
                    if (propertyName == "Name")
                    {
                        var args = new object[] { _dopClearanceLandingMatrixLite.Name };

                        nameCriteria = new CollectionCriteria
                        {
                            TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsDopClearanceLandingMatrixLite)),
                            WhereClause = "Name = ?",
                            Arguments = args,
                            PageSize = int.MaxValue,
                            PageNumber = 1,
                            RemoteProxyOption = RemoteProxyOption.ContextMenu
                        };

                        receiverCol = ClientServerConnection.Instance.FindObservableCollection(nameCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                        if (receiverCol != null && receiverCol.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(
                                ManagedResources.FindResourceString("OtisClmAddin_ExistErrorMessage"),
                                ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                                MessageBoxButton.OK);

                            return false;
                        }
                    }
                }

                // This is also reached when changedProps is empty for an existing record.
                return true;
            }
            catch (Exception exception)
            {
                string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  ValidateName().  Exception Details: {0}",
                    exception.Message);

                // Any failure during the lookup reports the name as invalid instead of allowing a
                // possible duplicate.
                return false;
            }
        }

        /// <summary>
        /// Extracts the Kiosk ID from the string
        /// </summary>
        /// <param name="kioskId">Formated string containing the kiosk ID</param>
        /// <returns>The kiosk ID</returns>
        private short SetKioskID(string kioskId)
        {
            // The string needs at least two ':'-separated fields, each a whole number from 0 to
            // 255. Any further fields are ignored.
            string[] kiosk = kioskId.Split(':');
            byte[] bytes = new byte[2];

            for (int i = 0; i < 2; i++)
            {
                // Field 1 goes into bytes[0] and field 0 into bytes[1]. On a little-endian machine
                // bytes[0] is the low byte, so "1:2" gives bytes {2, 1} and returns 0x0102 = 258.
                bytes[i] = byte.Parse(kiosk[1 - i]);
            }

            // BitConverter follows the machine's byte order, so the result above assumes
            // little-endian.
            return BitConverter.ToInt16(bytes, 0);
        }

        #endregion

        /// <summary>
        /// Save modify/new receiver
        /// </summary>
        /// <param name="dso">The record to be saved</param>
        /// <returns>Return the result</returns>
        public bool SaveReceiver(CoreDSO dso)
        {
            // This is always 32 bytes, all zero, and it is stored as LandingMatrixValues only
            // when the record has none yet.
            byte[] tempByte = new byte[32];

            try
            {
                // DataObject is read again here, so the current object is saved even if it was
                // replaced after Loaded. If it is not this record type, nothing is written and the
                // method still returns true.
                _dopClearanceLandingMatrixLite = this.DataObject as TelmerioEsDopClearanceLandingMatrixLite;
                if (_dopClearanceLandingMatrixLite != null)
                {
                    // selectedSide changes only through the radio buttons. It keeps the enum default
                    // if neither button was ever checked.
                    _dopClearanceLandingMatrixLite.HomeFloorSide = selectedSide;
                    if (_dopClearanceLandingMatrixLite.LandingMatrixValues == null)
                    {
                        _dopClearanceLandingMatrixLite.LandingMatrixValues = tempByte;
                    }
                }

                return true;
            }
            catch (Exception exception)
            {
                string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  SaveReceiver().  Exception Details: {0}",
                    exception.Message);

                return false;
            }
        }

        #region Event Handling

        /// <summary>
        /// Called when the save is done
        /// </summary>
        public void SaveDone()
        {
        }

        /// <summary>
        /// Text box preview on text input
        /// the text entered can be only numerical
        /// </summary>
        /// <param name="sender">The sender of the message</param>
        /// <param name="e">The event message</param>
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Char.IsDigit also accepts decimal digits from other scripts, not only 0-9.
            if (e.Text.Where(c => !Char.IsDigit(c)).Any())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Publish events and methods for linking with parent control
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // empty implementation
        }

        /// <summary>
        /// Close the AddIn
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Initialize the AddIn with AddInEnvironment
        /// </summary>
        /// <param name="appServices">The IAppServices interface, used for logging and other services</param>
        /// <param name="uniqueInstance">The unique instance</param>
        /// <param name="optionalArgs">The optional arguments</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Sets the data context and the home floor side radio buttons
        /// when the control is loaded.
        /// </summary>
        /// <param name="sender">Check sender.</param>
        /// <param name="e">Routed event.</param>
        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // set the context
            this._dopClearanceLandingMatrixLite = this.DataObject as TelmerioEsDopClearanceLandingMatrixLite;
            this.DataContext = this._dopClearanceLandingMatrixLite;

            // Setting IsChecked here raises the button's Checked handler, which copies the side
            // into selectedSide. A save without touching the buttons therefore keeps the stored side.
            // A side that is neither Front nor Rear leaves both buttons clear and selectedSide at its
            // default.
            if (_dopClearanceLandingMatrixLite != null && _dopClearanceLandingMatrixLite.HomeFloorSide == FloorSide.FRONT)
            {
                rdFront.IsChecked = true;
            }
            else if (_dopClearanceLandingMatrixLite != null && _dopClearanceLandingMatrixLite.HomeFloorSide == FloorSide.REAR)
            {
                rdRear.IsChecked = true;
            }

            // unsubscribe from the event
            this.Loaded -= this.ReceiverGeneralEditor_Loaded;
        }

        #endregion

        #region Dependency properties

        /// <summary>
        /// Gets or sets a value indicating whether Initially Expanded
        /// </summary>
        public bool InitiallyExpanded
        {
            get
            {
                return (bool)this.GetValue(InitiallyExpandedProperty);
            }

            set
            {
                this.SetValue(InitiallyExpandedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DisplayExpander
        /// </summary>
        public bool DisplayExpander
        {
            get
            {
                return (bool)this.GetValue(DisplayExpanderProperty);
            }

            set
            {
                this.SetValue(DisplayExpanderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Header Title.
        /// </summary>
        public object HeaderTitle
        {
            get
            {
                return this.GetValue(HeaderTitleProperty);
            }

            set
            {
                this.SetValue(HeaderTitleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Data Object.
        /// </summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }

            set
            {
                // PropertyChanged is raised only through this setter. A binding or a direct
                // SetValue on DataObjectProperty skips it.
                SetValue(DataObjectProperty, value);

                // Notify that the parameter has changed
                this.OnPropertyChanged("DataObject");
            }
        }

        #endregion Dependency Properties

        #region Member Functions

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="property">Property name.</param>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        #endregion Member functions

        #region Events

        /// <summary>
        /// Event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handler for btnAddClearanceName button
        /// </summary>
        /// <param name="sender">Window sender</param>
        /// <param name="e">Detail of event</param>
        private void AddClearanceName(object sender, RoutedEventArgs e)
        {
            var objectSelector = new ObjectSelectorWindow(
                new[] { typeof(ClearanceBaseLite) }, true)
            { ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single };

            // ShowDialog returns bool?, so a cancelled or closed dialog leaves the linked
            // clearance unchanged.
            if (objectSelector.ShowDialog() == true)
            {
                if (objectSelector.SelectedObjectList.Count > 0)
                {
                    // Single selection mode means only the first item matters. An item that is not
                    // a CoreDSO is ignored.
                    var selectedClearanceDso = objectSelector.SelectedObjectList[0] as CoreDSO;

                    if (selectedClearanceDso != null)
                        if (_dopClearanceLandingMatrixLite != null)
                        {
                            // An ObjectID that does not parse as an int stores 0, the same value
                            // RemoveClearance uses for no linked clearance.
                            _dopClearanceLandingMatrixLite.ClearanceIndex = int.TryParse((selectedClearanceDso["ObjectID"]).ToString(), out int temp)
                                ? temp
                                : 0;
                        }
                }
            }
        }

        /// <summary>
        /// Handler for btnRemoveClearance button
        /// </summary>
        /// <param name="sender">Window sender</param>
        /// <param name="e">Detail of event</param>
        private void RemoveClearance(object sender, RoutedEventArgs e)
        {
            // Zero marks the record as having no clearance linked.
            this._dopClearanceLandingMatrixLite.ClearanceIndex = 0;
        }

        /// <summary>
        /// Event happen when rd front is checked
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Detail of event</param>
        private void RdFront_OnChecked(object sender, RoutedEventArgs e)
        {
            if (this.rdFront.IsChecked == true)
            {
                this.selectedSide = FloorSide.FRONT;
                // Unchecking rdRear raises Unchecked, not Checked, so selectedSide stays Front.
                this.rdRear.IsChecked = false;
            }
        }

        /// <summary>
        /// Event happen when rd rear is checked
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Detail of event</param>
        private void RdRear_OnChecked(object sender, RoutedEventArgs e)
        {
            if (this.rdRear.IsChecked == true)
            {
                this.selectedSide = FloorSide.REAR;
                // Unchecking rdFront raises Unchecked, not Checked, so selectedSide stays Rear.
                this.rdFront.IsChecked = false;
            }
        }

        #endregion
    }
}
