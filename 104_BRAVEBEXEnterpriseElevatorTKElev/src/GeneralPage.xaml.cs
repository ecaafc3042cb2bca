using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using System.Text.RegularExpressions;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;

using System.Globalization;
namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    /// <summary>
    /// Interaction logic for GeneralPage.xaml
    /// </summary>
    public partial class GeneralPage : UserControlBase, INotifyPropertyChanged
    {
        private BelreRenESLite elevatorLite;

        #region Dependency Properties

        /// <summary>
        /// InitiallyExpanded Dependency Property
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GeneralPage),
                new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets a boolean property that controls whether the expander is initially expanded.
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// DisplayExpander Dependency Property
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GeneralPage),
                new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether to display the expander.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// HeaderTitle Dependency Property
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GeneralPage),
                new UIPropertyMetadata(ManagedResources.FindResourceString("TKElevatorSystemAddin_Details")));

        /// <summary>
        /// Gets or sets the header title.
        /// </summary>
        /// <seealso cref="GeneralPage.HeaderTitleProperty"/>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// DataObject Dependency Property
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(GeneralPage));

        /// <summary>
        /// Gets or sets the Data Object being viewed.
        /// </summary>
        /// <seealso cref="GeneralPage.DataObjectProperty"/>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // WPF bindings and styles call SetValue directly and bypass this setter, so
                // PropertyChanged is raised only when DataObject is assigned through the CLR
                // property.
                OnPropertyChanged(nameof(DataObject));
            }
        }
        #endregion Dependency Properties

        #region Events

        /// <summary>
        /// Raises the <see cref="INotifyPropertyChanged.PropertyChanged"/> event of the container.
        /// </summary>
        /// <param name="property">The name of the property that has changed.</param>
        public void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        // Raised when a property on this object has a new value.
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Events

        /// <summary>
        /// Constructor.
        /// </summary>
        public GeneralPage()
        {
            InitializeComponent( );

            // Insert code required on object creation below this point.
            this.Loaded += GeneralPage_Loaded;

            // This sets a local value, which overrides any style setter even though the registered
            // default is already true.
            this.InitiallyExpanded = true;
        }

        #region Runtime/load and savemethods

        /// <summary>
        /// Event handler that is executed when the General Page Control loads 
        /// and presents the user interface control.
        /// </summary>
        /// <param name="sender">object which raised the event.</param>
        /// <param name="e">Arguments for the RoutedEventArgs.</param>
        void GeneralPage_Loaded(object sender, RoutedEventArgs e)
        {
            // DataObject is read only once, when the page loads. If DataObject is assigned later,
            // or is not an BelreRenESLite, the page keeps the old or null context.
            this.elevatorLite = this.DataObject as BelreRenESLite;
            this.DataContext = this.elevatorLite;
            this.GroupNumber.Content = ManagedResources.FindResourceString("TKElevatorSystemAddin_Groupno");
            this.BroadcastServerIPAddress.Content = ManagedResources.FindResourceString("TKElevatorSystemAddin_BroadcastIp");
            this.BroadcastServerIPAddressSubnetMask.Content = ManagedResources.FindResourceString("TKElevatorSystemAddin_BroadcastServerIPAddressSubnetMask");
            this.MasterIPAddress.Content = ManagedResources.FindResourceString("TKElevatorSystemAddin_MasterIPAddress");
            this.ExemptionGroup.Content = ManagedResources.FindResourceString("TKElevatorSystemAddin_ExemptionGroup");

            // The group number can be edited only while the object is New. This is why
            // ValidateGroupID runs its uniqueness query only for New objects.
            if (this.elevatorLite != null && this.elevatorLite.State != LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
            {
                this.grpId.IsEnabled = false;
            }
        }

        /// <summary>
        /// Add Exemption Group
        /// Select a group 
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">RouteEvent Args.</param>
        private void AddExemptionGroup(object sender, RoutedEventArgs e)
        {
            ObjectSelectorWindow objectSelectorWindow;
            List<Type> typesToAlwaysDisplay = new List<Type>();
            typesToAlwaysDisplay.Add(typeof(GroupLite));
            IList<Type> ITypesToAlwaysDisplay = typesToAlwaysDisplay;
            objectSelectorWindow = new ObjectSelectorWindow(ITypesToAlwaysDisplay, true);
            objectSelectorWindow.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;
            bool? result = objectSelectorWindow.ShowDialog( );

            // ShowDialog returns false or null on cancel or close. An empty selection is ignored,
            // and only the first item is used because the mode is Single.
            if (result == true && objectSelectorWindow.SelectedObjectList.Count != 0)
            {
                var exemptionObject = objectSelectorWindow.SelectedObjectList[0] as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                if (exemptionObject != null && this.elevatorLite != null)
                {
                    int parsedObjectID = 0;
                    // ObjectID is read through the DSO indexer and parsed. A value that does not
                    // parse as Int32 leaves the current exemption group unchanged.
                    if (Int32.TryParse(exemptionObject["ObjectID"].ToString(), out parsedObjectID))
                    {
                        this.elevatorLite.ExemptionGroup = parsedObjectID;
                    }
                }
            }
        }
        /// <summary>
        /// Reset the fields on the page to the values of a new object.
        /// </summary>
        internal void SaveDone( )
        {
            // A fresh object supplies the default field values and is disposed in finally, even if
            // formatting throws.
            BelreRenESLite es = new BelreRenESLite( );
            try
            {
                // These boxes are TwoWay-bound with UpdateSourceTrigger=PropertyChanged, so each
                // assignment is also pushed into the current DataContext object.
                this.grpId.Text = es.GroupID.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this.ipaddress.Text = es.ServerIPAddress.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this.mask.Text = es.ServerIPAddressSubnetMask.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this.txtExemptionGroup.Text = es.ExemptionGroupName;
            }
            finally
            {
                es.Dispose( );
            }
        }

        /// <summary>
        /// Update the data on the Data objects based on the data.
        /// </summary>
        /// <param name="dso">DataObject</param>
        /// <returns>True if validation successfull</returns>
        internal bool SaveReceiver(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso)
        {
            // The group number is checked first and stops the save on failure, so at most one
            // message box is shown per save attempt. The name check runs only when a dso is
            // supplied.
            if (!ValidateGroupID( ))
            {
                return false;
            }

            if (dso != null)
            {
                if (!ValidateName(dso, dso.ChangedProperties))
                {
                    return false;
                }
            }

            // Values are copied only after every check has passed, so a rejected save leaves dso
            // unchanged. elevatorLite must have been set by GeneralPage_Loaded before this runs.
            this.elevatorLite.CopyTo(dso);
            return true;
        }

        /// <summary>
        /// Validate the GroupID is unique and a number between 1 and 15
        /// </summary>
        /// <returns>true if valid</returns>
        private bool ValidateGroupID( )
        {
            // An empty box gets the same range message as an out-of-range number.
            if (!string.IsNullOrEmpty(this.grpId.Text))
            {
                // Only the plain numbers 1 to 15 pass. Leading zeros, signs and spaces fail, so
                // "07", "0", "16" and " 5" are all rejected with the same message as an empty box.
                if (!Regex.IsMatch(this.grpId.Text, "^([1-9]|1[0-5])$"))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKElevatorSystemAddin_GroupNumberValidate"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                    return false;
                }


                if (this.elevatorLite.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
                {
                    // This uses the bound GroupID rather than grpId.Text. It relies on the TwoWay
                    // PropertyChanged binding having already pushed the typed text into the
                    // object.
                    object[] arguments = new object[] { this.elevatorLite.GroupID };
                    var criteria = new LanneDex.CrossFire.Common.Core.CollectionCriteria( )
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESLite)),
                        WhereClause = "GroupID = ?",
                        Arguments = arguments,
                        PageSize = int.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = LanneDex.CrossFire.Common.Core.RemoteProxyOption.None
                    };

                    var objects = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                    // A null or non-collection result counts as "no duplicate", so validation
                    // passes if the lookup returns nothing usable. Any returned record is a clash,
                    // because no GUID is excluded here.
                    if (objects != null && objects.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKElevatorSystemAddin_GroupNotUnique"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                        return false;
                    }
                }

                return true;
            }
            else
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKElevatorSystemAddin_GroupNumberValidate"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                return false;
            }
        }

        /// <summary>
        /// Validates name.
        /// </summary>
        /// <param name="dso">DSO.</param>
        /// <param name="changedProps">Changed properties.</param>
        /// <returns>True If Name is valid</returns>
        private bool ValidateName(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string[] changedProps)
        {
            // A New object has its name checked even if "Name" is not among the changed
            // properties. If it is, the loop below queries the name a second time.
            if (dso.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
            {
                object[] arguments = new object[] { this.elevatorLite.Name };
                var criteria = new LanneDex.CrossFire.Common.Core.CollectionCriteria( )
                {
                    TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESLite)),
                    WhereClause = "Name = ?",
                    Arguments = arguments,
                    PageSize = int.MaxValue,
                    PageNumber = 1,
                    RemoteProxyOption = LanneDex.CrossFire.Common.Core.RemoteProxyOption.None
                };

                var objects = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                if (objects != null && objects.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKElevatorSystemAddin_NameNotUnique"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                    return false;
                }
            }

            // Only "Name" and "GroupID" trigger a check. Any other changed property is ignored,
            // and an empty array passes.
            foreach (var item in changedProps)
            {
                if (item == "Name")
                {
                    object[] arguments = new object[] { this.elevatorLite.Name };
                    var criteria = new LanneDex.CrossFire.Common.Core.CollectionCriteria( )
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESLite)),
                        WhereClause = "Name = ?",
                        Arguments = arguments,
                        PageSize = int.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = LanneDex.CrossFire.Common.Core.RemoteProxyOption.None
                    };

                    var objects = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                    if (objects != null && objects.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKElevatorSystemAddin_NameNotUnique"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                        return false;
                    }
                }
                else if (item == "GroupID")
                {
                    // This matches only records that have both this group number and this object's
                    // GUID, unlike the New-object check, which matches on group number alone.
                    object[] arguments = new object[] { this.elevatorLite.GroupID, this.elevatorLite.GUID };
                    var criteria = new LanneDex.CrossFire.Common.Core.CollectionCriteria( )
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESLite)),
                        WhereClause = "GroupID = ? and GUID = ?",
                        Arguments = arguments,
                        PageSize = int.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = LanneDex.CrossFire.Common.Core.RemoteProxyOption.None
                    };

                    var objects = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                    if (objects != null && objects.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKElevatorSystemAddin_GroupNotUnique"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Initialize the UserControl.
        /// </summary>
        /// <param name="appServices">Object for accessing AppServices.</param>
        /// <param name="uniqueInstance">Unique Tools menu instance for the UserControl.</param>
        /// <param name="optionalArgs">Dataset for passing optional arguments.</param>
        public override void Initialize(TORLEVO.Enterprise.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            // Add functionality after Initialize() has been called below this point.
        }

        /// <summary>
        /// Publish events and methods.
        /// </summary>
        public override void PublishEventsAndMethods( )
        {
            // Add functionality after PublishEventsAndMethods() has been called below this point.
        }

        #region Other Methods

        private void RemoveExemptionGroup(object sender, RoutedEventArgs e)
        {
            // 0 is the value this page writes to clear the exemption group. The read-only box
            // follows ExemptionGroupName through its OneWay binding.
            this.elevatorLite.ExemptionGroup = 0;
        }

        #endregion
    }
}
