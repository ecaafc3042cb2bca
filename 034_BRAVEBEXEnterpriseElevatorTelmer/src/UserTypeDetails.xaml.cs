/*
 * WPF editor panel for a TelmerioEsElevatorDirectCallLite: when first loaded it takes the object
 * from the DataObject dependency property and makes it the DataContext for the bindings, and the
 * VIP group handlers set or clear its PersonalGroupID. ValidateName queries the server for lite
 * objects with the same Name when the object is new or its Name changed, and shows an error
 * message and returns false if any exist. The expander and header settings are plain dependency
 * properties, while setting DataObject also raises PropertyChanged. Exceptions in validation and
 * saving are caught and turned into a false result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Text.RegularExpressions;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.NextGen.AccessMisc;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    /// <summary>
    /// Interaction logic for UserTypeDetails.xaml
    /// </summary>
    public partial class UserTypeDetails : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Filled by the Loaded handler and again by SaveReceiver; null before then, or when
        /// DataObject holds another type.
        /// </summary>
        private TelmerioEsElevatorDirectCallLite _elevatorDirectCallLite;

        #region DependencyProperties
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(UserTypeDetails), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(UserTypeDetails), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header is looked up once, when the static field is initialized, and that
        /// same string is the default for every instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(UserTypeDetails), new UIPropertyMetadata(ManagedResources.FindResourceString("TelmerioUserTypeAddinDetails")));
        /// <summary>
        /// Registered without metadata, so the default is null until the host sets it.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(UserTypeDetails));
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Attaches the Loaded handler, which detaches itself after its first run, and stores the
        /// expanded flag straight away.
        /// </summary>
        public UserTypeDetails(bool expanded)
        {
            InitializeComponent();

            this.Loaded += ReceiverGeneralEditor_Loaded;
            InitiallyExpanded = expanded;
        }

        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                // A new object is checked whatever changedProps holds; one existing object with
                // the same name is enough to reject it.
                if (dso.State == ObjectState.New)
                {
                    object[] arguments = new object[1] { _elevatorDirectCallLite.Name };
                    var criteria = new CollectionCriteria();

                    criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsElevatorDirectCallLite));
                    criteria.WhereClause = "Name = ?";
                    criteria.Arguments = arguments;
                    // Page 1 with a page size of int.MaxValue fetches every match in one page.
                    criteria.PageSize = int.MaxValue;
                    criteria.PageNumber = 1;
                    criteria.RemoteProxyOption = RemoteProxyOption.Connected;

                    // A result that is not an ObservableDSOCollection becomes null and passes the
                    // check.
                    var collection = ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    if (collection != null && collection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TelmerioUserTypeAddin_ExistErrorMessage"), ManagedResources.FindResourceString("TelmerioMessageBoxCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }

                {
                    // An existing object is checked only when "Name" is among the changed
                    // properties; a new object whose Name changed goes through the same lookup a
                    // second time.
                    foreach (string prop in changedProps)
                    {
                        if (prop == "Name")
                        {
                            object[] arguments = new object[1] { _elevatorDirectCallLite.Name };
                            var criteria = new CollectionCriteria();

                            criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsElevatorDirectCallLite));
                            criteria.WhereClause = "Name = ?";
                            criteria.Arguments = arguments;
                            criteria.PageSize = int.MaxValue;
                            criteria.PageNumber = 1;
                            criteria.RemoteProxyOption = RemoteProxyOption.Connected;

                            var collection = ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                            if (collection != null && collection.Count > 0)
                            {
                                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TelmerioUserTypeAddin_ExistErrorMessage"), ManagedResources.FindResourceString("TelmerioMessageBoxCaption"), MessageBoxButton.OK);
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as _elevatorDirectCallLite still being null or a failed
                // query, counts as a failed validation: false, with no message box.
                string message = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Parses text like "a:b" into a short: the second number becomes byte 0 and the first byte
        /// 1, and BitConverter reads them in machine byte order; on little-endian, "1:2" gives
        /// bytes {2, 1}, which is 0x0102 = 258. Each part must be 0 to 255 and at least two parts
        /// are needed, or Parse or the indexing throws.
        /// </summary>
        private short SetKioskID(string kioskId)
        {
            var splitKioskId = kioskId.Split(':');
            var bytesRaw = new byte[2]; // Convert to Hex
            for (int idxHex = 0; idxHex < 2; idxHex++)
            {
                bytesRaw[idxHex] = byte.Parse(splitKioskId[1 - idxHex]);
            }

            return BitConverter.ToInt16(bytesRaw, 0);
        }

        /// <summary>
        /// Refreshes the cached lite object from DataObject and returns true; false comes only from
        /// an exception.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                _elevatorDirectCallLite = this.DataObject as TelmerioEsElevatorDirectCallLite;
                if (_elevatorDirectCallLite != null)
                {
                }
                return true;
            }
            catch (Exception ex)
            {
                string message = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message);
                return false;
            }
        }

        public void SaveDone()
        {
        }

        /// <summary>
        /// Marks the input handled, so it is dropped, as soon as any character is not a digit;
        /// char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
        /// </summary>
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            foreach (var character in e.Text.Where(c => !char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }
        #region IClientSystem implementation

        /// <summary>
        /// This panel publishes no events or methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Initialization is left to the base class.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion
        /// <summary>
        /// Gets or sets a value indicating whether the control is initially expanded.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value indicating whether the expander icon is displayed.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the Header Title object which should generally be a string, but can be any WPF control.
        /// </summary>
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
        /// Gets or sets the data object to be managed by the receiver general editor control.
        /// </summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // Only sets through this wrapper raise PropertyChanged; WPF bindings and direct
                // SetValue calls on DataObjectProperty skip the wrapper and raise nothing.
                OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// Checks for subscribers first, because raising an event with none attached would throw.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        #region AddIn lifecycle

        /// <summary>
        /// Runs on the first Loaded event only; after that, a new DataObject is not picked up here,
        /// only by SaveReceiver.
        /// </summary>
        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            _elevatorDirectCallLite = this.DataObject as TelmerioEsElevatorDirectCallLite;
            // The lite object becomes the binding source. If DataObject is not a
            // TelmerioEsElevatorDirectCallLite, DataContext becomes null.
            this.DataContext = _elevatorDirectCallLite;

            this.Loaded -= ReceiverGeneralEditor_Loaded;
        }

        #endregion

        #region VIP Personal Group

        /// <summary>
        /// Opens a single-selection window of GroupLite objects whose GroupType equals the one
        /// argument; on OK, the first selected object's ObjectID is stored as PersonalGroupID.
        /// </summary>
        private void AddVipGroup(object sender, RoutedEventArgs e)
        {
            object[] arguments = new object[1] { "LanneDex.NextGen.Common.SecurityObjects.Personnel" };
            var groupSelectWindow = new ObjectSelectorWindow(typeof(GroupLite), "GroupType = ? ", arguments, true)
            {
                ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single
            };
            
            // A cancelled or closed dialog returns false or null, and both leave the object
            // unchanged.
            if (groupSelectWindow.ShowDialog().GetValueOrDefault())
            {
                if (groupSelectWindow.SelectedObjectList.Count > 0)
                {
                    var selectedGroup = groupSelectWindow.SelectedObjectList[0] as CoreDSO;

                    if (selectedGroup != null)
                    {
                        // Nothing is stored if no lite object was loaded.
                        if (_elevatorDirectCallLite != null)
                        {
                            int personnelGroupID;
                            // TryParse leaves 0 when ObjectID does not parse as an int, the same
                            // value RemoveVipGroup uses to clear the group.
                            Int32.TryParse(selectedGroup["ObjectID"].ToString(), out personnelGroupID);
                            _elevatorDirectCallLite.PersonalGroupID = personnelGroupID;
                        }
                    }
                }
            }
        }

        private void RemoveVipGroup(object sender, RoutedEventArgs e)
        {
            // Clearing the group sets the ID to 0.
            _elevatorDirectCallLite.PersonalGroupID = 0;
        }

        #endregion
    }
}
