/*
 * Edits the network settings of an intrusion panel. The panel object arrives through DataObject
 * and becomes the DataContext on the first Loaded event. SavePanelDetails later checks the text
 * boxes and writes them back. Saving first pushes a CommandChannelStatus value to the server from
 * the panel's Enabled flag, then runs field checks and server lookups for another panel with the
 * same name, IP address or alarm port, each lookup built by GetIfExistsCriteria. A message box and
 * a false return stop the save at the first failed check, and the five fields are copied onto the
 * panel only when every check passes. SaveCompleted afterwards refills the boxes with a fresh
 * panel's defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using LanneDex.CrossFire.Common.Core;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using JALBERIO.Unified.Client.Core.Misc;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPanelAddin
{
    /// <summary>
    /// Interaction logic for GalaxyPanelConfigurationExpander.xaml
    /// </summary>
    public partial class GalaxyPanelConfigurationExpander : UserControlBase, INotifyPropertyChanged
    {
        #region Private Properties
        /// <summary>
        /// The panel being edited. It is set on first load and again from DataObject at every
        /// SavePanelDetails call, and it is null when DataObject holds another type.
        /// </summary>
        GalaxyPanelLite panelLite;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GalaxyPanelConfigurationExpander"/> class.
        /// </summary>
        public GalaxyPanelConfigurationExpander(bool expanded)
        {
            InitializeComponent();
            // The panel is taken from DataObject at load time, not in the constructor, and the
            // handler detaches itself after its first run.
            Loaded += new RoutedEventHandler(PanelExpanderLoaded);
            // Overrides the registered default of false for the InitiallyExpanded dependency
            // property.
            InitiallyExpanded = expanded;
        }

        /// <summary>
        /// This constructor calls neither InitializeComponent nor the Loaded hookup, so the named
        /// text boxes and the DataContext binding set up by the other constructor are not created.
        /// </summary>
        public GalaxyPanelConfigurationExpander()
        { }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns false after showing a message for the first failed check, and true otherwise.
        /// The dso argument is used only to reach the server key for the status update; the values
        /// come from the text boxes and the panel comes from DataObject.
        /// </summary>
        public bool SavePanelDetails(CoreDSO dso)
        {
            // DataObject is read again on every save, so its latest value is used. When it is not
            // a GalaxyPanelLite, every check is skipped and the method returns true.
            panelLite = DataObject as GalaxyPanelLite;
            if (panelLite != null)
            {
                // The status update is sent to the server before any validation, so a later false
                // return does not undo it.
                if (panelLite.CommandChannelStatus != ChannelStatusEnum.Online
                    || panelLite.CommandChannelStatus != ChannelStatusEnum.Idle)
                {
                    //if panel is disabled, set CCS to disconnected
                    if (!panelLite.Enabled)
                    {
                        if ((dso.ToDataServiceObject() != null) && null != dso.ToDataServiceObject().ObjectKey)
                        {
                            // The two arrays are matched by index: the property name at index 0
                            // receives the value at index 0, here Disabled for a disabled panel.
                            ClientServerConnection.Instance.UpdateObject(dso.ToDataServiceObject().ObjectKey, new string[] { "CommandChannelStatus" }, new object[] { ChannelStatusEnum.Disabled });
                        }
                    }
                    //if panel is enabled and not connected, set CCS to Connecting
                    else
                    {
                        // An enabled panel that is not Online is set to Idle, and an Online panel
                        // keeps its status.
                        if (panelLite.Enabled && panelLite.CommandChannelStatus != ChannelStatusEnum.Online)
                        {
                            if ((dso.ToDataServiceObject() != null) && null != dso.ToDataServiceObject().ObjectKey)
                            {
                                ClientServerConnection.Instance.UpdateObject(dso.ToDataServiceObject().ObjectKey, new string[] { "CommandChannelStatus" }, new object[] { ChannelStatusEnum.Idle });
                            }
                        }
                    }
                }
            }

            if (panelLite != null)
            {
                // Asks the server for other panels with this name. For a stored panel its own
                // ObjectID is excluded, so re-saving an unchanged name does not match the panel
                // itself.
                var duplicatePanels = ClientServerConnection.Instance.FindObservableCollection(GetIfExistsCriteria("Name", panelLite, panelLite.Name), false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;

                if (duplicatePanels != null && duplicatePanels.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelNameExistsError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }

                // The text is trimmed only for this emptiness test; the length check and the saved
                // value use the untrimmed text.
                if (string.IsNullOrEmpty(txtPanelAccountNumber.Text.Trim()))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelAccountNumEmptyError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }

                // More than 10 characters fails with the same message as an empty number, for
                // example "12345678901", which has 11 characters.
                if (txtPanelAccountNumber.Text.Length > 10)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelAccountNumEmptyError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }
                //verify that panel account number starts with a digit
                System.Text.RegularExpressions.Regex PanelPattern = new System.Text.RegularExpressions.Regex("^[0-9]");
                // Only the first character is tested: "1ABC" passes and "A123" fails.
                if (!PanelPattern.IsMatch(txtPanelAccountNumber.Text))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelAccountNumberNotValidError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }

                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
                // An empty box also fails the regex, so empty and malformed addresses both end
                // with the same message.
                if (string.IsNullOrEmpty(txtPanelIPAddress.Text) || ((!string.IsNullOrEmpty(txtPanelIPAddress.Text) && !regex.IsMatch(txtPanelIPAddress.Text))))
                {
                    if (!regex.IsMatch(txtPanelIPAddress.Text))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_Panel_IpAddressNotValid"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(txtPanelIPAddress.Text) )
                {
                    if (Convert.ToInt32(txtPanelIPAddress.Text.Split(new char[] { '.' }, 4)[0].Trim()) == 0 )
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_Panel_IpAddressNotValid"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                        return false;
                    }
                }

                if (string.IsNullOrEmpty(txtCommandPort.Text))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelCommandPortEmptyError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }
                // Requires one to five digits: "8080" passes, while "80a" and "123456" fail. Empty
                // text was already caught above, and both checks show the same message.
                System.Text.RegularExpressions.Regex CommandPortPattern = new System.Text.RegularExpressions.Regex("^[0-9]{1,5}$");
                if (!CommandPortPattern.IsMatch(txtCommandPort.Text))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelCommandPortEmptyError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }

                if (panelLite != null)
                {
                    // The second lookup reuses duplicatePanels and searches for the IP text as
                    // typed. The panel's own ObjectID is excluded in the same way as in the name
                    // check.
                    duplicatePanels = ClientServerConnection.Instance.FindObservableCollection(GetIfExistsCriteria("IPAddress", panelLite, txtPanelIPAddress.Text), false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
                }

                if (duplicatePanels != null && duplicatePanels.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_IPAddressNotUnique"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }

                // Applies the same pattern to the host address, with the same rules for empty text
                // and a zero first part as the panel address.
                regex = new System.Text.RegularExpressions.Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
                if (string.IsNullOrEmpty(txtHostIpAddress.Text) || ((!string.IsNullOrEmpty(txtHostIpAddress.Text) && !regex.IsMatch(txtHostIpAddress.Text))))
                {
                    if (!regex.IsMatch(txtHostIpAddress.Text))
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_Panel_IpAddressNotValid"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(txtHostIpAddress.Text))
                {
                    if (Convert.ToInt32(txtHostIpAddress.Text.Split(new char[] { '.' }, 4)[0].Trim()) == 0 )
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_Panel_IpAddressNotValid"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                        return false;
                    }
                }
                // The alarm port follows the same two-step rule as the command port: empty text
                // first, then the pattern of one to five digits.
                if (string.IsNullOrEmpty(txtAlarmPort.Text))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelAlarmPortEmptyError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }
                System.Text.RegularExpressions.Regex AlarmPortPattern = new System.Text.RegularExpressions.Regex("^[0-9]{1,5}$");
                if (!AlarmPortPattern.IsMatch(txtAlarmPort.Text))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelAlarmPortEmptyError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }

                // The last uniqueness lookup fails the save when another panel already uses this
                // alarm port. The query argument is the box's raw text, not a parsed number.
                duplicatePanels = ClientServerConnection.Instance.FindObservableCollection(GetIfExistsCriteria("AlarmPort", panelLite, txtAlarmPort.Text), false, System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;

                if (duplicatePanels != null && duplicatePanels.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Galaxy_PanelSameAlarmPortError"), ManagedResources.FindResourceString("GalaxyPanelMessageBoxCaption"));
                    return false;
                }
                // Reached only after every check has passed. Both ports parse without error
                // because they matched the digit pattern, and at most 99999 fits in an int.
                panelLite.PanelAccountNumber = txtPanelAccountNumber.Text;
                panelLite.IPAddress = txtPanelIPAddress.Text;
                panelLite.CommandPort = Convert.ToInt32(txtCommandPort.Text);
                panelLite.HostIPAddress = txtHostIpAddress.Text;
                panelLite.AlarmPort = Convert.ToInt32(txtAlarmPort.Text);


            }
            // Also reached without running any check when DataObject was not a GalaxyPanelLite.
            return true;
        }

        #endregion

        #region Public Dependency Propreties
        /// <summary>
        /// Indicates if the expander is expanded initially
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(GalaxyPanelConfigurationExpander), new UIPropertyMetadata(false));

        /// <summary>
        /// Indicates if the expander needs to be displayed
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(GalaxyPanelConfigurationExpander), new UIPropertyMetadata(true));

        /// <summary>
        /// Expander Header title
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
 DependencyProperty.Register("HeaderTitle", typeof(object), typeof(GalaxyPanelConfigurationExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("PanelAddin_PanelConfigurationExpander")));

        /// <summary>
        ///add in uses data object from parent control
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(GalaxyPanelConfigurationExpander));

        /// <summary>
        /// Gets or sets a value indicating whether [initially expanded].
        /// </summary>
        /// <value><c>true</c> if [initially expanded]; otherwise, <c>false</c>.</value>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// The registered default is true, and nothing in this class changes it.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header title.
        /// </summary>
        /// <value>The header title.</value>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
        /// <summary>
        /// Gets or sets the data object.
        /// </summary>
        /// <value>The data object.</value>
        public object DataObject
        {
            // DataObject has no registered default, so it reads null until a parent sets it.
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // PropertyChanged is raised only through this CLR setter; a binding or a SetValue
                // call that writes the dependency property directly does not raise it.
                this.OnPropertyChanged("DataObject");
            }
        }
        #endregion

        #region IAddIn Implementation
        /// <summary>
        /// Method in which all the events to be published are included in the  m_eventAddresses List object of Add-In Base Class
        /// </summary>
        public override void PublishEventsAndMethods()
        {

        }

        /// <summary>
        /// Method in which all the events to be subscribed are included in the  m_eventAddresses List object of Add-In Base Class
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            //Initialize the uniqueInstance, appServices and Event Addresses
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion

        #region Events and Handlers
        /// <summary>
        /// Runs on the first Loaded only. A null DataObject leaves panelLite as it was, and the
        /// DataContext then receives that value, which may be null.
        /// </summary>
        private void PanelExpanderLoaded(object sender, RoutedEventArgs e)
        {
            if (DataObject != null) { panelLite = DataObject as GalaxyPanelLite; }
            DataContext = panelLite;
            // Because the handler detaches, a later reload keeps the first DataContext even if
            // DataObject has changed.
            Loaded -= new RoutedEventHandler(PanelExpanderLoaded);
        }


        #endregion

        #region public methods
        /// <summary>
        /// Clears the entry boxes by copying the defaults of a newly built GalaxyPanelLite. The
        /// host address box is not reset.
        /// </summary>
        public void SaveCompleted()
        {
            GalaxyPanelLite newpanelLite = new GalaxyPanelLite();
            txtPanelAccountNumber.Text = newpanelLite.PanelAccountNumber;
            txtPanelIPAddress.Text = newpanelLite.IPAddress;
            // Invariant culture formats the port numbers independently of the user's culture
            // settings.
            txtAlarmPort.Text = newpanelLite.AlarmPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
            txtCommandPort.Text = newpanelLite.CommandPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion
        #region private methods
        /// <summary>
        /// Builds a server query for panels whose column equals value. For a stored panel (state
        /// not New) it adds "ObjectID != ?": column "Name" gives "Name = ? and ObjectID != ?" with
        /// arguments {value, ObjectID}, while a new panel gives "Name = ?" with {value}. The ?
        /// placeholders bind to Arguments in order.
        /// </summary>
        private CollectionCriteria GetIfExistsCriteria(string column, GalaxyPanelLite GalaxyPanelLite, object value)
        {
            var criteriaCol = new CollectionCriteria();
            // The query names the server-side type that is mapped from the client type.
            criteriaCol.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyPanelLite));
            criteriaCol.WhereClause = GalaxyPanelLite.GetDso().State != ObjectState.New ? string.Format("{0}{1}", column, " = ? and ObjectID != ?") : string.Format("{0}{1}", column, " = ?");
            criteriaCol.Arguments = GalaxyPanelLite.GetDso().State != ObjectState.New ? new object[] { value, GalaxyPanelLite.ObjectID } : new object[] { value };
            // An int.MaxValue page size with page 1 puts every match on one page, and callers only
            // test Count > 0.
            criteriaCol.PageSize = int.MaxValue;
            criteriaCol.PageNumber = 1;
            criteriaCol.RemoteProxyOption = RemoteProxyOption.Default;
            return criteriaCol;
        }
        #endregion
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by OnPropertyChanged, which the DataObject setter calls.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        public void OnPropertyChanged(string property)
        {
            // With no subscribers the delegate is null, so the call is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
