/*
 * Edits a clearance landing matrix object in a WPF control: the object arrives through DataObject,
 * becomes the DataContext on load, and its matrix is shown as two checkbox grids, front and rear,
 * for floors 1 to 255. The matrix lives in a byte array with one byte per floor: bit 0 marks the
 * front landing and bit 1 the rear. Loading fills that array from the stored object, preferring
 * the copy fetched by GUID, and then builds the checkboxes from it. Each click sets or clears one
 * bit. SaveReceiver writes the array back onto the data object and then runs the name check, while
 * Validate also requires a clearance to be chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TORLEVO.Enterprise.Client.Core.Objects;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.CopClearanceAddin
{
    /// <remarks>
    /// Interaction logic for CopDetails.xaml
    /// </remarks>
    public partial class CopDetails : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false. The constructor sets it from its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(CopDetails),
                new UIPropertyMetadata(false));

        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(CopDetails),
                new UIPropertyMetadata(true));

        /// <summary>
        /// The default title is a resource string, looked up once when the property is registered.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(CopDetails),
                new UIPropertyMetadata(ManagedResources.FindResourceString("CopClmSystemAddin_Details")));

        /// <summary>
        /// Holds DataObject cast to the lite type, and is null when DataObject is some other type.
        /// It is set on load and again in SaveReceiver.
        /// </summary>
        private ClearanceLandingMatrixLite _clearanceLandingMatrixLite;

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(CopDetails));

        /// <summary>
        /// Index floorNumber - 1 holds one floor's bits. For example, floor 3 with both front and
        /// rear checked gives _landingMatrix[2] == 3.
        /// </summary>
        private byte[] _landingMatrix = new byte[255];

        public CopDetails(bool expanded)
        {
            InitializeComponent();

            // The handler removes itself, so the grids are built only on the first load.
            Loaded += ReceiverGeneralEditor_Loaded;
            InitiallyExpanded = expanded;
        }

        private bool ValidateClearance()
        {
            // An index of 0 means no clearance, which is the value RemoveClearance writes. If the
            // data object is null, this line throws, and Validate turns that into false.
            if (_clearanceLandingMatrixLite.ClearanceIndex > 0) return true;
            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DopClmAddin_ClearanceEmpty"),
                        ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
            return false;
        }

        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                // A new object is always checked against the server. An existing one is checked
                // only in the loop below, when Name is among its changed properties.
                if (dso.State == ObjectState.New)
                {
                    object[] args = { _clearanceLandingMatrixLite.Name };

                    // Asks the server for every stored object of this DSO type with exactly this
                    // name. The maximum page size makes page 1 hold all matches.
                    CollectionCriteria criteria = new CollectionCriteria
                    {
                        TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ClearanceLandingMatrixLite)),
                        WhereClause = "Name = ?",
                        Arguments = args,
                        PageSize = Int32.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = RemoteProxyOption.Remote
                    };
                    var coll = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    // Even one match rejects the name and shows a message. A null result counts as
                    // no match.
                    if (coll != null && coll.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("COPCLM_Name"),
                            ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }

                foreach (string changedProp in changedProps)
                {
                    if (changedProp == "Name")
                    {
                        object[] args = { _clearanceLandingMatrixLite.Name };

                        CollectionCriteria criteria = new CollectionCriteria
                        {
                            TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ClearanceLandingMatrixLite)),
                            WhereClause = "Name = ?",
                            Arguments = args,
                            PageSize = Int32.MaxValue,
                            PageNumber = 1,
                            RemoteProxyOption = RemoteProxyOption.Remote
                        };

                        var coll = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        if (coll != null && coll.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("COPCLM_Name"),
                                ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
                string.Format(CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", ex.Message);
                // Any exception while querying makes the name invalid. The formatted text is built
                // and then discarded.
                return false;
            }
        }

        /// <summary>
        /// Turns a "high:low" string into a 16-bit value. The parts are stored in reverse order and
        /// read with the machine's byte order. For "1:2" on a little-endian machine, intArr is {2,
        /// 1} and the result is 258. Fewer than two parts, or a part outside 0 to 255, throws.
        /// </summary>
        private short SetKioskID(string kioskId)
        {
            var kioskArr = kioskId.Split(':');

            var intArr = new byte[2];
            for (var i = 0; i < 2; i++)
            {
                intArr[i] = byte.Parse(kioskArr[1 - i]);
            }

            return BitConverter.ToInt16(intArr, 0);
        }

        /// <summary>
        /// The clearance is checked first. The name is checked only when a DSO is given.
        /// </summary>
        public bool Validate(CoreDSO dso)
        {
            try
            {
                if (!ValidateClearance())
                {
                    return false;
                }

                if (dso != null && !ValidateName(dso, dso.ChangedProperties))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
                string.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}",
                    ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Takes the current DataObject again and assigns the control's matrix array to it, so the
        /// edits made through the checkboxes are carried into the save. It then runs the name check
        /// but not the clearance check.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                _clearanceLandingMatrixLite = DataObject as ClearanceLandingMatrixLite;
                if (_clearanceLandingMatrixLite != null)
                {
                    _clearanceLandingMatrixLite.LandingMatrixValues = _landingMatrix;
                }

                if (dso != null && !ValidateName(dso, dso.ChangedProperties))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
                string.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}",
                        ex.Message);
                return false;
            }
        }

        public void SaveDone()
        {
        }

        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // If the typed text holds any non-digit, the whole input is rejected. For example,
            // "1a" is blocked entirely and "12" passes. The loop only tests whether such a
            // character exists.
            var enteredChars = e.Text.Where(c => !(char.IsDigit(c)));
            foreach (var unused in enteredChars)
            {
                e.Handled = true;
                break;
            }
        }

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

        void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // This must run before CreateDataGrid, because SetLandingMatrixValues reads this field
            // to load the stored matrix.
            _clearanceLandingMatrixLite = DataObject as ClearanceLandingMatrixLite;

            DataContext = _clearanceLandingMatrixLite;
            Loaded -= ReceiverGeneralEditor_Loaded;

            CreateDataGrid();
        }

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
        /// The setter also raises PropertyChanged. A WPF binding writes through SetValue directly,
        /// which skips this wrapper and so skips that event.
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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        private void AddClearance(object sender, RoutedEventArgs e)
        {

            // Lets the user pick exactly one clearance object.
            ObjectSelectorWindow objWindow = new ObjectSelectorWindow(new[] { typeof(ClearanceBaseLite) },
                true)
            {
                ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single
            };
            if (objWindow.ShowDialog().GetValueOrDefault() && objWindow.SelectedObjectList.Count > 0)
            {
                CoreDSO selectedObj = objWindow.SelectedObjectList[0] as CoreDSO;
                if (selectedObj != null && _clearanceLandingMatrixLite!=null)
                {
                    // If ObjectID does not parse, tmpID stays 0, which ValidateClearance treats as
                    // no clearance chosen.
                    int.TryParse(selectedObj["ObjectID"].ToString(), out int tmpID);
                    _clearanceLandingMatrixLite.ClearanceIndex = tmpID;
                }
            }
        }

        /// <summary>
        /// Loads the matrix first, then lays out 10 columns by 26 rows in each grid. Floors are
        /// numbered down the columns: column 0 holds floors 1 to 26, and column j, row i holds
        /// floor j*26+i+1.
        /// </summary>
        private void CreateDataGrid()
        {
            SetLandingMatrixValues();

            try
            {
                //front matrix
                for (var j = 0; j < 10; j++)
                    for (var i = 0; i < 26; i++)
                    {
                        // The 260 slots would run past the 255 floors the array holds. Column 9,
                        // row 20 is floor 255. Row 21 would be floor 256 and is skipped, along
                        // with the rows after it.
                        if (j * 26 + i + 1 >= 256) continue;

                        var chkBox = new CheckBox();
                        // The tag is the floor number plus "F". CheckBox_Click strips the letter
                        // to recover the number.
                        chkBox.Tag = (j * 26 + i + 1) + "F";
                        chkBox.Content = (j * 26 + i + 1) + "F"; ;
                        Grid.SetColumn(chkBox, j);
                        Grid.SetRow(chkBox, i);
                        chkBox.Click += new RoutedEventHandler(CheckBox_Click);
                        // The front state comes from bit 0 of the floor's byte.
                        bool isChecked = GetLandingMatrix(j * 26 + i + 1, false);
                        chkBox.IsChecked = isChecked;
                        gridClm.Children.Add(chkBox);
                    }

                //rear matrix
                for (var j = 0; j < 10; j++)
                    for (var i = 0; i < 26; i++)
                    {
                        if (j * 26 + i + 1 >= 256) continue;

                        var chkBox = new CheckBox();
                        chkBox.Tag = (j * 26 + i + 1) + "R";
                        chkBox.Content = (j * 26 + i + 1) + "R"; ;
                        Grid.SetColumn(chkBox, j);
                        Grid.SetRow(chkBox, i);
                        chkBox.Click += new RoutedEventHandler(CheckBox_Click);
                        // The rear state comes from bit 1.
                        bool isChecked = GetLandingMatrix(j * 26 + i + 1, true);
                        chkBox.IsChecked = isChecked;
                        gridRear.Children.Add(chkBox);
                    }

            }
            catch (Exception ex)
            {
                // Any exception is swallowed, so the grids may be left partly filled.
                string.Format(CultureInfo.InvariantCulture, "Exception:  CreateDataGrid().  Exception Details: {0}",
                    ex.Message);
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = (sender as CheckBox);
            if (chkBox == null) return;

            string tag = chkBox.Tag.ToString();
            // A null IsChecked converts to false and is treated as unchecked, clearing the bit.
            if (Convert.ToBoolean(chkBox.IsChecked))
            {
                // Tags carry only one letter, so at most one branch runs per click.
                if (tag.Contains('F'))//front
                {
                    SetLandingMatrix(Convert.ToInt32(tag.Replace("F", "")), false);
                }
                else if (tag.Contains('R'))//rear
                {
                    SetLandingMatrix(Convert.ToInt32(tag.Replace("R", "")), true);
                }
            }
            else
            {
                if (tag.Contains('F'))//front
                {
                    ResetLandingMatrix(Convert.ToInt32(tag.Replace("F", "")), false);
                }
                else if (tag.Contains('R'))//rear
                {
                    ResetLandingMatrix(Convert.ToInt32(tag.Replace("R", "")), true);
                }
            }
        }

        private void SetLandingMatrix(int floorNumber, bool isRear)
        {
            // ORs in the mask 1 for front or 2 for rear. For floor 5 rear, byte 4 changes from 1
            // to 3.
            _landingMatrix[floorNumber - 1] = (byte)(_landingMatrix[floorNumber - 1] | (1 << (isRear ? 1 : 0)));
        }

        private void ResetLandingMatrix(int floorNumber, bool isRear)
        {
            // ANDs with the complement of the mask, so the other landing's bit is kept. For floor
            // 5 rear, byte 4 goes from 3 back to 1.
            _landingMatrix[floorNumber - 1] = (byte)(_landingMatrix[floorNumber - 1] & ~(1 << (isRear ? 1 : 0)));
        }

        private bool GetLandingMatrix(int floorNumber, bool isRear)
        {
            // True when the front or rear bit is set for the given floor.
            return ((_landingMatrix[floorNumber - 1]) & (1 << (isRear ? 1 : 0))) != 0;
        }

        private void SetLandingMatrixValues()
        {
            // Without a data object the matrix is left as it was.
            if (_clearanceLandingMatrixLite == null) return;

            try
            {

                // Null stored values mean no matrix yet, and the else branch clears every floor.
                if (_clearanceLandingMatrixLite.LandingMatrixValues != null)
                {
                    // The stored object is preferred when it exists and holds values. Otherwise the
                    // values already on the data object are used.
                    var obj = GuiStaticLibrary.GetCoreDSO("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESClearanceLandingMatrix", _clearanceLandingMatrixLite.GUID)
                        as ClearanceLandingMatrixLite;
                    if (obj != null && obj.LandingMatrixValues != null)
                    {
                        // The field now refers to the loaded array itself, so clicks change that
                        // array in place.
                        _landingMatrix = (byte[])obj.LandingMatrixValues;
                    }
                    else
                    {
                        _landingMatrix = (byte[])_clearanceLandingMatrixLite.LandingMatrixValues;
                    }
                    // A shorter array is padded with zeros to 255, so every floor index from 0 to
                    // 254 stays valid. Longer arrays are kept as they are.
                    if (_landingMatrix.Length < 255) Array.Resize(ref _landingMatrix, 255);
                }
                else
                {
                    // Writes zeros into the current array, erasing any bits left from earlier.
                    for (var i = 0; i < 255; ++i)
                    {
                        _landingMatrix[i] = 0;
                    }
                }
            }
            catch (DataServiceException dae)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}",
                    dae.Message);
                // Data service errors propagate to the caller.
                throw dae;
            }
        }

        /// <summary>
        /// Sets the index to 0, which counts as no clearance. Validate then fails until
        /// AddClearance picks a new one.
        /// </summary>
        private void RemoveClearance(object sender, RoutedEventArgs e)
        {
            _clearanceLandingMatrixLite.ClearanceIndex = 0;
        }
    }
}
