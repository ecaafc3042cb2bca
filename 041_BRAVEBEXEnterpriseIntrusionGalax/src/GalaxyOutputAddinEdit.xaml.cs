using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    /// <summary>
    /// Interaction logic for GalaxyOutputAddinEdit.xaml
    /// </summary>
    public partial class GalaxyOutputAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region Fields

        /// <summary>
        /// Identifies the InitiallyExpanded dependency property.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyOutputAddinEdit), new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies the DisplayExpander dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyOutputAddinEdit), new UIPropertyMetadata(true));

        /// <summary>
        /// This is set only when Initialize resolves a data object, so it may be null when
        /// Serialize runs.
        /// </summary>
        private GalaxyOutputLite _dataObjectGalaxyOutputLite;
        /// <summary>Series of groups</summary>
        private EditorContainer _editorContainer = new EditorContainer();

        private JALBERIO.Unified.Client.Framework.Interfaces.IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private bool _dataObjectLoaded;
        private bool _isLoaded;
        private JALBERIO.Unified.Client.Core.Misc.LoadingControl _loadingControl;
        private string _header;
        private EventHandler _dataObjectChangedHandler;

        private ObjectGroupControl _objectGroupControl;
        private NameDescriptionControl _nameDescriptionControl;
        private GalaxyOutputInformation _galaxyOutputInformation;
        private GalaxyOutputStatus _galaxyOutputStatus;
        #endregion

        #region dependency properties
        /// <summary>
        /// Identifies the TabDisplayName dependency property.
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register(
            "TabDisplayName", typeof(object), typeof(GalaxyOutputAddinEdit), new UIPropertyMetadata(""));

        /// <summary>
        /// Identifies the TabImage dependency property.
        /// </summary>
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register(
            "TabImage", typeof(ImageSource), typeof(GalaxyOutputAddinEdit), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the DataObject dependency property.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyOutputAddinEdit));
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the GalaxyOutputAddinEdit class.
        /// </summary>
        public GalaxyOutputAddinEdit()
        {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(this.GalaxyOutputAddinEdit_Loaded);
        }

        #endregion

        public override void Initialize( JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServicesParam, string uniqueInstanceParam, DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);

            // save appServices for future use.
            _appServices = appServicesParam;

            // save unique instance name for future use.
            _uniqueInstance = uniqueInstanceParam;

            _optionalArgs = optionalArgsParam;

            CoreDSO dso = null;

            // The "DataObject" argument is either a CoreDSO or a string. Only a string containing
            // a comma is treated as a serialized object identifier and looked up on the server
            // connection. Any other string, including the default "0", leaves dso null.
            if (Utilities.GetArgValue<object>(optionalArgsParam, "DataObject",null) is CoreDSO)
            {
                // Grab the data object from the optional args and save it away.
                dso = Utilities.GetArgValue<object>(optionalArgsParam, "DataObject",null) as CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0").Contains(","))
            {
                var id = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0"));
                dso = ClientServerConnection.Instance.FindCoreDSO(id, false) as CoreDSO;
            }

            if (dso != null)
            {
                _dataObjectGalaxyOutputLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as GalaxyOutputLite;

                //setup tab display
                Image src = appServicesParam.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(dso.TypeFullName), "ClassImage", null) as Image;
                if (src != null)
                {
                    TabImage = src.Source;
                }

                // TabDisplayName is typed as object, so Equals("") matches only an empty string
                // name. An empty name falls back to the localized new-tab text.
                this.TabDisplayName =  _dataObjectGalaxyOutputLite.Name;
                if (this.TabDisplayName.Equals(""))
                { this.TabDisplayName = ManagedResources.FindResourceString("GalaxyOutputAddin_NewTab"); }; 

                // DataObject and DataContext hold the lite object, not the CoreDSO. The Loaded
                // handler builds the editor only when DataObject is non-null.
                this.DataObject = _dataObjectGalaxyOutputLite;
                
                this.DataContext = _dataObjectGalaxyOutputLite;
                _dataObjectLoaded = true;
            }
            // Header becomes the loading text shown while there is no data object to display.
            _header = Utilities.GetArgValue<string>(optionalArgsParam, "Header", string.Empty);
        }

        /// <summary>
        /// Publish any events or methods that need to be registered.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Close any resources and dispose of UserControlBase
        /// </summary>
        public override void Shutdown()
        {
            // The group control is shut down before base.Shutdown and Dispose. Nulling it here
            // makes the same check in Dispose skip a second shutdown.
            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }
            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        #region Events

        /// <summary>
        /// Process after completely loading user control
        /// </summary>
        /// <param name="sender">The loaded CreateEditGalaxyOutput</param>
        /// <param name="e">The event</param>
        private void GalaxyOutputAddinEdit_Loaded(object sender, RoutedEventArgs e)
        {
           
            _isLoaded = true;
            if (DataObject != null)
            {
                _dataObjectLoaded = true;
                _dataObjectChangedHandler = (h, f) => { return; };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyOutputAddinEdit))
                    .AddValueChanged(this, _dataObjectChangedHandler);

                // The group, information and status controls are reused if they already exist. The
                // name/description control is always created anew.
                if(_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(false) {IsEnabled = true };
                }
                _nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true, IsEnabled = true };

                if (_galaxyOutputInformation == null)
                {
                    _galaxyOutputInformation = new GalaxyOutputInformation();
                }

                if(_galaxyOutputStatus == null)
                {
                   _galaxyOutputStatus = new GalaxyOutputStatus();
                }

                var wins = new UserControl[] { _nameDescriptionControl, _galaxyOutputInformation, _galaxyOutputStatus, _objectGroupControl };
                _editorContainer = EditorContainer.CreateGui(wins, DataObject);
                ((object)_editorContainer as UserControlBase)?.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // Container validation accepts any CoreDSO, see ValidateCoreDso.
                _editorContainer.ValidateCoreDSO += ValidateCoreDso;
                this.GalaxyOutputAddinGrid.Children.Add(this._editorContainer);
                ((FrameworkElement)_editorContainer).DataContextChanged += EditDataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // WPF can raise Loaded again when the control is re-attached to the tree. Detaching
            // the handler prevents a second editor container from being added to the grid.
            this.Loaded -= this.GalaxyOutputAddinEdit_Loaded;
            // LoadContents needs _isLoaded, which is set at the top of this handler.
            LoadContents();


            // These lines run in both branches. When DataObject was null, they act on the
            // container created by the field initializer, which was never added to the grid.
            _editorContainer.SaveNewButton.Visibility = Visibility.Collapsed;
            _editorContainer.SaveButton.Visibility = Visibility.Collapsed;
            _editorContainer.CloseButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Changed to different data object loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The event</param>
        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dso = (GalaxyOutputLite)this.DataObject;

        }

        /// <summary>
        /// Validate DSO is of the correct type
        /// </summary>
        /// <param name="sender">The dso to validate</param>
        /// <param name="e">The event</param>
        /// <returns>True if valid DSO</returns>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            if (sender is CoreDSO)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Load the data into the user settings
        /// </summary>
        private void LoadContents()
        {
            if (_editorContainer != null)
            {
                // All three conditions are needed. Otherwise a loading control showing the header
                // text is added once, and the container is hidden but keeps its layout space.
                if (this.DataObject != null && _dataObjectLoaded && this._isLoaded)
                {
                    // _objectGroupControl is non-null here, because a non-null DataObject during
                    // Loaded always creates it.
                    _objectGroupControl.OnDataObjectInitialized();
                    // remove the loading control if necessary
                    if (_loadingControl != null)
                    {
                        this.GalaxyOutputAddinGrid.Children.Remove(this._loadingControl);
                        _loadingControl = null;
                    }
                    _editorContainer.Visibility = Visibility.Visible;
                }
                else
                {
                    if (_loadingControl == null)
                    {
                        _loadingControl = new LoadingControl();
                        this.GalaxyOutputAddinGrid.Children.Add(this._loadingControl);
                        _loadingControl.LoadingText = _header;
                    }
                    _editorContainer.Visibility = Visibility.Hidden;
                }
            }
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets a value indicating whether the expander should be initially opened in the view
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the expander will be displayed in the view
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the display name in tab headers.
        /// </summary>
        public object TabDisplayName
        {
            get
            {
                return GetValue(TabDisplayNameProperty);
            }
            set
            {
                SetValue(TabDisplayNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Image in tab headers.
        /// </summary>
        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        /// <summary>
        /// Gets or sets the data object specific to the add-in.
        /// </summary>
        /// <value>The specific data object used by the Add-In.
        /// The type stored will vary depending on what type of add-in this is.</value>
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
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Serialization

        /// <summary>
        /// Serializes optional arguments IsExpanded
        /// Constructs XML document with the passed in parameter
        /// Root will be named 'OptArgs'
        /// needs a child named 'Argument' with attribute Name as the argument name, and Value as value.
        /// </summary>
        /// <param name="doc"> incoming xml doc with basecontainer, to be added to with serialization </param>
        /// <returns>Returns the element 'OptArgs', with child 'Argument' with attributes added for IsExpanded GalaxyOutputAddin</returns>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            // The lite object passed here is null if Initialize found no data object.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObjectGalaxyOutputLite);
        }

        #endregion

        #region Dispose
        /// <summary>
        ///  Dispose of editorContainer, objectGroupControl
        /// </summary>
        public void Dispose()
        {
            //Dispose of unmanaged resources
            Dispose(true);

            //Tell the garbage collector not to call the finalizer when this instance is garbage collected.
            //This method prevents the finalizer from running if it wasn't already run.
            GC.SuppressFinalize(this);

            if (_dataObjectChangedHandler != null)
            {
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyOutputAddinEdit))
                    .RemoveValueChanged(this, _dataObjectChangedHandler);
                _dataObjectChangedHandler = null;
            }

            // The group control is shut down after Dispose(true). The null check makes the call
            // from Shutdown, which already nulled it, skip this step.
            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }
        }

        /// <summary>
        /// Dispose editorContainer
        /// </summary>
        /// <param name="disposing"> true if not called from finalizer</param>
        protected virtual void Dispose(bool disposing)
        {
            //if not finalizing then dispose managed resources
            if (disposing && _editorContainer != null)
            {
                // The editor container is disposed on every call with disposing true. Shutdown
                // reaches this through Dispose.
                _editorContainer.Dispose();
            }
        }
        #endregion
    }
}
