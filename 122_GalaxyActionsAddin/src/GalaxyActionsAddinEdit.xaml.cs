using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using System.Linq;
using System.ComponentModel;

namespace GalaxyActionsAddin
{
    /// <summary>
    /// Interaction logic for GalaxyActionsAddinEdit.xaml
    /// </summary>
    public partial class GalaxyActionsAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        public static readonly DependencyProperty InitiallyExpandedProperty =
           DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyActionsAddinEdit),
           new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyActionsAddinEdit),
            new UIPropertyMetadata(true));

        public static readonly DependencyProperty TabDisplayNameProperty =
           DependencyProperty.Register("TabDisplayName", typeof(object), typeof(GalaxyActionsAddinEdit),
           new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty TabImageProperty =
              DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(GalaxyActionsAddinEdit),
              new UIPropertyMetadata(null));

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyActionsAddinEdit));

        private BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects.GalaxyActionLite dataObject;

        private IAppServices appServices;
        private String uniqueInstance;
        private DataSet optionalArgs;

        private Boolean dataObjectLoaded;
        private Boolean isLoaded;

        /// <summary>
        /// Starts as an empty container so LoadContents and the button hiding below always have an
        /// object; the Loaded handler replaces it when a data object exists.
        /// </summary>
        private EditorContainer content = new EditorContainer();
        private LoadingControl loadingControl = null;
        private string header;

        private ActionDevicePicker actionDevicePicker;
        private NameDescriptionControl nameDescriptionControl;
        private EventHandler dataObjectChangedHandler;

        /// <summary>
        /// Constructor
        /// </summary>
        public GalaxyActionsAddinEdit()
        {
            InitializeComponent();
            this.Loaded += ProjectAddinEditLoaded;
        }

        /// <summary>
        /// This is when the actual content is loaded and act accordingly
        /// </summary>
        private void ProjectAddinEditLoaded(object sender, RoutedEventArgs e)
        {
            isLoaded = true;
            // DataObject is only set by Initialize, which must run before Loaded for the editor to
            // be built.
            if (DataObject != null)
            {
                dataObjectLoaded = true;

                // Register for data changes
                dataObjectChangedHandler = (s, ev) =>
                {
                };
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyActionsAddinEdit)).AddValueChanged(this, dataObjectChangedHandler);

                // Create ActionDevicePicker
                actionDevicePicker = new ActionDevicePicker(dataObject, true);

                // Create NameDescriptionControl
                nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = false, IsEnabled = true};

                // Create the content
                content = EditorContainer.CreateGui(new UserControl[] { nameDescriptionControl, actionDevicePicker }, DataObject);
                content.Initialize(appServices, uniqueInstance, optionalArgs);
                // Saving goes through ValidateCoreDso, which checks the name and then saves the
                // device.
                content.ValidateCoreDSO += ValidateCoreDso;

                // Add the content to the grid
                ProjectAddinGrid.Children.Add(content);
                content.DataContextChanged += EditDataContextChanged;
            }
            else
            {
                dataObjectLoaded = false;
            }

            // Unregister this handler because no longer needed
            this.Loaded -= ProjectAddinEditLoaded;

            // Load the rest of the content
            LoadContents();


            // Hide the editor buttons
            content.SaveNewButton.Visibility = Visibility.Collapsed;
            // Runs on both paths; with no data object it hides the buttons of the empty
            // placeholder container.
            content.SaveButton.Visibility = Visibility.Collapsed;
            content.CloseButton.Visibility = Visibility.Collapsed;
        }

        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _ = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects.GalaxyActionLite)DataObject;
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            loadingControl = null;
            base.Shutdown();
            // Dispose runs after base.Shutdown, so the content is disposed and the value-changed
            // handler removed last.
            Dispose();
        }

        public override void Initialize(IAppServices appServicesParam, string uniqueInstanceParam, DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);

            // Handle args passed in
            appServices = appServicesParam;
            uniqueInstance = uniqueInstanceParam;
            optionalArgs = optionalArgsParam;

            // Get the data object
            CoreDSO coreDso = null;
            // The arg may hold a CoreDSO itself or a string; only a string containing a comma is
            // read as a serialized identifier. A missing arg yields "0", which has no comma, so
            // coreDso stays null and the loading control shows.
            if (Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) is CoreDSO)
            {
                coreDso = Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) as CoreDSO;
            }
            else if (Utilities.GetArgValue<String>(optionalArgsParam, "DataObject", "0").Contains(","))
            {
                ObjectIdentifier obj = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<String>(optionalArgsParam, "DataObject", "0"));
                // The "as" cast turns both a missing object and a non-CoreDSO result into null.
                coreDso = ClientServerConnection.Instance.FindCoreDSO(obj, false) as CoreDSO;
            }

            // Set the object as the data context
            if (coreDso != null)
            {
                // Set the data object
                dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects.GalaxyActionLite;

                // Get an image for the right tab
                Image imgObj = appServicesParam.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDso.TypeFullName), "ClassImage", null) as Image;
                if (imgObj != null)
                    TabImage = imgObj.Source;

                // Set the name for the tab
                TabDisplayName = dataObject.Name;
                // An empty name gets the resource title instead of a blank tab.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("GalaxyActionAddin_NewTab");
                }

                // Save the dso into the DataObject dependency property
                DataObject = dataObject;

                // Set the data context to the DataObject
                DataContext = dataObject;

                // Remember this occured
                dataObjectLoaded = true;
            }

            // Read on every path because it becomes the loading text, which shows exactly when no
            // object was found.
            header = Utilities.GetArgValue<string>(optionalArgsParam, "Header", string.Empty);
        }

        /// <summary>
        /// Dependency property
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Dependency property
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Dependency property - set in Initialize
        /// </summary>
        public object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        /// <summary>
        /// Dependency property - set in Initialize
        /// </summary>
        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        /// <summary>
        /// Dependency property - set in Initialize
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); }
        }

        public void OnPropertyChanged(String property)
        {
            if (PropertyChanged != null)
            {
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Serializes the data object into the optional args
        /// </summary>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, dataObject);
        }

        /// <summary>
        /// Validates the name and saves the action device
        /// </summary>
        private Boolean ValidateCoreDso(object sender, EventArgs e)
        {
            // Any sender that is not a CoreDSO fails validation.
            CoreDSO coreDso = sender as CoreDSO;
            if (coreDso != null)
            {
                // Ensure the device name is unique, otherwise dont validate
                if (actionDevicePicker.ValidateName(coreDso, coreDso.ChangedProperties))
                {
                    // Save the action device
                    actionDevicePicker.Save();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the main UI Content
        /// </summary>
        private void LoadContents()
        {
            if (content != null)
            {
                // With the Loaded path, dataObjectLoaded and isLoaded are both true whenever
                // DataObject is non-null, so this reduces to the DataObject check there.
                if ((DataObject != null) && (dataObjectLoaded) && (isLoaded))
                {
                    // Remove the loading control
                    if (loadingControl != null)
                    {
                        ProjectAddinGrid.Children.Remove(loadingControl);
                        loadingControl = null;
                    }

                    // Show the main content
                    content.Visibility = Visibility.Visible;
                }
                else
                {
                    // Added at most once; a later call reuses the existing control.
                    if (loadingControl == null)
                    {
                        loadingControl = new LoadingControl();
                        ProjectAddinGrid.Children.Add(loadingControl);
                        loadingControl.LoadingText = header;
                    }

                    // Hidden keeps the content's layout space, unlike Collapsed.
                    content.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Disposes the editor content and removes the value-changed handler
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            // Only the managed content and handler are released; with disposing false nothing is released.
            if (disposing && content != null)
            {
                content.Dispose();                
            }
            if (disposing && dataObjectChangedHandler != null)
            {
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyActionsAddinEdit)).RemoveValueChanged(this, dataObjectChangedHandler);
                dataObjectChangedHandler = null;
            }
        }

        /// <summary>
        /// dispose base method
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
