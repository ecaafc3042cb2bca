using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework.AddIn;
using IntrusionLiteObjects;
using System.Data;
using System.AddIn;
using System.ComponentModel;
using JALBERIO.Unified.Client.Framework;
using System.Windows.Controls.Primitives;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// Interaction logic for PanelStatusExpander.xaml
    /// </summary>
    public partial class PanelStatusExpander : UserControlBase,INotifyPropertyChanged
    {
         /// <summary>
         /// Assigned only in PanelExpanderLoaded, and null until then.
         /// </summary>
         private Itv2PanelLite panelLite;

         public PanelStatusExpander(bool expanded)
        {
            InitializeComponent();
            // DataContext is taken on Loaded, not here, because DataObject is normally set after
            // the constructor returns.
            Loaded += PanelExpanderLoaded;
            // The expanded flag is stored as a local value, overriding the registered default of
            // false.
            InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Methods to be implemented by derived class in order to publish their
        /// events and methods. This is done to make the Framework stable against
        /// updates to the existing applications. When new interfaces need to be
        /// added, simply add a new version of UsercontrolBase instead of updating
        /// it. The old versions will still be supported.
        /// Remember to call the base class (UsercontrolBase) method to ensure all
        /// framework necessities are fullfilled.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Method called when the application is shutting down. Release references
        /// and cleanup if nessacery. Remember to call the base class (UsercontrolBase)
        /// method to ensure all framework necessities are fullfilled.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Method is being called by the Framework. It supplyes the Addin with a
        /// reference to the Framework AppServices. The services provided allows
        /// message communication between addins. Remember to call the base class
        /// (UsercontrolBase) method to ensure all framework necessities are
        /// fullfilled.
        /// </summary>
        /// <param name="appServices"></param>
        /// <param name="uniqueInstance"></param>
        /// <param name="optionalArgs"></param>
        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Call the UserControlBase Initialize.
            base.Initialize(appServices, uniqueInstance, optionalArgs);

        }

        /// <summary>
        /// Copies DataObject into DataContext once. If DataObject is null, panelLite is not
        /// assigned and keeps its prior value, which is null on the only run. A non-null object of
        /// another type also gives null through the as cast.
        /// </summary>
        private void PanelExpanderLoaded(object sender,RoutedEventArgs e)
        {
            if (DataObject != null)
            {
                panelLite = DataObject as Itv2PanelLite;
            }
            DataContext = panelLite;
            // Loaded can fire again when the control is re-hosted, so detaching keeps the first
            // DataContext. A later DataObject change is not applied.
            Loaded -= PanelExpanderLoaded;
        }

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }
        // Using a DependencyProperty as the backing store for InitiallyExpanded.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
                                                                                                            typeof(bool),
                                                                                                            typeof(PanelStatusExpander),
                                                                                                            new UIPropertyMetadata(false));
        /// <summary>
        /// Defaults to true when nothing sets it.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
                                                                                                         typeof(bool),
                                                                                                         typeof(PanelStatusExpander),
                                                                                                         new UIPropertyMetadata(true));
        /// <summary>
        /// The default is looked up once, when the static field is initialized. Later changes to
        /// the resource do not alter the default.
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
        // Using a DependencyProperty as the backing store for HeaderTitle.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
                                                                                                    typeof(object),
                                                                                                    typeof(PanelStatusExpander),
                                                                                                    new UIPropertyMetadata(ManagedResources.FindResourceString("PanelAddin_StatusExpander")));


        /// <summary>
        /// Only this wrapper raises PropertyChanged. Values set by bindings or XAML go through
        /// SetValue and raise nothing.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); OnPropertyChanged("DataObject");}
        }

        // Using a DependencyProperty as the backing store for DataObject.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",typeof(object),typeof(PanelStatusExpander));



        #region INotifyPropertyChanged Members

        /// <summary>
        /// Guarded so that raising with no subscribers does not throw.
        /// </summary>
        public void OnPropertyChanged(string property)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    
    }
}
