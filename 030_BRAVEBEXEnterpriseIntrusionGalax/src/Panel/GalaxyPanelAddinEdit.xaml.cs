namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.Panel
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using JALBERIO.Unified.Client.Framework.Interfaces;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPanelAddin;
    using System.ComponentModel;
    using System.Xml.XPath;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

    /// <summary>
    ///     This is the edit page for Panel Addin
    /// </summary>
    public partial class GalaxyPanelAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable, IComponentConnector
    {
        /// <summary>
        ///     Dependency Property for whether the expander should initially be expanded
        ///     in the EditControlBase
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(GalaxyPanelAddinEdit),
                new UIPropertyMetadata(false));

        /// <summary>
        ///     Dependency Property for whether the expander needs to be displayed in the EditControlBase
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(GalaxyPanelAddinEdit),
                new UIPropertyMetadata(true));

        /// <summary>
        ///     Dependency Property for the display name of the AddIn instance (On the tab)
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty =
            DependencyProperty.Register(
                "TabDisplayName",
                typeof(object),
                typeof(GalaxyPanelAddinEdit),
                new UIPropertyMetadata(string.Empty));

        /// <summary>
        ///     Dependency Property for the image of the AddIn instance (On the tab)
        /// </summary>
        public static readonly DependencyProperty TabImageProperty =
            DependencyProperty.Register(
                "TabImage",
                typeof(ImageSource),
                typeof(GalaxyPanelAddinEdit),
                new UIPropertyMetadata(null));

        /// <summary>
        ///     Dependency Property for the data object being displayed in the EditControlBase
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyPanelAddinEdit));

        /// <summary>
        ///     EditorContainer to be used to arrange the expanders and the save and Close buttons.
        /// </summary>
        private EditorContainer _editorContainer = new EditorContainer();

        /// <summary>
        ///     Reference to the data object to which this AddIn instance applies
        /// </summary>
        private GalaxyPanelLite _dataObject;

        /// <summary>
        ///     Interface for the Client Middle Tier (Using IAppServices in this implementation)
        /// </summary>
        private IAppServices _appServices;

        /// <summary>
        ///     A unique id to identify this AddIn instance
        /// </summary>
        private string _uniqueInstance;

        /// <summary>
        ///     (Optional) Container to be used to pass optional args to the AddIn as a dataset.
        /// </summary>
        private DataSet _optionalArgs;

        /// <summary>
        ///     Indicates whether the data object has been loaded
        /// </summary>
        private bool _dataObjectLoaded;

        /// <summary>
        ///     Indicates whether the Addin has been fully loaded
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        ///     A control to display while the addIn is waiting to fully load the datObject
        /// </summary>
        private LoadingControl _loadingControl;

        /// <summary>
        ///     The Addin Header string.
        /// </summary>
        private string _header;

        /// <summary>
        ///     The control to handle the ObjectGroups
        /// </summary>
        private ObjectGroupControl _objectGroupControl;

        /// <summary>
        ///     The control to handle the 'Name' and 'Description' properties.
        /// </summary>
        private NameDescriptionControl _nameDescriptionControl;

        /// <summary>
        /// The placeholder for the expander to handle the Configuration information.
        /// </summary>
        private GalaxyPanelConfigurationExpander galaxyPanelConfigurationExpander;

        /// <summary>
        /// The placeholder for the expander to handle the Information details.
        /// </summary>
        private GalaxyPanelInformationExpander galaxyPanelInformationExpander;

        /// <summary>
        /// The placeholder for the expander to handle the Status details.
        /// </summary>
        private GalaxyPanelStatusExpander galaxyPanelStatusExpander;

        /// <summary>
        /// The listener registered for changes of the DataObject property.
        /// </summary>
        private EventHandler _dataObjectValueChanged = (h, f) => { };

        /// <summary>
        ///     The default constructor to initialize the edit control.
        /// </summary>
        public GalaxyPanelAddinEdit()
        {
            this.InitializeComponent();

            // The UI is built in the Loaded handler, which unhooks itself after the first run, so
            // a later Loaded does not build it again.
            this.Loaded += this.GalaxyPanelAddinEditLoaded;
        }

        /// <summary>
        ///     Publishes the events and methods of this AddIn.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        ///     Allows the AddIn to clean, de-reference local objects, and stop any action before closing.
        /// </summary>
        public override void Shutdown()
        {
            // Dispose repeats this null check, so calling Shutdown, which then calls Dispose,
            // shuts the group control down only once.
            if (this._objectGroupControl != null)
            {
                this._objectGroupControl.Shutdown();
                this._objectGroupControl = null;
            }

            this._loadingControl = null;
            DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyPanelAddinEdit)).RemoveValueChanged(this, this._dataObjectValueChanged);
            // base.Shutdown runs before Dispose, and Dispose disposes _editorContainer.
            base.Shutdown();
            this.Dispose();
        }

        /// <summary>
        /// Initializes the edit control.
        /// </summary>
        /// <param name="appServicesParam">Transaction object</param>
        /// <param name="uniqueInstanceParam">Unique instance of this AddIn (for verbs)</param>
        /// <param name="optionalArgsParam">(Optional) Dataset of one or more objects</param>
        public override void Initialize(IAppServices appServicesParam, string uniqueInstanceParam, DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);
            this._appServices = appServicesParam;

            this._uniqueInstance = uniqueInstanceParam;
            this._optionalArgs = optionalArgsParam;

            CoreDSO tempDso = null;

            // "DataObject" may hold a CoreDSO or a string. A string without a comma, including the
            // "0" default, is not looked up, so tempDso stays null.
            if (Utilities.GetArgValue(optionalArgsParam, "DataObject", (object)null) is CoreDSO)
            {
                tempDso = Utilities.GetArgValue(optionalArgsParam, "DataObject", (object)null) as CoreDSO;
            }
            else
            {
                // We are getting an object identifier which is serialized using GuiStaticLibrary
                var objectIdString = Utilities.GetArgValue(optionalArgsParam, "DataObject", "0");

                // If the object identifier is not just a single integer then deserialize and try looking it up it's probably an object identifier
                if (objectIdString.Contains(","))
                {
                    // Reads the argument again; it gives the same value as objectIdString.
                    var id = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(optionalArgsParam, "DataObject", "0"));

                    // A failed lookup leaves tempDso null, and the page then shows the loading
                    // control.
                    tempDso = ClientServerConnection.Instance.FindCoreDSO(id, false) as CoreDSO;
                }
            }

            // Without an object, _dataObjectLoaded stays false and DataObject stays unset, which
            // the Loaded handler checks.
            if (tempDso != null)
            {
                this._dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(tempDso) as GalaxyPanelLite;
                // The tab image comes from the ClassImage element made for the object's client
                // type. If that element is not an Image, TabImage stays null.
                var imageObject = appServicesParam.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(tempDso.TypeFullName), "ClassImage", null) as Image;
                if (imageObject != null)
                {
                    this.TabImage = imageObject.Source;
                }

                this.TabDisplayName = this._dataObject.Name;
                if (this.TabDisplayName.Equals(string.Empty))
                {
                    // Default the name if nothing passed in (i.e. for discovery)
                    this.TabDisplayName = ManagedResources.FindResourceString("GalaxyPanelAddin_NewTab");
                }

                // DataObject and DataContext both point at the same lite object; the Loaded
                // handler and LoadContents test DataObject.
                this.DataObject = this._dataObject;

                // Hook up the data contexts
                this.DataContext = this._dataObject;

                this._dataObjectLoaded = true;
            }

            // Used as the loading control's text; empty when no "Header" is given.
            this._header = Utilities.GetArgValue(optionalArgsParam, "Header", string.Empty);
        }

        /// <summary>
        ///     The initially expanded property.
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)this.GetValue(InitiallyExpandedProperty); }

            set { this.SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        ///     The Display Expander property.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)this.GetValue(DisplayExpanderProperty); }

            set { this.SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        ///     The display name.
        /// </summary>
        public object TabDisplayName
        {
            get { return this.GetValue(TabDisplayNameProperty); }

            set { this.SetValue(TabDisplayNameProperty, value); }
        }

        /// <summary>
        ///     The tab image
        /// </summary>
        public ImageSource TabImage
        {
            get { return (ImageSource)this.GetValue(TabImageProperty); }

            set { this.SetValue(TabImageProperty, value); }
        }

        /// <summary>
        ///     The data object property which handle the <see cref="GalaxyPanelLite" /> object.
        /// </summary>
        public new object DataObject
        {
            // "new" hides the base DataObject. Reads and writes through this type use
            // DataObjectProperty, while code holding a UserControlBase reference reaches the base
            // member.
            get { return base.GetValue(DataObjectProperty); }

            set { base.SetValue(DataObjectProperty, value); }
        }

        /// <summary>
        ///     OnProperty changed event handler
        /// </summary>
        /// <param name="property">Name of the property being changed</param>
        public void OnPropertyChanged(string property)
        {
            var handler = this.PropertyChanged;
        }

        /// <summary>
        /// Event hanlder when property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region ISerializable members

        /// <summary>
        ///     Serialize this Addin to the Xml.
        /// </summary>
        /// <param name="doc">Document to serialize</param>
        /// <returns>
        ///     Navigable object
        /// </returns>
        /// <remarks>
        ///     This is used to replicate the addin with these arguments if it is placed onto the clipboard.
        /// </remarks>
        public override IXPathNavigable Serialize(IXPathNavigable doc)
        {
            // Only the data object is passed in, so the clipboard copy is rebuilt from it alone;
            // header and other optional args are not written here.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, this._dataObject);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes off the object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);

            // Null check and reset let this run after Shutdown without shutting the group control
            // down twice.
            if (this._objectGroupControl != null)
            {
                this._objectGroupControl.Shutdown();
                this._objectGroupControl = null;
            }
        }

        /// <summary>
        /// Dispose of the Edit Control.
        /// </summary>
        /// <param name="disposing">If true if we dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._editorContainer != null)
                {
                    this._editorContainer.Dispose();
                }
            }
        }
        #endregion


        #region Privates

        /// <summary>
        /// Called for each load of this class
        /// It loads all the panels into the addin page and displays it.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void GalaxyPanelAddinEditLoaded(object sender, RoutedEventArgs e)
        {
            // Set before LoadContents runs below, which needs it to show the editor.
            this._isLoaded = true;
            // The field initializer keeps _editorContainer non-null, so hiding its buttons below
            // also works when no data object was set.
            if (this.DataObject != null)
            {
                this._dataObjectLoaded = true;

                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(GalaxyPanelAddinEdit)).AddValueChanged(this, this._dataObjectValueChanged);

                // Reused if it already exists, so a second build keeps the same group control.
                if (this._objectGroupControl == null)
                {
                    this._objectGroupControl = new ObjectGroupControl(false)
                    {
                        IsEnabled = true
                    };
                }

                // All sections start enabled and are disabled below if the panel is synchronizing
                // or its synchronization failed.
                this._nameDescriptionControl = new NameDescriptionControl(true)
                {
                    ShowEnabled = true,
                    IsEnabled = true
                };

                this.galaxyPanelConfigurationExpander = new GalaxyPanelConfigurationExpander(true)
                {
                    IsEnabled = true
                };

                this.galaxyPanelInformationExpander = new GalaxyPanelInformationExpander(true)
                {
                    IsEnabled = true
                };

                this.galaxyPanelStatusExpander = new GalaxyPanelStatusExpander(true)
                {
                    IsEnabled = true
                };

                var controls = new UserControl[]
                                   {
                                       this._nameDescriptionControl, this.galaxyPanelConfigurationExpander, this.galaxyPanelInformationExpander, this.galaxyPanelStatusExpander, this._objectGroupControl
                                   };
                this._editorContainer = EditorContainer.CreateGui(controls, this.DataObject);
                // Needs the container from CreateGui. It gets the same services, instance id and
                // args as this add-in.
                this._editorContainer.Initialize(this._appServices, this._uniqueInstance, this._optionalArgs);

                // Validation phase for child UI
                this._editorContainer.ValidateCoreDSO += this.ValidateCoreDso;

                this.GalaxyPanelAddinGrid.Children.Add(this._editorContainer);
                this._editorContainer.DataContextChanged += this.EditDataContextChanged;

                // Same condition as in ValidateCoreDso. Disabling the sections stops editing, and
                // the validator still refuses the save.
                if (this._dataObject != null && (this._dataObject.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || this._dataObject.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed))
                {
                    this._nameDescriptionControl.IsEnabled = false;
                    this.galaxyPanelConfigurationExpander.IsEnabled = false;
                    this.galaxyPanelInformationExpander.IsEnabled = false;
                    this.galaxyPanelStatusExpander.IsEnabled = false;
                    this._objectGroupControl.IsEnabled = false;
                }
            }
            else
            {
                this._dataObjectLoaded = false;
            }

            // Unhooked so the build above runs only once per instance.
            this.Loaded -= this.GalaxyPanelAddinEditLoaded;

            // Shows the editor, or the loading control with the header text when the data object
            // is missing.
            this.LoadContents();
            // We do not want to display any of the 'save' button etc.(in the 'Doorindicator Card Addin' design, so hide the buttons.
            this._editorContainer.SaveNewButton.Visibility = Visibility.Collapsed;
            this._editorContainer.SaveButton.Visibility = Visibility.Collapsed;
            this._editorContainer.CloseButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        ///     Handle the data context change..
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var panelLite = (GalaxyPanelLite)this.DataObject;
        }

        /// <summary>
        ///     Called when the save is clicked on or if there is a db import or export.
        ///     Perform last minute validation
        /// </summary>
        /// <param name="sender">the core dso</param>
        /// <param name="e">event args</param>
        /// <returns>return whether success or failure</returns>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            var coreDso = sender as CoreDSO;

            // The sync check comes first, so a blocked save shows the message even when sender is
            // not a CoreDSO. Returning false stops the save before any details are written.
            if (this._dataObject != null && (this._dataObject.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || this._dataObject.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed))
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("GalaxyPanelSynchronizationInProgressError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }


            // A sender that is not a CoreDSO fails validation without any message.
            if (coreDso == null)
            {
                return false;
            }
            else
            {
                // The configuration expander writes the panel details into coreDso, and its result
                // decides whether the save goes ahead.
                return this.galaxyPanelConfigurationExpander.SavePanelDetails(coreDso);
            }
        }

        /// <summary>
        ///     Load the contents of galaxy panel addin.
        /// </summary>
        private void LoadContents()
        {
            if (this._editorContainer != null)
            {
                // All three must hold: a data object set, the loaded flag, and the Loaded handler
                // having run. Initialize alone never shows the editor.
                if ((this.DataObject != null) && this._dataObjectLoaded && this._isLoaded)
                {
                    // The group control is told about the data object only when the editor is
                    // about to be shown.
                    this._objectGroupControl.OnDataObjectInitialized();
                    if (this._loadingControl != null)
                    {
                        this.GalaxyPanelAddinGrid.Children.Remove(this._loadingControl);
                        this._loadingControl = null;
                    }

                    this._editorContainer.Visibility = Visibility.Visible;
                }
                else
                {
                    // Created once; repeated calls do not stack more loading controls in the grid.
                    if (this._loadingControl == null)
                    {
                        this._loadingControl = new LoadingControl();
                        this.GalaxyPanelAddinGrid.Children.Add(this._loadingControl);
                        this._loadingControl.LoadingText = this._header;
                    }

                    // Hidden, unlike Collapsed, keeps the container's layout space while the
                    // loading control is shown.
                    this._editorContainer.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion
    }
}
