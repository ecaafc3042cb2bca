using System;
using System.ComponentModel;
using System.Data;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using Core = LanneDex.CrossFire.Common.Core;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Objects;


namespace BRAVEBEX.Enterprise.Elevator.Veldadex.GlmAddin
{
    /// <summary>
    /// Interaction logic for Edit.xaml
    /// </summary>
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region Data
        private GlobalLandingMatrixLite _dataObject;

        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private GlobalLandingMatrix _globalLandingMatrix;
        private bool _dataObjectLoaded;
        private bool _isLoaded;
        private EventHandler _dataObjectChangedHandler;

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(Object), typeof(Edit), new UIPropertyMetadata(""));
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(System.Windows.Media.ImageSource), typeof(Edit), new UIPropertyMetadata(null));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(Object), typeof(Edit));
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary> Progress UI (displayed while _content is loading). </summary>
        private LoadingControl _loadingControl;

        /// <summary> Text used in the _loadingControl while the UI is loading. </summary>
        private string _header;

        private ObjectGroupControl _objectGroupControl;

        /// <summary> Attribute Editor Content </summary>
        private EditorContainer _content = new EditorContainer();



        /// <summary>
        /// Shows the editor only when all three hold: a DataObject is set, Initialize or the Loaded
        /// handler has marked it loaded, and the control itself has loaded. Otherwise the content
        /// is collapsed behind a loading overlay.
        /// </summary>
        private void LoadContents()
        {
            if (_content != null)
            {
                if ((DataObject != null) && _dataObjectLoaded && _isLoaded)
                {
                    // DSO is loaded and _content is initialized.
                    _objectGroupControl.OnDataObjectInitialized();

                    if (_loadingControl != null)
                    {
                        _grid.Children.Remove(_loadingControl);
                        _loadingControl = null;
                    }

                    //Show _content
                    _content.Visibility = Visibility.Visible;
                }
                else
                {
                    // Data not fully loaded yet.
                    if (_loadingControl == null)
                    {
                        // Guarded by the null check so that repeated calls never stack a second
                        // overlay in the grid.
                        _loadingControl = new LoadingControl();
                        _grid.Children.Add(_loadingControl);
                        // The text comes from the "Header" argument read in Initialize, or is
                        // empty when that argument is absent.
                        _loadingControl.LoadingText = _header;
                    }

                    //Hide _content
                    _content.Visibility = Visibility.Collapsed;
                }
            }
        }

        #endregion Data

        #region Constructors

        public Edit()
        {
            InitializeComponent();
            Loaded += Edit_Loaded;
        }

        #endregion // Constructors


        #region Method Overrides

        /// <summary>
        /// Method called after Add-In has been initialized. The method is called by Telerik after the Add-In is activated.  This method should call
        /// Container's methods to inform clients of the methods and events being published.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Method called to clean up the Add-Ins own data (to prepare for garbage collection, close forms etc.).  If your Add-In is 'monitoring'
        /// other Add-Ins, such as registering for events from another Add-In, this method should have code to do a clean unregister of those events
        /// and whatever else is need to be done.
        /// </summary>
        public override void Shutdown()
        {
            // Shutdown ends with Dispose, which disposes the current editor container.
            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        /// <summary>
        /// Method called when an Add-In is initializing: this happens just after the Add-In is loaded.  This Add-in is used by other added to support
        /// clean communication in the tab control, Method Group control etc. The interface (IAppServices) is the facade class of all framework as per the
        /// IoC design pattern that is used in the overall framework.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // The "DataObject" argument may be a CoreDSO itself, or a string holding a comma that
            // is deserialized as an object identifier and looked up. Any other value leaves the
            // editor unloaded.
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            // Get the data from the _optionalArgs structure
            var dataObjectId = Utilities.GetArgValue(_optionalArgs, "DataObject", new object());

            CoreDSO coreDso = null;

            if (dataObjectId is CoreDSO)
            {
                coreDso = dataObjectId as CoreDSO;
            }
            else if (Utilities.GetArgValue(_optionalArgs, "DataObject", "0").Contains(","))
            {
                var os = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(_optionalArgs, "DataObject", "0"));

                coreDso = ClientServerConnection.Instance.FindCoreDSO(os, false) as CoreDSO;
            }

            // Translate the _dataObject into a new DSO
            if (coreDso != null)
            {
                // The DSO must map to a GlobalLandingMatrixLite, because its Name is read below.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as GlobalLandingMatrixLite;

                var img = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDso.TypeFullName),
                    "ClassImage", null) as Image;

                if (img != null)
                {
                    TabImage = img.Source;
                }

                TabDisplayName = _dataObject.Name;

                // A record with an empty name gets a placeholder tab title.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = "New VELDADEX Global Landing Matrix Server";
                }
                DataObject = _dataObject;
                DataContext = _dataObject;
                _dataObjectLoaded = true;
            }

            _header = Utilities.GetArgValue(_optionalArgs, "Header", string.Empty);
        }

        /// <summary>
        /// Runs once, because it unsubscribes below; WPF raises Loaded again whenever the control
        /// re-enters the visual tree, and each run would add another container. It builds the name
        /// and description header plus the landing matrix grid.
        /// </summary>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;

            if (DataObject != null)
            {
                _dataObjectLoaded = true;
                var lite = DataObject as DsoLiteBase;
                // used for refreshing relationships to the editor (useful for editor sharing with the browser)
                if (lite != null)
                {
                    // ActionSourceLite relationships are refreshed by matching SourceGUID against
                    // this record's GUID.
                    var relationships = new System.Collections.Generic.Dictionary<Type, string>
                    {
                        {typeof (ActionSourceLite), "SourceGUID=?"}
                    };

                    if (lite.ObjectIdentifier != null)
                        LanneDex.NextGen.AccessMisc.AccessMisc.UpdateLiteContainer(lite, relationships, lite.ObjectIdentifier.Guid);
                }
                _dataObjectChangedHandler = (c, d) =>
                {

                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).AddValueChanged(this, _dataObjectChangedHandler);

                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }
                _globalLandingMatrix = new GlobalLandingMatrix(true);
                var headerEditor = new NameDescriptionControl(true);
                headerEditor.ShowEnabled = false;
                headerEditor.IsEnabled = true;
                var addtionalConfig = new UserControl[] { headerEditor, _globalLandingMatrix };
                // Replaces the container created in the field initializer. That first instance is
                // never added to the grid and is only hidden when no DataObject is present.
                _content = EditorContainer.CreateGui(addtionalConfig, DataObject);

                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // Hooks save validation. A false result from ValidateCoreDSO makes the matrix
                // control reject the save.
                _content.ValidateCoreDSO += ValidateCoreDSO;

                _grid.Children.Add(_content);
                _content.DataContextChanged += Edit_DataContextChanged;

            }
            else
            {
                _dataObjectLoaded = false;
            }

            Loaded -= Edit_Loaded;

            // Must run after _isLoaded is set above, or the content would stay collapsed.
            LoadContents();

            // Both save buttons are hidden whether or not a DataObject was present.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }

        private void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dso = (GlobalLandingMatrixLite)DataObject;
            // SaveDone does nothing, so a DataContext change only casts and discards.
            _globalLandingMatrix.SaveDone();
        }

        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            if (sender is CoreDSO)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rejects anything that is not a CoreDSO. Otherwise the matrix control copies its floor
        /// bytes into the record and then checks that the name is unique.
        /// </summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var cDSO = sender as CoreDSO;

            return (cDSO != null) && _globalLandingMatrix.SaveReceiver(cDSO);
        }

        #endregion // Method Overrides

        /// <summary>
        /// Implements the compare interface sent from the client.
        /// Used to indicate if the editor has changed
        /// </summary>

        public override bool Compare(DataSet args, bool subset)
        {
            // The subset flag is ignored; the comparison covers the whole lite object.
            return GuiStaticLibrary.EditorCompare(DataObject as GlobalLandingMatrixLite, args);
        }

        #region Property Getters & Setters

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

        public System.Windows.Media.ImageSource TabImage
        {
            get { return (System.Windows.Media.ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }


        /// <summary>
        /// OnPropertyChanged in this class is empty, so setting this raises no PropertyChanged
        /// event. Bindings see the change only through the dependency property.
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

        public void OnPropertyChanged(string property)
        {
        }

        #endregion Property Getters & Setters

        #region Serialize Opt-Args
        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            // Serializes the object captured in Initialize, not the current DataObject.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }
        #endregion Serialize Opt-Args

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The editor container is disposed and the DataObject change handler is removed. The class has no finalizer, so a call with
        /// disposing false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && (_dataObjectChangedHandler != null))
            {
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
                _dataObjectChangedHandler = null;
            }
            if (disposing && (_content != null))
                _content.Dispose();
        }
        #endregion
    }
}
