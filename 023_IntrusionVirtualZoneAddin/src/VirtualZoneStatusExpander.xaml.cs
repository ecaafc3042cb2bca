/*
 * Status section of the virtual zone editor, with a default header from the
 * ZoneStatusAddin_Expander resource. The constructor sets InitiallyExpanded. On the first Loaded
 * event, DataObject is cast to Itv2VirtualZoneLite and becomes the DataContext used by the XAML.
 * That handler then unsubscribes, so DataObject must already hold the zone before the control is
 * loaded.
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
	/// Interaction logic for VirtualZoneStatusExpander.xaml
	/// </summary>
	public partial class VirtualZoneStatusExpander : UserControlBase, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Receives the DataObject cast in ZoneExpanderLoaded and is null when that object is
		/// missing or of another type, as DataContext then is.
		/// </summary>
		private Itv2VirtualZoneLite virtualZoneLite;
		public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(VirtualZoneStatusExpander), new UIPropertyMetadata(false));
		public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(VirtualZoneStatusExpander), new UIPropertyMetadata(true));
		/// <summary>
		/// Because the default comes from a static field initializer, the resource string is
		/// fetched once and shared by every instance that does not set HeaderTitle.
		/// </summary>
		public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(VirtualZoneStatusExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("ZoneStatusAddin_Expander")));
		public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(VirtualZoneStatusExpander));

		/// <summary>
		/// The argument becomes InitiallyExpanded; the editor host creates this section with false,
		/// and unlike the other sections it does not set IsEnabled.
		/// </summary>
		public VirtualZoneStatusExpander(bool expanded)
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
			// After this first call the handler is gone, so DataContext keeps the object read here
			// even if DataObject changes later.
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
		/// The setter notifies PropertyChanged, but only for assignments through this property; WPF
		/// bindings and SetValue write DataObjectProperty directly and raise no notification.
		/// </summary>
		public object DataObject
		{
            get {
                return GetValue(DataObjectProperty);
            }
            set
			{
				SetValue(DataObjectProperty, value);
				OnPropertyChanged("DataObject");
			}
		}
		
		/// <summary>
		/// The event is raised only when a handler is attached; with none, the call does nothing.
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
