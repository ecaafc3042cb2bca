using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework.AddIn;
using IntrusionLiteObjects;
using System.AddIn;
using JALBERIO.Unified.Client.Framework;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// Interaction logic for PanelServiceTroublesStatusExpander.xaml
    /// </summary>
    public partial class PanelServiceTroublesStatusExpander : UserControlBase, INotifyPropertyChanged
    {
        private Itv2PanelLite _panelLite;
 
        /// <summary>
        /// The expanded flag becomes a local value of InitiallyExpanded, which takes precedence
        /// over the registered default of false.
        /// </summary>
        public PanelServiceTroublesStatusExpander(bool expanded)
        {
            InitializeComponent();
            // DataContext is set on Loaded rather than here. A DataObject assigned after
            // construction but before the first load is still picked up.
            Loaded += PanelServiceTroubles_Loaded;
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
        /// Binds the section to the panel passed in DataObject. A null DataObject, or one that is
        /// not an Itv2PanelLite, leaves DataContext null and the bindings show nothing.
        /// </summary>
        private void PanelServiceTroubles_Loaded(object sender, RoutedEventArgs e)
        {
            _panelLite = DataObject as Itv2PanelLite;
            DataContext = _panelLite;
            // Loaded fires again each time the control re-enters the visual tree, and detaching
            // here keeps the first DataContext. A DataObject set after the first load therefore
            // never reaches DataContext.
            Loaded -= PanelServiceTroubles_Loaded;
        }

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        // Using a DependencyProperty as the backing store for InitiallyExpanded.  This enables animation, styling, binding, etc...
 
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
                                                                                                             typeof(bool),
                                                                                                             typeof(PanelServiceTroublesStatusExpander),
                                                                                                             new UIPropertyMetadata(false));
 
         
        /// <summary>
        /// Defaults to true when nothing sets it.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        // Using a DependencyProperty as the backing store for DisplayExpander.  This enables animation, styling, binding, etc...
 
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
                                                                                                         typeof(bool),
                                                                                                         typeof(PanelServiceTroublesStatusExpander),
                                                                                                         new UIPropertyMetadata(true));
 
         
        /// <summary>
        /// The registered default is a fixed English header, and any value a caller sets replaces
        /// it.
        /// </summary>
        public  object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
 
        // Using a DependencyProperty as the backing store for HeaderTitle.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
                                                                                                     typeof(object),
                                                                                                     typeof(PanelServiceTroublesStatusExpander),
                                                                                                     new UIPropertyMetadata("Service Troubles Status"));
 
      
       /// <summary>
       /// PropertyChanged is raised only when this wrapper is used. Bindings and XAML call SetValue
       /// directly, so they change the value silently.
       /// </summary>
       public  object DataObject
        {
           get { return GetValue(DataObjectProperty); }
           set { SetValue(DataObjectProperty, value); OnPropertyChanged("DataObject");}
        }
 
        // Using a DependencyProperty as the backing store for DataObject.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",typeof(object),typeof(PanelServiceTroublesStatusExpander));


        /// <summary>
        /// Does nothing when no handler is attached, so it may be called before anyone subscribes.
        /// </summary>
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
