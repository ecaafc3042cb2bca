/*
 * This is an editor control for one register-call object. The host first calls Initialize, which
 * resolves the "DataObject" argument to a core DSO. It converts that to the lite object and sets
 * the tab image, tab title and DataContext. When the control loads, it refreshes the linked action
 * sources and builds three sub-editors inside an EditorContainer. It also hooks ValidateCoreDSO,
 * so a save writes the door map and receiver details. LoadContents then shows either that
 * container or a loading placeholder. Shutdown removes the property hook and disposes the
 * container.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Core.Misc;
using System.Data;
using JALBERIO.Unified.Client.Framework.Interfaces;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using System.ComponentModel;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using TORLEVO.Enterprise.Client.Core.Objects;
using System.Windows.Input;
using System.ComponentModel.Design;
using JALBERIO.Unified.Client.Core.MiscControls;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin
{
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// This is the lite object built from the resolved core DSO. It is also passed to the
        /// door-map editor and to Serialize, and it stays null when Initialize resolves no DSO.
        /// </summary>
        DRATENEXRegisterCallObjectLite _dataObject;
        IAppServices _appServices;
        string _uniqueInstance;
        DataSet _optionalArgs;
        /// <summary>
        /// The field starts with a bare container, so LoadContents and the button hiding in
        /// Edit_Loaded have something to act on even when no data object arrives. Edit_Loaded
        /// replaces it when a data object is present.
        /// </summary>
        EditorContainer _content = new EditorContainer();
        RegisterCallDetails _registerCallDetails;
        NameDescriptionControl _nameDescription;
        RegisterCallElevatorDoorMap _registerCallElevatorDoorMap;
        /// <summary>
        /// LoadContents shows the editor only when this flag, _isLoaded and a non-null DataObject
        /// are all true; otherwise it shows the loading placeholder.
        /// </summary>
        private bool _dataObjectLoaded = false;
        private bool _isLoaded = false;
        private LoadingControl _loadingControl;
        private string _header;
        /// <summary>
        /// The delegate is stored so that Shutdown can remove the same instance from the property
        /// descriptor. The handler itself does nothing.
        /// </summary>
        private EventHandler _dataObjectChangedHandler;

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit), new UIPropertyMetadata(false));
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit), new UIPropertyMetadata(true));
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit), new UIPropertyMetadata(""));
        public object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register("TabImage", typeof(System.Windows.Media.ImageSource), typeof(Edit), new UIPropertyMetadata(null));
        public System.Windows.Media.ImageSource TabImage
        {
            get { return (System.Windows.Media.ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(Object), typeof(Edit));
        public Object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            // Only this CLR setter raises PropertyChanged. A binding or direct SetValue on
            // DataObjectProperty updates the value without raising it.
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }
        public Edit()
        {
            InitializeComponent();
            // Edit_Loaded removes itself after its first run, so the editor is built only once.
            this.Loaded += Edit_Loaded;
        }
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            _loadingControl = null;
            // DependencyPropertyDescriptor.AddValueChanged keeps a strong reference to this
            // control. The hook is therefore removed before the base shutdown and Dispose.
            if (_dataObjectChangedHandler != null)
            {
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
                _dataObjectChangedHandler = null;
            }
            base.Shutdown();
            Dispose();
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            Object coreDSO = null;
            CoreDSO dsoObject = null;

            // The argument can be a CoreDSO instance, which is used directly, or a string. A
            // string containing a comma is read as a serialized identifier and looked up with
            // FindCoreDSO. The default "0" has no comma, so a missing argument leaves dsoObject
            // null, and nothing is set.
            if (Utilities.GetArgValue<Object>(optionalArgs, "DataObject", coreDSO) is CoreDSO)
            {
                dsoObject = (Utilities.GetArgValue<Object>(optionalArgs, "DataObject", coreDSO)) as CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
            {
                ObjectIdentifier objectIdentifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
                dsoObject = (ClientServerConnection.Instance.FindCoreDSO(objectIdentifier, false) as CoreDSO);
            }

            if (dsoObject != null)
            {
                // The `as` cast gives null if the lite object is of another type.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(dsoObject) as DRATENEXRegisterCallObjectLite;
                System.Windows.Controls.Image img = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(dsoObject.TypeFullName), "ClassImage", null) as System.Windows.Controls.Image;
                if (img != null)
                {
                    TabImage = img.Source;
                }

                TabDisplayName = _dataObject.Name;
                // An empty name falls back to a fixed title for a new register call.
                if(TabDisplayName.Equals(""))
                    TabDisplayName = "New BelreRen Register Call";
                DataObject = _dataObject;

                // XAML bindings resolve against the lite object. Marking it loaded here lets
                // LoadContents show the editor once the control has also loaded.
                base.DataContext = _dataObject;
                _dataObjectLoaded = true;
            }

            // The header becomes the text of the loading placeholder in LoadContents.
            _header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;

            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                DsoLiteBase dso;
                dso = DataObject as DsoLiteBase;
                if (dso != null)
                {
                    // Each entry maps a lite type to a filter. The object's Guid is passed as the
                    // one parameter for "SourceGUID=?", so the ActionSourceLite items whose source
                    // is this object are refreshed.
                    Dictionary<Type, string> dependancies = new Dictionary<Type, string>
                    {
                        { typeof(ActionSourceLite), "SourceGUID=?" }
                    };
                    // An object without an identifier, such as one not yet saved, skips the
                    // refresh.
                    if (dso.ObjectIdentifier != null)
                    {
                        AccessMisc.UpdateLiteContainer(dso, dependancies, new object[] { dso.ObjectIdentifier.Guid });
                    }
                }

                _dataObjectChangedHandler = (object c, EventArgs a) => { };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).AddValueChanged(this, _dataObjectChangedHandler);

                // LoadContents calls OnDataObjectInitialized on this control, so it must exist
                // before LoadContents runs on the data path.
                if (_objectGroupControl == null)
                {
                    _objectGroupControl = new ObjectGroupControl(true);
                }
                _registerCallDetails = new RegisterCallDetails(true);
                _registerCallElevatorDoorMap = new RegisterCallElevatorDoorMap(true, _dataObject);
                _nameDescription = new NameDescriptionControl(true)
                {
                    ShowEnabled = false,
                    IsEnabled = true
                };

                UserControl[] controls = { _nameDescription, _registerCallDetails, _registerCallElevatorDoorMap };
                _content = EditorContainer.CreateGui(controls, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
                // The container calls this validator when it saves. Returning false vetoes the
                // save.
                _content.ValidateCoreDSO += ValidateCoreDSO;
                _grid.Children.Add(_content);
                // Each data-context change on the container is treated as a completed save for the
                // details editor.
                _content.DataContextChanged += new DependencyPropertyChangedEventHandler(Edit_DataContextChanged);
            }
            else
            {
                _dataObjectLoaded = false;
            }
            // Unsubscribing keeps a later Loaded event, such as one after the control is re-added
            // to the tree, from adding a second container.
            this.Loaded -= Edit_Loaded;
            LoadContents();
            // The save buttons are hidden on both paths, including on the placeholder container
            // when no data object exists.
            _content.SaveNewButton.Visibility = Visibility.Collapsed;
            _content.SaveButton.Visibility = Visibility.Collapsed;
        }

        void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DRATENEXRegisterCallObjectLite source = (DRATENEXRegisterCallObjectLite)DataObject;
            _registerCallDetails.SaveDone();
        }
        public override bool Compare(DataSet args, bool subset)
        {
            // The subset flag is not used. A DataObject of another type is passed on as null.
            return GuiStaticLibrary.EditorCompare(DataObject as DRATENEXRegisterCallObjectLite, args);
        }
        ObjectGroupControl _objectGroupControl = null;

        private void LoadContents()
        {
            // The first check guards against a null container. The second decides between the
            // editor and the placeholder.
            if (_content == null) return;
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
                // Only one placeholder is ever added, however many times this branch runs.
                if (_loadingControl == null)
                {
                    _loadingControl = new LoadingControl();
                    _grid.Children.Add(_loadingControl);
                    _loadingControl.LoadingText = _header;
                }
                _content.Visibility = Visibility.Hidden;
            }
        }
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            // The previous cursor is restored in finally, so it comes back even after an early
            // return or an exception.
            Cursor previous = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                bool result = false;

                CoreDSO dso = sender as CoreDSO;
                if (dso != null)
                {
                    // An invalid name or description rejects the save before any details are
                    // written.
                    if (!_nameDescription.IsValid)
                    {
                        return false;
                    }
                    // The door map is saved first, and the receiver is saved only if that
                    // succeeds. The first false stops the chain and is returned.
                    result = _registerCallElevatorDoorMap.SaveDetails(dso);
                    if (result)
                    {
                        result = _registerCallDetails.SaveReceiver(dso);
                    }
                    return result;
                }

                // A sender that is not a CoreDSO is rejected.
                return false;
            }
            catch (Exception ex)
            {
                // An exception falls through to the final return, so a failure while saving
                // details vetoes the save.
                Utilities.ExceptionTrace(ex);
            }
            finally
            {
                Mouse.OverrideCursor = previous;
            }
            return false;
        }
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            // This serializes the object captured in Initialize, not the current DataObject value.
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
            // Only the container is released. With disposing false, as from a finalizer, nothing
            // is done.
            if (disposing && _content != null)
            {
                _content.Dispose();
            }
        }
        #endregion
    }
}
