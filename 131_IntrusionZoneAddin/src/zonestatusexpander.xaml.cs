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
    /// Interaction logic for ZoneStatusExpander.xaml
    /// </summary>
    public partial class ZoneStatusExpander : UserControlBase, INotifyPropertyChanged
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
    typeof(bool), typeof(ZoneStatusExpander), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
            typeof(bool), typeof(ZoneStatusExpander), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header is taken from the resources when the type is initialised and is
        /// shared by every instance of this control.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
            typeof(object), typeof(ZoneStatusExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("ZoneStatusAddin_Expander")));



        /// <summary>
        /// Null until a caller assigns it, because no default value is given.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",
            typeof(object), typeof(ZoneStatusExpander));


        /// <summary>
        /// Null whenever DataObject is not an Itv2ZoneLite.
        /// </summary>
        private Itv2ZoneLite zoneLite;


        /// <summary>
        /// Initializes a new instance of the IntrusionZoneAddin.ZoneStatusExpander class
        /// </summary>
        public ZoneStatusExpander(bool expanded)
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
        /// Handles only the first Loaded and then removes itself. The zone present at that moment
        /// becomes the DataContext, and later DataObject assignments leave it unchanged.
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
                // Only assignments made through this property raise PropertyChanged. SetValue
                // called from bindings or styles skips the wrapper.
                SetValue(DataObjectProperty, value);
                this.OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property)
        {
            // Nothing is raised when no handler is attached.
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
