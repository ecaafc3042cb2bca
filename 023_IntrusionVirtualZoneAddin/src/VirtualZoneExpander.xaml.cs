/*
 * Section of the virtual zone editor whose default header comes from the ZoneAddin_Expander
 * resource. The constructor records whether it starts expanded. When the control first loads, it
 * reads DataObject, casts it to Itv2VirtualZoneLite and uses it as the DataContext for its XAML
 * bindings. Only the DataObject present at that moment is used, since the Loaded handler removes
 * itself afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Framework;

namespace IntrusionVirtualZoneAddin
{
	/// <summary>
	/// Interaction logic for VirtualZoneExpander.xaml
	/// </summary>
	public partial class VirtualZoneExpander : UserControlBase, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Set in ZoneExpanderLoaded. A DataObject that is missing or not an Itv2VirtualZoneLite
		/// leaves both this field and DataContext null.
		/// </summary>
		private Itv2VirtualZoneLite virtualZoneLite;
		public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(VirtualZoneExpander), new UIPropertyMetadata(false));
		public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(VirtualZoneExpander), new UIPropertyMetadata(true));
		/// <summary>
		/// The default title is looked up once for the whole type during static initialization, not
		/// per instance.
		/// </summary>
		public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(VirtualZoneExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("ZoneAddin_Expander")));
		public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(VirtualZoneExpander));

		/// <summary>
		/// The flag only feeds InitiallyExpanded; the editor host builds this section with false.
		/// </summary>
		public VirtualZoneExpander(bool expanded)
		{
			InitializeComponent();
			Loaded += ZoneExpanderLoaded;
			InitiallyExpanded = expanded;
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
			base.Shutdown();
		}
		
		public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
			base.Initialize(appServices, uniqueInstance, optionalArgs);
		}
		
		private void ZoneExpanderLoaded(object sender, RoutedEventArgs e)
		{
			virtualZoneLite = DataObject as Itv2VirtualZoneLite;
			DataContext = virtualZoneLite;
			// Removing the handler after its first call means a later DataObject assignment does
			// not change DataContext.
			Loaded -= ZoneExpanderLoaded;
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

		public object HeaderTitle
		{
			get { return GetValue(HeaderTitleProperty); }
			set { SetValue(HeaderTitleProperty, value); }
		}

		/// <summary>
		/// Only assignments made through this CLR wrapper call OnPropertyChanged; bindings and
		/// SetValue on DataObjectProperty skip it.
		/// </summary>
		public object DataObject
		{
			get { return GetValue(DataObjectProperty); }
			set
			{
				SetValue(DataObjectProperty, value);
				OnPropertyChanged("DataObject");
			}
		}
		
		/// <summary>
		/// Does nothing while PropertyChanged has no subscribers.
		/// </summary>
		public void OnPropertyChanged(string property)
        {
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
			}
		}

		#region INotifyPropertyChanged Members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
