/*
 * Hosts the edit view for a virtual zone. Initialize resolves the edited object from the
 * DataObject argument, wraps it as an Itv2VirtualZoneLite and sets the tab name, tab image,
 * DataObject and DataContext. On the first Loaded event, if DataObject is set, it puts five
 * section controls into an EditorContainer with that DataObject and adds the container to
 * VirtualZoneAddinGrid. LoadContents then shows either the container or a loading placeholder
 * until the object is ready. The container's ValidateCoreDSO event is answered by ValidateCoreDso,
 * which checks the state of the zone's panel. Shutdown and Dispose release the group control and
 * the container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;
using IntrusionLiteObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Xml.XPath;
using System.Linq;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace IntrusionVirtualZoneAddin
{
	public partial class VirtualZoneAddinEdit : UserControlBase, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Lite view of the edited zone, built in Initialize from the resolved CoreDSO.
		/// ValidateCoreDso reads its DeviceGUID and Serialize writes it out. It stays null when no
		/// CoreDSO was resolved.
		/// </summary>
		private Itv2VirtualZoneLite virtualZoneLite;
		private IAppServices appServices;
		private string uniqueInstance;
		private DataSet optionalArgs;
		/// <summary>
		/// LoadContents shows the editor instead of the loading placeholder only when
		/// dataObjectLoaded and isLoaded are both true and DataObject is non-null.
		/// </summary>
		private bool dataObjectLoaded;
		private bool isLoaded;
		/// <summary>
		/// Placeholder added to VirtualZoneAddinGrid while the editor is hidden. It is null
		/// whenever none is shown, so LoadContents never adds a second one.
		/// </summary>
		private LoadingControl loadingControl;
		/// <summary>
		/// Text shown on the loading placeholder, taken from the Header argument; it is empty when
		/// that argument is absent.
		/// </summary>
		private string header;
		private ObjectGroupControl objectGroupControl;
		private NameDescriptionControl nameDescriptionControl;
		private VirtualZoneExpander virtualZoneExpander;
		private VirtualZoneStatusExpander virtualZoneStatusExpander;
		private VirtualZoneConfiguration virtualZoneConfiguration;
		/// <summary>
		/// The same delegate instance goes to AddValueChanged in the Loaded handler and to
		/// RemoveValueChanged in Shutdown, which is what lets the removal match the registration.
		/// </summary>
		private EventHandler dataObjectValueChanged = delegate { };
		public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(VirtualZoneAddinEdit), new UIPropertyMetadata(false));
		public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(VirtualZoneAddinEdit), new UIPropertyMetadata(true));
		public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName",typeof(object),typeof(VirtualZoneAddinEdit),new UIPropertyMetadata(""));
		public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(VirtualZoneAddinEdit), new UIPropertyMetadata(null));
		/// <summary>
		/// Starts as an empty container so LoadContents can still hide it and show the placeholder
		/// when the Loaded handler found no DataObject and never replaced it.
		/// </summary>
		private EditorContainer content = new EditorContainer();
		public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(VirtualZoneAddinEdit));

		/// <summary>
		/// Only subscribes to Loaded; the sections are built there, after Initialize has had its
		/// chance to set DataObject.
		/// </summary>
		public VirtualZoneAddinEdit()
		{
			InitializeComponent();
			Loaded += VirtualZoneAddinEditLoaded;
		}

		/// <summary>
		/// This method is called by the host framework after all addins have been loaded. Typically used for
		/// scanning the addin inventory for other addins and their services.
		/// </summary>
		public override void PublishEventsAndMethods()
		{
		}

		/// <summary>
		/// Run when the host app is closing.  allows you to close threads etc
		/// </summary>
		public override void Shutdown()
		{
			// The group control is shut down and cleared before Dispose runs, so the null check in
			// Dispose skips it and it is not shut down a second time on this path.
			if (objectGroupControl != null)
			{
                objectGroupControl.Shutdown();
				objectGroupControl = null;
			}
			loadingControl = null;
			// Detaches the DataObject change handler added in the Loaded handler. The base class
			// then shuts down, and Dispose releases the editor container last.
			DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(VirtualZoneAddinEdit)).RemoveValueChanged(this, dataObjectValueChanged);
			base.Shutdown();
			Dispose();
		}
        
        public override void Initialize(IAppServices appServicesParam, string uniqueInstanceParam, DataSet optionalArgsParam)
        {
            base.Initialize(appServicesParam, uniqueInstanceParam, optionalArgsParam);
            appServices = appServicesParam;
            uniqueInstance = uniqueInstanceParam;
            optionalArgs = optionalArgsParam;

            CoreDSO coreDSO = null;
			// DataObject is accepted in two forms: a CoreDSO instance used as is, or a string
			// containing a comma, which is read as a serialized ObjectIdentifier and looked up on
			// the connection. The default "0" has no comma, so a missing argument leaves coreDSO
			// null.
			if (Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) is CoreDSO)
                coreDSO = Utilities.GetArgValue<object>(optionalArgsParam, "DataObject", null) as CoreDSO;
            else if (Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0").Contains(","))
            {
                ObjectIdentifier objId = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgsParam, "DataObject", "0"));
                // The as cast turns any lookup result that is not a CoreDSO into null, which then
                // takes the same path as a missing argument.
                coreDSO = ClientServerConnection.Instance.FindCoreDSO(objId, false) as CoreDSO;
            }
            // Without a CoreDSO this block is skipped. DataObject stays unset, the tab keeps its
            // default name and image, and the Loaded handler will show only the loading
            // placeholder.
            if (coreDSO != null)
            {
                //Recreate the lite dso and set data context again, so that all online and sync changes can reflect.
                virtualZoneLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDSO) as Itv2VirtualZoneLite;
                // Only the Source of the created class image is kept. If the element is not an
                // Image, TabImage keeps its null default.
                Image img = appServicesParam.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDSO.TypeFullName), "ClassImage", null) as Image;
                if (img != null) 
                    TabImage = img.Source;

                TabDisplayName = virtualZoneLite.Name;
				// If the entity is a new entity, use a default entity name.
				if (TabDisplayName.Equals(""))
				{
					TabDisplayName = ManagedResources.FindResourceString("VirtualZoneAddin_NewTab");
				}
                // The Loaded handler tests DataObject to decide whether to build the sections.
                // DataContext points this control's own bindings at the same object.
                DataObject = virtualZoneLite;
                DataContext = virtualZoneLite;
                dataObjectLoaded = true;
            }
            // Read whether or not a CoreDSO was found, because it labels the loading placeholder.
            header = Utilities.GetArgValue<string>(optionalArgsParam, "Header", string.Empty);
        }

	    /// <summary>
	    /// Runs once. It builds the editor only if Initialize already set DataObject, then detaches
	    /// itself and calls LoadContents to choose between the editor and the placeholder.
	    /// </summary>
	    private void VirtualZoneAddinEditLoaded(object sender, RoutedEventArgs e)
		{
			isLoaded = true;
			if (DataObject != null)
			{
				dataObjectLoaded = true;
				DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(VirtualZoneAddinEdit)).AddValueChanged(this, dataObjectValueChanged);
				if (objectGroupControl == null)
				{
					// An existing group control is reused, while the other four sections are
					// created fresh on every pass.
					objectGroupControl = new ObjectGroupControl(false){IsEnabled = true};
				}
				nameDescriptionControl = new NameDescriptionControl(true){ShowEnabled = true,IsEnabled = true};
				virtualZoneExpander = new VirtualZoneExpander(false){IsEnabled = true};
				virtualZoneConfiguration = new VirtualZoneConfiguration(false){IsEnabled = true};
				virtualZoneStatusExpander = new VirtualZoneStatusExpander(false);
				content =
					EditorContainer.CreateGui(new UserControl[]
              {
                      nameDescriptionControl,
                      virtualZoneExpander,
                      virtualZoneConfiguration,
                      virtualZoneStatusExpander, 
                      objectGroupControl
              }, DataObject);
				// The container receives the same services, instance id and arguments that this
				// control received.
				content.Initialize(appServices,uniqueInstance,optionalArgs);
				content.ValidateCoreDSO += ValidateCoreDso;
				VirtualZoneAddinGrid.Children.Add(content);
                content.DataContextChanged += EditDataContextChanged;
			}
			else
			{
				dataObjectLoaded = false;
			}
			Loaded -= VirtualZoneAddinEditLoaded;
			LoadContents();
		}
        
        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dso = (Itv2VirtualZoneLite)DataObject;
        }

		/// <summary>
		/// Finds the panel whose GUID equals the zone's DeviceGUID. A panel that is synchronizing
		/// or starting synchronization produces an error box and returns false. A panel that is not
		/// online only produces a warning and still returns true. If no panel is found, it returns
		/// true with no message.
		/// </summary>
		private bool ValidateCoreDso(object sender, EventArgs e)
		{
			object obj =
			ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName,
				"GUID = ?",
				new object[] {virtualZoneLite.DeviceGUID}, false);
			CoreDSO panelCoreDSO = obj as CoreDSO;
			
			// Synchronization is tested first, so a panel that is both offline and synchronizing
			// shows only the synchronization error.
			if (panelCoreDSO != null && ((SynchronizationStatusLiteEnum)panelCoreDSO["SynchronizationStatus"] ==
				SynchronizationStatusLiteEnum.Synchronizing || (SynchronizationStatusLiteEnum) panelCoreDSO["SynchronizationStatus"] == SynchronizationStatusLiteEnum.StartSynchronization))
			{
				GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError"),
					ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
				return false;
			}

			if (panelCoreDSO != null && ((OnlineStatusLiteEnum) panelCoreDSO["OnlineStatus"]) !=
			    OnlineStatusLiteEnum.Online)
			{
				GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2ZoneDefAttrError"),
					ManagedResources.FindResourceString("ITV2WarningMessage"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
			return true;
		}
		
		/// <summary>
		/// Shows the editor only when DataObject is set and both flags are true. Otherwise it hides
		/// the editor and shows a single loading placeholder labelled with header.
		/// </summary>
		private void LoadContents()
        {
			if (content != null)
            {
                if (DataObject != null && dataObjectLoaded && isLoaded)
                {
					// objectGroupControl is non-null here, because the Loaded pass that met these
					// conditions also created it.
					objectGroupControl.OnDataObjectInitialized();
					if (loadingControl != null)
                    {
						VirtualZoneAddinGrid.Children.Remove(loadingControl);
						loadingControl = null;
					}
					content.Visibility = Visibility.Visible;
				}
                else
                {
					if (loadingControl == null)
                    {
						loadingControl = new LoadingControl();
						VirtualZoneAddinGrid.Children.Add(loadingControl);
						loadingControl.LoadingText = header;
					}
					// Hidden keeps the container's layout space while it is not drawn.
					content.Visibility = Visibility.Hidden;
				}
			}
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

		/// <summary>
		/// Header used when displaying as a tab control item
		/// </summary>
		public object TabDisplayName
		{
			get { return GetValue(TabDisplayNameProperty); }
			set { SetValue(TabDisplayNameProperty, value); }
		}

		/// <summary>
		/// Image to be used on the tab header
		/// </summary>
		public ImageSource TabImage
		{
			get { return (ImageSource)GetValue(TabImageProperty); }
			set { SetValue(TabImageProperty, value); }
		}

		/// <summary>
		/// dataobject to edit and display
		/// </summary>
		public object DataObject
		{
			get { return GetValue(DataObjectProperty); }
			set { SetValue(DataObjectProperty, value); }
		}

		public void OnPropertyChanged(string property)
        {
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		/// <summary>
		/// Writes the optional arguments from virtualZoneLite, which is null when Initialize
		/// resolved no CoreDSO.
		/// </summary>
		public override IXPathNavigable Serialize(IXPathNavigable doc)
		{
			return GuiStaticLibrary.SerializeOptionalArgs(doc, virtualZoneLite);
		}
		
		#region IDisposable Members

		/// <summary>
		/// Disposes the editor container and suppresses finalization, then shuts down the group
		/// control only if Shutdown has not already cleared it.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			if (objectGroupControl != null)
			{
                objectGroupControl.Shutdown();
				objectGroupControl = null;
			}
		}

		/// <summary>
		/// Only the disposing path releases the container; a false argument does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && content != null)
			{
				content.Dispose();
			}
		}
		#endregion
	}
}
