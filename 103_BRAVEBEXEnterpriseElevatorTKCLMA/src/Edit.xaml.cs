/*
 * Hosts the editor tab for a clearance landing matrix object and assembles its pages. The host
 * first calls Initialize, which resolves the DataObject argument into a lite object, sets the tab
 * name and image, and stores the arguments. The Loaded handler then builds an EditorContainer
 * holding a name and description page, a general page and the landing matrix grid. The container's
 * ValidateCoreDSO event is answered by letting the matrix and then the general page write into the
 * core object. Until both the data object and the control are ready, a loading control is shown
 * instead of the content.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.TK.CLMAddin
{
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        
        #region Public Properties
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit), new UIPropertyMetadata(""));
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit), new UIPropertyMetadata(null));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));

        public bool InitiallyExpanded
        {
            get => (bool)GetValue(InitiallyExpandedProperty);
            set => SetValue(InitiallyExpandedProperty, value);
        }

        public bool DisplayExpander
        {
            get => (bool)GetValue(DisplayExpanderProperty);
            set => SetValue(DisplayExpanderProperty, value);
        }


        public object TabDisplayName
        {
            get => GetValue(TabDisplayNameProperty);
            set => SetValue(TabDisplayNameProperty, value);
        }

        public ImageSource TabImage
        {
            get => (ImageSource)GetValue(TabImageProperty);
            set => SetValue(TabImageProperty, value);
        }

        public object DataObject
        {
            get => GetValue(DataObjectProperty);
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Lite resolved in Initialize; it is passed to the landing matrix and written by
        /// Serialize.
        /// </summary>
        private BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite _dataObject;
        private TORLEVO.Enterprise.Client.Framework.Interfaces.IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private GeneralPage _generalPage;
        /// <summary>
        /// Set once a data object has been resolved; LoadContents shows the editor only when this
        /// flag, _isLoaded and DataObject are all set.
        /// </summary>
        private bool _dataObjectLoaded;
        private bool _isLoaded;
        private LoadingControl _loadingControl;
        private string _header;
        /// <summary>
        /// Created in Edit_Loaded under the same DataObject condition that LoadContents needs
        /// before it calls OnDataObjectInitialized, so it exists whenever that call is reached.
        /// </summary>
        private ObjectGroupControl _objectGroupControl;
        private ClearanceLandingMatrix landingMatrix;
        /// <summary>
        /// Kept so Dispose can pass the same delegate to RemoveValueChanged.
        /// </summary>
        private EventHandler _dataObjectChangedHandler;
        #endregion

        #region Constructor

        public Edit()
        {
            InitializeComponent();
            Loaded += Edit_Loaded;

        }

        /// <summary>
        /// When everything is ready, it shows the content and removes the loading control, clearing
        /// its field. Otherwise it hides the content and adds a single loading control labelled
        /// with the header; repeated calls while not ready add no further loading control.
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
                    _content.Visibility = Visibility.Hidden;
                }
            }

        }

        /// <summary>
        /// Starts as an empty container so that _content is never null. When no data object exists,
        /// this placeholder is what LoadContents hides and whose save buttons Edit_Loaded
        /// collapses.
        /// </summary>
        private EditorContainer _content = new EditorContainer();

        /// <summary>
        /// Relies on Initialize having run first, because it uses the stored services, instance
        /// name, arguments and _dataObject.
        /// </summary>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;
            if (DataObject != null)
            {
                _dataObjectLoaded = true;
                var dsoLiteBase = DataObject as DsoLiteBase;
                if (dsoLiteBase != null)
                {
                    // Single entry: members of type ActionSourceLite are refreshed with the clause
                    // SourceGUID=?, whose placeholder is filled with this object's GUID. The
                    // refresh is skipped when the object has no identifier.
                    var liteMemberTypeToLiteClauseMap = new System.Collections.Generic.Dictionary<Type, string>
                    {
                        {typeof(ActionSourceLite), $"SourceGUID=?"},
                    };

                    if (dsoLiteBase.ObjectIdentifier != null)
                        AccessMisc.UpdateLiteContainer(dsoLiteBase, liteMemberTypeToLiteClauseMap, new object[] { dsoLiteBase.ObjectIdentifier.Guid });
                }
                // The handler does nothing, but registering it through
                // DependencyPropertyDescriptor keeps a reference to this control until Dispose
                // removes it.
                _dataObjectChangedHandler = (source, args) =>
                {
                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).AddValueChanged(this, _dataObjectChangedHandler);

                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }
                _generalPage = new GeneralPage();
                NameDescriptionControl ndPage = new NameDescriptionControl(true)
                {
                    ShowEnabled = false,
                    IsEnabled = true
                };
                // Receives _dataObject from Initialize; the matrix swaps it for its own DataObject
                // once it loads.
                landingMatrix = new ClearanceLandingMatrix(true, _dataObject);
                UserControl[] userControls = { ndPage, _generalPage, landingMatrix };
                // CreateGui replaces the placeholder container, which was never added to the grid.
                // The new container is initialized with the arguments stored by Initialize.
                _content = EditorContainer.CreateGui(userControls, DataObject);
                ((UserControlBase)_content).Initialize(_appServices, _uniqueInstance, _optionalArgs);
            
                _content.ValidateCoreDSO += ValidateCoreDSO;
                _grid.Children.Add(_content);
                _content.DataContextChanged += Edit_DataContextChanged;
        
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // Removed so the pages are built only once, even if the control is loaded again.
            Loaded -= Edit_Loaded;
            LoadContents();

            // The container's save buttons are collapsed in both branches, so this editor shows
            // neither of them.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }
        private void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Returns false unless the sender is a CoreDSO. The matrix runs first, and because of
        /// &amp;&amp; the general page's SaveDetails is skipped when the matrix rejects the object,
        /// for instance on a duplicate name.
        /// </summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var dso = sender as CoreDSO;
            return dso != null && (landingMatrix.SaveReceiver(dso) && _generalPage.SaveDetails(dso));
        }
        #endregion

        #region Implementation of IUserFrame

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Dispose runs after the base shutdown; it disposes the editor container and removes the
        /// DataObject value-changed handler.
        /// </summary>
        public override void Shutdown()
        {
            // Only the reference is dropped here; any loading control already in _grid stays
            // there.
            _loadingControl = null;
#pragma warning disable CS0618
            base.Shutdown();
#pragma warning restore CS0618
            Dispose();
        }

        /// <summary>
        /// Reads the DataObject argument in either of two forms: a CoreDSO object, or a string
        /// containing a comma, which is deserialized as an object identifier and fetched from the
        /// server. When the argument is missing, the string default "0" has no comma, so no object
        /// is resolved. DataObject then stays unset, and Edit_Loaded takes its empty branch,
        /// leaving the loading control in place.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
#pragma warning disable CS0618
            base.Initialize(appServices , uniqueInstance, optionalArgs);
#pragma warning restore CS0618
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            object dsoObject = null;
            CoreDSO coreDSO = null;
            if (Utilities.GetArgValue(optionalArgs, "DataObject",
                                      dsoObject) is
                  CoreDSO)
            {
                coreDSO = Utilities.GetArgValue(optionalArgs, "DataObject",
                                           dsoObject) as CoreDSO;
            }
            else if (Utilities.GetArgValue(optionalArgs, "DataObject", "0").Contains(","))
            {
                var identifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(
                                                                                     optionalArgs,
                                                                                     "DataObject",
                                                                                     "0"));
                coreDSO = ClientServerConnection.Instance.FindCoreDSO(identifier, false) as CoreDSO;
            }
            if (coreDSO != null)
            {
                // Null when the core object's lite is not a clearance landing matrix, in which
                // case the tab name falls back below.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDSO) as BelreRenESClearanceLandingMatrixLite;
                if (appServices != null)
                {
                    // The tab image is set only when the host returns an Image for the class.
                    var im = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDSO.TypeFullName),
                                                         "ClassImage", null) as Image;
                    if (im != null)
                        TabImage = im.Source;
                }

                if (_dataObject != null)
                {
                    TabDisplayName = _dataObject.Name;
                }
                // TabDisplayName defaults to "", so an empty name or a failed conversion gives the
                // resource text instead.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("TKCLMAddin_TabDisplayName");
                }
                // Setting DataObject here, before Loaded, is what lets Edit_Loaded take its build
                // branch.
                DataObject = _dataObject;
                DataContext = _dataObject;
                _dataObjectLoaded = true;
            }

            // Text for the loading control that LoadContents shows.
            _header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
        }
        #endregion


        #region "Methods"
        /// <summary>
        /// Ignores subset and compares only the lite DataObject with the arguments.
        /// </summary>
        public override bool Compare(DataSet args, bool subset)
        {
            return GuiStaticLibrary.EditorCompare(DataObject as BelreRenESClearanceLandingMatrixLite, args);
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        #endregion

        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            // Writes the lite resolved in Initialize, not the current DataObject value, into the
            // arguments.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the editor container and the value-changed handler only on an explicit Dispose,
        /// not from a finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup the dynamically created resources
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
