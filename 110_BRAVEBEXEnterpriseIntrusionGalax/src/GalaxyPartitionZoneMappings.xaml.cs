/*
 * Shows the zones assigned to one Galaxy partition in a list view. When the control loads, it
 * takes DataObject as the partition, makes it the DataContext and then calls LoadMappedZones.
 * LoadMappedZones runs two queries, one for the partition-to-zone pairs of this partition and one
 * for every zone on the partition's device. It joins them on the zone GUID and turns each match
 * into a ZoneInfo row. DataObject must be set before Loaded fires, because the load runs only
 * once.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    /// <summary>
    /// Interaction logic for GalaxyPartitionZoneMappings.xaml
    /// </summary>
    public partial class GalaxyPartitionZoneMappings : UserControlBase
    {
        #region Variables

        GalaxyPartitionLite _galaxyPartitionLite = null;
        /// <summary>
        /// Rebuilt on each call to LoadMappedZones and used as the list view's ItemsSource, so it
        /// holds only the join result from the latest load.
        /// </summary>
        private ObservableCollection<ZoneInfo> _assignedZones;
        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyPartitionZoneMappings), new UIPropertyMetadata(true));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyPartitionZoneMappings), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header is looked up once, when the static field is initialized, so every
        /// instance shows that same text unless HeaderTitle is set.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxyPartitionZoneMappings), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxyPartitionAddin_PartitionZoneMapping_HeaderLabel")));

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyPartitionZoneMappings));

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public GalaxyPartitionZoneMappings()
        {
            InitializeComponent();
            // The handler detaches itself after its first run, so the zone list is not queried
            // again when the control is unloaded and loaded again.
            this.Loaded += new RoutedEventHandler(GalaxyPartitionZoneMappings_Loaded);
        }

        #endregion

        #region IUserControl implementation

        public override void PublishEventsAndMethods()
        {
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        #endregion

        #region Events
        private void GalaxyPartitionZoneMappings_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var dsoObj = this.DataObject;
                if (dsoObj != null)
                {
                    // The 'as' cast gives null for any other type. The null then reaches
                    // LoadMappedZones, which throws on the partition's identifier and swallows the
                    // exception, leaving the list empty.
                    _galaxyPartitionLite = dsoObj as GalaxyPartitionLite;
                }

                this.DataContext = _galaxyPartitionLite;
                // LoadMappedZones catches its own exceptions, so the unsubscribe below still runs
                // after a failed load and the load is not retried.
                LoadMappedZones();
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                this.Loaded -= new RoutedEventHandler(GalaxyPartitionZoneMappings_Loaded);
            }
            catch { }
        }

        private void LoadMappedZones()
        {
            try
            {
                // First query: every partition-zone pair row whose PartitionGuid matches this
                // partition.
                CollectionCriteria collectionCriteria = new CollectionCriteria(new GalaxyPartitionZonePairLite().DsoType);
                collectionCriteria.WhereClause = "PartitionGuid = ?";
                collectionCriteria.Arguments = new object[] { _galaxyPartitionLite.ObjectIdentifier.Guid };
                collectionCriteria.PageNumber = 1;
                // Page 1 with a page size of int.MaxValue returns all matching rows in a single
                // page.
                collectionCriteria.PageSize = int.MaxValue;
                ObservableDSOCollection dsoPartitionZoneMappings = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false) as ObservableDSOCollection;

                // Second query: every zone on the same device as the partition, whether it is
                // mapped to this partition or not.
                collectionCriteria = new CollectionCriteria(new GalaxyZoneLite().DsoType);
                collectionCriteria.WhereClause = "DeviceGUID = ?";
                collectionCriteria.Arguments = new object[] { _galaxyPartitionLite.DeviceGUID };
                collectionCriteria.PageNumber = 1;
                collectionCriteria.PageSize = int.MaxValue;
                ObservableDSOCollection dsoZonesPanelMappings = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false) as ObservableDSOCollection;
                // This is an inner join from the device zones to the pairs, matched on zone GUID
                // against ZoneGUID. Zones with no pair are left out, and a zone paired twice
                // appears twice. Rows keep the order of the device zone collection. ZoneBoard
                // shows the main-board label when BoardID and DeviceID give the same text; for
                // example BoardID 3 on DeviceID 1 gives the board label followed by "- 3".
                // ZoneType parses the stored value as an enum name or number and shows the member
                // name.
                _assignedZones = new ObservableCollection<ZoneInfo>(dsoZonesPanelMappings.Join(dsoPartitionZoneMappings,
               dsoZonesPanelMapping => dsoZonesPanelMapping["GUID"],
               dsoPartitionZoneMapping => dsoPartitionZoneMapping["ZoneGUID"],
               (dsoZonesPanelMapping, dsoPartitionZoneMapping) => new ZoneInfo
               {
                   ZoneName = (string)dsoZonesPanelMapping["Name"],
                   ZoneNumber = (int)dsoZonesPanelMapping["ZoneNumber"],
                   ZoneBoard = ((dsoZonesPanelMapping["BoardID"]).ToString()).Equals((dsoZonesPanelMapping["DeviceID"]).ToString()) ? ManagedResources.FindResourceString("Galaxy_MainBoard") : (ManagedResources.FindResourceString("Galaxy_Board") + "- " + (dsoZonesPanelMapping["BoardID"])?.ToString()),
                   ZoneType = (Enum.Parse(typeof(GalaxyZoneTypesLiteEnum), (dsoZonesPanelMapping["ZoneType"]).ToString())).ToString()
               }));
                lstViewPartitionZoneMapping.ItemsSource = _assignedZones;
            }
            catch { }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Property is used to determine if the Expander is initially expanded or not. If the Property value is True 
        /// then the Expander will be expanded else it will be collapsed.
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Property is used to determine if the Expander Control template is displayed or not. If the Property value is True
        /// then the Expander will be displayed else it will be not.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Property is used to set the Expander header title. It is not necessary to set this value in every instance of this Control.
        /// If not provided, the Expander will display the default partition zone mapping header.
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Gets and sets value for DataObject
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // Only this CLR setter raises the notification. Bindings and XAML set the
                // dependency property directly, so no PropertyChanged is raised for them.
                OnPropertyChanged("DataObject");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }

    /// <summary>
    /// A display-only row for the list view. Its board and type values are already turned into
    /// text, so the view needs no converters.
    /// </summary>
    public class ZoneInfo
    {
        public string ZoneName { get; set; }
        public int ZoneNumber { get; set; }
        public string ZoneType { get; set; }
        public string ZoneBoard { get; set; }
    }
}
