/*
 * Hosts an expandable panel for one partition object and validates typed digits. The caller passes
 * the initial expanded state to the constructor and sets DataObject. When the control first loads,
 * DataObject becomes the binding DataContext and, if it is an Itv2PartitionLite, its container is
 * loaded. HeaderTitle, DisplayExpander and InitiallyExpanded are dependency properties, so the
 * XAML can bind to them. Setting DataObject through its CLR property also raises PropertyChanged.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace PartitionAddin
{
    public partial class PartitionExpander : UserControlBase, INotifyPropertyChanged
    {
      
        // Using a DependencyProperty as the backing store for InitiallyExpanded.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(PartitionExpander),
                new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
           DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(PartitionExpander),
               new UIPropertyMetadata(true));

        // Using a DependencyProperty as the backing store for HeaderTitle.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(PartitionExpander),
                new UIPropertyMetadata(ManagedResources.FindResourceString("PartitionAddin_Expander")));

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof (PartitionExpander));

        private IntrusionLiteObjects.Itv2PartitionLite partitionLite;

        public event PropertyChangedEventHandler PropertyChanged;

        public PartitionExpander(bool expanded)
            : base()
        {
            InitializeComponent();
            Loaded += PartitionExpanderLoaded;
            // Assigned after InitializeComponent, so the constructor argument replaces the
            // registered default of false.
            InitiallyExpanded = expanded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Any dataobject class used for properties that will be displayed in the UI needs to have a loadcontainer called on Loaded event of the UC.
        /// It is necessary for all the properties to get updated
        /// </summary>
        void PartitionExpanderLoaded(object sender, RoutedEventArgs e)
        {
            // The "as" cast gives null for any other object type, so the DataContext is cleared
            // and LoadContainer is skipped.
            partitionLite = DataObject as IntrusionLiteObjects.Itv2PartitionLite;
            DataContext = partitionLite;

            // Detaching makes this setup run once. A later Loaded event, or a DataObject assigned
            // after the first load, does not update the DataContext.
            Loaded -= PartitionExpanderLoaded;

            if (partitionLite != null)
            {
                partitionLite.LoadContainer();
            }
        }

        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // If any typed character is not a decimal digit, the whole input is rejected. For
            // example, "12a" is blocked because of 'a', while "12" passes.
            if (e.Text.Where(c => !char.IsDigit(c)).ToList().Any())
            {
                e.Handled = true;
            }
        }

    

        /// <summary>
        /// Get/set the InitiallyExpanded property value
        /// </summary>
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

        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // SetValue alone does not raise INotifyPropertyChanged, so listeners are notified
                // here. Bindings and direct SetValue calls skip this CLR setter and raise no
                // event.
                OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        private void TxtAccountCode_OnTextInput(object sender, TextCompositionEventArgs e)
        {

        }
    }
}
