/*
 * Edits one intrusion-panel user record, taken from DataObject, in a WPF control. On Loaded, a new
 * user gets default flags and a panel selector. An existing user gets its panel name, a PIN length
 * taken from the panel's access code, and any linked personnel name. Choosing a panel assigns the
 * lowest free user index and a generated name. Key and text handlers keep the PIN to digits within
 * that length. The view-code button reveals the PIN only while pressed, and is shown only when the
 * operator passes a verb authorization on the panel. The userLite and UserPinLength fields are set
 * by loading or panel selection and read by the handlers and validation helpers, so a panel must
 * be resolved first.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Objects;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using Microsoft.Win32;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using EncryptDecryptEngine = IntrusionLiteObjects.EncryptDecryptEngine;

#endregion using

namespace IntrusionUserAddin
{
    /// <summary>
    /// Interaction logic for UserDetails.xaml
    /// </summary>
    public partial class UserDetails : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false; the constructor always overwrites it with its expanded argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(UserDetails),
                                       new UIPropertyMetadata(false));

        /// <summary>
        /// Defaults to true; nothing else in the class reads or sets it.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(UserDetails),
                                       new UIPropertyMetadata(true));

        /// <summary>
        /// The default title is looked up from resources once, when the class's static fields are
        /// initialized, and is shared by every instance that does not set HeaderTitle.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(UserDetails),
                                        new UIPropertyMetadata(ManagedResources.FindResourceString("Itv2UserDetails")));

        /// <summary>
        /// The user record being edited, read from DataObject in the load and panel-selection
        /// handlers. CheckandUpdateUserIndex, ValidateAccessCode, IsUserPinSameAsAccessCode and
        /// UpdateUI read it without a null check, so they expect it to be assigned already.
        /// </summary>
        private IntrusionLiteObjects.Itv2UserLite userLite;
        /// <summary>
        /// Number of PIN digits allowed, equal to the resolved panel's access code length. It stays
        /// zero until a panel is found, and the input handlers treat zero as "no panel selected".
        /// </summary>
        private int UserPinLength;
        /// <summary>
        /// Set only from the verb authorization result in DisplayEyeControlForPrivilegedOperator.
        /// </summary>
        private bool isPrivilegeViewEncryptedTextEnabled;

        /// <summary>
        /// Static, so it is shared by every UserDetails instance, and each constructor resets it to
        /// false for all of them. The load handler disables the PIN box only when this is true and
        /// the user is linked to personnel.
        /// </summary>
        private static bool isPinFeatureEnabled;

        public UserDetails(bool expanded)
        {
            InitializeComponent();
            // The setup reads DataObject, so it runs on Loaded rather than in the constructor.
            Loaded += UserDetailsLoaded;
            InitiallyExpanded = expanded;
            isPrivilegeViewEncryptedTextEnabled = false;
            isPinFeatureEnabled = false;
        }

        /// <summary>
        /// Device id 0 means no panel is assigned and returns null without a server query. Null is
        /// also returned when no panel row matches or the result is not a CoreDSO.
        /// </summary>
        private CoreDSO GetPanel(int deviceId)
        {
            CoreDSO panel = null;
            if (deviceId != 0)
            {
                panel = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "ObjectId = ?", new object[] { deviceId }) as CoreDSO;
            }
            return panel;
        }

        /// <summary>
        /// Builds (ObjectId, Name) pairs from the DataTable of the panel collection. The list is
        /// empty when the query returns nothing or no IDataServiceCollection.
        /// </summary>
        private static List<KeyValuePair<int, string>> GetAllPanels()
        {
            var panelList = new List<KeyValuePair<int, string>>();
            var criteria = new LanneDex.CrossFire.Common.Core.CollectionCriteria(typeof(Itv2IntrusionPanel), "", null);
            {
                if ((ClientServerConnection.Instance.FindCollection(criteria) as IDataServiceCollection) is IDataServiceCollection dsoCollection && dsoCollection != null && dsoCollection.Any())
                {
                    DataTable dt = dsoCollection.DataTable;
                    for (int panelcount = 0; panelcount < dt.Rows.Count; panelcount++)
                    {
                        var kv = new KeyValuePair<int, string>(Convert.ToInt32(dt.Rows[panelcount]["ObjectId"]), dt.Rows[panelcount]["Name"].ToString());
                        panelList.Add(kv);
                    }
                }
            }
            return panelList;
        }

        /// <summary>
        /// Panel-selector click handler. Only a dialog result of true with at least one selection
        /// continues, and only the first selected object is used.
        /// </summary>
        private void SelectPanel(object sender, RoutedEventArgs e)
        {
            List<Type> types = new List<Type>() { typeof(IntrusionLiteObjects.Itv2PanelLite) };

            var objectSelector = new ObjectSelectorWindow(types, true);
            objectSelector.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;
            if (objectSelector.ShowDialog() == true)
            {
                if (objectSelector.SelectedObjectList.Count > 0)
                {
                    CoreDSO itv2Panel = objectSelector.SelectedObjectList[0] as CoreDSO;
                    if (itv2Panel != null)
                    {
                        var panel = GuiStaticLibrary.GetLiteDsoFromCoreDso(itv2Panel) as IntrusionLiteObjects.Itv2PanelLite;
                        // DeviceID must be assigned before CheckandUpdateUserIndex and
                        // DisplayEyeControlForPrivilegedOperator run, because both look the panel
                        // up again through userLite.DeviceID.
                        userLite = DataObject as IntrusionLiteObjects.Itv2UserLite;
                        if (userLite != null && panel != null)
                        {
                            userLite.DeviceID = panel.ObjectID;
                            CheckandUpdateUserIndex();
                            DisplayEyeControlForPrivilegedOperator();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether CCure is used as master for users and a general PIN is used for PIN-only access.
        /// </summary>
        /// <returns></returns>
        private static bool isCCureMasterAndPINFeatureEnabled()
        {
            // Any exception, from the registry or the server lookups, falls through to the final
            // return false.
            try
            {
                // The variables are checked only when this registry key exists; without it the
                // result is false.
                if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Sensormatic Electronics Corporation\SWHSystem\Setup") != null)
                {
                    bool isCCureMasterEnabled = false;
                    bool isGeneralPINEnabled = false;

                    // *  Check for the system variable that says that the system
                    // * is being used with CCure as master.

                    string sysvarname = string.Format(CultureInfo.InvariantCulture, "UseCCureAsMasterUser");

                    // A variable counts as enabled only when its row is found, it converts to
                    // CCureSystemVariablesLite, its Category is "Personnel" and its BoolValue is
                    // true.
                    CoreDSO FieldDso = null;
                    if (sysvarname.Length > 0)
                    {
                        FieldDso = ClientServerConnection.Instance.FindCoreDSO(string.Format(CultureInfo.InvariantCulture, "LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables"), "Name = ?", new object[] { sysvarname }) as CoreDSO;
                        if (FieldDso != null)
                        {
                            var SysVarLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(FieldDso) as CCureSystemVariablesLite;
                            if (SysVarLite != null && SysVarLite.Category == "Personnel")
                            {
                                if (SysVarLite.BoolValue)
                                {
                                    isCCureMasterEnabled = true;
                                }
                            }
                        }
                    }

                    // * Check for the system variable that says that the system is using
                    // * a general user code systemwide.

                    sysvarname = string.Format(CultureInfo.InvariantCulture, "UseGeneralPINForPINOnly");

                    // Cleared so that a result from the first lookup cannot leak into the second.
                    FieldDso = null;
                    if (sysvarname.Length > 0)
                    {
                        FieldDso = ClientServerConnection.Instance.FindCoreDSO(string.Format(CultureInfo.InvariantCulture, "LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables"), "Name = ?", new object[] { sysvarname }) as CoreDSO;
                        if (FieldDso != null)
                        {
                            var SysVarLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(FieldDso) as CCureSystemVariablesLite;
                            if (SysVarLite != null && SysVarLite.Category == "Personnel")
                            {
                                if (SysVarLite.BoolValue)
                                {
                                    isGeneralPINEnabled = true;
                                }
                            }
                        }
                    }
                    // Both variables must be enabled. For example, master true and general PIN
                    // false gives false.
                    return isCCureMasterEnabled && isGeneralPINEnabled;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        public bool IsPrivilegeViewEncryptedTextEnabled
        {
            get { return isPrivilegeViewEncryptedTextEnabled; }
            set { isPrivilegeViewEncryptedTextEnabled = value; }
        }

        ///<sumary>
        /// Event to load UI from data.
        /// </sumary>
        private void UserDetailsLoaded(object sender, RoutedEventArgs e)
        {
            // The XAML bindings target the record through DataContext. If DataObject is not an
            // Itv2UserLite, neither branch runs and the handler stays attached, so the next Loaded
            // tries again.
            userLite = DataObject as IntrusionLiteObjects.Itv2UserLite;
            DataContext = userLite;

            // A new user defaults to zone bypass and remote access and may choose its panel. The
            // view-code button stays hidden until a panel is chosen and authorization is checked.
            if (userLite != null && userLite.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
            {
                userLite.IsZoneBypass = true;
                userLite.IsRemoteAccess = true;
                BtnPanelSelector.Visibility = Visibility.Visible;
                TxtPanelName.Visibility = Visibility.Visible;
                LblPanelName.Visibility = Visibility.Visible;
                BtnViewUserCode.Visibility = Visibility.Hidden;
                Loaded -= UserDetailsLoaded;
            }
            else if (userLite != null)
            {
                // An existing user's panel is fixed, so the selector and panel-name fields are
                // collapsed.
                BtnPanelSelector.Visibility = Visibility.Collapsed;
                TxtPanelName.Visibility = Visibility.Collapsed;
                LblPanelName.Visibility = Visibility.Collapsed;

                var panel = GetPanel(userLite.DeviceID);
                if (panel != null)
                {
                    var panelLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(panel) as IntrusionLiteObjects.Itv2PanelLite;
                    if (panelLite != null)
                    {
                        userLite.PanelName = string.Format(CultureInfo.InvariantCulture, panelLite.Name);
                        // The PIN length follows the panel access code. For example, an access
                        // code of "1234" allows four-digit PINs. If the panel cannot be resolved,
                        // UserPinLength stays 0.
                        UserPinLength = panelLite.AccessCode.Length;

                        // A linked personnel record supplies the displayed name as last name,
                        // underscore, first name, looked up by GUID.
                        if (userLite.PersonnelGUID != Guid.Empty)
                        {
                            var personnel = new LanneDex.NextGen.Common.SecurityObjects.PersonnelLite();
                            string whereClause = "GUID = ? ";
                            object[] args = new object[] { userLite.PersonnelGUID };

                            var personnelDso = ClientServerConnection.Instance.FindCoreDSO(personnel.DsoType, whereClause, args) as CoreDSO;
                            if (personnelDso != null)
                            {
                                userLite.PersonnelName = personnelDso["LastName"].ToString() + "_" + personnelDso["FirstName"].ToString();
                                this.txtPersonnelName.Text = userLite.PersonnelName;
                            }
                        }
                        // The PIN box is disabled only when the static feature flag is set and
                        // usercodeUpdateAllowed reports a personnel link.
                        if (isPinFeatureEnabled && !usercodeUpdateAllowed())
                        {
                            txtUserPin.IsEnabled = false;
                        }
                        //Display -- View User PIN
                        DisplayEyeControlForPrivilegedOperator();
                    }
                }

                // Once a user has been loaded the handler is removed, so a later Loaded does not
                // run this setup again.
                Loaded -= UserDetailsLoaded;
            }
        }


        /// <summary>
        /// Flow --> Read Panel and Check for User AccessCode is Privileged for 'ViewEncrypted Text' or not.
        /// </summary>
        private void DisplayEyeControlForPrivilegedOperator()
        {
            // A null userLite or an unresolved panel leaves the button's visibility as it was.
            if (userLite != null)
            {
                var panel = GetPanel(userLite.DeviceID);
                if ((panel != null) && GuiStaticLibrary.GetLiteDsoFromCoreDso(panel) is IntrusionLiteObjects.Itv2PanelLite)
                {
                    BtnPanelSelector.Visibility = Visibility.Collapsed;
                    // The panel is looked up a second time so it can be passed as the target of
                    // the authorization verb; if not found, the verb gets a null target list.
                    CoreDSO itv2Panel = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "ObjectID = ?", new object[] { userLite.DeviceID }) as CoreDSO;
                    AddInVerb DenyViewUserCodeAddInVerb = new AddInVerb(string.Empty, typeof(IntrusionLiteObjects.Itv2PanelLite).FullName, itv2Panel != null ? new CoreDSO[] { itv2Panel } : null, UserAddin.DenyViewEncryptedText, null, null, 0, true, null);
                    // The verb is built for UserAddin.DenyViewEncryptedText on this panel. The
                    // authorization result alone decides whether the view-code button shows.
                    // Hidden is used rather than Collapsed, so the button keeps its layout space.
                    IsPrivilegeViewEncryptedTextEnabled = Authorization.GetVerbAuthorization(DenyViewUserCodeAddInVerb, false);
                    if (IsPrivilegeViewEncryptedTextEnabled == true)
                    {
                        BtnViewUserCode.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        BtnViewUserCode.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
        }

        // Text input handler for User Pin number, rejects non-digit input
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // With no panel resolved, a warning is shown, but the input is not blocked here; the
            // character checks below still run.
            if (UserPinLength == 0)
            {
                var message = ManagedResources.FindResourceString("Itv2UserPanelNotSelected");
                var caption = ManagedResources.FindResourceString("ITV2WarningMessage");

                GuiStaticLibrary.DisplayMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            if (e.Text.Length < UserPinLength)
                e.Handled = false;

            // Any non-digit character in the composed text marks the event handled, so the whole
            // input is dropped. Digits pass unchanged, and this handler does not cap the length.
            foreach (char nonDigit in e.Text.Where(c => !char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// KeyEventHandler for User Pin number with defined pincode length
        /// </summary>
        private void ValidateUserPin(object sender, KeyEventArgs e)
        {
            // The length check reads tb.Text, so sender is expected to be a TextBox.
            var tb = sender as System.Windows.Controls.TextBox;

            if (UserPinLength == 0)
            {
                var message = ManagedResources.FindResourceString("Itv2UserPanelNotSelected");
                var caption = ManagedResources.FindResourceString("ITV2WarningMessage");

                GuiStaticLibrary.DisplayMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // True while there is room for one more character. For example, with length 4, "123"
            // gives true and "1234" gives false.
            bool textLengthCheck = (tb.Text.Length < UserPinLength);
            bool keyCheck = (e.Key == Key.Back || e.Key == Key.Delete ||
                            (e.Key >= Key.Left && e.Key <= Key.Down) ||
                            ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
                            (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)));

            // Backspace, Delete and the arrow keys (Left through Down in key order) always pass,
            // even at full length. Any other key passes only when it is a top-row or keypad digit
            // and there is room. With UserPinLength 0, every digit is blocked because 0 < 0 is
            // false.
            if (e.Key == Key.Back || e.Key == Key.Delete || (e.Key >= Key.Left && e.Key <= Key.Down))
                e.Handled = false;
            else
                if (textLengthCheck && keyCheck)
                    e.Handled = false;
                else
                    e.Handled = true;
        }

        // Assign the next free user index for the selected panel
        private void CheckandUpdateUserIndex()
        {
            //Panel selection - Populate user and Index
            var panel = GetPanel(userLite.DeviceID);
            // Reads userLite.DeviceID, so userLite must be assigned; SelectPanel assigns it before
            // calling.
            if (panel != null)
            {
                var panelLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(panel) as IntrusionLiteObjects.Itv2PanelLite;
                if ((panelLite != null))
                {
                    // Updates the allowed PIN length for the newly selected panel.
                    UserPinLength = panelLite.AccessCode.Length;
                }
                // Only new users receive an index. The name is cleared first, so it stays empty
                // when the panel does not convert or is full.
                if (userLite.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
                {
                    userLite.Name = "";
                    if (panelLite != null)
                    {
                        int pannelID = panelLite.ObjectID;

                        List<int> userIndexsList = new List<int>();
                        string whereClause = null;
                        object[] args = new object[] { };

                        whereClause = "DeviceID = ? ";
                        args = new object[] { pannelID };
                        // Fetches every user on the panel in one page, since PageSize is
                        // Int32.MaxValue, so all indexes in use are seen.
                        var coll = new LanneDex.CrossFire.Common.Core.CollectionCriteria()
                        {
                            TypeFullName = new Itv2UserLite().DsoType,
                            WhereClause = whereClause,
                            Arguments = args,
                            PageSize = Int32.MaxValue,
                            PageNumber = 1,
                        };

                        var collection = ClientServerConnection.Instance.FindObservableCollection(coll, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                        if (collection != null)
                        {
                            // Reads the UserIndex of each existing user on the panel.
                            userIndexsList = (collection.Select(obj => (int)obj["UserIndex"])).ToList();
                        }
                        int userMaxLimit = panelLite.MaxUsers;
                        // Checks capacity by comparing the number of users on the panel with
                        // MaxUsers - 1.
                        if (userIndexsList.Count < (userMaxLimit - 1))
                        {
                            // Picks the lowest index from 2 upward that is not in use. For
                            // example, MaxUsers 10 with indexes {2,3,5} in use: 3 < 9, Range(2,
                            // 11) runs 2..12, and the first free index is 4, giving the name
                            // "<resource>_4_<panel name>".
                            var newIndex = Enumerable.Range(2, userMaxLimit + 1).Except(userIndexsList).First();
                            userLite.Name = ManagedResources.FindResourceString("DalroMexUserUserName") + "_" + newIndex.ToString(CultureInfo.InvariantCulture) + "_" + panelLite.Name;
                            userLite.UserIndex = newIndex;
                            userLite.DeviceID = panelLite.ObjectID;
                            userLite.PanelName = string.Format(CultureInfo.InvariantCulture, panelLite.Name);
                        }
                        else
                        {
                            // When the panel is full, the panel name, index and PIN are cleared
                            // and a warning is shown.
                            userLite.PanelName = "";
                            userLite.UserIndex = 0;
                            userLite.UserPin = "";
                            string message = ManagedResources.FindResourceString("DalroMexUsersMaxUserPerPanelError");
                            string caption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                            GuiStaticLibrary.DisplayMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        // The collection is disposed after its indexes are copied; the
                        // null-conditional call handles a failed cast.
                        collection?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// The control publishes no events or methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }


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

        /// <summary>
        /// Has no metadata, so the default is null. The load and panel-selection handlers read the
        /// record being edited from here.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
           DependencyProperty.Register("DataObject", typeof(object), typeof(UserDetails));

        /// <summary>
        /// The user code can only be updated when the user is not linked to personnel.
        /// </summary>
        /// <returns></returns>
        internal bool usercodeUpdateAllowed()
        {
            // A user linked to personnel (non-empty PersonnelGUID) may not change its code. A null
            // userLite or an unlinked user returns true.
            if (userLite != null)
            {
                var personnelGUID = userLite.PersonnelGUID;

                if (personnelGUID != Guid.Empty)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks that the user PIN has the same length as the panel access code.
        /// </summary>
        /// <returns></returns>
        internal bool ValidateAccessCode()
        {
            // The PIN is valid when its length equals the panel access code's length. For example,
            // "1234" against "56" gives false. A null UserPin converts to "" and so fails unless
            // the code is empty. If no panel is found, the result is true.
            bool isValidAccessCode = false;
            var panel = GetPanel(userLite.DeviceID);
            if (panel != null)
            {
                var panelLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(panel) as IntrusionLiteObjects.Itv2PanelLite;
                if (panelLite != null)
                {
                    string panelAccessCode = panelLite.AccessCode.ToString();
                    string userPinCode = Convert.ToString(userLite.UserPin);
                    isValidAccessCode = (panelAccessCode.Length == userPinCode.Length);
                }
            }
            else
            {
                isValidAccessCode = true;
            }
            return isValidAccessCode;
        }

        /// <summary>
        /// Checks whether the user PIN is the same as the panel access code.
        /// </summary>
        /// <returns></returns>
        internal bool IsUserPinSameAsAccessCode()
        {
            // Ordinal string comparison of the PIN and the panel access code. If no panel is
            // found, the result is true.
            bool isAccessCodeSameAsUserPin = false;
            var panel = GetPanel(userLite.DeviceID);
            if (panel != null)
            {
                var panelLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(panel) as IntrusionLiteObjects.Itv2PanelLite;
                if (panelLite != null)
                {
                    var panelAccessCode = panelLite.AccessCode.ToString();
                    var userPinCode = Convert.ToString(userLite.UserPin);
                    isAccessCodeSameAsUserPin = (userPinCode == panelAccessCode);
                }
            }
            else
            {
                isAccessCodeSameAsUserPin = true;
            }

            return isAccessCodeSameAsUserPin;
        }

        /// <summary>
        /// Checks whether another user of the panel already has the given user code.
        /// </summary>
        /// <param name="userCode"></param>
        /// <param name="panelId"></param>
        /// <param name="userIndex"></param>
        /// <returns></returns>
        public bool CheckDuplicatUserObject(string userCode, int panelId, int userIndex)
        {
            // True when another user on the same panel, with a different UserIndex, has this
            // UserPin. userCode is compared exactly as passed, with no encryption applied here.
            var Duplicatedso = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2UserTypeFullName, "UserPin = ? and DeviceID = ? and UserIndex != ?", new object[] { userCode, panelId, userIndex }) as CoreDSO;
            if (Duplicatedso != null)
            {
                return true;
            }
            return false;
        }

        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // Bindings and styles call SetValue directly and skip this wrapper, so
                // PropertyChanged is raised only when code assigns the property.
                OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void UpdateUI()
        {
            // For a new user the selector is collapsed. userLite must already be assigned.
            if (userLite.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
            {
                BtnPanelSelector.Visibility = Visibility.Collapsed;
            }
        }

        #region View User PIN Handling

        /// <summary>
        /// The PIN is revealed while a key or mouse button is held on the button. Release or mouse
        /// leave hides it again, so it is never left visible.
        /// </summary>
        private void UserCodeButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ShowUserCodePassword();
        }

        private void UserCodeButton_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            HideUserCodePassword();
        }

        private void UserCodeButton_MouseLeave(object sender, MouseEventArgs e)
        {
            HideUserCodePassword();
        }

        private void UserCodeButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ShowUserCodePassword();
        }

        private void UserCodeButton_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideUserCodePassword();
        }

        private void ShowUserCodePassword()
        {
            // The boxes are swapped only when the password has non-whitespace text. The plain PIN
            // is copied into DisplayUserCode and the password box is hidden in its place.
            if (!string.IsNullOrWhiteSpace(txtUserPin.Password))
            {
                this.DisplayUserCode.Text = txtUserPin.Password;
                this.DisplayUserCode.Visibility = Visibility.Visible;
                this.txtUserPin.Visibility = Visibility.Hidden;
            }
        }

        private void HideUserCodePassword()
        {
            // Always restores the password box, even if nothing was revealed.
            this.DisplayUserCode.Visibility = Visibility.Hidden;
            this.txtUserPin.Visibility = Visibility.Visible;
        }

        #endregion View User PIN Dynamic Handling

        internal bool CheckDuplicatUserPinForDevice(string userCode, int panelId)
        {
            // The query matches UserPin against the encrypted form of userCode, produced by
            // EncryptDecryptEngine.Encrypt with true.
            string decodeNewUserPin = EncryptDecryptEngine.Encrypt(userCode, true);
            LanneDex.CrossFire.Common.Core.CollectionCriteria collection;
            LanneDex.CrossFire.Common.Core.CollectionCriteria cCriteria =
                new LanneDex.CrossFire.Common.Core.CollectionCriteria(typeof(Itv2IntrusionUsers), null, null) { WhereClause = "UserPin = ? and DeviceID = ?", Arguments = new object[] { decodeNewUserPin, panelId } };
            collection = cCriteria;
            var user = DataObject as Itv2UserLite;
            var userCodeList = new List<string>();
            int curUserObjectId = 0;

            // A new user has no stored row yet, so int.MinValue excludes nothing. An existing user
            // excludes its own ObjectID, so keeping its current PIN is not reported as a
            // duplicate.
            if (user.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
            {
                curUserObjectId = int.MinValue;
            }
            else
            {
                curUserObjectId = user.ObjectID;
            }

            if ((ClientServerConnection.Instance.FindCollection(collection) as IDataServiceCollection) is IDataServiceCollection dsoCollection)
            {
                if ((dsoCollection).Count > 0)
                {
                    dsoCollection.LoadContainerOnEnumeration = false; //to speed things up

                    // Collects the distinct PINs of the other matching users on the panel. Any
                    // entry means the code is already taken.
                    foreach (var currentItem in dsoCollection.Cast<Itv2IntrusionUsers>().Cast<Itv2IntrusionUsers>().Where(pType => pType.ObjectID != curUserObjectId))
                    {
                        if (!userCodeList.Contains(currentItem.UserPin))
                        {
                            userCodeList.Add(currentItem.UserPin);
                        }
                    }

                    // Disposed only on the branch where the collection had rows.
                    dsoCollection.Dispose();
                }
            }

            // Any matching user makes the result true and writes a trace message; otherwise the
            // result is false.
            if (userCodeList.Any())
            {
                Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "Duplicate Access code exists for User for the Panel"));
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
