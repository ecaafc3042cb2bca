using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
	/// <summary>
	/// Interaction logic for Edit.xaml
	/// </summary>
	public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
	{
		#region Private Fields
		private TelmerioEsElevatorDirectCallLite _dataObject;
        private JALBERIO.Unified.Client.Framework.Interfaces.IAppServices _appServices;
		private string _uniqueInstance;
		private DataSet _optionalArgs;

		// Plugins
		private UserTypeDetails _directElevatorDetails;
		private UserTypeMap _directElevatorDoorMap;
		private EventHandler _dataObjectChangedHandler;
		

		private bool _dataObjectLoaded;
		private bool _isLoaded;
		private LoadingControl _loadingControl;
		
		private string _header;
		private ObjectGroupControl _objectGroupControl;
		private EditorContainer _content = new EditorContainer();
		#endregion

		/// <summary>
		/// Shows the editor only once the data object is set, Initialize has found it and the
		/// control has loaded. Until then a loading prompt with the header text is shown and the
		/// editor is collapsed.
		/// </summary>
		private void LoadContents()
		{
			if (_content != null)
			{
				// _objectGroupControl is only created in Edit_Loaded when DataObject is non-null,
				// so it exists whenever this branch is reached.
				if (DataObject != null && _dataObjectLoaded && _isLoaded)
				{
					_objectGroupControl.OnDataObjectInitialized();

					if (_loadingControl != null)
					{
						_grid.Children.Remove(_loadingControl);
						_loadingControl = null;
					}

					_content.Visibility = Visibility.Visible;
					return;
				}

				// Display loading prompt
				else
				{
					// Guard so repeated calls while still waiting never add a second loading
					// prompt to the grid.
					if (_loadingControl == null)
					{
						_loadingControl = new LoadingControl();

						_grid.Children.Add(_loadingControl);

						_loadingControl.LoadingText = _header;
					}
				}
				// Hide the contents
				_content.Visibility = Visibility.Collapsed;
			}
		}
        #region DependencyProperties

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));
        /// <summary>
        /// The empty-string default matches the empty-name check in Initialize.
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit), new UIPropertyMetadata(""));
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit), new UIPropertyMetadata(null));

        /// <summary>
        /// Registered without metadata, so the default is null and the tab shows the loading prompt
        /// until a value is set.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));
        #endregion

        #region Constructors

        public Edit()
        {
            InitializeComponent();
            // Edit_Loaded detaches itself after the first run, so this wiring only ever builds the
            // editor once.
            Loaded += Edit_Loaded;
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Allow the client shell to subscribe to events and methods hosted by this add-in.
        /// </summary>
        public override void PublishEventsAndMethods()
        {

        }

        /// <summary>
        /// Drops the loading prompt, lets the base shut down, then disposes the editor container.
        /// </summary>
        public override void Shutdown()
        {
            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        /// <summary>
        /// Single entry point on first activation. Provide a DataObject in the optionalArgs dataset to use it.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
           
            // Save app services, normally only document and copilot controls require this
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            string defaultValue = null;

            CoreDSO coreDso = null;

            // DataObject may arrive as a CoreDSO instance or as a serialized ObjectIdentifier
            // string. The "0" default has no comma, so a missing argument takes neither branch.
            if (Utilities.GetArgValue<object>(optionalArgs, "DataObject", defaultValue) is CoreDSO)
            {
                coreDso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", defaultValue) as CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
            {
                // Try to de-serialize string into ObjectIdentifier.
                LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier objectIdentifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));

                // Try to find the actual data object instance.
                coreDso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(objectIdentifier, false) as CoreDSO;
            }
            // With no CoreDSO found, _dataObjectLoaded stays false and nothing is bound here.
            if (coreDso != null)
            {
                // Create a lite instance of the device
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as TelmerioEsElevatorDirectCallLite;

                // Set tab image
                Image image = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDso.TypeFullName), "ClassImage", null) as Image;

                if (image != null)
                {
                    TabImage = image.Source;
                }

                // If the name is empty set it to new device to enforce name change during save.
                TabDisplayName = _dataObject.Name;
                // An empty name gets a placeholder tab title; the data object's name is not
                // changed.
                if (TabDisplayName.Equals(""))
                    TabDisplayName = "New OTIS User Type";

                // Set the datacontext for the editor.
                DataObject = _dataObject;
                DataContext = _dataObject;

                _dataObjectLoaded = true;
            }
            // Read on every path, because LoadContents uses it as the loading prompt text.
            _header = Utilities.GetArgValue<string>(optionalArgs, "Header", String.Empty);
        }
        
		private void Edit_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			_isLoaded = true;
            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                DsoLiteBase dsoLite = DataObject as DsoLiteBase;

                if (dsoLite != null)
                {
                    Dictionary<Type, string> parentObjects = new Dictionary<Type, string>() {
                    {typeof(ActionSourceLite), "SourceGUID=?"}};
                    // ActionSourceLite children are loaded by SourceGUID against this object's
                    // GUID. This is skipped while the object has no identifier.
                    if (dsoLite.ObjectIdentifier != null)
                    {
                        AccessMisc.UpdateLiteContainer(dsoLite, parentObjects, dsoLite.ObjectIdentifier.Guid);
                    }
                }

                // Add event handler for when the data changes
                _dataObjectChangedHandler = (c, s) =>
                {
                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).AddValueChanged(this, _dataObjectChangedHandler);

                // Reused if it already exists, so LoadContents always has an instance to
                // initialize.
                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }

                _directElevatorDetails = new UserTypeDetails(true);
                _directElevatorDoorMap = new UserTypeMap(true, DataObject as TelmerioEsElevatorDirectCallLite);

                NameDescriptionControl nameDescriptionControl = new NameDescriptionControl(true);

                nameDescriptionControl.ShowEnabled = false;
                nameDescriptionControl.IsEnabled = true;
                // Creates an editor container with a NameDescription control,
                // the user type details and the door map.
                UserControl[] plugins = new UserControl[] { nameDescriptionControl, _directElevatorDetails, _directElevatorDoorMap };
                // Replaces the empty container from the field initializer. When DataObject is null
                // that empty container stays in place.
                _content = EditorContainer.CreateGui(plugins, DataObject);

                // Initialize the editor tab.
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);

                // Subscribe to validate core DSO event.
                _content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDSO);

               // Assign the editor tab as the content to the grid control
                _grid.Children.Add(_content);
                _content.DataContextChanged += Edit_DataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // Loaded can fire again when the control is re-attached to the visual tree.
            // Unsubscribing stops the editor from being rebuilt and added to the grid twice.
            Loaded -= Edit_Loaded;
			LoadContents();

            //Finally for consistency reasons, we don't like buttons lighting up again.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            // _content is never null here: it is either the built editor or the field-initialized
            // container.
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == DataObjectProperty && _isLoaded && !_dataObjectLoaded && e.NewValue != null)
                Edit_Loaded(this, null);
        }

        private void Edit_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var dsoLite = (TelmerioEsElevatorDirectCallLite)DataObject;
            
            _directElevatorDetails.SaveDone();
        }
        // Checks if the sender is a CoreDSO.
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            if (sender is CoreDSO)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Save handler for the editor container. The door map is saved first, and the details are
        /// saved only if the map save returned true. With no door map control, nothing is saved and
        /// false is returned.
        /// </summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            bool returnValue = false;
            Cursor prevCursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Check that the sender is a CoreDSO otherwise return false
                CoreDSO coreDSO = sender as CoreDSO;

                if (coreDSO != null)
                {

                    // Perform the save operations
                    if (_directElevatorDoorMap != null)
                        returnValue = _directElevatorDoorMap.SaveDetails(coreDSO);

                    if (returnValue && _directElevatorDetails != null)
                        _directElevatorDetails.SaveReceiver(coreDSO);

                    Mouse.OverrideCursor = prevCursor;
                }

                // Not a valid coreDSO
                else
                {
                    return false;
                }
            }
            catch (Exception x)
            {
                // The exception is traced and not rethrown. The method returns false.
                returnValue = false;
                Utilities.ExceptionTrace(x);
            }
            finally
            {
                // Restores the cursor on every path, including the early return for a non-CoreDSO
                // sender.
                Mouse.OverrideCursor = prevCursor;
            }

            return returnValue;
        }


        /// <summary>
        /// Compare active tab with contained arguments. Lite objects within the active tab 
        /// will be compared against the optional arguments passed. If a subset of the 
        /// lite objects within the active tab were contained in the optional arguments 
        /// dataset then specify so with the boolean argument.
        /// </summary>
        /// <param name="args">Optional arguments to compare.</param>
        /// <param name="subset">Allow subset of objects to match this tab.</param>
        /// <returns>True if all objects in this editor matches contained objects of args.</returns>

        #endregion
        public override bool Compare(DataSet args, bool subset)
        {
            // Compares only this tab's data object against args. A data object of any other type
            // is passed as null.
            return GuiStaticLibrary.EditorCompare(DataObject as TelmerioEsElevatorDirectCallLite, args);
        }
        #region Public Properties
        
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

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // Raises PropertyChanged as well as the dependency property change. Setting
                // DataObjectProperty directly, for example through a binding, skips that event.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }



        #endregion


        #region INotifyPropertyChanged Members

        public void OnPropertyChanged(String property)
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null handler.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion


        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        #region IDisposable Members



        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }



        protected virtual void Dispose(bool disposing)
		{
			// Disposes the editor container and removes the value-changed handler; calling with disposing false releases nothing.
			if (disposing && _content != null)
			{
				_content.Dispose();
			}
			if (disposing && _dataObjectChangedHandler != null)
			{
				DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
				_dataObjectChangedHandler = null;
			}
		}
        #endregion
    }
}
