/*
 * A WPF editor tab for one intrusion panel user, held as an Itv2UserLite. Initialize resolves the
 * user from the optional arguments, sets the tab's image, name, DataObject and DataContext, and
 * reads two system settings into a static PIN flag. When the control first loads, EditLoaded
 * builds an EditorContainer from a name/description control and a UserDetails control and hooks
 * ValidateCoreDso into saving. It then locks editing when the linked personnel record is disabled
 * or the panel is synchronizing, and LoadContents switches between a loading placeholder and the
 * editor. Shutdown detaches the change handler and disposes the container.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TORLEVO.Enterprise.Client.Core.Objects;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Framework.Interfaces;

using Microsoft.Win32;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using LanneDex.NextGen.Common.SecurityObjects;

using static JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary;
using static JALBERIO.Unified.Client.Framework.ManagedResources;
using static JALBERIO.Unified.Client.Framework.Utilities;

namespace IntrusionUserAddin
{
    /// <summary>
    /// UserEdit.xaml.cs
    /// </summary>
#pragma warning disable CS0108
    public partial class UserEdit : UserControlBase, INotifyPropertyChanged, IDisposable
#pragma warning restore CS0108
    {
        #region Members
        /// <summary>
        /// The lite user being edited, set in Initialize only when a data object was resolved;
        /// ValidateCoreDso and Serialize read it directly rather than through DataObject.
        /// </summary>
        IntrusionLiteObjects.Itv2UserLite dataObject;
        /// <summary>
        /// These hide the base members with new; Initialize copies its arguments here so EditLoaded
        /// can pass the same values to the container's Initialize.
        /// </summary>
        private new IAppServices appServices;
        private new string uniqueInstance;
        private new DataSet optionalArgs;
        UserDetails userDetails;
        /// <summary>
        /// LoadContents shows the editor only when this, isLoaded and a non-null DataObject are all
        /// true; otherwise it shows the loading placeholder.
        /// </summary>
        private bool dataObjectLoaded;
        private bool isLoaded;
        private LoadingControl loadingControl;
        private string header;
        /// <summary>
        /// An empty delegate kept in a field so that AddValueChanged in EditLoaded and
        /// RemoveValueChanged in Shutdown use the same instance, which removal needs in order to
        /// match.
        /// </summary>
        private EventHandler dataObjectValueChanged = delegate { };
        NameDescriptionControl nameDescriptionControl;
        /// <summary>
        /// Static, so every UserEdit shares it: each constructor resets it to false, and Initialize
        /// sets it to true only when both system settings are on, so constructing a later editor
        /// clears it for editors already open.
        /// </summary>
        private static bool isPinFeatureEnabled;
        #endregion Members

        /// <summary>
        /// A default instance that is replaced by the CreateGui result in EditLoaded; when there is
        /// no data object this default is the one LoadContents, the save-new button step and
        /// Dispose work on.
        /// </summary>
        EditorContainer content = new EditorContainer();

        public UserEdit()
        {
            this.InitializeComponent();
            // EditLoaded unsubscribes itself, so the editor is built on the first Loaded event
            // only.
            this.Loaded += this.EditLoaded;
            isPinFeatureEnabled = false;
        }
        #region Properties

        /// <summary>
        /// Level of detail for this objects Editors
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(UserEdit), new UIPropertyMetadata(false));
        public bool InitiallyExpanded
        {
            get { return (bool)this.GetValue(InitiallyExpandedProperty); }
            set { this.SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Display Expander
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(UserEdit), new UIPropertyMetadata(true));
        public bool DisplayExpander
        {
            get { return (bool)this.GetValue(DisplayExpanderProperty); }
            set { this.SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The Header Name being used for this Editor
        /// </summary>
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName", typeof(object), typeof(UserEdit), new UIPropertyMetadata(""));
        /// <summary>
        /// Typed as object; Initialize fills it with the user's name, or with a resource string
        /// when the name is empty.
        /// </summary>
        public object TabDisplayName
        {
            get { return this.GetValue(TabDisplayNameProperty); }
            set { this.SetValue(TabDisplayNameProperty, value); }
        }

        /// <summary>
        /// The Header Image being used for this Editor
        /// </summary>
        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(UserEdit), new UIPropertyMetadata(null));
        public ImageSource TabImage
        {
            get { return (ImageSource)this.GetValue(TabImageProperty); }
            set { this.SetValue(TabImageProperty, value); }
        }
        #endregion Properties

        #region IPlugin Implementation
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            this.loadingControl = null;
            // Removes the delegate instance that EditLoaded registered, then lets the base shut
            // down before Dispose releases the container.
            DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(UserEdit)).RemoveValueChanged(this, this.dataObjectValueChanged);
            base.Shutdown();
            this.Dispose();
        }

        /// <summary>
        /// Resolves the user to edit from the optional arguments; when nothing resolves, DataObject
        /// stays null and EditLoaded leaves the editor unbuilt.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            this.appServices = appServices;
            this.uniqueInstance = uniqueInstance;
            this.optionalArgs = optionalArgs;

            CoreDSO dataObject = null;


            // The DataObject argument may arrive either as a live CoreDSO or as a string.
            if (optionalArgs.GetArgValue<Object>("DataObject", null) is CoreDSO)
            {
                dataObject = optionalArgs.GetArgValue<Object>("DataObject", null) as CoreDSO;
            }
            else
            {
                // Only a string containing a comma is treated as an XML-serialized
                // ObjectIdentifier; a missing argument defaults to "0", which has no comma, so no
                // lookup is made and dataObject stays null.
                if (optionalArgs.GetArgValue<string>("DataObject", "0").Contains(","))
                {
                    ObjectIdentifier ObjectID = XmlDeserializeObjectIdentifier(optionalArgs.GetArgValue<string>("DataObject", "0"));
                    dataObject = ClientServerConnection.Instance.FindCoreDSO(ObjectID, false) as CoreDSO;
                }
            }

            if (dataObject != null)
            {
                // The as-cast yields null when the lite object is not an Itv2UserLite.
                this.dataObject = dataObject.GetLiteDsoFromCoreDso() as IntrusionLiteObjects.Itv2UserLite;

                // The app services build a "ClassImage" element for the object's client type; only
                // an Image result contributes its Source to the tab.
                UIElement element = appServices.CreateUIElement(dataObject.TypeFullName.GetClientTypeFromDsoType(), "ClassImage", null) as UIElement;

                Image icon = element as Image;

                if (icon != null)
                {
                    TabImage = icon.Source;
                }

                TabDisplayName = this.dataObject.Name;
                if (TabDisplayName.Equals(""))
                {
                    TabDisplayName = ManagedResources.FindResourceString("ITV2Addin_NewUserTab");
                }
                // DataObject and DataContext both point at the same lite user, and
                // dataObjectLoaded lets LoadContents reveal the content once the control has
                // loaded.
                this.DataObject = this.dataObject;
                this.DataContext = this.dataObject;
                this.dataObjectLoaded = true;
            }

            // Kept for the loading placeholder's text in LoadContents.
            this.header = optionalArgs.GetArgValue("Header", string.Empty);
            //To check that licensed client is C•CURE Master.

            if (isCCureMasterAndPINFeatureEnabled())
            {
                // Nothing in this file sets the flag back to false other than the constructor.
                isPinFeatureEnabled = true;
            }
        }

        #endregion ContentControl

        #region Logic
        /// <summary>
        /// When the editor is loaded, builds the editor controls and locks editing for disabled personnel or a synchronizing panel.
        /// </summary>
        private void EditLoaded(object sender, RoutedEventArgs e)
        {
            this.isLoaded = true;

            if (this.DataObject != null)
            {
                this.dataObjectLoaded = true;


                // Registers the shared delegate for changes to DataObject; Shutdown removes it.
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(UserEdit)).AddValueChanged(this, this.dataObjectValueChanged);
                userDetails = new UserDetails(true);
                // The name is read-only from construction, so the later locking steps mainly take
                // effect by disabling userDetails.
                nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true ,IsEnabled=true,ReadOnlyName=true};

                UserControl[] editAddins = { nameDescriptionControl, userDetails };
                // CreateGui receives the two controls in this order, together with the data
                // object.
                this.content = EditorContainer.CreateGui(editAddins, this.DataObject);
                this.content.Initialize(this.appServices, this.uniqueInstance, this.optionalArgs);
                // ValidateCoreDso runs as the container's save check and returns false to reject
                // after showing a message.
                this.content.ValidateCoreDSO += this.ValidateCoreDso;
                this.itv2UserEditorgrid.Children.Add(this.content);
                this.content.DataContextChanged += this.EditDataContextChanged;
            }
            else
            {
                // With no data object, LoadContents will add the loading placeholder and collapse
                // the content.
                this.dataObjectLoaded = false;
            }
            //A user linked to disabled personnel is not editable
            if (this.DataObject != null)
            {
                IntrusionLiteObjects.Itv2UserLite user = this.DataObject as IntrusionLiteObjects.Itv2UserLite;
                if(user != null)
                {
                    // Guid.Empty means no linked personnel record, so the lookup is skipped.
                    if (user.PersonnelGUID != Guid.Empty)
                    {
                        object[] arguments = new object[] { user.PersonnelGUID };
                        PersonnelLite userLite = new PersonnelLite();
                        // A PersonnelLite instance is created only to supply its DsoType for the
                        // query by Guid.
                        CoreDSO personnelDSO = ClientServerConnection.Instance.FindCoreDSO(userLite.DsoType, "Guid = ?", arguments, false) as CoreDSO;
                        if (personnelDSO != null)
                        {
                            // The "Disabled" column is unboxed as bool; a disabled person makes
                            // the user details read-only.
                            if ((bool)personnelDSO["Disabled"])
                            {
                                nameDescriptionControl.ReadOnlyName = true;
                                userDetails.IsEnabled = false;
                            }
                        }
                    }
                }
            }

            // Loaded can fire again when the control re-enters the visual tree, so unsubscribing
            // keeps the editor from being rebuilt or duplicated.
            this.Loaded -= this.EditLoaded;
            this.LoadContents();

            // Hide the save new button
            this.content.SaveNewButton.Visibility = Visibility.Collapsed;

            //Lock editing while the panel is online or synchronizing.
            CoreDSO panelDSO = this.dataObject == null ? null : ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { this.dataObject.DeviceGUID.ToString() }, false) as CoreDSO;
            // The panel is looked up by the user's DeviceGUID as a string; only the Synchronizing
            // and StartSynchronization states lock the controls here.
            if (panelDSO != null)
            {
                if ((IntrusionLiteObjects.SynchronizationStatusLiteEnum)panelDSO["SynchronizationStatus"] == IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronizing || (IntrusionLiteObjects.SynchronizationStatusLiteEnum)panelDSO["SynchronizationStatus"] == IntrusionLiteObjects.SynchronizationStatusLiteEnum.StartSynchronization)
                {
                    nameDescriptionControl.ReadOnlyName = true;
                    userDetails.IsEnabled = false;
                }
            }

        }

        /// <summary>
        /// User PIN Editing Permission
        /// Checks for specific system variables and returns true if
        /// "UseCCureAsMasterUser" is Set and "UseGeneralPINForPINOnly" is set
        /// to true.
        /// </summary>
        /// <returns></returns>
        private bool isCCureMasterAndPINFeatureEnabled()
        {
            // Returns true only when the registry key exists and both system variables are found
            // with Category "Personnel" and BoolValue true; a missing key, a missing variable or
            // any exception gives false.
            try
            {
                // Only whether the key exists is used; none of its values are read.
                RegistryKey rKeySSetupPath = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Sensormatic Electronics Corporation\\SWHSystem\\Setup");
                if (rKeySSetupPath != null)
                {
                    bool isUseMasterUserEnable = false, isUsePINEnable = false;
                    //C•CURE master system variable string
                    string objName = string.Format(CultureInfo.InvariantCulture, "UseCCureAsMasterUser");

                    CoreDSO systemVariable = null;
                    if (objName.Length > 0)
                    {
                        // Looks up the first system variable by its Name.
                        systemVariable = ClientServerConnection.Instance.FindCoreDSO(string.Format(CultureInfo.InvariantCulture, "LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables"), "Name = ?", new object[] { objName }, false) as CoreDSO;

                        if (systemVariable != null)
                        {
                            CCureSystemVariablesLite var = GuiStaticLibrary.GetLiteDsoFromCoreDso(systemVariable) as CCureSystemVariablesLite;
                            // A variable counts only if it converts to the lite type, is in the
                            // "Personnel" category and is true.
                            if (var != null && var.Category == "Personnel")
                            {
                                if (var.BoolValue)
                                {
                                    isUseMasterUserEnable = true;
                                }
                            }
                        }
                    }

                    objName = string.Format(CultureInfo.InvariantCulture, "UseGeneralPINForPINOnly");
                    systemVariable = null;
                    if (objName.Length > 0)
                    {
                        // The second lookup follows the same steps for the PIN-only variable.
                        systemVariable = ClientServerConnection.Instance.FindCoreDSO(string.Format(CultureInfo.InvariantCulture, "LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables"), "Name = ?", new object[] { objName }, false) as CoreDSO;

                        if (systemVariable != null)
                        {
                            CCureSystemVariablesLite var = GuiStaticLibrary.GetLiteDsoFromCoreDso(systemVariable) as CCureSystemVariablesLite;
                            if (var != null && var.Category == "Personnel")
                            {
                                if (var.BoolValue)
                                {
                                    isUsePINEnable = true;
                                }
                            }
                        }
                    }
                    // Both settings must be on; for example, the first on and the second off gives
                    // false.
                    if (isUseMasterUserEnable && isUsePINEnable)
                    {
                        return true;
                    }

                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        //This and ValidateCoreDso are required to have the SaveViaButton work for one standalone tab (not paired with other tabs).
        private void EditDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var theData = (IntrusionLiteObjects.Itv2UserLite)this.DataObject;
        }

        /// <summary>
        /// Runs the save checks in order: synchronizing panel, offline panel, PIN restriction,
        /// access code, PIN equal to access code, then duplicates; each failure shows a message and
        /// returns false, except the offline case. For example, a panel that is found but offline,
        /// with a valid unique PIN, shows the warning and still returns true.
        /// </summary>
        private bool ValidateCoreDso(object sender, EventArgs e)
        {
            // This lookup matches the panel by DeviceID against ObjectID, whereas EditLoaded
            // matches by DeviceGUID.
            CoreDSO panelDSO = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2PanelTypeFullName, "ObjectID = ?", new object[] { this.dataObject.DeviceID }, false) as CoreDSO;
            if (panelDSO != null)
            {
                //  User Pin Is Creatable While Panel Sync Is Happening

                if ((IntrusionLiteObjects.SynchronizationStatusLiteEnum)panelDSO["SynchronizationStatus"] == IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronizing || (IntrusionLiteObjects.SynchronizationStatusLiteEnum)panelDSO["SynchronizationStatus"] == IntrusionLiteObjects.SynchronizationStatusLiteEnum.StartSynchronization)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                // Any state other than Online shows only a warning; validation continues and the
                // save can still succeed.
                if ((IntrusionLiteObjects.OnlineStatusLiteEnum)panelDSO["OnlineStatus"] != IntrusionLiteObjects.OnlineStatusLiteEnum.Online)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2UserDefAttrError"), ManagedResources.FindResourceString("ITV2WarningMessage"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            //Validate access code only if "UseCCureAsMaster" and "UseGeneralPINForPINOnly" setting on
            //C•CURE is enabled and access code is modified otherwise don't validate   
            if ((isPinFeatureEnabled) && (!userDetails.usercodeUpdateAllowed()))
                {
                    // Reached only when the static PIN flag is set and userDetails reports that
                    // the code may not be updated.
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITv2UserPinUpdateRestricted"), ManagedResources.FindResourceString("Itv2UserMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            // The access code check always runs, whether or not the PIN feature is enabled.
            if(!userDetails.ValidateAccessCode())
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITv2UserPinLengthValidation"), ManagedResources.FindResourceString("Itv2UserMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            if (userDetails.IsUserPinSameAsAccessCode())
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2UserPinAsMasterCodeValidation"), ManagedResources.FindResourceString("Itv2UserMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            if (panelDSO != null)
            {
                // The first duplicate check passes the PIN, device and user index; the second
                // passes only the PIN and device, and both show the same message.
                if (userDetails.CheckDuplicatUserObject(dataObject.UserPin, dataObject.DeviceID, dataObject.UserIndex))
                        {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITv2UserPinAlreadyExists"), ManagedResources.FindResourceString("Itv2UserMessageBoxCaption"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return false;
                    }
                if(userDetails.CheckDuplicatUserPinForDevice(dataObject.UserPin, dataObject.DeviceID))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ITv2UserPinAlreadyExists"), ManagedResources.FindResourceString("Itv2UserMessageBoxCaption"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return false;
                }
                // The UI refresh runs only after every check has passed and the panel was found.
                userDetails.UpdateUI();
            }
            return true;
            
        }

        /// <summary>
        /// Load the gui controls when the object info and gui controls are loaded
        /// </summary>
        private void LoadContents()
        {
        
            if (this.content != null)
            {
                // All three conditions must hold; LoadContents runs from EditLoaded after isLoaded
                // is set, so a null DataObject is what normally keeps the placeholder showing.
                if (this.DataObject != null && this.dataObjectLoaded && this.isLoaded)
                {
                    // Removes the placeholder once and clears the field so a later call does not
                    // remove it again.
                    if (this.loadingControl != null)
                    {
                        this.itv2UserEditorgrid.Children.Remove(this.loadingControl);
                        this.loadingControl = null;
                    }

                    this.content.Visibility = Visibility.Visible;
                }
                else
                {
                    // The placeholder is created and added only once; it shows the header read in
                    // Initialize.
                    if (this.loadingControl == null)
                    {
                        this.loadingControl = new LoadingControl();
                        this.itv2UserEditorgrid.Children.Add(this.loadingControl);
                        this.loadingControl.LoadingText = this.header;
                    }

                    this.content.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion Logic

        #region Overrides



        #region Common

        /// <summary>
        /// Method for Compare
        /// </summary>
        /// <returns></returns>
        public override bool Compare(DataSet args, bool subset)
        {
            // Matches this tab when a container exists and EditorCompare accepts its DataObject
            // against the given arguments.
            return (this.content != null && GuiStaticLibrary.EditorCompare(this.content.DataObject as DsoLiteBase, args));
        }
        #endregion Common

        #region DataObject
        /// <summary>
        /// Data Object for this Editor
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(UserEdit));
        /// <summary>
        /// Registered without metadata, so it is null until Initialize assigns the lite user.
        /// </summary>
        public object DataObject
        {
            get { return this.GetValue(DataObjectProperty); }
            set { this.SetValue(DataObjectProperty, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
        }
        #endregion DataObject

        #region Serialization
        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            // Writes the lite user into the supplied document through SerializeOptionalArgs.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, dataObject);
        }
        #endregion Serialization

        #region IDisposable Implementation

        /// <summary>
        /// Releases the container through Dispose(true); Shutdown calls this as its last step.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed container is disposed, and only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.content != null)
                {
                    this.content.Dispose();
                }
            }
        }
        #endregion IDisposable Implementation
        #endregion Overrides
    }

}
