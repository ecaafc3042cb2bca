/*
 * Shows a floor's status in a text box inside an expandable section. After the control first
 * loads, it makes the Text binding on txtStatus re-read its source once and then unhooks the
 * handler. The dependency properties match those of the details control: expansion flags, a header
 * title taken from a resource string, and a DataObject whose CLR setter also raises
 * PropertyChanged.
 */
namespace BRAVEBEX.Enterprise.Elevator.Telmerio.FloorAddin
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using JALBERIO.Unified.Client.Framework.Interfaces;

    using LanneDex.CrossFire.Common.DataServiceLayer;

    /// <summary>
    /// Interaction logic for FloorStatus.xaml
    /// </summary>
    public partial class FloorStatus : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Seeds InitiallyExpanded from the caller and leaves the binding refresh to the first
        /// Loaded.
        /// </summary>
        public FloorStatus(bool expanded)
        {
            this.InitializeComponent();
            Loaded += Edit_Loaded;

            InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Unhooks first so the refresh runs once; UpdateTarget pulls the current source value into
        /// the text box, and a missing binding is skipped.
        /// </summary>
        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= Edit_Loaded;
            BindingExpression exprOffline = txtStatus.GetBindingExpression(TextBox.TextProperty);
            if (exprOffline != null)
            {
                exprOffline.UpdateTarget();
            }
        }

        /// <summary>
        /// Returns true only when sender is a CoreDSO; e is never read, and a null sender gives
        /// false.
        /// </summary>
        public bool ValidateCoreDSO(Object sender, EventArgs e)
        {
            if (sender is CoreDSO)
            {
                return true;
            }
            return false;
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

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(FloorStatus),
                new UIPropertyMetadata(false)
            );

        public bool InitiallyExpanded
        {
            get => (bool)this.GetValue(InitiallyExpandedProperty);
            set => this.SetValue(InitiallyExpandedProperty, value);
        }

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(FloorStatus),
                new UIPropertyMetadata(true)
            );

        public bool DisplayExpander
        {
            get => (bool)this.GetValue(DisplayExpanderProperty);
            set => this.SetValue(DisplayExpanderProperty, value);
        }

        /// <summary>
        /// The default header is looked up once at static initialisation and is shared by all
        /// instances.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register(
                "HeaderTitle",
                typeof(object),
                typeof(FloorStatus),
                new UIPropertyMetadata(ManagedResources.FindResourceString("OtisFloorAddinStatus"))
            );

        public object HeaderTitle
        {
            get => this.GetValue(HeaderTitleProperty);
            set => this.SetValue(HeaderTitleProperty, value);
        }

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register(
            "DataObject",
            typeof(object),
            typeof(FloorStatus)
        );

        /// <summary>
        /// Writes through this wrapper also raise PropertyChanged; direct writes to the dependency
        /// property do not.
        /// </summary>
        public object DataObject
        {
            get => this.GetValue(DataObjectProperty);
            set
            {
                this.SetValue(DataObjectProperty, value);
                this.OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
