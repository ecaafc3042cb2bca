/*
 * Edits a TelmerioEsDopLite record in a WPF user control. On first load it reads the elevator
 * system's server address, shows the record's address as four dotted numbers rebuilt from
 * DefaultLandingMatrixID and KioskIndex, sets the operation mode label, and finds or creates the
 * attached TelmerioDecLite whose flags fill the two check boxes. SaveReceiver is the write path:
 * it picks door, name and address checks by the object's state, and any of them can stop the save
 * after showing a message. It then splits the address back into the two integers and copies mode,
 * address and flags onto the TelmerioDecLite before adding it to the record's container. The mode
 * passes through CurrentDECMode, which the Loaded handler, the mode dialog and the save share, and
 * the Loaded handler must run before SaveReceiver because only it sets _dopDecLite.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.DopAddin
{
    /// <summary>
    /// Interaction logic for DopDetails.xaml
    /// </summary>
    public partial class DopDetails : UserControlBase, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// The record being edited, taken from DataObject in the Loaded handler and taken again at
        /// the start of SaveReceiver, so a DataObject swapped after load is the one that gets
        /// saved.
        /// </summary>
        private TelmerioEsDopLite _dopLite;
        /// <summary>
        /// Child record that carries operation mode, address, audit and PIN flags. It is set only
        /// by the Loaded handler and written by SaveReceiver, which reads its fields without a null
        /// check.
        /// </summary>
        private TelmerioDecLite _dopDecLite;

          /// <summary>
          /// Defaults to false. The constructor overwrites it with its argument.
          /// </summary>
          public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
                                                                                                             typeof(bool), typeof(DopDetails),
                                                                                                             new UIPropertyMetadata(false));
          /// <summary>
          /// Defaults to true, so the expander is shown unless a caller turns it off.
          /// </summary>
          public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
                                                                                                            typeof(bool), typeof(DopDetails),
                                                                                                            new UIPropertyMetadata(true));
          /// <summary>
          /// The default header is a resource string looked up once, when the property is
          /// registered, and is shared by every instance that does not set its own.
          /// </summary>
          public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object),
                                                                                                        typeof(DopDetails),
                                                                                                        new UIPropertyMetadata(ManagedResources
                                                                                                                                   .FindResourceString("DecAddinDetails")));

          /// <summary>
          /// Has no metadata, so its default is null until a caller assigns the edited object.
          /// </summary>
          public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(DopDetails));
          
          /// <summary>
          /// Elevator system's server address, filled by SetElevatorSystemName and read only by the
          /// fallback in SetKioskID. It stays null if that lookup finds nothing or fails.
          /// </summary>
          private string primaryIPAddress;
        
        #endregion
          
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
        /// Reflects the State of the underlying DsoLiteBase
        /// </summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                // PropertyChanged is raised only when the value goes through this CLR setter. A
                // binding or SetValue call on DataObjectProperty writes the dependency property
                // directly and skips it.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        public DopDetails(bool expanded)
        {
            InitializeComponent();
            // The handler detaches itself at its end, so the load logic runs once even if the
            // control is loaded again.
            Loaded += ReceiverGeneralEditor_Loaded;
            InitiallyExpanded = expanded;
        }

        private void AddDoor(object sender, RoutedEventArgs e)
        {
            // The selector is limited to DoorLite objects and to a single pick.
            ObjectSelectorWindow window = new ObjectSelectorWindow(new List<Type>() { typeof(DoorLite) }, true);
            window.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;
            // A cancelled dialog gives a null result, which GetValueOrDefault turns into false, so
            // nothing changes.
            if (window.ShowDialog().GetValueOrDefault() && window.SelectedObjectList.Count > 0)
            {
                CoreDSO retDoor = window.SelectedObjectList[0] as CoreDSO;

                if (retDoor != null && _dopLite != null)
                {
                    int readerId = 0;
                    // If ObjectID does not parse, readerId stays 0 and DoorID becomes 0. This is
                    // the same value RemoveDoor writes, and ValidateDoor skips it.
                    int.TryParse(retDoor["ObjectID"].ToString(), out readerId);
                    _dopLite.DoorID = readerId;
                }
            }
        }

        /// <summary>
        /// This method validates the Name queried in the existing receivers
        /// </summary>
        /// <returns></returns>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                // A new record is checked against every existing name whether or not Name is among
                // the changed properties. If Name is also listed as changed, the same query runs
                // again in the loop below.
                if (dso.State == ObjectState.New)
                {
                    object[] arg = { _dopLite.Name };
                    CollectionCriteria clctCriteria = new CollectionCriteria();
                    clctCriteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsDopLite));
                    
                    // The query matches the name exactly and does not exclude this record's own
                    // ObjectID, so one hit of any kind rejects the name.
                    clctCriteria.WhereClause = "Name = ?";
                    clctCriteria.Arguments = arg;
                    clctCriteria.PageSize = int.MaxValue;
                    clctCriteria.PageNumber = 1;
                    clctCriteria.RemoteProxyOption = SharedData.ProxyOption;
                    ObservableDSOCollection coreDSOCollection = ClientServerConnection.Instance.FindObservableCollection(clctCriteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    if (coreDSOCollection != null && coreDSOCollection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DecAddinReceiverExistErrorMessage"), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }

                // Modified records are checked only when Name is listed as changed. If
                // changedProps is null, the foreach throws, and the catch shows the message and
                // returns false.
                foreach (string prop in changedProps)
                {
                    if (prop == "Name")
                    {
                        object[] arg = { _dopLite.Name };
                        CollectionCriteria clctCriteria = new CollectionCriteria();
                        clctCriteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsDopLite));
                        
                        clctCriteria.WhereClause = "Name = ?";
                        clctCriteria.Arguments = arg;
                        clctCriteria.PageSize = int.MaxValue;
                        clctCriteria.PageNumber = 1;
                        clctCriteria.RemoteProxyOption = SharedData.ProxyOption;
                        ObservableDSOCollection coreDSOCollection = ClientServerConnection.Instance.FindObservableCollection(clctCriteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        if (coreDSOCollection != null && coreDSOCollection.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DecAddinReceiverExistErrorMessage"), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {

                // Any query failure reports the exception text and blocks the save by returning
                // false.
                GuiStaticLibrary.DisplayMessageBox(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                          "Exception:  ValidateName().  Exception Details: {0}", ex.Message), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                return false;
            }
        }

        /// <summary>
        /// Splits on ':' and puts the second part in the low byte and the first in the high byte.
        /// On a little-endian machine, "3:7" becomes bytes {7, 3}, which is 7 + 3*256 = 775. A part
        /// outside 0..255, a non-number or fewer than two parts throws.
        /// </summary>
        private short SetKioskID(string kioskId)
        {
            string[] kiosk = kioskId.Split(':');
            byte[] Kioskbytes = new byte[2];
            for (int i = 0; i < 2; i++)
            {
                Kioskbytes[i] = byte.Parse(kiosk[1 - i]);
            }
            return BitConverter.ToInt16(Kioskbytes, 0);
        }

        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                // Re-reads the edited object so the save works on the current DataObject rather
                // than the one seen at load.
                _dopLite = DataObject as TelmerioEsDopLite;

                if (_dopLite != null)
                {
                    // The chosen operation mode is stored in DefaultDisconnectedLandingMatrixID,
                    // and SetOperationMode reads it back from there on the next load.
                    _dopLite.DefaultDisconnectedLandingMatrixID = (int) CurrentDECMode;
                }

                bool isValid = false;

                // With a null dso nothing is checked or written, and the method still reports
                // success.
                if (dso != null)
                {
                    if (dso.State == ObjectState.New)
                    {
                        // Door and name checks run before the address check, so the user sees at
                        // most one message per attempt.
                        if(!ValidateDoor())
                        {
                            return false;
                        }

                        if (!ValidateName(dso, dso.ChangedProperties))
                        {
                            return false;
                        }

                        // A new record passes edit = false, so any DEC already using the address
                        // counts as a duplicate.
                        isValid = ValidateIpAddressForDuplicacy();
                    }
                    else if (dso.State == ObjectState.Modified)
                    {
                        if (!ValidateDoor())
                        {
                            return false;
                        }

                        if (!ValidateName(dso, dso.ChangedProperties))
                        {
                            return false;
                        }

                        // Modified and unmodified records pass edit = true, which ignores DEC rows
                        // that belong to this record.
                        isValid = ValidateIpAddressForDuplicacy(true);
                    }
                    else if (dso.State == ObjectState.Unmodified)
                    {
                        if (!ValidateDoor())
                        {
                            return false;
                        }
                        isValid = ValidateIpAddressForDuplicacy(true);
                    }

                    // isValid starts false and is set only in the three state branches above. Any
                    // other state, such as a deleted object, returns false without a message.
                    if (!isValid)
                    {
                        return false;
                    }

                    // IsValid has already passed inside the duplicate check, so the address has
                    // exactly four numeric parts when SaveKioskID splits it.
                    SaveKioskID(TxtServerAAddress.Text);
                    // The same mode goes into both OperationMode and ScheduledOperationMode, and
                    // also into DefaultDisconnectedLandingMatrixID above.
                    _dopDecLite.OperationMode = (int)CurrentDECMode;
                    _dopDecLite.ScheduledOperationMode = (int)CurrentDECMode;
                    _dopDecLite.IpAddress = TxtServerAAddress.Text;
                    // Convert.ToInt32 on the nullable check state gives 1 for checked, and 0 for
                    // unchecked or indeterminate (null).
                    _dopDecLite.AuditLog = Convert.ToInt32(chkAudit.IsChecked);
                    _dopDecLite.EnablePin = Convert.ToInt32(chkPin.IsChecked);
                    // If _dopDecLite was left null at load, the first assignment above throws, and
                    // the catch shows the message and returns false before anything is added.
                    _dopLite.Container.Add(_dopDecLite);
                }
                return true;
            }
            catch (Exception ex)
            {

                GuiStaticLibrary.DisplayMessageBox(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                          "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                return false;
            }
        }

        public bool IsValid()
        {
            try
            {
                // Checks a dotted IPv4-style address. The first part must be 1..255 and the others
                // 0..255.
                string[] kiosk = TxtServerAAddress.Text.Split('.');
                int octet = int.Parse(kiosk[0]);
                if (octet <= 0 || octet > 255)
                {
                    return false;
                }
                // Fewer than four parts makes one of these index reads throw. The catch turns that
                // into false, so the length check below only ever rejects more than four parts.
                octet = int.Parse(kiosk[1]);
                if (octet < 0 || octet > 255)
                {
                    return false;
                }
                octet = int.Parse(kiosk[2]);
                if (octet < 0 || octet > 255)
                {
                    return false;
                }
                // A trailing empty part, as in the "a.b.c." text prefilled by SetKioskID, fails
                // int.Parse here and returns false.
                octet = int.Parse(kiosk[3]);
                if (kiosk.Length != 4 || octet < 0 || octet > 255)
                {
                    return false;
                }
                return true;

            }
            catch
            {
                // Non-numeric parts, values too large for int, and missing parts all end here.
                return false;
            }
        }

        private bool ValidateIpAddressForDuplicacy(bool edit = false)
        {
            try
            {
                // The format is checked first, so the queries below always get a well-formed
                // four-part address.
                if (!IsValid())
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DecAddinOTIS_IPInvalid"), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                    return false;
                }
                string qry = "ObjectID = ?";
                object[] parms = { _dopLite.ElevatorObjectID };

                // The address may not equal the elevator system's server or backup address. If the
                // system is not found, this check is skipped.
                OtisEsLite ese = GuiStaticLibrary.GetCoreDSO(typeof(OtisEsLite), qry, parms, false) as OtisEsLite;

                if (ese != null)
                {
                    if (ese.ServerIPAddress == TxtServerAAddress.Text || ese.BackupIPAddress == TxtServerAAddress.Text)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DecAddinOTIS_IpDuplicacy"), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }

                CollectionCriteria clctCriteria = null;
                if (edit)
                {
                    // In edit mode, DEC rows whose KioskObjectID equals this record's ObjectID are
                    // excluded, so re-saving an unchanged address is not counted as a clash with
                    // itself.
                    object[] arg = { TxtServerAAddress.Text, _dopLite.ObjectID };
                    clctCriteria = new CollectionCriteria();
                    clctCriteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioDecLite));
                    
                    clctCriteria.WhereClause = "IpAddress = ? and KioskObjectID != ?";
                    clctCriteria.Arguments = arg;
                    clctCriteria.PageSize = int.MaxValue;
                    clctCriteria.PageNumber = 1;
                    clctCriteria.RemoteProxyOption = SharedData.ProxyOption;
                }
                else
                {
                    object[] arg = { TxtServerAAddress.Text };
                    clctCriteria = new CollectionCriteria();
                    clctCriteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioDecLite));
                    
                    clctCriteria.WhereClause = "IpAddress = ?";
                    clctCriteria.Arguments = arg;
                    clctCriteria.PageSize = int.MaxValue;
                    clctCriteria.PageNumber = 1;
                    clctCriteria.RemoteProxyOption = SharedData.ProxyOption;
                }
                // Any returned row means another DEC already holds the address.
                ObservableDSOCollection coreDSOCollection = ClientServerConnection.Instance.FindObservableCollection(clctCriteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (coreDSOCollection != null && coreDSOCollection.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DecAddinOTIS_IpDuplicacy"), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Query errors show the exception text and count as a failed check.
                GuiStaticLibrary.DisplayMessageBox(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                          "Exception:  ValidateIpAddressForDuplicacy().  Exception Details: {0}", ex.Message), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                return false;
            }
        }

        /// <summary>
        /// Zero and int.MinValue both mean no door, and they pass. For any other value, any
        /// TelmerioEsDopLite with that DoorID fails the check, including this record itself,
        /// because the query does not exclude its own ObjectID.
        /// </summary>
        public bool ValidateDoorID()
        {
            try
            {
                if (_dopLite.DoorID != int.MinValue && _dopLite.DoorID != 0)
                {
                    if (!((string.IsNullOrWhiteSpace(_dopLite.DoorID.ToString(System.Globalization.CultureInfo.InvariantCulture)))))
                    {
                        object[] parms = { _dopLite.DoorID };
                        IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(
                            typeof(TelmerioEsDopLite),
                            "DoorID = ?", parms) as IDataServiceCollection;

                        if (collection != null && collection.Count > 0)
                            return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception from the lookup counts as a failed check, without a message.
                return false;
            }
        }

        /// <summary>
        /// Rejects a door already assigned to a different record. DoorID 0 or negative skips the
        /// query. This method has no try block, so a query failure surfaces in the SaveReceiver
        /// catch.
        /// </summary>
        private bool ValidateDoor()
        {
            if (_dopLite.DoorID > 0)
            {
                object[] arg = { _dopLite.DoorID, _dopLite.ObjectID };
                CollectionCriteria clctCriteria = new CollectionCriteria();
                clctCriteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsDopLite));
                
                // Excluding this record's ObjectID lets an existing record keep its own door.
                clctCriteria.WhereClause = "DoorID = ? and ObjectID != ?";
                clctCriteria.Arguments = arg;
                clctCriteria.PageSize = int.MaxValue;
                clctCriteria.PageNumber = 1;
                clctCriteria.RemoteProxyOption = SharedData.ProxyOption;

                ObservableDSOCollection coreDSOCollection = ClientServerConnection.Instance.FindObservableCollection(clctCriteria, false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;

                if (coreDSOCollection != null && coreDSOCollection.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("OtisKioskAddin_DoorName"), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                    return false;
                }
            }
            return true;
        }

        private string GetKioskID(int kioskBytes1, int kioskBytes2)
        {
            byte[] iKioskBytes1 = BitConverter.GetBytes(kioskBytes1);
            byte[] iKioskBytes2 = BitConverter.GetBytes(kioskBytes2);
            return (iKioskBytes1[0].ToString() + "." + iKioskBytes1[1].ToString() + "." + iKioskBytes2[0].ToString() + "." + iKioskBytes2[1].ToString());
        }
        private void SaveKioskID(string kioskID)
        {
            try
            {
                string[] kiosk = kioskID.Split('.');
                // Any count other than four parts shows a message and writes nothing, but the
                // caller is not told and continues.
                if (kiosk.Length == 4)
                {
                    byte[] landingMatrix = new byte[4];
                    byte[] kioskIndex;
                    for (int i = 0; i < 2; i++)
                    {
                        if (kiosk.Length > i)
                        {
                            landingMatrix[i] = byte.Parse(kiosk[i]);
                        }
                    }

                    kioskIndex = new byte[4];
                    for (int i = 0; i < 2; i++)
                    {
                        // An empty third or fourth part leaves that byte at 0 instead of failing.
                        if (kiosk.Length > i + 2 && kiosk[i + 2] != "")
                        {
                            kioskIndex[i] = byte.Parse(kiosk[i + 2]);
                        }
                    }

                    // The upper two bytes of both arrays are always zero, so each integer stays in
                    // 0..65535.
                    int landingID = BitConverter.ToInt32(landingMatrix, 0);
                    int kioskIndexID = BitConverter.ToInt32(kioskIndex, 0);
                    // Both fields are written together, after every part has parsed, so a failed
                    // parse leaves the record unchanged.
                    _dopLite.KioskIndex = kioskIndexID;
                    _dopLite.DefaultLandingMatrixID = landingID;
                }
                else
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DecAddinIpAddress"), ManagedResources.FindResourceString("OtisMessageBoxCaption"), MessageBoxButton.OK);
                }
            }
            catch (Exception)
            {


            }
        }

        public void SaveDone()
        {
        }

        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects the whole input as soon as one character is not a decimal digit. Input made
            // only of digits, or empty input, passes through.
            foreach (char c in e.Text.Where(c => !char.IsDigit(c)))
            {
                e.Handled = true;
                return;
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

        /// <summary>
        /// The order matters. SetElevatorSystemName must run before SetKioskID, because the address
        /// fallback reads primaryIPAddress. SetOperationMode reads _dopLite.State, so DataObject
        /// must already hold an TelmerioEsDopLite.
        /// </summary>
        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // DataObject is expected to hold a TelmerioEsDopLite. Otherwise _dopLite is null: the
            // two lookups below swallow their errors, but SetOperationMode reads _dopLite.State
            // without a guard.
            _dopLite = DataObject as TelmerioEsDopLite;

            // Binding the view directly to the edited object lets the XAML bindings read and write
            // its properties.
            DataContext = _dopLite;
            
            SetElevatorSystemName();
            SetKioskID();
            SetOperationMode();
            if (DataObject != null)
            {
                // A new record, or one with an empty container, gets a fresh TelmerioDecLite in
                // the else branch, which SaveReceiver later adds.
                if (_dopLite != null && _dopLite.State != ObjectState.New && _dopLite.Container.Count > 0)
                {
                    // Uses the last item whose exact type is TelmerioDecLite; subclasses do not match.
                    // If none is found, _dopDecLite stays null.
                    foreach (object obj in _dopLite.Container.ToCollection())
                    {
                        if (obj.GetType() == typeof(TelmerioDecLite))
                        {
                            _dopDecLite = obj as TelmerioDecLite;
                        }
                    }
                }
                else
                {
                    _dopDecLite = new TelmerioDecLite();
                }

                if (_dopDecLite != null)
                {
                    // Convert.ToBoolean on an int is true for any non-zero value, so stored flags
                    // other than 1 also show as checked.
                    chkAudit.IsChecked = Convert.ToBoolean(_dopDecLite.AuditLog);
                    chkPin.IsChecked = Convert.ToBoolean(_dopDecLite.EnablePin);
                }
            }
            Loaded -= ReceiverGeneralEditor_Loaded;
        }

        /// <summary>
        /// This method sets the Elevator System Name
        /// </summary>
        private void SetElevatorSystemName()
        {
            try
            {
                // Looks up the elevator system by the record's ElevatorObjectID, only to remember
                // its server address.
                CoreDSO ese = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.GetDsoTypeFromClientType(typeof(OtisEsLite).FullName),
                                "ObjectID = ?", new object[] { _dopLite.ElevatorObjectID }, false) as CoreDSO;
                OtisEsLite elevatorSystem = null;
                if (ese != null)
                {
                    elevatorSystem = GuiStaticLibrary.GetLiteDsoFromCoreDso(ese) as OtisEsLite;
                }

                if (elevatorSystem != null)
                {
                    primaryIPAddress = elevatorSystem.ServerIPAddress;

                    // The address string is copied out before the lite object is disposed.
                    elevatorSystem.Dispose();
                }
            }
            catch (DataServiceException ex)
            {

                // Errors are swallowed, and the formatted text is not used. primaryIPAddress keeps
                // its previous value, which is null on first load.
                string.Format(System.Globalization.CultureInfo.InvariantCulture,
                          "Exception Details: {0}", ex.Message);
            }
            catch (Exception ex)
            {

                string.Format(System.Globalization.CultureInfo.InvariantCulture,
                          "Exception Details: {0}", ex.Message);
            }

        }

        private void SetOperationMode()
        {
           
            // New records start in Mode3. Existing ones cast the stored integer straight to the
            // enum.
            if (_dopLite.State == ObjectState.New)
            {
                CurrentDECMode = DECOperationModes.OperationMode.Mode3;
            }
            else
            {
                CurrentDECMode = (DECOperationModes.OperationMode) _dopLite.DefaultDisconnectedLandingMatrixID;
            }
            // A stored value that matches none of the four cases keeps that raw enum value in
            // CurrentDECMode and leaves the label as the XAML set it.
            switch (CurrentDECMode)
            {
                case DECOperationModes.OperationMode.Mode1:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode1;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode1");
                        break;
                    }
                case DECOperationModes.OperationMode.Mode2:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode2;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode2");
                        break;
                    }
                case DECOperationModes.OperationMode.Mode3:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode3;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode3");
                        break;
                    }
                    case DECOperationModes.OperationMode.Mode4:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode4;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode4");
                        break;
                    }
            }
        }

        /// <summary>
        /// This method sets the KioskID
        /// </summary>
        private void SetKioskID()
        {
            try
            {
                // Reads the record again from the server by ObjectID, so the text box shows the
                // stored address, not unsaved edits.
                int objectId = _dopLite.ObjectID;
                CoreDSO dopLite = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsDopLite).FullName),
                                "ObjectID = ?", new object[]{objectId}, false) as CoreDSO;
                TelmerioEsDopLite dop = null;
                if (dopLite != null)
                {
                    dop = GuiStaticLibrary.GetLiteDsoFromCoreDso(dopLite) as TelmerioEsDopLite;
                }
                

                if (dop != null)
                {
                    // Converts the two stored integers back to dotted text with GetKioskID.
                    string KioskID = GetKioskID(dop.DefaultLandingMatrixID, dop.KioskIndex);

                    TxtServerAAddress.Text = KioskID;
                    dop.Dispose();
                }
                else
                {
                    string[] octets = primaryIPAddress.Split('.');
                    TxtServerAAddress.Text = octets[0] + "." + octets[1] + "." + octets[2] + ".";
                }
            }
            catch (DataServiceException ex)
            {

                // Errors are swallowed here, and the formatted text is not used.
                string.Format(System.Globalization.CultureInfo.InvariantCulture,
                          "Exception Details: {0}", ex.Message);
            }
            catch (Exception ex)
            {

                string.Format(System.Globalization.CultureInfo.InvariantCulture,
                          "Exception Details: {0}", ex.Message);
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// DoorID 0 means no door, which ValidateDoor accepts without a query.
        /// </summary>
        private void RemoveDoor(object sender, RoutedEventArgs e)
        {
            _dopLite.DoorID = 0;
        }

        /// <summary>
        /// Shared by the Loaded handler, the mode dialog and SaveReceiver. It holds the default
        /// enum value until SetOperationMode runs.
        /// </summary>
        private DECOperationModes.OperationMode CurrentDECMode { get; set; }

        private void AddOperationMode(object sender, RoutedEventArgs e)
        {
            // The dialog receives the current mode and reports its result through UpdatedDECMode
            // after it closes.
            DECOperationModes modes = new DECOperationModes
            {
                PreviousDECMode = CurrentDECMode
            };

            // Owned by the main window and shown modally, so the code below runs only after the
            // user closes it.
            var wind = new Window()
            {
                Title = "DEC Operation Modes",
                Content = modes,
                SizeToContent = SizeToContent.WidthAndHeight,
                Topmost = true,
                ResizeMode = ResizeMode.NoResize,
                Owner = Application.Current.MainWindow

            };
            wind.ShowDialog();

            // Only the four known modes update the current mode and the label. Any other result
            // leaves both unchanged.
            switch (modes.UpdatedDECMode)
            {
                case DECOperationModes.OperationMode.Mode1:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode1;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode1");
                        break;
                    }
                case DECOperationModes.OperationMode.Mode2:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode2;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode2");
                        break;
                    }
                case DECOperationModes.OperationMode.Mode3:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode3;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode3");
                        break;
                    }
                case DECOperationModes.OperationMode.Mode4:
                    {
                        CurrentDECMode = DECOperationModes.OperationMode.Mode4;
                        lblMode.Content = ManagedResources.FindResourceString("DecMode4");
                        break;
                    }
            }
        }
    }
}
