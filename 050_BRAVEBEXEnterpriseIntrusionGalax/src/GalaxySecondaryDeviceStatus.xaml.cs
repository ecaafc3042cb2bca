/*
 * Shows status for one secondary device in a WPF user control that runs no queries. The device
 * arrives through the DataObject dependency property. On the first Loaded event it becomes the
 * DataContext, so the XAML binds straight to its members. InitiallyExpanded, DisplayExpander and
 * HeaderTitle carry display settings.
 */
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Windows;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    public partial class GalaxySecondaryDeviceStatus : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Null when DataObject is unset or is not a GalaxySecondaryDeviceLite, in which case
        /// bindings to the device find no source values.
        /// </summary>
        GalaxySecondaryDeviceLite _galaxySecondaryDeviceLite;


        public GalaxySecondaryDeviceStatus() : base()
        {
            InitializeComponent();

            // Handled on Loaded so DataObject is read after construction, when a value assigned
            // after the constructor is present.
            Loaded += new RoutedEventHandler(GalaxySecondaryDeviceStatus_Loaded);
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        private void GalaxySecondaryDeviceStatus_Loaded(object sender, RoutedEventArgs e)
        {

            object dataObj = DataObject;
            if (dataObj != null)
            {
                _galaxySecondaryDeviceLite = dataObj as GalaxySecondaryDeviceLite;
            }

            this.DataContext = _galaxySecondaryDeviceLite;
            // Detaching fixes the DataContext to the first device seen. WPF raises Loaded again
            // each time the control rejoins a visual tree.
            Loaded -= GalaxySecondaryDeviceStatus_Loaded;
        }

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxySecondaryDeviceStatus), new UIPropertyMetadata(true));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxySecondaryDeviceStatus), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header text is read from resources once, when the static fields initialise,
        /// and all instances share it.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxySecondaryDeviceStatus), new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_SecondaryDeviceStatus_HeaderLabel")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxySecondaryDeviceStatus));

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

        public object HeaderTitle
        {
            get
            {
                return GetValue(HeaderTitleProperty);
            }
            set
            {
                SetValue(HeaderTitleProperty, value);
            }
        }

        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                // Only this setter raises PropertyChanged, so bindings or SetValue on
                // DataObjectProperty bypass it. A new value set after the first Loaded is not
                // copied into the DataContext.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Does nothing when no handler has subscribed, because the event is then null.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
