/*
 * Edits an OtisEsLite handed in through DataObject. On first load it casts DataObject, makes it
 * the DataContext and, for an object that is not new, selects the combo entry matching
 * MasterIPAddress; then it unhooks that handler. SaveReceiver re-reads DataObject and copies the
 * two address boxes and the combo value into the object, also forcing GroupID and a fixed subnet
 * mask. ValidateName queries stored OtisEsLite objects by name through the shared elevatorLite
 * field, so Loaded or SaveReceiver must have filled that field first. The add and remove buttons
 * write group and landing matrix IDs into the same field, and a preview handler blocks non-digit
 * typing.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using LanneDex.CrossFire.Common.Core;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using static BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ElevatorAddin
{
    /// <summary>
    /// Interaction logic for ElevatorReceiverCommunication.xaml
    /// </summary>
    public partial class ElevatorReceiverCommunication : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// The object under edit, shared by every handler here; null when DataObject is not an
        /// OtisEsLite.
        /// </summary>
        private OtisEsLite elevatorLite;

        /// <summary>
        /// Defaults to false, but the constructor always overwrites it with its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
            typeof(bool),
            typeof(ElevatorReceiverCommunication),
            new UIPropertyMetadata(false));

        public bool InitiallyExpanded
        {
            get
            {
                return (bool)GetValue(InitiallyExpandedProperty);
            }

            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
            typeof(bool),
            typeof(ElevatorReceiverCommunication),
            new UIPropertyMetadata(true));
        public bool DisplayExpander
        {
            get
            {
                return (bool)GetValue(DisplayExpanderProperty);
            }

            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }

        private DOPDisconnectLock disconnectGlobalID;
        private int _timeZoneID;

        /// <summary>
        /// The default header is looked up in resources once, when the property is registered at
        /// type initialization, not per instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
            typeof(object),
            typeof(ElevatorReceiverCommunication),
            new UIPropertyMetadata(ManagedResources.FindResourceString("TelmerioEsAddinDetails")));

        public object HeaderTitle
        {
            get
            {
                return GetValue(HeaderTitleProperty);
            }

            set
            {
                SetValue(HeaderTitleProperty, value);
            }
        }

        /// <summary>
        /// Registered with no default, so it stays null until a host sets it; Loaded and
        /// SaveReceiver cast it to OtisEsLite.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(ElevatorReceiverCommunication));
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }

            set
            {
                SetValue(DataObjectProperty, value);
                // Only a set through this CLR wrapper raises PropertyChanged; a binding or style
                // writing the dependency property directly calls SetValue and skips this line.
                OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        public ElevatorReceiverCommunication(bool expanded)
        {
            InitializeComponent();

            // Removed again at the end of the handler, so the setup runs once per instance even if
            // the control is loaded again.
            Loaded += ReceiverGeneralEditor_Loaded;

            InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Returns false if any OtisEsLite already stored under the current name is found. A
        /// new object is always checked. An existing one is checked only when "Name" is in
        /// changedProps. elevatorLite must already be set by Loaded or SaveReceiver.
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                // A new object is always checked, whatever changedProps holds.
                if (dso.State == ObjectState.New)
                {
                    object[] obj = new object[1];
                    obj[0] = elevatorLite.Name;

                    CollectionCriteria collection = new CollectionCriteria();
                    collection.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(OtisEsLite));
                    collection.WhereClause = "Name = ?";
                    collection.Arguments = obj;
                    // With page 1 and an int.MaxValue page size, every match arrives in one page;
                    // only the count is used.
                    collection.PageSize = int.MaxValue;
                    collection.PageNumber = 1;
                    collection.RemoteProxyOption = RemoteProxyOption.OfflineOnly;

                    ObservableDSOCollection list = ClientServerConnection.Instance.FindObservableCollection(collection, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    // Any single match counts as a duplicate, while a null result counts as none.
                    // Example: a new object named "Lift1" with one stored "Lift1" gives Count 1,
                    // shows the message and returns false.
                    if ((list != null) && (list.Count > 0))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TelmerioEsAddin_ExistErrorMessage"), ManagedResources.FindResourceString("TelmerioMessageBoxCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }

                // For a new object whose changedProps also holds "Name", the same query runs a
                // second time, but it is only reached when the first found nothing.
                for (int i = 0; i < changedProps.Length; i++)
                {
                    if (changedProps[i] == "Name")
                    {
                        object[] obj = new object[1];
                        obj[0] = elevatorLite.Name;

                        CollectionCriteria collection = new CollectionCriteria();
                        collection.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(OtisEsLite));
                        collection.WhereClause = "Name = ?";
                        collection.Arguments = obj;
                        collection.PageSize = int.MaxValue;
                        collection.PageNumber = 1;
                        collection.RemoteProxyOption = RemoteProxyOption.OfflineOnly;

                        ObservableDSOCollection list = ClientServerConnection.Instance.FindObservableCollection(collection, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        if ((list != null) && (list.Count > 0))
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TelmerioEsAddin_ExistErrorMessage"), ManagedResources.FindResourceString("TelmerioMessageBoxCaption"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// The address boxes are bound OneWay, so the user's edits reach the lite object only
        /// through this copy. Returns true without writing anything when DataObject is not a
        /// OtisEsLite.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                // Re-read here so the field matches the current DataObject even when Loaded has
                // not run.
                elevatorLite = DataObject as OtisEsLite;
                if (elevatorLite != null)
                {
                    // GroupID is set to 1 on every save, replacing any earlier value.
                    elevatorLite.GroupID = 1;
                }
                
                if (elevatorLite != null)
                {
                    elevatorLite.ServerIPAddress = TxtServerAAddress.Text;
                    elevatorLite.ServerIPAddressSubnetMask = "255.255.255.0"; // default subnet mask
                    elevatorLite.BackupIPAddress = TxtServerBAddress.Text;
                    // Throws when the combo has no selection; the catch then returns false, with
                    // the fields above already written. Loaded reads this string back with
                    // Convert.ToInt32, so a stored "2" reselects the item whose value is 2.
                    elevatorLite.MasterIPAddress = CmbDecType.SelectedValue.ToString();
                }
                return true;
            }
            catch (Exception ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message);
                return false;
            }
        }

        public void SaveDone()
        {
        }

        /// <summary>
        /// Shows only personnel groups and allows a single selection. The chosen group's ObjectID
        /// is written to ExemptionGroup.
        /// </summary>
        private void AddExemptionGroup(object sender, RoutedEventArgs e)
        {
            String groupTypeSearchPhrase = "GroupType = ? ";
            String groupTypeName = "LanneDex.NextGen.Common.SecurityObjects.Personnel";
            Object[] groupTypeArray = new Object[1];
            // The type name is the single positional argument for the "?" in the search phrase.
            groupTypeArray[0] = groupTypeName;

            ObjectSelectorWindow window = new ObjectSelectorWindow(typeof(GroupLite), groupTypeSearchPhrase, groupTypeArray, true);
            window.ObjectSelectionMode = SelectionMode.Single;
            if (window.ShowDialog() == true)
            {
                if (window.SelectedObjectList.Count != 0)
                {
                    CoreDSO selectedGroup = window.SelectedObjectList[0] as CoreDSO;
                    if (selectedGroup != null)
                    {
                        // When no OtisEsLite was loaded, the chosen group is discarded.
                        if (elevatorLite != null)
                        {
                            int sysFuncID;
                            // The parse result is ignored: an ObjectID that does not parse leaves
                            // sysFuncID at 0, the same value RemoveExemptionGroup writes.
                            int.TryParse(selectedGroup["ObjectID"].ToString(), out sysFuncID);
                            elevatorLite.ExemptionGroup = sysFuncID;
                        }
                    }
                }
            }
        }

        void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The first non-digit marks the event handled, which blocks the whole composed text:
            // "12a" is rejected entirely, "123" passes, and empty text passes.
            foreach (var item in e.Text.Where(c => !Char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void ReceiverGeneralEditor_Loaded(Object sender, EventArgs e)
        {
            elevatorLite = DataObject as OtisEsLite;

            // If DataObject is not an OtisEsLite, DataContext becomes null and the bindings show
            // nothing.
            DataContext = elevatorLite;

            // A new object keeps the combo's XAML default. A null MasterIPAddress converts to 0; a
            // non-numeric one throws, with no catch in this handler.
            if ((elevatorLite != null) && (elevatorLite.State != ObjectState.New))
            {
                CmbDecType.SelectedValue = Convert.ToInt32(elevatorLite.MasterIPAddress);
            }
            
            // A fresh delegate still detaches the handler, since delegate equality compares target
            // and method.
            Loaded -= new RoutedEventHandler(ReceiverGeneralEditor_Loaded);
        }

        private void RemoveExemptionGroup(Object sender, RoutedEventArgs e)
        {
            // Writing 0 clears the group; the same value results in AddExemptionGroup when an
            // ObjectID fails to parse.
            elevatorLite.ExemptionGroup = 0;
        }

        private void RemoveConnectedMask(Object sender, RoutedEventArgs e)
        {
            // As with the exemption group, 0 clears the connected landing matrix link.
            elevatorLite.GlobalConnectedLandingMatrixID = 0;
        }

        private void RemoveDisConnectedMask(Object sender, RoutedEventArgs e)
        {
            // Same clearing by 0, for the disconnected landing matrix link.
            elevatorLite.GlobalDisconnectedLandingMatrixID = 0;
        }
    }
}
