/*
 * Shows rear landing options as a grid of 64 check boxes labelled 1R to 64R, built in code at
 * construction inside the XAML-declared grid. The host assigns DataObject, and on the first Loaded
 * event it is cast to BelreRenESDefaultLandingMatrixLite and made the DataContext, so bindings
 * resolve against that lite object, and the group header text is read from resources. SaveReceiver
 * repeats the same cast and reports success whatever it receives, so it never blocks a save. The
 * add-in overrides add nothing beyond the base class.
 */
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using System.ComponentModel;
using TORLEVO.Enterprise.Client.Framework;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Elevator.TK.DLMAddin
{
    /// <summary>
    /// Interaction logic for DefaultLandingMatrixRear.xaml
    /// </summary>
    public partial class DefaultLandingMatrixRear : UserControlBase, INotifyPropertyChanged
    {
        #region Public Dependency Properties

        /// <summary>
        /// Default is false, but the constructor always overwrites it with its expanded argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(DefaultLandingMatrixRear),
                new UIPropertyMetadata(false));

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(DefaultLandingMatrixRear),
                new UIPropertyMetadata(true));

        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The default header is looked up once, when the property is registered during static
        /// initialization of the type, so later resource changes do not alter this default.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register(
                "HeaderTitle",
                typeof(object),
                typeof(DefaultLandingMatrixRear),
                new UIPropertyMetadata(ManagedResources.FindResourceString("DefaultLandingMartixRear")));

        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default value is null until the host assigns an
        /// object.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
                DependencyProperty.Register(
                    "DataObject",
                    typeof(object),
                    typeof(DefaultLandingMatrixRear));

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            // WPF bindings and styles write through SetValue directly and skip this setter, so
            // PropertyChanged for DataObject is raised only when code assigns the CLR property.
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        #endregion
        #region Private Data Members
        //private Lite variables
        private BelreRenESDefaultLandingMatrixLite receiverLite = null;
        #endregion

        #region Event handler to notify the changes of the properties defined

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers the null check makes this a no-op.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion
        #region  Constructor
        public DefaultLandingMatrixRear(bool expanded)
        {
            // Must run before CreateDataGrid, which adds children to the grid element that
            // InitializeComponent creates.
            InitializeComponent();
            CreateDataGrid();
            this.Loaded += new RoutedEventHandler(ReceiverGeneralEditor_Loaded);
            this.InitiallyExpanded = expanded;          
        }

        /// <summary>
        /// The outer index picks the column and the inner index the row, so numbers run down each
        /// column: i=2, j=3 gives 2*8+3+1 = 20, labelled "20R" in column 2, row 3. Tag and Content
        /// carry the same text.
        /// </summary>
        private void CreateDataGrid()
        {
            for(int i = 0; i<8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if(i*8+j+1 <= 64)
                    {
                        CheckBox checkBox = new CheckBox();
                        checkBox.Tag = (i * 8 + j + 1).ToString(CultureInfo.InvariantCulture) + "R";
                        checkBox.Content = (i * 8 + j + 1).ToString(CultureInfo.InvariantCulture) + "R";
                        Grid.SetColumn(checkBox, i);
                        Grid.SetRow(checkBox, j);
                        grid.Children.Add(checkBox);
                    }                    
                }

            }            
        }

        /// <summary>
        /// Called when the editor is validated for saving; always accepts the provided core dso.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)        
        {
            // Yields null when DataObject is of any other type.
            this.receiverLite = this.DataObject as BelreRenESDefaultLandingMatrixLite;            

            if (receiverLite != null)
            {
            }
            // The result does not depend on dso or on the cast, so validation through this method
            // always passes.
            return true;
        }
        #endregion
        #region  AddIn Overrides
        public override void PublishEventsAndMethods()
        {

        }
        public override void Shutdown()
        {
            base.Shutdown();
        }
        /// <summary>
        /// Initializes the addin by calling base.Initialize.
        /// </summary>
        /// <param name="appServices"> used to access the client object model and events</param>
        /// <param name="uniqueInstance">used by the view to distinquish addins of the same type from eachother.</param>
        /// <param name="optionalArgs">used to pass optional arguments as part of the initializtion</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion

        #region  Private  Event Handling
        /// <summary>
        /// Runs once because the handler removes itself; WPF raises Loaded each time the control
        /// re-enters the visual tree. If DataObject is not an BelreRenESDefaultLandingMatrixLite,
        /// DataContext becomes null.
        /// </summary>
        void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // DataObject is read at load time, so whatever the host assigned between construction
            // and first display is used; later changes to DataObject do not reach DataContext
            // because the handler is then removed.
            this.receiverLite = this.DataObject as BelreRenESDefaultLandingMatrixLite;
            base.DataContext = receiverLite;

            this.Loaded -= new RoutedEventHandler(ReceiverGeneralEditor_Loaded);

            // Replaces any header set on grpFront in XAML with the resource string.
            grpFront.Header = ManagedResources.FindResourceString("TKDLMAddin_DefaultLandingMartixRear");
        }
        #endregion
        
    }
}
