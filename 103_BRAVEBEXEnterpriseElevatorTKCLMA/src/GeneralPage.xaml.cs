/*
 * Edits the general details of a clearance landing matrix (its clearance and home floor side) as a
 * WPF user control. The object to edit arrives through the DataObject dependency property. A
 * one-time Loaded handler binds that object as DataContext, fills the label texts from resources
 * and checks the radio button matching the stored side, which seeds _selectedSide. The front and
 * rear handlers keep the two buttons exclusive and track the choice, while the add and remove
 * handlers change ClearanceIndex directly. SaveDetails re-reads DataObject, validates the
 * clearance and name uniqueness, writes the chosen side and copies the object into the given DSO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.TK.CLMAddin
{
    public partial class GeneralPage : UserControlBase
    {
        /// <summary>
        /// Defaults to true in metadata, and the constructor also sets it to true as a local value.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GeneralPage),
                                                                                                    new UIPropertyMetadata(true));

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GeneralPage));

        /// <summary>
        /// The default title is looked up once, when the static fields are initialized, so it keeps
        /// the resource text found at that moment.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GeneralPage),
                                                                                              new UIPropertyMetadata(ManagedResources.FindResourceString("TKCLMAddin_Details")));

        /// <summary>
        /// Set by the Loaded handler, by SaveDetails and by the TKClearanceLandingMatrix setter; it
        /// is null whenever DataObject is not a BelreRenESClearanceLandingMatrixLite.
        /// </summary>
        private BelreRenESClearanceLandingMatrixLite _belreRenClearanceLandingMatrix;
        /// <summary>
        /// Holds the enum's default until a radio handler runs, so if the stored side is neither
        /// FRONT nor REAR and the user picks nothing, that default is what SaveDetails writes.
        /// </summary>
        private RegisterCallFloorSide _selectedSide;

        public GeneralPage()
        {
            InitializeComponent();
            InitiallyExpanded = true;
            // Reading DataObject is deferred to Loaded because the property is normally assigned
            // after construction.
            Loaded += GeneralPage_Loaded;
        }

        private void GeneralPage_Loaded(object sender, RoutedEventArgs e)
        {
            this._belreRenClearanceLandingMatrix = DataObject as BelreRenESClearanceLandingMatrixLite;
            DataContext = _belreRenClearanceLandingMatrix;
            // Unsubscribing makes the binding and button setup run only once, so a later reload
            // keeps the user's current radio choice.
            Loaded -= GeneralPage_Loaded;
            ElevatorSystem.Content = ManagedResources.FindResourceString("TKCLMAddin_ElevatorSystem");
            ClearanceName.Content = ManagedResources.FindResourceString("TKCLMAddin_ClearanceName");
            HomeFloor.Content = ManagedResources.FindResourceString("TKCLMAddin_HomeFloor");

            if (_belreRenClearanceLandingMatrix != null &&  _belreRenClearanceLandingMatrix.HomeFloorSide == RegisterCallFloorSide.FRONT)
            {
                // Setting IsChecked raises RdFront_OnChecked, which copies the stored side into
                // _selectedSide. A save without touching the buttons therefore writes back the stored
                // side.
                rdFront.IsChecked = true;
            }
            // When the stored side matches neither branch, both buttons stay unchecked.
            if (_belreRenClearanceLandingMatrix != null && _belreRenClearanceLandingMatrix.HomeFloorSide == RegisterCallFloorSide.REAR)
            {
                rdRear.IsChecked = true;
            }
        }

        public bool InitiallyExpanded
        {
            get { return (bool) GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // Only assignments through this CLR setter raise the change event; WPF bindings
                // call SetValue directly and skip it.
                OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String p)
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(p));
            }
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        public override void PublishEventsAndMethods()
        {
        }

        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Returns false and leaves the DSO untouched when DataObject has the wrong type, no
        /// clearance is chosen or the name is taken; the validators show their own message boxes.
        /// </summary>
        internal bool SaveDetails(CoreDSO dso)
        {
            // Re-read here so that a DataObject assigned after Loaded, or a value set through
            // TKClearanceLandingMatrix, is replaced by the current DataObject.
            _belreRenClearanceLandingMatrix = DataObject as BelreRenESClearanceLandingMatrixLite;
            if (_belreRenClearanceLandingMatrix == null)
            {
                return false;
            }
            Boolean clearanceValid = ValidateClearance();
            if (!clearanceValid)
            {
                return false;
            }
            if (dso != null)
            {
                Boolean nameValid = ValidateName(dso, dso.ChangedProperties);
                if (!nameValid)
                {
                    return false;
                }
            }
            // The side the user picked only reaches the stored object here, just before the copy.
            _belreRenClearanceLandingMatrix.HomeFloorSide = _selectedSide; 
            
            _belreRenClearanceLandingMatrix.CopyTo(dso);
            return true;
        }

        private bool ValidateClearance()
        {
            // Any index of zero or below counts as no clearance, which includes the 0 written by
            // RemoveClearanceName.
            if (_belreRenClearanceLandingMatrix.ClearanceIndex <= 0)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKCLMAddin_ClearanceEmpty"),
                 ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                return false;

            }
            return true;
        }

        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            // A new object is always checked, so naming a new matrix "A" while a stored one is
            // already called "A" gives a count of 1 and rejects the save.
            if (dso.State == ObjectState.New)
            {
                object[] arguments = { _belreRenClearanceLandingMatrix.Name };
                var criteria = new CollectionCriteria
                {
                    TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESClearanceLandingMatrixLite)),
                    WhereClause = "Name = ?",
                    Arguments = arguments,
                    PageSize = Int32.MaxValue,
                    PageNumber = 1,
                    RemoteProxyOption = RemoteProxyOption.ProxyOnly
                };
                // One page of Int32.MaxValue rows returns every match at once; a null or
                // non-collection result counts as no conflict.
                var entity = ClientServerConnection.Instance.FindObservableCollection(criteria) as ObservableDSOCollection;

                if (entity != null && entity.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKCLMAddin_NameNotUnique"),
                     ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                    return false;
                }
            }

            // For an object that is not new, the name is only checked when "Name" is among the
            // changed properties; a new object with a changed Name is queried a second time.
            foreach (string str in changedProps)
            {
                // check that the Clearance Landing Matrix Name is unique..
                if (str == "Name")
                {
                    object[] arguments = { _belreRenClearanceLandingMatrix.Name };
                    var criteria = new CollectionCriteria
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESClearanceLandingMatrixLite)),
                        WhereClause = "Name = ?",
                        Arguments = arguments,
                        PageSize = Int32.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = RemoteProxyOption.ProxyOnly
                    };
                    var entity = ClientServerConnection.Instance.FindObservableCollection(criteria) as ObservableDSOCollection;

                    if (entity != null && entity.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKCLMAddin_NameNotUnique"),
                        ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The setter changes only the field, not DataContext or DataObject.
        /// </summary>
        public BelreRenESClearanceLandingMatrixLite TKClearanceLandingMatrix
        {
            get { return _belreRenClearanceLandingMatrix; }
            set
            {
                _belreRenClearanceLandingMatrix = value;
            }
        }

        private void RemoveClearanceName(object sender, RoutedEventArgs e)
        {
            // Writes 0 with no null check, and ValidateClearance then rejects the save until
            // another clearance is chosen.
            _belreRenClearanceLandingMatrix.ClearanceIndex = 0;
        }

        private void AddClearanceName(object sender, RoutedEventArgs e)
        {
            IList<Type> allowedTypes = new List<Type>() { typeof(ClearanceLite) };
            // The selector offers only ClearanceLite objects, and single selection mode means only
            // the first entry of the list matters.
            var dialog = new ObjectSelectorWindow(allowedTypes, true);
            dialog.ObjectSelectionMode = SelectionMode.Single;
            // Cancelling gives false or null, and GetValueOrDefault turns both into no change.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                if (dialog.SelectedObjectList.Count > 0)
                {
                    CoreDSO dsoDevice = dialog.SelectedObjectList[0] as CoreDSO;
                    Int32 intValue;
                    // ObjectID is read through the DSO indexer and parsed; for example "42"
                    // becomes ClearanceIndex 42, while a value that does not parse leaves the
                    // index unchanged.
                    if (dsoDevice != null && _belreRenClearanceLandingMatrix != null && Int32.TryParse(dsoDevice["ObjectID"].ToString(), out intValue))
                    {
                        _belreRenClearanceLandingMatrix.ClearanceIndex = intValue;
                    }
                }
            }
        }

        private void RdFront_OnChecked(object sender, RoutedEventArgs e)
        {
            // Acts only when the button is actually checked, so a Checked event with a false or
            // null state changes nothing.
            if (rdFront.IsChecked.GetValueOrDefault() && rdFront.IsChecked != null)
            {
                _selectedSide = RegisterCallFloorSide.FRONT;
                // Unchecking raises Unchecked, not Checked, so RdRear_OnChecked does not run and
                // _selectedSide stays Front.
                rdRear.IsChecked = false;
            }
        }
        /// <summary>
        /// Mirrors RdFront_OnChecked for the rear button, recording REAR and clearing the front
        /// button.
        /// </summary>
        private void RdRear_OnChecked(object sender, RoutedEventArgs e)
        {
            if (rdRear.IsChecked.GetValueOrDefault() && rdRear.IsChecked != null)
            {
                _selectedSide = RegisterCallFloorSide.REAR;
                // Same as the front handler: clearing rdFront does not raise its Checked handler,
                // so _selectedSide stays Rear.
                rdFront.IsChecked = false;
            }
        }
    }
}
