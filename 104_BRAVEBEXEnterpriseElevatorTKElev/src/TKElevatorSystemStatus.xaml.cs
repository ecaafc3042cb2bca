/*
 * Shows the TK server status section of the elevator editor, with a header title taken from
 * resources and an online-status label. On its first load it fills in the label text and forces
 * the status TextBox binding to read its source once. It has the same expander, DataObject and
 * validation members as the outer editor, and Initialize and Shutdown only pass through to the
 * base class.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Data;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using TORLEVO.Enterprise.Client.Core.Misc;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    /// <summary>
    /// Interaction logic for TKElevatorSystemStatus.xaml
    /// </summary>
    public partial class TKElevatorSystemStatus : UserControlBase
    {
        #region Dependency Objects
        /// <summary>
        /// The metadata default is false, but the constructor sets true on every instance.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(TKElevatorSystemStatus),
                new UIPropertyMetadata(false)
                );

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(TKElevatorSystemStatus),
                new UIPropertyMetadata(true)
                );

        /// <summary>
        /// The default is looked up in the resources once, when the type's static fields are
        /// initialized, and all instances share it until one sets its own value.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register(
                "HeaderTitle",
                typeof(object),
                typeof(TKElevatorSystemStatus),
                new UIPropertyMetadata(ManagedResources.FindResourceString("TKServerStatus"))
                );

        /// <summary>
        /// Registered without metadata, so it defaults to null.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register(
                "DataObject",
                typeof(object),
                typeof(TKElevatorSystemStatus)
                );
        #endregion

        #region Constructor

        public TKElevatorSystemStatus()
        {
            InitializeComponent();
            this.Loaded += Edit_Loaded;
            // set default
            InitiallyExpanded = true;
        }

        #endregion

        #region Handler

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Ensure we manually call the UpdateTarget() function on this binding expression properly to update the textBox in the first load.
            this.Loaded -= Edit_Loaded;
            // Null when the Text of the status box has no binding; in that case only the label is
            // filled in.
            System.Windows.Data.BindingExpression bindingExpression = status.GetBindingExpression(TextBox.TextProperty);
            OnlineStatus.Content = ManagedResources.FindResourceString("TKElevatorSystemAddin_OnlineStatus");
            if (bindingExpression != null)
            {
                bindingExpression.UpdateTarget();
            }
        }

        #endregion

        #region ValidateCoreDSO
        /// <summary>
        /// Accepts any sender that is a CoreDSO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            // Only the sender's type is checked, not its contents; a null sender gives false.
            CoreDSO dso = sender as CoreDSO;
            if (dso != null)
             return true;
             return false;
        }

        #endregion
        /// <summary>
        /// Adds nothing to the base setup, and the arguments are not stored here.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        #region Dependency Object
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
        /// PropertyChanged is raised only for sets through this property; values set directly with
        /// SetValue or through a binding do not raise it.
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
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        public void OnPropertyChanged(String property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion



    }

}
