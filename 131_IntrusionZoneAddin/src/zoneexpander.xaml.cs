using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.ComponentModel;
using System.Data;
using System.Windows;

namespace IntrusionZoneAddin
{
    /// <summary>
    /// Interaction logic for ZoneExpander.xaml
    /// </summary>
    public partial class ZoneExpander : UserControlBase, INotifyPropertyChanged
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
    typeof(bool), typeof(ZoneExpander), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
            typeof(bool), typeof(ZoneExpander), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header text is looked up in the resources once, when the type is
        /// initialised. It is then shared by every instance, so a later change to the resources
        /// does not reach it.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
            typeof(object), typeof(ZoneExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("ZoneAddin_Expander")));

      
      
        /// <summary>
        /// Has no default value, so it is null until a caller sets it.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",
            typeof(object), typeof(ZoneExpander));

     
        /// <summary>
        /// Holds null when DataObject is not an Itv2ZoneLite.
        /// </summary>
        private Itv2ZoneLite zoneLite;
        
        
        /// <summary>
        /// Initializes a new instance of the IntrusionZoneAddin.ZoneExpander class
        /// </summary>
        public ZoneExpander(bool expanded)
        {
            InitializeComponent();
            this.Loaded += ZoneExpanderLoaded;
            this.InitiallyExpanded = expanded;
        }
      

        #region UserControlBase
        /// <summary>
        /// Publish any events or methods (services) here. Nothing published by default
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Unsubscribe from your events and bye bye
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Gets called when AddIn Framework shows your AddIn
        /// </summary>
        /// <param name="appServices">AppServices interface with Core functionality</param>
        /// <param name="uniqueInstance">IAppServices makes the uniqueInstance not null if this instance was created by another AddIn via the RequestAddIn with UniqueInstance = true</param>
        /// <param name="optionalArgs">Dataset with any optional args</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion UserControlBase
     
        /// <summary>
        /// Runs once, because the handler detaches itself. DataContext takes the zone as it is at
        /// first load. Setting DataObject afterwards does not rebind the ComboBox, and a non-zone
        /// object leaves DataContext null.
        /// </summary>
        private void ZoneExpanderLoaded(object sender, RoutedEventArgs e)
        {
            zoneLite = this.DataObject as Itv2ZoneLite;
            this.DataContext = zoneLite;
            this.Loaded -= ZoneExpanderLoaded;
        }

        #region Properties
        /// <summary>
        /// Gets/Sets expander value
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }
        /// <summary>
        /// Gets/Sets expander value
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets/Sets header value
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
      
        /// <summary>
        /// class owner
        /// </summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                // PropertyChanged fires only when the value is set through this wrapper. WPF
                // bindings and styles call SetValue directly and raise nothing here.
                SetValue(DataObjectProperty, value);
                this.OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property)
        {
            // With no subscriber attached, the notification is dropped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged Members
    }
}
