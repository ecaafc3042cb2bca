/*
 * Hosts the editor tab for one BelreRenESLite record. Initialize resolves that record from the
 * DataObject argument, which is either a CoreDSO or an identifier serialized as text and looked up
 * through the client connection. It then sets the tab image, tab label, DataObject and
 * DataContext. On the first Loaded event the control refreshes the record's children, builds an
 * EditorContainer with the name/description, general and TK system status pages, and LoadContents
 * shows either that container or a loading placeholder. DataObject must be set before that first
 * Loaded event, because the handler runs once and is the only caller of LoadContents. Saves are
 * validated through GeneralPage, and Shutdown releases the container and the change subscriptions.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.NextGen.AccessMisc;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using System.Data;
using System.Xml.XPath;
using System.Collections.Generic;
using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    /// <summary>
    /// Interaction logic for Edit.xaml
    /// </summary>
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region Dependency Objects
        /// <summary>
        /// Defaults are false for InitiallyExpanded, true for DisplayExpander, an empty string for
        /// TabDisplayName and null for TabImage.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(Edit),
                new UIPropertyMetadata(false)
                );

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(Edit),
                new UIPropertyMetadata(true)
                );
        
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register(
                "TabDisplayName",
                typeof(object),                
                typeof(Edit),
                new UIPropertyMetadata("")
                );

        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register(
                "TabImage",
                typeof(ImageSource),
                typeof(Edit),
                new UIPropertyMetadata(null)
                );

        /// <summary>
        /// Registered without metadata, so it defaults to null; LoadContents and Edit_Loaded test
        /// this value to decide whether a record is present.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register(
                "DataObject",
                typeof(object),
                typeof(Edit)
                );
        #endregion Dependency Objects


        /// <summary>
        /// The lite record resolved in Initialize. Serialize reads this field, while Compare and
        /// the pages read the DataObject property, which Initialize sets to the same instance.
        /// </summary>
        private BelreRenESLite _dataObject;
        /// <summary>
        /// Kept from Initialize so that Edit_Loaded can pass the same services, instance id and
        /// arguments on to the EditorContainer.
        /// </summary>
        private IAppServices _appServices;
        private string _uniqueInstance;
        private System.Data.DataSet _optionalArgs;
        private GeneralPage _generalPage;
        /// <summary>
        /// LoadContents shows the editor instead of the placeholder only when this flag, _isLoaded
        /// and a non-null DataObject all hold.
        /// </summary>
        private bool _dataObjectLoaded;
        private bool _isLoaded;
        /// <summary>
        /// The placeholder shown while no record is ready; it is set back to null once it is
        /// removed from the grid.
        /// </summary>
        private LoadingControl _loadingControl;
        /// <summary>
        /// Starts as an empty container that is never added to the grid. Edit_Loaded replaces it
        /// with the built editor only when a record is present, so Dispose and the save-button
        /// lines act on whichever container is current.
        /// </summary>
        private EditorContainer _content = new EditorContainer();
        /// <summary>
        /// Read from the Header argument and used as the placeholder's loading text.
        /// </summary>
        private string _header;
        private ObjectGroupControl _objectGroupControl;
        /// <summary>
        /// Held so that Dispose can pass the same delegate to RemoveValueChanged.
        /// </summary>
        private EventHandler _dataObjectChangedHandler;
        /// <summary>
        /// The record that currently carries the Edit_PropertyChanged subscription, tracked so it
        /// can be unsubscribed when DataObject changes or on dispose.
        /// </summary>
        private DsoLiteBase _subscribedDataObject;

        public Edit()
        {
            InitializeComponent();
            this.Loaded += Edit_Loaded;
        }

        /// <summary>
        /// Switches between the editor and the loading placeholder. The first branch needs
        /// _isLoaded, which only Edit_Loaded sets, and only after it has created
        /// _objectGroupControl, so that call never meets a null control.
        /// </summary>
        private void LoadContents()
        {
            if (_content != null)
            {
                if ((DataObject != null) && _dataObjectLoaded && _isLoaded)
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
                    // The placeholder is created once; further calls while the record is still not
                    // ready leave the existing one in place.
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

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            _loadingControl = null;
            base.Shutdown();
            // Disposes _content and removes the DataObject value-changed handler after the base
            // shutdown. If no record was ever loaded, _content is the initial container that was
            // never shown.
            Dispose();
        }

        /// <summary>
        /// Runs the base setup first and then resolves the record. The DataObject argument may hold
        /// the CoreDSO itself or its identifier as text.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            object objValue = null;
            // This first read uses a null default only to test whether the argument already is a
            // CoreDSO.
            object valueObj = Utilities.GetArgValue(optionalArgs, "DataObject", objValue);
            CoreDSO dso = null;

            if (valueObj is CoreDSO)
            {
                dso = Utilities.GetArgValue(optionalArgs, "DataObject", objValue) as CoreDSO;
            }
            else if (Utilities.GetArgValue(optionalArgs, "DataObject", "0").Contains(","))
            {
                // Reached only when the text contains a comma. If the argument is missing, the
                // default "0" has no comma, so dso stays null and no record is loaded.
                ObjectIdentifier keyValue = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(optionalArgs, "DataObject", "0"));
                dso = ClientServerConnection.Instance.FindCoreDSO(keyValue, false) as CoreDSO;
            }

            if (dso != null)
            {
                // Converts the CoreDSO to its lite form and keeps it in _dataObject.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as BelreRenESLite;

                if (appServices != null)
                {
                    // Asks the app services for the ClassImage element of the record's client
                    // type; anything that is not an Image leaves TabImage unchanged.
                    Image img = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(dso.TypeFullName),
                                                                       "ClassImage", null) as Image;
                    if (img != null)
                    {
                        TabImage = img.Source;

                    }
                }

                TabDisplayName = _dataObject.Name;
                // A record with an empty name gets the LORMETROSystemAddin_NewLabel resource string as
                // its tab label.
                if (TabDisplayName.Equals(""))
                    TabDisplayName = ManagedResources.FindResourceString("LORMETROSystemAddin_NewLabel");

                // DataContext is set to the same record so that bindings in the markup resolve
                // against it.
                DataObject = _dataObject;
                this.DataContext = _dataObject;
                _dataObjectLoaded = true;
            }

            // Read whether or not a record was found, so the loading placeholder can still show a
            // header.
            _header = Utilities.GetArgValue(optionalArgs, "Header", String.Empty);
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // The rest runs only once, because the handler unsubscribes itself further down. The
            // editor is therefore built only on the first Loaded event.
            _isLoaded = true;

            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                //Make sure the dataObject is completely loaded
                var dsoDataObject = DataObject as DsoLiteBase;
                if (dsoDataObject != null)
                {
                    // Asks for ActionSourceLite children with the SourceGUID=? filter, passed to
                    // UpdateLiteContainer together with the record's Guid. A record without an
                    // ObjectIdentifier is not refreshed.
                    var expandInfo = new Dictionary<Type, string>
                    {
                        {typeof (ActionSourceLite), "SourceGUID=?"}
                    };

                    if (dsoDataObject.ObjectIdentifier != null)
                        AccessMisc.UpdateLiteContainer(dsoDataObject, expandInfo, dsoDataObject.ObjectIdentifier.Guid);
                }

                // Each later change of DataObject subscribes Edit_PropertyChanged on the new
                // value. The previous value is unsubscribed, and the hook is added only after the
                // first Loaded that had a record.
                _dataObjectChangedHandler = (s, ev) =>
                {
                    if (_subscribedDataObject != null)
                        _subscribedDataObject.PropertyChanged -= Edit_PropertyChanged;
                    _subscribedDataObject = DataObject as DsoLiteBase;
                    _subscribedDataObject.PropertyChanged += Edit_PropertyChanged;
                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).AddValueChanged(this, _dataObjectChangedHandler);

                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }

                _generalPage = new GeneralPage();
                var nameDescriptionControl = new NameDescriptionControl(true) {ShowEnabled = true};
                nameDescriptionControl.IsEnabled = true;

                // CreateGui receives the pages in this order: name and description, general
                // settings, then the TK system status panel.
                UserControl[] controlsToInclude = new UserControl[]
                                                 {
                                                     nameDescriptionControl,
                                                     _generalPage,
                                                     new TKElevatorSystemStatus()
                                                 };

                _content = EditorContainer.CreateGui(controlsToInclude, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                _content.ValidateCoreDSO += ValidateCoreDSO;// recipe when saving

                _grid.Children.Add(_content);
                // Any DataContext change on the container reaches Edit_DataContextChanged, which
                // calls GeneralPage.SaveDone.
                _content.DataContextChanged += Edit_DataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // Unsubscribed before LoadContents, so later Loaded events, such as when the control
            // re-enters the visual tree, do not rebuild the editor.
            this.Loaded -= Edit_Loaded;
            LoadContents();
            // Hides both save buttons on whichever container is current, including the unshown
            // initial one when no record was present.
            _content.SaveNewButton.Visibility = Visibility.Hidden;
            _content.SaveButton.Visibility = Visibility.Hidden;
        }

        void Edit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _generalPage.SaveDone();
        }

        /// <summary>
        /// Returns false for any sender that is not a CoreDSO; otherwise the general page's
        /// SaveReceiver decides.
        /// </summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var dso = sender as CoreDSO;
            return dso != null && _generalPage.SaveReceiver(dso);
        }

        public override bool Compare(System.Data.DataSet args, bool subset)
        {
            // Matches this editor against a request's arguments, using the current DataObject as a
            // BelreRenESLite.
            return GuiStaticLibrary.EditorCompare((this.DataObject as BelreRenESLite), args);
        }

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
        /// Setting the property fires the value-changed hook from Edit_Loaded once it is installed,
        /// then raises PropertyChanged for INotifyPropertyChanged listeners.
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

        #region INotifyPropertyChanged Members

        public void OnPropertyChanged(String property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Writes the record taken in Initialize into the document, rather than the current
        /// DataObject value.
        /// </summary>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        #region CleanUp

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases managed state only when disposing is true. The handler and subscription steps
        /// clear their fields, so a repeated call skips them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _content != null)
            {
                _content.Dispose();
            }
            if (disposing && _dataObjectChangedHandler != null)
            {
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
                _dataObjectChangedHandler = null;
            }
            if (disposing && _subscribedDataObject != null)
            {
                _subscribedDataObject.PropertyChanged -= Edit_PropertyChanged;
                _subscribedDataObject = null;
            }
        }
        #endregion CleanUp
    }
}
