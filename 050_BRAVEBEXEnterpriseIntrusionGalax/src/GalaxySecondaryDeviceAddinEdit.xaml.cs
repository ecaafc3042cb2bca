/*
 * Hosts the editor tab for one Galaxy secondary device. `Initialize` resolves the device from the
 * "DataObject" argument, either as a CoreDSO passed directly or as a serialized identifier fetched
 * from the server. It then sets the tab title, tab icon, DataObject and DataContext. On the first
 * Loaded event the control builds an EditorContainer holding name/description, information, zones,
 * outputs and status panels, and hides the container's save and close buttons. `LoadContents`
 * shows either that container or a loading placeholder, depending on whether the device and the
 * visual tree are both ready.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    public partial class GalaxySecondaryDeviceAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// InitiallyExpanded defaults to false, DisplayExpander to true, TabDisplayName to an empty
        /// string and TabImage to null.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof (bool), typeof (GalaxySecondaryDeviceAddinEdit),
                                        new UIPropertyMetadata(false));

        /// <summary>
        /// The field initializer gives a container even when Loaded finds no DataObject, so the
        /// button-hiding lines at the end of the Loaded handler have an object to act on. When a
        /// device is present, that instance is replaced by the one `CreateGui` builds.
        /// </summary>
        private EditorContainer _editorContainer = new EditorContainer();

        public static readonly DependencyProperty DisplayExpanderProperty =
        DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxySecondaryDeviceAddinEdit),
                                    new UIPropertyMetadata(true));

        public static readonly DependencyProperty TabDisplayNameProperty =
        DependencyProperty.Register("TabDisplayName", typeof(object), typeof(GalaxySecondaryDeviceAddinEdit),
                                    new UIPropertyMetadata(""));

        public static readonly DependencyProperty TabImageProperty =
        DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(GalaxySecondaryDeviceAddinEdit),
                                    new UIPropertyMetadata(null));

        /// <summary>
        /// No metadata is given, so DataObject is null until `Initialize` assigns the lite object.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof (object), typeof (GalaxySecondaryDeviceAddinEdit));


        /// <summary>
        /// `LoadContents` checks both flags and shows the editor only when both are true and
        /// DataObject is set.
        /// </summary>
        private bool _isLoaded;
        private bool _dataObjectLoaded;
        private string _uniqueInstance;
        private GalaxySecondaryDeviceLite _dataObjectGalaxySecondaryDeviceLite;
        private LoadingControl _loadingControl;
        private string _header;

        private NameDescriptionControl _nameDescriptionControl;
        private GalaxySecondaryDeviceInformation _galaxySecondaryDeviceInformation;
        private GalaxySecondaryDeviceZones  _galaxySecondaryDeviceZones;
        private GalaxySecondaryDeviceOutputs _galaxySecondaryDeviceOutputs;
        private GalaxySecondaryDeviceStatus _galaxySecondaryDeviceStatus;
        
        private DataSet _optionalArgs;
        private ObjectGroupControl _objectGroupControl;
        private IAppServices _appServices;
        /// <summary>
        /// Keeps the exact delegate instance so `Dispose(bool)` can remove the same listener it
        /// added.
        /// </summary>
        private EventHandler _dataObjectChangedHandler;

        public GalaxySecondaryDeviceAddinEdit()
        {
            InitializeComponent();
            Loaded += GalaxySecondaryDeviceAddinEdit_Loaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Order of teardown: the group control, the loading control, the base shutdown, then
        /// `Dispose`, which releases the editor container and the DataObject listener.
        /// </summary>
        public override void Shutdown()
        {
            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }

            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        /// <summary>
        /// Must run before Loaded, because the Loaded handler passes the services, instance name
        /// and arguments saved here on to the editor container.
        /// </summary>
        public override void Initialize(IAppServices appServicesParam, string uniqueInstanceParam, DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);
            _appServices = appServicesParam;
            _uniqueInstance = uniqueInstanceParam;
            _optionalArgs = optionalArgsParam;

            LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO currentDso = null;
            // Reads the argument as a plain object first, so a CoreDSO passed in directly is used
            // without a server lookup.
            var dsoParam = optionalArgsParam.GetArgValue<object>("DataObject", null);
            if (dsoParam is LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)
            {
                currentDso = dsoParam as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
            }
            else if (optionalArgsParam.GetArgValue<string>("DataObject", "0").Contains(","))
            {
                // A string argument is looked up on the server only when it contains a comma. A
                // missing argument yields the default "0", which has none, so currentDso stays
                // null and the tab stays in the loading state.
                var objId = optionalArgsParam.GetArgValue<string>("DataObject", "0");
                // Get secondary device object from the server
                var coreDso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
                    GuiStaticLibrary.XmlDeserializeObjectIdentifier(objId), false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                currentDso = coreDso;
            }

            if (currentDso != null)
            {
                _dataObjectGalaxySecondaryDeviceLite = currentDso.GetLiteDsoFromCoreDso() as GalaxySecondaryDeviceLite;
                // Asks the app services for the "ClassImage" element of the client type mapped
                // from the DSO's type name. Only an Image result supplies the tab icon; anything
                // else leaves TabImage null.
                var tabImage =
                appServicesParam.CreateUIElement(currentDso.TypeFullName.GetClientTypeFromDsoType(), "ClassImage", null) as
                Image;
                if (tabImage != null)
                {
                    TabImage = tabImage.Source;
                }

                TabDisplayName = _dataObjectGalaxySecondaryDeviceLite.Name;
                // An empty device name is replaced by the "GalaxySecondaryDeviceAddin_NewTab"
                // resource string.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_NewTab");
                }

                // DataObject and DataContext point at the same lite instance, so bindings and the
                // Loaded handler see one object.
                DataObject = _dataObjectGalaxySecondaryDeviceLite;
                DataContext = _dataObjectGalaxySecondaryDeviceLite;

                _dataObjectLoaded = true;
            }

            // The header is kept as the text of the loading placeholder that `LoadContents`
            // creates.
            _header = optionalArgsParam.GetArgValue<string>("Header", string.Empty);          
            
        }

        /// <summary>
        /// Builds the editor only if `Initialize` already set DataObject. It then unhooks itself,
        /// so this setup runs once even if the control is loaded again.
        /// </summary>
        void GalaxySecondaryDeviceAddinEdit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;
            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                _dataObjectChangedHandler = delegate
                {
                };
                // The listener stays attached until `Dispose(bool)` removes it with the same
                // delegate.
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxySecondaryDeviceAddinEdit)).
                AddValueChanged(this, _dataObjectChangedHandler);

                
                _nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true, IsEnabled = true };
                _galaxySecondaryDeviceInformation = new GalaxySecondaryDeviceInformation();
                _galaxySecondaryDeviceZones = new GalaxySecondaryDeviceZones();
                _galaxySecondaryDeviceOutputs = new GalaxySecondaryDeviceOutputs();
                _galaxySecondaryDeviceStatus = new GalaxySecondaryDeviceStatus();
               
                // Create the GUI
                var controlsToLoad = new UserControl[]
                                         {                                             
                                             _nameDescriptionControl,
                                             _galaxySecondaryDeviceInformation,
			                                 _galaxySecondaryDeviceZones,
                                             _galaxySecondaryDeviceOutputs,
                                             _galaxySecondaryDeviceStatus  
                                         };

                // Replaces the field-initialized container. It is initialized with the arguments
                // stored by `Initialize`, and its validation hook is `ValidateCoreDso`.
                _editorContainer = EditorContainer.CreateGui(controlsToLoad, DataObject);
                _editorContainer.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                _editorContainer.ValidateCoreDSO += ValidateCoreDso;

                // The container is added to the grid before `LoadContents` runs, so its Visibility
                // can be switched there.
                GalaxySecondaryDeviceAddinGrid.Children.Add(_editorContainer);
                _editorContainer.DataContextChanged += EditDataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }

            Loaded -= GalaxySecondaryDeviceAddinEdit_Loaded;
            // Runs after `_isLoaded` is set, so the editor can become visible on this first pass
            // when a device is present.
            LoadContents();

            _editorContainer.SaveNewButton.Visibility = Visibility.Collapsed;
            _editorContainer.SaveButton.Visibility = Visibility.Collapsed;
            _editorContainer.CloseButton.Visibility = Visibility.Collapsed;
        }

        void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var galaxyPanel = DataObject as GalaxySecondaryDeviceLite;
        }

        /// <summary>
        /// Approves every validation request from the editor container.
        /// </summary>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            return true;
        }

      
        /// <summary>
        /// If DataObject is set and both flags are true, removes any loading placeholder and shows
        /// the editor. Otherwise it adds the placeholder once and hides the editor.
        /// </summary>
        void LoadContents()
        {
            if (_editorContainer != null)
            {
                if (DataObject != null && _dataObjectLoaded && _isLoaded)
                {
                    // Remove the loading control from the display
                    if (_loadingControl != null)
                    {
                        GalaxySecondaryDeviceAddinGrid.Children.Remove(_loadingControl);
                        _loadingControl = null;
                    }
                    
                    _editorContainer.Visibility = Visibility.Visible;
                }
                else
                {
                    // The null check keeps repeated calls from adding a second loading control to
                    // the grid.
                    if (_loadingControl == null)
                    {
                        _loadingControl = new LoadingControl();
                        GalaxySecondaryDeviceAddinGrid.Children.Add(_loadingControl);

                        // Set the loading text
                        _loadingControl.LoadingText = _header;
                    }
                    // Hidden, unlike Collapsed, keeps the container's layout space while the
                    // placeholder shows.
                    _editorContainer.Visibility = Visibility.Hidden;
                }

            }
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


        public Object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        /// <summary>
        /// Assignments go straight to the dependency property, so no PropertyChanged event is
        /// raised from here.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
            }
        }


        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to Serialize the DSO into the optional arguments.
        /// </summary>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            // Serializes the lite object captured in `Initialize`, not the current DataObject
            // value; that field is null if `Initialize` found no device.
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObjectGalaxySecondaryDeviceLite);
        }

        /// <summary>
        /// Calls `Dispose(true)` first and then suppresses finalization. After `Shutdown` has run,
        /// `_objectGroupControl` is already null, so its Shutdown is not called twice.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }
        }

        /// <summary>
        /// Releases the editor container and removes the DataObject value-changed listener, only when called with true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_editorContainer != null)
                    _editorContainer.Dispose();
                // Clearing the field after removal makes a second `Dispose` skip
                // `RemoveValueChanged`.
                if (_dataObjectChangedHandler != null)
                {
                    DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxySecondaryDeviceAddinEdit)).
                    RemoveValueChanged(this, _dataObjectChangedHandler);
                    _dataObjectChangedHandler = null;
                }
            }
        }
    }
}
