using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.AccessMisc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.XPath;

namespace BRAVEBEX.Enterprise.Elevator.Victor.GroupAddin
{
    /// <summary>
    /// Interaction logic for Edit.xaml
    /// </summary>
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        private GroupLite _dataObject;
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private ElevatorPersonalGroupEditor _personalGroupEditor;
        private ElevatorPersonalGroupMembers _personalGroupMembers;
        private bool _dataObjectLoaded = false;
        private bool _isLoaded = false;
        private LoadingControl _loadingControl;
        private string _header;
        private ObjectGroupControl _objectGroupControl;
        private EventHandler _dataObjectChangedHandler;

        // By default do not expand panel on load
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));

        // By default display the expander button
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));

        // This define the name of the tab of the item or it will be the full path of the dso having the 
        // biggest length (more detailled one in the path)
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit), new UIPropertyMetadata(""));

        // This is the image used in top tab for the displayed item. By default use the 'item' image
        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit), new UIPropertyMetadata(null));

        // This property is use to return and to receive the dso object in the base editor container
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));

        private EditorContainer _content = new EditorContainer();

        /// <summary>
        /// Shows the editor only when DataObject is set and both Initialize and Loaded have flagged
        /// completion. Until then it shows a loading control captioned with the header.
        /// </summary>
        private void LoadContents()
        {
            if (_content != null)
            {
                //We need to wait until both the loading has completed and the the dataobject has been fully loaded before proceeding
                if ((DataObject != null) && (_dataObjectLoaded) && (_isLoaded))
                {
                    // _objectGroupControl is created in Edit_Loaded only when DataObject is
                    // non-null, which this branch requires.
                    _objectGroupControl.OnDataObjectInitialized();

                    if (_loadingControl != null)
                    {
                        _grid.Children.Remove(_loadingControl);
                        // Clearing the reference lets a later call in the waiting state create a
                        // fresh loading control.
                        _loadingControl = null;
                    }

                    _content.Visibility = Visibility.Visible;
                }
                else
                {
                    //If we do not have a loading control add it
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


        public Edit()
        {
            InitializeComponent();

            Loaded += Edit_Loaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            //Release the loading control if one exists
            _loadingControl = null;

            base.Shutdown();
            Dispose();
        }

        public override void Initialize(IAppServices appServices,
                                        string uniqueInstance,
                                        DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);

            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            // At this point TagDsoClientTypeStaticLibrary was not initialize we can't get Client Type with 
            // TagDsoClientTypeStaticLibrary.GetClientTypeFromDsoType
            object result = null;
            CoreDSO coreDso = null;

            // The DataObject argument arrives either as a CoreDSO or as a serialized
            // ObjectIdentifier string.
            object arg = optionalArgs.GetArgValue("DataObject", result);

            if (arg is CoreDSO)
            {
                coreDso = arg as CoreDSO;
            }
            else if (optionalArgs.GetArgValue("DataObject", "0").Contains(","))
            {
                // A comma is taken as the sign of a serialized identifier. The "0" default has
                // none, so a missing argument skips the lookup.
                LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier oi = optionalArgs.GetArgValue("DataObject", "0").XmlDeserializeObjectIdentifier();

                coreDso = ClientServerConnection.Instance.FindCoreDSO(oi, false) as CoreDSO;
            }

            // If no CoreDSO is resolved, DataObject stays unset and the editor keeps showing the
            // loading control.
            if (coreDso != null)
            {
                // This is to set the Data Object
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as GroupLite;
                if (appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDso.TypeFullName), "ClassImage", null) is System.Windows.Controls.Image image)
                {
                    TabImage = image.Source;
                }

                TabDisplayName = _dataObject.Name;
                // An empty name is treated as a new group and gets a fixed tab caption.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = "New Personal Group Editor";
                }

                DataObject = _dataObject;
                // Setting both DataObject and DataContext lets the container and the bindings see
                // the same group.
                DataContext = _dataObject;

                _dataObjectLoaded = true;
            }
            // The header is read even when no object was resolved, so the loading control still
            // has its caption.
            _header = optionalArgs.GetArgValue("Header", string.Empty);
        }

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // This handler runs once. It unsubscribes at the end, so re-entering the visual tree
            // does not rebuild the panels.
            _isLoaded = true;

            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                //Read the lite object
                var liteObj = DataObject as DsoLiteBase;
                if (liteObj != null)
                {
                    var expectedFlags = new Dictionary<Type, String>() { { typeof(ActionSourceLite), "SourceGUID=?" } };

                    //Read the object arguments
                    if (liteObj.ObjectIdentifier != null)
                        AccessMisc.UpdateLiteContainer(liteObj, expectedFlags, liteObj.ObjectIdentifier.Guid);
                }

                DependencyPropertyDescriptor FrameworkElementLoadedPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit));
                _dataObjectChangedHandler = (s, ev) =>
                {
                };
                FrameworkElementLoadedPropertyDescriptor.AddValueChanged(this, _dataObjectChangedHandler);
                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }

                // Create edit panels
                _personalGroupEditor = new ElevatorPersonalGroupEditor(expanded: true);

                _personalGroupMembers = new ElevatorPersonalGroupMembers(expanded: true, (GroupLite)_dataObject);

                var nameDescEditor = new NameDescriptionControl(innerControl: true) { ShowEnabled = false, IsEnabled = true };

                // This replaces the placeholder container created by the field initializer. That
                // initializer keeps _content non-null, so Dispose and LoadContents can use it
                // before Loaded runs.
                _content = EditorContainer.CreateGui(new UserControl[] { nameDescEditor, _personalGroupMembers },
                                                     DataObject);

                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // The container raises ValidateCoreDSO, and that handler is where the group type
                // and members are saved.
                _content.ValidateCoreDSO += ValidateCoreDSO;
                _grid.Children.Add(_content);

                // Any DataContext change on the container calls SaveDone on the group editor.
                _content.DataContextChanged += Edit_DataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }

            // We need to unsubscribe from this method so we do not call it multiple time later
            Loaded -= Edit_Loaded;

            LoadContents();
        }

        void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dataObject = (GroupLite)DataObject;

            _personalGroupEditor.SaveDone();
        }

        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            CoreDSO coreDso = sender as CoreDSO;
            if (coreDso != null)
            {
                return true;
            }
            return false;
        }

        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            // The cursor is captured before the wait cursor is set, so the finally block restores
            // it on every exit path.
            Cursor originalCursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Create a new DSO
                CoreDSO newCoreDso = DataObject.GetDataObject();

                // A null DSO reports failure before anything is saved.
                if (newCoreDso != null)
                {

                    //Get the data from the personalnon elevator.  No real checking done here.
                    if (this._personalGroupEditor != null)
                    {
                        // This sets GroupType before the members are saved. Its return value is
                        // not checked.
                        SaveReceiver(newCoreDso);
                    }

                    if (_personalGroupMembers != null)
                    {
                        _personalGroupMembers.Save();
                    }

                    Mouse.OverrideCursor = originalCursor;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // After a traced exception, execution continues past the finally block and returns
                // false.
                ex.ExceptionTrace();
            }
            finally
            {
                Mouse.OverrideCursor = originalCursor;
            }
            return false;
        }


        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                _dataObject = DataObject as GroupLite;

                if (_dataObject != null)
                {
                    // This exact type name is what marks the group as a personnel group.
                    _dataObject.GroupType = "LanneDex.NextGen.Common.SecurityObjects.Personnel";
                }

                return true;
            }
            catch (Exception ex)
            {
                string log = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "Exception:  SaveReceiver().  Exception Details: {0}",
                                                ex.Message);

                return false;
            }
        }


        public override Boolean Compare(DataSet args, Boolean subset)
        {
            return GuiStaticLibrary.EditorCompare(DataObject as GroupLite, args);
        }

        // return or receive is the group is open or not. In the SiteExplorer by default no group was open we need
        // to set to true so we can see the item
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        // return or receive is the group display the expender btn or not. By default show btn
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        // return or receive the name of the tab to the top of the item or it will be the full path of the dso
        // having the biggest length (more detailled one in the path
        public object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        // return or receive the image used for the displayed item. By default use the 'item' image
        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        // return or receive the dso in the base editor container
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        // When a property is changed
        public void OnPropertyChanged(string property)
        {
            var handler = PropertyChanged;
        }

        // When a property is changed
        public event PropertyChangedEventHandler PropertyChanged;

        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The editor container is released and the value-changed handler removed here.
                // Shutdown calls this after base.Shutdown.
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

    }
}
