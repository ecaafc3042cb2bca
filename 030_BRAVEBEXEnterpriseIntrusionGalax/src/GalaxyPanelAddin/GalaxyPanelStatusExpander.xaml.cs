using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPanelAddin
{
    /// <summary>
    /// Interaction logic for GalaxyPanelStatusExpander.xaml
    /// </summary>
    public partial class GalaxyPanelStatusExpander : UserControlBase, INotifyPropertyChanged
    {
        #region Private Properties
        /// <summary>
        /// Becomes this control's DataContext on first load.
        /// </summary>
        GalaxyPanelLite panelLite;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GalaxyPanelStatusExpander"/> class.
        /// </summary>
        public GalaxyPanelStatusExpander(bool expanded)
        {
            // expanded only seeds InitiallyExpanded, which the Expander reads OneWay, so the
            // user's later expanding or collapsing is not written back.
            InitializeComponent();
            Loaded += new RoutedEventHandler(PanelExpanderLoaded);
            InitiallyExpanded = expanded;
        }

        #endregion

        #region Public Dependency Propreties
        /// <summary>
        /// Indicates if the expander is expanded initially
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyPanelStatusExpander), new UIPropertyMetadata(false));

        /// <summary>
        /// Indicates if the expander needs to be displayed
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyPanelStatusExpander), new UIPropertyMetadata(true));

        /// <summary>
        /// Expander Header title
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
 DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxyPanelStatusExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("PanelAddin_PanelStatusExpander")));

        /// <summary>
        ///add in uses data object from parent control
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyPanelStatusExpander));



        /// <summary>
        /// Gets or sets a value indicating whether [initially expanded].
        /// </summary>
        /// <value><c>true</c> if [initially expanded]; otherwise, <c>false</c>.</value>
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

        /// <summary>
        /// Gets or sets the header title.
        /// </summary>
        /// <value>The header title.</value>
        public object HeaderTitle
        {
            // The default title was looked up once, when the type's static fields were
            // initialized, so later resource changes do not alter it.
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
        /// <summary>
        /// Gets or sets the data object.
        /// </summary>
        /// <value>The data object.</value>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // Raised only when the value is set through this property; bindings and direct
                // SetValue calls bypass it.
                this.OnPropertyChanged("DataObject");
            }
        }
        #endregion

        #region IAddIn Implementation
        /// <summary>
        /// Method in which all the events to be published are included in the  m_eventAddresses List object of Add-In Base Class
        /// </summary>
        public override void PublishEventsAndMethods()
        {

        }

        /// <summary>
        /// Method in which all the events to be subscribed are included in the  m_eventAddresses List object of Add-In Base Class
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            //Initialize the uniqueInstance, appServices and Event Addresses
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion

        #region Events and Handlers
        /// <summary>
        /// Runs only once, because the handler unhooks itself, so a DataObject set after the first
        /// load does not reach DataContext.
        /// </summary>
        private void PanelExpanderLoaded(object sender, RoutedEventArgs e)
        {
            // A null DataObject leaves panelLite unchanged. A non-null DataObject that is not a
            // GalaxyPanelLite makes DataContext null.
            if (DataObject != null) { panelLite = DataObject as GalaxyPanelLite; }
            DataContext = panelLite;
            Loaded -= new RoutedEventHandler(PanelExpanderLoaded);
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;


        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
