/*
 * Hosts the zone status editor as a framework user control with the same header, expander and
 * DataObject dependency properties as the other zone editors. The host passes the expanded state
 * to the constructor and assigns the zone to DataObject, whose setter raises PropertyChanged. The
 * lifecycle overrides only forward to the base or do nothing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace DSCZoneAddin
{
    /// <summary>
    /// Interaction logic for ZoneStatusEditor.xaml
    /// </summary>
    public partial class ZoneStatusEditor : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false; the constructor overwrites it from its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(ZoneStatusEditor), new UIPropertyMetadata(false));

        /// <summary>
        /// Defaults to true, so the expander widget shows unless a host clears it.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ZoneStatusEditor), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header string is looked up once, when this static field is initialized, and
        /// that one value is shared by all instances.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(ZoneStatusEditor), new UIPropertyMetadata(ManagedResources.FindResourceString("ZoneStatus_Header")));

        /// <summary>
        /// Registered without a default, so DataObject is null until assigned.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(ZoneStatusEditor));

        public ZoneStatusEditor(bool expanded)
        {
            InitializeComponent();
            // Subscribes a handler whose only work is to remove itself on the first Loaded.
            this.Loaded += new RoutedEventHandler(Edit_Loaded);
            this.InitiallyExpanded = expanded;
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(Edit_Loaded);
        }


        /// <summary>
        /// True only for a CoreDSO sender, false for null or any other type.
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
            // Only forwards to the base initialization.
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
            get { return (bool)GetValue(ZoneStatusEditor.InitiallyExpandedProperty); }
            set { SetValue(ZoneStatusEditor.InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Sets the value of the DisplayExpander property. Specifies whether or not the outer ExpanderControl shows the expander widget.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(ZoneStatusEditor.DisplayExpanderProperty); }
            set { SetValue(ZoneStatusEditor.DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Sets the value of HeaderTitle property.
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(ZoneStatusEditor.HeaderTitleProperty); }
            set { SetValue(ZoneStatusEditor.HeaderTitleProperty, value); }
        }

        //used to pass along generic data and information, typically be a CXClientLite object.
        public object DataObject
        {
            get { return GetValue(ZoneStatusEditor.DataObjectProperty); }
            set
            {
                // The value is stored first, so listeners handling PropertyChanged read the new
                // DataObject; writes that bypass this setter raise no notification.
                SetValue(ZoneStatusEditor.DataObjectProperty, value);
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
