using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopClearanceAddin
{
    /// <summary>
    /// Interaction logic for DopClearanceDetails.xaml
    /// </summary>
    public partial class DopClearanceDetails : UserControlBase, INotifyPropertyChanged
    {
        #region Dependency Properties
        /// <summary>
        /// Property that determines whether the expander is expanded or not.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
            typeof(bool), typeof(DopClearanceDetails),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Property that determines whether the header (expander) is displayed or not
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool),
            typeof(DopClearanceDetails), new UIPropertyMetadata(true));

        /// <summary>
        /// Property that edits the name of the header
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
            typeof(object), typeof(DopClearanceDetails), new UIPropertyMetadata(ManagedResources.FindResourceString("EDopClearanceDetails")));

        /// <summary>
        /// Property that sets the data object for the control
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(DopClearanceDetails));
        #endregion

        #region private members
        private DopClearanceLandingMatrixLite _dopClearanceLandingMatrixLite;
        /// <summary>
        /// Holds the chosen side until save, because HomeFloorSide is non-nullable and is only
        /// written once validation has passed. If no radio is ever checked, it keeps FloorSide's
        /// default value.
        /// </summary>
        private FloorSide selectedSide;
        #endregion

        #region Constructor
        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="expanded">Whether the addin is expanded, false by default, true when used from context menu</param>
        public DopClearanceDetails(bool expanded)
        {
            InitializeComponent();
            // DataObject is assigned after construction, so reading it is deferred until Loaded.
            Loaded += ReceiverGeneralEditor_Loaded;
            InitiallyExpanded = expanded;
        }
        #endregion

        private bool ValidateClearance()
        {
            // Zero means no clearance. RemoveClearance writes 0, and a failed ID parse also leaves
            // 0, so both are rejected here.
            if (_dopClearanceLandingMatrixLite.ClearanceIndex > 0)
                return true;

            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DopClmAddin_ClearanceEmpty"),
                ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
            return false;
        }

        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                #region Check For Unique Name

                #region New

                // A new object is always checked against every stored name. Any match, even one,
                // blocks the save.
                if (dso.State == ObjectState.Added)
                {
                    object[] args = { _dopClearanceLandingMatrixLite.Name };
                    var collectionCriteria = new CollectionCriteria { TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(DopClearanceLandingMatrixLite)),
                        WhereClause = "Name = ?",
                        Arguments = args,
                        PageSize = Int32.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = RemoteProxyOption.Enabled };
                    var result = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                    if (result != null && result.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DopClmAddin_NameNotUnique"),
                            ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }

                #endregion
                #region Existing

                // An existing object is only queried when Name is among its changed properties, so
                // renaming to an unchanged name costs nothing. An added object with a changed Name
                // is queried twice.
                foreach (string changedProp in changedProps)
                {
                    if (changedProp == "Name")
                    {
                        object[] args = { _dopClearanceLandingMatrixLite.Name };
                        var collectionCriteria = new CollectionCriteria { TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(DopClearanceLandingMatrixLite)),
                            WhereClause = "Name = ?",
                            Arguments = args,
                            PageSize = Int32.MaxValue,
                            PageNumber = 1,
                            RemoteProxyOption = RemoteProxyOption.Enabled };
                        var result = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        // Any row with the same name fails, including the object itself if it is
                        // already stored under that name.
                        if (result != null && result.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DopClmAddin_NameNotUnique"),
                                ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }

                #endregion
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                var s = String.Format(CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", ex.Message);
                // Any lookup failure is treated as not unique, which blocks the save.
                return false;
            }
        }

        /// <summary>
        /// Packs a "high:low" string into a short. Each part must parse as a byte (0–255), and
        /// there must be at least two parts, or it throws. BitConverter reads the array in machine
        /// byte order, little-endian on x86, so "1:2" gives bytes {2, 1} = 0x0102 = 258.
        /// </summary>
        private short SetKioskID(string kioskId)
        {
            var formattedId = kioskId.Split(':');
            var bytes = new byte[2];
            for (var i = 0; i < 2; i++)
            {
                // The index is reversed so the first part lands in bytes[1], the high byte on a
                // little-endian machine.
                bytes[i] = byte.Parse(formattedId[1 - i]);
            }
            return BitConverter.ToInt16(bytes, 0);
        }

        public bool Validate(CoreDSO dso)
        {
            try
            {
                #region Validate Clearance

                // Clearance is checked first, so a missing clearance is reported without a server
                // round trip for the name lookup.
                if (!ValidateClearance())
                    return false;

                #endregion
                #region Validate Name

                // A null dso skips the name check entirely, and only the clearance is enforced.
                if (dso != null && !ValidateName(dso, dso.ChangedProperties))
                    return false;

                #endregion

                return true;
            }
            catch (Exception ex)
            {
                var s = String.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message);
                return false;
            }
        }

        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                #region Validate Clearance

                if (!ValidateClearance())
                    return false;

                #endregion
                #region Validate Name

                // Same order as Validate: clearance first, then name. Save returns false on the
                // first failure.
                if (dso != null && !ValidateName(dso, dso.ChangedProperties))
                    return false;

                #endregion

                //Non-nullable value can't be assigned, so assigned here instead.
                _dopClearanceLandingMatrixLite = DataObject as DopClearanceLandingMatrixLite;
                // The staged side is applied only after both checks succeed, so a rejected save
                // leaves HomeFloorSide untouched.
                if(_dopClearanceLandingMatrixLite != null) _dopClearanceLandingMatrixLite.HomeFloorSide = selectedSide;

                return true;
            }
            catch (Exception ex)
            {
                var s = String.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message);
                return false;
            }

        }

        public void SaveDone() { }

        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // If any character in the typed text is not a digit, the whole input is rejected.
            // Empty text passes.
            foreach (char i in e.Text.Where(c => !char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }

        #region Override Methods

        /// <summary>
        /// Called by the framework so addins can publish events and methods to be shared with other addins
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Called by the framework to shutdown the addin.  
        /// The base class will call Dispose() on the UserControl if it implements IDisposable.  Override this to tear down resources, close files, etc
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Called by the framework to initialize the addin.
        /// </summary>
        /// <param name="appServices">Application services to which this addin may subscribe</param>
        /// <param name="uniqueInstance">A unique string defining this instance of the addin. Normally, from the config file, this is an empty string.</param>
        /// <param name="optionalArgs">Optional arguments to initialize the instance of the addin. Typically used when you need to initialize an editor with something besides the default.</param>
        /// <remarks>Normally, you do not subscribe to the Unified Hosts OnCreateDataObject event here. Since this addin will be created inside other addins after the 
        /// edit object has already been created, it is generally too late to respond to that event.</remarks>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        #endregion

        #region Events

        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            _dopClearanceLandingMatrixLite = DataObject as DopClearanceLandingMatrixLite;
            DataContext = _dopClearanceLandingMatrixLite;
            // Runs only once. WPF raises Loaded again whenever the control is re-added to the
            // visual tree, and that would rebind and reset the radios.
            Loaded -= ReceiverGeneralEditor_Loaded;

            if (_dopClearanceLandingMatrixLite != null && _dopClearanceLandingMatrixLite.HomeFloorSide == FloorSide.FRONT)
            {
                // Setting IsChecked raises the Checked handler, which copies the stored side into
                // selectedSide. An untouched save therefore keeps the loaded value.
                rdFront.IsChecked = true;
            }
            else if (_dopClearanceLandingMatrixLite != null && _dopClearanceLandingMatrixLite.HomeFloorSide == FloorSide.REAR)
            {
                rdRear.IsChecked = true;
            }
        }
        #endregion

        #region Properties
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

        public object HeaderTitle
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
                // Raised here because WPF bindings and SetValue calls from elsewhere bypass this
                // CLR setter. Only assignments through the property notify listeners.
                OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        
        #region Clearance Button Methods

        /// <summary>
        /// Opens "Select Clearance" window and sets selected Clearance to the clearance box in Dop addin.
        /// </summary>
        private void AddClearanceName(object sender, RoutedEventArgs e)
        {
            var selectedObject = new ObjectSelectorWindow(new[] { typeof(ClearanceBaseLite) }, true);

            selectedObject.ObjectSelectionMode = SelectionMode.Single;

            if (selectedObject.ShowDialog() == true)
            {
                if (selectedObject.SelectedObjectList.Count > 0)
                {
                    var objList = selectedObject.SelectedObjectList[0] as CoreDSO;

                    // Ignored when nothing is loaded yet, because the field is only set in Loaded.
                    if (objList != null && _dopClearanceLandingMatrixLite != null)
                    {
                        int id;
                        // A non-numeric ObjectID leaves id at 0, which ValidateClearance then
                        // rejects.
                        int.TryParse(objList["ObjectID"].ToString(), out id);

                        _dopClearanceLandingMatrixLite.ClearanceIndex = id;
                    }
                }
            }
        }

        /// <summary>
        /// Sets clearance box value to empty
        /// </summary>
        private void RemoveClearance(object sender, RoutedEventArgs e)
        {
            // Throws if called before Loaded has assigned the field.
            _dopClearanceLandingMatrixLite.ClearanceIndex = 0;
        }

        #endregion

        #region Radio Button Methods

        private void RdFront_OnChecked(object sender, RoutedEventArgs e)
        {
            if (rdFront.IsChecked == true)
            {
                selectedSide = FloorSide.FRONT;
                // Explicitly unchecks the other button so exactly one side is shown and selectedSide
                // matches it.
                rdRear.IsChecked = false;
            }
        }

        private void RdRear_OnChecked(object sender, RoutedEventArgs e)
        {
            if (rdRear.IsChecked == true)
            {
                selectedSide = FloorSide.REAR;
                // Mirrors RdFront_OnChecked: records Rear and clears Front.
                rdFront.IsChecked = false;
            }
        }

        #endregion
    }
}
