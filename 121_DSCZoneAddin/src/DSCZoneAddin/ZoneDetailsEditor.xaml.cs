/*
 * Hosts the zone details editor as a framework user control whose header, expander state and zone
 * object are dependency properties that a host sets after construction. The constructor takes the
 * initial expanded state, DataObject carries the zone, and PropertyChanged reports DataObject
 * changes made through its setter. Initialize, Shutdown and PublishEventsAndMethods add nothing
 * beyond the base behavior.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;

using LanneDex.CrossFire.Common.DataServiceLayer;
using ConnectedPro.Common.DSC.Objects;

namespace DSCZoneAddin
{
    /// <summary>
    /// Interaction logic for ZoneDetailsEditor.xaml
    /// </summary>
    public partial class ZoneDetailsEditor : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false for the type; each constructor call replaces it with its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(ZoneDetailsEditor), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ZoneDetailsEditor), new UIPropertyMetadata(true));

        /// <summary>
        /// The header default is resolved once, when this static field is initialized, and that
        /// value is shared as the default by every instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(ZoneDetailsEditor), new UIPropertyMetadata(ManagedResources.FindResourceString("Zone_Header")));

        /// <summary>
        /// No default, so DataObject is null until a host assigns it.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(ZoneDetailsEditor));


        public ZoneDetailsEditor(bool expanded)
        {
            InitializeComponent();
            // The handler only unsubscribes itself, which works because a new delegate with the
            // same target and method compares equal.
            this.Loaded += new RoutedEventHandler(Edit_Loaded);
            this.InitiallyExpanded = expanded;
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(Edit_Loaded);
        }


        /// <summary>
        /// Returns true exactly when the sender is a CoreDSO; the EventArgs are ignored.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            CoreDSO coreDSO = sender as CoreDSO;
            if (coreDSO != null)
            {
                return true;
            }
            return false;
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Only forwards to the base, so this editor reads nothing from DataObject at startup.
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Sets the value of the InitiallyExpanded property. Specifies whether or not the control contents are initially expanded or collapsed.
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(ZoneDetailsEditor.InitiallyExpandedProperty); }
            set { SetValue(ZoneDetailsEditor.InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Sets the value of the DisplayExpander property. Specifies whether or not the outer ExpanderControl shows the expander widget.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(ZoneDetailsEditor.DisplayExpanderProperty); }
            set { SetValue(ZoneDetailsEditor.DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Sets the value of HeaderTitle property.
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(ZoneDetailsEditor.HeaderTitleProperty); }
            set { SetValue(ZoneDetailsEditor.HeaderTitleProperty, value); }
        }

        //used to pass along generic data and information, typically be a CXClientLite object.
        public object DataObject
        {
            get { return GetValue(ZoneDetailsEditor.DataObjectProperty); }
            set
            {
                SetValue(ZoneDetailsEditor.DataObjectProperty, value);
                // Fires only through this setter; a binding that writes DataObjectProperty
                // directly raises no PropertyChanged.
                OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            // With no subscribers, raising the event does nothing.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
