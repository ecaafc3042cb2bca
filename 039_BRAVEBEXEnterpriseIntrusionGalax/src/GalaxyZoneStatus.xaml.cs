/*
 * Shows a Galaxy zone's status panel as a WPF user control hosted by the client framework. The
 * host passes the zone in the DataObject dependency property. On the first Loaded event the
 * control casts it to GalaxyZoneLite and makes it the DataContext. Unlike the information panel,
 * this control sets no fields by hand. InitiallyExpanded, DisplayExpander and HeaderTitle are
 * dependency properties with defaults fixed at registration.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// Interaction logic for GalaxyZoneStatus.xaml
    /// </summary>
    public partial class GalaxyZoneStatus : UserControlBase, INotifyPropertyChanged
    {
        public GalaxyZoneStatus()
        {
            InitializeComponent();
            // The handler runs once and then unsubscribes, so DataObject has to be set before the
            // first load; later assignments are not picked up.
            Loaded += GalaxyZoneStatus_Loaded;
        }

        /// <summary>
        /// Remains null if DataObject is null or holds some type other than GalaxyZoneLite.
        /// </summary>
        private GalaxyZoneLite _galaxyZoneLite;

        public override void PublishEventsAndMethods()
        {
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void GalaxyZoneStatus_Loaded(object sender, RoutedEventArgs e)
        {
            var item = DataObject;
            if (item != null)
            {
                // The as cast returns null instead of throwing for an unexpected type, leaving
                // DataContext null.
                _galaxyZoneLite = item as GalaxyZoneLite;
            }
            DataContext = _galaxyZoneLite;
            Loaded -= GalaxyZoneStatus_Loaded;
        }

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

        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded",
            typeof(Boolean), typeof(GalaxyZoneStatus), new UIPropertyMetadata(true));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander",
            typeof(Boolean), typeof(GalaxyZoneStatus), new UIPropertyMetadata(true));

        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle",
            typeof(Object), typeof(GalaxyZoneStatus), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxyZoneAddin_ZoneStatus_HeaderLabel")));

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // Only assignments through this wrapper raise PropertyChanged; bindings or direct
                // SetValue calls on DataObjectProperty bypass it.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject",
            typeof(object), typeof(GalaxyZoneStatus));

        #region "INotifyPropertyChanged Members"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
