/*
 * Lists the zones linked to one secondary device inside a WPF user control. The host supplies the
 * device through the DataObject dependency property. On the first Loaded event the control casts
 * it, makes it the DataContext and calls LoadSecondaryDeviceOutputs. That method fetches the
 * device's output mapping rows and every output sharing its DeviceGUID, joins them on the output
 * GUID and binds one OutputInfo row per match. InitiallyExpanded, DisplayExpander and HeaderTitle
 * only carry display settings for the XAML.
 */
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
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
    public partial class GalaxySecondaryDeviceOutputs : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Device read from DataObject on load. It is null when DataObject is unset or of another
        /// type. Both the DataContext and every query in LoadSecondaryDeviceOutputs read it.
        /// </summary>
        GalaxySecondaryDeviceLite _galaxySecondaryDeviceLite;
        private ObservableCollection<OutputInfo> _assignedOutputs;

        public GalaxySecondaryDeviceOutputs() : base()
        {
            InitializeComponent();

            // The work waits for Loaded rather than running here, so DataObject is read only after
            // construction, when a value assigned to it after the constructor is available.
            Loaded += GalaxySecondaryDeviceOutputs_Loaded;
        }

        public override void PublishEventsAndMethods()
        {

        }
        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void GalaxySecondaryDeviceOutputs_Loaded(object sender, RoutedEventArgs e)
        {
            object dataObj = DataObject;
            // A null or wrongly typed DataObject leaves the field null. The load that follows then
            // throws on its first argument access, and the catch there leaves the list unbound.
            if (dataObj != null)
            {
                _galaxySecondaryDeviceLite = dataObj as GalaxySecondaryDeviceLite;
            }

            // This is set before loading, so XAML bindings to the device resolve even if the
            // output queries fail.
            this.DataContext = _galaxySecondaryDeviceLite;

            LoadSecondaryDeviceOutputs();

            // Detaching makes the load run once. WPF raises Loaded again whenever the control
            // rejoins a visual tree, and without this the queries would repeat.
            Loaded -= GalaxySecondaryDeviceOutputs_Loaded;
        }

        /// <summary>
        /// Runs the queries through ClientServerConnection and then builds the bound list. An
        /// exception from a query, from an as-cast that yields null, or from casting a column value
        /// ends the method with ItemsSource unchanged.
        /// </summary>
        private void LoadSecondaryDeviceOutputs()
        {
            try
            {
                // Get the outputs mapped to the secondary device.
                var lstSecondaryDeviceOutputMappingLite = new CollectionCriteria(new GalaxySecondaryDeviceOutputPairLite().DsoType);
                // Mapping rows are matched on the device's own ObjectIdentifier Guid, not on
                // DeviceGUID, which identifies the parent shared with the outputs queried next.
                lstSecondaryDeviceOutputMappingLite.WhereClause = "SecondaryDeviceGuid = ?";
                lstSecondaryDeviceOutputMappingLite.Arguments = new object[] { _galaxySecondaryDeviceLite.ObjectIdentifier.Guid };
                lstSecondaryDeviceOutputMappingLite.PageNumber = 1;
                // Page 1 with a page size of int.MaxValue asks for every matching row in one page.
                lstSecondaryDeviceOutputMappingLite.PageSize = int.MaxValue;

                var dsoObsSecondaryDeviceOutputsPairs = ClientServerConnection.Instance.FindObservableCollection(lstSecondaryDeviceOutputMappingLite, false) as ObservableDSOCollection;

                //Get All Outputs Attached to that panel
                var lstOutputsLite = new CollectionCriteria(new GalaxyOutputLite().DsoType);
                // Outputs are selected by the parent DeviceGUID, so this set also holds outputs
                // not mapped to this device; the join narrows it.
                lstOutputsLite.WhereClause = "DeviceGUID = ?";
                lstOutputsLite.Arguments = new object[] { _galaxySecondaryDeviceLite.DeviceGUID };
                lstOutputsLite.PageNumber = 1;
                lstOutputsLite.PageSize = int.MaxValue;

                var dsoObsOutputs = ClientServerConnection.Instance.FindObservableCollection(lstOutputsLite, false) as ObservableDSOCollection;

                //Get All Secondary Devices Attached to that panel
                var lstSecondaryDeviceLite = new CollectionCriteria(new GalaxySecondaryDeviceLite().DsoType);
                lstSecondaryDeviceLite.WhereClause = "DeviceGUID = ?";
                lstSecondaryDeviceLite.Arguments = new object[] { _galaxySecondaryDeviceLite.DeviceGUID };
                lstSecondaryDeviceLite.PageNumber = 1;
                lstSecondaryDeviceLite.PageSize = int.MaxValue;
                var dsoObsSecondaryDevices = ClientServerConnection.Instance.FindObservableCollection(lstSecondaryDeviceLite, false) as ObservableDSOCollection;


                // This is an inner join: each output whose GUID equals a mapping row's OutputGUID
                // yields one row per matching mapping. For example, outputs A, B and C with
                // mapping rows for B and C give rows for B and C. A mapping for an output missing
                // from the parent is dropped, and two mappings for B give B twice. OutputBoard is
                // the secondary device's name on every row, and OutputType is the integer type as
                // text, so 3 becomes "3".
                _assignedOutputs = new ObservableCollection<OutputInfo>(dsoObsOutputs
                                .Join(dsoObsSecondaryDeviceOutputsPairs, dsoOutputsPanelMapping => dsoOutputsPanelMapping["GUID"],
                                dsoSecondaryDeviceOutputMappings => dsoSecondaryDeviceOutputMappings["OutputGUID"],
                                (dsoOutputsPanelMapping, dsoSecondaryDeviceOutputMappings) =>
                                    new OutputInfo
                                    {
                                        OutputGUID = (Guid)dsoOutputsPanelMapping["GUID"],
                                        OutputName = (string)dsoOutputsPanelMapping["Name"],
                                        OutputNumber = (int)dsoOutputsPanelMapping["OutputNumber"],
                                        OutputBoard = _galaxySecondaryDeviceLite.Name,
                                        OutputType = ((int)dsoOutputsPanelMapping["OutputType"]).ToString()
                                    }));

                lstViewSecondaryDeviceOutputMapping.ItemsSource = _assignedOutputs;
            }




            catch
            { }

        }

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxySecondaryDeviceOutputs), new UIPropertyMetadata(true));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxySecondaryDeviceOutputs), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header text is looked up once, when the static fields initialise, and all
        /// instances share it.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxySecondaryDeviceOutputs), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_SecondaryDeviceOutputs_HeaderLabel")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxySecondaryDeviceOutputs));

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
                // PropertyChanged is raised only through this CLR setter. A binding or a direct
                // SetValue on DataObjectProperty changes the value without raising it.
                OnPropertyChanged("DataObject");
            }
        }

        #region INotifyPropertyChanged Members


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
    /// Display row built from one output and the secondary device it is mapped to. It raises no
    /// change notifications, so later edits to a row do not refresh the list.
    /// </summary>
    public class OutputInfo
    {
        public string OutputName { get; set; }
        public int OutputNumber { get; set; }
        public Guid OutputGUID { get; set; }
        public string OutputType { get; set; }
        public string OutputBoard { get; set; }

    }

}
