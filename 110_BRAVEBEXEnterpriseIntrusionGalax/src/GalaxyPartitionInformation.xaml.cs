using JALBERIO.Unified.Client.Framework.Interfaces;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    public partial class GalaxyPartitionInformation : UserControlBase, INotifyPropertyChanged
    {
        #region Class members

        private GalaxyPartitionLite _galaxyPartitionLite;

        /// <summary>
        /// Expanded by default, unlike the editor's InitiallyExpanded default of false.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyPartitionInformation), new UIPropertyMetadata(true));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyPartitionInformation), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header text is looked up once, when the property is registered. A later
        /// resource change does not alter the default.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxyPartitionInformation), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxyPartitionAddin_PartitionInformation_HeaderLabel")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(Object), typeof(GalaxyPartitionInformation));
        #endregion

        public GalaxyPartitionInformation()
        {
            InitializeComponent();
            Loaded += GalaxyPartitionInformation_Loaded;
        }

        /// <summary>
        /// Required to force the publishing of events by a control or addin so that the leakage detector can analyze it.
        /// If the control method is a function or does not have event publisher/subscription mechanism (like WPF Framework Element)
        /// a dummy function for that event type and event subscription needs to be added so the leakage tester doesn't error out
        /// attempting to look for a subscription to the event(s).
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Initialize the add-in with services from the core client.
        /// </summary>
        /// <param name="appServices">Application services object.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        /// <param name="optionalArgs">The optional args used for launching the add-in or passing back a CoreDSO.</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void GalaxyPartitionInformation_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataObject != null)
            {
                // Anything other than a GalaxyPartitionLite leaves the field null.
                _galaxyPartitionLite = DataObject as GalaxyPartitionLite;
            }

            // Set even when null, so the XAML bindings (AlarmControllerID, EntryPartition,
            // ExitPartition) never fall back to an inherited data context.
            this.DataContext = _galaxyPartitionLite;
            // One-shot, so reloading the control does not reset the data context.
            Loaded -= GalaxyPartitionInformation_Loaded;
        }

        #region Public Properties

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

        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // Raised only through this CLR setter; a binding that sets the dependency property
                // directly bypasses it.
                OnPropertyChanged("DataObject");
            }
        }    

        #endregion

        #region INotifyPropertyChanged methods/events

        public void OnPropertyChanged(string property)
        {
            // Handlers are optional; with none attached, nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
