/*
 * A WPF editor control for one floor lite object, hosted as a tab by the add-in framework.
 * Initialize resolves the object from the optional args and sets the tab title, icon, DataObject
 * and DataContext. The first Loaded event builds an editor container holding name/description,
 * floor details and floor status panels, then LoadContents shows it or a loading placeholder. Save
 * validation raised by the container goes through ValidateCoreDSO to the floor details panel.
 * Shutdown disposes the container and detaches the DataObject value-changed handler registered at
 * load time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.FloorAddin
{
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Defaults to false. Only the registration is shown here, so its effect depends on
        /// whatever binds to it.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
			DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));

		public static readonly DependencyProperty DisplayExpanderProperty =
			DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));

		/// <summary>
		/// Default is an empty string. Initialize replaces it with the object's name, or a fixed
		/// fallback title when the name is empty.
		/// </summary>
		public static readonly DependencyProperty TabDisplayNameProperty =
			DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit), new UIPropertyMetadata(String.Empty));

		public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register("TabImage", typeof(System.Windows.Media.ImageSource), typeof(Edit), new UIPropertyMetadata(null));

        /// <summary>
        /// Registered without metadata, so its default is null until Initialize assigns the floor
        /// lite object.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));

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

        public System.Windows.Media.ImageSource TabImage
        {
            get { return (System.Windows.Media.ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        /// <summary>
        /// Only code that uses this CLR setter runs the OnPropertyChanged call; WPF bindings and
        /// SetValue calls write the dependency property directly and skip it.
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

        /// <summary>
        /// The typed floor object resolved in Initialize; Serialize writes it out and DataContext
        /// points at it.
        /// </summary>
        BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.TelmerioEsFloorLite _dataObject;
		JALBERIO.Unified.Client.Framework.Interfaces.IAppServices _appServices;
		string _uniqueInstance;
		DataSet _optionalArgs;
        private FloorDetails _floorDetails;
        /// <summary>
        /// LoadContents shows the editor only when this flag and _isLoaded are both true and
        /// DataObject is set.
        /// </summary>
        private bool _dataObjectLoaded;
        private bool _isLoaded;
        /// <summary>
        /// Placeholder shown in _grid while the content is hidden; it is null whenever the real
        /// content is visible.
        /// </summary>
        LoadingControl _loadingControl;
        string _header;
        private ObjectGroupControl _objectGroupControl;
        /// <summary>
        /// Kept so Dispose can remove the same delegate instance that Edit_Loaded registered on the
        /// property descriptor.
        /// </summary>
        private EventHandler _dataObjectChangedHandler;

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
        }

        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
			// Serializes the typed field, not the DataObject property, so a later direct change to
			// DataObject is not reflected here.
			return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        public Edit()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Edit_Loaded);
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Clears the placeholder reference before base shutdown, then releases the container and
        /// the descriptor subscription through Dispose.
        /// </summary>
        public override void Shutdown()
        {
            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        /// <summary>
        /// Toggles between the real editor and a loading placeholder. Nothing happens when _content
        /// is null.
        /// </summary>
        void LoadContents()
        {
            if (_content != null)
            {
                if ((DataObject != null) && (_dataObjectLoaded) && (_isLoaded))
                {
                    // Only reached after Edit_Loaded has built the group control, because the
                    // ready condition needs _isLoaded.
                    _objectGroupControl.OnDataObjectInitialized();

                    if (_loadingControl != null)
                    {
                        _grid.Children.Remove(_loadingControl);
                        _loadingControl = null;
                    }
                    _content.Visibility = Visibility.Visible;
                }
                else
                {
                    // Creates the placeholder once and reuses it, so repeated calls do not stack
                    // loading controls in the grid.
                    if (_loadingControl == null)
                    {
                        _loadingControl = new LoadingControl();
                        _grid.Children.Add(_loadingControl);
                        _loadingControl.LoadingText = _header;
                    }
                    _content.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// This placeholder container is replaced in Edit_Loaded when a data object exists. If no
        /// object exists, it stays detached and only its visibility and buttons are changed.
        /// </summary>
        EditorContainer _content = new EditorContainer();
        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
		{
			base.Initialize(appServices, uniqueInstance, optionalArgs);
			_appServices = appServices;
			_uniqueInstance = uniqueInstance;
			_optionalArgs = optionalArgs;

			object dataObject = null;
			LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO coreDsoObject = null;
			// The DataObject arg may be a live core object or a string. A string counts as a
			// serialized identifier only if it contains a comma. The default "0" has none, so a
			// missing arg leaves coreDsoObject null.
			if (Utilities.GetArgValue<object>(optionalArgs, "DataObject", dataObject) is LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)
				coreDsoObject = Utilities.GetArgValue<object>(optionalArgs, "DataObject", dataObject) as
					LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
			else if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
			{
				var objectIdentifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(
				Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
				coreDsoObject =
				LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
				objectIdentifier, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
			}
			if (coreDsoObject != null)
			{
				_dataObject =
				GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDsoObject) as BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.TelmerioEsFloorLite;
				System.Windows.Controls.Image iconImage =
				appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDsoObject.TypeFullName),
				"ClassImage",
				null) as System.Windows.Controls.Image;
				if (iconImage != null)
					TabImage = iconImage.Source;
				// If no core object was resolved, the tab title, DataObject and DataContext stay
				// unset and _dataObjectLoaded stays false.
				TabDisplayName = _dataObject.Name;
                if (TabDisplayName.Equals ("")) {
                    TabDisplayName = "New OTIS Landing";
                }
				DataObject = _dataObject;
				this.DataContext = _dataObject;
				_dataObjectLoaded = true;
			}
			// Read here, but used only later as the placeholder's LoadingText when LoadContents
			// creates it.
			_header = Utilities.GetArgValue(optionalArgs, "Header", String.Empty);
		}

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Set before the DataObject check, so the control counts as loaded even when no object
            // exists and the placeholder is shown.
            _isLoaded = true;

            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                DsoLiteBase dsoLiteBase = DataObject as DsoLiteBase;

                if (dsoLiteBase != null)
                {
                    // Pairs the action-source lite type with the clause "SourceGUID=?". The
                    // object's guid is passed with it so the lite container can be refreshed for
                    // that type.
                    var dictionary = new Dictionary<Type, string>
                    {
                        { typeof(TORLEVO.Enterprise.Client.Core.Objects.ActionSourceLite), "SourceGUID=?" }
                    };

                    if (dsoLiteBase.ObjectIdentifier != null)
                    {
					LanneDex.NextGen.AccessMisc.AccessMisc.UpdateLiteContainer(dsoLiteBase, dictionary,
					dsoLiteBase.ObjectIdentifier.Guid);
                    }
                }


                // A DependencyPropertyDescriptor value-changed subscription must be removed with
                // the same delegate instance, which is why the handler is stored in a field.
                System.ComponentModel.DependencyPropertyDescriptor descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(Edit.DataObjectProperty, typeof(Edit));
                _dataObjectChangedHandler = (c, o) =>
                {
                };
                descriptor.AddValueChanged(this, _dataObjectChangedHandler);

                // Reuses an existing group control if one is already present, so it is created
                // only once.
                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }
                _floorDetails = new FloorDetails(true);
                var nameDesciptionControl = new NameDescriptionControl(true);
                nameDesciptionControl.ShowEnabled = false;
                nameDesciptionControl.IsEnabled = true;

                // OtisFloor only has one gui, no locations etcs, really shouldnt be able to switch guis. Thats for doors
                System.Windows.Controls.UserControl[] editUsercrontrolList = new System.Windows.Controls.UserControl[] { nameDesciptionControl, _floorDetails, new FloorStatus(true) };

                // The panel order in this array is the order given to the container. The floor
                // details instance is kept in a field because validation and SaveDone go through
                // it.
                _content = EditorContainer.CreateGui(editUsercrontrolList, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // The container raises this event to ask whether saving may proceed; the answer
                // comes from ValidateCoreDSO.
                _content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDSO);
                _grid.Children.Add(_content);

                _content.DataContextChanged += new DependencyPropertyChangedEventHandler(Edit_DataContextChanged);

            }
            else
            {
                _dataObjectLoaded = false;
            }

            // Unsubscribing makes the setup above run only once, even if the control is unloaded
            // and loaded again, for example when its tab is re-shown.
            this.Loaded -= Edit_Loaded;
            LoadContents();

            // Runs on both branches. When no object exists, these calls act on the detached
            // placeholder container.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Any data-context change on the container is taken as a finished save and forwarded to
        /// the floor details panel.
        /// </summary>
        void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var o = (BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.TelmerioEsFloorLite)DataObject;
            _floorDetails.SaveDone();
        }

        /// <summary>
        /// Accepts the sender only when it is itself a core data object; it never consults
        /// DataObject.
        /// </summary>
        bool ValidateCoreDso(object sender, EventArgs e)
        {
            if (sender is LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves the core object behind DataObject. A null result blocks the save; otherwise the
        /// floor details panel's SaveReceiver result decides.
        /// </summary>
        bool ValidateCoreDSO(object sender, EventArgs e)
        {
		LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO x = GuiStaticLibrary.GetDataObject(DataObject);

            if (x == null)
            {
                return false;
            }
            else
            {
                return _floorDetails.SaveReceiver(x);
            }
        }

        public override bool Compare(System.Data.DataSet args, bool subset)
        {
		// Compares the typed floor object against the given args through the shared editor
		// comparison.
		return GuiStaticLibrary.EditorCompare(DataObject as BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.TelmerioEsFloorLite, args);
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the container and detaches the descriptor handler. Nulling the handler means a
        /// second call skips the removal step.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if ((disposing) && (_content != null))
            {
                _content.Dispose();
            }
            if ((disposing) && (_dataObjectChangedHandler != null))
            {
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(Edit.DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
                _dataObjectChangedHandler = null;
            }
        }
    }
}
