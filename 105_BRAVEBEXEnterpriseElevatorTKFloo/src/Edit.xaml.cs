namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    #region--Usings

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using TORLEVO.Enterprise.Client.Core.Misc;
    using TORLEVO.Enterprise.Client.Core.MiscControls;
    using TORLEVO.Enterprise.Client.Framework;
    using TORLEVO.Enterprise.Client.Framework.AddIn;
    using TORLEVO.Enterprise.Client.Framework.Interfaces;
    using BRAVEBEX.Enterprise.Elevator.Helper;
    using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
    using TORLEVO.Enterprise.Client.Framework;
    using ComboBox = System.Windows.Controls.ComboBox;
    using ListBox = System.Windows.Controls.ListBox;

    #endregion 

    /// <summary>
    /// Floor editor
    /// </summary>
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit), new UIPropertyMetadata(""));
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit), new UIPropertyMetadata(null));

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));

        private BelreRenESFloorLite _floorLite;
        private IAppServices _appServices;
        private string _uniqueInstance;
        private System.Data.DataSet _optionalArgs;
        private FloorGeneralPage _generalPage;
        private bool _dataObjectLoaded = false;
        private bool _isLoaded = false;
        private LoadingControl _loadingControl;
        private string _header;
        private ObjectGroupControl _objectGroupControl;
        private EventHandler _dataObjectChangedHandler;
        

        /// <summary>
        /// Edit_Loaded does the page building; Initialize is expected to have supplied DataObject
        /// by then.
        /// </summary>
        public Edit()
        {
            InitializeComponent();
            Loaded += Edit_Loaded;
        }


        /// <summary>
        /// The editor is shown only when DataObject is set, the data flag is set and the control
        /// has loaded. Otherwise the content is collapsed behind a single loading control showing
        /// _header.
        /// </summary>
        private void LoadContents()
        {
            if (_content != null)
            {
                if (DataObject != null && _dataObjectLoaded && _isLoaded)
                {
                    // Group Control is initialized
                    _objectGroupControl.OnDataObjectInitialized();

                    // remove the loading control, we are done loading.
                    if (_loadingControl != null)
                    {
                        _grid.Children.Remove(_loadingControl);
                        _loadingControl = null;
                    }

                    // show the editor now.
                    _content.Visibility = Visibility.Visible;
                }
                else
                {
                    if (_loadingControl == null)
                    {
                        // create the loading control it if we don't have one.
                        _loadingControl = new LoadingControl();
                        _grid.Children.Add(_loadingControl);
                        _loadingControl.LoadingText = _header;
                    }

                    // hide the editor while we wait for everything to load.
                    _content.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Starts as an empty container, so LoadContents, Dispose and the save-button hiding always
        /// have an object. Edit_Loaded replaces it when a DataObject exists.
        /// </summary>
        private EditorContainer _content = new EditorContainer();

        #region IAddIn Members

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

        public object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        public override void PublishEventsAndMethods()
        {
            // Add Published Publish events below that others can subscribe for receiving
            // information from this controller
        }

        /// <summary>
        /// The loading control is dropped and the base shut down before the container is disposed.
        /// </summary>
        public override void Shutdown()
        {
            _loadingControl = null;
            base.Shutdown();
            Dispose(); // The EditorContainer will not clean up properly without this.
        }

        /// <summary>
        /// "DataObject" may be a CoreDSO itself or a string. A string containing a comma is read as
        /// a serialized object identifier and looked up through the client-server connection.
        /// Anything else leaves no data object, and the editor stays on its loading view.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);

            _appServices = appServices;

            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso = null;
            var dataObject = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null);
            if (dataObject is LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)
            {
                // DataObject exists - assume it's the coreDSO data object
                dso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
            {
                // the DataObject argument holds a serialized object identifier
                var objId = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
                dso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(objId, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
            }

            if (dso != null)
            {
                // Null when the DSO is not a floor; DataObject and DataContext then end up null.
                _floorLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as BelreRenESFloorLite;

                if(appServices != null)
                {
                    // Tab image
                    var classImage = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(dso.TypeFullName), "ClassImage", null) as System.Windows.Controls.Image;
                    // TabImage stays null when the created ClassImage element is not an Image.
                    if(classImage != null)
                    {
                        var im = classImage.Source as ImageSource;
                        TabImage = im;
                    }
                }
                // Header
                if(_floorLite != null)
                {
                    TabDisplayName = _floorLite.Name;
                }
                // TabDisplayName defaults to the empty string, so a missing lite or an empty name
                // falls back to the localized new-landing header.
                if(TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("TKFloorAddin_NewTKLandingHeader");
                }
                // DataObject and DataContext are set before the loaded flag, so LoadContents never
                // sees the flag without the object.
                DataObject = _floorLite;
                base.DataContext = _floorLite;
                _dataObjectLoaded = true;
            }

            // Only read when LoadContents creates the loading control; empty if the argument is
            // absent.
            _header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
        }



        #endregion

        #region Properties

        /// <summary>
        /// PropertyChanged is raised only through this setter, not when the dependency property is
        /// changed by SetValue or a binding.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");

            }

        }


        #endregion


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion



        /// <summary>
        /// Called when the control is loaded. Builds the editor pages for the
        /// data object and then shows them.
        /// </summary>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Must be set before LoadContents, which shows the editor only after load.
            _isLoaded = true;


            if (DataObject != null)
            {

                _dataObjectLoaded = true;

                if (DataObject is DsoLiteBase)
                {
                    var dsoLite = DataObject as DsoLiteBase;

                    // Refreshes the lite's ActionSourceLite rows matched on SourceGUID, using the
                    // lite's own Guid. This is skipped when the lite has no identifier.
                    var linkTables = new Dictionary<Type, string>
                    {
                        { typeof(TORLEVO.Enterprise.Client.Core.Objects.ActionSourceLite), "SourceGUID=?" } 
                    };

                    if (dsoLite.ObjectIdentifier != null)
                    {
                        LanneDex.NextGen.AccessMisc.AccessMisc.UpdateLiteContainer(dsoLite, linkTables, dsoLite.ObjectIdentifier.Guid);
                    }
                }

                //dependency property of this control that references the DataObject
                var descriptor = DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit));

                _dataObjectChangedHandler = (s, ea) =>
                {
                   
                };
                descriptor.AddValueChanged(this, _dataObjectChangedHandler);

                // Reused if it already exists, so the group control is created at most once.
                if (_objectGroupControl == null)
                {
                    //Creates _objectGroupControl.
                    _objectGroupControl = new ObjectGroupControl(true);
                }

                _generalPage = new FloorGeneralPage();
                // Name and Description Control
                var nameAndDescription = new NameDescriptionControl(true)
                {
                    ShowEnabled = false,
                    IsEnabled = true
                };

                // Pages appear in this order: name and description, general, status.
                UserControl[] controls = new UserControl[]{
                nameAndDescription, 
                    _generalPage,
                new FloorStatus(true)
                };

                _content = EditorContainer.CreateGui(controls, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // A save is accepted only if the general page manages to write into the DSO.
                _content.ValidateCoreDSO += ValidateCoreDSO;

                _grid.Children.Add(_content); // This contains the controls that were passed in above

                // This is for the Save Complete event when this editor is finished saving
                _content.DataContextChanged += Edit_DataContextChanged;

            }
            else // data object is null so data has not yet been initialized/loaded
            {
                _dataObjectLoaded = false;
            }

            // Unsubscribed so the pages are built only once, even if the control is loaded again.
            Loaded -= Edit_Loaded;
            LoadContents();

            // Runs after LoadContents and also applies to the empty placeholder container when
            // there is no data object.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The container's data context changes when a save completes; this tells the general page
        /// the save is done.
        /// </summary>
        private void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _generalPage.SaveDone();
        }

        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            var dso = sender as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
            if (dso != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for any sender that is not a CoreDSO; otherwise returns the general page's
        /// save result.
        /// </summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var dso = sender as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;

            return dso != null && _generalPage.SaveDso(dso);
        }

        #region IDataObjectAddIn implementation

        /// <summary>
        /// Compare the data to determine if an update is needed. This is typically used
        /// during discovery updates so determine if edit tabs should be updated.
        /// </summary>
        /// <param name="args"></param>
        /// <param name="subset"></param>
        /// <returns></returns>
        public override bool Compare(DataSet args, bool subset)
        {
            // subset is not used; the comparison is against the floor lite only.
            return GuiStaticLibrary.EditorCompare(DataObject as BelreRenESFloorLite, args);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Serializes the floor into the optional args.
        /// </summary>
        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            // _floorLite is null when Initialize found no floor DSO.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _floorLite);
        }

        /// <summary>
        /// Disposes the EditorContainer and removes the DataObject value-changed handler.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// To comply with the spec:  The Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly or indirectly by a user's
        /// code. Managed and unmanaged resources can be disposed. If disposing equals false, the 
        /// method has been called by the runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed. 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed container and handler are released; the finalizer path releases nothing.
            if (disposing)
            {
                if (_content != null)
                {
                    _content.Dispose();
                }

                if (_dataObjectChangedHandler != null)
                {
                    DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
                    _dataObjectChangedHandler = null;
                }
            }
        }

        #endregion
    }
}
