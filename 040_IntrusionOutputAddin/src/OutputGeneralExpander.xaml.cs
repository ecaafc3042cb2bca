/*
 * Edits the general settings of an ITV2 output held in DataObject: its type, its per-type option
 * checkboxes and, for zone-follower outputs, the zone it follows. On first load the control binds
 * to the output. It relabels and enables the sixteen option checkboxes from an XML mapping keyed
 * by the output type, and fills the zone list from the server, filtered by the output's device.
 * Changing the type reruns that setup, clears the checkboxes and enables or empties the zone
 * picker. SaveOutput is called separately to turn the picked zone name back into a zone number on
 * the same output object.
 */
using System;
using System.Collections.Generic;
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
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;
using IntrusionLiteObjects;


namespace IntrusionOutputAddin
{
    /// <summary>
    ///  OutputGeneralExpander is used to configure output in ITV2 System.
    /// </summary>
    public partial class OutputGeneralExpander : INotifyPropertyChanged
    {
        #region Event and Dependency Properties

        /// <summary>
        /// Output being edited, re-read from DataObject in the Loaded handler and in SaveOutput.
        /// SetAttributes and both zone queries read its type and DeviceID, so it has to be assigned
        /// before they run.
        /// </summary>
        private Itv2OutputLite _outputLite;
        #endregion

        #region Constructor


        /// <summary>
        /// Initializes a new instance of the <see cref="OutputGeneralExpander" /> class.
        /// </summary>
        public OutputGeneralExpander()
        {
        }

        /// <summary>
        /// Parameterized contructor
        /// <param name="expanded"></param>
        /// </summary>
        public OutputGeneralExpander(bool expanded)
        {

            // Unlike the parameterless constructor, this one loads the XAML and registers the
            // Loaded handler, so the named controls and the load-time setup are available only on
            // instances built here.
            InitializeComponent();
            // When loading is completed, fetch the data and create the object and do other initialization stuff.
            Loaded += OutputGeneralExpanderLoaded;
            // Set after InitializeComponent; the value lives in the InitiallyExpanded dependency
            // property, whose default is false.
            InitiallyExpanded = expanded;
        }
        #endregion

        #region Overriden/Public methods
        /// <summary>
        /// Publishes the tabs, events, and methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// on shutdown this method will be called.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Initalize the new instance of output general expander.
        /// </summary>
        /// <param name="appServices"></param>
        /// <param name="uniqueInstance"></param>
        /// <param name="optionalArgs"></param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Only forwards to the base class; this control does no setup of its own here, all of
            // it happens in the Loaded handler.
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Constructs and returns the selected output lite for saving.
        /// </summary>
        /// <returns>True</returns>
        public bool SaveOutput()
        {

            // Re-reads DataObject instead of reusing the value captured at load, so a data object
            // replaced after load is the one updated. If it is not an Itv2OutputLite, nothing is
            // changed and the method still returns true.
            _outputLite = DataObject as Itv2OutputLite;

            if (_outputLite != null)
            {
                _outputLite.DeviceGUID = _outputLite.DeviceGUID;
                // When nothing is selected, ZoneFollower keeps its current value. This is always
                // the case for non-zone-follower types, whose list is cleared.
                if (cmbZoneFollower.SelectedItem != null)
                {
                    // The combo holds zone names only, so the zone is looked up again by name
                    // within the output's device to get its number. For example, selecting a zone
                    // whose ZoneNumber is 5 stores 5 in ZoneFollower.
                    var zone =
                        ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2ZoneTypeFullName,
                            "Name = ? and DeviceID = ?",
                            new object[] { cmbZoneFollower.SelectedValue.ToString(), _outputLite.DeviceID }, false) as
                            CoreDSO;
                    // If the lookup returns nothing, ZoneFollower keeps its previous value.
                    if (zone != null)
                    {
                        _outputLite.ZoneFollower = Convert.ToInt32(zone["ZoneNumber"]);
                    }
                }
            }
            // Returns true on every path, including when DataObject is not an output.
            return true;
        }

        /// <summary>
        /// Updates the values on load.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OutputGeneralExpanderLoaded(object sender, RoutedEventArgs e)
        {
            // DataObject is read only once the control has loaded, so it may be assigned after
            // construction but has to be set before the control is shown.
            _outputLite = DataObject as Itv2OutputLite;
 
            // Makes the output the source for the bindings declared in the XAML.
            DataContext = _outputLite;

            // Unhooked at once, so that a later Loaded (for example when the control is added to
            // the visual tree again) neither repeats this setup nor attaches a second
            // SelectionChanged handler.
            Loaded -= OutputGeneralExpanderLoaded;

            SetAttributes();

            cmbOutputType.SelectionChanged += cmbOutputType_SelectionChanged;
            // Invoked once by hand with a null sender. This makes the handler skip
            // ResetAttributeValues, so the option values loaded from the output are kept, while
            // the zone picker is still enabled or cleared to match the current type.
            cmbOutputType_SelectionChanged(null, null);

            if (_outputLite != null)
            {
                // An output number of zero or less locks the type combo, and the stored zone
                // selection below is then not restored.
                if (_outputLite.OutputNumber <= 0)
                {
                    cmbOutputType.IsEnabled = false;
                }
                else if (_outputLite.ZoneFollower > 0)
                {
                    // For a zone-follower output with a stored zone number, the list is refilled
                    // and the stored zone is selected. This replaces the index-0 default that the
                    // handler call above picked for zone-follower types.
                    var allZones = FetchZonesList().Select(item => item["Name"].ToString()).ToList();
                    cmbZoneFollower.ItemsSource = allZones;

                    // Looks up the zone by number within the device. FirstOrDefault yields null
                    // when no zone has that number, and the selection is then left as the handler
                    // set it.
                    var currZone = FetchZonesOnLoad(_outputLite.ZoneFollower);
                    var currZoneName = currZone.Select(item => item["Name"].ToString()).FirstOrDefault();
                    if (currZoneName != null)
                    {
                        cmbZoneFollower.SelectedValue = currZoneName;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the attribute name.
        /// </summary>
        private void SetAttributes()
        {
            // Every checkbox is first reset to its default label and disabled, so only the options
            // listed for the current type end up enabled.
            DisableAllAttributeControls();

            if (_outputLite != null)
            {
                // The type comes from the output object, not from cmbOutputType. It is matched by
                // its integer value against the Type field of each mapping.
                var outputTypeData = (int)_outputLite.ITV2OutputType;
                var xml = new Itv2XmlSerializer();

                // The mapping file is deserialized afresh on every call, which means on load and
                // again on each type change.
                var attributes = xml.DeserializeFromFile<List<OutputTypeAttributeMapping>>("OutputAttributeConfiguration.xml", null);

                // Find returns the first mapping with that type, or null when the type has none;
                // in that case all checkboxes stay disabled with their default labels.
                var mapping = attributes.Find(m => m.Type == outputTypeData);

                if (mapping != null)
                {
                    EnableAttributeControl(mapping);
                }
            }
        }

        /// <summary>
        /// Attributes check/uncheck value reset.
        /// </summary>
        private void ResetAttributeValues()
        {
            // Called only for user-initiated type changes. It unchecks all sixteen options so that
            // values chosen under the previous type are not carried over to the new one.
            ChkBoxIsOption1.IsChecked = false;
            ChkBoxIsOption2.IsChecked = false;
            ChkBoxIsOption3.IsChecked = false;
            ChkBoxIsOption4.IsChecked = false;
            ChkBoxIsOption5.IsChecked = false;
            ChkBoxIsOption6.IsChecked = false;
            ChkBoxIsOption7.IsChecked = false;
            ChkBoxIsOption8.IsChecked = false;
            ChkBoxIsOption9.IsChecked = false;
            ChkBoxIsOption10.IsChecked = false;
            ChkBoxIsOption11.IsChecked = false;
            ChkBoxIsOption12.IsChecked = false;
            ChkBoxIsOption13.IsChecked = false;
            ChkBoxIsOption14.IsChecked = false;
            ChkBoxIsOption15.IsChecked = false;
            ChkBoxIsOption16.IsChecked = false;
        }

        /// <summary>
        /// Method is called on SelectionChange of Output Type.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cmbOutputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Relabels and re-enables the checkboxes for the output's type before any values are
            // cleared.
            SetAttributes();
            // A null sender marks the manual call from the Loaded handler; only real selection
            // changes clear the checkboxes.
            if (sender != null)
            {
                ResetAttributeValues();
            }
            // Only ZoneFollower outputs follow a zone.
            if (cmbOutputType.SelectedItem != null && (Itv2OutputTypeLiteEnum)cmbOutputType.SelectedItem == Itv2OutputTypeLiteEnum.ZoneFollower)
            {
                cmbZoneFollower.IsEnabled = true;
                labelZoneFollower.IsEnabled = true;
                // The zone list is fetched from the server again on every switch to this type, and
                // the first zone is preselected, so SaveOutput stores that zone unless the user
                // picks another.
                var allZones = FetchZonesList().Select(item => item["Name"].ToString()).ToList();
                cmbZoneFollower.ItemsSource = allZones;
                cmbZoneFollower.SelectedIndex = 0;
            }
            else
            {
                // ItemsSource has to be null before Items.Clear, because WPF throws when Items is
                // modified while an ItemsSource is in use.
                cmbZoneFollower.ItemsSource = null;
                cmbZoneFollower.Items.Clear();
                cmbZoneFollower.IsEnabled = false;
                labelZoneFollower.IsEnabled = false;
            }
            
        }

        /// <summary>
        /// Fetches the list of zones .
        /// </summary>
        /// <returns></returns>
        private ObservableDSOCollection FetchZonesList()
        {
            string whereClause = null;
            object[] arguments = new object[0];

            // Zones are limited to the output's device, so _outputLite has to be set before this
            // is called.
            whereClause = "DeviceID = ? ";
            arguments = new object[] { _outputLite.DeviceID };

            // A PageSize of Int32.MaxValue on page 1 asks for every matching zone in a single
            // page.
            var filter = new CollectionCriteria
            {
                TypeFullName = new Itv2ZoneLite().DsoType,
                WhereClause = whereClause,
                Arguments = arguments,
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Browse
            };

            // The cast uses as, so the result is null if the server returns a different collection
            // type.
            var all =
                ClientServerConnection.Instance.FindObservableCollection(filter, false,
                    System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
            return all;

        }

        /// <summary>
        /// Fetches the list of zones on the basis of zone number.
        /// </summary>
        /// <returns></returns>
        private ObservableDSOCollection FetchZonesOnLoad(int zoneNumber)
        {
            string whereClause = null;
            object[] arguments = new object[0];

            // Narrows the query to the zone with the given number on the output's device; on load
            // this turns the stored ZoneFollower number back into a name.
            whereClause = "ZoneNumber = ? and DeviceID = ? ";
            arguments = new object[] { zoneNumber, _outputLite.DeviceID };

            var filter = new CollectionCriteria
            {
                TypeFullName = new Itv2ZoneLite().DsoType,
                WhereClause = whereClause,
                Arguments = arguments,
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Browse
            };

            var all =
                ClientServerConnection.Instance.FindObservableCollection(filter, false,
                    System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
            return all;
        }

        /// <summary>
        /// Enables the Control attributes.
        /// </summary>
        /// <param name="mapping"></param>
        private void EnableAttributeControl(OutputTypeAttributeMapping mapping)
        {
            // Each attribute pairs a checkbox slot (Key) with the resource name (Value) used as
            // its label. Keys outside 1 to 16 match no case and are ignored.
            foreach (var attribute in mapping.Attributes)
            {

                // For example, an attribute with Key 3 enables ChkBoxIsOption3 and labels it with
                // the resource string named in its Value.
                switch (attribute.Key)
                {
                    case 1:
                        ChkBoxIsOption1.IsEnabled = true;
                        ChkBoxIsOption1.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 2:
                        ChkBoxIsOption2.IsEnabled = true;
                        ChkBoxIsOption2.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 3:
                        ChkBoxIsOption3.IsEnabled = true;
                        ChkBoxIsOption3.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 4:
                        ChkBoxIsOption4.IsEnabled = true;
                        ChkBoxIsOption4.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 5:
                        ChkBoxIsOption5.IsEnabled = true;
                        ChkBoxIsOption5.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 6:
                        ChkBoxIsOption6.IsEnabled = true;
                        ChkBoxIsOption6.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 7:
                        ChkBoxIsOption7.IsEnabled = true;
                        ChkBoxIsOption7.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 8:
                        ChkBoxIsOption8.IsEnabled = true;
                        ChkBoxIsOption8.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 9:
                        ChkBoxIsOption9.IsEnabled = true;
                        ChkBoxIsOption9.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 10:
                        ChkBoxIsOption10.IsEnabled = true;
                        ChkBoxIsOption10.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 11:
                        ChkBoxIsOption11.IsEnabled = true;
                        ChkBoxIsOption11.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 12:
                        ChkBoxIsOption12.IsEnabled = true;
                        ChkBoxIsOption12.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 13:
                        ChkBoxIsOption13.IsEnabled = true;
                        ChkBoxIsOption13.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 14:
                        ChkBoxIsOption14.IsEnabled = true;
                        ChkBoxIsOption14.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 15:
                        ChkBoxIsOption15.IsEnabled = true;
                        ChkBoxIsOption15.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                    case 16:
                        ChkBoxIsOption16.IsEnabled = true;
                        ChkBoxIsOption16.Content = ManagedResources.FindResourceString(attribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Disable all attributes
        /// </summary>
        private void DisableAllAttributeControls()
        {
            // Default labels come from the resources Option1 through Option16, so a disabled
            // checkbox still shows a generic name.
            ChkBoxIsOption1.Content = ManagedResources.FindResourceString("Option1");
            ChkBoxIsOption1.IsEnabled = false;

            ChkBoxIsOption2.Content = ManagedResources.FindResourceString("Option2");
            ChkBoxIsOption2.IsEnabled = false;

            ChkBoxIsOption3.Content = ManagedResources.FindResourceString("Option3");
            ChkBoxIsOption3.IsEnabled = false;

            ChkBoxIsOption4.Content = ManagedResources.FindResourceString("Option4");
            ChkBoxIsOption4.IsEnabled = false;

            ChkBoxIsOption5.Content = ManagedResources.FindResourceString("Option5");
            ChkBoxIsOption5.IsEnabled = false;

            ChkBoxIsOption6.Content = ManagedResources.FindResourceString("Option6");
            ChkBoxIsOption6.IsEnabled = false;

            ChkBoxIsOption7.Content = ManagedResources.FindResourceString("Option7");
            ChkBoxIsOption7.IsEnabled = false;

            ChkBoxIsOption8.Content = ManagedResources.FindResourceString("Option8");
            ChkBoxIsOption8.IsEnabled = false;

            ChkBoxIsOption9.Content = ManagedResources.FindResourceString("Option9");
            ChkBoxIsOption9.IsEnabled = false;

            ChkBoxIsOption10.Content = ManagedResources.FindResourceString("Option10");
            ChkBoxIsOption10.IsEnabled = false;

            ChkBoxIsOption11.Content = ManagedResources.FindResourceString("Option11");
            ChkBoxIsOption11.IsEnabled = false;

            ChkBoxIsOption12.Content = ManagedResources.FindResourceString("Option12");
            ChkBoxIsOption12.IsEnabled = false;

            ChkBoxIsOption13.Content = ManagedResources.FindResourceString("Option13");
            ChkBoxIsOption13.IsEnabled = false;

            ChkBoxIsOption14.Content = ManagedResources.FindResourceString("Option14");
            ChkBoxIsOption14.IsEnabled = false;

            ChkBoxIsOption15.Content = ManagedResources.FindResourceString("Option15");
            ChkBoxIsOption15.IsEnabled = false;

            ChkBoxIsOption16.Content = ManagedResources.FindResourceString("Option16");
            ChkBoxIsOption16.IsEnabled = false;
        }
        #endregion

        #region Dependency Properties

        /// <summary>
        /// The delegate key used to look up the <see cref="InitiallyExpanded"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register(
            "InitiallyExpanded", typeof(bool), typeof(OutputGeneralExpander), new UIPropertyMetadata(false));

        /// <summary>
        /// The delegate key used to look up the <see cref="DisplayExpander"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register(
            "DisplayExpander", typeof(bool), typeof(OutputGeneralExpander), new UIPropertyMetadata(true));

        #endregion

        #region Mandatory Public Properties

        /// <summary>
        /// CLR wrapper over InitiallyExpandedProperty; reads and writes go straight to the
        /// dependency property, whose default is false.
        /// </summary>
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

        /// <summary>
        /// CLR wrapper over DisplayExpanderProperty, whose default is true.
        /// </summary>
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

        /// <summary>
        /// The delegate key used to look up the <see cref="HeaderTitle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register(
            "HeaderTitle", typeof(object), typeof(OutputGeneralExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("OutputAddin_GeneralExpander")));

        /// <summary>
        /// The delegate key used to look up the <see cref="DataObject"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register(
            "DataObject", typeof(object), typeof(OutputGeneralExpander));

        
        /// <summary>
        /// Header Property
        /// </summary>
        public object HeaderTitle
        {
            get
            {
                // The default header text is looked up once, when the static HeaderTitleProperty
                // field is initialized, so a later change to the resource does not alter the
                // default.
                return GetValue(HeaderTitleProperty);
            }
            set
            {
                SetValue(HeaderTitleProperty, value);
            }
        }

        /// <summary>
        /// Data Object
        /// </summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                //  Set Value of DataObject Dependency property.
                SetValue(DataObjectProperty, value);
                // WPF sets dependency properties through SetValue without calling this setter, so
                // PropertyChanged for DataObject fires only on assignments made through this CLR
                // property.
                OnPropertyChanged("DataObject");
            }

        }
        #endregion

        #region Mandatory Public Events

        public void OnPropertyChanged(string property)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Will be called when the property value changed. Signals the view to update it's binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
