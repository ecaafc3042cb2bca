using System.ComponentModel;
using System.Windows;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using System.Data;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    /// <summary>
	/// Interaction logic for GalaxyPartitionStatus.xaml
	/// </summary>
	public partial class GalaxyPartitionStatus : UserControlBase, INotifyPropertyChanged
    {

        #region Variables

        GalaxyPartitionLite _galaxyPartitionLite = null;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Defaults to true, so the expander starts open unless a host sets it to false.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyPartitionStatus), new UIPropertyMetadata(true));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyPartitionStatus), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header text is looked up once, when the type's static fields initialize, and
        /// is shared by every instance that doesn't set HeaderTitle.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxyPartitionStatus), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxyPartitionAddin_PartitionStatus_HeaderLabel")));

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyPartitionStatus));

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public GalaxyPartitionStatus()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(GalaxyPartitionStatus_Loaded);
        }

        #endregion

        #region IUserControl implementation

        public override void PublishEventsAndMethods()
        {
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        #endregion

        #region Events
        private void GalaxyPartitionStatus_Loaded(object sender, RoutedEventArgs e)
        {
            // DataObject must be set before the first Loaded; values assigned later never reach
            // DataContext because the handler detaches below.
            var dsoObj = this.DataObject;
            if (dsoObj != null)
            {
                _galaxyPartitionLite = dsoObj as GalaxyPartitionLite;
            }
            // When DataObject is null or not a GalaxyPartitionLite, DataContext becomes null and
            // the status bindings show nothing.
            this.DataContext = _galaxyPartitionLite;
            // Detached so the setup runs once, though WPF raises Loaded again each time the
            // control re-enters the visual tree.
            this.Loaded -= new RoutedEventHandler(GalaxyPartitionStatus_Loaded);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Property is used to determine if the Expander is initially expanded or not. If the Property value is True 
        /// then the Expander will be expanded else it will be collapsed.
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Property is used to determine if the Expander Control template is displayed or not. If the Property value is True
        /// then the Expander will be displayed else it will be not.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Property is used to set the Expander header title. It is not necessary to set this value in every instance of this Control.
        /// If not provided, the Expander will display the default header as "Partition Status".
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Gets and sets value for DataObject
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // Bindings and XAML set the value through SetValue directly, so PropertyChanged is
                // raised only when code assigns through this wrapper.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
