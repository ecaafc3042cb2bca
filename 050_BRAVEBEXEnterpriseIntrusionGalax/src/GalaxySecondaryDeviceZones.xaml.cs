/*
 * Lists the zones linked to one secondary device inside a WPF user control. The device comes in
 * through the DataObject dependency property. On the first Loaded event it is cast, set as the
 * DataContext and passed to LoadSecondaryDeviceZones. That method reads the device's zone mapping
 * rows and all zones sharing its DeviceGUID, joins them on the zone GUID and binds the ZoneInfo
 * rows to the list view. The remaining dependency properties hold display settings.
 */
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    public partial class GalaxySecondaryDeviceZones : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Null when DataObject is unset or not a GalaxySecondaryDeviceLite. The zone queries
        /// dereference it, so a null here ends the load in its catch.
        /// </summary>
        GalaxySecondaryDeviceLite _galaxySecondaryDeviceLite;
        /// <summary>
        /// Joined rows shown by the list view, replaced with a new collection on each successful
        /// load.
        /// </summary>
        private ObservableCollection<ZoneInfo> _assignedZones;
        public GalaxySecondaryDeviceZones() : base()
        {
            InitializeComponent();

            // Deferred to Loaded so DataObject is read after construction, when a value assigned
            // after the constructor is present.
            Loaded += GalaxySecondaryDeviceZones_Loaded;
        }

        public override void PublishEventsAndMethods()
        {

        }
        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void GalaxySecondaryDeviceZones_Loaded(object sender, RoutedEventArgs e)
        {
            object dataObj = DataObject;
            if (dataObj != null)
            {
                _galaxySecondaryDeviceLite = dataObj as GalaxySecondaryDeviceLite;
            }

            this.DataContext = _galaxySecondaryDeviceLite;

            LoadSecondaryDeviceZones();

            // Removing the handler keeps the zone queries from repeating when WPF raises Loaded
            // again after the control rejoins a visual tree.
            Loaded -= GalaxySecondaryDeviceZones_Loaded;
        }

        /// <summary>
        /// An exception from any query, from an as-cast that returns null, or from a column cast
        /// ends the method, leaving ItemsSource as it was.
        /// </summary>
        private void LoadSecondaryDeviceZones()
        {
            
            try
            {
                // Get the zones mapped to the secondary device.
                var lstSecondaryDeviceZoneMappingLite = new CollectionCriteria(new GalaxySecondaryDeviceZonePairLite().DsoType);
                // Mapping rows are keyed by the device's own ObjectIdentifier Guid. The zone query
                // below uses DeviceGUID, the parent both lookups share.
                lstSecondaryDeviceZoneMappingLite.WhereClause = "SecondaryDeviceGuid = ?";
                lstSecondaryDeviceZoneMappingLite.Arguments = new object[] { _galaxySecondaryDeviceLite.ObjectIdentifier.Guid };
                lstSecondaryDeviceZoneMappingLite.PageNumber = 1;
                // A page size of int.MaxValue on page 1 requests every match in one page.
                lstSecondaryDeviceZoneMappingLite.PageSize = int.MaxValue;

                var dsoObsSecondaryDeviceZonesPairs = ClientServerConnection.Instance.FindObservableCollection(lstSecondaryDeviceZoneMappingLite, false) as ObservableDSOCollection;

                //Get All Zones Attached to that panel
                var lstZonesLite = new CollectionCriteria(new GalaxyZoneLite().DsoType);
                // This returns every zone on the parent, including zones not mapped to this
                // device. The join keeps only the mapped ones.
                lstZonesLite.WhereClause = "DeviceGUID = ?";
                lstZonesLite.Arguments = new object[] { _galaxySecondaryDeviceLite.DeviceGUID };
                lstZonesLite.PageNumber = 1;
                lstZonesLite.PageSize = int.MaxValue;

                var dsoObsZones = ClientServerConnection.Instance.FindObservableCollection(lstZonesLite, false) as ObservableDSOCollection;

                //Get All Secondary Devices Attached to that panel
                var lstSecondaryDeviceLite = new CollectionCriteria(new GalaxySecondaryDeviceLite().DsoType);
                lstSecondaryDeviceLite.WhereClause = "DeviceGUID = ?";
                lstSecondaryDeviceLite.Arguments = new object[] { _galaxySecondaryDeviceLite.DeviceGUID };
                lstSecondaryDeviceLite.PageNumber = 1;
                lstSecondaryDeviceLite.PageSize = int.MaxValue;
                var dsoObsSecondaryDevices = ClientServerConnection.Instance.FindObservableCollection(lstSecondaryDeviceLite, false) as ObservableDSOCollection;


                 // Inner join of zones with mapping rows on GUID equals ZoneGUID, giving one
                 // ZoneInfo per matching pair. For example, zones 1, 2 and 3 with mappings for 2
                 // and 3 give two rows. A mapping for a zone not on the parent is dropped, and a
                 // zone mapped twice appears twice. ZoneBoard is always the secondary device's
                 // name, and ZoneType is the integer type as text, such as 5 becoming "5".
                 _assignedZones = new ObservableCollection<ZoneInfo>(dsoObsZones
                .Join(dsoObsSecondaryDeviceZonesPairs, dsoZonesPanelMapping => dsoZonesPanelMapping["GUID"],
                dsoSecondaryDeviceZoneMappings => dsoSecondaryDeviceZoneMappings["ZoneGUID"],
                (dsoZonesPanelMapping, dsoSecondaryDeviceZoneMappings) =>
                    new ZoneInfo
                    {
                        ZoneGUID =  (Guid)dsoZonesPanelMapping["GUID"],
                        ZoneName = (string)dsoZonesPanelMapping["Name"],
                        ZoneNumber = (int)dsoZonesPanelMapping["ZoneNumber"],
                        ZoneBoard = _galaxySecondaryDeviceLite.Name,
                        ZoneType = ((int)dsoZonesPanelMapping["ZoneType"]).ToString()
                    }));

                // Rows appear in the zone query's order and, within one zone, in mapping-row
                // order.
                lstViewSecondaryDeviceZoneMapping.ItemsSource = _assignedZones;
            }




            catch
            { }
          
        }

        /// <summary>
        /// Both display flags default to true until the host or XAML sets them.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxySecondaryDeviceZones), new UIPropertyMetadata(true));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxySecondaryDeviceZones), new UIPropertyMetadata(true));
        /// <summary>
        /// The header default is fetched from resources once, when the static fields initialise,
        /// and shared by all instances.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxySecondaryDeviceZones), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_SecondaryDeviceZones_HeaderLabel")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxySecondaryDeviceZones));

        public bool InitiallyExpanded
        {
            get
            {
                return (bool)GetValue(InitiallyExpandedProperty);
            }
            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }

        public bool DisplayExpander
        {
            get
            {
                return (bool)GetValue(DisplayExpanderProperty);
            }
            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }

        public object HeaderTitle
        {
            get
            {
                return GetValue(HeaderTitleProperty);
            }
            set
            {
                SetValue(HeaderTitleProperty, value);
            }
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
                // PropertyChanged fires only through this setter. Setting DataObjectProperty by
                // binding or SetValue skips it, and a value set after the first Loaded is not
                // reloaded.
                OnPropertyChanged("DataObject");
            }
        }

        #region INotifyPropertyChanged Members


        /// <summary>
        /// Raises PropertyChanged for the given name. It does nothing when the event has no
        /// subscribers.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
    /// <summary>
    /// Display row pairing one zone with the secondary device it is mapped to. It sends no change
    /// notifications, so edits made after binding do not refresh the list.
    /// </summary>
    public class ZoneInfo
    {
        public string ZoneName { get; set; }
        public int ZoneNumber { get; set; }
        public Guid ZoneGUID { get; set; }
        public string ZoneType { get; set; }
        public string ZoneBoard { get; set; }

    }
}
