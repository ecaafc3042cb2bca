/*
 * Hosts an editor add-in for a DOP clearance landing matrix lite object. Initialize finds the
 * object passed in the optional args, either as a CoreDSO or as a serialized object identifier
 * looked up through the client-server connection, converts it to its lite form and sets it as
 * DataObject and DataContext. When the control loads, Edit_Loaded builds an EditorContainer from a
 * name/description control, a details control and a map control. LoadContents then shows that
 * editor or a loading placeholder, depending on shared flags. Before a save, the container calls
 * ValidateCoreDSO, which runs details validation, the map save and the receiver save in order and
 * stops at the first failure.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopClearanceAddin
{
    /// <summary>
    /// Interaction logic for Edit.xaml
    /// </summary>
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Lite object set in Initialize; the map control and Serialize use this field directly
        /// rather than the DataObject property.
        /// </summary>
        DopClearanceLandingMatrixLite _dataObject;
        #region Dependency Properties

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit),
            new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit),
            new UIPropertyMetadata(true));
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit),
            new UIPropertyMetadata(""));
        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit),
            new UIPropertyMetadata(null));
        /// <summary>
        /// No default metadata is given, so an unset DataObject reads as null, which Edit_Loaded
        /// and LoadContents test to choose between the editor and the placeholder.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));

        #endregion

        #region Dependency Property Accessors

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

        /// <summary>
        /// This properties value should be of type DsoLiteBase, so the data
        /// can be sent to the AppServer for saving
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
            PropertyChangedEventHandler handler = PropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Edit"/> class.
        /// </summary>
        public Edit()
        {
            InitializeComponent();
            // The editor is built only once the control is loaded, and Edit_Loaded unsubscribes
            // itself so a later Loaded event does not build it again.
            Loaded += Edit_Loaded;
        }

        #endregion

        #region Startup, Shutdown

        /// <summary>
        /// Gives the add-in an opportunity to publish any events or methods it would like to publish.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // No additional methods or events at this time.
        }

        /// <summary>
        /// The last method called on the add-in before it is unloaded.
        /// </summary>
        public override void Shutdown()
        {
            // Dispose, called after the base shutdown, disposes _content and removes the
            // DataObject value-changed subscription.
            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        #endregion

        IAppServices _appServices;
        string _uniqueInstance;
        DataSet _optionalArgs;
        DopClearanceDetails _dopClearanceDetails;
        DopClearanceMap _dopClearanceMap;
        /// <summary>
        /// Set by Initialize or Edit_Loaded when a data object exists; LoadContents needs this
        /// flag, _isLoaded and a non-null DataObject before it shows the editor.
        /// </summary>
        bool _dataObjectLoaded = false;
        bool _isLoaded = false;
        LoadingControl _loadingControl;
        private string _header;
        ObjectGroupControl _objectGroupControl;
        /// <summary>
        /// Kept so Dispose can hand the same delegate to RemoveValueChanged; a newly created lambda
        /// would not match the registered one.
        /// </summary>
        EventHandler _dataObjectChangedHandler;

        /// <summary>
        /// This method is the primary means of passing data into the add-in. Do not assume anything
        /// has been begun until this method is called. This method will be called only once per instance of the add-in.
        /// </summary>
        /// <param name="appServices">Services provided by the framework to add-ins.</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);

            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            object result = null;
            CoreDSO dsoFromClient = null;
            // Because result is null, the first lookup returns the raw arg value with a null
            // default, and a CoreDSO found there is used as is.
            if (Utilities.GetArgValue(optionalArgs, "DataObject", result) is CoreDSO)
            {
                dsoFromClient = Utilities.GetArgValue(optionalArgs, "DataObject", (object)null) as CoreDSO;
            }
            else if (Utilities.GetArgValue(optionalArgs, "DataObject", "0").Contains(","))
            {
                // Otherwise the arg is read as a string with default "0". Only a value containing
                // a comma is deserialized as an ObjectIdentifier, so a missing arg leaves
                // dsoFromClient null.
                ObjectIdentifier objId = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(optionalArgs, "DataObject", "0"));
                dsoFromClient = ClientServerConnection.Instance.FindCoreDSO(objId, false) as CoreDSO;
            }

            // If no object was resolved, nothing is assigned here, and DataObject stays null
            // unless it is set from outside.
            if (dsoFromClient != null)
            {
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(dsoFromClient) as DopClearanceLandingMatrixLite;

                // The tab image comes from the client type mapped from the DSO type name and is
                // assigned only when the created element is an Image.
                Image classImage = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(dsoFromClient.TypeFullName), "ClassImage", null) as Image;
                if (classImage != null)
                    TabImage = classImage.Source;

                TabDisplayName = _dataObject.Name;
                // An empty name, such as on an object that has not been named yet, gets a fixed
                // default tab caption.
                if (TabDisplayName.Equals(""))
                    TabDisplayName = "New VELDADEX DOP Clearance Landing Matrix";

                // DataObject feeds the editor container and Compare, while DataContext feeds
                // bindings in the XAML.
                DataObject = _dataObject;
                base.DataContext = _dataObject;

                _dataObjectLoaded = true;
            }
            // The header becomes the placeholder text if LoadContents has to show the loading
            // control.
            _header = Utilities.GetArgValue(optionalArgs, "Header", string.Empty);
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;
            // DataObject may have come from Initialize or been set directly through the property.
            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                // update the Actions source due to unique uint32 corrupting in AppServer
                DsoLiteBase dsoBase = DataObject as DsoLiteBase;
                if (dsoBase != null)
                {
                    // Maps the ActionSourceLite type to a "SourceGUID=?" filter; it is applied
                    // with the object's GUID only when the object has an identifier.
                    Dictionary<Type, string> sourceAction = new Dictionary<Type, string>() {
                        { typeof(ActionSourceLite), "SourceGUID=?" }
                    };
                    if (dsoBase.ObjectIdentifier != null)
                    {
                        LanneDex.NextGen.AccessMisc.AccessMisc.UpdateLiteContainer(dsoBase, sourceAction, dsoBase.ObjectIdentifier.Guid);
                    }
                }
                _dataObjectChangedHandler = (s, a) =>
                {
                };
                // Registered through the property descriptor; Dispose removes it using the stored
                // delegate.
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit))
                .AddValueChanged(this, _dataObjectChangedHandler);

                // Create the overview panel
                if (_objectGroupControl == null)
                    _objectGroupControl = new ObjectGroupControl(true);

                // Create the details group
                _dopClearanceDetails = new DopClearanceDetails(true);

                // The map control receives the lite object captured in Initialize.
                _dopClearanceMap = new DopClearanceMap(true, this._dataObject);

                NameDescriptionControl gNameDescriptionControl = new NameDescriptionControl(true);
                gNameDescriptionControl.ShowEnabled = false;
                gNameDescriptionControl.IsEnabled = true;

                // These three controls, together with DataObject, make up the editor that
                // CreateGui builds.
                UserControl[] gEditControlList = { gNameDescriptionControl, _dopClearanceDetails, _dopClearanceMap };

                // Replaces the EditorContainer created by the field initializer with one built for
                // this object.
                _content = EditorContainer.CreateGui(gEditControlList, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // Hooks the upper-case ValidateCoreDSO, so the container's save path runs the
                // details and map checks.
                _content.ValidateCoreDSO += ValidateCoreDSO;
                _grid.Children.Add(_content);
                _content.DataContextChanged += Edit_DataContextChanged;
            }
            else
                _dataObjectLoaded = false;

            Loaded -= Edit_Loaded;

            // Both branches above leave _content non-null, so LoadContents always shows either the
            // editor or the placeholder.
            LoadContents();

            // Both save buttons on the container are hidden in every case.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }
        void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DopClearanceLandingMatrixLite _datacontextParentLevelIDs = (DopClearanceLandingMatrixLite)DataObject;
            // Any data-context change on the container is passed to the details control as
            // SaveDone.
            _dopClearanceDetails.SaveDone();
        }
        bool ValidateCoreDso(object sender, EventArgs e)
        {
            CoreDSO dso = sender as CoreDSO;
            if (dso != null)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Each step runs only if the one before it succeeded. For example, Validate returns true
        /// and SaveDetails returns false, so SaveReceiver is skipped and false is returned. An
        /// exception is traced and also yields false.
        /// </summary>
        bool ValidateCoreDSO(object sender, EventArgs e)
        {
            try
            {
                Boolean gValidations = false;
                CoreDSO dso = sender as CoreDSO;
                if (dso != null)
                {
                    gValidations = _dopClearanceDetails.Validate(dso);
                    // The map step is skipped when no map control was built.
                    if (_dopClearanceMap != null)
                    {
                        if (gValidations)
                        {
                            gValidations = _dopClearanceMap.SaveDetails(dso);
                        }
                    }
                    // If for any reason the grid validations fails we wont proceed with the details saving, simply return from here
                    if (gValidations)
                    {
                        gValidations = _dopClearanceDetails.SaveReceiver(dso);
                    }
                    return gValidations;
                }
                return false;
            }
            catch (Exception exception)
            {
                Utilities.ExceptionTrace(exception);
                return false;
            }
        }

        /// <summary>
        /// Handles comparing the data of an add-in gui to the dataset sent from the main client.
        /// </summary>
        public override bool Compare(DataSet args, bool subset)
        {
            // The subset flag is not used; the comparison is between the current lite object and
            // the args.
            return GuiStaticLibrary.EditorCompare(DataObject as DopClearanceLandingMatrixLite, args);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path releases anything: it disposes the container and unregisters the
        /// value-changed handler.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_content != null)
                {
                    _content.Dispose();
                }
                if (_dataObjectChangedHandler != null)
                {
                    DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit))
                    .RemoveValueChanged(this, _dataObjectChangedHandler);
                    _dataObjectChangedHandler = null;
                }
            }
        }
        private void LoadContents()
        {
            if ((_content != null))
            {
                // if we have the required info, remove temp display and create the actual one, otherwise, try later
                if (DataObject != null && _dataObjectLoaded && _isLoaded)
                {
                    // Only reached on the path where Edit_Loaded created _objectGroupControl,
                    // because DataObject is non-null there.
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
                    // The null check adds at most one placeholder to the grid, even if this method
                    // runs again.
                    if (_loadingControl == null)
                    {
                        _loadingControl = new LoadingControl();
                        _grid.Children.Add(_loadingControl);
                        _loadingControl.LoadingText = _header;
                    }
                    // Hidden, unlike Collapsed, keeps the editor's layout space while the
                    // placeholder shows.
                    _content.Visibility = Visibility.Hidden;
                }
            }
        }
        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            // Serializes the lite object captured in Initialize into the optional-args document.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        /// <summary>
        /// The initializer keeps _content non-null before Edit_Loaded runs; the data path replaces
        /// it.
        /// </summary>
        EditorContainer _content = new EditorContainer();
    }
}
