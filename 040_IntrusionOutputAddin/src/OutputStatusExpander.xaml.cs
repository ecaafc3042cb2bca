using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Data;
using System.Windows;
using System.ComponentModel;
using JALBERIO.Unified.Client.Framework;

namespace IntrusionOutputAddin
{
    /// <summary>
    /// Interaction logic for OutputStatusExpander.xaml
    /// </summary>
    public partial class OutputStatusExpander : UserControlBase, INotifyPropertyChanged
    {
        #region constructor
        private IntrusionLiteObjects.Itv2OutputLite _outputLite;

        /// <summary>
        /// Expended can be passed as a constructor, or initiallyExpanded can be set
        /// </summary>
        public OutputStatusExpander(bool expanded)
        {
            InitializeComponent();
            Loaded += OutputStatusExpanderLoaded;
            // This runs after InitializeComponent, so the constructor argument replaces the
            // registered default of false.
            InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Overridden as we don't want to publish any methods when we are the DataContext.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            //not required for this component. Only used to wire up method calls from db layer to addin.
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



        /// <summary>
        /// Once loaded, set the datacontext that this component will use - need it for the acks.
        /// </summary>
        private void OutputStatusExpanderLoaded(object sender, RoutedEventArgs e)
        {
            // A failed cast or an unset DataObject leaves _outputLite null, and the control is
            // then bound to null. DataObject is read only here, at first load, so setting it later
            // does not change the DataContext.
            _outputLite = DataObject as IntrusionLiteObjects.Itv2OutputLite;
            DataContext = _outputLite;

            // The handler is detached after its first run, so a later reload (for example,
            // re-entering the visual tree) keeps the binding source chosen at first load.
            Loaded -= OutputStatusExpanderLoaded;
        }

        #region DependencyProperties
        /// <summary>
        /// Whether the expander portion is expanded initially, when first displayed.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(OutputStatusExpander), new UIPropertyMetadata(false));

        /// <summary>
        /// Expanded can be passed as a constructor, or initiallyExpanded can be set
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(OutputStatusExpander), new UIPropertyMetadata(true));

        /// <summary>
        /// Hide the expander feature. 
        /// When false this control will only show the current state without needing to select a reader
        /// When true a left bar will show a list of readers and allow an individual reader state to be shown.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The default title is looked up once, when the type is first initialized, and every
        /// instance shares it until HeaderTitle is set.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(OutputStatusExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("OutputAddin_StatusExpander")));

        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(OutputStatusExpander));

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // Bindings, styles and XAML call SetValue directly and skip this wrapper, so
                // PropertyChanged fires only when code uses this setter. It fires even when the
                // value is unchanged.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }
        #endregion


        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
