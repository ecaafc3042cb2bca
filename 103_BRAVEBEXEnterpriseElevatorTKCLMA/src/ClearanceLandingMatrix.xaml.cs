/*
 * Shows a clearance landing matrix as two 16-by-8 grids of checkboxes, one for front and one for
 * rear landings numbered 1 to 128, and keeps their state in a 32-byte bit array. When the control
 * loads, it takes its lite object from DataObject and fills the array from one of three sources:
 * the server copy of that object, the lite itself, or all bits set. It then builds the checkboxes
 * from that array. Each click flips one bit. SaveReceiver later writes the array back into the
 * lite, copies it into the core object and rejects a name that is already in use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.TK.CLMAddin
{
    /// <summary>
    /// Interaction logic for ClearanceLandingMatrix.xaml
    /// </summary>
    public partial class ClearanceLandingMatrix : UserControlBase, INotifyPropertyChanged
    {
        #region Public Properties

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(ClearanceLandingMatrix), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ClearanceLandingMatrix), new UIPropertyMetadata(true));
        /// <summary>
        /// The default title is looked up once, when the static field is initialized, so every
        /// instance shares that resolved text as its default.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(ClearanceLandingMatrix), new UIPropertyMetadata(ManagedResources.FindResourceString("TKCLMAddin_Landingmatrix")));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(ClearanceLandingMatrix));

        public bool InitiallyExpanded
        {
            get => (bool)GetValue(InitiallyExpandedProperty);
            set => SetValue(InitiallyExpandedProperty, value);
        }

        public bool DisplayExpander
        {
            get => (bool)GetValue(DisplayExpanderProperty);
            set => SetValue(DisplayExpanderProperty, value);
        }


        public object HeaderTitle
        {
            get => GetValue(HeaderTitleProperty);
            set => SetValue(HeaderTitleProperty, value);
        }

        public object DataObject
        {
            get => GetValue(DataObjectProperty);
            // Only assignments through this setter raise PropertyChanged; a binding or a direct
            // SetValue on DataObjectProperty bypasses it.
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Lite being edited; the Loaded handler replaces it with DataObject, and SaveReceiver
        /// replaces it again.
        /// </summary>
        private BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite _defaultLandingMatrixLite;
        /// <summary>
        /// 256 bits, one per landing with the lowest bit first: bytes 0-15 hold front landings
        /// 1-128 and bytes 16-31 hold rear landings 1-128. A set bit means the checkbox is
        /// unchecked.
        /// </summary>
        private byte[] _landingMatrix = new byte[32];

        #endregion

        #region Constructor

        /// <summary>
        /// The lite passed here is kept only until the Loaded handler replaces it with DataObject,
        /// and the grids are not built before then.
        /// </summary>
        public ClearanceLandingMatrix(bool expanded, BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite clearancelandingMatrixLite)
        {
            InitializeComponent();
            _defaultLandingMatrixLite = clearancelandingMatrixLite;
            Loaded += ReceiverGeneralEditor_Loaded;
            InitiallyExpanded = expanded;
        }
        
        #endregion

        /// <summary>
        /// Loads the array first because each checkbox takes its initial state from it. The landing
        /// number is i*8+j+1, so row 2, column 3 gives landing 20, tagged and labelled "20F" in the
        /// front grid or "20R" in the rear grid.
        /// </summary>
        private void CreateDataGrid()
        {
            SetLandingMatrixValues();
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    CheckBox checkBox = new CheckBox();
                    // The tag suffix is what CheckBox_Click uses to tell front from rear.
                    checkBox.Tag = ((i * 8) + j + 1).ToString(CultureInfo.InvariantCulture) + "F";
                    checkBox.Content = ((i * 8) + j + 1).ToString(CultureInfo.InvariantCulture) + "F";
                    Grid.SetColumn(checkBox, j);
                    Grid.SetRow(checkBox, i);
                    checkBox.Click += CheckBox_Click;
                    var val = GetLandingMatrix((i * 8) + j + 1, false);
                    checkBox.IsChecked = val;
                    grid.Children.Add(checkBox);

                }
            }
            // Same layout as the front grid, placed in gridRear and read from the rear half of the
            // array.
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    CheckBox checkBoxRear = new CheckBox();
                    checkBoxRear.Tag = ((i * 8) + j + 1).ToString(CultureInfo.InvariantCulture) + "R";
                    checkBoxRear.Content = ((i * 8) + j + 1).ToString(CultureInfo.InvariantCulture) + "R";
                    Grid.SetColumn(checkBoxRear, j);
                    Grid.SetRow(checkBoxRear, i);
                    checkBoxRear.Click += CheckBox_Click;
                    var val = GetLandingMatrix((i * 8) + j + 1, true);
                    checkBoxRear.IsChecked = val;
                    gridRear.Children.Add(checkBoxRear);
                }

            }
        }

       

        /// <summary>
        /// Runs after WPF has already toggled IsChecked, so a box that is now unchecked sets the
        /// landing's bit and a checked box clears it. The number comes from stripping the suffix
        /// off the tag, so "20R" becomes landing 20 on the rear side.
        /// </summary>
        private void CheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var isChecked = sender as CheckBox;
              if (isChecked != null)
                {
                string isFloor = isChecked.Tag.ToString();
                if (!Convert.ToBoolean(isChecked.IsChecked,CultureInfo.InvariantCulture))
                {
                    // Tags hold only digits and one suffix letter, so at most one of the two
                    // branches applies.
                    if (isFloor.Contains('F'))
                    {
                        SetLandingMatrix(Convert.ToInt32(isFloor.Replace("F", ""), CultureInfo.InvariantCulture), false);
                    }
                    else if (isFloor.Contains('R'))
                    {
                        SetLandingMatrix(Convert.ToInt32(isFloor.Replace("R", ""), CultureInfo.InvariantCulture), true);
                    }
                }
                else
                {
                    if (isFloor.Contains('F'))
                    {
                        ResetLandingMatrix(Convert.ToInt32(isFloor.Replace("F", ""), CultureInfo.InvariantCulture), false);
                    }
                    else if (isFloor.Contains('R'))
                    {
                        ResetLandingMatrix(Convert.ToInt32(isFloor.Replace("R", ""), CultureInfo.InvariantCulture), true);
                    }
                }
                
              }
            }

        /// <summary>
        /// Returns true when the bit is clear. Example: rear landing 10 reads byte (9+128)/8 = 17
        /// with mask 1 &lt;&lt; (9%8) = 2. Landing numbers outside 1 to 128 index outside the array
        /// or into the wrong half.
        /// </summary>
        private bool GetLandingMatrix(int floorNumber,bool isRear)
        {
            return !Convert.ToBoolean(_landingMatrix[(floorNumber - 1 + (isRear ? 128 : 0)) / 8] & (1 << ((floorNumber - 1) % 8)));
        }

        private void SetLandingMatrix(int floorNumber, bool isRear)
        {
            // Same byte and mask as GetLandingMatrix; OR-ing sets only this landing's bit and
            // leaves the other seven landings in the byte unchanged.
            _landingMatrix[(floorNumber - 1 + (isRear ? 128 : 0)) / 8] |= (byte)(1 << ((floorNumber - 1) % 8));
        }
        private void ResetLandingMatrix(int floorNumber, bool isRear)
        {
            // AND-ing with the inverted mask clears only this landing's bit.
            _landingMatrix[(floorNumber - 1 + (isRear ? 128 : 0)) / 8] &= (byte)~(1 << ((floorNumber - 1) % 8));
        }

        /// <summary>
        /// Must run after the Loaded handler has set _defaultLandingMatrixLite. When the lite has
        /// values, the copy fetched by GUID is preferred over the lite's own. Either array then
        /// replaces the field, so later clicks change that array, and it must be at least 32 bytes
        /// long for the grid to read it.
        /// </summary>
        private void SetLandingMatrixValues()
        {
            if (_defaultLandingMatrixLite.LandingMatrixValues != null)
            {
                var clearanceLandingMatrix = GuiStaticLibrary.GetCoreDSO("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESClearanceLandingMatrix", _defaultLandingMatrixLite.GUID) as BelreRenESClearanceLandingMatrixLite;
                if (clearanceLandingMatrix != null)
                {
                    _landingMatrix = (byte[])clearanceLandingMatrix.LandingMatrixValues;
                }
                else
                {
                    _landingMatrix = (byte[])_defaultLandingMatrixLite.LandingMatrixValues;
                }
            }
            else
            {
                // Without stored values every bit is set, so all 256 checkboxes start unchecked.
                for (int i = 0; i < 32; i++)
                {
                    _landingMatrix[i] = 255;
                }
            }
        }

        /// <summary>
        /// Returns false and shows a message when a stored object of this type already has the
        /// lite's name. The query runs for a new object and again whenever Name is among the
        /// changed properties, so a new object with a changed name is queried twice. An existing
        /// object whose name did not change skips the query.
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            if (dso.State == ObjectState.New)
            {

                object[] args = { _defaultLandingMatrixLite.Name };
                // PageSize Int32.MaxValue with page 1 returns every match in one page, and any
                // non-empty result counts as a clash.
                var collectionCriteria = new CollectionCriteria
                {
                    TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESClearanceLandingMatrixLite)),
                    WhereClause = "Name = ?",
                    Arguments = args,
                    PageSize = Int32.MaxValue,
                    PageNumber = 1,
                    RemoteProxyOption = RemoteProxyOption.Reconnect
                };
                var collection = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (collection != null && collection.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKCLMAddin_ReceiverExistErrorMessage"),
                                 ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                                 MessageBoxButton.OK);
                    return false;
                }

            }

            foreach (var prop in changedProps)
            {
                if (prop == "Name")
                {

                    object[] args = { _defaultLandingMatrixLite.Name };
                    var collectionCriteria = new CollectionCriteria
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenESClearanceLandingMatrixLite)),
                        WhereClause = "Name = ?",
                        Arguments = args,
                        PageSize = Int32.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = RemoteProxyOption.Reconnect
                    };
                    var collection = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    if (collection != null && collection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKCLMAddin_ReceiverExistErrorMessage"),
                                     ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                                     MessageBoxButton.OK);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns false when DataObject is not a lite of this type or when the name check fails.
        /// The matrix is stored on the lite before CopyTo, so the core object receives the current
        /// checkbox state, and ValidateName then reads its ChangedProperties. A null dso skips the
        /// name check and still returns true.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            _defaultLandingMatrixLite = DataObject as BelreRenESClearanceLandingMatrixLite;
            if (_defaultLandingMatrixLite == null)
            {
                return false;
            }
            _defaultLandingMatrixLite.LandingMatrixValues = _landingMatrix;
            _defaultLandingMatrixLite.CopyTo(dso);
            if (dso != null && !ValidateName(dso, dso.ChangedProperties))
                return false;
            return true;
        }

        public static void SaveDone()
        {
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
#pragma warning disable CS0618
            base.Shutdown();
#pragma warning restore CS0618
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
#pragma warning disable CS0618
            base.Initialize(appServices, uniqueInstance, optionalArgs);
#pragma warning restore CS0618
        }

        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // DataObject is read here, after construction, and also becomes the binding source for
            // the XAML.
            _defaultLandingMatrixLite = DataObject as BelreRenESClearanceLandingMatrixLite;
            DataContext = _defaultLandingMatrixLite;
            // Unsubscribing keeps the checkboxes from being added a second time if the control is
            // loaded again.
            Loaded -= ReceiverGeneralEditor_Loaded;
            grpRear.Header = ManagedResources.FindResourceString("TKCLMAddin_RareHeader");
            grpFront.Header = ManagedResources.FindResourceString("TKCLMAddin_FrontHeader");
            CreateDataGrid();
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        #endregion
    }
}
