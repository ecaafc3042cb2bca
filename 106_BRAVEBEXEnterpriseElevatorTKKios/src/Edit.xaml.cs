/*
 * Hosts the kiosk editor tab. Initialize resolves the kiosk data object from the optional
 * arguments and sets the tab title, icon and DataContext. The Loaded handler then builds an
 * EditorContainer of six pages around that object and replaces the loading overlay with it. The
 * pages are constructed with the _dataObject field that Initialize sets, so Initialize is expected
 * to run before Loaded. On save the container raises ValidateCoreDSO, which runs validation and
 * saving through the pages in a chain that stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));
        /// <summary>
        /// Defaults to an empty string; Initialize replaces an empty kiosk name with a localized
        /// label.
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit), new UIPropertyMetadata(""));
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit), new UIPropertyMetadata(null));
        /// <summary>
        /// Registered without metadata, so it stays null until Initialize or a binding assigns it.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));
        /// <summary>
        /// Starts as an empty container so that LoadContents and the save-button lines in
        /// Edit_Loaded always have an instance, even when no data object arrives and the real
        /// container is never built.
        /// </summary>
        private EditorContainer _content = new EditorContainer();

        private BelreRenESKioskLite _dataObject;

        private IAppServices _appServices;

        private string _uniqueInstance;

        private DataSet _optionalArgs;

        private KioskGeneralPage _generalPage;

        private DopOperationSchedule _dopOperationMode;

        private DopClearanceScheduleMatrix _dopClearanceScheduleMatrix;

        /// <summary>
        /// LoadContents reveals the editor only when this flag, _isLoaded and a non-null DataObject
        /// are all true; otherwise it shows the overlay.
        /// </summary>
        private bool _dataObjectLoaded;

        private bool _isLoaded;

        private LoadingControl _loadingControl;

        /// <summary>
        /// Text for the loading overlay, read from the "Header" argument, with an empty string when
        /// that argument is absent.
        /// </summary>
        private string _header;

        private ObjectGroupControl _objectGroupControl;

        private ScheduleMatrix _sheduleMatrix;

        /// <summary>
        /// Kept so Dispose can remove the same delegate instance from the DataObject property
        /// descriptor.
        /// </summary>
        private EventHandler _dataObjectChangedHandler;
        /// <summary>
        /// The object that currently carries the Edit_PropertyChanged subscription, so it can be
        /// detached when DataObject changes again or on Dispose.
        /// </summary>
        private DsoLiteBase _subscribedDataObject;



        public bool InitiallyExpanded
        {
            get
            {
                return (bool)GetValue(InitiallyExpandedProperty);
            }
            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }

        public bool DisplayExpander
        {
            get
            {
                return (bool)GetValue(DisplayExpanderProperty);
            }
            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }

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

        public ImageSource TabImage
        {
            get
            {
                return (ImageSource)GetValue(TabImageProperty);
            }
            set
            {
                SetValue(TabImageProperty, value);
            }
        }

        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // Only assignments through this setter raise PropertyChanged; a value set directly
                // through SetValue or by a binding skips it.
                OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Edit()
        {
            InitializeComponent();
            // The page tree is built in Edit_Loaded, which removes itself after its first run, so
            // a reloaded control is not rebuilt.
            Loaded += Edit_Loaded;
        }

        private void LoadContents()
        {
            if (_content == null)
            {
                return;
            }
            // For example, if Initialize found no object, DataObject is null and this branch is
            // skipped, so the overlay stays and the content is hidden.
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
                // The overlay is created at most once; later calls reuse it until the content is
                // shown.
                if (_loadingControl == null)
                {
                    _loadingControl = new LoadingControl();
                    _grid.Children.Add(_loadingControl);
                    _loadingControl.LoadingText = _header;
                }
                _content.Visibility = Visibility.Hidden;
            }
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Drops the overlay reference before the base shutdown, then disposes the container and
        /// the schedule matrix and removes the DataObject value-changed handler.
        /// </summary>
        public override void Shutdown()
        {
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
            object argValue = null;
            CoreDSO coreDSO = null;
            // GetArgValue is called with a null default here; if the stored value is already a
            // CoreDSO it is used directly.
            if (Utilities.GetArgValue(optionalArgs, "DataObject", argValue) is CoreDSO)
            {
                coreDSO = Utilities.GetArgValue(optionalArgs, "DataObject", argValue) as CoreDSO;
            }
            else if (Utilities.GetArgValue(optionalArgs, "DataObject", "0").Contains(","))
            {
                // A comma marks a serialized object identifier, which is deserialized and looked
                // up on the server connection; the "0" default has no comma, so a missing argument
                // resolves to no object.
                ObjectIdentifier identifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(optionalArgs, "DataObject", "0"));
                coreDSO = ClientServerConnection.Instance.FindCoreDSO(identifier) as CoreDSO;
            }
            // When nothing resolves, the name, image, DataContext and loaded flag are left unset,
            // but the header is still read below.
            if (coreDSO != null)
            {
                _dataObject = (GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDSO) as BelreRenESKioskLite);
                if (appServices != null)
                {
                    // The icon is taken from the "ClassImage" element that the app services create
                    // for the object's client type; a non-Image result leaves TabImage unchanged.
                    Image image = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDSO.TypeFullName), "ClassImage") as Image;
                    if (image != null)
                    {
                        TabImage = image.Source;
                    }
                }
                TabDisplayName = _dataObject.Name;
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("TKKioskAddin_NewLabel");
                }
                DataObject = _dataObject;
                // Setting DataContext lets the XAML bindings in this control resolve against the
                // kiosk object.
                base.DataContext = _dataObject;
                _dataObjectLoaded = true;
            }
            _header = Utilities.GetArgValue(optionalArgs, "Header", string.Empty);
        }

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;
            if (DataObject != null)
            {
                // The flag is set again here because DataObject may have been supplied by a
                // binding rather than by Initialize.
                _dataObjectLoaded = true;
                UpdateLiteObject(DataObject as DsoLiteBase);
                // Hooks PropertyChanged only on data objects assigned after this point. The object
                // already present is not subscribed here. The previous one is unsubscribed.
                _dataObjectChangedHandler = delegate
                {
                    if (_subscribedDataObject != null)
                    {
                        _subscribedDataObject.PropertyChanged -= Edit_PropertyChanged;
                    }
                    _subscribedDataObject = DataObject as DsoLiteBase;
                    if (DataObject is DsoLiteBase dsoLiteBase)
                    {
                        dsoLiteBase.PropertyChanged += Edit_PropertyChanged;
                    }
                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).AddValueChanged(this, _dataObjectChangedHandler);
                // LoadContents calls OnDataObjectInitialized on this control, so it must exist
                // before LoadContents runs at the end of this handler.
                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }
                _generalPage = new KioskGeneralPage();
                _dopOperationMode = new DopOperationSchedule(true, _dataObject);
                _dopClearanceScheduleMatrix = new DopClearanceScheduleMatrix(true, _dataObject);
                NameDescriptionControl nameDescriptionControl = new NameDescriptionControl(true);
                nameDescriptionControl.ShowEnabled = false;
                nameDescriptionControl.IsEnabled = true;
                _sheduleMatrix = new ScheduleMatrix(true, _dataObject);
                // ValidateCoreDSO keeps its own references to the general page, schedule matrix
                // and both DOP pages, so replacing any of them here must also update the matching
                // field.
                UserControl[] userContols = new UserControl[6]
                {
                    nameDescriptionControl,
                    _generalPage,
                    _sheduleMatrix,
                    _dopOperationMode,
                    _dopClearanceScheduleMatrix,
                    new KioskStatus()
                };
                // CreateGui replaces the placeholder container; the new one is initialized with
                // the same arguments that this control received.
                _content = EditorContainer.CreateGui(userContols, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // The container calls ValidateCoreDSO on save, and the save proceeds only when
                // that returns true.
                _content.ValidateCoreDSO += ValidateCoreDSO;
                _grid.Children.Add(_content);
                _content.DataContextChanged += Edit_DataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }
            // Detaching here keeps the build to one run, because Loaded fires again whenever the
            // control is re-added to the visual tree.
            Loaded -= Edit_Loaded;
            LoadContents();
            // Both save buttons are hidden. When no data object was present, this applies to the
            // placeholder container created with the field.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }

        private static void UpdateLiteObject(DsoLiteBase dslb)
        {
            if (dslb != null)
            {
                // Maps ActionSourceLite to the filter "SourceGUID=?", which is passed together
                // with the object's Guid to refresh its lite container.
                Dictionary<Type, string> dictionary = new Dictionary<Type, string>
                {
                    {
                        typeof(ActionSourceLite),
                        "SourceGUID=?"
                    }
                };
                // An object without an identifier has no Guid to filter on, so the refresh is
                // skipped.
                if (dslb.ObjectIdentifier != null)
                {
                    AccessMisc.UpdateLiteContainer(dslb, dictionary, dslb.ObjectIdentifier.Guid);
                }
            }
        }

        private void Edit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// A sender that is not a CoreDSO yields false, which blocks the save.
        /// </summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            bool result = false;
            if (sender is CoreDSO cd)
            {
                // Each later step runs only while result is still true. For example, if the
                // schedule matrix save returns false, the DOP and general-page saves are skipped
                // and false is returned.
                result = _generalPage.ValidateDetails(cd);
                if (result)
                {
                    result = _sheduleMatrix.SaveDetails(cd);
                }
                // Both DOP pages are null-checked, while the general page and the schedule matrix
                // are used directly.
                if (result && _dopOperationMode != null)
                {
                    result = _dopOperationMode.SaveDetails(cd);
                }
                if (result && _dopClearanceScheduleMatrix != null)
                {
                    result = _dopClearanceScheduleMatrix.SaveDetails(cd);
                }
                // The general page saves last, after all schedule pages have saved successfully.
                if (result)
                {
                    result = _generalPage.SaveDetails(cd);
                }
            }
            return result;
        }

        public override bool Compare(DataSet args, bool subset)
        {
            // The data object is cast to the kiosk lite type; any other type is passed on as null.
            return GuiStaticLibrary.EditorCompare(DataObject as BelreRenESKioskLite, args);
        }

        public void OnPropertyChanged(string property)
        {
            // Raises PropertyChanged with the given name to all current subscribers; nothing
            // happens when there are none.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            // The serialized arguments come from _dataObject as set by Initialize, not from the
            // current DataObject property value.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Suppressing finalization means cleanup runs only through this explicit call or
            // through Shutdown.
            GC.SuppressFinalize(this);
        }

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
                    DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
                    _dataObjectChangedHandler = null;
                }
                if (_subscribedDataObject != null)
                {
                    _subscribedDataObject.PropertyChanged -= Edit_PropertyChanged;
                    _subscribedDataObject = null;
                }
            }
            // The schedule matrix is disposed whatever the disposing flag is, unlike the container
            // and the subscriptions above.
            if (_sheduleMatrix != null)
            {
                _sheduleMatrix.Dispose();
            }
        }
    }
}
