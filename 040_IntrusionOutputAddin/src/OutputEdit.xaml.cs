using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;

using System.Data;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;

using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.MiscControls;

namespace IntrusionOutputAddin
{
	/// <summary>
	/// Interaction logic for OutputEdit.xaml
	/// </summary>
	public partial class OutputEdit : UserControlBase, INotifyPropertyChanged, IDisposable
	{

		#region public members

		/// <summary>
		/// DependecyProperty to show or hide the General (expander) Tab.
		/// <see cref="EditorContainer"/>
		/// </summary>
		public static readonly DependencyProperty InitiallyExpandedProperty =
			DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(OutputEdit), new UIPropertyMetadata(false));

		/// <summary>
		/// DependencyProperty to display or hide Expander in the ItemsControl.
		/// <see cref="ObjectGroupControl"/>
		/// </summary>
		public static readonly DependencyProperty DisplayExpanderProperty =
			DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(OutputEdit), new UIPropertyMetadata(true));

		/// <summary>
		/// DependencyProperty to hold the name of the DSO as it will be displayed on the TabItem's header.
		/// </summary>
		public static readonly DependencyProperty TabDisplayNameProperty =
			DependencyProperty.Register("TabDisplayName", typeof(object), typeof(OutputEdit), new UIPropertyMetadata(""));

		/// <summary>
		/// DependencyProperty to hold the image of the DSO as it will be displayed on the TabItem's header.
		/// </summary>
		public static readonly DependencyProperty TabImageProperty =
			DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(OutputEdit), new UIPropertyMetadata(null));

		/// <summary>
		/// DependencyProperty to hold the relevant data object.
		/// </summary>
		public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(OutputEdit));

		/// <summary>
		/// Gets or sets whether Itv2General class expander should be in
		/// initially expanded state.
		/// </summary>
		public bool InitiallyExpanded
		{
			get { return (bool)GetValue(InitiallyExpandedProperty); }
			set { SetValue(InitiallyExpandedProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether expander is displayed or not.
		/// </summary>
		public bool DisplayExpander
		{
			get { return (bool)GetValue(DisplayExpanderProperty); }
			set { SetValue(DisplayExpanderProperty, value); }
		}

		/// <summary>
		/// Gets or sets the editor tab header.
		/// </summary>
		public object TabDisplayName
		{
			get { return GetValue(TabDisplayNameProperty); }
			set { SetValue(TabDisplayNameProperty, value); }
		}

		/// <summary>
		/// Gets or sets the editor tab image.
		/// </summary>
		public ImageSource TabImage
		{
			get { return (ImageSource)GetValue(TabImageProperty); }
			set { SetValue(TabImageProperty, value); }
		}

		/// <summary>
		/// Gets or sets the relevant Dataobject. Mandatory.
		/// </summary>
		public object DataObject
		{
			get { return GetValue(DataObjectProperty); }
			set { SetValue(DataObjectProperty, value); }
		}
		#endregion public members

		#region event handler
		public void OnPropertyChanged(string property)
		{
			if ( PropertyChanged != null )
			{
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion event handler

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public OutputEdit()
		{
			this.InitializeComponent();
			this.Loaded += new System.Windows.RoutedEventHandler(EditLoaded);
		}

		#region Implementation of IUserControl

		/// <summary>
		/// Publish all the public events and public methods that need to be visible (accessible)
		/// to the other AddIns as per the UPoA guidelines.
		/// </summary>
		public override void PublishEventsAndMethods()
		{
		}
		/// <summary>
		/// Cleans up the control before it is disposed.
		/// </summary>
		public override void Shutdown()
		{
			// Nulled here so that the Dispose call below does not shut the object group control
			// down a second time.
			if (objectGroupControl != null)
			{
				objectGroupControl.Shutdown();
				objectGroupControl = null;
			}
			loadingControl = null;

			// Closes the AddInModule services.
			base.Shutdown();
			this.Dispose();
		}


		#endregion IUserControl
		#region Implementation of IUserControl2

		IntrusionLiteObjects.Itv2OutputLite dataObject = null;

		private IAppServices appServices;
		private string uniqueInstance;
		private DataSet optionalArgs;

		private OutputGeneralExpander outputGeneralExpander;
		private OutputStatusExpander outputStatusExpander;
		
		private NameDescriptionControl nameDescriptionControl;

		/// <summary>
		/// Created up front so that LoadContents and the save-button line in EditLoaded have a
		/// container even when no data object was set.
		/// </summary>
		private EditorContainer content = new EditorContainer();

		private bool dataObjectLoaded = false;

		private bool isLoaded = false;

		private EventHandler dataObjectChangedHandler = null;

		LoadingControl loadingControl = null;

		private string header;

		ObjectGroupControl objectGroupControl = null;

		/// <summary>
		/// Initialize the output editor.
		/// </summary>
		public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
		{
			// It is Mandatory to call base.Initialize().
			base.Initialize(appServices, uniqueInstance, optionalArgs);

			// Store the args in instance members.
			this.appServices = appServices;
			this.uniqueInstance = uniqueInstance;
			this.optionalArgs = optionalArgs;

			object defaultobj = null;
			LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO _worksingcoredso = null;

			// The DataObject argument is either a CoreDSO or a serialized object identifier. A
			// string is only treated as an identifier if it contains a comma. Anything else leaves
			// the editor without a data object.
			if (Utilities.GetArgValue(optionalArgs, "DataObject", defaultobj) is CoreDSO)
			{
				_worksingcoredso = Utilities.GetArgValue(optionalArgs, "DataObject", defaultobj) as CoreDSO;
			}
			else if (Utilities.GetArgValue(optionalArgs, "DataObject", "0").Contains(","))
			{
				var Oid = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(optionalArgs, "DataObject", "0"));
				_worksingcoredso = ClientServerConnection.Instance.FindCoreDSO(Oid, false) as CoreDSO;
			}

			if (_worksingcoredso != null)
			{
				dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(_worksingcoredso) as Itv2OutputLite;

				System.Windows.Controls.Image image = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(_worksingcoredso.TypeFullName), "ClassImage", null) as System.Windows.Controls.Image;
				if (image != null)
				{
					this.TabImage = image.Source;
				}

				if (dataObject != null)
				{
					this.TabDisplayName = dataObject.Name;
				}

				// TabDisplayName defaults to an empty string, so an output with no name yet gets
				// the generic resource caption.
				if (this.TabDisplayName.Equals(""))
				{
					this.TabDisplayName = ManagedResources.FindResourceString("OutputAddin_NewAOutputddin");
				}

				// Set the dependency property and the DataContext.
				this.DataObject = dataObject;
				this.DataContext = dataObject;

				// LoadContents shows the editor only once this flag and isLoaded are both true.
				dataObjectLoaded = true;

			}

			// Header becomes the loading text shown while the editor cannot be displayed yet.
			header = Utilities.GetArgValue(optionalArgs, "Header", string.Empty);

		}

		private void EditLoaded(object sender, RoutedEventArgs e)
		{
			// This must be set before LoadContents runs below, or it would show the loading
			// control instead of the editor.
			isLoaded = true;

			if (DataObject != null)
			{
				dataObjectLoaded = true;
				DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(OutputEdit));
				dpd.AddValueChanged(this, dataObjectChangedHandler = (s, e1) =>
				{
					return;
				});

				if (objectGroupControl == null)
				{
					// An existing object group control is reused, while the other expanders are
					// rebuilt.
					objectGroupControl = new ObjectGroupControl(false) { IsEnabled = true };
				}

				outputGeneralExpander = new OutputGeneralExpander(false) { IsEnabled = true };
				outputStatusExpander = new OutputStatusExpander(false) { IsEnabled = true };
				
				nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true, IsEnabled = true };

				// The expanders are passed to EditorContainer.CreateGui in this order.
				UserControl[] expanders = { nameDescriptionControl, outputGeneralExpander, outputStatusExpander, objectGroupControl };
								
				content = EditorContainer.CreateGui(expanders, DataObject);
				content.Initialize(appServices, uniqueInstance, optionalArgs);

				// Every save goes through ValidateCoreDSO, so the synchronization and online
				// checks run first.
				content.ValidateCoreDSO += ValidateCoreDSO;
			
				_grid.Children.Add(content);

				content.DataContextChanged += new DependencyPropertyChangedEventHandler(EditDataContextChanged);
			}
			else
			{
				dataObjectLoaded = false;
			}

			// Unsubscribing makes the setup run once, since WPF raises Loaded again each time the
			// control re-enters the visual tree.
			this.Loaded -= new System.Windows.RoutedEventHandler(EditLoaded);
			LoadContents();
			// This runs on both branches. Without a data object, content is still the
			// field-initialized container.
			content.SaveNewButton.Visibility = Visibility.Collapsed;

			// Disable items if Panel Synchronization is in progress.
			LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO panelDso = dataObject == null ? null : ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { dataObject.DeviceGUID }, false) as CoreDSO;
			if (panelDso != null)
			{
				if ((SynchronizationStatusLiteEnum)panelDso["SynchronizationStatus"] == SynchronizationStatusLiteEnum.Synchronizing ||
					(SynchronizationStatusLiteEnum)panelDso["SynchronizationStatus"] == SynchronizationStatusLiteEnum.StartSynchronization)
				{
					nameDescriptionControl.IsEnabled = false;
					outputGeneralExpander.IsEnabled = false;
					outputStatusExpander.IsEnabled = false;
					objectGroupControl.IsEnabled = false;
				}
				
			}
		}

		private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			Itv2OutputLite lite = (Itv2OutputLite)DataObject;
			return;
		}

		/// <summary>
		/// Returning false cancels the save. A synchronizing panel blocks it, an offline panel only
		/// warns, and the final result comes from SaveOutput. If the panel is not found, both
		/// checks are skipped.
		/// </summary>
		bool ValidateCoreDSO(object sender, EventArgs e)
		{

			// Dont save if Panel Synchronization is in progress
			LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO panelDso = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] {dataObject.DeviceGUID}, false) as CoreDSO;
			if (panelDso != null)
			{
				if ((SynchronizationStatusLiteEnum)panelDso["SynchronizationStatus"] == SynchronizationStatusLiteEnum.Synchronizing ||
					(SynchronizationStatusLiteEnum)panelDso["SynchronizationStatus"] == SynchronizationStatusLiteEnum.StartSynchronization)
				{
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
					return false;
				}
				
			}

			if (panelDso != null)
			{
				// Any status other than Online warns, but the save still goes ahead.
				if ((OnlineStatusLiteEnum)panelDso["OnlineStatus"] != OnlineStatusLiteEnum.Online)
				{
					GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2OutputPanelNotOnlineError"), ManagedResources.FindResourceString("ITV2WarningMessage"), MessageBoxButton.OK, MessageBoxImage.Warning);
				}
			}




			return outputGeneralExpander.SaveOutput() ? true : false;
		}
		
		/// <summary>
		/// Method to load the contents of the control.
		/// </summary>
		void LoadContents()
		{
			// Shows the editor only when a data object is set, Initialize resolved it and Loaded
			// has run. Otherwise it shows the loading control.
			if (content != null)
			{
				if (DataObject != null && dataObjectLoaded && isLoaded)
				{
                    objectGroupControl.OnDataObjectInitialized();

                    if (loadingControl != null)
                  {
                        _grid.Children.Remove(loadingControl);
                        loadingControl = null;
                    }
                  content.Visibility = Visibility.Visible;
                  return;

               }

                // The check keeps repeated calls from adding a second loading control.
                if (loadingControl == null)
                {
                    loadingControl = new LoadingControl();
                  _grid.Children.Add(loadingControl);
                    loadingControl.LoadingText = header;
                }

                content.Visibility = Visibility.Collapsed;
			}
		}
		
		#endregion IUserControl2 Implementaion

		#region XPathSerialization

		/// <summary>
		/// Serialize the document to the specified dataobject.
		/// </summary>
		/// <param name="doc"></param>
		public override IXPathNavigable Serialize(IXPathNavigable doc)
		{
			// Writes the lite output object into the serialized optional arguments.
			return GuiStaticLibrary.SerializeOptionalArgs(doc, dataObject);
		}

		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			// A Dispose after Shutdown finds this null and skips it. A direct Dispose still shuts
			// the control down.
			if (objectGroupControl != null)
			{
				objectGroupControl.Shutdown();
				objectGroupControl = null;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (content != null)
				{
					content.Dispose();
				}
				if (dataObjectChangedHandler != null)
				{
					DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(OutputEdit)).RemoveValueChanged(this, dataObjectChangedHandler);
					dataObjectChangedHandler = null;
				}
			}
		}
	}
}
