/*
 * Backs a WPF page that edits one elevator kiosk object: the Loaded handler takes the object from
 * DataObject, binds it, fills three index text boxes and a side combo, and unpacks the stored
 * packed index into them. Door and default landing matrix links are picked through selector
 * dialogs and kept as object IDs, with 0 meaning none. A host calls ValidateDetails, which packs
 * the four index parts into KioskIndex and runs index, door, side and name checks against the
 * server, before SaveDetails copies the object into a data service object. Every failed check
 * shows a resource message box and returns false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Data;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.Core;
using JALBERIO.Unified.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System.Collections.Generic;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    /// <summary>
    /// Interaction logic for KioskGeneralPage.xaml
    /// </summary>

    public partial class KioskGeneralPage : UserControlBase, INotifyPropertyChanged
    {
        #region fields

        /// <summary>
        /// Backing store for TKKioskLite; the Loaded handler replaces it with whatever DataObject
        /// holds, so a value set through TKKioskLite before loading is overwritten.
        /// </summary>
        BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite _belreRenKiosk;
        /// <summary>
        /// Defaults to true; the constructor also sets it to true explicitly.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(KioskGeneralPage), new UIPropertyMetadata(true));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(KioskGeneralPage));
        /// <summary>
        /// The default header text is looked up once, when the static field is initialized, so it
        /// does not follow later resource changes.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(KioskGeneralPage), new UIPropertyMetadata(ManagedResources.FindResourceString("TKKioskAddin_Details")));
       
        #endregion fields

        #region constructors
        public KioskGeneralPage()
        {
            this.InitializeComponent();
            this.InitiallyExpanded = true;
            // Setup waits for Loaded because DataObject is usually assigned after construction;
            // WPF may raise Loaded again each time the page is reattached to the tree, and every
            // run repeats the setup.
            Loaded += KioskGeneralPage_Loaded;

        }
        #endregion constructors
        #region properties
        public BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite TKKioskLite
        {
            get
            {
                return _belreRenKiosk;
            }
            set
            {
                _belreRenKiosk = value;
            }
        }

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Reads DataObject only here, so DataObject must be set before the page loads; a later
        /// assignment raises PropertyChanged but does not rebind the page.
        /// </summary>
        private void KioskGeneralPage_Loaded(object sender, RoutedEventArgs e)
        {
            _belreRenKiosk = this.DataObject as BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite;

            // If DataObject is not a kiosk lite object, binding and the index boxes are skipped,
            // but the combo items and labels are still filled.
            if (_belreRenKiosk != null)
            {
                _belreRenKiosk.Enabled = true;
                // Makes the kiosk object the binding source for the XAML fields.
                DataContext = _belreRenKiosk;
                // These first two boxes start from the group and landing properties, but
                // SetKioskId below overwrites them with the bytes of the stored index when the
                // stored object can be found.
                txtKioskID1.Text = _belreRenKiosk.ElevatorGroupID.
                                            ToString(System.Globalization.CultureInfo.InvariantCulture);
                txtKioskID2.Text = _belreRenKiosk.LandingIndex.
                                            ToString(System.Globalization.CultureInfo.InvariantCulture);

                // Index number and side can be edited only in the Normal state; ValidateKioskIndex
                // also runs its uniqueness query only in that state.
                if (_belreRenKiosk.State != ObjectState.Normal)
                {
                    txtKioskID3.IsEnabled = false;
                    itemCombo.IsEnabled = false;
                }
            }
			// The items must be in place before SetKioskId runs, so that its SelectedItem
			// assignment can match one of them.
			itemCombo.ItemsSource = Enum.GetValues(typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.SIDE));

            ElevatorSystem.Content = ManagedResources.FindResourceString("TKKioskAddin_ElevatorSystem");
            LandingName.Content = ManagedResources.FindResourceString("TKKioskAddin_LandingName");
            KioskID.Content = ManagedResources.FindResourceString("TKKioskAddin_KioskID");
            DoorName.Content = ManagedResources.FindResourceString("TKKioskAddin_DoorName");
            DefaultlandingMatrix.Content = ManagedResources.FindResourceString("TKKioskAddin_DefaultlandingMatrix");

            SetKioskId();
        }

        public object DataObject
        {
            get
            {
                return this.GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // Notifies listeners directly because the dependency property is registered
                // without a change callback.
                OnPropertyChanged("DataObject");
            }
        }

        private void OnPropertyChanged(string p)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(p));
            }
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        public override void PublishEventsAndMethods()
        {
        }

        public object HeaderTitle
        {
            get
            {
                return this.GetValue(HeaderTitleProperty);
            }
            set
            {
                SetValue(HeaderTitleProperty, value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion properties

        #region internal methods
        /// <summary>
        /// Copies the current object state into dso and always returns true, so it should follow a
        /// successful ValidateDetails, which writes the packed KioskIndex into the object.
        /// </summary>
        internal bool SaveDetails(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso)
        {
            this.TKKioskLite.CopyTo(dso);
            return true;
        }

        /// <summary>
        /// Checks run in a fixed order (index, door, side, name) and stop at the first failure, so
        /// at most one message box is shown per call.
        /// </summary>
        internal bool ValidateDetails(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso)
        {
            // KioskIndex is only repacked when both the index number and the side are filled;
            // otherwise the earlier value stays, and an empty index box then fails in
            // ValidateKioskIndex.
            if(! string.IsNullOrEmpty(txtKioskID3.Text) && !string.IsNullOrEmpty(itemCombo.Text))
            {
                // Builds a "group:landing:index:side" string; for example "1:2:3:" plus the front
                // side code is packed by the static SetKioskId into one int.
                TKKioskLite.KioskIndex = SetKioskId(string.Format("{0}:{1}:{2}:{3}", 
                                            txtKioskID1.Text, 
                                            txtKioskID2.Text, txtKioskID3.Text, 
                                            SetKioskSide(itemCombo.Text).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }

            if(! ValidateKioskIndex())
            {
                return false;
            }

           if(! ValidateDoor())
            {
                return false;
            }

           if(! ValidateSide())
            {
                return false;
            }

            // Name uniqueness is checked only when a data service object is supplied.
            if(dso != null)
            {
                if(!ValidateName(dso,dso.ChangedProperties))
                {
                    return false;
                }
            }
            return true;
        }

        private bool ValidateKioskIndex()
        {
            // An empty index box fails and shows the same message resource as a duplicate index.
            if (!string.IsNullOrEmpty(txtKioskID3.Text))
            {
                // Accepts whole numbers 1 through 30 with no leading zero or sign; "0", "05" and
                // "31" are rejected.
                if(! System.Text.RegularExpressions.Regex.IsMatch(txtKioskID3.Text, "^([1-9]|1[0-9]|2[0-9]|3[0-0])$"))
                {
                    GuiStaticLibrary.DisplayMessageBox(
                        ManagedResources.FindResourceString("TKKioskAddin_KioskIndexValidate")
                        , ManagedResources.FindResourceString("LORMETROSystemAddin_Label"),
                        MessageBoxButton.OK);
                    return false;
                }

                // The query excludes no object ID, so any stored kiosk with the same packed index,
                // including this one, counts as a duplicate.
                if (TKKioskLite.State == ObjectState.Normal)
                {
                    {

                        CollectionCriteria criteria = new CollectionCriteria();
                        criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite));
                        criteria.WhereClause = "KioskIndex = ?";
                        criteria.Arguments = new object[] { TKKioskLite.KioskIndex };
                        // PageSize int.MaxValue with page 1 fetches every match in one page; only
                        // the count is used.
                        criteria.PageSize = int.MaxValue;
                        criteria.PageNumber = 1;
                        criteria.RemoteProxyOption = RemoteProxyOption.GetLiteObject;
                        ObservableDSOCollection collection =
                            ClientServerConnection.Instance.FindObservableCollection(criteria, false, System.Globalization.CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                        // A null result is treated as no match, so the index passes.
                        if (collection != null)
                        {
                            if (collection.Count > 0)
                            {
                                GuiStaticLibrary.DisplayMessageBox(
                                    ManagedResources.FindResourceString("TKKioskAddin_KioskNotUnique")
                                    , ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            else
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKKioskAddin_KioskNotUnique"),
                                       ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                return false;
            }
        }

        private bool ValidateDoor()
        {
           // DoorID 0 (set by RemoveDoorName) or less means no door, and the check is skipped.
           if(TKKioskLite.DoorID > 0)
            {
                // Check Door Unique Or Not
                LanneDex.CrossFire.Common.Core.CollectionCriteria criteria = new LanneDex.CrossFire.Common.Core.CollectionCriteria();
                criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite));
                // Excludes this kiosk's own ObjectID so re-saving an object linked to its own door
                // is not reported as a duplicate.
                criteria.WhereClause = "DoorID = ? and ObjectID != ?";
                criteria.Arguments = new object[] { TKKioskLite.DoorID,TKKioskLite.ObjectID};
                criteria.PageSize = int.MaxValue;
                criteria.PageNumber = 1;
                criteria.RemoteProxyOption = RemoteProxyOption.GetLiteObject;
                LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection collection =
                    LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObservableCollection(criteria, false,
                    System.Globalization.CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                if (collection != null)
                {
                    if (collection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKKioskAddin_DoorNotUnique"),
                                                ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                        return false;
                    }
                }
            }
            return true;
        }

        private bool ValidateSide()
        {

            // Only checks that some text is shown; the text itself is interpreted by SetKioskSide,
            // where unmatched text becomes the none side.
            if(string.IsNullOrEmpty(itemCombo.Text))
            {
                //Message To Select Side
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKKioskAddin_SideValidate"),
                                                ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                return false ;
            }

            return true;
        }
        /// <summary>
        /// Runs up to two identical name queries: one when dso is in the Normal state and one when
        /// "Name" appears in changedProps; neither excludes this object's own ID, so any stored
        /// kiosk with the same name fails.
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            if (dso.State == ObjectState.Normal)
            {
                LanneDex.CrossFire.Common.Core.CollectionCriteria criteriaNew = new LanneDex.CrossFire.Common.Core.CollectionCriteria();
                criteriaNew.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite));
                criteriaNew.WhereClause = "Name = ?";
                criteriaNew.Arguments = new object[] { this.TKKioskLite.Name };
                criteriaNew.PageSize = int.MaxValue;
                criteriaNew.PageNumber = 1;
                criteriaNew.RemoteProxyOption = RemoteProxyOption.GetLiteObject;
                LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection collectionNew =
                    LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObservableCollection(criteriaNew, false,
                    System.Globalization.CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                if (collectionNew != null)
                {
                    if (collectionNew.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKKioskAddin_NameNotUnique"),
                                                ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                        return false;
                    }
                }
            }

            // Each occurrence of "Name" in changedProps triggers a query; other property names are
            // ignored.
            foreach (string prop in changedProps)
            {
                if (prop == "Name")
                {
                    LanneDex.CrossFire.Common.Core.CollectionCriteria criteria = new LanneDex.CrossFire.Common.Core.CollectionCriteria();
                    criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite));
                    criteria.WhereClause = "Name = ?";
                    criteria.Arguments = new object[] { this.TKKioskLite.Name };
                    criteria.PageSize = int.MaxValue;
                    criteria.PageNumber = 1;
                    criteria.RemoteProxyOption = RemoteProxyOption.GetLiteObject;
                    LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection collection =
                        LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObservableCollection(criteria, false,
                        System.Globalization.CultureInfo.CurrentCulture) as LanneDex.CrossFire.Common.DataServiceLayer.ObservableDSOCollection;
                    if (collection != null)
                    {
                        if (collection.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TKKioskAddin_NameNotUnique"),
                                                    ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #endregion internal methods

        #region private methods  
        /// <summary>
        /// Opens a single-select picker for door objects and stores the first selection's ObjectID
        /// as DoorID; cancelling, an empty selection or an ObjectID that does not parse as int
        /// leaves DoorID unchanged.
        /// </summary>
        private void AddDoorName(object sender, RoutedEventArgs e)
        {
            ObjectSelectorWindow objectSelectorWindow = new ObjectSelectorWindow(new List<Type> { LanneDex.CrossFire.Common.Core.TypeManager.Instance["LanneDex.NextGen.Common.SecurityObjects.DoorLite"] }, true);
            objectSelectorWindow.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;
            if (objectSelectorWindow.ShowDialog().GetValueOrDefault() && objectSelectorWindow.SelectedObjectList.Count != 0)
            {
                LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso = objectSelectorWindow.SelectedObjectList[0] as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                int objIDMCU;
                // The ObjectID is read through the object's indexer and its string form is parsed,
                // so a non-numeric value leaves DoorID as it was.
                if (dso != null && _belreRenKiosk != null &&
                               int.TryParse(dso["ObjectID"].ToString(), out objIDMCU))
                {
                    _belreRenKiosk.DoorID = objIDMCU;
                }
            }

        }

        /// <summary>
        /// Zero is the "no door" value that ValidateDoor skips.
        /// </summary>
        private void RemoveDoorName(object sender, RoutedEventArgs e)
        {
            _belreRenKiosk.DoorID =0;
        }

        /// <summary>
        /// Same picker flow as AddDoorName, but for default landing matrix objects, storing the
        /// choice in DefaultLandingMatrixID.
        /// </summary>
        private void AddLanding(object sender, RoutedEventArgs e)
        {
            ObjectSelectorWindow objectSelectorWindow = new ObjectSelectorWindow(new List<Type> {typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESDefaultLandingMatrixLite) }, true);
            objectSelectorWindow.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;
            if (objectSelectorWindow.ShowDialog().GetValueOrDefault() && objectSelectorWindow.SelectedObjectList.Count != 0)
            {
                LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso = objectSelectorWindow.SelectedObjectList[0] as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                int objIDMCU;
                if (dso != null && _belreRenKiosk != null &&
                               int.TryParse(dso["ObjectID"].ToString(), out objIDMCU))
                {
                    _belreRenKiosk.DefaultLandingMatrixID = objIDMCU;
                }
            }
        }

        /// <summary>
        /// Zero clears the landing matrix link.
        /// </summary>
        private void RemoveLanding(object sender, RoutedEventArgs e)
        {
            _belreRenKiosk.DefaultLandingMatrixID =  0;
        }

        /// <summary>
        /// Method To Set Kiosk Id
        /// </summary>
        private void SetKioskId()
        {
            if (_belreRenKiosk == null)
            {
                return;
            }

            // Fetches the stored copy by GUID so the boxes show the saved KioskIndex rather than
            // any unsaved edit; the fetched object is disposed in the finally block.
            var _belreRenKioskLocal = GuiStaticLibrary.GetCoreDSO(
             "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk",
             _belreRenKiosk.GUID) as BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESKioskLite;
            try
            {
                if (_belreRenKioskLocal != null)
                {
                    // Unpacks the int into bytes in machine byte order; on a little-endian machine
                    // 16909057 (0x01020301) gives bytes 1, 3, 2, 1, so the boxes show group 1,
                    // landing 2, index 3 and side value 1.
                    var intArray = BitConverter.GetBytes(_belreRenKioskLocal.KioskIndex);

                    txtKioskID1.Text = intArray[3].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    txtKioskID2.Text = intArray[2].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    txtKioskID3.Text = intArray[1].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // The lowest byte is cast to the SIDE enum to select the combo item; a value
                    // with no matching item leaves nothing selected.
                    itemCombo.SelectedItem = (BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.SIDE)intArray[0];
                }
            }
            finally
            {
                if (_belreRenKioskLocal != null)
                {
                    _belreRenKioskLocal.Dispose();
                }
            }
        }

        /// <summary>
        /// Maps FRONT to "Front" and REAR to "Rear"; any other value, including SIDE_NONE, gives
        /// "None".
        /// </summary>
        private static string GetKioskSide(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.KIOSK_SIDE floorSide)
        {
            switch (floorSide)
            {
                case BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.KIOSK_SIDE.FRONT:
                    return "Front";

                case BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.KIOSK_SIDE.REAR:
                    return "Rear";
            }

            return "None";
        }

        /// <summary>
        /// Reverses the "a:b:c:d" parts into bytes so the last part is byte 0: "1:2:3:1" gives
        /// bytes 1, 3, 2, 1, which on a little-endian machine is 0x01020301 = 16909057. byte.Parse
        /// throws on a part outside 0 to 255 or not numeric, and fewer than four parts throws an
        /// index error.
        /// </summary>
        private static int SetKioskId(string kioskId)
        {
            var strArray = kioskId.Split(':');
            var byteArray = new byte[4];
            for (int count = 0; count < 4; count++)
            {
                byteArray[count] = byte.Parse(strArray[3 - count], System.Globalization.CultureInfo.InvariantCulture);
            }
            return BitConverter.ToInt32(byteArray, 0);
        }

        /// <summary>
        /// Matches case-insensitively by substring, so "Front", "FRONT side" and "front" all give
        /// FRONT; text with neither word gives SIDE_NONE. FRONT is tested first, so text containing
        /// both words gives FRONT.
        /// </summary>
        private static short SetKioskSide(string strSide)
        {
            if (strSide.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("FRONT"))
            {
                return Convert.ToInt16(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.KIOSK_SIDE.FRONT, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (strSide.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("REAR"))
            {
                return Convert.ToInt16(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.KIOSK_SIDE.REAR, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            return Convert.ToInt16(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.Definitions.KIOSK_SIDE.SIDE_NONE, System.Globalization.CultureInfo.InvariantCulture);
            
        }
        #endregion private methods

    }
}
