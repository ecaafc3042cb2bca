/*
 * Edits the landing matrix of a global landing matrix object as a list of 255 floor rows with
 * checkboxes. _landingMatrix holds one byte per floor, where bits 0 and 1 are destination front
 * and rear and bits 3 and 4 are source front and rear. On its first Loaded event the control takes
 * its object from DataObject, loads the bytes from a fresh server copy or from the object itself,
 * and builds Floors rows whose flags are read from those bits. Checkbox clicks set or clear single
 * bits. SaveReceiver, called from Edit's save validation, writes the buffer back into the object
 * and rejects a name that is already in use.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.ComponentModel;
using Core = LanneDex.CrossFire.Common.Core;
namespace BRAVEBEX.Enterprise.Elevator.Veldadex.GlmAddin
{
    /// <summary>
    /// Interaction logic for GlobalLandingMatrix.xaml
    /// </summary>
    public partial class GlobalLandingMatrix : UserControlBase, INotifyPropertyChanged
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GlobalLandingMatrix), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GlobalLandingMatrix), new UIPropertyMetadata(true));
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GlobalLandingMatrix), new UIPropertyMetadata(JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DefaultLandingMartix")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(Object), typeof(GlobalLandingMatrix));
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Object being edited; it is taken from DataObject on load and again in SaveReceiver, so
        /// it stays null until one of those runs.
        /// </summary>
        private GlobalLandingMatrixLite _globalLandingMatrixLite;
        /// <summary>
        /// Working copy of the matrix, indexed by floor number minus one. Example: a byte of 0x19
        /// (16 + 8 + 1) means source rear, source front and destination front are set for that
        /// floor.
        /// </summary>
        private byte[] _landingMatrix = new byte[255];

        // Landing Matrix Grid Row Structure
        public struct MyData
        {
            public string Floor { get; set; }
            public string DestinationFront { get; set; }
            public string DestinationRear { get; set; }
        }
        public GlobalLandingMatrix(bool expanded)
        {
            InitializeComponent();
            Loaded += ReceiverGeneralEditor_Loaded;
            // Runs after InitializeComponent, so the value is stored on the fully built control.
            InitiallyExpanded = expanded;
        }
        // Add Tasks to the ObservableCollection
        public ObservableCollection<Floors> CreateTasks()
        {
            ObservableCollection<Floors> floors = new ObservableCollection<Floors>();

            // The row count of 255 matches the buffer length that SetLandingMatrixValues pads to,
            // so each row has a byte to read.
            for (int floorNumber = 0; floorNumber < 255; floorNumber++)
            {
                // Labels are one-based, so index 0 becomes "1F" and "1R". CheckBox_Click later
                // parses these same strings back into floor numbers.
                string strFrontColumnContent = (floorNumber + 1) + "F";
                string strRearColumnContent = (floorNumber + 1) + "R";
                floors.Add(new Floors(strFrontColumnContent, strRearColumnContent, strFrontColumnContent, strRearColumnContent));
                // Each flag is read from the bit chosen by the row's column key and side. For
                // example, row 0's SrChecked tests bit 4 of _landingMatrix[0].
                floors[floorNumber].SfChecked = GetLandingMatrix(floorNumber + 1, false, floors[floorNumber].Source);
                floors[floorNumber].SrChecked = GetLandingMatrix(floorNumber + 1, true, floors[floorNumber].Source);
                floors[floorNumber].DfChecked = GetLandingMatrix(floorNumber + 1, false, floors[floorNumber].Destination);
                floors[floorNumber].DrChecked = GetLandingMatrix(floorNumber + 1, true, floors[floorNumber].Destination);
            }
            return floors;
        }
        // Create and Populate data grid
        private void CreateDataGrid()
        {
            // The buffer has to be loaded before CreateTasks runs, because CreateTasks reads the
            // row flags from it.
            SetLandingMatrixValues();
            try
            {
                ObservableCollection<Floors> floors = CreateTasks();
                // Replacing ItemsSource shows all 255 rows at once. No rows are kept from any
                // earlier list.
                listView2.ItemsSource = floors;
            }
            catch (Exception exc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception:  CreateDataGrid().  Exception Details: {0}", exc.Message);
            }
        }
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox currentCheckBox = sender as CheckBox;
            if (currentCheckBox != null)
            {
                // The content is expected to look like the labels built in CreateTasks, such as
                // "12F", with the floor number followed by F or R.
                string floorLabel = currentCheckBox.Content.ToString();

                if (Convert.ToBoolean(currentCheckBox.IsChecked))
                {
                    // Removing the letter leaves the one-based floor number: "12F" gives 12 and
                    // the front bit, and "12R" gives 12 and the rear bit. The Tag string chooses
                    // the column, and only "S" or "D" change anything.
                    if ((floorLabel).Contains('F'))
                    {
                        SetLandingMatrix(Convert.ToInt32(floorLabel.Replace("F", "")), false, currentCheckBox.Tag.ToString());
                    }
                    else if ((floorLabel).Contains('R'))
                    {
                        SetLandingMatrix(Convert.ToInt32(floorLabel.Replace("R", "")), true, currentCheckBox.Tag.ToString());
                    }
                }
                else
                {
                    if ((floorLabel).Contains('F'))
                    {
                        ResetLandingMatrix(Convert.ToInt32(floorLabel.Replace("F", "")), false, currentCheckBox.Tag.ToString());
                    }
                    else if ((floorLabel).Contains('R'))
                    {
                        ResetLandingMatrix(Convert.ToInt32(floorLabel.Replace("R", "")), true, currentCheckBox.Tag.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Tests one bit of the floor's byte and reports whether it is set. A floor outside 1 to
        /// 255 throws inside the try block, so the method returns false instead of failing.
        /// </summary>
        private bool GetLandingMatrix(int floorNumber, bool isRear, string strColumnIndex)
        {
            try
            {
                if (strColumnIndex.Equals("D"))
                {
                    // For the destination column, front uses bit 0 (mask 1) and rear uses bit 1
                    // (mask 2).
                    return (_landingMatrix[floorNumber - 1] & (1 << (isRear ? 1 : 0))) != 0;
                }
                else if (strColumnIndex.Equals("S"))
                {
                    // For the source column, front uses bit 3 (mask 8) and rear uses bit 4 (mask
                    // 16). Example: 0x18 reads as both source flags set.
                    return (_landingMatrix[floorNumber - 1] & (1 << (isRear ? 4 : 3))) != 0;
                }
                else
                {
                    // Any column key other than "D" or "S" reads as unchecked.
                    return false;
                }
            }
            catch (Exception exc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.GetLandingMatrix().  Exception Details: {0}", exc.Message);
                return false;
            }
        }
        /// <summary>
        /// ORs the selected bit into the floor's byte and leaves the other bits as they are.
        /// Setting a bit that is already set changes nothing, and an out-of-range floor is caught
        /// and ignored.
        /// </summary>
        private void SetLandingMatrix(int floorNumber, bool isRear, string strColumnIndex)
        {
            try
            {
                if (strColumnIndex.Equals("D"))
                {
                    _landingMatrix[floorNumber - 1] = (byte)(_landingMatrix[floorNumber - 1] | (1 << (isRear ? 1 : 0)));
                }
                else if (strColumnIndex.Equals("S"))
                {
                    // Example: a floor byte of 0x01 with source rear set becomes 0x01 | 0x10 =
                    // 0x11.
                    _landingMatrix[floorNumber - 1] = (byte)(_landingMatrix[floorNumber - 1] | (1 << (isRear ? 4 : 3)));
                }
            }
            catch (Exception exc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.SetLandingMatrix().  Exception Details: {0}", exc.Message);
            }
        }
        /// <summary>
        /// Clears only the selected bit. This is the reverse of SetLandingMatrix, with the same
        /// column keys and the same handling of an out-of-range floor.
        /// </summary>
        private void ResetLandingMatrix(int floorNumber, bool isRear, string strColumnIndex)
        {
            try
            {
                if (strColumnIndex.Equals("D"))
                {
                    // The mask is inverted and then cast to byte, so only the chosen bit is
                    // cleared. Example: 0x03 with destination rear cleared becomes 0x03 & 0xFD =
                    // 0x01.
                    _landingMatrix[floorNumber - 1] &= (byte)~(1 << (isRear ? 1 : 0));
                }
                else if (strColumnIndex.Equals("S"))
                {
                    _landingMatrix[floorNumber - 1] &= (byte)~(1 << (isRear ? 4 : 3));
                }
            }
            catch (Exception exc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.ResetLandingMatrix().  Exception Details: {0}", exc.Message);
            }
        }
        /// <summary>
        /// Fills _landingMatrix from the edited object. If _globalLandingMatrixLite is still null,
        /// the exception is caught and the buffer is left as it was.
        /// </summary>
        private void SetLandingMatrixValues()
        {
            try
            {
                if (_globalLandingMatrixLite.LandingMatrixValues != null)
                {
                    // Loads the stored object again by its GUID, so the grid shows the saved
                    // matrix rather than a copy that may be stale.
                    var tmpGlobalLandingMatrixLite = GuiStaticLibrary.GetCoreDSO("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexEsGlobalLandingMatrix",
                                                              _globalLandingMatrixLite.GUID) as GlobalLandingMatrixLite;
                    if (tmpGlobalLandingMatrixLite != null)
                    {
                        // From here on the buffer is the object's own array. If the value is not a
                        // byte array, the cast throws and the general catch leaves the old buffer
                        // in place.
                        _landingMatrix = (byte[])tmpGlobalLandingMatrixLite.LandingMatrixValues;
                    }
                    else
                    {
                        // This is the fallback when the object could not be loaded again: the
                        // values already held by the local object are used.
                        _landingMatrix = (byte[])_globalLandingMatrixLite.LandingMatrixValues;
                    }

                    // A shorter array is padded with zero bytes, so floors past the stored length
                    // read as unchecked. A longer array is kept as it is, and CreateTasks reads
                    // only its first 255 bytes.
                    if (_landingMatrix.Length < 255)
                        Array.Resize(ref _landingMatrix, 255);
                }
                else
                {
                    // Without stored values, every floor in the 255-byte buffer is cleared to
                    // zero.
                    for (int floorNumber = 0; floorNumber < 255; floorNumber++)
                    {
                        _landingMatrix[floorNumber] = 0x00;
                    }
                }
            }
            catch (DataServiceException dsExc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dsExc.Message);
                // Data service errors are passed on to the caller. All other exceptions are caught
                // below and do not stop the grid from being built.
                throw dsExc;
            }
            catch (Exception exc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exc.Message);
            }
        }
        /// <summary>
        /// Returns false, after showing a message box, when another object of this type already has
        /// the edited name. It also returns false if the lookup throws.
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                // A new object is always checked. If Name is also among its changed properties,
                // the same query runs a second time below.
                if (dso.State == ObjectState.New)
                {
                    object[] arguments = { _globalLandingMatrixLite.Name };
                    Core.CollectionCriteria cc = new Core.CollectionCriteria();
                    cc.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GlobalLandingMatrixLite));
                    cc.WhereClause = "Name = ?";
                    cc.Arguments = arguments;
                    // Requests page 1 with the largest possible page size, so every object with
                    // that name is asked for in a single page.
                    cc.PageSize = Int32.MaxValue;
                    cc.PageNumber = 1;
                    cc.RemoteProxyOption = Core.RemoteProxyOption.DisableProxy;
                    var sameNameDsos = ClientServerConnection.Instance.FindObservableCollection(cc, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    if ((sameNameDsos != null) && (sameNameDsos.Count > 0))
                    {
                        GuiStaticLibrary.DisplayMessageBox(JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("VeldadexGLMAddin_NameNotUnique"),
                            JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }

                // An existing object is checked only when its Name property has changed.
                foreach (var t in changedProps)
                {
                    if (t == "Name")
                    {
                        object[] arguments = { _globalLandingMatrixLite.Name };
                        Core.CollectionCriteria cc = new Core.CollectionCriteria();
                        cc.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GlobalLandingMatrixLite));
                        cc.WhereClause = "Name = ?";
                        cc.Arguments = arguments;
                        cc.PageSize = Int32.MaxValue;
                        cc.PageNumber = 1;
                        cc.RemoteProxyOption = Core.RemoteProxyOption.DisableProxy;
                        var sameNameDsos = ClientServerConnection.Instance.FindObservableCollection(cc, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        if ((sameNameDsos != null) && (sameNameDsos.Count > 0))
                        {
                            GuiStaticLibrary.DisplayMessageBox(JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("VeldadexGLMAddin_NameNotUnique"),
                                JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", exc.Message);
                return false;
            }
        }
        #region Save methods
        /// <summary>
        /// Copies the edited bits into the object and then checks the name. A false result,
        /// including one caused by any exception, tells Edit's ValidateCoreDSO handler that
        /// validation failed.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                // DataObject is read again here, so the latest bound object receives the bits.
                _globalLandingMatrixLite = DataObject as GlobalLandingMatrixLite;

                if (_globalLandingMatrixLite != null)
                {
                    foreach (var t in dso.ChangedProperties)
                    {
                        if (t == "LandingMatrixValues") break;
                    }

                    // Assigns the working buffer, so any clicks made since load are included in
                    // what is saved.
                    _globalLandingMatrixLite.LandingMatrixValues = _landingMatrix;
                }

                // The name check runs after the bits are written, so the object holds the new
                // matrix even when the name is rejected.
                if (dso != null && !ValidateName(dso, dso.ChangedProperties))
                    return false;

                return true;
            }
            catch (Exception exc)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", exc.Message);
                return false;
            }
        }

        public void SaveDone()
        {
        }
        #endregion

        /// <summary>
        /// Blocks any text input that contains a character other than a digit. Example: typing "7"
        /// passes, while "7a" is marked handled and is dropped. Empty text passes.
        /// </summary>
        private void TextBoxInputPreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            foreach (var c in e.Text.Where(c => !Char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }
        #region Method Overrides
        /// <summary>
        /// Method called after Add-In has been initialized. The method is called by Telerik after the Add-In is activated.  This method should call
        /// Container's methods to inform clients of the methods and events being published.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Method called to clean up the Add-Ins own data (to prepare for garbage collection, close forms etc.).  If your Add-In is 'monitoring'
        /// other Add-Ins, such as registering for events from another Add-In, this method should have code to do a clean unregister of those events
        /// and whatever else is need to be done.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Method called when an Add-In is initializing: this happens just after the Add-In is loaded.  This Add-in is used by other added to support
        /// clean communication in the tab control, Method Group control etc. The interface (IAppServices) is the facade class of all framework as per the
        /// IoC design pattern that is used in the overall framework.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion Method Overrides


        #region Methods
        /// <summary>
        /// Relies on DataObject having been set before the control loads, because a null value
        /// leaves _globalLandingMatrixLite null.
        /// </summary>
        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            _globalLandingMatrixLite = DataObject as GlobalLandingMatrixLite;
            DataContext = _globalLandingMatrixLite;
            // Unsubscribing means the grid is built only once, even if the control is loaded again
            // later.
            Loaded -= ReceiverGeneralEditor_Loaded;
            CreateDataGrid();
        }
        #endregion // Methods

        #region Property Getters & Setters

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a listener is attached. The DataObject setter calls
        /// this after storing the new value.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion Property Getters & Setters
    }
}
