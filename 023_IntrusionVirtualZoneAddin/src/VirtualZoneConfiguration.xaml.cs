/*
 * One section of the virtual zone editor, titled by default from the Itv2ZoneConfiguration
 * resource. The constructor sets the initial expanded state. On the first Loaded event the control
 * casts DataObject to Itv2VirtualZoneLite and makes it the DataContext for its XAML bindings.
 * DataObject therefore has to be set before the control loads, because a later change never
 * reaches DataContext.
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
	/// Interaction logic for VirtualZoneConfiguration.xaml
	/// </summary>
	public partial class VirtualZoneConfiguration : UserControlBase, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Holds DataObject as cast in the Loaded handler. It is null if DataObject was unset or of
		/// another type, and DataContext is then null too.
		/// </summary>
		private Itv2VirtualZoneLite virtualZoneLite;
		public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(VirtualZoneConfiguration), new UIPropertyMetadata(false));
		public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(VirtualZoneConfiguration), new UIPropertyMetadata(true));
		/// <summary>
		/// The resource lookup runs once, when the type's static fields are initialized, so every
		/// instance shares that default title until HeaderTitle is set.
		/// </summary>
		public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(VirtualZoneConfiguration), new UIPropertyMetadata(ManagedResources.FindResourceString("Itv2ZoneConfiguration")));
		public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(VirtualZoneConfiguration));

		/// <summary>
		/// expanded only sets InitiallyExpanded; the editor host passes false.
		/// </summary>
		public VirtualZoneConfiguration(bool expanded)
		{
			InitializeComponent();
			Loaded += ZoneConfigurationLoaded;
			InitiallyExpanded = expanded;
		}

	    private void ZoneConfigurationLoaded(object sender, RoutedEventArgs e)
		{
			virtualZoneLite = DataObject as Itv2VirtualZoneLite;
			DataContext = virtualZoneLite;
			// Unsubscribes after the first run, so the DataContext is taken only once per
			// instance.
			Loaded -= ZoneConfigurationLoaded;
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
		/// Assigning through this wrapper raises PropertyChanged, but WPF bindings and direct
		/// SetValue calls on DataObjectProperty bypass the wrapper and raise nothing.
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
		/// Raises PropertyChanged only when at least one handler is subscribed.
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
