/*
 * A WPF user control that edits a DRATENEXElevatorDirectCallLite object passed in through the
 * DataObject dependency property. On first load it casts that object into a private field and
 * makes it the DataContext. Bindings and the group selection handlers therefore work on the same
 * instance. Name validation asks the server for objects of the same type with the same name and
 * blocks a duplicate with a message box. A preview handler keeps typed input to digits, and
 * further dependency properties hold the expander state and the header text.
 */
using System;
using System.Data;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.Core;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Core.Misc;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin
{
    /// <summary>
    /// Interaction logic for UserTypeDetails.xaml
    /// </summary>
    public partial class UserTypeDetails : UserControlBase, INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// The expanded flag goes into the InitiallyExpanded dependency property, so anything bound
        /// to it gets the value when the control is built.
        /// </summary>
        public UserTypeDetails(bool expanded)
        {
            // This must run before anything else, so the elements declared in markup exist before
            // the handlers are attached.
            this.InitializeComponent();

            #region Register Event Handlers
            this.Loaded += new RoutedEventHandler(ReceiverGeneralEditor_Loaded);
            #endregion

            this.InitiallyExpanded = expanded;
        }

        #endregion

        #region Method to validate the addin input

        /// <summary>
        /// This method is used to validate the name of the elevator direct call object
        /// If there is already an object with the same name, then show an error message and return false
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                // A new object is always checked, even if Name is not in changedProps, so an
                // unsaved object cannot take a name that is already in use.
                if (dso.State == ObjectState.New)
                {
                    object[] args = { _elevatorDirectCallLite.Name };
                    // The query asks for every object of the client type's DSO type whose Name
                    // equals the current name, all in one page. One match is enough to reject the
                    // name.
                    CollectionCriteria cc = new CollectionCriteria();
                    cc.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(DRATENEXElevatorDirectCallLite));
                    cc.WhereClause = "Name = ?";
                    cc.Arguments = args;
                    cc.PageSize = int.MaxValue;
                    cc.PageNumber = 1;
                    cc.RemoteProxyOption = RemoteProxyOption.AllButBase;
                    ObservableDSOCollection odct = ClientServerConnection.Instance.FindObservableCollection(cc, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    // If the result is not an ObservableDSOCollection, the cast gives null and the
                    // check counts as passed.
                    if (odct != null)
                    {
                        if (odct.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TkUserTypeAddin_ExistErrorMessage"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
                // For an object that is not new, the server is queried only when Name is among the
                // changed properties. Other edits skip the round trip. A null changedProps throws
                // here, and the catch returns false.
                foreach (string changedProp in changedProps)
                {
                    if (changedProp == "Name")
                    {
                        object[] args = { _elevatorDirectCallLite.Name };
                        CollectionCriteria cc = new CollectionCriteria();
                        cc.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(DRATENEXElevatorDirectCallLite));
                        cc.WhereClause = "Name = ?";
                        cc.Arguments = args;
                        cc.PageSize = int.MaxValue;
                        cc.PageNumber = 1;
                        cc.RemoteProxyOption = RemoteProxyOption.AllButBase;
                        ObservableDSOCollection odct = ClientServerConnection.Instance.FindObservableCollection(cc, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        if (odct != null)
                        {
                            if (odct.Count > 0)
                            {
                                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TkUserTypeAddin_ExistErrorMessage"), ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the queries or the message box ends in false, so validation fails
                // closed.
                String excpMsg = String.Format(CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Turns two colon-separated decimal bytes into a 16-bit value. The second part becomes the
        /// first byte and the first part the second byte. For "1:2" the bytes are {2, 1}, which on
        /// a little-endian machine gives 1*256+2 = 258.
        /// </summary>
        private Int16 SetKioskID(string kioskId)
        {
            // The input needs at least two parts. Fewer throws IndexOutOfRangeException, and extra
            // parts are ignored.
            string[] hexValuesSplit = kioskId.Split(':');

            byte[] kioskIdBytes = new byte[2];

            for (int i = 0; i < 2; i++)
            {
                // Byte.Parse reads each part as a decimal number from 0 to 255. Anything else
                // throws FormatException or OverflowException, which reaches the caller.
                kioskIdBytes[i] = Byte.Parse(hexValuesSplit[1 - i]);
            }

            return BitConverter.ToInt16(kioskIdBytes, 0);
        }

        #endregion

        #region Receiver Event Handlers

        /// <summary>
        /// OnSave Method
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                // The field is read again from DataObject, so a save uses the object bound at the
                // time of the save and not the one cast on load. Only an exception returns false.
                _elevatorDirectCallLite = DataObject as DRATENEXElevatorDirectCallLite;

                if (_elevatorDirectCallLite != null)
                {
                }
                return true;
            }
            catch (Exception ex)
            {
                String excpMsg = String.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message);
                return false;
            }
        }

        public void SaveDone()
        {

        }

        #endregion

        #region TextBox Validation


        /// <summary>
        /// A whole text chunk is rejected if it holds even one non-digit; marking it handled stops
        /// it from reaching the TextBox. Char.IsDigit also accepts Unicode decimal digits from
        /// other scripts. Empty text is let through.
        /// </summary>
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            foreach (var ch in e.Text.Where(c => !Char.IsDigit(c)))
            {
                e.Handled = true;
                break;
            }
        }
        

        #endregion

        #region Overrides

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

        #endregion

        #region Event Handlers

        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // DataObject must be set before the first Loaded event. If it is null or another type,
            // the field and the DataContext become null.
            _elevatorDirectCallLite = DataObject as DRATENEXElevatorDirectCallLite;
            this.DataContext = _elevatorDirectCallLite;
            // We don't need to do this everytime the control is loaded just the once so remove the event handler
            this.Loaded -= new RoutedEventHandler(ReceiverGeneralEditor_Loaded);
        }
        #endregion


        #region UI Control Setup

        /// <summary>
        /// InitiallyExpanded defaults to false and DisplayExpander to true for instances that never
        /// set them.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin.UserTypeDetails), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin.UserTypeDetails), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header is looked up once, when the static fields are initialized, and is
        /// shared by all instances.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(Object), typeof(BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin.UserTypeDetails), new UIPropertyMetadata(ManagedResources.FindResourceString("TkUserTypeAddinDetails")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(Object), typeof(BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin.UserTypeDetails));
        
        /// <summary>
        /// Shared by ValidateName, SaveReceiver and the group handlers. It is null until the Loaded
        /// handler or SaveReceiver has run.
        /// </summary>
        private DRATENEXElevatorDirectCallLite _elevatorDirectCallLite;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public Object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            // PropertyChanged fires only when this wrapper sets the value. A binding or SetValue
            // call that writes DataObjectProperty directly does not raise it.
            set { SetValue(DataObjectProperty, value); OnPropertyChanged("DataObject"); }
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

        #region Add Vip Group in UserType
        /// <summary>
        /// Opens a modal picker for GroupLite objects with single selection. The first selected
        /// item's ObjectID is stored as PersonalGroupID.
        /// </summary>
        private void AddVipGroup(object sender, RoutedEventArgs e)
        {
            // This value is the one argument for the "GroupType = ?" filter, so the picker lists
            // only groups of that type.
            object[] objarg = { "LanneDex.NextGen.Common.SecurityObjects.Personnel" };
            ObjectSelectorWindow window = new ObjectSelectorWindow(typeof(GroupLite),"GroupType = ? ",objarg , true)
            {
                ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single
            };

            // ShowDialog returns a nullable bool, so comparing with true treats both cancel and
            // null as no selection.
            if (window.ShowDialog() == true && window.SelectedObjectList.Count != 0)
            {
                CoreDSO dso = window.SelectedObjectList[0] as CoreDSO;

                if (dso != null && _elevatorDirectCallLite != null)
                {
                    int vipGroupId;
                    // TryParse sets vipGroupId to 0 when ObjectID is not an integer. That is the
                    // same value RemoveVipGroup stores to clear the group.
                    int.TryParse(dso["ObjectID"].ToString(), out vipGroupId);
                    _elevatorDirectCallLite.PersonalGroupID = vipGroupId;
                }

            }
        }

        private void RemoveVipGroup(object sender, RoutedEventArgs e)
        {
            // This relies on the Loaded handler having already set the field. If DataObject was
            // not a DRATENEXElevatorDirectCallLite, this line throws NullReferenceException.
            _elevatorDirectCallLite.PersonalGroupID = 0;
        }
        #endregion
    }
}
