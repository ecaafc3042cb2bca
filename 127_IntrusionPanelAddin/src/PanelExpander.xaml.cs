/*
 * Backs a WPF expander that edits an intrusion panel, held as an Itv2PanelLite taken from the
 * DataObject dependency property. On load it binds the panel as DataContext and enables the IP and
 * alarm-port fields to match the stored connection type. It also shows the reveal buttons for
 * secret fields only when the user holds the matching authorization. SavePanelDetails is the
 * save-time gate: it checks fields one after another, stops at the first failure with a message
 * box and false, and otherwise copies control values onto the panel. Duplicate checks ask the
 * server for other panels with the same value, using criteria from GetIfExistsCriteria. The
 * encryption checkbox, panel-type combo and connection-type combo together decide which fields are
 * editable, and SaveCompleted refills every field with a fresh panel's defaults.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using JALBERIO.Unified.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// Interaction logic for PanelExpander.xaml
    /// </summary>
    public partial class IntrusionPanelExpander : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Copy of the access code taken when SaveCompleted refills the form; SaveCompleted is the
        /// only shown member that writes it.
        /// </summary>
        private string _AccessCode = string.Empty;
        /// <summary>
        /// Panel being edited, cached from DataObject when the control loads and again at the start
        /// of SavePanelDetails. AddTimeZoneButtonClick stores a time zone only when this is already
        /// set.
        /// </summary>
        private Itv2PanelLite panelLite;

        /// <summary>
        /// Represents whether the ViewEncryptedText association list contains
        /// the given credential.
        /// </summary>
        private bool IsPrivilegeViewEncryptedTextEnabled = false;

        /// <summary>
        /// Time Zone Id
        /// </summary>
        private int timeZoneId;

        /// <summary>
        /// Lists the serial port names on this machine at the moment of reading. Each get builds a
        /// new collection, so the list is a snapshot and raises no change when ports appear or
        /// vanish later.
        /// </summary>
        public ObservableCollection<string> ComPorts
        {
            get
            {
                return new ObservableCollection<string>(SerialPort.GetPortNames());
            }
        }

        public IntrusionPanelExpander(bool expanded)
        {
            InitializeComponent();
            Loaded += PanelExpanderLoaded;
            // The handler is attached before SelectedIndex is set to 0, so that first selection
            // already runs CmbConnTypeSelectionChanged and enables the IP fields; in the other
            // order the initial selection would pass unhandled.
            cmbConnType.SelectionChanged += CmbConnTypeSelectionChanged;
            cmbConnType.SelectedIndex = 0; // Added to automatically populate IP control in case of Default selection for Connection type as TCP
            InitiallyExpanded = expanded;
            this.IsPrivilegeViewEncryptedTextEnabled = false;
        }

        /// <summary>
        /// Does not call InitializeComponent, so the named controls stay null on an instance built
        /// with this constructor.
        /// </summary>
        public IntrusionPanelExpander()
        {
        }

        /// <summary>
        /// Returns true without any check when DataObject is not an Itv2PanelLite. Otherwise the
        /// order is: name uniqueness, account number presence, length, hex and uniqueness, then the
        /// access code. TCP connections also get the IP address, first octet, alarm port presence,
        /// range and uniqueness checks. The installer code comes next, then the field writes, then
        /// the encryption key checks. Each failure shows one message and returns false at once.
        /// </summary>
        public bool SavePanelDetails(CoreDSO dso)
        {
            panelLite = DataObject as Itv2PanelLite;
            if (panelLite != null)
            {
                // Uses panelLite.Name as it stands. For a saved panel the criteria exclude its own
                // row, so re-saving under an unchanged name is not reported as a clash.
                var collection =
                    ClientServerConnection.Instance.FindObservableCollection(GetIfExistsCriteria("Name", panelLite, panelLite.Name), false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (collection != null && collection.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_PanelNameExistsError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                    return false;
                }

                // Text of only spaces trims to empty and is reported as missing before the length
                // test sees it.
                if (string.IsNullOrEmpty(txtPanelAccountNumber.Text.Trim()))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_PanelAccountNumEmptyError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                    return false;
                }
                // Panel account number must be 12 characters.
                if (txtPanelAccountNumber.Text.Length != 12)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_PanelAccountNumberNotValidError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                    return false;
                }
                //The string must consist of hexadecimal characters
                Regex regex = new Regex("^[0-9a-fA-F]*$");
                // Example: "0A1B2C3D4E5F" passes both the 12-character and the hex test;
                // "0A1B2C3D4E5G" has the right length but fails here.
                if (!regex.IsMatch(txtPanelAccountNumber.Text))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_PanelAccountNumberNotValidError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                    return false;
                }
                // Uniqueness is checked only after the format checks, against the account number
                // currently held on panelLite.
                collection = ClientServerConnection.Instance.FindObservableCollection(GetIfExistsCriteria("PanelAccountNumber", panelLite, panelLite.PanelAccountNumber), false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (collection != null && collection.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_PanelAccountNumExistsError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                    return false;
                }
                // Trimming means an access code made only of spaces counts as blank.
                if (txtAccessCode.Password.Trim().Length <= 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_InvalidAccessCodeError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                    return false;
                }

                Regex ip = new Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
                // The IP and alarm-port checks run only when the combo text equals the localized
                // "TCP" resource string. Every other connection type skips straight to the
                // installer code check.
                if (cmbConnType.Text == ManagedResources.FindResourceString("TCP"))
                {
                    // An empty address also reaches the inner test, and the pattern fails on empty
                    // text, so a blank address gets the same not-valid message as a malformed one.
                    if (string.IsNullOrEmpty(txtIPAddress.Text) ||
                        !string.IsNullOrEmpty(txtIPAddress.Text) &&
                        !ip.IsMatch(txtIPAddress.Text))
                    {
                        if (!ip.IsMatch(txtIPAddress.Text))
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DALROMEX_Panel_IpAddressNotValid"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                            return false;
                        }
                    }
                    // Validate Octet -- First Octet should not be zero.
                    if (!string.IsNullOrEmpty(txtIPAddress.Text))
                    {
                        if (Convert.ToInt32(txtIPAddress.Text.Split('.')[0].Trim()) == 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DALROMEX_Panel_IpAddressInvalidOctecZero"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                            return false;
                        }
                    }
                    // Validate Alarm Port..
                    if (string.IsNullOrEmpty(txtAlarmPort.Text))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_PanelAlarmPortEmptyError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }


                    // The preview filter only lets digits be typed; a digit string above
                    // Int32.MaxValue, such as "99999999999", does not parse and is reported as
                    // out of range.
                    int alarmPortValue;
                    // The range message appears when the text does not parse. It also appears when
                    // the IsWithin extension returns true for the bounds 1025 and 65536; that
                    // extension's own rule decides which numbers fall on each side.
                    if (!int.TryParse(txtAlarmPort.Text, out alarmPortValue) || alarmPortValue.IsWithin(1025, 65536))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_AlarmPortNotInRangeError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }

                    // The query uses the AlarmPort value on panelLite at this point. The text box
                    // value is copied onto panelLite further down, at the writes.
                    var alarmCollection = ClientServerConnection.Instance.FindObservableCollection(GetIfExistsCriteria("AlarmPort", panelLite, panelLite.AlarmPort), false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;

                    if (alarmCollection != null && alarmCollection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_AlarmPortExistsError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }
                }


                // The installer code is required for every connection type, not just TCP.
                if (txtInstallerCode.Password.Trim().Length <= 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2_InstallerCodeCantBeBlankError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                    return false;
                }

                // Field writes begin here. Every earlier check returned before touching panelLite,
                // but the encryption checks below can still return false after these assignments
                // are made. The alarm port is parsed again even for Serial, where its text box is
                // disabled.
                int parsedAlarmPort;
                if (int.TryParse(txtAlarmPort.Text, out parsedAlarmPort))
                    panelLite.AlarmPort = parsedAlarmPort;
                panelLite.PanelAccountNumber = txtPanelAccountNumber.Text;
                panelLite.InstallerCode = (txtInstallerCode.Password);
                panelLite.AccessCode = (txtAccessCode.Password);
                // Combo indexes are cast straight to enum values, so the item order in each combo
                // has to follow the enum's member order.
                panelLite.ProtocolType = (ProtocolTypeLiteEnum)cmbPanelType.SelectedIndex;


                // New panels take both combo values outright. A saved panel gets each value
                // assigned only when it differs from what the panel already holds.
                if (dso.GetDso().State == ObjectState.New)
                {
                    panelLite.ConnectionType = (ConnectionTypeLiteEnum)cmbConnType.SelectedIndex;
                    panelLite.ProtocolType = (ProtocolTypeLiteEnum)cmbPanelType.SelectedIndex;
                }
                else
                {
                    if (panelLite.ConnectionType != (ConnectionTypeLiteEnum)cmbConnType.SelectedIndex)
                    {
                        panelLite.ConnectionType = (ConnectionTypeLiteEnum)cmbConnType.SelectedIndex;
                    }
                    if (panelLite.ProtocolType != (ProtocolTypeLiteEnum)cmbPanelType.SelectedIndex)
                    {
                        panelLite.ProtocolType = (ProtocolTypeLiteEnum)cmbPanelType.SelectedIndex;
                    }
                }
                //Checking for timezone panel object
                if (txtTimeZone.Text != string.Empty && timeZoneId > 0)
                {
                    {
                        panelLite.TimeZone = timeZoneId;
                    }
                }
                //Store Panel Encryption Key
                //Added for Encryption
                if (checkBoxEncryption.IsChecked == true)
                {
                    Regex encrption = new Regex("^[0-9a-fA-F]*$");

                    // Local key rules: not blank, exactly 32 characters, hex only. Example: 32 hex
                    // digits pass; 31 give the length message; 32 characters containing a "g" give
                    // the not-valid message.
                    if (string.IsNullOrEmpty(txtLocalEncyrptionKey.Password.Trim()))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITV2LocalEncryptionKeyNotEmptyError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }
                    if (txtLocalEncyrptionKey.Password.Length != 32)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITV2LocalEncryptionKeyLengthError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }
                    if (!encrption.IsMatch(txtLocalEncyrptionKey.Password))
                    {
                        GuiStaticLibrary.DisplayMessageBox(
                            ManagedResources.FindResourceString("ITV2LocalEncryptionKeyNotValidError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }
                    panelLite.LocalEncryptionKey = txtLocalEncyrptionKey.Password;


                    // The remote key is required, under the same 32-hex rule, only for panel type
                    // index 1. For any other type the remote key is stored as an empty string.
                    if (checkBoxEncryption.IsChecked == true && cmbPanelType.SelectedIndex == 1 && string.IsNullOrEmpty(txtRemoteEncyrptionKey.Password))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITV2RemoteEncryptionKeyNotEmptyError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }
                    if (checkBoxEncryption.IsChecked == true && cmbPanelType.SelectedIndex == 1 && (txtRemoteEncyrptionKey.Password.Length != 32))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITV2RemoteEncryptionKeyLengthError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }
                    if (checkBoxEncryption.IsChecked == true && cmbPanelType.SelectedIndex == 1 && !encrption.IsMatch(txtRemoteEncyrptionKey.Password))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITV2RemoteEncryptionKeyNotValidError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return false;
                    }

                    if (checkBoxEncryption.IsChecked == true && cmbPanelType.SelectedIndex == 1)
                    {
                        panelLite.RemoteEncryptionKey = txtRemoteEncyrptionKey.Password;
                    }
                    else
                    {
                        panelLite.RemoteEncryptionKey = string.Empty;
                    }

                    panelLite.LocalEncryptionKey = txtLocalEncyrptionKey.Password;
                }
            }

            // After a successful pass, an enabled panel that is not Disabled gets its OnlineStatus
            // reset to Unknown on the server. This requires an ObjectKey, which a panel that was
            // never saved does not have.
            if (panelLite != null)
            {
                if (panelLite.Enabled && panelLite.Enabled && panelLite.OnlineStatus != OnlineStatusLiteEnum.Disabled)
                {
                    // The reset is sent directly with ClientServerConnection.UpdateObject, apart
                    // from the dso save the caller runs. It writes the enum's integer value into
                    // the single OnlineStatus column.
                    if (dso.ToDataServiceObject().ObjectKey != null)
                        ClientServerConnection.Instance.UpdateObject(dso.ToDataServiceObject().ObjectKey, new[] { "OnlineStatus" }, new object[] { (int)OnlineStatusLiteEnum.Unknown });
                }

            }
            // True means every applicable check passed, or that there was no Itv2PanelLite to
            // validate.
            return true;
        }

        /// <summary>
        /// Publishes no events or methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Adds nothing to the base initialization.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Wires the control to its panel once it is in the visual tree. It binds the panel, sets
        /// field enablement from the stored connection type, and restores the panel type for saved
        /// panels. It then aligns the key boxes with the checkbox and sets the reveal buttons from
        /// an authorization check.
        /// </summary>
        private void PanelExpanderLoaded(object sender, RoutedEventArgs e)
        {
            panelLite = DataObject as Itv2PanelLite;
            if (panelLite != null)
            {

                DataContext = panelLite;
                var panelDso = panelLite.GetDso();
                // ConnectionType is read from the raw dso column as an integer. TCP enables the IP
                // and alarm-port fields and Serial disables them; a negative or any other value
                // leaves the state set by the constructor.
                if (Convert.ToInt32(panelDso["ConnectionType"]) >= 0)
                {//CON_NETWORK_TCP_ON_PREMISE=0
                    if (Convert.ToInt32(panelDso["ConnectionType"]) == Convert.ToInt32(ConnectionTypeLiteEnum.TCP))
                    {
                        LoadIpControls();
                    }//CON_SERIAL_ON_PREMISE =2
                    if (Convert.ToInt32(panelDso["ConnectionType"]) == Convert.ToInt32(ConnectionTypeLiteEnum.Serial))
                    {
                        LoadSerialControls();
                    }
                }
                // Only saved panels restore the panel-type combo from ProtocolType; a new panel
                // keeps the combo's initial selection.
                if (panelDso.State != ObjectState.New)
                {
                    cmbPanelType.IsEnabled = true;
                    cmbPanelType.SelectedIndex = (int)panelLite.ProtocolType;
                }
                //Store Panel Encryption Key
                if (checkBoxEncryption.IsChecked == true )
                {
                    // The checkbox handlers are called directly so the key boxes start enabled or
                    // disabled to match the checkbox. The unchecked path also empties both key
                    // boxes.
                    CheckBoxEncryption_OnChecked(sender, null);
                }
                else
                {
                    CheckBoxEncryption_OnUnchecked(sender, null);
                }
                if (panelLite != null && panelDso != null)
                {
                    // The verb names DenyViewEncryptedText for this one panel, and the value
                    // GetVerbAuthorization returns alone decides whether the four reveal buttons
                    // show. Hidden, unlike Collapsed, keeps their layout space.
                    var viewEncryptedTextVerb = new AddInVerb("", typeof(Itv2PanelLite).FullName, new CoreDSO[] { panelDso }, PanelAddin.DenyViewEncryptedText, null, null, 0, true, null);
                    IsPrivilegeViewEncryptedTextEnabled = Authorization.GetVerbAuthorization(viewEncryptedTextVerb, false);
                    if (IsPrivilegeViewEncryptedTextEnabled)
                    {
                        ButtonViewInstallerCode.Visibility = Visibility.Visible;
                        ButtonViewAccessCode.Visibility = Visibility.Visible;
                        ButtonViewLocalEncyrptionKey.Visibility = Visibility.Visible;
                        ButtonViewRemoteEncyrptionKey.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ButtonViewInstallerCode.Visibility = Visibility.Hidden;
                        ButtonViewAccessCode.Visibility = Visibility.Hidden;
                        ButtonViewLocalEncyrptionKey.Visibility = Visibility.Hidden;
                        ButtonViewRemoteEncyrptionKey.Visibility = Visibility.Hidden;
                    }
                }
            }
            // Unhooks itself so this setup runs only once. WPF raises Loaded again each time the
            // control re-enters the visual tree, and a rerun would reset the panel-type selection
            // and the key boxes.
            Loaded -= PanelExpanderLoaded;
        }

        /// <summary>
        /// Enables both key boxes first. Then, for panel type index 0, it turns the remote key back
        /// off and clears it, so only the local key stays editable for that type.
        /// </summary>
        private void CheckBoxEncryption_OnChecked(object sender, RoutedEventArgs e)
        {
            //Key fields should be enabled only when we select encryption checkbox
            txtLocalEncyrptionKey.IsEnabled = true;
            LabelLocalEncryptionKey.IsEnabled = true;
            txtRemoteEncyrptionKey.IsEnabled = true;
            LabelRemoteEncryptionKey.IsEnabled = true;

            if (cmbPanelType.SelectedIndex == 0)
            {
                LabelRemoteEncryptionKey.IsEnabled = false;
                txtRemoteEncyrptionKey.IsEnabled = false;
                txtRemoteEncyrptionKey.Password = string.Empty;
            }
        }

        /// <summary>
        /// Disables and empties both key boxes. This does not change the keys on panelLite, because
        /// SavePanelDetails skips the key block while the box is unchecked.
        /// </summary>
        private void CheckBoxEncryption_OnUnchecked(object sender, RoutedEventArgs e)
        {
            txtLocalEncyrptionKey.IsEnabled = false;
            LabelLocalEncryptionKey.IsEnabled = false;

            txtRemoteEncyrptionKey.IsEnabled = false;
            LabelRemoteEncryptionKey.IsEnabled = false;

            txtLocalEncyrptionKey.Password = string.Empty;
            txtRemoteEncyrptionKey.Password = string.Empty;

            if (cmbPanelType.SelectedIndex == 1)
            {
                LabelRemoteEncryptionKey.IsEnabled = false;
                txtRemoteEncyrptionKey.IsEnabled = false;
                txtRemoteEncyrptionKey.Password = string.Empty;
            }
        }

        /// <summary>
        /// Static handler with an EventHandler-compatible signature whose body does nothing.
        /// </summary>
        public static void CommomMethodForNothing(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method is called by the core framework after the data has been saved.
        /// This is the perfect place to refresh the GUI from the dso, because
        /// fields have been set in the corresponding save method.
        /// </summary>
        public void SaveCompleted()
        {
            // Every field takes the defaults of a freshly constructed Itv2PanelLite rather than
            // the values just saved, so after a save the form shows a blank panel.
            var panel = new Itv2PanelLite();
            cmbPanelType.IsEnabled = true;

            // cmbPanelType_SelectionChanged acts only on indexes 0 and 1, so this selection leaves
            // the remote key box as it was.
            cmbPanelType.SelectedIndex = 3; //By default it is UNKOWN
            txtPanelAccountNumber.Text = panel.PanelAccountNumber;
            txtAccessCode.Password = panel.AccessCode;
            _AccessCode = txtAccessCode.Password;
            // Selecting index 0 raises SelectionChanged only if the index actually changes. When
            // it does, CmbConnTypeSelectionChanged re-enables the IP and alarm-port fields for the
            // TCP entry.
            cmbConnType.SelectedIndex = 0;
            txtIPAddress.Text = panel.HostIPAddress;
            txtAlarmPort.Text = panel.AlarmPort.ToString();

            txtInstallerCode.Password = panel.InstallerCode;

            checkBoxEncryption.IsChecked= panel.EncryptionEnabled;

            txtLocalEncyrptionKey.Password = panel.LocalEncryptionKey;
            txtRemoteEncyrptionKey.Password = panel.RemoteEncryptionKey;
        }

        public bool InitiallyExpanded
        {
            // Wrapper for InitiallyExpandedProperty; the default is false, and the main
            // constructor sets it from its argument.
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        // DisplayExpander property used to decide whether to DisplayExpander or not
        public bool DisplayExpander
        {
            // Wrapper for DisplayExpanderProperty, whose registered default is true.
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Header to be displayed on Expander
        /// </summary>
        public object HeaderTitle
        {
            // The default header is the resource string looked up once, when the type's static
            // fields initialize, and every instance shares it until HeaderTitle is set.
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Only this CLR setter raises PropertyChanged. A value set by a binding, or by SetValue on
        /// DataObjectProperty directly, bypasses it and raises no PropertyChanged.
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

        /// <summary>
        /// Raises PropertyChanged for the given name, and does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(IntrusionPanelExpander), new UIPropertyMetadata(false));

        // Using a DependencyProperty as the backing store for DisplayExpander.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(IntrusionPanelExpander),
                                        new UIPropertyMetadata(true));

        // Using a DependencyProperty as the backing store for HeaderTitle.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(IntrusionPanelExpander),
                                        new UIPropertyMetadata(ManagedResources.FindResourceString("PanelAddin_Expander")));

        // Using a DependencyProperty as the backing store for DataObject.  This enables animation, styling, binding, etc...

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(IntrusionPanelExpander));

        /// <summary>
        /// Builds a query for Itv2PanelLite rows whose column equals value, leaving out the panel's
        /// own stored row when it is already saved. Example: column "Name" on a saved panel with id
        /// 42 gives "Name = ? and ObjectID != ?" with arguments [value, 42]; on a new panel it
        /// gives "Name = ?" with [value]. PageSize int.MaxValue on page 1 returns every match at
        /// once; callers only test Count &gt; 0.
        /// </summary>
        private CollectionCriteria GetIfExistsCriteria(string column, Itv2PanelLite itv2PanelLite, object value)
        {
            var criteria = new CollectionCriteria();
            criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(Itv2PanelLite));
            criteria.WhereClause = itv2PanelLite.GetDso().State != ObjectState.New ? (string.Format("{0}{1}", column, " = ? and ObjectID != ?")) : (string.Format("{0}{1}", column, " = ?"));
            criteria.Arguments = itv2PanelLite.GetDso().State != ObjectState.New ? new[] { value, itv2PanelLite.ObjectID } : new[] { value };
            criteria.PageSize = int.MaxValue;
            criteria.PageNumber = 1;
            criteria.RemoteProxyOption = RemoteProxyOption.Default;
            return criteria;
        }

        /// <summary>
        /// Same as GetIfExistsCriteria, but it also excludes panels whose ConnectionType is Serial.
        /// That value is passed as the enum's integer, adding one trailing argument.
        /// </summary>
        private CollectionCriteria GetIfExistsCriteriaWithoutSerial(string column, Itv2PanelLite itv2PanelLite, object value)
        {
            var criteria = new CollectionCriteria();
            criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(Itv2PanelLite));
            criteria.WhereClause = itv2PanelLite.GetDso().State != ObjectState.New ? (string.Format("{0}{1}", column, " = ? and ObjectID != ?  and ConnectionType != ?")) : (string.Format("{0}{1}", column, " = ?  and ConnectionType != ?"));
            criteria.Arguments = itv2PanelLite.GetDso().State != ObjectState.New ? new[] { value, itv2PanelLite.ObjectID, (int)ConnectionTypeLiteEnum.Serial } : new[] { value, (int)ConnectionTypeLiteEnum.Serial };
            criteria.PageSize = int.MaxValue;
            criteria.PageNumber = 1;
            criteria.RemoteProxyOption = RemoteProxyOption.Default;
            return criteria;
        }

        /// <summary>
        /// Connection type selection changed.
        /// </summary>
        private void CmbConnTypeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Compares SelectedValue's text with the literals "TCP", "UDP" and "Serial", unlike
            // SavePanelDetails, which compares Text with the localized resource. TCP and UDP
            // enable the IP and port fields, Serial disables them, and anything else leaves them
            // as they are.
            if (cmbConnType.SelectedValue.ToString() == "TCP")
            {
                LoadIpControls();
            }
            if (cmbConnType.SelectedValue.ToString() == "UDP")
            {
                LoadIpControls();
            }
            if (cmbConnType.SelectedValue.ToString() == "Serial")
            {
                LoadSerialControls();
            }
        }

        /// <summary>
        /// LoadSerialControls.
        /// </summary>
        private void LoadSerialControls()
        {
            // Disabling keeps whatever text the boxes hold; SavePanelDetails still parses the
            // alarm port text when saving.
            txtIPAddress.IsEnabled = false;
            txtAlarmPort.IsEnabled = false;
        }


        /// <summary>
        /// LoadIpControls.
        /// </summary>
        private void LoadIpControls()
        {
            // Both fields go back to editable together.
            txtIPAddress.IsEnabled = true;
            txtAlarmPort.IsEnabled = true;
        }

        //Textbox validation--TCP port should accepts only digits
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks the whole input as soon as one non-digit character is found. Example: "7"
            // gets through; "7a" is rejected entirely, including the 7.
            foreach (var charNotContainsInt in e.Text.Where(c => !char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// AddTimeZone button click event for closed times.
        /// </summary>
        private void AddTimeZoneButtonClick(object sender, RoutedEventArgs e)
        {
            // The selector is limited to TimeZoneLite objects, and single selection means at most
            // the first entry counts.
            var objectSelector = new ObjectSelectorWindow(new System.Collections.Generic.List<Type> { typeof(TimeZoneLite) }, true);
            objectSelector.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;
            if (objectSelector.ShowDialog() == true)
            {
                if (objectSelector.SelectedObjectList.Count > 0)
                {
                    var dso = objectSelector.SelectedObjectList[0] as CoreDSO;
                    if (dso != null)
                    {
                        if (panelLite != null)
                        {
                            int tzId;
                            // tzId is 0 when ObjectID does not parse. That 0 is still written to
                            // panelLite.TimeZone here, but SavePanelDetails reapplies timeZoneId
                            // only when it is above zero.
                            int.TryParse(dso["ObjectID"].ToString(), out tzId);
                            panelLite.TimeZone = tzId;
                            // Kept in the field because SavePanelDetails reapplies the time zone
                            // from here, not from the text box.
                            timeZoneId = panelLite.TimeZone;
                        }
                    }
                }
            }
        }

        #region PanelType feature
        /// <summary>
        /// Acts only while encryption is checked: index 0 disables and clears the remote key, and
        /// index 1 enables it. Any other index, or an unchecked box, changes nothing.
        /// </summary>
        private void cmbPanelType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // For ITV2 panel type, you can have a encrypted communication over both Network TCP and Serial. 
            //For Debug panel type, you can have an encrypted communication over Serial only.
            if (checkBoxEncryption.IsChecked == true && cmbPanelType.SelectedIndex == 0) //Debug
            {
                txtRemoteEncyrptionKey.IsEnabled = false;
                txtRemoteEncyrptionKey.Password = string.Empty;
            }
            else if (checkBoxEncryption.IsChecked == true && cmbPanelType.SelectedIndex == 1) //Itv2
            {
                txtRemoteEncyrptionKey.IsEnabled = true;
            }
        }
        #endregion
        #region for showing passwords

        /// <summary>
        /// All the below methods of AccessCodeButton, InstallerCodeButton, LocalEncyrptionKeyButton and RemoteEncyrptionKeyButton
        /// is to show the corresponding textbox and to hide the password field while clicking the butons 'view'.
        /// </summary>
        private void AccessCodeButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing a key or mouse button on the view button reveals the code; releasing it or
            // moving the pointer off the button hides it again.
            ShowAccesCodePassword();
        }

        private void AccessCodeButton_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            HideAccessCodePassword();
        }

        /// <summary>
        /// Hiding on mouse leave as well as on release keeps the plain text visible only while the
        /// pointer stays over the button.
        /// </summary>
        private void AccessCodeButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HideAccessCodePassword();
        }

        private void AccessCodeButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ShowAccesCodePassword();
        }

        private void AccessCodeButton_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideAccessCodePassword();
        }

        /// <summary>
        /// Does nothing for empty or whitespace-only text. Otherwise it copies the password into
        /// the plain display box, shows that box and hides the password box.
        /// </summary>
        private void ShowAccesCodePassword()
        {
            if (!string.IsNullOrWhiteSpace(txtAccessCode.Password))
            {
                DisplayAccessCode.Text = txtAccessCode.Password;
                DisplayAccessCode.Visibility = Visibility.Visible;
                txtAccessCode.Visibility = Visibility.Hidden;
            }
          
        }

        /// <summary>
        /// Restores the password box unconditionally, so it is harmless to call on every release
        /// even when nothing was revealed.
        /// </summary>
        private void HideAccessCodePassword()
        {
            DisplayAccessCode.Visibility = Visibility.Hidden;
            txtAccessCode.Visibility = Visibility.Visible;
        }

        private void InstallerCodeButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ShowInstallerCodePassword();
        }

        private void InstallerCodeButton_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            HideInstallerCodePassword();
        }

        private void InstallerCodeButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HideInstallerCodePassword();
        }

        private void InstallerCodeButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ShowInstallerCodePassword();
        }

        private void InstallerCodeButton_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideInstallerCodePassword();
        }

        /// <summary>
        /// Same reveal rule as the access code: only non-whitespace text is copied into the plain
        /// display and shown.
        /// </summary>
        private void ShowInstallerCodePassword()
        {
            if (!string.IsNullOrWhiteSpace(txtInstallerCode.Password))
            {
                DisplayInstallerCode.Text = txtInstallerCode.Password;
                DisplayInstallerCode.Visibility = Visibility.Visible;
                txtInstallerCode.Visibility = Visibility.Hidden;
            }
            
        }

        /// <summary>
        /// Puts the installer code's password box back in view whether or not it was hidden.
        /// </summary>
        private void HideInstallerCodePassword()
        {
            DisplayInstallerCode.Visibility = Visibility.Hidden;
            txtInstallerCode.Visibility = Visibility.Visible;
        }

        private void LocalEncyrptionKeyButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ShowLocalEncyrptionKeyPassword();
        }

        private void LocalEncyrptionKeyButton_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            HideLocalEncyrptionKeyPassword();
        }

        private void LocalEncyrptionKeyButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HideLocalEncyrptionKeyPassword();
        }

        private void LocalEncyrptionKeyButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ShowLocalEncyrptionKeyPassword();
        }

        private void LocalEncyrptionKeyButton_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideLocalEncyrptionKeyPassword();
        }

        /// <summary>
        /// Reveals the local key under the same rule; a disabled but non-empty key box can still be
        /// revealed.
        /// </summary>
        private void ShowLocalEncyrptionKeyPassword()
        {
            if (!string.IsNullOrWhiteSpace(txtLocalEncyrptionKey.Password))
            {
                DisplayLocalEncyrptionKey.Text = txtLocalEncyrptionKey.Password;
                DisplayLocalEncyrptionKey.Visibility = Visibility.Visible;
                txtLocalEncyrptionKey.Visibility = Visibility.Hidden;
            }
            
        }

        /// <summary>
        /// Puts the local key's password box back in view whether or not it was hidden.
        /// </summary>
        private void HideLocalEncyrptionKeyPassword()
        {
            DisplayLocalEncyrptionKey.Visibility = Visibility.Hidden;
            txtLocalEncyrptionKey.Visibility = Visibility.Visible;
        }

        private void RemoteEncyrptionKeyButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ShowRemoteEncyrptionKeyPassword();
        }

        private void RemoteEncyrptionKeyButton_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            HideRemoteEncyrptionKeyPassword();
        }

        private void RemoteEncyrptionKeyButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HideRemoteEncyrptionKeyPassword();
        }

        private void RemoteEncyrptionKeyButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ShowRemoteEncyrptionKeyPassword();
        }

        private void RemoteEncyrptionKeyButton_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideRemoteEncyrptionKeyPassword();
        }

        /// <summary>
        /// Reveals the remote key under the same rule; after the remote box is cleared for panel
        /// type 0, there is nothing to show.
        /// </summary>
        private void ShowRemoteEncyrptionKeyPassword()
        {
            if (!string.IsNullOrWhiteSpace(txtRemoteEncyrptionKey.Password))
            {
                DisplayRemoteEncyrptionKey.Text = txtRemoteEncyrptionKey.Password;
                DisplayRemoteEncyrptionKey.Visibility = Visibility.Visible;
                txtRemoteEncyrptionKey.Visibility = Visibility.Hidden;
            }
            
        }

        /// <summary>
        /// Puts the remote key's password box back in view whether or not it was hidden.
        /// </summary>
        private void HideRemoteEncyrptionKeyPassword()
        {
            DisplayRemoteEncyrptionKey.Visibility = Visibility.Hidden;
            txtRemoteEncyrptionKey.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
