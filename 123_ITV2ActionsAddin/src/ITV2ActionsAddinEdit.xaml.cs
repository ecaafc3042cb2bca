/*
 * Provides the editor tab for one ITV2ActionLite object. Initialize resolves the object from the
 * DataObject argument and sets the tab title, the tab image, DataObject and DataContext. The
 * argument may be a CoreDSO or a serialized identifier that is looked up on the server connection.
 * The Loaded handler runs once; it builds an EditorContainer from a name/description control and
 * an ActionDevicePicker. LoadContents then shows either that container or a loading control. The
 * container's ValidateCoreDSO callback checks and saves the picker, and Dispose releases the
 * container and the DataObject value-changed subscription.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Core.Objects;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace ITV2ActionsAddin
{
    /// <summary>
    /// Interaction logic for ITV2ActionsAddinEdit.xaml
    /// </summary>
    public partial class ITV2ActionsAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// The typed object made in Initialize. The same instance goes to DataObject and
        /// DataContext, is handed to the device picker and is written out by Serialize.
        /// </summary>
        private ITV2ActionLite dataObject;

        /// <summary>
        /// Stored by Initialize so the Loaded handler can initialize the container with the same
        /// arguments; Initialize has to run before the control is loaded.
        /// </summary>
        private IAppServices appServices;

        private string uniqueInstance;

        private DataSet optionalArgs;

        /// <summary>
        /// True once an object was resolved in Initialize or found in DataObject on load.
        /// LoadContents requires it together with isLoaded.
        /// </summary>
        private bool dataObjectLoaded;

        private bool isLoaded;

        /// <summary>
        /// A null value means no loading control is in the grid, which keeps LoadContents from
        /// adding a second one.
        /// </summary>
        private LoadingControl loadingControl;

        string header;

        /// <summary>
        /// Starts as an empty container so LoadContents always has one to hide. The Loaded handler
        /// replaces it when an object is present.
        /// </summary>
        private EditorContainer content = new EditorContainer();

        private ActionDevicePicker actionDevicePicker;

        private NameDescriptionControl nameDescriptionControl;

        /// <summary>
        /// Kept so Dispose can remove exactly the delegate that was added to the DataObject
        /// descriptor.
        /// </summary>
        private EventHandler dataObjectChangedHandler;

        #endregion Private Fields

        #region Properties

        /// <summary>
        /// Defaults: InitiallyExpanded is false, DisplayExpander is true, TabDisplayName is an
        /// empty string and TabImage is null. DataObject is registered without metadata, so it
        /// starts as null.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(ITV2ActionsAddinEdit), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ITV2ActionsAddinEdit), new UIPropertyMetadata(true));

        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(object), typeof(ITV2ActionsAddinEdit), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(ITV2ActionsAddinEdit), new UIPropertyMetadata(null));

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(ITV2ActionsAddinEdit));

        /// <summary>
        /// Expander initial expanded flag
        /// </summary>
        /// <summary>
        /// Gets or sets the flag to define if the expander should be initially expanded or not.
        /// </summary>
        public bool InitiallyExpanded
        {
            get
            {
                return (bool)GetValue(InitiallyExpandedProperty);
            }
            set
            {
                this.SetValue(InitiallyExpandedProperty, value);
            }
        }

        /// <summary>
        /// Expander display expander flag
        /// </summary>
        /// <summary>
        /// Gets or sets the flag that defines whether the expander should be displayed or not.
        /// </summary>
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

        /// <summary>
        /// Method to get or set the expander's tab's display name.
        /// </summary>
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

        /// <summary>
        /// Method to get or set the expander's tab's image.
        /// </summary>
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
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); }
        }

        #endregion Properties

        [field: NonSerialized]

        public event PropertyChangedEventHandler PropertyChanged;



        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
            }

        }

        public ITV2ActionsAddinEdit()
        {
            InitializeComponent();

            Loaded += ProjectAddinEditLoaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// The reference to the loading control is dropped first, then base.Shutdown runs, and the
        /// container is disposed and the value-changed handler removed last.
        /// </summary>
        public override void Shutdown()
        {
            loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        public override void Initialize(IAppServices appServicesParam, string uniqueInstanceParam, DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);

            appServices = appServicesParam;
            uniqueInstance = uniqueInstanceParam;
            optionalArgs = optionalArgsParam;

            CoreDSO originalObject = null;
            // A CoreDSO argument is used directly; otherwise the argument is read as a string.
            // Only a string containing a comma is deserialized as an object identifier. The
            // default "0" leaves originalObject null, so no object is set and the loading control
            // stays visible.
            if (Utilities.GetArgValue(optionalArgsParam, "DataObject", (object)null) is CoreDSO)
            {
                originalObject = Utilities.GetArgValue(optionalArgsParam, "DataObject", (object)null) as CoreDSO;
            }
            else
            {
                var optId = Utilities.GetArgValue(optionalArgsParam, "DataObject", "0");
                if (optId.Contains(","))
                {
                    var objectId = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(optionalArgsParam, "DataObject", "0"));

                    originalObject = ClientServerConnection.Instance.FindCoreDSO(objectId, false) as CoreDSO;
                }
            }

            if (originalObject != null)
            {
                dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(originalObject) as ITV2ActionLite;

                // Only an Image result supplies the tab image; anything else leaves TabImage
                // unchanged.
                var imageSource = appServicesParam.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(originalObject.TypeFullName), "ClassImage", (DataSet)null) as Image;
                if (imageSource != null)
                {
                    TabImage = imageSource.Source;
                }

                TabDisplayName = dataObject.Name;
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("ITV2ActionAddin_NewTab");
                }

                // The Loaded handler checks DataObject, so setting it here decides whether the
                // editor gets built.
                DataObject = dataObject;
                DataContext = dataObject;


                dataObjectLoaded = true;
            }
            // Read even when no object was found, because the loading control shown in that case
            // uses it as its caption.
            header = Utilities.GetArgValue(optionalArgsParam, "Header", string.Empty);
        }

        /// <summary>
        /// Detaches itself after the first Loaded event, so later loads of the tab do not rebuild
        /// the editor.
        /// </summary>
        private void ProjectAddinEditLoaded(object sender, RoutedEventArgs e)
        {
            isLoaded = true;
            if (DataObject != null)
            {
                dataObjectLoaded = true;

                dataObjectChangedHandler = (q, i) =>
                    {
                    };
                // The descriptor keeps a reference to the handler, and through it to this control,
                // until Dispose removes it using the saved delegate.
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(ITV2ActionsAddinEdit))
                    .AddValueChanged(this, dataObjectChangedHandler);


                // The picker gets the typed field and the container gets the DataObject property;
                // Initialize assigns both the same instance.
                actionDevicePicker = new ActionDevicePicker(dataObject, true);
                nameDescriptionControl = new NameDescriptionControl(true);
                nameDescriptionControl.ShowEnabled = false;
                nameDescriptionControl.IsEnabled = true;

                content = EditorContainer.CreateGui(
                    new UserControl[] {
                    nameDescriptionControl,
                        actionDevicePicker
                    },
                    DataObject);

                // Initialized with the arguments from Initialize before it is hooked up and added
                // to the grid.
                content.Initialize(appServices, uniqueInstance, optionalArgs);
                content.ValidateCoreDSO += ValidateCoreDso;

                ProjectAddinGrid.Children.Add(content);
                content.DataContextChanged += EditDataContextChanged;
            }
            else
            {
                dataObjectLoaded = false;
            }

            // Remove the event that did not work for the very first load of the tab.
            // Load it again.
            Loaded -= ProjectAddinEditLoaded;
            // Only need to load contents (refer to function below) once because the first load is not loaded in the addintab.
            LoadContents();
        }

        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataObject == null)
            {
                return;
            }

            var data = (ITV2ActionLite)DataObject;

        }


        /// <summary>
        /// Returns false for a sender that is not a CoreDSO, or when the picker's name check fails
        /// on the changed properties. The picker saves only after a passing check, and then true is
        /// returned.
        /// </summary>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            var coreDso = sender as CoreDSO;
            if (coreDso != null)
            {

                if (!actionDevicePicker.ValidateName(coreDso, coreDso.ChangedProperties))
                {

                    return false;

                }
                actionDevicePicker.Save();

                return true;
            }
            return false;
        }

        /// <summary>
        /// The editor is shown only when DataObject is set and both flags are true. Otherwise the
        /// container is hidden and one loading control is added. For example, if Initialize finds
        /// no object, DataObject stays null and dataObjectLoaded becomes false on load. The empty
        /// starting container is then hidden and the loading control appears.
        /// </summary>
        private void LoadContents()
        {
            // Check if the content is loaded and the data object is loaded and the main window (class) is loaded.
            if (content != null)
            {
                if (DataObject != null && dataObjectLoaded && isLoaded)
                {
                    // Remove the loading control once the content is loaded
                    if (loadingControl != null)
                    {
                        ProjectAddinGrid.Children.Remove(loadingControl);
                        loadingControl = null;
                    }

                    // Show the content if loaded
                    content.Visibility = Visibility.Visible;
                }
                else
                {
                    // If the content is not loaded then show the loading control
                    if (loadingControl == null)
                    {
                        loadingControl = new LoadingControl();
                        ProjectAddinGrid.Children.Add(loadingControl);
                        loadingControl.LoadingText = header;
                    }
                    content.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Writes dataObject into the given document through GuiStaticLibrary. If no object was
        /// resolved, null is passed.
        /// </summary>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, dataObject);
        }

        /// <summary>
        /// Dispose the class - from IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the class - from IDisposable
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Nothing is released when disposing is false. The handler field is cleared after
            // removal, so a second Dispose does not remove it again.
            if (disposing)
            {
                if (content != null)
                {
                    content.Dispose();
                }

                if (dataObjectChangedHandler != null)
                {
                    DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(ITV2ActionsAddinEdit))
                        .RemoveValueChanged(this, dataObjectChangedHandler);
                    dataObjectChangedHandler = null;
                }
            }
        }
    }
}
