/*
 * Shows a kiosk's status in an expander section whose default header text comes from a resource
 * string. After the control loads, it refreshes the status text box from its binding and sets the
 * online status label from a resource string in code. The other members pass lifecycle calls to
 * the base class, test whether a sender is a CoreDSO, or expose dependency properties that the
 * XAML can bind to.
 */
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ManagedResources = JALBERIO.Unified.Client.Framework.ManagedResources;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public partial class KioskStatus : UserControlBase
    {

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(KioskStatus), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(KioskStatus), new UIPropertyMetadata(true));
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(KioskStatus), new UIPropertyMetadata(ManagedResources.FindResourceString("TKKioskAddin_Status")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(KioskStatus));
        /// <summary>
        /// Unlike the schedule control, this one always starts expanded; the refresh waits for
        /// Loaded so the named elements and their bindings exist.
        /// </summary>
        public KioskStatus()
        {
            InitializeComponent();
            this.Loaded += Edit_Loaded;
            InitiallyExpanded = true;

        }
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler makes the refresh run once, even if the control is loaded
            // again.
            this.Loaded -= Edit_Loaded;

            // GetBindingExpression returns null when Text has no binding, hence the check before
            // UpdateTarget.
            var textbindings = status.GetBindingExpression(TextBox.TextProperty); //Get the BindingExpression object for the Text
            OnlineStatus.Content = ManagedResources.FindResourceString("TKKioskAddin_OnlineStatus"); //Strings are not getting in .Resx
            if (textbindings != null)
            {
                textbindings.UpdateTarget(); //Update the target (again)
            }
        }
        /// <summary>
        /// Returns true only for a CoreDSO sender; a null sender or any other type gives false.
        /// </summary>
        public bool ValidateCoreDSO(object sender, System.EventArgs e)
        {
            var sendingObject = sender as CoreDSO;
            return sendingObject is CoreDSO;
        }
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        public override void PublishEventsAndMethods()
        {

        }

        public override void Shutdown()
        {
            base.Shutdown();
        }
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


        /// <summary>
        /// Assigning from code also raises PropertyChanged; bindings set the value through SetValue
        /// and skip this setter.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");

            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
