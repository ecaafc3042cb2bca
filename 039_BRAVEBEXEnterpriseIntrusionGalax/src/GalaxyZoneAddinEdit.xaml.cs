using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// Interaction logic for GalaxyZoneAddinEdit.xaml
    /// </summary>
    public partial class GalaxyZoneAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region Data.

        /// <summary>
        /// Data object
        /// </summary>
        private GalaxyZoneLite _dataObjectGalaxyZoneLite;

        /// <summary>
        /// AppServices
        /// </summary>
        private IAppServices _appServices;

        /// <summary>
        ///  Unique instance
        /// </summary>
        private string _uniqueInstance;

        /// <summary>
        /// Optional arguments
        /// </summary>
        private DataSet _optionalArgs;

        /// <summary>
        /// Flag to indicate a data object is present
        /// </summary>
        private bool _dataObjectLoaded;

        /// <summary>
        /// Used to indicate that the add-in is created
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// Loading control
        /// </summary>
        private LoadingControl _loadingControl;

        /// <summary>
        /// DataObject value-changed handler
        /// </summary>
        private EventHandler _dataObjectValueChanged;

        /// <summary>
        /// InitiallyExpanded
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(GalaxyZoneAddinEdit),
                new UIPropertyMetadata(false));

        /// <summary>
        /// Displays Expander
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(GalaxyZoneAddinEdit),
                new UIPropertyMetadata(true));

        /// <summary>
        /// TabDisplayName
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register(
                "TabDisplayName",
                typeof(object),
                typeof(GalaxyZoneAddinEdit),
                new UIPropertyMetadata(""));

        /// <summary>
        /// Image source
        /// </summary>
        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register(
                "TabImage",
                typeof(System.Windows.Media.ImageSource),
                typeof(GalaxyZoneAddinEdit),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Data object
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register(
                "DataObject",
                typeof(object),
                typeof(GalaxyZoneAddinEdit));

        /// <summary>
        /// EditorContainer.
        /// </summary>
        private EditorContainer _editorContainer = new EditorContainer();

        /// <summary>
        /// Label string containing the Add-In's 'header' (Name - derived from the argument the Add-In is initialized with).
        /// </summary>
        private string _header;

        /// <summary>
        /// Object Group control
        /// </summary>
        private ObjectGroupControl _objectGroupControl;

        /// <summary>
        /// Name Description Control
        /// </summary>
        private NameDescriptionControl _nameDescriptionControl;

        /// <summary>
        /// Galaxy Zone Information
        /// </summary>
        private GalaxyZoneInformation _galaxyZoneInformation;

        /// <summary>
        /// Galaxy Zone Status
        /// </summary>
        private GalaxyZoneStatus _galaxyZoneStatus;

        /// <summary>
        /// Property changed event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Data.

        #region Methods.

        /// <summary>
        /// Constructor
        /// </summary>
        public GalaxyZoneAddinEdit()
        {
            InitializeComponent();
            // The handler detaches itself after the first run. The editor is then built only once,
            // even though WPF raises Loaded again when the control re-enters the visual tree.
            Loaded += GalaxyZoneAddinEdit_Loaded;
        }

        /// <summary>
        /// Initialises the class.
        /// </summary>
        /// <param name="appServicesParam">Framework application services.</param>
        /// <param name="uniqueInstanceParam">An instance identifier.</param>
        /// <param name="optionalArgsParam">Optional arguments.</param>
        public override void Initialize(IAppServices appServicesParam, string uniqueInstanceParam,
            DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);
            _appServices = appServicesParam;
            _uniqueInstance = uniqueInstanceParam;
            _optionalArgs = optionalArgsParam;

            CoreDSO dso = null;

            // DataObject may hold the CoreDSO itself or a serialized identifier string. The comma
            // test separates that string from the "0" default.
            if (Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) is CoreDSO)
            {
                dso = Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) as CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0").Contains(","))
            {
                var objectIdentifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(
                    Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0"));
                dso = ClientServerConnection.Instance.FindCoreDSO(objectIdentifier, false) as CoreDSO;
            }

            if (dso != null)
            {
                _dataObjectGalaxyZoneLite =
                    GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as GalaxyZoneLite;

                // If the created element is not an Image, TabImage keeps its null default.
                var img = appServicesParam.CreateUIElement(
                    GuiStaticLibrary.GetClientTypeFromDsoType(dso.TypeFullName), "ClassImage", null) as Image;
                if (img != null)
                {
                    TabImage = img.Source;

                }

                TabDisplayName = _dataObjectGalaxyZoneLite.Name;

                // An empty zone name falls back to the localized new-tab caption.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("GalaxyZoneAddin_NewTab");
                }

                // The Loaded handler checks DataObject to decide whether to build the editor, so
                // it must be set here before the control loads.
                DataObject = _dataObjectGalaxyZoneLite;
                DataContext = _dataObjectGalaxyZoneLite;
                _dataObjectLoaded = true;
            }

            // Used as the loading text while no data object is shown.
            _header = Utilities.GetArgValue<string>(optionalArgsParam, "Header", string.Empty);
        }

        /// <summary>
        /// Publish Events and Methods
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Add-In is shutting down
        /// </summary>
        public override void Shutdown()
        {
            // The group control is shut down and cleared here, so the same check in Dispose does
            // not shut it down a second time.
            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }

            _loadingControl = null;

            // The base shutdown runs before the editor container is disposed.
            base.Shutdown();
            Dispose();
        }

        #endregion Methods.

        #region Events.

        /// <summary>
        /// Event fires when content has been loaded
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GalaxyZoneAddinEdit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;

            // Without a data object no editor is built. _editorContainer then stays the instance
            // created by the field initializer, so the lines after LoadContents still have a
            // container.
            if (DataObject != null)
            {
                _dataObjectLoaded = true;
                _dataObjectValueChanged = (h, f) =>
                {
                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyZoneAddinEdit)).AddValueChanged(
                    this, _dataObjectValueChanged);

                // An existing group control is reused rather than replaced.
                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(false)
                    {
                        IsEnabled = true
                    };
                }
                _nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true, IsEnabled = true };
                _galaxyZoneInformation = new GalaxyZoneInformation();
                _galaxyZoneStatus = new GalaxyZoneStatus();

                UserControl[] allControls = { _nameDescriptionControl, _galaxyZoneInformation, _galaxyZoneStatus, _objectGroupControl };

                _editorContainer = EditorContainer.CreateGui(allControls, DataObject);

                // The container is initialized with the add-in's own arguments before it is added
                // to the grid.
                _editorContainer.Initialize(_appServices, _uniqueInstance, _optionalArgs);

                _editorContainer.ValidateCoreDSO += ValidateCoreDso;

                GalaxyZoneAddinGrid.Children.Add(_editorContainer);

                _editorContainer.DataContextChanged += EditDataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // Detached so this setup runs only for the first Loaded event.
            Loaded -= GalaxyZoneAddinEdit_Loaded;
            // Must run after _isLoaded and _dataObjectLoaded are set, because LoadContents
            // requires both.
            LoadContents();

            // Hiding every save and close button leaves the editor as a read-only view. This runs
            // in both branches.
            _editorContainer.SaveNewButton.Visibility = Visibility.Collapsed;
            _editorContainer.SaveButton.Visibility = Visibility.Collapsed;
            _editorContainer.CloseButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Event fires when the editor's data context changes
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var zoneLite = (GalaxyZoneLite)DataObject;
        }

        /// <summary>
        /// Validate the core DSO
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        /// <returns>True if the application is able to save this item</returns>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            // Only a CoreDSO sender passes validation.
            if (sender is CoreDSO) return true;
            return false;
        }

        /// <summary>
        /// Initialize the data contents when the data object or the 'isLoaded' flag
        /// becomes available
        /// </summary>
        private void LoadContents()
        {
            if (_editorContainer != null)
            {
                // All three conditions are needed before the editor is shown. Otherwise the
                // loading control stays in place.
                if (DataObject != null && (_dataObjectLoaded) && _isLoaded)
                {
                    // _objectGroupControl is non-null here, because Loaded creates it whenever
                    // DataObject is set.
                    _objectGroupControl.OnDataObjectInitialized();

                    if (_loadingControl != null)
                    {
                        GalaxyZoneAddinGrid.Children.Remove(_loadingControl);
                        _loadingControl = null;
                    }

                    _editorContainer.Visibility = Visibility.Visible;
                }
                else
                {
                    // The loading control is added only once, however often this branch runs.
                    if (_loadingControl == null)
                    {
                        _loadingControl = new LoadingControl();
                        GalaxyZoneAddinGrid.Children.Add(_loadingControl);
                        _loadingControl.LoadingText = _header;
                    }

                    // Hidden keeps the editor's layout space, unlike Collapsed.
                    _editorContainer.Visibility = Visibility.Hidden;
                }
            }
        }

        #endregion //Events.

        #region GUI Accessors.

        /// <summary>
        /// Initially Expanded
        /// </summary>
        public bool InitiallyExpanded
        {
            get => (bool)GetValue(InitiallyExpandedProperty);
            set => SetValue(InitiallyExpandedProperty, value);
        }

        /// <summary>
        /// Displays Expander
        /// </summary>
        public bool DisplayExpander
        {
            get => (bool)GetValue(DisplayExpanderProperty);
            set => SetValue(DisplayExpanderProperty, value);
        }

        /// <summary>
        /// Displays Tab Name
        /// </summary>
        public object TabDisplayName
        {
            get => GetValue(TabDisplayNameProperty);
            set => SetValue(TabDisplayNameProperty, value);
        }

        /// <summary>
        /// Tab image
        /// </summary>
        public ImageSource TabImage
        {
            get => (ImageSource)GetValue(TabImageProperty);
            set => SetValue(TabImageProperty, value);
        }

        /// <summary>
        /// Sets or gets the DataObject.
        /// </summary>
        public new object DataObject
        {
            get => GetValue(DataObjectProperty);
            set => SetValue(DataObjectProperty, value);
        }

        /// <summary>
        /// Method for invoking property changed.
        /// </summary>
        /// <param name="property">Property name.</param>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(property);
                PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// Serialize data
        /// </summary>
        /// <param name="doc">Interface to see where the modification took place</param>
        /// <returns>Returns an XML doc or null</returns>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObjectGalaxyZoneLite);
        }

        #region IDisposable Members

        /// <summary>
        /// Frees any unmanaged resources used by the object.
        /// </summary>
        public void Dispose()
        {
            // Disposes the editor container, then shuts down the group control if Shutdown has not
            // already done so.
            Dispose(true);
            GC.SuppressFinalize(this);

            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">True to dispose false to finalize</param>
        protected virtual void Dispose(bool disposing)
        {
            // The editor container is disposed and the DataObject value-changed handler removed.
            // With disposing false nothing is done.
            if (disposing)
            {
                if (_editorContainer != null)
                {
                    _editorContainer.Dispose();
                }

                if (_dataObjectValueChanged != null)
                {
                    DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyZoneAddinEdit)).RemoveValueChanged(
                        this, _dataObjectValueChanged);
                    _dataObjectValueChanged = null;
                }
            }
        }

        #endregion

        #endregion //GUI Accessors.
    }
}
