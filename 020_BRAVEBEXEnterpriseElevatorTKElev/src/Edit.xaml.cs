using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using DataSet = System.Data.DataSet;
using DataTable = System.Data.DataTable;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorActionAddin
{
    /// <summary>
    /// Interaction logic for edit.xaml
    /// </summary>
    public partial class Edit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region Public Dependency Properties

        //Use UIPropertyMetadata's for basic default value and to tell WPF Designer 
        //this is a public property

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit),
            new UIPropertyMetadata(true));

        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit),
                                        new UIPropertyMetadata(ManagedResources.FindResourceString("TkPaneAddin_Tab")));

        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit),
                                        new UIPropertyMetadata(null));
        #endregion

        /// <summary>
        /// No metadata is given, so the default is null, which LoadContents and Edit_Loaded treat
        /// as having no object.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));

        #region Private Variables

        private bool _dataObjectLoaded;
        private bool _isLoaded;
        private LoadingControl _loadingControl;
        private string _header;
        private BelreRenElevatorActionLite _dataObject;
        private EditorContainer _content;
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private ActionDevicePicker _actionDevicePicker = null;
        private EventHandler _dataObjectChangedHandler;
        private DsoLiteBase _subscribedDataObject;

        #endregion Private Variables

        public Edit()
        {
            InitializeComponent();
            // The handler removes itself after the first load, so attaching the control to the
            // tree again does not rebuild the editor.
            Loaded += Edit_Loaded;
        }

        #region IAddInView Implementation

        public override void PublishEventsAndMethods()
        {
            //No publication required.
        }

        /// <summary>
        /// Shutdown this instance.
        /// </summary>
        public override void Shutdown()
        {
            // Dispose follows the base shutdown; it disposes _content and removes the DataObject
            // value-changed handler.
            _loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        #endregion IAddInView Implementation

        #region LoadContents

        /// <summary>
        /// Shows the editor only when all three hold: a data object, _dataObjectLoaded and
        /// _isLoaded. Otherwise it shows a placeholder. It does nothing while _content is null,
        /// which stays so until Edit_Loaded builds it.
        /// </summary>
        private void LoadContents()
        {
            //Remove our loading control if the data object has been initialized
            if (_content != null)
            {
                if (DataObject != null && _dataObjectLoaded && _isLoaded)
                {
                    if (_loadingControl != null)
                    {
                        _grid.Children.Remove(_loadingControl);
                        _loadingControl = null;
                    }
                    _content.Visibility = Visibility.Visible;
                }
                else
                {
                    // Show the loading control.
                    if (_loadingControl == null)
                    {
                        // The null check keeps a single placeholder in _grid. Its text is _header,
                        // which is empty when no "Header" arg was given.
                        _loadingControl = new LoadingControl();
                        _grid.Children.Add(_loadingControl);
                        _loadingControl.LoadingText = _header;
                    }
                    // Hidden keeps the content's layout space, unlike Collapsed.
                    _content.Visibility = Visibility.Hidden;
                }
            }
        }

        #endregion LoadContents

        #region Initialize

        /// <summary>
        /// Initializes the specified app services.
        /// </summary>
        /// <param name="appServices">The app services.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        /// <param name="optionalArgs">The optional args.</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            //Initialize the CciModuleBase object
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            // The "DataObject" arg arrives either as a live CoreDSO or as the identifier text that
            // Serializing writes. Only text containing a comma is treated as an identifier. The
            // default "0", or any other text, leaves coreDso null and _dataObjectLoaded false.
            CoreDSO coreDso = null;
            var actionDso = Utilities.GetArgValue(optionalArgs, "DataObject", (object)null);
            if (actionDso is CoreDSO)
            {
                coreDso = actionDso as CoreDSO;
            }
            else
            {
                var doString = Utilities.GetArgValue(optionalArgs, "DataObject", "0");
                if (doString.Contains(","))
                {
                    var doOis = GuiStaticLibrary.XmlDeserializeObjectIdentifier(doString);
                    // A lookup result that is not a CoreDSO becomes null through the cast.
                    coreDso = ClientServerConnection.Instance.FindCoreDSO(doOis, false) as CoreDSO;
                }

            }

            if (coreDso != null)
            {
                // If the lite object is not an BelreRenElevatorActionLite, the cast gives null.
                // DataObject then stays unset, but the tab image and _dataObjectLoaded below are
                // still set.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as BelreRenElevatorActionLite;

                // The tab icon is asked from the host as the "ClassImage" element for this client
                // type. Only an Image result supplies a source; otherwise TabImage keeps its null
                // default.
                var imageSource = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDso.TypeFullName), "ClassImage", null) as Image;
                if (imageSource != null)
                {
                    TabImage = imageSource.Source;
                }

                if (_dataObject != null)
                {
                    //Initialize the data context.
                    TabDisplayName = _dataObject.Name;
                    DataObject = _dataObject;
                    DataContext = _dataObject;
                }

                // Set whenever a CoreDSO was found, even when the lite conversion gave null.
                _dataObjectLoaded = true;
            }

            _header = Utilities.GetArgValue(optionalArgs, "Header", string.Empty);
        }//end Initialize


        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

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

        #endregion Initialize

        #region Events

        /// <summary>
        /// Runs once, because it unsubscribes itself below. It builds the editor only if Initialize
        /// already set DataObject, so Initialize must run before the control loads. Otherwise
        /// _content stays null and the grid stays empty.
        /// </summary>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;

            if (DataObject != null)
            {
                _dataObjectLoaded = true;

                // The picker is built on the _dataObject field; Initialize sets it to the same
                // object as DataObject. The value-changed hook below covers later assignments of
                // DataObject: each new value must be a DsoLiteBase, since the cast result is used
                // directly.
                _actionDevicePicker = new ActionDevicePicker(_dataObject);

                //Wait until the Data Object is initialized before subscribing to the PropertyChanged event.
                _dataObjectChangedHandler = delegate
                {
                    if (_subscribedDataObject != null)
                        _subscribedDataObject.PropertyChanged -= Edit_PropertyChanged;
                    _subscribedDataObject = DataObject as DsoLiteBase;
                    _subscribedDataObject.PropertyChanged += Edit_PropertyChanged;
                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).
                    AddValueChanged(this, _dataObjectChangedHandler);//end AddValueChanged


                // The editor limits names to 100 characters and descriptions to 255, and hides the
                // enabled option.
                var nameDescControl = new NameDescriptionControl(true)
                {
                    MaxNameLength = 100,
                    MaxDescriptionLength = 255,
                    ShowEnabled = false
                };


                //Initialize the Edit control, which contains the grid and Save/Restore buttons
                _content = EditorContainer.CreateGui(new UserControl[] { nameDescControl, _actionDevicePicker }, DataObject);
                _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);

                //Wire up the data object validation, which gets fired whenever someone hits the save button.
                _content.ValidateCoreDSO += ValidateCoreDso;
                // Added before LoadContents runs. A loading control added afterwards comes later
                // in the Grid, so it is drawn above the content.
                _grid.Children.Add(_content);

                //Wire up the PropertyChanged event so that the UI can be updated as the underlying
                //data object changes (e.g. changing a name would result in the tab namestatus changes).
                var dsoLite = DataObject as DsoLiteBase;
                if (dsoLite != null)
                {
                    dsoLite.PropertyChanged += Edit_PropertyChanged;
                    _subscribedDataObject = dsoLite;
                }

                //Wire up the DataContextChanged event so that the UI can be updated when
                //the user changes the underlying data object (discard).
                _content.DataContextChanged += Edit_DataContextChanged;
            }
            else
            {
                _dataObjectLoaded = false;
            }

            //Remove this event handler after the initial load, since the LoadContents
            //function will be explicitly called afterwards.
            Loaded -= Edit_Loaded;

            // Whenever _content exists here, DataObject is non-null and both flags are true, so
            // this call shows the content at once.
            LoadContents();

            if (_content != null)
            {
                // These buttons belong to _content, so they can only be hidden after CreateGui;
                // ValidateCoreDso is still wired to any save the container performs.
                _content.SaveNewButton.Visibility = Visibility.Collapsed;
                _content.SaveButton.Visibility = Visibility.Collapsed;
            }
        }//end Edit_Loaded

        private void Edit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }//end Edit_DataContextChanged

        private void Edit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        //end Edit_PropertyChanged

        /// <summary>
        /// Coodinates the saving process, calling into the ActionDevicePicker
        /// to ensure the underlying DSOs are updated.
        /// </summary>
        /// <param name="sender">The <see cref="EditorContainer" /> (used to get to the DSO).</param>
        /// <param name="e">Default event parameters.</param>
        /// <returns>Whether to continue saving.</returns>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            // The sender must be the CoreDSO being saved; any other sender stops the save. The
            // picker only saves after the name check passes, so a rejected name leaves the device
            // selection unwritten.
            var dso = sender as CoreDSO;
            if (dso != null)
            {
                if (!_actionDevicePicker.ValidateName(dso, dso.ChangedProperties))
                {
                    return false;
                }

                // The picker writes its changes before returning true, so they come ahead of the
                // container's own save of the DSO.
                _actionDevicePicker.Save();
                return true;
            }

            return false;
        }//end ValidateCoreDso

        #endregion Events

        /// <summary>
        /// Compares the data object of this editor with the specified arguments.
        /// </summary>
        public override bool Compare(DataSet args, bool subset)
        {
            // The subset flag is not used; the comparison is made only between the data object and
            // args.
            return GuiStaticLibrary.EditorCompare(this.DataObject as DsoLiteBase, args);
        }

        #region Helper Properties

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

        /// <summary>Gets or sets the data object.</summary>
        /// <value>The data object.</value>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // Only this CLR setter raises PropertyChanged; values set directly through
                // SetValue or a binding do not.
                OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Helper Properties

        #region Add-In Infrastructure

        #region Serialization

        /// <summary>
        /// Writes the identifier of the data object into the arguments node.
        /// </summary>
        /// <param name="doc">IXPathNavigable</param>
        /// <returns>IXPathNavigable</returns>
        public IXPathNavigable Serializing(IXPathNavigable doc)
        {
            var navigator = doc.CreateNavigator();
            navigator = navigator.SelectSingleNode("*/Args");
            if (navigator != null && _dataObject != null)
            {
                GuiStaticLibrary.XmlSerializeObjectIdentifier(navigator, "DataObject", _dataObject.GetDso().ObjectIdentifier);
            }
            return navigator;
        }//end Serializing


        #endregion Serialization

        #endregion Add-In Infrastructure
    }
}
