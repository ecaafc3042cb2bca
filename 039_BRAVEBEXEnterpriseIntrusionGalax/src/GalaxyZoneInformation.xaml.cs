/*
 * Shows a Galaxy zone's information panel as a WPF user control hosted by the client framework.
 * The host hands the zone in through the DataObject dependency property. On the first Loaded event
 * the control casts that object to GalaxyZoneLite, makes it the DataContext, and fills the board
 * text box and both check boxes directly. InitiallyExpanded, DisplayExpander and HeaderTitle are
 * dependency properties whose defaults are fixed when they are registered.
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
    /// Interaction logic for GalaxyZoneInformation.xaml
    /// </summary>
    public partial class GalaxyZoneInformation : UserControlBase, INotifyPropertyChanged
    {
        public GalaxyZoneInformation()
        {
            InitializeComponent();
            // The handler detaches itself after its first run, so DataObject must already be set
            // when the control first loads, and later changes to DataObject do not refresh the
            // view.
            Loaded += GalaxyZoneInformation_Loaded;
        }

        /// <summary>
        /// Stays null when DataObject is null or is not a GalaxyZoneLite.
        /// </summary>
        private GalaxyZoneLite _galaxyZoneLite;

        public override void PublishEventsAndMethods()
        {
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void GalaxyZoneInformation_Loaded(object sender, RoutedEventArgs e)
        {
            var item = DataObject;
            if (item != null)
            {
                // The as cast yields null for any other type instead of throwing, so a wrong
                // object just leaves the view empty.
                _galaxyZoneLite = item as GalaxyZoneLite;
            }
            DataContext = _galaxyZoneLite;
            if (_galaxyZoneLite != null)
            {
                // A board whose ID equals the device ID is the main board; otherwise the ID is
                // shown, e.g. BoardID 3 with DeviceID 1 gives Board-3.
                txtBoard.Text = _galaxyZoneLite.BoardID == _galaxyZoneLite.DeviceID ? "Main Board" : "Board-" + _galaxyZoneLite.BoardID;
                // These check boxes are set once here rather than bound, so they show the zone's
                // flags only as they were at load time.
                CheckBoxSendToJournal.IsChecked = _galaxyZoneLite.SendToJournal;
                CheckBoxSendToMonitoringStation.IsChecked = _galaxyZoneLite.SendToMonitorStation;
            }
            Loaded -= GalaxyZoneInformation_Loaded;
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
            typeof(Boolean), typeof(GalaxyZoneInformation), new UIPropertyMetadata(true));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander",
            typeof(Boolean), typeof(GalaxyZoneInformation), new UIPropertyMetadata(true));

        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle",
            typeof(Object), typeof(GalaxyZoneInformation), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxyZoneAddin_ZoneInformation_HeaderLabel")));

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // PropertyChanged fires only when the value goes through this wrapper; bindings or
                // direct SetValue calls on DataObjectProperty bypass it.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject",
            typeof(object), typeof(GalaxyZoneInformation));

        #region "INotifyPropertyChanged Members"

        public event PropertyChangedEventHandler PropertyChanged;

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
