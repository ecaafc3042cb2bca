/*
 * Presents a WPF editor for a default landing matrix: two grids of 128 checkboxes, one for front
 * floors and one for rear floors, each box tied to one bit of a 32-byte array. When the control
 * loads, it takes its data object from DataObject, fills the array from stored values or an
 * all-ones default, and builds both grids from it. Each checkbox click flips the matching bit and
 * writes the array back onto the data object. SaveReceiver copies the data object onto a target
 * DSO and then rejects the save if the server already holds an object with the same name.
 * DataObject must be set before Loaded fires, because the array setup reads from it.
 */
using System;
using System.Linq;
using System.Data;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using System.Globalization;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Elevator.TK.DLMAddin
{
    public partial class DefaultLandingMatrix : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Data object being edited, taken from DataObject in the Loaded handler and again in
        /// SaveReceiver; each checkbox click assigns _landingMatrix back to its
        /// LandingMatrixValues.
        /// </summary>
        private BelreRenESDefaultLandingMatrixLite _defaultLandingMatrixLite = null;
        /// <summary>
        /// Holds 256 bits: front floors 1 to 128 in bytes 0 to 15 and rear floors 1 to 128 in bytes
        /// 16 to 31, with floor n at bit (n - 1) % 8 of its byte. Indexing expects at least 32
        /// bytes, since rear floor 128 reads byte 31, and that holds even after
        /// SetLandingMatrixValues replaces the array.
        /// </summary>
        private byte[] _landingMatrix = new byte[32];
        /// <summary>
        /// Only stores expanded in InitiallyExpanded and hooks Loaded; the grids are built in the
        /// Loaded handler, by which time the caller can have set DataObject.
        /// </summary>
        public DefaultLandingMatrix(bool expanded)
            : base()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ReceiverGeneralEditor_Loaded);
            this.InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Builds front boxes into grid and rear boxes into gridRear, 16 rows by 8 columns each;
        /// colIndex picks the grid row and rowIndex the column, so floor = colIndex * 8 + rowIndex
        /// + 1 runs from 1 to 128. For example, colIndex 1 and rowIndex 1 give floor 10 in row 1,
        /// column 1. The array is filled first so each box can take its initial state from it.
        /// </summary>
        private void CreateDataGrid()
        {
            // Populate the landing matrix 
            this.SetLandingMatrixValues();

            // Along the rows
            for (Int32 colIndex = 0; colIndex < 16; colIndex++)
            {
                // Along the columns
                for (Int32 rowIndex = 0; rowIndex < 8; rowIndex++)
                {
                    // Create a checkbox with the floor number as text
                    CheckBox landingMatrixCheckBox = new CheckBox();
                    // The tag is the floor number plus F for front, such as 10F; CheckBox_Click
                    // parses it back to find the bit, so it must stay digits followed by one
                    // letter.
                    landingMatrixCheckBox.Tag = (((colIndex * 8) + rowIndex + 1).ToString(CultureInfo.InvariantCulture) + "F");
                    landingMatrixCheckBox.Content = ((colIndex * 8) + rowIndex + 1).ToString(CultureInfo.InvariantCulture) + "F";

                    // Set the rows and column attached properties of the checkbox
                    Grid.SetColumn(landingMatrixCheckBox, rowIndex);
                    Grid.SetRow(landingMatrixCheckBox, colIndex);

                    // All 256 boxes share one handler, which tells them apart only by Tag.
                    landingMatrixCheckBox.Click += new RoutedEventHandler(CheckBox_Click);

                    // Set the checkbox from the landing matrix value
                    Boolean landingMatrixValue = GetLandingMatrix((colIndex * 8) + rowIndex + 1, false);
                    // A box starts checked when its bit is 0, so with the all-ones default every
                    // box starts unchecked.
                    landingMatrixCheckBox.IsChecked = landingMatrixValue;

                    // Add the checkbox to the grid
                    grid.Children.Add(landingMatrixCheckBox);
                }
            }

            // Same layout for the rear side; the R suffix and isRear true move each floor into
            // bytes 16 to 31.
            for (Int32 colIndex = 0; colIndex < 16; colIndex++)
            {
                // Along the columns
                for (Int32 rowIndex = 0; rowIndex < 8; rowIndex++)
                {
                    // Create a checkbox with the floor number as text
                    CheckBox landingMatrixCheckBox = new CheckBox();
                    // Rear tags end in R, such as 10R, which CheckBox_Click routes to the rear
                    // half of the array.
                    landingMatrixCheckBox.Tag = (((colIndex * 8) + rowIndex + 1).ToString(CultureInfo.InvariantCulture) + "R");
                    landingMatrixCheckBox.Content = ((colIndex * 8) + rowIndex + 1).ToString(CultureInfo.InvariantCulture) + "R";

                    // Set the rows and column attached properties of the checkbox
                    Grid.SetColumn(landingMatrixCheckBox, rowIndex);
                    Grid.SetRow(landingMatrixCheckBox, colIndex);

                    landingMatrixCheckBox.Click += new RoutedEventHandler(CheckBox_Click);

                    // Set the checkbox from the landing matrix value
                    Boolean landingMatrixValue = GetLandingMatrix((colIndex * 8) + rowIndex + 1, true);
                    landingMatrixCheckBox.IsChecked = landingMatrixValue;

                    // Add the checkbox to the grid
                    gridRear.Children.Add(landingMatrixCheckBox);
                }
            }

        }

        /// <summary>
        /// Click fires after the box has toggled, so IsChecked is already the new state: an
        /// unchecked box sets the floor's bit and a checked box clears it. This keeps a checked box
        /// equal to a 0 bit, matching how GetLandingMatrix reads it.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox landingMatrixCheckBox = sender as CheckBox;
            if (landingMatrixCheckBox != null)
            {
                // For tag 10R, Replace leaves 10, and the bit touched is bit 1 of byte 17.
                String checkBoxTag = landingMatrixCheckBox.Tag.ToString();

                // A null IsChecked converts to false, so it is treated like unchecked and sets the
                // bit.
                if (!Convert.ToBoolean(landingMatrixCheckBox.IsChecked, CultureInfo.InvariantCulture))
                {
                    if (checkBoxTag.Contains('F'))
                    {
                        SetLandingMatrix(Convert.ToInt32(checkBoxTag.Replace("F", ""), CultureInfo.InvariantCulture), false);
                    }
                    else if (checkBoxTag.Contains('R'))
                    {
                        SetLandingMatrix(Convert.ToInt32(checkBoxTag.Replace("R", ""), CultureInfo.InvariantCulture), true);
                    }
                }
                else
                {
                    if (checkBoxTag.Contains('F'))
                    {
                        ResetLandingMatrix(Convert.ToInt32(checkBoxTag.Replace("F", ""), CultureInfo.InvariantCulture), false);
                    }
                    else if (checkBoxTag.Contains('R'))
                    {
                        ResetLandingMatrix(Convert.ToInt32(checkBoxTag.Replace("R", ""), CultureInfo.InvariantCulture), true);
                    }
                }
                // Assigns the whole array to the data object after every click, so the data object
                // carries the edited matrix even if SaveReceiver is never called.
                _defaultLandingMatrixLite.LandingMatrixValues = _landingMatrix;
            }
        }

        /// <summary>
        /// Gets the landing matrix.
        /// </summary>
        /// <param name="floorNumber">The floor number.</param>
        /// <param name="isRear">if set to <c>true</c> [is rear].</param>
        /// <returns></returns>
        private Boolean GetLandingMatrix(Int32 floorNumber, Boolean isRear)
        {
            // Inverts the stored bit, returning true when the bit is 0. The byte index is (floor -
            // 1, plus 128 for rear) / 8 and the bit is (floor - 1) % 8; for front floor 10 that is
            // byte 1, mask 0x02. The rear offset of 128 is a multiple of 8, so the bit position
            // needs no offset.
            return !Convert.ToBoolean(_landingMatrix[((floorNumber - 1) + (isRear ? 128 : 0)) / 8] & (Byte)(1 << ((floorNumber - 1) % 8)));
        }

        /// <summary>
        /// Sets the landing matrix.
        /// </summary>
        /// <param name="floorNumber">The floor number.</param>
        /// <param name="isRear">if set to <c>true</c> [is rear].</param>
        private void SetLandingMatrix(Int32 floorNumber, Boolean isRear)
        {
            // ORs the floor's mask into its byte, setting that bit and leaving the other seven
            // floors in the byte unchanged; front floor 1 sets bit 0 of byte 0.
            _landingMatrix[((floorNumber - 1) + (isRear ? 128 : 0)) / 8] |= (Byte)(1 << ((floorNumber - 1) % 8));
        }

        /// <summary>
        /// Resets the landing matrix.
        /// </summary>
        /// <param name="floorNumber">The floor number.</param>
        /// <param name="isRear">if set to <c>true</c> [is rear].</param>
        private void ResetLandingMatrix(Int32 floorNumber, Boolean isRear)
        {
            // Clears the floor's bit with the inverted mask; front floor 8 ANDs byte 0 with 0x7F.
            _landingMatrix[((floorNumber - 1) + (isRear ? 128 : 0)) / 8] &= (Byte)~(1 << ((floorNumber - 1) % 8));
        }

        /// <summary>
        /// Sets the landing matrix values.
        /// </summary>
        private void SetLandingMatrixValues()
        {
            //If landing matrix values already exist.
            if (_defaultLandingMatrixLite.LandingMatrixValues != null)
            {
                // When the data object already carries values, the values of the object GetCoreDSO
                // returns for the same GUID take precedence. The data object's own values are used
                // only when that lookup yields no BelreRenESDefaultLandingMatrixLite.
                BelreRenESDefaultLandingMatrixLite originalLandingMatrix =
                        GuiStaticLibrary.GetCoreDSO("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESDefaultLandingMatrix",
                                _defaultLandingMatrixLite.GUID) as BelreRenESDefaultLandingMatrixLite;
                //If landing matrix is not new and there was some change in values
                if (originalLandingMatrix != null)
                {
                    _landingMatrix = (Byte[])originalLandingMatrix.LandingMatrixValues;
                }
                else
                {
                    _landingMatrix = (Byte[])_defaultLandingMatrixLite.LandingMatrixValues;
                }
            }
            else
            {
                // With no stored values, all 32 bytes are set to 255, so every bit is 1 and
                // GetLandingMatrix reports every box unchecked.
                for (Int32 i = 0; i < 32; i++)
                {
                    _landingMatrix[i] = 255; //All 1s (all floors front and rear)
                }
            }
        }
        /// <summary>
        /// Returns false and shows a message when the server already has an object of this type
        /// with _defaultLandingMatrixLite's name. The check runs once if dso is new and again for
        /// each Name entry in changedProps, so a new object with a changed name is queried twice.
        /// The name is read from the lite object, not from dso.
        /// </summary>
        private Boolean ValidateName(CoreDSO dso, String[] changedProps)
        {
            if (dso.State == ObjectState.New)
            {
                // Verify that this name doesn't already exist.
                Object[] args = { _defaultLandingMatrixLite.Name };
                var criteria1 = new CollectionCriteria();
                criteria1.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESDefaultLandingMatrixLite));
                // The ? placeholder is filled from Arguments; a page size of Int32.MaxValue on
                // page 1 returns all matches in one page, though only Count is used.
                criteria1.WhereClause = "Name = ?";
                criteria1.Arguments = args;
                criteria1.PageSize = Int32.MaxValue;
                criteria1.PageNumber = 1;
                criteria1.RemoteProxyOption = RemoteProxyOption.ServerOnly;
                // A result that is null or not an ObservableDSOCollection counts as no match, so
                // the name passes.
                var coll1 = ClientServerConnection.Instance.FindObservableCollection(criteria1, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                // If the collection has items in it, that means the name already exists.
                if ((coll1 != null) && (coll1.Count > 0))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKDLMAddin_ReceiverExistErrorMessage"),
                            ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                            MessageBoxButton.OK);
                    return false;
                }
            }

            foreach (String property in changedProps)
            {
                // Only a Name change triggers the check; for an existing object whose name is
                // unchanged, no query runs.
                if (property == "Name")
                {
                    // Verify that this name doesn't already exist.
                    Object[] args = { _defaultLandingMatrixLite.Name };
                    var criteria2 = new CollectionCriteria();
                    criteria2.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESDefaultLandingMatrixLite));
                    criteria2.WhereClause = "Name = ?";
                    criteria2.Arguments = args;
                    criteria2.PageSize = Int32.MaxValue;
                    criteria2.PageNumber = 1;
                    criteria2.RemoteProxyOption = RemoteProxyOption.ServerOnly;
                    var coll2 = ClientServerConnection.Instance.FindObservableCollection(criteria2, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                    // If the collection has items in it, that means the name already exists.
                    if ((coll2 != null) && (coll2.Count > 0))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKDLMAddin_ReceiverExistErrorMessage"),
                                    ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                                    MessageBoxButton.OK);
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Returns false when DataObject is no matrix or ValidateName rejects the name. The matrix is copied onto the
        /// data object before CopyTo, so that dso receives the current checkbox state.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            // Reads DataObject again rather than relying on the Loaded handler, so saving works
            // only when DataObject is a BelreRenESDefaultLandingMatrixLite; otherwise nothing is
            // copied.
            _defaultLandingMatrixLite = this.DataObject as BelreRenESDefaultLandingMatrixLite;
            if (_defaultLandingMatrixLite == null)
            {
                return false;
            }
            _defaultLandingMatrixLite.LandingMatrixValues = _landingMatrix;

            // The copy happens before validation, so dso already holds the edited values even when
            // the method then returns false.
            _defaultLandingMatrixLite.CopyTo(dso);

            // With a null dso the name check is skipped and the method returns true.
            if (dso != null)
            {
                // Validate the name
                if (!ValidateName(dso, dso.ChangedProperties))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This function is called when an add-in needs to publish events and methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Adds nothing to the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(IAppServices appServices, String uniqueInstance, DataSet optionalArgs)
        {
            // Adds nothing to the base initialization; the grids are built on Loaded instead.
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Runs once, because the handler removes itself: WPF can raise Loaded again when the
        /// control is re-added to a tree, and that would add a second set of 256 checkboxes to the
        /// grids.
        /// </summary>
        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            _defaultLandingMatrixLite = this.DataObject as BelreRenESDefaultLandingMatrixLite;
            // DataContext is the data object, so bindings in the markup resolve against it.
            this.DataContext = _defaultLandingMatrixLite;

            this.Loaded -= ReceiverGeneralEditor_Loaded;

            grpFront.Header = ManagedResources.FindResourceString("TKDLMAddin_GroupFrontHeader");
            grpRear.Header = ManagedResources.FindResourceString("TKDLMAddin_GroupRearHeader");
            this.CreateDataGrid();
        }

        /// <summary>
        /// Default false; the constructor overwrites it with its expanded argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
                                        DependencyProperty.Register("InitiallyExpanded", typeof(Boolean), typeof(DefaultLandingMatrix), new UIPropertyMetadata(false));
        public Boolean InitiallyExpanded
        {
            get
            {
                return (Boolean)GetValue(InitiallyExpandedProperty);
            }
            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
                DependencyProperty.Register("DisplayExpander", typeof(Boolean), typeof(DefaultLandingMatrix), new UIPropertyMetadata(true));
        public Boolean DisplayExpander
        {
            get
            {
                return (Boolean)GetValue(DisplayExpanderProperty);
            }
            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }

        /// <summary>
        /// The default header text is looked up once, when the static field is initialized, and is
        /// shared by every instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
                DependencyProperty.Register("HeaderTitle", typeof(object), typeof(DefaultLandingMatrix), new UIPropertyMetadata(ManagedResources.FindResourceString("TKDLMAddin_DefaultLandingMartix")));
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

        public static readonly DependencyProperty DataObjectProperty =
                    DependencyProperty.Register("DataObject", typeof(object), typeof(DefaultLandingMatrix));
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            // Only this setter raises PropertyChanged; a binding or a direct SetValue call writes
            // the dependency property without going through it, so no event is raised then.
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; the DataObject setter is its
        /// only caller here.
        /// </summary>
        public void OnPropertyChanged(String property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
