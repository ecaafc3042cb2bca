/*
 * A user control that exposes dependency properties for initial expansion, expander display, a
 * header title and a data object, and fills in its status text once it is loaded. The constructor
 * builds the XAML content, hooks a one-time Loaded handler, then stores the expansion flag. When
 * the control loads, the handler sets the Status label from a resource string and refreshes the
 * txtStatus binding. Initialize and Shutdown only pass through to the base class.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.AddInView;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    public partial class FloorStatus : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// The default of false never stays in effect, because the constructor always assigns its
        /// argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(FloorStatus), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(FloorStatus), new UIPropertyMetadata(true));
        
        /// <summary>
        /// The default title is looked up once, when the static fields initialize, and that one
        /// value is shared by every instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(FloorStatus), new UIPropertyMetadata(ManagedResources.FindResourceString("TKFloorAddin_Status")));
        
        /// <summary>
        /// No metadata is given, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(FloorStatus));

        public FloorStatus(bool expanded)
        {
            InitializeComponent();
            Loaded += Edit_Loaded;
            InitiallyExpanded = expanded;
        }

        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            // Returns true only when sender is a CoreDSO or a subclass of it; a null sender gives
            // false, and e is ignored.
            var coreDSO = sender as CoreDSO;
            if (coreDSO != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Method override for Client initialization
        /// </summary>
        /// <param name="appServices">IAppServices instance</param>
        /// <param name="uniqueInstance">Unique instance ID</param>
        /// <param name="optionalArgs">DataSet arguments</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Method override to publish events and methods
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Method intentionally left empty.
        }

        /// <summary>
        /// Method override to Shutdown the Client
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means this runs only on the first load, even if the control is
            // later removed and added back.
            Loaded -= Edit_Loaded;
            Status.Content = ManagedResources.FindResourceString("TKFloorAddin_OverrideStatus");
            // If txtStatus.Text has no binding, the expression is null and the refresh is skipped.
            var bindingExpression = txtStatus.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null)
            {
                // Re-reads the binding source into the text box.
                bindingExpression.UpdateTarget();
            }
        }

        public bool InitiallyExpanded
        {
            get
            {
                return (bool)GetValue(InitiallyExpandedProperty);
            }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public bool DisplayExpander
        {
            get
            {
                return (bool)GetValue(DisplayExpanderProperty);
            }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public object HeaderTitle
        {
            get
            {
                return GetValue(HeaderTitleProperty);
            }
            set { SetValue(HeaderTitleProperty, value); }
        }
        
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            // PropertyChanged fires only through this wrapper; a binding or a direct SetValue call
            // changes the value without raising it.
            set { SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property) {
            // With no subscribers, nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
