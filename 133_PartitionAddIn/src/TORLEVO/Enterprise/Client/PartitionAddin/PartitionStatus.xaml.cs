using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;

namespace TORLEVO.Enterprise.Client.PartitionAddin
{
    /// <summary>
    /// Interaction logic for Partition Status
    /// </summary>
    public partial class PartitionStatus : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region Constructors
        /// <summary>
        /// Default constructor for the Class.
        /// </summary>
        /// <param name="expanded">if set to <c>true</c> [expanded].</param>
        public PartitionStatus(bool expanded)
        {
            this.InitializeComponent();
            this.Loaded += Edit_Loaded;
            // The constructor argument is stored as a local value, which takes precedence over the
            // registered default of false.
            this.InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Unsubscribes the load event to load only the first time.
        /// </summary>
        /// <param name="sender">Control from where event is fired.</param>
        /// <param name="e">Event Agrument</param>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again whenever the control re-enters the visual tree, so removing
            // the handler limits it to the first load.
            this.Loaded -= Edit_Loaded;
        }

        ///<summary>
        ///This function perform the Validation of Data Service entity
        ///</summary>
        /// <returns>ValidateCoreDSO</returns>
        public bool ValidateCoreDSO(object sender, System.EventArgs e)
        {
            // Any sender that is not a CoreDSO, including null, yields false, and e is never read.
            CoreDSO coreDso = sender as CoreDSO;
            if (coreDso != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="appServices">The application services.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        /// <param name="optionalArgs">The optional arguments.</param>
        public override void Initialize(
            IAppServices appServices,
            string uniqueInstance,
            DataSet optionalArgs
            )
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Publishes the events and methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        #endregion
        #region Dependency properties

        public static readonly DependencyProperty InitiallyExpandedProperty =
        DependencyProperty.Register("InitiallyExpanded",
                                    typeof(bool),
                                    typeof(PartitionStatus),
                                    new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
        DependencyProperty.Register("DisplayExpander",
                                    typeof(bool),
                                    typeof(PartitionStatus),
                                    new UIPropertyMetadata(true));

        /// <summary>
        /// The default title is looked up once, when the type is first initialized, and every
        /// instance shares it. A later change to the resource does not reach that default.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
        DependencyProperty.Register("HeaderTitle",
                                    typeof(object),
                                    typeof(PartitionStatus),
                                    new UIPropertyMetadata(ManagedResources.FindResourceString("PartitionStatus_Header")));

        /// <summary>
        /// No default is registered, so DataObject reads null until a record is assigned.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
        DependencyProperty.Register("DataObject", typeof(object), typeof(PartitionStatus));

        public bool InitiallyExpanded
        {
            get { return (bool)base.GetValue(InitiallyExpandedProperty); }
            set { base.SetValue(InitiallyExpandedProperty, value); }
        }

        public bool DisplayExpander
        {
            get { return (bool)base.GetValue(DisplayExpanderProperty); }
            set { base.SetValue(DisplayExpanderProperty, value); }
        }

        public object HeaderTitle
        {
            get { return base.GetValue(HeaderTitleProperty); }
            set { base.SetValue(HeaderTitleProperty, value); }
        }

        public object DataObject
        {
            get { return base.GetValue(DataObjectProperty); }
            set
            {
                // The value is stored before PropertyChanged is raised, so handlers reading
                // DataObject already see the new record. The event is raised on every set, even
                // when the value is unchanged. It is raised only when the property is set through
                // this wrapper; a binding or a direct SetValue updates the value without raising
                // it.
                base.SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        #endregion
        /// <summary>
        /// General Method of Raisin an event for any property on this add-in
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            // With no subscribers, nothing is raised.
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        /// <summary>
        /// Event associated with OnPropertyChanged
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
