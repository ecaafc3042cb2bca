using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.XPath;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    /// <summary>
    /// The editor container that paints the surface of the add-in host which is
    /// presented differently based on what viewing mode is being used.
    /// Also, performs lazy gui loads as needed.
    /// Interaction logic for GalaxyPartitionAddinEdit.xaml.
    /// </summary>
    public partial class GalaxyPartitionAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Starts as an empty container so the toolbar buttons hidden in the Loaded handler exist
        /// even when no data object was supplied.
        /// </summary>
        EditorContainer _editorContainer = new EditorContainer();

        private GalaxyPartitionLite _dataObjectGalaxyPartitionLite = null;

        /// <summary>
        /// Each add-in needs to save the application service interface from the Initialize call.
        /// </summary>
        private IAppServices _appServices;

        /// <summary>
        /// The unique instance identifier passed in to the Initialize function.
        /// </summary>
        private string _uniqueInstance;

        /// <summary>
        /// This is an instance of the optional arguments. Only certain things are allowed
        /// to be stored here for relay activities on the client side as they are not
        /// reliable enough for permanent storage and should be sent to the server if
        /// that is the requirement.
        /// </summary>
        private DataSet _optionalArgs;

        /// <summary>
        /// LoadContents shows the editor only when both flags are true and DataObject is set.
        /// </summary>
        private bool _dataObjectLoaded = false;
        private bool _isLoaded = false;

        private LoadingControl _loadingControl = null;
        private string _header;
        private EventHandler _dataObjectChangedHandler;

        /// <summary>
        /// The editor starts collapsed; the information pane registers its own default of true.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyPartitionAddinEdit), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyPartitionAddinEdit), new UIPropertyMetadata(true));
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(Object), typeof(GalaxyPartitionAddinEdit), new UIPropertyMetadata(""));
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(GalaxyPartitionAddinEdit), new UIPropertyMetadata(null));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(Object), typeof(GalaxyPartitionAddinEdit));

        private ObjectGroupControl _objectGroupControl;
        private NameDescriptionControl _nameDescriptionControl;
        private GalaxyPartitionInformation _galaxyPartitionInformation;
        private GalaxyPartitionZoneMappings _galaxyPartitionZoneMappings;
        private GalaxyPartitionStatus _galaxyPartitionStatus;


        #region Construction / Destruction
        public GalaxyPartitionAddinEdit()
        {
            InitializeComponent();
            Loaded += GalaxyPartitionAddinEdit_Loaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Called by framework immediately before the unloading of an AddIn occurs.
        /// This method may contain any code to dispose of objects and free up memory.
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
            this.Dispose();
        }

        /// <summary>
        /// Initialize the add-in on a thread that is shared by the main user interface.
        /// </summary>
        /// <param name="appServicesParam">Application services object.</param>
        /// <param name="uniqueInstanceParam">The unique instance.</param>
        /// <param name="optionalArgsParam">The optional args used for launching the add-in or passing back a CoreDSO.</param>
        public override void Initialize(IAppServices appServicesParam, string uniqueInstanceParam, DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);

            _appServices = appServicesParam;
            _uniqueInstance = uniqueInstanceParam;
            _optionalArgs = optionalArgsParam;

            CoreDSO coreDsoParam = null;
            // The DataObject argument is either a CoreDSO or a string. A string containing a comma
            // is read as a serialized ObjectIdentifier. The default "0" has no comma, so a missing
            // argument leaves coreDsoParam null.
            if (Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) is CoreDSO)
            {
                coreDsoParam = Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) as CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0").Contains(","))
            {
                ObjectIdentifier oid = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0"));
                coreDsoParam = ClientServerConnection.Instance.FindCoreDSO(oid, false) as CoreDSO;
            }

            if (coreDsoParam != null)
            {
                _dataObjectGalaxyPartitionLite = coreDsoParam.GetLiteDsoFromCoreDso() as GalaxyPartitionLite;

                // If the host does not return an Image, TabImage keeps its null default.
                Image buttonImageImage = appServicesParam.CreateUIElement(coreDsoParam.TypeFullName.GetClientTypeFromDsoType(), "ClassImage", null) as Image;
                if (buttonImageImage != null)
                {
                    TabImage = buttonImageImage.Source;
                }

                TabDisplayName = _dataObjectGalaxyPartitionLite.Name;
                // An empty partition name falls back to the new-tab resource text.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("GalaxyPartitionAddin_NewTab");
                }

                // Child controls and Serialize work on the lite object, not the CoreDSO.
                DataObject = _dataObjectGalaxyPartitionLite;
                this.DataContext = _dataObjectGalaxyPartitionLite;

                _dataObjectLoaded = true;
            }

            // Shown as the loading text while the editor is hidden.
            _header = Utilities.GetArgValue<string>(optionalArgsParam, "Header", string.Empty);
        }

        private void GalaxyPartitionAddinEdit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;

            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                //
                // Dependency watcher is here monitor the data object.
                //
                DependencyPropertyDescriptor propertyWatcherDataObject = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(GalaxyPartitionAddinEdit.DataObjectProperty, typeof(GalaxyPartitionAddinEdit));
                _dataObjectChangedHandler = (p, n) =>
                {
                };
                propertyWatcherDataObject.AddValueChanged(this, _dataObjectChangedHandler);

                // An existing group control is reused.
                _objectGroupControl = _objectGroupControl ?? new ObjectGroupControl(false) { IsEnabled = true };
                _nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true, IsEnabled = true };
                _galaxyPartitionInformation = new GalaxyPartitionInformation();
                _galaxyPartitionZoneMappings = new GalaxyPartitionZoneMappings();
                _galaxyPartitionStatus = new GalaxyPartitionStatus();
                
                UserControl[] userControl = { _nameDescriptionControl,
                                              _galaxyPartitionInformation,
                                              _galaxyPartitionZoneMappings,
                                              _galaxyPartitionStatus,
                                              _objectGroupControl
                };

                // Replaces the initial empty container with one built around the data object.
                _editorContainer = EditorContainer.CreateGui(userControl, DataObject);
                _editorContainer.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                _editorContainer.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDso);
                GalaxyPartitionAddinGrid.Children.Add(_editorContainer);
                _editorContainer.DataContextChanged += new DependencyPropertyChangedEventHandler(EditDataContextChanged);
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // WPF raises Loaded each time the control re-enters the visual tree. Unsubscribing
            // keeps the editor from being built twice.
            Loaded -= new RoutedEventHandler(GalaxyPartitionAddinEdit_Loaded);

            // Must run after the flags are set. The toolbar buttons hidden next belong to
            // whichever container is current, the built one or the initial empty one.
            LoadContents();

            // Change visibility of toolbar SaveNew button
            _editorContainer.SaveNewButton.Visibility = Visibility.Collapsed;

            // Change visibility of toolbar Save button
            _editorContainer.SaveButton.Visibility = Visibility.Collapsed;

            // Change visibility of toolbar Close button
            _editorContainer.CloseButton.Visibility = Visibility.Collapsed;
        }

        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _ = (GalaxyPartitionLite)DataObject;
        } // EditDataContextChanged()


        /// <summary>
        /// Always returns true, so validation never blocks the editor container.
        /// </summary>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            return true;
        }

        private void LoadContents()
        {
            if (_editorContainer != null)
            {
                // The loading control is replaced by the editor only when all three conditions
                // hold.
                if ((DataObject != null) && _dataObjectLoaded && _isLoaded)
                {
                    _objectGroupControl.OnDataObjectInitialized();
                    if (_loadingControl != null)
                    {
                        GalaxyPartitionAddinGrid.Children.Remove(_loadingControl);
                        _loadingControl = null;
                    }

                    _editorContainer.Visibility = Visibility.Visible;
                }
                else
                {
                    // The loading control is added once and reused on later calls.
                    if (_loadingControl == null)
                    {
                        _loadingControl = new LoadingControl();
                        GalaxyPartitionAddinGrid.Children.Add(_loadingControl);
                        _loadingControl.LoadingText = _header;
                    }

                    // Hidden keeps the editor's layout space while the loading control is shown.
                    _editorContainer.Visibility = Visibility.Hidden;
                }
            }
        }

        #region GridGui methods & events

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

        #endregion

        #region DataObjectContent

        /// <summary>
        /// DataObject is how the add-in host passes the primary dataobject to the add-in.
        /// A view can have multiple dataobjects associated with it, but to comply with
        /// many of the framework mechanisms (i.e. saving), we pass it here as well.
        /// </summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
            }
        }

        #endregion

        #region INotifyPropertyChanged methods/events

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        ///<summary>
        ///Called by framework to get the arguments to the addIn to store in the database
        /// </summary>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            //serializes the lite object attached to the dso passed back to core server.
            return doc.SerializeOptionalArgs(_dataObjectGalaxyPartitionLite);
        } // Serialize(IXPathNavigable doc)
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Shutdown sets _objectGroupControl to null before calling Dispose, so the group control
        /// is shut down only once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

            if (_dataObjectChangedHandler != null)
            {
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyPartitionAddinEdit))
                    .RemoveValueChanged(this, _dataObjectChangedHandler);
                _dataObjectChangedHandler = null;
            }

            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if the Dispose method was called already by a using statement; false if its being called by the garbage collector</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the editor container is disposed, and only on an explicit Dispose.
            if (disposing && _editorContainer != null)
            {
                _editorContainer.Dispose();
            }
        }
        #endregion
    }
}
