/*
 * Provides the editor tab for a single partition. `Initialize` resolves the `DataObject` argument
 * into a lite partition and sets the tab's image, title, `DataObject` and data context. When the
 * control is first loaded, `EditLoaded` builds the child editors, wraps them in an
 * `EditorContainer`, hooks save validation, and disables every child while the owning panel is
 * synchronizing. `LoadContents` switches between a loading placeholder and the editor, based on
 * whether a data object is present and both flags are set. `Shutdown` removes the property
 * listener, shuts down the object group control and then disposes the container.
 */
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using System.Windows.Media;
using System.Data;
using System.ComponentModel;
using System;
using System.Xml.XPath;
using IntrusionLiteObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace PartitionAddin
{

    public partial class PartitionEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The field starts as an empty container. `LoadContents` and the `SaveNewButton` access in
        /// `EditLoaded` therefore have an object even when no data object was loaded. When a data
        /// object exists, `EditLoaded` replaces it with the container from `CreateGui`.
        /// </summary>
        EditorContainer content = new EditorContainer();
        private IntrusionLiteObjects.Itv2PartitionLite dataObject;
        private IAppServices appServices;
        private string uniqueInstance;
        private DataSet optionalArgs;
        PartitionExpander partitionExpander;
        PartionStatusExpander partitionStatusExpander;
        NameDescriptionControl nameDescriptionControl;
        /// <summary>
        /// `LoadContents` shows the editor only when `DataObject` is non-null and both
        /// `dataObjectLoaded` and `isLoaded` are true. Otherwise it shows the loading control.
        /// </summary>
        bool dataObjectLoaded = false;
        bool isLoaded = false;
        LoadingControl loadingControl;
        string header;
        private ObjectGroupControl objectGroupControl;
        private PartitionZoneAssignment partitionZoneAssignment;
        private PartitionOutputAssignment partitionOutputAssignment;
        private PartitionUserAssignment _partitionUserAssignment;
        /// <summary>
        /// This is an empty handler. The same delegate instance is added in `EditLoaded` and
        /// removed in `Shutdown`; `RemoveValueChanged` needs that same instance to find the
        /// registration.
        /// </summary>
        private EventHandler dataObjectValueChanged = delegate { };

        #region properties

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(PartitionEdit), new UIPropertyMetadata(false));
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(PartitionEdit), new UIPropertyMetadata(true));
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The default is an empty string. `Initialize` compares the partition name against "" to
        /// decide whether to use the resource title for a new partition.
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register("TabDisplayName", typeof(object), typeof(PartitionEdit), new UIPropertyMetadata(""));
        public object TabDisplayName
        {
            get    {   return GetValue(TabDisplayNameProperty);  }
            set    {  SetValue(TabDisplayNameProperty, value);   }
        }

        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(PartitionEdit), new UIPropertyMetadata(null));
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

        /// <summary>
        /// No default value is registered, so this is null until `Initialize` finds a data object.
        /// `EditLoaded` uses that null to decide whether to build the editor at all.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(PartitionEdit));
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
            }
        }

        public PartitionEdit()
        {
            InitializeComponent();
            // `EditLoaded` unsubscribes itself, so the editor is built only on the first `Loaded`
            // event.
            this.Loaded += EditLoaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Order matters here. The object group control is shut down and nulled first, so the
        /// `Dispose` call at the end does not shut it down a second time. The value-changed
        /// listener is removed before the container is disposed.
        /// </summary>
        public override void Shutdown()
        {
            if (objectGroupControl != null)
            {
                objectGroupControl.Shutdown();
                objectGroupControl = null;
            }
            this.loadingControl = null;
            DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(PartitionEdit)).RemoveValueChanged(this, dataObjectValueChanged);


            base.Shutdown();
            Dispose();
        }

        /// <summary>
        /// Only `Initialize` fills `dataObject` and `DataObject`. If it finds no object,
        /// `EditLoaded` later leaves the loading placeholder in place.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            this.appServices = appServices;
            this.uniqueInstance = uniqueInstance;
            this.optionalArgs = optionalArgs;

            object newObj = null;
            LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO newCoreDSO = null;
            // The `DataObject` argument can hold either a `CoreDSO` instance or a string. The
            // first lookup only tests the type; the second one reads the value.
            if (optionalArgs.GetArgValue<object>("DataObject", newObj) is CoreDSO)
            {
                newCoreDSO = optionalArgs.GetArgValue<object>("DataObject", newObj) as CoreDSO;
            }
            else if (optionalArgs.GetArgValue<string>("DataObject", "0").Contains(","))
            {
                ObjectIdentifier objectIdentifier = GuiStaticLibrary.XmlDeserializeObjectIdentifier(optionalArgs.GetArgValue<string>("DataObject", "0"));
                newCoreDSO = ClientServerConnection.Instance.FindCoreDSO(objectIdentifier, false) as CoreDSO;
            }

            if (newCoreDSO != null)
            {
                this.dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(newCoreDSO) as IntrusionLiteObjects.Itv2PartitionLite;
                // An image element is created for the object's client type under the name
                // "ClassImage". Only its `Source` is kept, as the tab icon.
                System.Windows.Controls.Image classImage = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(newCoreDSO.TypeFullName), "ClassImage", null) as Image;
                if (classImage != null)
                {
                    TabImage = classImage.Source;
                }

                TabDisplayName = dataObject.Name;
                // A partition with an empty name gets the resource string for a new partition as
                // its tab title.
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("ITV2Addin_NewPartitionTab");
                }
                // `DataObject` and `DataContext` both refer to the lite partition, not to the
                // `CoreDSO`.
                DataObject = dataObject;
                this.DataContext = dataObject;
                dataObjectLoaded = true;
            }
            // The header text is stored so that `LoadContents` can show it on the loading control.
            header = optionalArgs.GetArgValue<string>("Header", string.Empty);
        }

        private void EditLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded, so we can now initialize the gui, e.g. contents.
            // The add-in may not be guaranteed to be initialised until the user control is sited.

            isLoaded = true;
            if (DataObject != null)
            {
                dataObjectLoaded = true;
                // Registration happens here rather than in the constructor, so it occurs only when
                // a data object exists. `Shutdown` removes it.
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(PartitionEdit)).AddValueChanged(this, dataObjectValueChanged);

                if (objectGroupControl == null)
                {
                    // An existing object group control is reused; only the other child editors are
                    // created again.
                    objectGroupControl = new ObjectGroupControl(false) { IsEnabled = true };
                }

                partitionExpander = new PartitionExpander(false) { IsEnabled = true };
                partitionStatusExpander = new PartionStatusExpander(false);
                // The name box is limited to 14 characters.
                nameDescriptionControl = new NameDescriptionControl(true) { IsEnabled = true, MaxNameLength = 14 };

                // show enable eield for all the PARTITION excpet 'ALL' partition
                if (dataObject.GroupNumber == 1)
                {
                    nameDescriptionControl.ShowEnabled = false;
                }
                else
                {
                    nameDescriptionControl.ShowEnabled = true;
                }

                //fields for the assigning zones, Outputs and Users expanders
                partitionZoneAssignment = new PartitionZoneAssignment(false) { IsEnabled = true };
                partitionOutputAssignment = new PartitionOutputAssignment(false) { IsEnabled = true };
                _partitionUserAssignment = new PartitionUserAssignment(false) { IsEnabled = true };

                // All seven child controls, including the object group control, are handed to
                // `CreateGui` together with the lite partition. The synchronization block below
                // disables each of them.
                content = EditorContainer.CreateGui(new UserControl[] { nameDescriptionControl,
                                                                partitionExpander,
                                                                partitionZoneAssignment,
                                                                partitionOutputAssignment,
                                                                _partitionUserAssignment,
                                                                partitionStatusExpander,
                                                                objectGroupControl
                                                              }, DataObject);

                // Initialize the content
                content.Initialize(appServices, uniqueInstance, optionalArgs);

                // Update his DataObject when the save button is clicked
                content.ValidateCoreDSO += ValidateCoreDSO;

                _grid.Children.Add(content);
                content.DataContextChanged += EditDataContextChanged;
            }
            else
            {
                dataObjectLoaded = false;
            }
            // Unsubscribing here makes the build run once, even if the control is loaded again
            // later.
            this.Loaded -= EditLoaded;
            // `LoadContents` runs after `isLoaded` and `dataObjectLoaded` are set, so with a data
            // object it shows the editor at once.
            LoadContents();
            content.SaveNewButton.Visibility = Visibility.Collapsed;

            #region client editing not allowed during synchronding process

            // The owning panel is found by matching its GUID to the partition's `DeviceGUID`.
            // Without a partition, or if no panel is found, the synchronization check is skipped.
            CoreDSO panelCoreDSO = dataObject == null ? null : ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { dataObject.DeviceGUID }, false) as CoreDSO;
            if (panelCoreDSO != null)
            {

                // Both the start-synchronization and synchronizing statuses lock the editor. Any
                // other status leaves the controls enabled.
                if (((SynchronizationStatusLiteEnum)panelCoreDSO["SynchronizationStatus"] == SynchronizationStatusLiteEnum.StartSynchronization) ||
                    ((SynchronizationStatusLiteEnum)panelCoreDSO["SynchronizationStatus"] == SynchronizationStatusLiteEnum.Synchronizing))
                {
                    this.nameDescriptionControl.IsEnabled = false;
                    this.partitionExpander.IsEnabled = false;
                    this.partitionZoneAssignment.IsEnabled = false;
                    this.partitionOutputAssignment.IsEnabled = false;
                    this._partitionUserAssignment.IsEnabled = false;
                    this.partitionStatusExpander.IsEnabled = false;
                    this.objectGroupControl.IsEnabled = false;
                }
            }

            #endregion
        }

        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Itv2PartitionLite dso = (Itv2PartitionLite)DataObject;
        }

        #region editor container events handling
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: pending assignment edits,
        /// then panel synchronization, then entry delay 1, entry delay 2 and exit delay 1. Each
        /// delay must be present and between 0 and 255. Example: "0" and "255" pass, "256" fails
        /// with the range message, and an empty box fails with the invalid-value message. An
        /// offline panel only triggers a warning and still returns true.
        /// </summary>
        private bool ValidateCoreDSO(System.Object sender, EventArgs e)
        {
            // If any of the three assignment buttons is still enabled, the data-loss warning is
            // shown and the save is refused.
            if ((partitionZoneAssignment.SetZoneAssignments.IsEnabled) ||
               (partitionOutputAssignment.SetOutputAssignments.IsEnabled) ||
                (_partitionUserAssignment.SetUserAssignments.IsEnabled))
            {
                string Itv2ValidateZoneAssignErrorMessages = ManagedResources.FindResourceString("Itv2WaringAssignmentdataLost");
                string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                GuiStaticLibrary.DisplayMessageBox(Itv2ValidateZoneAssignErrorMessages, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            #region client editing not allowed during synchronding process

            // This is the same panel lookup as in `EditLoaded`, repeated at save time because the
            // synchronization status may have changed since the editor opened.
            CoreDSO panelCoreDSO = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { dataObject.DeviceGUID }, false) as CoreDSO;
            if (panelCoreDSO != null)
            {
                if (((SynchronizationStatusLiteEnum)panelCoreDSO["SynchronizationStatus"] == SynchronizationStatusLiteEnum.StartSynchronization) ||
                    ((SynchronizationStatusLiteEnum)panelCoreDSO["SynchronizationStatus"] == SynchronizationStatusLiteEnum.Synchronizing))
                {
                    string itv2PanelSynchronizationInProgressMessage = ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError");
                    string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");

                    GuiStaticLibrary.DisplayMessageBox(itv2PanelSynchronizationInProgressMessage, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
            }

            #endregion

            String partitionEntryDelayValues = partitionExpander.txtEntryDelay1.Text;
            if (!String.IsNullOrEmpty(partitionEntryDelayValues))
            {
                // The range is inclusive on both ends: 0 through 255.
                if ((Convert.ToInt32(partitionEntryDelayValues) < 0) || (Convert.ToInt32(partitionEntryDelayValues) > 255))
                {
                    string itv2DisplayEntryDelay1ErrorMessages = ManagedResources.FindResourceString("ITV2EntryDelay1InvalidRange");
                    string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                    GuiStaticLibrary.DisplayMessageBox(itv2DisplayEntryDelay1ErrorMessages, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
            }
            else
            {
                string itv2DisplayEntryDelay1ErrorMessages = ManagedResources.FindResourceString("ITV2EntryDelay1InvalidError");
                string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                GuiStaticLibrary.DisplayMessageBox(itv2DisplayEntryDelay1ErrorMessages, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }
            partitionEntryDelayValues = partitionExpander.txtEntryDelay2.Text;
            if (!String.IsNullOrEmpty(partitionEntryDelayValues))
            {
                if ((Convert.ToInt32(partitionEntryDelayValues) < 0) || (Convert.ToInt32(partitionEntryDelayValues) > 255))
                {
                    string itv2DisplayEntryDelay2ErrorMessages = ManagedResources.FindResourceString("ITV2EntryDelay2InvalidRange");
                    string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                    GuiStaticLibrary.DisplayMessageBox(itv2DisplayEntryDelay2ErrorMessages, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
            }
            else
            {
                string itv2DisplayEntryDelay2ErrorMessages = ManagedResources.FindResourceString("ITV2EntryDelay2InvalidError");
                string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                GuiStaticLibrary.DisplayMessageBox(itv2DisplayEntryDelay2ErrorMessages, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }
            // Only exit delay 1 is validated; there is no second exit delay check.
            string partitionEditExitDelayValues = partitionExpander.Itv2ExitDelay1.Text;
            if (!String.IsNullOrEmpty(partitionEditExitDelayValues))
            {
                if ((Convert.ToInt32(partitionEditExitDelayValues) < 0) || (Convert.ToInt32(partitionEditExitDelayValues) > 255))
                {
                    string itv2DisplayExitDelay1ErrorMessages = ManagedResources.FindResourceString("ITV2ExitDelay1InvalidRange");
                    string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                    GuiStaticLibrary.DisplayMessageBox(itv2DisplayExitDelay1ErrorMessages, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
            }
            else
            {
                string itv2DisplayExitDelay1ErrorMessages = ManagedResources.FindResourceString("ITV2ExitDelay1InvalidError");
                string messgeBoxCaption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                GuiStaticLibrary.DisplayMessageBox(itv2DisplayExitDelay1ErrorMessages, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }           

            //check if the panel is online, or not
            if (panelCoreDSO != null)
            {
                if ((BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum)panelCoreDSO["OnlineStatus"] != BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online)
                {
                    // With the null-conditional operator, a null panel name leaves the message
                    // starting with a space.
                    string dalroMexPanelMessageAlert = panelCoreDSO["Name"]?.ToString() + " " + ManagedResources.FindResourceString("DalroMexPartitionMessagePanelNotOnline");
                    string messgeBoxCaption = (string)ManagedResources.FindResource("DalroMexPartitionMessageBoxCaption");
                    GuiStaticLibrary.DisplayMessageBox(dalroMexPanelMessageAlert, messgeBoxCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            return true;
        }
        #endregion

        private void LoadContents()
        {
            if (content != null)
            {
                // All three conditions must hold. Otherwise the loading placeholder is shown and
                // the container is hidden.
                if (DataObject != null && dataObjectLoaded && isLoaded)
                {
                    // If we have the data object, and UI elements are loaded, then load.
                    objectGroupControl.OnDataObjectInitialized();
                    // The placeholder is removed from the grid and the field cleared, so a later
                    // failed load creates a new placeholder.
                    if (loadingControl != null)
                    {
                        _grid.Children.Remove(loadingControl);
                        loadingControl = null;
                    }
                    content.Visibility = Visibility.Visible;
                }
                else
                {
                    // If we have not go the details, show the "loading" page until the element is sited, and the
                    // data object is loaded.
                    if (loadingControl == null)
                    {
                        // At most one placeholder exists at a time, because a new one is created
                        // only when the field is null.
                        loadingControl = new LoadingControl();
                        _grid.Children.Add(loadingControl);
                        loadingControl.LoadingText = header;
                    }
                    // `Hidden` keeps the container in the layout while it is not drawn.
                    content.Visibility = Visibility.Hidden;
                }           
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // Covers a direct `Dispose` call without `Shutdown`. After `Shutdown` the field is
            // already null and this block is skipped.
            if (objectGroupControl != null)
            {
                objectGroupControl.Shutdown();
                objectGroupControl = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // The container is disposed only on the explicit dispose path, where `disposing` is
            // true.
            if (disposing)
            {
                if (content != null)
                    content.Dispose();
            }
        }
        #endregion

        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            // Serialization writes out the lite partition, not the `CoreDSO` it came from.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, dataObject);
        }
    }
}
