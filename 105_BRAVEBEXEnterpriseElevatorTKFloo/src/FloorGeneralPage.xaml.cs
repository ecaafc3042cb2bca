/*
 * Provides the general-details page for a floor in the elevator add-in, showing and validating a
 * BelreRenESFloorLite taken from DataObject. When the page first loads, the floor becomes the
 * DataContext and the landing-index box is enabled only while the index is 0. A save calls
 * SaveDso, which checks the landing-index text and then queries the server for duplicate names or
 * landing indexes, showing a message box and returning false at the first failure. SaveDone is
 * called afterwards to lock the landing-index box and show the saved value.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using System.Text.RegularExpressions;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    /// <summary>
    /// Interaction logic for GeneralPage.xaml
    /// </summary>
    public partial class FloorGeneralPage : UserControlBase, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Set only in GeneralPage_Loaded, so SaveDone, SaveDso and both validators expect the page
        /// to have loaded first.
        /// </summary>
        private BelreRenESFloorLite floorLite;
        /// <summary>
        /// Defaults to true, and the constructor sets it to true again.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(FloorGeneralPage), new UIPropertyMetadata(true));
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(FloorGeneralPage));


        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// The host must set this before the page loads, because GeneralPage_Loaded reads it only
        /// once.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // WPF bindings and XAML write through SetValue directly, so the PropertyChanged
                // event below is raised only when code assigns through this CLR property.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(FloorGeneralPage), new UIPropertyMetadata(true));
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The default title is looked up once, when the static field is initialised, so a later
        /// change to the resource is not picked up by new pages.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register(
          "HeaderTitle",
          typeof(object),
          typeof(FloorGeneralPage),
          new UIPropertyMetadata(ManagedResources.FindResourceString("TKFloorAddin_Details")));

        /// <summary>
        /// Get/Set header title.
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public FloorGeneralPage()
        {
            InitializeComponent();
            // Setup waits for Loaded because DataObject is usually assigned after construction.
            Loaded += new RoutedEventHandler(GeneralPage_Loaded);
            InitiallyExpanded = true;
        }
        /// <summary>
        /// Called after a successful save, when a new floor has received its landing index, so a
        /// nonzero index disables the box from here on.
        /// </summary>
        internal void SaveDone()
        {
            //We can only change landingIndex at new creation mode
            landingIndex.IsEnabled = floorLite.LandingIndex == 0;
            // Rewrites the box with the stored value in invariant culture. For example, a saved
            // index of 12 shows "12" whatever the user culture is.
            landingIndex.Text = floorLite.LandingIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns false, and leaves dso untouched, if the landing-index text or the name and index
        /// uniqueness checks fail. Returns true otherwise.
        /// </summary>
        internal bool SaveDso(CoreDSO dso)
        {
            // The text check runs first, so the int.Parse below only sees text that matched the 1
            // to 128 pattern.
            if (!ValidateLandingIndex())
            {
                return false;
            }
            // With a null dso the name and changed-property checks are skipped, but the
            // landing-index check above still runs.
            if (dso != null)
            {
                if (!ValidateName(dso, dso.ChangedProperties))
                {
                    return false;
                }
            }
            // Values are copied into dso only when the bound LandingIndex equals the number typed
            // in the box. When they differ, nothing is copied and the method still returns true.
            if (floorLite.LandingIndex == int.Parse(landingIndex.Text.Trim(), CultureInfo.InvariantCulture) )
            {
                floorLite.CopyTo(dso);
            }
            return true;
        }

        /// <summary>
        /// Accepts only text that is a whole number from 1 to 128 with no leading zeros, sign or
        /// spaces. For example, "5" and "128" pass, while "0", "007", "129" and " 5" fail. For a
        /// new floor it also rejects an index already used on the same elevator.
        /// </summary>
        private bool ValidateLandingIndex()
        {
            var index = landingIndex.Text;
            if (!string.IsNullOrEmpty(index))
            {
                // The alternatives cover 1 to 9, 10 to 99, 100 to 108, 110 to 118, 120 to 128,
                // plus 109 and 119.
                if (!Regex.IsMatch(index, "^([1-9]|[1-9][0-9]|1[0-2][0-8]|[1][0][9]|[1][1][9])$"))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKFloorAddin_LandingIndexError"),
                      ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                      MessageBoxButton.OK);
                    return false;
                }
                else
                {
                    // Floors that are not new skip the server query here. ValidateName checks them
                    // again when LandingIndex is among the changed properties.
                    if (floorLite.State == ObjectState.New)
                    {
                        // This queries the bound LandingIndex value, not the text just matched.
                        // Like the LandingIndex check in ValidateName, the query is limited to
                        // the floor's elevator.
                        object[] args = new object[] { floorLite.LandingIndex, floorLite.ElevatorGUID };
                        CollectionCriteria criteria = new CollectionCriteria();
                        criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESFloorLite));
                        criteria.WhereClause = "LandingIndex = ? and ElevatorGUID = ?";
                        criteria.Arguments = args;
                        // Asking for one page of int.MaxValue rows returns every match in a single
                        // call, and only the count is used.
                        criteria.PageSize = int.MaxValue;
                        criteria.PageNumber = 1;
                        criteria.RemoteProxyOption = RemoteProxyOption.GetData_Refresh_WebCache;
                        ObservableDSOCollection checkNameExistCollection =
                            ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        // A null or non-ObservableDSOCollection result is treated as having no
                        // duplicates.
                        if (checkNameExistCollection != null)
                        {
                            if (checkNameExistCollection.Count > 0)
                            {
                                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKFloorAddin_LandingIndexNotUnique"),
                                ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                                MessageBoxButton.OK);
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
            else
            {
                // Empty or null text is rejected with the same message as text in the wrong
                // format.
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKFloorAddin_LandingIndexError"),
                                    ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                                    MessageBoxButton.OK);
                return false;
            }
        }
        /// <summary>
        /// For a new dso the name must be unused across all floors, not just this elevator. The
        /// changed-property loop then checks Name again and checks LandingIndex within this
        /// elevator.
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            if (dso.State == ObjectState.New)
            {
                object[] args = new object[] { floorLite.Name };
                CollectionCriteria criteria = new CollectionCriteria();
                criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESFloorLite));
                // The name query has no ElevatorGUID filter, so two floors on different elevators
                // cannot share a name.
                criteria.WhereClause = "Name = ?";
                criteria.Arguments = args;
                criteria.PageSize = int.MaxValue;
                criteria.PageNumber = 1;
                criteria.RemoteProxyOption = RemoteProxyOption.GetData_Refresh_WebCache;
                ObservableDSOCollection checkNameExistCollection =
                    ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (checkNameExistCollection != null)
                {
                    if (checkNameExistCollection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKFloorAddin_LandingNameNotUnique"),
                        ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                        MessageBoxButton.OK);
                        return false;
                    }
                }
            }
            // Other changed property names are ignored. The loop returns at the first duplicate
            // found, so at most one message box is shown.
            foreach (var p in changedProps)
            {
                // For a new dso that also lists Name as changed, the name query runs a second time
                // with the same result.
                if (p == "Name")
                {
                    object[] args = new object[] { floorLite.Name };
                    CollectionCriteria criteria = new CollectionCriteria();
                    criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESFloorLite));
                    criteria.WhereClause = "Name = ?";
                    criteria.Arguments = args;
                    criteria.PageSize = int.MaxValue;
                    criteria.PageNumber = 1;
                    criteria.RemoteProxyOption = RemoteProxyOption.GetData_Refresh_WebCache;
                    ObservableDSOCollection checkNameExistCollection =
                        ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    if (checkNameExistCollection != null)
                    {
                        if (checkNameExistCollection.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKFloorAddin_LandingNameNotUnique"),
                            ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                            MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
                else if (p == "LandingIndex")
                {
                    // Uses the bound values on floorLite, not the values in dso.
                    object[] args = new object[] { floorLite.LandingIndex,floorLite.ElevatorGUID };
                    CollectionCriteria criteria = new CollectionCriteria();
                    criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESFloorLite));
                    criteria.WhereClause = "LandingIndex = ? and ElevatorGUID = ?";
                    criteria.Arguments = args;
                    criteria.PageSize = int.MaxValue;
                    criteria.PageNumber = 1;
                    criteria.RemoteProxyOption = RemoteProxyOption.GetData_Refresh_WebCache;
                    ObservableDSOCollection checkNameExistCollection =
                        ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    // As in the other queries, a null result counts as no duplicates.
                    if (checkNameExistCollection != null)
                    {
                        if (checkNameExistCollection.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKFloorAddin_LandingIndexNotUnique"),
                            ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                            MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Requires DataObject to hold an BelreRenESFloorLite before the page first loads. The
        /// handler detaches itself, so this setup runs only once even if the control is loaded
        /// again.
        /// </summary>
        private void GeneralPage_Loaded(object sender, RoutedEventArgs e)
        {
            floorLite = DataObject as BelreRenESFloorLite;
            // Setting the DataContext lets the XAML bindings read and write the floor's properties
            // directly.
            DataContext = floorLite;

            //We can only change landingIndex at new creation mode
            landingIndex.IsEnabled = floorLite.LandingIndex == 0;
            // Removing the handler here means the resource lookups below also run only on the
            // first load.
            Loaded -= GeneralPage_Loaded;

            //Add the required localized resource strings.
            LandingIndexLabel.Content = ManagedResources.FindResourceString("TKFloorAddin_LandingIndex");
            ElevatorSystem.Content = ManagedResources.FindResourceString("TKFloorAddin_ElevatorSystem");
        }
        /// <summary>
        /// Raised only by the DataObject setter in this class. It is public, so other code can also
        /// raise the event for any property name.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #region User Control Methods
        /// <summary>
        /// Left empty, so this page publishes no events or methods of its own.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Only passes the arguments to the base class. The page's own setup happens on load.
        /// </summary>
        public override void Initialize(IAppServices appServices, String uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion
    }
}
