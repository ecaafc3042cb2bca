/*
 * A WPF user control that shows a zone's configuration by binding to an Itv2ZoneLite. Its settings
 * are dependency properties: whether the expander starts expanded, whether it is shown at all, a
 * header that defaults to a localized string, and the data object. On the first Loaded event,
 * DataObject is cast to Itv2ZoneLite and set as the DataContext, and then the handler detaches
 * itself. DataObject must therefore be set before the control loads, because later changes do not
 * update DataContext.
 */
using JALBERIO.Unified.Client.Framework.AddIn;
using System.ComponentModel;
using JALBERIO.Unified.Client.Core;
using JALBERIO.Unified.Client.Framework;
using System;
using JALBERIO.Unified.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using System.Windows;
using IntrusionLiteObjects;

namespace IntrusionZoneAddin
{
    /// <summary>
    /// Interaction logic for ZoneConfiguration.xaml
    /// </summary>
    public partial class ZoneConfiguration : UserControlBase, INotifyPropertyChanged
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(ZoneConfiguration), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ZoneConfiguration), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header is looked up once, when the static field is registered, and every
        /// instance shares it.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(ZoneConfiguration), new UIPropertyMetadata(ManagedResources.FindResourceString("Itv2ZoneConfiguration")));

        /// <summary>
        /// No metadata is given, so the default is null.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(ZoneConfiguration));

        /// <summary>
        /// Null when DataObject is not an Itv2ZoneLite.
        /// </summary>
        Itv2ZoneLite zoneLite;
        public ZoneConfiguration(bool expanded)
        {
            InitializeComponent();
            Loaded += ZoneConfigurationLoaded;
            // Set after InitializeComponent, so this value replaces the registered default of
            // false.
            InitiallyExpanded = expanded;
        }

        void ZoneConfigurationLoaded(object sender, RoutedEventArgs e)
        {
            // The as cast gives null for any other type, which leaves DataContext null.
            zoneLite = DataObject as Itv2ZoneLite;

            DataContext = zoneLite;
            // Because the handler is removed, loading the control a second time does not refresh
            // DataContext from a new DataObject.
            Loaded -= ZoneConfigurationLoaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        /// <summary>
        /// Gets or sets if the Expander is expanded initially
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the Expander is to be displayed
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Header for the Expander
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Data Object
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // PropertyChanged fires only when the value is set through this wrapper. Bindings
                // and direct SetValue calls bypass the CLR setter.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");

            }
        }

        public void OnPropertyChanged(string property)
        {
            // With no subscribers the event field is null, so the call is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
