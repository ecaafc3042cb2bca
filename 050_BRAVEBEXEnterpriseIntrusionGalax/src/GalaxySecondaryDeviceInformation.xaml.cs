/*
 * Information panel shown inside the secondary-device editor container. On its first Loaded event
 * it takes DataObject, casts it to `GalaxySecondaryDeviceLite` and makes that the DataContext, so
 * the XAML bindings read the device's fields. It also exposes expander and header properties that
 * the hosting layout can set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;

using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    public partial class GalaxySecondaryDeviceInformation : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to true here, unlike the editor tab's InitiallyExpanded, which defaults to
        /// false.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxySecondaryDeviceInformation),
                                        new UIPropertyMetadata(true));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof (bool), typeof (GalaxySecondaryDeviceInformation),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// The resource lookup runs once, when the static field is initialized, so every instance
        /// shares that default header text.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof (object), typeof (GalaxySecondaryDeviceInformation),
                                        new UIPropertyMetadata(ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_SecondaryDeviceInformation_HeaderLabel")));

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof (object), typeof (GalaxySecondaryDeviceInformation));


        private GalaxySecondaryDeviceLite _galaxySecondaryDeviceLite;

        public GalaxySecondaryDeviceInformation()
        {
            InitializeComponent();
            Loaded += GalaxySecondaryDeviceInformation_Loaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);

        }

        /// <summary>
        /// Runs once and then unhooks itself. A DataObject that is not a
        /// `GalaxySecondaryDeviceLite` makes DataContext null, and a DataObject set after the first
        /// load is not picked up here.
        /// </summary>
        void GalaxySecondaryDeviceInformation_Loaded(object sender, RoutedEventArgs e)
        {
            var panelObject = DataObject;
            if (panelObject != null)
            {
                _galaxySecondaryDeviceLite = panelObject as GalaxySecondaryDeviceLite;                             
            }

            DataContext = _galaxySecondaryDeviceLite;            
            Loaded -= GalaxySecondaryDeviceInformation_Loaded;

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

        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Only assignments through this CLR setter raise PropertyChanged. Values set by bindings
        /// or by SetValue go straight to the dependency property without it.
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

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises the event only when at least one handler is subscribed.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
