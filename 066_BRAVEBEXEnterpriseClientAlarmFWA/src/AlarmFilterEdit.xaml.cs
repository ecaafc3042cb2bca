namespace BRAVEBEX.Enterprise.Client.AlarmFWAddin
{
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using JALBERIO.Unified.Client.Framework.Interfaces;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml.XPath;
    using BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects;

    /// <summary>
    /// Interaction logic for AlarmFilterEdit.xaml
    /// </summary>
    public partial class AlarmFilterEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Automatically expand the editor plugin.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(AlarmFilterEdit), new UIPropertyMetadata(false));

        /// <summary>
        /// Display the tab label and expander button.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(AlarmFilterEdit), new UIPropertyMetadata(true));

        /// <summary>
        /// Tab display name. Bind to the edit control to display a different tab name.
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register("TabDisplayName", typeof(object), typeof(AlarmFilterEdit), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Tab image... bind to the edit control to display a different icon.
        /// </summary>
        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(AlarmFilterEdit), new UIPropertyMetadata(null));

        /// <summary>
        /// Dependency property for the object being edited by this plugin
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(AlarmFilterEdit));

        /// <summary>
        /// Lite cached copy of the edited object. Serialize writes this field out.
        /// </summary>
        private AlarmFilterLite dataObject;

        private IAppServices appServices;

        private string uniqueInstance;

        private DataSet optionalArgs;

        /// <summary>
        /// LoadContents needs this, isLoaded and a non-null DataObject before it shows the editor
        /// instead of the loading control.
        /// </summary>
        private bool dataObjectLoaded;
        private EventHandler dataObjectValueChanged = delegate { };

        private bool isLoaded;

        private LoadingControl loadingControl;
        private string header;
        private NameDescriptionControl nameDescriptionControl;
        private AlarmAssignment _alarmAssignmentControl;
        /// <summary>
        /// Starts as an empty container, so content is never null. EditLoaded replaces it only when
        /// a data object is set, and Dispose disposes whichever container is current.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "content", Justification = "This managed object is shortlived, it does not consume a lot of unmanaged memory."), SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "0#", Justification = "This is a pure db object, does not need to be disposed.")]
        private EditorContainer content = new EditorContainer();

        public AlarmFilterEdit()
        {
            InitializeComponent();
            // EditLoaded unsubscribes itself after its first run, so the editor is built only once
            // even if the control loads again.
            this.Loaded += this.EditLoaded;
            
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called to request identification of the events and methods supported by this class.
        /// Events and methods must be published in order to be visible to the system.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Intentionally left blank.
        }

        public override void Shutdown()
        {
            // Drops the loading control reference and the value-changed handler before the base
            // shutdown. Dispose then disposes
            // the current editor container.
            this.loadingControl = null;
            DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(AlarmFilterEdit)).RemoveValueChanged(this, dataObjectValueChanged);
            base.Shutdown();
            this.Dispose();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Good design, does a lot.")]
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            this.appServices = appServices;
            this.uniqueInstance = uniqueInstance;
            this.optionalArgs = optionalArgs;

            CoreDSO coreDataObject = null;

            // The DataObject argument is either a CoreDSO or a string. Only a string containing a
            // comma is read as a serialized object identifier. The default "0" and any other
            // string leave no object.
            if (Utilities.GetArgValue(optionalArgs, "DataObject", (object)null) is CoreDSO)
            {
                coreDataObject = Utilities.GetArgValue(optionalArgs, "DataObject", (object)null) as CoreDSO;
            }
            else
            {
                string instanceProp = Utilities.GetArgValue(optionalArgs, "DataObject", "0");
                if (instanceProp.Contains(","))
                {
                    LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier identifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(instanceProp);
                    // A lookup result that is not a CoreDSO leaves coreDataObject null.
                    coreDataObject = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(identifier, false) as CoreDSO;
                }
            }

            // Without an object, dataObjectLoaded stays false and the page later shows the loading
            // control.
            if (coreDataObject != null)
            {
                // Map DataServiceObject to a Lite cached object (reduces connection calls)
                this.dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDataObject) as AlarmFilterLite;
                // The tab image comes from the client type's ClassImage element. If that element
                // is not an Image, TabImage keeps its null default.
                var tabImage = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDataObject.TypeFullName), "ClassImage", null) as Image;
                if (tabImage != null)
                {
                    this.TabImage = tabImage.Source;
                }

                this.TabDisplayName = this.dataObject.Name;

                // A filter with an empty name gets the localized new alarm filter caption as its
                // tab name.
                if (this.TabDisplayName.Equals(""))
                {
                    this.TabDisplayName = ManagedResources.FindResourceString("ITV2Addin_NewAlarmFilterTab");
                }

                // DataObject is what EditLoaded and LoadContents test. DataContext gives bindings
                // the same object.
                this.DataObject = this.dataObject;
                this.DataContext = this.dataObject;

                this.dataObjectLoaded = true;
            }

            // Read whether or not an object was found. LoadContents shows it as the loading text.
            this.header = Utilities.GetArgValue(optionalArgs, "Header", string.Empty);
        }

        /// <summary>
        /// Called once the UI is initialized.
        /// </summary>
        /// <param name="sender">Object that initiated the event.</param>
        /// <param name="e">Events.</param>
        private void EditLoaded(object sender, RoutedEventArgs e)
        {
            this.isLoaded = true;

            // Only a set DataObject gets a real editor. Otherwise the initial empty container
            // never enters the grid, and LoadContents shows the loading control instead.
            if (this.DataObject != null)
            {
                this.dataObjectLoaded = true;

                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(AlarmFilterEdit))
                    .AddValueChanged(this, dataObjectValueChanged);

                this.nameDescriptionControl = new NameDescriptionControl(true)
                {
                    ShowEnabled = true,
                    IsEnabled = true
                };

                this._alarmAssignmentControl = new AlarmAssignment(false);

                // The array order is the order handed to EditorContainer.CreateGui.
                UserControl[] Controls = new UserControl[] { nameDescriptionControl, _alarmAssignmentControl };

                this.content = EditorContainer.CreateGui(Controls, this.DataObject);
                this.content.Initialize(this.appServices, this.uniqueInstance, this.optionalArgs);
                // The container validates the object through ValidateCoreDso, which saves the
                // alarm assignments.
                this.content.ValidateCoreDSO += this.ValidateCoreDso;
                this._grid.Children.Add(this.content);
                this.content.DataContextChanged += this.EditDataContextChanged;
            }
            else
            {
                this.dataObjectLoaded = false;
            }

            this.Loaded -= this.EditLoaded;
            // Runs after the flags above are set, so the editor shows at once when a data object
            // is present.
            this.LoadContents();
        }


        /// <summary>
        /// Called when the data context of the editor container changes.
        /// </summary>
        /// <param name="sender">Container.</param>
        /// <param name="e">Events.</param>
        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            // Validation passes only if the alarm assignment save succeeds. The handler is
            // attached only where _alarmAssignmentControl is created.
            return _alarmAssignmentControl.Save();
        }


        /// <summary>
        /// Load the tab contents.
        /// </summary>
        private void LoadContents()
        {
            if (this.content != null)
            {
                // All three must hold: an object, loaded data and a loaded control. Otherwise the
                // content is hidden, not collapsed, behind a single loading control.
                if (this.DataObject != null && this.dataObjectLoaded && this.isLoaded)
                {
                    if (this.loadingControl != null)
                    {
                        this._grid.Children.Remove(this.loadingControl);
                        this.loadingControl = null;
                    }

                    this.content.Visibility = Visibility.Visible;
                }
                else
                {
                    if (this.loadingControl == null)
                    {
                        // Created at most once, with its text taken from the header read in
                        // Initialize.
                        this.loadingControl = new LoadingControl();
                        this._grid.Children.Add(this.loadingControl);
                        this.loadingControl.LoadingText = this.header;
                    }

                    this.content.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether InitiallyExpanded.
        /// </summary>
        /// <value>
        /// True if we want the edit window expanded. Default is false.
        /// </value>
        public bool InitiallyExpanded
        {
            get { return (bool)this.GetValue(InitiallyExpandedProperty); }
            set { this.SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a editing tab header and collapsed must be shown.
        /// </summary>
        /// <value>
        /// True if we want a tab shown for this plugin. Default is true.
        /// </value>
        public bool DisplayExpander
        {
            get { return (bool)this.GetValue(DisplayExpanderProperty); }
            set { this.SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the display name of the tab. Use the property
        /// to bind the tab display name to the edit control. Set the 
        /// binding in the parent windows to controls the tab title.
        /// </summary>
        public object TabDisplayName
        {
            get { return this.GetValue(TabDisplayNameProperty); }
            set { this.SetValue(TabDisplayNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tab image. Use the property
        /// to bind the tab image to the edit control. Set the 
        /// binding in the parent windows to controls the tab icon.
        /// </summary>
        public ImageSource TabImage
        {
            get { return (ImageSource)this.GetValue(TabImageProperty); }
            set { this.SetValue(TabImageProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DataObject for this client. This DataObject will only
        /// support the Lite client calls since it is using the cached client data.
        /// </summary>
        public object DataObject
        {
            get { return this.GetValue(DataObjectProperty); }
            set { this.SetValue(DataObjectProperty, value); }
        }

        /// <summary>
        /// Handles binding value changes
        /// </summary>
        /// <param name="property">property name</param>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                // No ui attached
            }
        }

        /// <summary>
        /// Serializes the plugin for use save/load to document
        /// </summary>
        /// <param name="doc">The document</param>
        /// <returns>A filled out xml fragment</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, this.dataObject);
        }

        /// <summary>
        /// Allow an addin caller demand this object gets cleaned up.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Alow the garbage collector to dispose of objects.
        /// </summary>
        /// <param name="disposing">Indicate whether to dispose managed objects also.</param>
        protected virtual void Dispose(bool disposing)
        {
            // content is set by its field initializer, so this also disposes the empty container
            // when no editor was built.
            if (disposing && this.content != null)
            {
                this.content.Dispose();
            }
        }


    }
}
