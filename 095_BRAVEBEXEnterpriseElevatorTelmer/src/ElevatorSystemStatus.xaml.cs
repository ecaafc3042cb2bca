/*
 * Displays a status text for a data object, with the same InitiallyExpanded, DisplayExpander,
 * HeaderTitle and DataObject dependency properties as the receiver editor, registered on its own
 * type and with its own header resource. Its only work runs once on Loaded, when it makes the
 * txtStatus Text binding re-read its source. The framework overrides just pass through to the
 * base.
 */
using System;
using System.ComponentModel;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ElevatorAddin
{
    /// <summary>
    /// Interaction logic for ElevatorSystemStatus.xaml
    /// </summary>
    public partial class ElevatorSystemStatus : UserControlBase, INotifyPropertyChanged
    {
        public ElevatorSystemStatus(bool expanded)
        {
            InitializeComponent();

            // The handler removes itself on its first run, so the refresh happens once per
            // instance.
            Loaded += new RoutedEventHandler(Edit_Loaded);

            InitiallyExpanded = expanded;
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= new RoutedEventHandler(Edit_Loaded);

            // UpdateTarget copies the current source value into the box at load time; the
            // expression is null when Text has no binding, and the refresh is then skipped.
            BindingExpression be = txtStatus.GetBindingExpression(TextBox.TextProperty);
            if (be != null)
                be.UpdateTarget();
        }

        /// <summary>
        /// True only when the sender itself is a CoreDSO; a null sender gives false, and e is never
        /// read.
        /// </summary>
        public bool ValidateCoreDSO(Object sender, System.EventArgs e)
        {
            if (sender is CoreDSO)
                return true;
            else
                return false;
        }

        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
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

        /// <summary>
        /// Defaults to false, but the constructor always sets it from its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
            typeof(bool),
            typeof(ElevatorSystemStatus),
            new UIPropertyMetadata(false));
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

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
            typeof(bool),
            typeof(ElevatorSystemStatus),
            new UIPropertyMetadata(true));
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

        /// <summary>
        /// The default header string is resolved once at type initialization, not for each
        /// instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
            typeof(object),
            typeof(ElevatorSystemStatus),
            new UIPropertyMetadata(ManagedResources.FindResourceString("TelmerioEsAddinStatus")));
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

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(ElevatorSystemStatus));
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }

            set
            {
                // PropertyChanged fires only for sets made through this wrapper, not for a binding
                // writing the dependency property directly.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
