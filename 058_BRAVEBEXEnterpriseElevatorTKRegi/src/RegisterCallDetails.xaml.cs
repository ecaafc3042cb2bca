/*
 * A WPF user control that shows the details of a register-call lite object. On its first Loaded
 * event it takes the object from the DataObject dependency property, caches it in a field and
 * makes it the DataContext, so the XAML bindings read from it. SaveReceiver refreshes the same
 * cache from DataObject. ValidateName reads the cached object's name, so it depends on one of
 * those two having run first. A preview handler lets only digits through to text input, and
 * SetKioskID packs a two-part colon-separated id into a short.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using JALBERIO.Unified.Client.Core.Objects;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Objects;
using System.Windows.Input;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin
{
    public partial class RegisterCallDetails : UserControlBase, INotifyPropertyChanged
    {

        /// <summary>
        /// Typed view of DataObject. It is null until the Loaded handler or SaveReceiver has run,
        /// and also null when DataObject holds some other type.
        /// </summary>
        private DRATENEXRegisterCallObjectLite _elevatoRegisterCallObjectLite;

        public RegisterCallDetails(bool expanded)
        {
            this.InitializeComponent();
            this.Loaded += this.ReceiverGeneralEditor_Loaded;

            // Set after InitializeComponent, so this value replaces the false default of the
            // InitiallyExpanded property.
            this.InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Returns false, after showing the exists message, when a server query finds at least one
        /// direct-call lite object with the cached name. The query runs once when the DSO is in
        /// Create state and again for each "Name" entry in changedProps, so a new object whose name
        /// also changed is queried twice. Any exception, such as a null cached object or null
        /// changedProps, also ends in false, with no message shown.
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                if (dso.State == ObjectState.Create)
                {
                    var args = new Object[]{_elevatoRegisterCallObjectLite.Name};
                    CollectionCriteria criteria = new CollectionCriteria();

                    criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(LiteObjects.DRATENEXElevatorDirectCallLite));
                    criteria.WhereClause = "Name = ?";
                    criteria.Arguments = args;
                    // A page size of int.MaxValue on page 1 returns every match in one page; only
                    // whether the count is above zero is used.
                    criteria.PageSize = int.MaxValue;
                    criteria.PageNumber = 1;
                    criteria.RemoteProxyOption = RemoteProxyOption.RemoteOnly;

                    // The as cast yields null for any other result type, and the next check treats
                    // that the same as no match.
                    ObservableDSOCollection elevatorLites = ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;

                    if (elevatorLites != null && elevatorLites.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TkRegisterCallAddin_ExistErrorMessage"), ManagedResources.FindResourceString("TKMessageBoxCaption"), System.Windows.MessageBoxButton.OK);
                        return false;
                    }
                }

                // This loop is reached in both Create and non-Create states, so existing objects
                // are checked only when "Name" is among the changed properties.
                foreach (string propName in changedProps)
                {
                    if (propName == "Name")
                    {
                        var args = new Object[] { _elevatoRegisterCallObjectLite.Name };
                        CollectionCriteria criteria = new CollectionCriteria();

                        criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(LiteObjects.DRATENEXElevatorDirectCallLite));
                        criteria.WhereClause = "Name = ?";
                        criteria.Arguments = args;
                        criteria.PageSize = int.MaxValue;
                        criteria.PageNumber = 1;
                        criteria.RemoteProxyOption = RemoteProxyOption.RemoteOnly;

                        ObservableDSOCollection elevatorLites = ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;

                        if (elevatorLites != null && elevatorLites.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TkRegisterCallAddin_ExistErrorMessage"), ManagedResources.FindResourceString("TKMessageBoxCaption"), System.Windows.MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                string errMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Splits "a:b" and stores b in byte 0 and a in byte 1. On a little-endian machine "1:2"
        /// gives bytes {2,1}, which is 2 + 1*256 = 258. A part above 255 makes byte.Parse throw.
        /// Input with no colon throws on the index. If a is 128 or more, the result is negative.
        /// </summary>
        private short SetKioskID(string kioskId)
        {
            string[] kioskIdSplit = kioskId.Split(':');
            byte[] kioskIdBytes = new byte[2];

            for (int i = 0; i < 2; i++)
            {
                kioskIdBytes[i] = byte.Parse(kioskIdSplit[(1 - i)]);
            }
            return BitConverter.ToInt16(kioskIdBytes, 0);
        }

        /// <summary>
        /// Only refreshes the cached object from DataObject and returns true. A DataObject of
        /// another type leaves the field null rather than throwing.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                // Retrieve ElevatoRegisterCallObjectLite
                _elevatoRegisterCallObjectLite = this.DataObject as DRATENEXRegisterCallObjectLite;
                return true;
            }
            catch (Exception ex)
            {
                string errMessage = string.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message);


            }
            return false;
        }

        public void SaveDone()
        {
           
        }

        /// <summary>
        /// Marks the input handled when any character is not a digit, so the text never reaches the
        /// box. char.IsDigit also accepts non-Latin decimal digits. Empty input passes.
        /// </summary>
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Check the input and make sure that it's a Number.
            if (e.Text.Where(c => !char.IsDigit(c)).Any())
            {
                e.Handled = true; // Input is not a Number.
            }
        }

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
            _elevatoRegisterCallObjectLite = this.DataObject as DRATENEXRegisterCallObjectLite;

            // Bindings in the XAML resolve against the lite object. They see null if DataObject is
            // not of that type.
            this.DataContext = _elevatoRegisterCallObjectLite;

            // Unsubscribes so the setup runs only on the first Loaded, not each time the control
            // is re-added to the visual tree.
            this.Loaded -= this.ReceiverGeneralEditor_Loaded;
        }

        #region properties

        public bool InitiallyExpanded
        {
            get { return (bool)this.GetValue(InitiallyExpandedProperty); }
            set { this.SetValue(InitiallyExpandedProperty, value); }
        }

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(RegisterCallDetails), new UIPropertyMetadata(false));

        public bool DisplayExpander
        {
            get { return (bool)this.GetValue(DisplayExpanderProperty); }
            set { this.SetValue(DisplayExpanderProperty, value); }
        }

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(RegisterCallDetails), new UIPropertyMetadata(true));

        public object HeaderTitle
        {
            get { return this.GetValue(HeaderTitleProperty); }
            set { this.SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// The default header text is read from resources once, when the static field is
        /// initialized, and is shared by every instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(RegisterCallDetails), new UIPropertyMetadata((ManagedResources.FindResourceString("TkRegisterCallAddinDetails"))));


        public object DataObject
        {
            get { return this.GetValue(DataObjectProperty); }
            set
            {
                this.SetValue(DataObjectProperty, value);
                // WPF bindings and styles call SetValue directly, not this setter, so
                // PropertyChanged is raised only when code assigns the CLR property.
                this.OnPropertyChanged("DataObject");
            }
        }

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(RegisterCallDetails));

        #endregion
        #region IPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion

    }

}
