/*
 * A user control that shows a partition's status inside an expander. Its expanded state, display
 * flag and header text are dependency properties. On its first Loaded event it casts DataObject to
 * Itv2PartitionLite and makes it the data context, so the XAML bindings read from that partition.
 * It then detaches the handler so this happens only once.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Itv2PartitionLite = IntrusionLiteObjects.Itv2PartitionLite;

namespace PartitionAddin
{
    /// <summary>
    /// Interaction logic for PartionStatusExpander.xaml
    /// </summary>
    public partial class PartionStatusExpander : UserControlBase, INotifyPropertyChanged
    {
        #region Fields

        #region Public DependencyProperty Properties

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(PartionStatusExpander), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(PartionStatusExpander), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header comes from resources once, at type initialization, and is shared by
        /// all instances.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(Object), typeof(PartionStatusExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("AreaStatusAddin_Expander")));

        public static readonly DependencyProperty DataObjectProperty =
           DependencyProperty.Register("DataObject", typeof(Object), typeof(PartionStatusExpander));

        #endregion Public DependencyProperty Properties

        /// <summary>
        /// Null when DataObject is not an Itv2PartitionLite, which leaves DataContext null as well.
        /// </summary>
        private Itv2PartitionLite partitionLite;
        #endregion Fields

        #region Constructors


        /// <summary>
        /// The argument is stored in InitiallyExpanded, replacing its false default.
        /// </summary>
        public PartionStatusExpander(bool expanded)
        {
            this.InitializeComponent();
            Loaded += PartitionExpander_Loaded;

            InitiallyExpanded = expanded;
        }

        #endregion Constructors



        #region Public Methods

        /// <summary>
        /// Publishes nothing.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        public bool InitiallyExpanded
        {
            get { return ((bool)GetValue(InitiallyExpandedProperty)); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public bool DisplayExpander
        {
            get { return ((bool)GetValue(DisplayExpanderProperty)); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
        #endregion Public Methods

        #region Public DependencyProperty Properties

        /// <summary>
        /// PropertyChanged fires only through this CLR setter. Bindings and direct SetValue calls
        /// change the value without raising it.
        /// </summary>
        public Object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                this.OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;



        #endregion Public DependencyProperty Properties
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// DataObject must be set before the first Loaded event. A value set later never reaches
        /// DataContext, because the handler removes itself here.
        /// </summary>
        private void PartitionExpander_Loaded(object sender, RoutedEventArgs e)
        {
            partitionLite = DataObject as Itv2PartitionLite;
            DataContext = partitionLite;

            Loaded -= PartitionExpander_Loaded;
        }
    }
}
