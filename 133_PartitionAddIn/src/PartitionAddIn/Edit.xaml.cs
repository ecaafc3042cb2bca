using System;
using System.Collections.Generic;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Data;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.Core;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using System.Collections;
using TORLEVO.Enterprise.Client.PartitionAddin;

namespace PartitionAddIn
{
	/// <summary>
	/// Interaction logic for Edit.xaml
	/// </summary>
	public partial class Edit : UserControlBase, INotifyPropertyChanged
	{
		#region Template Dependency Property
		/// <summary>
		/// The DependencyProperty for the <see cref="InitiallyExpanded" />.
		/// </summary>
		public static readonly DependencyProperty InitiallyExpandedProperty
			= DependencyProperty.Register("InitiallyExpanded",
			typeof(bool), typeof(Edit), new UIPropertyMetadata(false));

		/// <summary>
		/// The DependencyProperty for the <see cref="DisplayExpander" />.
		/// </summary>
		public static readonly DependencyProperty DisplayExpanderProperty
			= DependencyProperty.Register("DisplayExpander",
			typeof(bool), typeof(Edit), new UIPropertyMetadata(true));
		
		/// <summary>
		/// The DependencyProperty for the <see cref="TabDisplayName" />.
		/// </summary>
		public static readonly DependencyProperty TabDisplayNameProperty
			= DependencyProperty.Register("TabDisplayName",
			typeof(object), typeof(Edit), new UIPropertyMetadata(ManagedResources.FindResourceString("PartitionAddIn.Edit1_EditorHeader")));

		/// <summary>
		/// The DependencyProperty for the <see cref="TabImage" />.
		/// </summary>
		public static readonly DependencyProperty TabImageProperty
			= DependencyProperty.Register("TabImage",
			typeof(ImageSource), typeof(Edit), new UIPropertyMetadata(null));
		/// <summary>
		/// The DependencyProperty for the <see cref="DataObject" />.
		/// </summary>
		public static readonly DependencyProperty DataObjectProperty
			= DependencyProperty.Register("DataObject",
			typeof(object), typeof(Edit));


		#endregion

		#region Member Variables
		/// <summary>
		/// Value to hold whether the data object is Loaded.
		/// </summary>
		private bool _dataObjectLoaded;

		/// <summary>
		/// Value to hold whether the items on the tab are loaded.
		/// </summary>
		private bool _isLoaded;

		/// <summary>
		/// Variable to hold the Loading GUI shown on tab load until the data objects are loaded.
		/// </summary>
		LoadingControl _loadingControl;

		/// <summary>
		/// Variable to hold the value of Heading to be displayed on the loading control.
		/// </summary>
		private string _header;
		#endregion
		/// <summary>
		/// The <c>DataObject</c>.
		/// </summary>
		public static PartitionLite _dataObject;

		#region Service Members
		/// <summary>
		/// The <see cref="EditorContainer" /> which handle the logic of populate and 
		/// update the members contained.
		/// </summary>
		private EditorContainer _content;

		/// <summary>
		/// Holds the services for this add-in.
		/// </summary>
		private IAppServices _appServices;

		/// <summary>
		/// Storage for the <see cref="UniqueInstance" />, which contains 
		/// the unique ID information for this EditTransaction add-in.
		/// </summary>
		private string _uniqueInstance;

		/// <summary>
		/// Storage for the parameters passed into this Add-In by the client
		/// </summary>
		private DataSet _optionalArgs;

		/// <summary>
		/// The DataObject value-changed handler added in Edit1_Loaded; Dispose removes it.
		/// </summary>
		private EventHandler _dataObjectChangedHandler;
		private DsoLiteBase _subscribedDataObject;
		#endregion
		/// <summary>
		/// Initializes a new instance of the <see cref="Edit" /> class.
		/// </summary>
		public Edit()
		{
			this.InitializeComponent();
			// Loaded builds the editor once. LayoutUpdated keeps trying to hide the save-and-new
			// button until it exists.
			this.Loaded += new RoutedEventHandler(Edit1_Loaded);
			this.LayoutUpdated += new EventHandler(Edit_LayoutUpdated);
		}
	
        /// <summary>
        /// Becomes true once the button has been collapsed. After that, each layout pass returns at
        /// once.
        /// </summary>
        private bool _saveButtonHided = false;
        void Edit_LayoutUpdated(object sender, EventArgs e)
        {
            HideSaveAndNewButton();
        }

        /// <summary>
        /// "_saveAndNewButton" is not declared in Edit.xaml. It only shows up in the visual tree
        /// under this control, so the search repeats on every layout pass until it finds the
        /// button.
        /// </summary>
        private void HideSaveAndNewButton()
        {
            if (!_saveButtonHided)
            {
                DependencyObject saveAndNewControl = this.FindFirstByNameInner(this, "_saveAndNewButton");
                if (saveAndNewControl != null)
                {
                    saveAndNewControl.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
                    _saveButtonHided = true;
                }
            }
        }
        /// <summary>
        /// Shared work queue for FindFirstByNameInner. It is cleared at the start of each search,
        /// so two searches cannot overlap.
        /// </summary>
        private Queue<DependencyObject> _toBeSearchedObjects = new Queue<DependencyObject>();
        /// <summary>
        /// Breadth-first search of the visual tree. Only descendants of ob are checked, not ob
        /// itself. The nearest match by depth wins.
        /// </summary>
        DependencyObject FindFirstByNameInner(DependencyObject ob, string name)
        {
            _toBeSearchedObjects.Clear();
            AddAllChildrenToQueue(ob);
            while (_toBeSearchedObjects.Count > 0)
            {
                DependencyObject droid = _toBeSearchedObjects.Dequeue();
                if (droid.GetValue(Control.NameProperty).ToString() == name)
                {
                    return droid;
                }
                else
                {
                    // Children are queued only for nodes that do not match, so the subtree under a
                    // match is never searched.
                    AddAllChildrenToQueue(droid);
                }
            }
            return null;
        }

        private void AddAllChildrenToQueue(DependencyObject ob)
        {
            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(ob);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(ob, i);
                _toBeSearchedObjects.Enqueue(child);
            }
        }
        /// <summary>
        /// This method is called before the Shutdown of the parent window.
        /// This must be overridden, and the add-ins would need to publish 
        /// the events and methods which are exposed to other add-ins.
        /// </summary>
        public override void PublishEventsAndMethods()
		{
			
		}

        /// <summary>
        /// Created once in Edit1_Loaded. It is kept in a field because LoadContents, Shutdown and
        /// Dispose all use the same instance.
        /// </summary>
        ObjectGroupControl _objectGroupControl = null;
        /// <summary>
		/// This method is called before the Shutdown of the parent window. 
		/// Ensure that when shutting down we have been instructed to remove 
		/// and handles/delegates/timers that we or our children have set up.
		/// </summary>
		public override void Shutdown()
		{
            // Nulling the field here means the Dispose call below skips it, so Shutdown runs on it
            // only once.
            if (_objectGroupControl != null)
            {
                _objectGroupControl.Shutdown();
                _objectGroupControl = null;
            }
			_loadingControl = null;
			base.Shutdown();
			Dispose();
		}

		#region Private Methods
		/// <summary>
		/// Method to Load the expander content controls if 
		/// the data objects are loaded.
		/// </summary>
		private void LoadContents()
		{
			// Does nothing until Edit1_Loaded has created _content. If DataObject is null, that
			// never happens and the tab shows neither content nor the loading control.
			if (_content != null)
			{
				System.Diagnostics.Debug.Assert(null != DataObject);
				// Content is shown only when all three are true. Otherwise the loading control
				// stands in for it.
				if (DataObject != null && _dataObjectLoaded && _isLoaded)
				{
					// The group control is told the data is ready before the content is made
					// visible.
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
					// The loading control is added at most once and shows the header taken from
					// the optional args.
					if (_loadingControl == null)
					{
						_loadingControl = new LoadingControl();
						_grid.Children.Add(_loadingControl);
						_loadingControl.LoadingText = _header;
					}
					_content.Visibility = Visibility.Collapsed;
				}
			}
		}
		#endregion
		/// <summary>
		/// This method called after the Main window has finished it't Initialize call to the UserControlBase.
		/// </summary>
		/// <param name="appServices">Main Windows Services that can be used by the Add-In. 
		/// This is an important method as it is where the Add-In uses the Fetch method to get the DataObject from the Database.
		/// </param>
		/// <param name="uniqueInstance">A unique string identifying the instance of the Add-In.
		/// An add-in may be host for multiple edit transactions and therefore the unique instance identifier identifies
		/// the edit transaction which asked this add-in to display itself. 
		/// </param>
		/// <param name="optionalArgs">The optional args could be null. It allows the AddIn to accept an optional argument. 
		/// The optionalArgs identifies whether the Add-In has been loaded by the Edit transaction or by the Alarm Transaction.
		/// </param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
		{
			// The base class gets the services and args before this method reads them.
			base.Initialize(appServices, uniqueInstance, optionalArgs);
			_appServices = appServices;
			_uniqueInstance = uniqueInstance;
			_optionalArgs = optionalArgs;
			object temp = null;

			//Get the DataObject which was selected on the main page in CrossFire.

			CoreDSO coredso = null;
			// "DataObject" may hold a CoreDSO or a string. A string with a comma is read as a
			// serialized ObjectIdentifier. The default "0" has no comma, so a missing arg leaves
			// coredso null.
			if (Utilities.GetArgValue<object>(optionalArgs, "DataObject", temp) is CoreDSO)
				coredso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", temp) as CoreDSO;
			else
			{
				if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
				{
					ObjectIdentifier oi = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
					coredso = ClientServerConnection.Instance.FindCoreDSO(oi, false) as CoreDSO;
				}
			}
			if (coredso != null)
			{
				// _dataObject is static, so the value set here is shared by every Edit instance;
				// Serializing reads this tab's DataObject instead.
				_dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coredso) as PartitionLite;

				//Get the tab Image from the addin added in configuration file
				Image buttonImage = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coredso.TypeFullName), "ClassImage", null) as Image;
				// The tab image is optional. Without one, TabImage keeps its null default.
				if (buttonImage != null)
					TabImage = buttonImage.Source;
				
				//Initialize the header which is the name of the selected data object in the main cross fire page and
				//the data object itself.

				if (_dataObject != null)
				{
                    // The tab title becomes the partition's name, replacing the resource default.
                    TabDisplayName = _dataObject.Name;
					DataObject = _dataObject; //set the data object

					base.DataContext = _dataObject;
				}
                // This is set whenever a CoreDSO was found, even if it did not convert to a
                // PartitionLite. Edit1_Loaded sets it again from DataObject.
                _dataObjectLoaded = true;
			}
			//Set the header required for the loader.
			_header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
		}
		#region IDisposable Members
		/// <summary>
		/// Flag to check if the object is disposed.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Performs application-defined tasks associated with freeing, 
		/// releasing, or resetting unmanaged resources.
		/// Release the resources by calling the <see cref="Dispose(bool)" />.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			// This runs after Dispose(true). It is skipped when Shutdown has already nulled the
			// field.
			if (_objectGroupControl != null)
			{
				_objectGroupControl.Shutdown();
				_objectGroupControl = null;
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; 
		/// false to release only unmanaged resources.
		/// </param>
		/// <remarks>
		/// It frees unmanaged and optionally managed resources.
		/// </remarks>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_content != null)
					_content.Dispose();
				if (_dataObjectChangedHandler != null)
				{
					DependencyPropertyDescriptor.FromProperty(Edit.DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
					_dataObjectChangedHandler = null;
				}
				if (_subscribedDataObject != null)
					_subscribedDataObject.PropertyChanged -= Edit1_PropertyChanged;
			}
		}
		#endregion

		#region Events
		#region Event Handlers for the Transaction ExpandableUserControl

		/// <summary>
		/// Occurs when Edit is loaded and is ready for rendering.
		/// </summary>
		/// <param name="sender">The source of the event - Edit.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		/// <remarks>
		/// Initializes Edit and hooks up event.
		/// </remarks>
		private void Edit1_Loaded(object sender, RoutedEventArgs e)
		{
			// This handler removes itself at the end, so the editor is built only on the first
			// Loaded.
			_isLoaded = true; //Set the loaded flag to true.
			//If the data object is not null, then load the expander's content and load the loader which displays
			//the data is being processed.
			if (DataObject != null)
			{
				_dataObjectLoaded = true;
				// When DataObject is replaced later, the new object also gets the PropertyChanged
				// handler.
				DependencyPropertyDescriptor dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(Edit.DataObjectProperty, typeof(Edit));
				_dataObjectChangedHandler = delegate
				{
					if (_subscribedDataObject != null)
						_subscribedDataObject.PropertyChanged -= Edit1_PropertyChanged;
					_subscribedDataObject = DataObject as DsoLiteBase;
					_subscribedDataObject.PropertyChanged += Edit1_PropertyChanged;
				};
				dependencyPropertyDescriptor.AddValueChanged(this, _dataObjectChangedHandler);



                // Reuses a group control that already exists instead of making a second one.
                if(_objectGroupControl == null)
                    _objectGroupControl = new ObjectGroupControl(true);
				EditorSprite nameDescriptionControl = new NameDescriptionControl(true);
                ((NameDescriptionControl)nameDescriptionControl).ShowEnabled = true;//if you want the description text box grayed while dsecription is disabled
                nameDescriptionControl.IsEnabled = true;
				UserControl[] controls = new UserControl[] { 
					/* Name Description*/ nameDescriptionControl,
					/* Partition Details */ new PartitionDetailsEditor(/* enableCollapser */ true),
					/* Zone Assignment*/ new PartitionZoneList(/* enableCollapser */ true), 
					_objectGroupControl,
					new PartitionStatus(/* enableCollapser */ true)
				};

				_content = EditorContainer.CreateGui(controls, DataObject);

				// Give each individual control add-in a call to Initialize
				// with the app services and the optional args.
				_content.Initialize(_appServices, _uniqueInstance, _optionalArgs);

                _content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDso);

				_grid.Children.Add(_content);

				_subscribedDataObject = DataObject as DsoLiteBase;
				_subscribedDataObject.PropertyChanged += Edit1_PropertyChanged;

			}
			else
			{
				_dataObjectLoaded = false;
			}
			// A new delegate for the same method on this instance compares equal, so this detaches
			// the handler added in the constructor.
			this.Loaded -= new RoutedEventHandler(Edit1_Loaded);
			// Runs last, after _isLoaded and _dataObjectLoaded are set, so it can choose between
			// the content and the loading control.
			LoadContents(); //Call the method to display the appropriate GUI.
		}
		/// <summary>
		/// Occurs when one of it't dependency properties changes.
		/// </summary>
		/// <param name="sender">The source of the event - Edit.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void Edit1_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Validates the core data object of the editor container.
		/// </summary>
		/// <param name="sender">The core data object to validate.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		/// <returns><c>true</c> if the sender is a core data object; otherwise, <c>false</c>.</returns>
		private bool ValidateCoreDso(object sender, EventArgs e)
		{
            // Any CoreDSO passes. Nothing about its contents is checked here.
            CoreDSO coreDso = sender as CoreDSO;
			if (coreDso != null)
			{
				return true;
			}
			return false;
		}
		#endregion


		#region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the <c>Edit1</c> is initially expanded.
        /// </summary>
        /// <value>
        /// <c>true</c> if initially expanded; otherwise, <c>false</c>.
        /// </value>
        public bool InitiallyExpanded
		{
			get
			{
				return (bool)GetValue(InitiallyExpandedProperty);
			}
			set
			{
				SetValue(InitiallyExpandedProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to display the expander.
		/// </summary>
		/// <value><c>true</c> if display expander; otherwise, <c>false</c>.</value>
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
		/// Gets or sets the display name for the tab.
		/// </summary>
		/// <value>The display name.</value>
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
		/// Gets or sets the tab image.
		/// </summary>
		/// <value>The tab image.</value>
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
		/// Gets or sets the core data object.
		/// </summary>
		/// <value>The core data object.</value>
		public object DataObject
		{
			get
			{
				return GetValue(DataObjectProperty);
			}
			set
			{
				SetValue(DataObjectProperty, value);
				// Bindings get the change from SetValue, and INotifyPropertyChanged listeners get
				// it from this call. A change made only through SetValue raises only the first.
				OnPropertyChanged("DataObject");
			}
		}
		#endregion

		#region INotify
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged" /> event.
		/// </summary>
		/// <param name="property">Name of the property.</param>
		public void OnPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}
		#endregion

        /// <summary>
        /// Writes the identifier under the "DataObject" key that Initialize reads back. The return
        /// is the Args node, or null when the document has none.
        /// </summary>
        public IXPathNavigable Serializing(IXPathNavigable doc)
        {
            XPathNavigator xpathNavigator = doc.CreateNavigator();
            xpathNavigator = xpathNavigator.SelectSingleNode("*/Args");
            DsoLiteBase dataObject = DataObject as DsoLiteBase;
            if (xpathNavigator != null && dataObject != null)
            {
                GuiStaticLibrary.XmlSerializeObjectIdentifier(xpathNavigator, "DataObject", dataObject.GetDso().ObjectIdentifier);
            }
            return xpathNavigator;
        }

        #region Overrides
        /// <summary>
        /// Matching is left to GuiStaticLibrary.EditorCompare against this tab's DataObject. subset
        /// is not passed on.
        /// </summary>
        public override bool Compare(DataSet args, bool subset)
        {
            return GuiStaticLibrary.EditorCompare(this.DataObject as DsoLiteBase, args);
        }
        #endregion
    }
}
