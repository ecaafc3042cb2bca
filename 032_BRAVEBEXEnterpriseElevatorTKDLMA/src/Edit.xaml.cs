/*
 * Hosts the editor tab for a BelreRenESDefaultLandingMatrixLite object. Initialize resolves the
 * object from the "DataObject" optional argument and sets the tab name, image, DataObject and
 * DataContext. The first Loaded event then builds an EditorContainer holding a name/description
 * control and a DefaultLandingMatrix, and LoadContents swaps that container in for a loading
 * placeholder once both the object and the control are loaded. Save validation raised by the
 * container is delegated to DefaultLandingMatrix.SaveReceiver, and Shutdown disposes, which
 * detaches the DataObject value-changed handler and disposes the container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using TORLEVO.Enterprise.Client.Core.MiscControls;

namespace BRAVEBEX.Enterprise.Elevator.TK.DLMAddin
{
    /// <summary>
    /// Interaction logic for Edit.xaml
    /// </summary>
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region private data members
        /// <summary>
        /// Set only by Initialize and used by Serialize, independently of the DataObject dependency
        /// property.
        /// </summary>
        private BelreRenESDefaultLandingMatrixLite _dataObject = null;
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private DefaultLandingMatrix _defaultLandingMatrix;
        /// <summary>
        /// LoadContents shows the editor only when this flag, _isLoaded and a non-null DataObject
        /// all hold.
        /// </summary>
        private bool _dataObjectLoaded = false;
        private bool _isLoaded = false;
        /// <summary>
        /// Exists only while the editor content is hidden; LoadContents creates it once and removes
        /// it when content is shown.
        /// </summary>
        private LoadingControl _loadingControl;
        /// <summary>
        /// Taken from the "Header" argument and shown as the loading control's text.
        /// </summary>
        private string _header;
        private ObjectGroupControl _objectGroupControl;
        /// <summary>
        /// Kept so Dispose can remove the very same delegate instance that Edit_Loaded registered.
        /// </summary>
        private EventHandler _dataObjectValueChanged;
        #endregion

        #region public properties and dependency properties

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(Edit),
                new UIPropertyMetadata(false));

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(Edit),
                new UIPropertyMetadata(true));

        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// An empty string counts as no name; Initialize replaces null or "" with the localized
        /// new-object label.
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register(
                "TabDisplayName",
                typeof(object),
                typeof(Edit),
                new UIPropertyMetadata(""));

        public object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register(
                "TabImage",
                typeof(ImageSource),
                typeof(Edit),
                new UIPropertyMetadata(null));

        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        public static readonly DependencyProperty DataObjectProperty =
                DependencyProperty.Register(
                    "DataObject",
                    typeof(object),
                    typeof(Edit));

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

        #region Event support and event handler

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion

        #region private methods

        /// <summary>
        /// Does nothing while _content is null. Otherwise it either reveals the editor and drops
        /// the loading placeholder, or adds a single placeholder (reused on repeat calls) and
        /// collapses the editor.
        /// </summary>
        private void LoadContents()
        {
            if (_content != null)
            {
                if (DataObject != null && _dataObjectLoaded && _isLoaded)
                {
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
                    if (_loadingControl == null)
                    {
                        _loadingControl = new LoadingControl();
                        _grid.Children.Add(_loadingControl);
                        _loadingControl.LoadingText = _header;
                    }
                    _content.Visibility = Visibility.Collapsed;
                }

            }
        }

        #endregion

        #region constructors
        /// <summary>
        /// The field initializer gives a container before Loaded so the code that hides the save
        /// buttons never meets null; Edit_Loaded replaces it when DataObject is set, and this first
        /// instance is never added to _grid.
        /// </summary>
        private EditorContainer _content = new EditorContainer();
        public Edit()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Edit_Loaded);
        }
        #endregion

        #region AddIn Overrides
        public override void PublishEventsAndMethods()
        {
            //no publishing
        }
        public override void Shutdown()
        {
            // The placeholder reference is cleared, then base shutdown runs, then Dispose detaches
            // the handler and disposes _content.
            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;
            CoreDSO coredso = null;

            // Three cases: a CoreDSO argument is used directly; a string containing a comma is
            // treated as a serialized ObjectIdentifier and looked up; anything else, including the
            // default "0" when the argument is absent, leaves coredso null so no object is loaded.
            if (Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) is CoreDSO)
            {
                coredso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) as CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
            {
                ObjectIdentifier oid = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
                coredso = ClientServerConnection.Instance.FindCoreDSO(oid, false) as CoreDSO;
            }

            if (coredso != null)
            {
                // The cast gives null when the lite object is another type; DataObject is then set
                // to null and the tab falls back to the new-object label.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coredso) as BelreRenESDefaultLandingMatrixLite;
                
                if (appServices != null)
                {
                    // Asks the app services for the "ClassImage" element of the client type mapped
                    // from the DSO's type name; the tab image is set only when an Image comes
                    // back.
                    Image img = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coredso.TypeFullName), "ClassImage", null) as Image;
                    if (img != null)
                    {
                        TabImage = img.Source;
                    }
                }
                if (_dataObject != null)
                {
                    TabDisplayName = _dataObject.Name;
                }
                if (TabDisplayName == null || TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("TKDLMAddin_NewLabel");
                }
                this.DataObject = _dataObject;
                base.DataContext = _dataObject;
                _dataObjectLoaded = true;

            }
            // Read whether or not an object was found, so the loading placeholder still has its
            // text.
            this._header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
        }
        #endregion

        #region event handlers
        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Set first so the LoadContents call below can reveal content in the same pass.
            _isLoaded = true;
            if (DataObject != null)
            {
                // DataObject may have been supplied by the host rather than through Initialize, so
                // the flag is set again here.
                _dataObjectLoaded = true;
                DsoLiteBase liteObj = DataObject as DsoLiteBase;
                if (liteObj != null)
                {
                    // Maps ActionSourceLite to the filter "SourceGUID=?", which is passed with the
                    // object's GUID to UpdateLiteContainer; this step is skipped when the object
                    // has no ObjectIdentifier.
                    var instructionRelatedTypes = new Dictionary<Type, string>
                    {                        
                        {typeof(ActionSourceLite), "SourceGUID=?"}
                    };

                    if (liteObj.ObjectIdentifier != null)
                        AccessMisc.UpdateLiteContainer(liteObj, instructionRelatedTypes, liteObj.ObjectIdentifier.Guid);
                }

                DependencyPropertyDescriptor dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit));
                _dataObjectValueChanged = delegate
                {
                };
                dependencyPropertyDescriptor.AddValueChanged(this, _dataObjectValueChanged);

                // Created only once and reused; LoadContents calls OnDataObjectInitialized on it
                // when content is shown.
                if (this._objectGroupControl == null)
                    this._objectGroupControl = new ObjectGroupControl(true);

                _defaultLandingMatrix = new DefaultLandingMatrix(true);                 
                        
                NameDescriptionControl nameDescriptionControl = new NameDescriptionControl(true);
                nameDescriptionControl.ShowEnabled = false;
                nameDescriptionControl.IsEnabled = true;
                UserControl[] userControls = new UserControl[] { nameDescriptionControl, _defaultLandingMatrix };
                // Builds the container around the two controls and DataObject, replacing the
                // unattached placeholder from the field initializer.
                _content = EditorContainer.CreateGui(userControls, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // Hooks the container's save validation to ValidateCoreDSO below.
                _content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDSO);
                _grid.Children.Add(_content);
                _content.DataContextChanged += new DependencyPropertyChangedEventHandler(Edit_DataContextChanged);
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // Removed before LoadContents so later Loaded events do not rebuild or re-add the
            // container.
            this.Loaded -= new RoutedEventHandler(Edit_Loaded);
            LoadContents();
            // Runs on both branches; when DataObject was null, the buttons hidden belong to the
            // placeholder container.
            _content.SaveNewButton.Visibility = Visibility.Hidden;
            _content.SaveButton.Visibility = Visibility.Hidden;
        }
        #endregion

        #region support functions
        void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            
        }

        bool ValidateCoreDSO(object sender, EventArgs e)
        {
            // Valid only when DataObject maps to a CoreDSO and SaveReceiver agrees; the &&
            // short-circuit keeps SaveReceiver from being called with null. _defaultLandingMatrix
            // is assigned only in Edit_Loaded when DataObject was non-null.
            CoreDSO dso = GuiStaticLibrary.GetDataObject(DataObject);
            return (dso != null && _defaultLandingMatrix.SaveReceiver(dso));
        }
        #endregion

        #region Public method Overrides

        /// <summary>
        /// Compares the specified arguments to the argument list of the addin.
        /// </summary>
        public override bool Compare(DataSet args, bool subset)
        {
            // The result depends only on DataObject and args; the subset flag is not passed on.
            return GuiStaticLibrary.EditorCompare(this.DataObject as BelreRenESDefaultLandingMatrixLite, args);
        }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clearing _dataObjectValueChanged makes a repeat call skip the descriptor removal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_dataObjectValueChanged != null)
                {
                    DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectValueChanged);
                    _dataObjectValueChanged = null;
                }
                if (_content != null)
                {
                    _content.Dispose();
                }
            }
        }
        #endregion
        #region IXPathNavigable Members

        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            // Serializes the object resolved in Initialize, not the current DataObject property
            // value.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        #endregion
    }
}
