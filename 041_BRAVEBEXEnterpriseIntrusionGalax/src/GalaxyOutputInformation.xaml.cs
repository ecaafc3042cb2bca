using System.Data;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    /// <summary>
    /// Interaction logic for GalaxyOutputInformation.xaml
    /// </summary>
    public partial class GalaxyOutputInformation : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Identifies the InitiallyExpanded dependency property.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyOutputInformation), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the DisplayExpander dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyOutputInformation), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the HeaderTitle dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxyOutputInformation), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxyOutputAddin_OutputInformation_HeaderLabel")));

        /// <summary>
        /// This is set only when DataObject holds a GalaxyOutputLite at the time Loaded fires.
        /// </summary>
        private GalaxyOutputLite _galaxyOutputLite;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the GalaxyOutputInformation class.
        /// </summary>
        public GalaxyOutputInformation()
        {
            this.InitializeComponent();

            Loaded += GalaxyOutputInformation_Loaded;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Publish any events or methods that need to be registered.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        #endregion

        #region Public overloaded Methods

        /// <summary>
        /// Intialize this instance
        /// </summary>
        /// <param name="appServices">interface back to the controller</param>
        /// <param name="uniqueInstance">Unique instance name for this addin instance</param>
        /// <param name="optionalArgs">optional arguments if needed to create the window</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        #endregion

        #region Events

        /// <summary>
        /// Initialize view with the output information
        /// </summary>
        private void GalaxyOutputInformation_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // DataObject must be set before the first Loaded. The handler detaches itself, so
            // later DataObject changes update neither DataContext nor the board text.
            if (DataObject is GalaxyOutputLite)
            {
                _galaxyOutputLite = (GalaxyOutputLite)DataObject;
            }
            this.DataContext = _galaxyOutputLite;
            if (_galaxyOutputLite != null)
            {
                // A board whose id equals the device id is shown as the main board. For example,
                // BoardID 3 on DeviceID 1 gives "Board-3". This text is not taken from resources.
                txtBoard.Text = _galaxyOutputLite.BoardID == _galaxyOutputLite.DeviceID ? "Main Board" : "Board-" + _galaxyOutputLite.BoardID.ToString();
            }
            this.Loaded -= GalaxyOutputInformation_Loaded;
        }

        #region dependency properties

        /// <summary>
        /// Identifies the DataObject dependency property.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyOutputInformation));

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets a value indicating whether the expander should be initially opened in the view
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the expander will be displayed in the view
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the display title in view headers.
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

        /// <summary>Gets or sets the lite data object we are wrapping</summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // Only assignments through this property raise PropertyChanged. Bindings and
                // direct SetValue calls bypass it.
                OnPropertyChanged("DataObject");
            }
        }

        #region INotifyPropertyChanged Members

        // Create the OnPropertyChanged method to raise the event
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
        #endregion

        private void CBSendToMonitoringStation_OnChecked(object sender, RoutedEventArgs e)
        {
           
        }

        private void CBSendToJournal_OnChecked(object sender, RoutedEventArgs e)
        {
            
        }
        #endregion
    }
}
