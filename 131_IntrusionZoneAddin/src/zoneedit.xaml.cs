/*
 * Hosts the editor for one zone object. Initialize resolves the zone from the "DataObject"
 * optional argument, either as a ready data object or as a comma-containing serialized identifier
 * looked up on the client-server connection, and fills the tab name, image and DataObject. On the
 * first Loaded event, EditLoaded builds five child editors into an EditorContainer bound to that
 * object, and LoadContents switches between a loading placeholder and that editor. While the
 * zone's owning panel reports a synchronization start or one in progress, the child editors are
 * disabled and ValidateCoreDSO returns false. Shutdown and Dispose release the group control and
 * the container.
 */
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Objects;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NameDescriptionControl = JALBERIO.Unified.Client.Core.Misc.NameDescriptionControl;

namespace IntrusionZoneAddin
{
    public partial class ZoneEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
            typeof(bool), typeof(ZoneEdit), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
            typeof(bool), typeof(ZoneEdit), new UIPropertyMetadata(true));

        /// <summary>
        /// TabDisplayName is typed object with an empty-string default, so the Equals("") test in
        /// Initialize also matches a value that was never set.
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName",
            typeof(object), typeof(ZoneEdit), new UIPropertyMetadata(""));

        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage",
            typeof(ImageSource), typeof(ZoneEdit), new UIPropertyMetadata(null));

        /// <summary>
        /// DataObject registers no default, so it stays null until Initialize resolves a zone;
        /// EditLoaded and LoadContents both branch on that null.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",
            typeof(object), typeof(ZoneEdit));

        /// <summary>
        /// Set only in Initialize and stays null when the argument does not resolve;
        /// ValidateCoreDSO reads its DeviceGUID and Serialize writes it out.
        /// </summary>
        private Itv2ZoneLite dataObject = null;
        private IAppServices appServices;
        private string uniqueInstance;
        private DataSet optionalArgs;
        private ZoneExpander zoneExpander;
        private ZoneStatusExpander zoneStatusExpander;
        private ZoneConfiguration zoneConfiguration;
        private NameDescriptionControl nameDescriptionControl;
        /// <summary>
        /// Starts as an empty container so EditLoaded, LoadContents and Dispose always have an
        /// instance; EditLoaded replaces it only when DataObject is set.
        /// </summary>
        private EditorContainer content = new EditorContainer();
        /// <summary>
        /// Together with isLoaded and a non-null DataObject, this flag decides in LoadContents
        /// whether the editor or the placeholder is shown.
        /// </summary>
        private bool dataObjectLoaded = false;
        private bool isLoaded = false;

        /// <summary>
        /// Placeholder added to _grid while the editor cannot be shown yet; LoadContents removes it
        /// and nulls the field once all conditions hold.
        /// </summary>
        private LoadingControl loadingControl = null;
        private string header;
        private ObjectGroupControl objectGroupControl;
        /// <summary>
        /// Kept in a field because RemoveValueChanged in Shutdown must receive the same delegate
        /// instance that EditLoaded passed to AddValueChanged.
        /// </summary>
        private EventHandler dataObjectValueChanged = delegate { };

        /// Constructor
        public ZoneEdit()
        {
            InitializeComponent();
            this.Loaded += EditLoaded;
        }

        /// <summary>
        /// Publish any events or methods (services) here. Nothing published by default
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Unsubscribe from your events and bye bye
        /// </summary>
        public override void Shutdown()
        {
            // The group control is shut down and nulled here before Dispose runs, so the matching
            // check in Dispose skips it the second time.
            if (objectGroupControl != null)
            {
                objectGroupControl.Shutdown();
                objectGroupControl = null;
            }
            loadingControl = null;
            DependencyPropertyDescriptor.FromProperty(ZoneEdit.DataObjectProperty, typeof(ZoneEdit)).RemoveValueChanged(this, dataObjectValueChanged);
            base.Shutdown();
            // Runs after base.Shutdown, which means the container is disposed last.
            Dispose();
        }

        /// <summary>
        /// Gets called when AddIn Framework shows your AddIn
        /// </summary>
        /// <param name="appServices">AppServices interface with Core functionality</param>
        /// <param name="uniqueInstance">IAppServices makes the uniqueInstance not null if this instance was created by another AddIn via the RequestAddIn with UniqueInstance = true</param>
        /// <param name="optionalArgs">Dataset with any optional args</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            this.appServices = appServices;
            this.uniqueInstance = uniqueInstance;
            this.optionalArgs = optionalArgs;

            // obj is null and is passed as the fallback value to GetArgValue.
            object obj = null;
            LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso = null;
            // The argument is read in two ways: first as an object that is already a data object,
            // otherwise as a string in which a comma marks a serialized identifier. The string
            // fallback "0" has no comma, so a plain value leaves dso null.
            if (Utilities.GetArgValue<object>(optionalArgs, "DataObject", obj) is LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)
            {
                dso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", obj) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
            }
            else if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
            {
                var objectId = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
                // The cast yields null when the object found is of another type, which also leaves
                // dso null.
                dso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(objectId, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
            }

            if (dso != null)
            {
                // Converts to the lite zone model that DataObject and DataContext expose to the
                // child editors.
                dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as Itv2ZoneLite;
                // The app services create a class image for the client type that matches the
                // object's type name; only its Source is kept for the tab.
                var tabImage = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(dso.TypeFullName),
                    "ClassImage", null) as Image;
                if (tabImage != null)
                {
                    this.TabImage = tabImage.Source;
                }

                TabDisplayName = dataObject.Name;
                // An empty zone name falls back to a localized resource string for the tab title.
                if (TabDisplayName.Equals("")) TabDisplayName = ManagedResources.FindResourceString("ITV2Addin_NewZoneTab");
                DataObject = dataObject;
                this.DataContext = dataObject;
                dataObjectLoaded = true;
            }
            // Text shown by the loading placeholder; empty when the argument is absent.
            this.header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
        }

        private void EditLoaded(object sender, RoutedEventArgs e)
        {
            // Set first so that LoadContents, called further down, can show the editor.
            this.isLoaded = true;
            if (DataObject != null)
            {
                this.dataObjectLoaded = true;
                DependencyPropertyDescriptor.FromProperty(ZoneEdit.DataObjectProperty, typeof(ZoneEdit)).AddValueChanged(
                    this, dataObjectValueChanged);


                if (objectGroupControl == null)
                {
                    // Created only when none exists, whereas the other four editors are created
                    // anew on every run.
                    objectGroupControl = new ObjectGroupControl(false) { IsEnabled = true };
                }
              

                zoneExpander = new ZoneExpander(false) { IsEnabled = true };
                zoneConfiguration = new ZoneConfiguration(false) { IsEnabled = true };
                zoneStatusExpander = new ZoneStatusExpander(false);
                // The name control is enabled and limited to names of at most 28 characters.
                nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true, IsEnabled = true, MaxNameLength = 28 };

                UserControl[] lisUserControl = { nameDescriptionControl, zoneExpander , zoneConfiguration , zoneStatusExpander , objectGroupControl};
                content = EditorContainer.CreateGui(lisUserControl, DataObject);
                // The container receives the same app services, instance key and arguments as this
                // control.
                content.Initialize(appServices, uniqueInstance, optionalArgs);
               
                // The handler returns false while the owning panel is synchronizing.
                content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDSO);
                _grid.Children.Add(content);
                content.DataContextChanged += EditDataContextChanged;
            }
            else this.dataObjectLoaded = false;

            // Unhooked after the first run, so a second Loaded event does not add another
            // container to _grid.
            this.Loaded -= EditLoaded;
            // When DataObject is null, this shows the loading placeholder and hides the empty
            // default container.
            LoadContents();
            // Collapses the button on whichever container content now holds, built or default.
            content.SaveNewButton.Visibility = Visibility.Collapsed;

            // get ITV2 Panel's State
            var panel = dataObject == null ? null : LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
            LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { dataObject.DeviceGUID }, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;

            // The owning panel is found by matching its GUID to the zone's DeviceGUID; the lookup
            // is skipped when no zone was resolved.
            if (panel != null)
            {
                // Panel status is checked only once, here at load. StartSynchronization or
                // Synchronizing disables all five editors, and any other status enables them.
                if ((SynchronizationStatusLiteEnum)panel["SynchronizationStatus"] == SynchronizationStatusLiteEnum.StartSynchronization ||
                    (SynchronizationStatusLiteEnum)panel["SynchronizationStatus"] == SynchronizationStatusLiteEnum.Synchronizing)
                {
                    nameDescriptionControl.IsEnabled = false;
                    zoneExpander.IsEnabled = false;
                    zoneConfiguration.IsEnabled = false;
                    zoneStatusExpander.IsEnabled = false;
                    objectGroupControl.IsEnabled = false;
                }
                else
                {
                    nameDescriptionControl.IsEnabled = true;
                    zoneExpander.IsEnabled = true;
                    zoneConfiguration.IsEnabled = true;
                    zoneStatusExpander.IsEnabled = true;
                    objectGroupControl.IsEnabled = true;
                }
            }
        }

        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Itv2PanelLite panelLite = DataObject as Itv2PanelLite;
        }

        /// <summary>
        /// Returns false only after showing an error when the owning panel is starting a
        /// synchronization or is in one. It returns true when the panel is not found or is offline.
        /// </summary>
        private bool ValidateCoreDSO(Object sender, EventArgs e)
        {
            // ITV2 Panel Synchronization Pendant
            var itv2Panel = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
            LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { dataObject.DeviceGUID }, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;

            if (itv2Panel != null)
            {
                if ((SynchronizationStatusLiteEnum)itv2Panel["SynchronizationStatus"] == SynchronizationStatusLiteEnum.StartSynchronization ||
                    (SynchronizationStatusLiteEnum)itv2Panel["SynchronizationStatus"] == SynchronizationStatusLiteEnum.Synchronizing)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError"),
                        ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }

            // ITV2 Zone's Connected Panel' State
            if (itv2Panel != null && (OnlineStatusLiteEnum)itv2Panel["OnlineStatus"] != OnlineStatusLiteEnum.Online)
            {
                // Any online status other than Online shows this warning, but the method still
                // returns true.
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2ZoneDefAttrError"),
                    ManagedResources.FindResourceString("ITV2WarningMessage"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return true;
        }

        /// <summary>
        /// Repeated calls do not stack placeholders, because a new loading control is created only
        /// while the field is null.
        /// </summary>
        private void LoadContents()
        {
            if (content != null)
            {
                if (DataObject != null && dataObjectLoaded && isLoaded)
                {
                    // Notifies the group control that the object is ready. This runs only once
                    // EditLoaded has created the control, since isLoaded is false before that.
                    objectGroupControl.OnDataObjectInitialized();
                    
                    if (loadingControl != null)
                    {
                        _grid.Children.Remove(loadingControl);
                        this.loadingControl = null;
                    }
                    this.content.Visibility = Visibility.Visible;
                }
                else
                {
                    if (this.loadingControl == null)
                    {
                        this.loadingControl = new LoadingControl();
                        _grid.Children.Add(this.loadingControl);
                        this.loadingControl.LoadingText = this.header;
                    }

                    // Hidden keeps the container's layout space, unlike Collapsed.
                    content.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gets/Sets expander value
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value);}
        }
        /// <summary>
        /// Gets/Sets expander value
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }
        /// <summary>
        /// Gets/Sets header value
        /// </summary>
        public object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }
        /// <summary>
        /// Gets/Sets header value
        /// </summary>
        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }
        /// <summary>
        /// Gets/Sets DataObject value
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value);}
        }

        public void OnPropertyChanged(string property)
        {
        }

        #endregion // Properties

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged Members

        #region IUIDataControl Interface Implementation
        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            // Writes the zone resolved in Initialize, not the DataObject property, into the
            // document.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, dataObject);
        }

        #endregion // IUIDataControl Interface Implementation

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

            // Shuts down the group control when Dispose is called without a prior Shutdown; after
            // Shutdown the field is already null.
            if (objectGroupControl != null)
            {
                objectGroupControl.Shutdown();
                objectGroupControl = null;
            }
        }

        #endregion // IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // content may be the empty default container when EditLoaded never built an
                // editor.
                if (content != null) content.Dispose();
            }
        }
    }
}
