/*
 * Shows the status of one Galaxy output as a WPF user control that plugs into the client framework
 * as an add-in. Hosts set it up through dependency properties for the expander state, the header
 * text and the object to show. When the control first loads, it casts DataObject to
 * GalaxyOutputLite and makes that the DataContext, so the XAML bindings read from that object. The
 * DataObject setter also raises PropertyChanged for listeners of this control.
 */
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.ComponentModel;
using System.Data;
using System.Windows;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    /// <summary>
    /// Interaction logic for GalaxyOutputStatus.xaml
    /// </summary>
    public partial class GalaxyOutputStatus : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the cast DataObject; it stays null when DataObject is null or not a
        /// GalaxyOutputLite, which leaves DataContext null.
        /// </summary>
        private GalaxyOutputLite _galaxyOutputLite;

        #region Dependency Properties
        public static readonly DependencyProperty InitiallyExpandedProperty =
        DependencyProperty.Register("InitiallyExpanded", typeof(bool),
            typeof(GalaxyOutputStatus),
            new UIPropertyMetadata(true));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool),
            typeof(GalaxyOutputStatus),
            new UIPropertyMetadata(true));

        /// <summary>
        /// The default header text is looked up once, when the static field is initialized, and
        /// every instance shares it until the value is overridden.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object),
            typeof(GalaxyOutputStatus),
            new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxyOutputAddin_OutputStatus_HeaderLabel")));

        public static readonly DependencyProperty DataObjectProperty =
                    DependencyProperty.Register("DataObject", typeof(object),
                    typeof(GalaxyOutputStatus));
 
        #endregion properties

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
        /// Only assignments through this property raise PropertyChanged; a binding or a direct
        /// SetValue call writes the dependency property and skips it.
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


        public GalaxyOutputStatus()
        {
            InitializeComponent();
            Loaded += GalaxyOutputStatus_Loaded;
        }


        #region IAddInCore inteface implementaiton
        public override void PublishEventsAndMethods()
        {
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion IAddInCore inteface implementation

        #region Event Handlers
        private void GalaxyOutputStatus_Loaded(object sender, RoutedEventArgs e)
        {
            // The as cast yields null for any other type instead of throwing.
            if( DataObject != null)
                _galaxyOutputLite = DataObject as GalaxyOutputLite;
            DataContext = _galaxyOutputLite;

            // Detaching the handler means DataContext is fixed at first load: a DataObject set
            // later does not reach the bindings, and a later Loaded event does not read it again.
            Loaded -= GalaxyOutputStatus_Loaded;
        }

        #region INotifyPropertyChanged Members

        public void OnPropertyChanged(string property)
        {
            // With no subscribers the event is null and the call does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion
    }
}
