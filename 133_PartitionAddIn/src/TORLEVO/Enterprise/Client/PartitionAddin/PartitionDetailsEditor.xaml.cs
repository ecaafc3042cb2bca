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
    /// Interaction logic for Partition Details Editor
    /// </summary>
    public partial class PartitionDetailsEditor : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {        
        #region Constructors

        /// Description: Constructor for PartitionDetailsEditor.xaml.
        /// <parameters>
        /// <param name="expanded">Selected Add-in</param>
        /// </parameters>
        /// <returns>None</returns>
        public PartitionDetailsEditor(bool expanded)
        {
            this.InitializeComponent();
            this.Loaded += Edit_Loaded;
            // The argument is stored as a local value, which takes precedence over the registered
            // default of false. It is assigned in the constructor, so it is in place before the
            // control is first loaded.
            this.InitiallyExpanded = expanded;
        }



        /// <summary>
        /// Unsubscribes the load event so that it is handled only the first time.
        /// </summary>
        /// <parameters>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </parameters>
        /// <returns>None</returns>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again whenever the control re-enters the visual tree, so removing
            // the handler limits it to the first load.
            this.Loaded -= Edit_Loaded;
        }

        /// <summary>
        /// This function perform the Validation of Data Service entity
        /// </summary>
        /// <parameters>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </parameters>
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
        /// <parameters>
        /// <param name="appServices">The application services.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        /// <param name="optionalArgs">The optional arguments.</param>
        /// </parameters>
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

        /// <summary>
        /// For Initializing whether Field will expanded or not.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
        DependencyProperty.Register("InitiallyExpanded",
                                    typeof(bool),
                                    typeof(PartitionDetailsEditor),
                                    new UIPropertyMetadata(false));

        /// <summary>
        /// For Initializing whether FieldPanel will expanded or not.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
        DependencyProperty.Register("DisplayExpander",
                                    typeof(bool),
                                    typeof(PartitionDetailsEditor),
                                    new UIPropertyMetadata(true));

        /// <summary>
        /// For Initializing FieldPanel Header.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
        DependencyProperty.Register("HeaderTitle",
                                    typeof(object),
                                    typeof(PartitionDetailsEditor),
                                    new UIPropertyMetadata(ManagedResources.FindResourceString("Partition_Header")));

        /// <summary>
        /// Holds the data Object for which the information is displayed/edited by the control
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
        DependencyProperty.Register("DataObject", typeof(object), typeof(PartitionDetailsEditor));

        /// <summary>
        /// Gets or sets a value indicating whether this instance [initially expanded].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [initially expanded]; otherwise, <c>false</c>.
        /// </value>
        public bool InitiallyExpanded
        {
            get { return (bool)base.GetValue(InitiallyExpandedProperty); }
            set { base.SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display expander].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [display expander]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayExpander
        {
            // Until set, this reads true, the registered default.
            get { return (bool)base.GetValue(DisplayExpanderProperty); }
            set { base.SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header title.
        /// </summary>
        /// <value>
        /// The header title.
        /// </value>
        public object HeaderTitle
        {
            // Until set, this returns the default from the Partition_Header resource. That default
            // is looked up once, when the type is first initialized, and every instance shares it,
            // so a later change to the resource does not reach it.
            get { return base.GetValue(HeaderTitleProperty); }
            set { base.SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the data object.
        /// </summary>
        /// <value>
        /// The data object.
        /// </value>
        public object DataObject
        {
            // The property was registered without a default, so this reads null until a record is
            // assigned.
            get { return base.GetValue(DataObjectProperty); }
            set
            {
                // The value is stored before PropertyChanged is raised, so handlers reading
                // DataObject already see the new record. The event is raised on every set, even
                // when the value is unchanged. It is raised only when the property is set through
                // this wrapper; a binding or a direct SetValue changes the value without raising
                // it.
                base.SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }
        #endregion

        /// <summary>
        /// General Method of Raisin an event for any property on this add-in
        /// </summary>
        /// <parameters>
        /// <param name="property">property</param>
        /// </parameters>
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
