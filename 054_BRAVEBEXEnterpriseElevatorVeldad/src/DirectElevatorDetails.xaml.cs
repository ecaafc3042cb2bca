/*
 * Provides a WPF editor panel for one elevator direct-call lite object, plus the name check that
 * runs before it is saved. The host sets DataObject before the control loads. The one-time Loaded
 * handler casts it to the lite type, caches it in _elevatorDirectCallLite and makes it the
 * DataContext for the XAML bindings. SaveReceiver runs ValidateName, which asks the server for
 * stored objects with the same name and blocks the save on a match. The VIP group handlers edit
 * PersonalGroupID on the same cached object, so all of them depend on Loaded having run first.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Framework;
using System.Globalization;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DirectElevatorAddin
{
    /// <summary>
    /// Interaction logic for DirectElevatorDetails.xaml
    /// </summary>
    public partial class DirectElevatorDetails : UserControlBase, INotifyPropertyChanged
    {

        /// <summary>
        /// Stays null until the first Loaded event, and also when DataObject is not this lite type.
        /// ValidateName and RemoveVipGroup read it without a null check, so they rely on that first
        /// load.
        /// </summary>
        BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.ElevatorDirectCallLite _elevatorDirectCallLite;

       
        /// <summary>
        /// The expanded argument overwrites the registered default of false for InitiallyExpanded.
        /// </summary>
        public DirectElevatorDetails(bool expanded)
        {
            InitializeComponent();
            // The DataObject is read on Loaded rather than here, because the host normally assigns
            // it after the control is constructed.
            Loaded += (ReceiverGeneralEditor_Loaded);
            InitiallyExpanded = expanded;
        }

        #region Dependency Properties
        public static readonly DependencyProperty InitiallyExpandedProperty =
                                                DependencyProperty.Register("InitiallyExpanded",
                                                typeof(bool),
                                                typeof(DirectElevatorDetails),
                                                new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
                        DependencyProperty.Register("DisplayExpander",
                        typeof(bool),
                        typeof(DirectElevatorDetails),
                        new UIPropertyMetadata(true));

        /// <summary>
        /// The default title is looked up from resources once, when the static field is
        /// initialized, not once per instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
                        DependencyProperty.Register("HeaderTitle",
                        typeof(object),
                        typeof(DirectElevatorDetails),
                        new UIPropertyMetadata
                            (ManagedResources.FindResourceString("DirectAccessSystemAddin_Details")));

        /// <summary>
        /// No metadata is given, so the default is null. Bindings and direct SetValue calls skip
        /// the CLR wrapper below, so they raise no PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
                            DependencyProperty.Register("DataObject",
                            typeof(object),
                            typeof(DirectElevatorDetails));

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the initially expanded.
        /// </summary>
        /// <value>The initially expanded.</value>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the display expander.
        /// </summary>
        /// <value>The display expander.</value>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }    

        /// <summary>
        /// public field to set the title to the User Control
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// instance of core dso
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            // PropertyChanged is raised on every set through this wrapper, even when the value is
            // unchanged.
            set { SetValue(DataObjectProperty, value); OnPropertyChanged("DataObject"); }
        }
        #endregion
        #region INotifyChanged Implementation

        /// <summary>
        /// Occurs when a property value changes to handle notifications to the Caller
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed] to notify the caller of the changed property
        /// </summary>
        /// <param name="property">The property.</param>
        public void OnPropertyChanged(string property)
        {
            // The null check covers the case where nothing has subscribed yet.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }

        }
        #endregion
        /// <summary>
        /// Validates the name.
        /// </summary>
        private bool ValidateName(CoreDSO dso,string[] changedProps)
        {
            // Returns true only when no stored object of the lite type has the current name. A new
            // object is checked once by its state, and once more if Name is also in changedProps,
            // so up to two identical queries can run.
            try
            {
                // A new object is always checked, whether or not its name appears among the
                // changed properties.
                if (dso.State == ObjectState.New)
                {
                    object[] args = new object[] { _elevatorDirectCallLite.Name };
                    // The single ? placeholder is bound to the name in args. PageSize int.MaxValue
                    // with page 1 fetches every match in one page, though only the count is used.
                    var critariaLocations = new CollectionCriteria
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.ElevatorDirectCallLite)),
                        WhereClause = "Name = ?",
                        Arguments = args,
                        PageSize = int.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = RemoteProxyOption.IgnoreProxies
                    };
                    ObservableDSOCollection locationLitesCollection = ClientServerConnection.Instance.FindObservableCollection(critariaLocations) as ObservableDSOCollection;

                    // A null or non-ObservableDSOCollection result counts as "no duplicates", so
                    // the save can go ahead.
                    if (locationLitesCollection != null && locationLitesCollection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DirectAccess_NotUnique"),
                                                    ManagedResources.FindResourceString("VeldadexMessageBoxCaption"),
                                                    MessageBoxButton.OK);
                        return false;
                    }
                }

                // An existing object is re-queried only when "Name" is in its changed-property
                // list. A null list throws here, the catch turns that into false, and no message
                // is shown.
                foreach (string name in changedProps)
                {
                    if (name == "Name")
                    {
                        object[] args = new object[] { _elevatorDirectCallLite.Name };
                        var critariaLocations = new CollectionCriteria
                        {
                            TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.ElevatorDirectCallLite)),
                            WhereClause = "Name = ?",
                            Arguments = args,
                            PageSize = int.MaxValue,
                            PageNumber = 1,
                            RemoteProxyOption = RemoteProxyOption.IgnoreProxies
                        };
                        ObservableDSOCollection locationLitesCollection = ClientServerConnection.Instance.FindObservableCollection(critariaLocations) as ObservableDSOCollection;

                        if (locationLitesCollection != null && locationLitesCollection.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DirectAccess_NotUnique"),
                                                        ManagedResources.FindResourceString("VeldadexMessageBoxCaption"),
                                                        MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure here, such as a failed query or a null cached object, makes the
                // method return false without a message box, which silently blocks the save.
                string error = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  ValidateName().  Exception Details: {0}",
                    ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Splits "a:b" on ':' and puts the second field in arr[0] and the first in arr[1]. On a
        /// little-endian machine "1:2" gives [2,1], which is 0x0102, or 258. Each field must parse
        /// as 0–255. Fewer than two fields throws, and fields after the second are ignored.
        /// </summary>
        private short SetKioskID(string kioskId)
        {
            var address = kioskId.Split(':');
            var arr = new byte[2];
            for (int i = 0; i < 2; i++)
            {
                arr[i] = byte.Parse(address[1 - i]);
            }
            return BitConverter.ToInt16(arr, 0);
        }

        /// <summary>
        /// Saves the device.
        /// </summary>
        /// <returns></returns>
        public bool SaveReceiver(CoreDSO dso) 
        {
            try
            {
                // A null dso skips validation entirely and the method returns true.
                if (dso != null && !ValidateName(dso, dso.ChangedProperties))
                {
                    return false; 
                }
                
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown out of ValidateName's own handling, makes
                // the save return false.
                string error = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  SaveReceiver().  Exception Details: {0}",
                    ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Saves the done.
        /// </summary>
        public void SaveDone()
        {
        }

        /// <summary>
        /// Textboxes the input preview text input.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // If any character of the incoming text is not a digit, the whole chunk is rejected by
            // marking the event handled. char.IsDigit also accepts non-ASCII Unicode decimal
            // digits.
            foreach (char c in e.Text.Where(c => !char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// This control registers no events or methods with the host framework.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // The as-cast yields null when DataObject is unset or is another type. The DataContext
            // is still assigned, so the bindings then show nothing.
            _elevatorDirectCallLite = DataObject as BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.ElevatorDirectCallLite;
            this.DataContext = _elevatorDirectCallLite;
            // Unsubscribing makes this run once, so a later Loaded event (for example after the
            // control is re-parented) does not reset the DataContext.
            this.Loaded -= ReceiverGeneralEditor_Loaded;
        }

        private void AddVipGroup(object sender, RoutedEventArgs e)
        {
            // This single argument fills the "GroupType = ?" placeholder in the selector's query.
            object[] args = new object[] { "LanneDex.NextGen.Common.SecurityObjects.Personnel" };
            ObjectSelectorWindow objectSelectorWindow = new ObjectSelectorWindow(typeof(GroupLite), "GroupType = ? ", args,true);
            objectSelectorWindow.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;

            // GetValueOrDefault treats a null dialog result, such as a closed window, as cancel.
            if (objectSelectorWindow.ShowDialog().GetValueOrDefault() && objectSelectorWindow.SelectedObjectList.Count > 0)
            {
                var core = objectSelectorWindow.SelectedObjectList[0] as CoreDSO;
                if (core != null && _elevatorDirectCallLite != null)
                {
                    int gID;
                    // If ObjectID does not parse, gID stays 0, the same value RemoveVipGroup uses
                    // for "no group".
                    int.TryParse(core["ObjectID"].ToString(), out gID);
                    _elevatorDirectCallLite.PersonalGroupID = gID;
                }
            }
        }

        private void RemoveVipGroup(object sender, RoutedEventArgs e)
        {
            // Zero is the value treated as "no VIP group", matching what AddVipGroup stores when
            // the ID cannot be parsed.
            _elevatorDirectCallLite.PersonalGroupID = 0;
        }
    }
}
