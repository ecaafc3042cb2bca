/*
 * Client-side model of a DSC intrusion panel that keeps each setting and status as a keyed entry
 * in the inherited _dataObject store and returns a fixed default when an entry is absent. Several
 * properties convert between the stored form and the form callers see: baud rates are stored as
 * small codes, the installer code as UTF-16 bytes, the synchronize time in UTC and statuses as
 * integers. Status display text and action names come from ManagedResources and server lookups,
 * and the action names stay cached in private fields until their GUID is set again.
 * AssertObjectProperties checks the connection settings and, for an online panel, sends a command
 * and checks the reply before marking communication OK.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using TORLEVO.Enterprise.Client.Core.Objects;
using ConnectedPro.Common.DSC;
using ConnectedPro.Common.DSC.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;

namespace BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite
{
	/// <summary>
	/// The class-level ReadOnly flag marks the whole object read-only for client display, even
	/// though most properties below have setters that write straight into _dataObject.
	/// </summary>
	[ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, ShowInMaps = true, DisplayAsFilterInHealthDashboard = true, AllowAssociations = true, EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
	public class PanelLite : CoreDeviceLite
    {
        #region Abstract Class Overrides

        /// <summary>
        /// Reports success without writing anything and leaves errMessage unchanged, so a save
        /// through this object never fails here.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }

        #endregion

        /// <summary>
        /// The parameterless and dso-only constructors bind the object to the fixed DSCPanel DSO
        /// type name; the overloads below let the caller supply a different type string.
        /// </summary>
        public PanelLite() : base("ConnectedPro.Common.DSC.Objects.DSCPanel")
        {
        }

        public PanelLite(CoreDSO dso) : base(dso, "ConnectedPro.Common.DSC.Objects.DSCPanel")
        {
        }

        public PanelLite(string type) : base(type)
        {
        }

        public PanelLite(CoreDSO dso, string type) : base(dso, type)
        {
        }

        public override HealthStates HealthStatus
        {
            get
            {
                // The health values of the online, tamper and trouble statuses are OR-ed together,
                // so a problem flagged by any one of them survives in the combined mask before the
                // helper normalises it.
                HealthStates value = OnlineStatus.GetHealthStatus() | TamperStatus.GetHealthStatus() | TroubleStatus.GetHealthStatus();
                return HealthMonitoringHelper.GetHealthStateBitMask(value);
            }
        }

        [ClientDisplay(UserSelectable = true, InitNewShimProperty = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrderIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending)]
        public override string Name
        {
            get
            {
                // Every stored property here follows the same pattern: a missing key yields a
                // default instead of null, and a present value is cast directly, so a value of the
                // wrong type throws InvalidCastException rather than falling back to the default.
                object obj = this._dataObject["Name"];
                if (obj == null)
                {
                    return "";
                }
                return (string)obj;
            }
            set
            {
                this._dataObject["Name"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, InitNewShimProperty = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrderIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending)]
        public override string Description
        {
            get
            {
                object obj = this._dataObject["Description"];
                if (obj == null)
                {
                    return "";
                }
                return (string)obj;
            }
            set
            {
                this._dataObject["Description"] = value;
            }
        }

        public override Guid GUID
        {
            get
            {
                object obj = this._dataObject["GUID"];
                if (obj == null)
                {
                    // With no stored GUID, a freshly built Guid from the fixed zero string is
                    // returned rather than throwing.
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)obj;
            }
            set
            {
                this._dataObject["GUID"] = value;
            }
        }

        [ClientDisplay(InitNewShimProperty = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3, ReadOnly = true)]
        public override bool Enabled
        {
            get
            {
                object obj = this._dataObject["Enabled"];
                if (obj == null)
                {
                    return false;
                }
                return (bool)obj;
            }
            set
            {
                this._dataObject["Enabled"] = value;
            }
        }

        public int FolderID
        {
            get
            {
                object obj = this._dataObject["FolderID"];
                if (obj == null)
                {
                    // int.MinValue stands in for "no folder" when the key is absent, so callers
                    // must test for it before using the value as an ID.
                    return int.MinValue;
                }
                return (int)obj;
            }
            set
            {
                this._dataObject["FolderID"] = value;
            }
        }

        public string SystemVersion
        {
            get
            {
                object obj = this._dataObject["SystemVersion"];
                if (obj == null)
                {
                    return "";
                }
                return (string)obj;
            }
            set
            {
                this._dataObject["SystemVersion"] = value;
            }
        }

        public int ComPortNumber
        {
            get
            {
                object obj = this._dataObject["ComPortNumber"];
                if (obj == null)
                {
                    // An absent port number reads as 1, not as zero or a sentinel.
                    return 1;
                }
                return (int)obj;
            }
            set
            {
                this._dataObject["ComPortNumber"] = value;
            }
        }

        public int BaudRate
        {
            get
            {
                object obj = this._dataObject["BaudRate"];
                if (obj == null)
                {
                    return 9600;
                }
                // The stored value is a code, not a rate, and is matched on its string form: a
                // stored 3 reads as 57600, while an unknown code such as 7 reads as 9600, the same
                // as code 0.
                switch (this._dataObject["BaudRate"].ToString())
                {
                case "1":
                    obj = 19200;
                    break;
                case "2":
                    obj = 38400;
                    break;
                case "3":
                    obj = 57600;
                    break;
                case "4":
                    obj = 115200;
                    break;
                default:
                    obj = 9600;
                    break;
                }
                return (int)obj;
            }
            set
            {
                // Only the five rates 9600, 19200, 38400, 57600 and 115200 are stored, as codes 0
                // to 4; any other value, for example 14400, leaves the existing code unchanged. At
                // most one branch can match because the values are distinct.
                if (value == 19200)
                {
                    this._dataObject["BaudRate"] = 1;
                }
                if (value == 38400)
                {
                    this._dataObject["BaudRate"] = 2;
                }
                if (value == 57600)
                {
                    this._dataObject["BaudRate"] = 3;
                }
                if (value == 115200)
                {
                    this._dataObject["BaudRate"] = 4;
                }
                if (value == 9600)
                {
                    this._dataObject["BaudRate"] = 0;
                }
            }
        }

        [ClientDisplay(UserSelectable = true, InitNewShimProperty = true, InitialPropertyValue = 31)]
        public int TimeZone
        {
            get
            {
                object obj = this._dataObject["TimeZone"];
                if (obj == null)
                {
                    // An absent time zone reads as int.MinValue, and TimeZoneName passes that
                    // value straight on to the name lookup.
                    return int.MinValue;
                }
                return (int)obj;
            }
            set
            {
                this._dataObject["TimeZone"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, InitNewShimProperty = true, InitialPropertyValue = DSCPortType.Serial)]
        public DSCPortType PortType
        {
            get
            {
                object obj = this._dataObject["PortType"];
                if (obj == null)
                {
                    return DSCPortType.Serial;
                }
                return (DSCPortType)obj;
            }
            set
            {
                // The enum is stored as an int and then read back through the getter; choosing any
                // non-Ethernet port type clears the stored IP address.
                this._dataObject["PortType"] = (int)value;
                if (this.PortType != DSCPortType.Ethernet)
                {
                    this._dataObject["IPAddress"] = "";
                }
            }
        }

        /// <summary>
        /// There is no setter in this class, so the address can only change through _dataObject
        /// directly or be cleared by the PortType setter.
        /// </summary>
        public string IPAddress
        {
            get
            {
                object obj = this._dataObject["IPAddress"];
                if (obj == null)
                {
                    return "";
                }
                return (string)obj;
            }
        }

        public int TCPPort
        {
            get
            {
                object obj = this._dataObject["TCPPort"];
                if (obj == null)
                {
                    // An absent TCP port reads as 1.
                    return 1;
                }
                return (int)obj;
            }
        }

        [ClientDisplay(UserSelectable = true, InitNewShimProperty = true, InitialPropertyValue = 60)]
        public int AutoTimeDelay
        {
            get
            {
                object obj = this._dataObject["AutoTimeDelay"];
                if (obj == null)
                {
                    // An absent value reads as 1, while a new object is initialised to 60 through
                    // the attribute, so the two defaults differ.
                    return 1;
                }
                return (int)obj;
            }
            set
            {
                this._dataObject["AutoTimeDelay"] = value;
            }
        }

        public DateTime LastSynchronizeTime
        {
            get
            {
                object obj = this._dataObject["LastSynchronizeTime"];
                if (obj == null)
                {
                    return DateTime.MinValue;
                }
                // The time is kept in UTC and handed out as local time.
                return ((DateTime)obj).ToLocalTime();
            }
            set
            {
                // ToUniversalTime leaves a value whose Kind is already Utc unchanged, so the
                // second conversion does not shift the time again.
                value = value.ToUniversalTime();
                this._dataObject["LastSynchronizeTime"] = ((DateTime)value).ToUniversalTime();
            }
        }

        [ClientDisplay(InitNewShimProperty = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7, ReadOnly = true)]
        public DSCPanelCommunicationStatus CommnicationStatus
        {
            get
            {
                // The key keeps the spelling CommnicationStatus; it must match the key used
                // wherever this entry is written, or reads silently fall back to Unknown.
                object obj = this._dataObject["CommnicationStatus"];
                if (obj == null)
                {
                    return DSCPanelCommunicationStatus.Unknown;
                }
                return (DSCPanelCommunicationStatus)obj;
            }
            set
            {
                this._dataObject["CommnicationStatus"] = (int)value;
            }
        }

        public string DisplayCommnicationStatus
        {
            get
            {
                // The resource key is the enum name appended to a fixed prefix, so OK looks up
                // "ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus_OK"; the field
                // keeps only the last name used and is not read back anywhere.
                this._displayCommnicationStatus = this.CommnicationStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus_" + this._displayCommnicationStatus);
            }
        }

        [ClientDisplay(DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ReadOnly = false)]
        public CommunicationStateEnum CommunicationStatus
        {
            get
            {
                // Always returns the enum's default value and does not read the stored
                // CommnicationStatus entry.
                return default(CommunicationStateEnum);
            }
        }

        [ClientDisplay(JournalFilterExclusions = new object[]
        {
            DSCPanelOnlineStatus.Unknown
        }, InitNewShimProperty = true, UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4, ReadOnly = true, ShowInMaps = true)]
        public DSCPanelOnlineStatus OnlineStatus
        {
            get
            {
                // This status feeds HealthStatus and also decides whether AssertObjectProperties
                // talks to the panel.
                object obj = this._dataObject["OnlineStatus"];
                if (obj == null)
                {
                    return DSCPanelOnlineStatus.Unknown;
                }
                return (DSCPanelOnlineStatus)obj;
            }
            set
            {
                this._dataObject["OnlineStatus"] = (int)value;
            }
        }

        public string DisplayOnlineStatus
        {
            get
            {
                this._displayOnlineStatus = this.OnlineStatus.ToString();
                // Same key pattern as the communication status: the enum name is appended to the
                // DSCPanelOnlineStatus_ prefix.
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus_" + this._displayOnlineStatus);
            }
        }

        [ClientDisplay(JournalFilterExclusions = new object[]
        {
            DSCPanelTroubleStatus.Unknown
        }, UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5, ReadOnly = true, ShowInMaps = true)]
        public DSCPanelTroubleStatus TroubleStatus
        {
            get
            {
                object obj = this._dataObject["TroubleStatus"];
                if (obj == null)
                {
                    return DSCPanelTroubleStatus.Unknown;
                }
                return (DSCPanelTroubleStatus)obj;
            }
            set
            {
                this._dataObject["TroubleStatus"] = (int)value;
            }
        }

        public string DisplayTroubleStatus
        {
            get
            {
                this._displayTroubleStatus = this.TroubleStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCPanelTroubleStatus_" + this._displayTroubleStatus);
            }
        }

        [ClientDisplay(JournalFilterExclusions = new object[]
        {
            DSCPanelTamperStatus.Unknown
        }, UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6, ReadOnly = true, ShowInMaps = true)]
        public DSCPanelTamperStatus TamperStatus
        {
            get
            {
                object obj = this._dataObject["TamperStatus"];
                if (obj == null)
                {
                    return DSCPanelTamperStatus.Unknown;
                }
                return (DSCPanelTamperStatus)obj;
            }
            set
            {
                this._dataObject["TamperStatus"] = (int)value;
            }
        }

        public string DisplayTamperStatus
        {
            get
            {
                this._displayTamperStatus = this.TamperStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCPanelTamperStatus_" + this._displayTamperStatus);
            }
        }

        public DSCPanelAlarmStatus AlarmStatus
        {
            get
            {
                object obj = this._dataObject["AlarmStatus"];
                if (obj == null)
                {
                    return DSCPanelAlarmStatus.Unknown;
                }
                return (DSCPanelAlarmStatus)obj;
            }
            set
            {
                this._dataObject["AlarmStatus"] = (int)value;
            }
        }

        public DSCPanelStatus PanelStatus
        {
            get
            {
                object obj = this._dataObject["PanelStatus"];
                if (obj == null)
                {
                    return DSCPanelStatus.Unknown;
                }
                return (DSCPanelStatus)obj;
            }
            set
            {
                this._dataObject["PanelStatus"] = (int)value;
            }
        }

        [ClientDisplay(InitNewShimProperty = true, InitialPropertyValue = false)]
        public bool Template
        {
            get
            {
                object obj = this._dataObject["Template"];
                if (obj == null)
                {
                    return false;
                }
                return (bool)obj;
            }
            set
            {
                this._dataObject["Template"] = value;
            }
        }

        [ClientDisplay(InitNewShimProperty = true, InitialPropertyValue = false)]
        public bool IsGettingDSCPartition
        {
            get
            {
                object obj = this._dataObject["IsGettingDSCPartition"];
                if (obj == null)
                {
                    return false;
                }
                return (bool)obj;
            }
            set
            {
                this._dataObject["IsGettingDSCPartition"] = value;
            }
        }

        public Guid ClientVisualKeyPadGUID
        {
            get
            {
                object obj = this._dataObject["ClientVisualKeyPadGUID"];
                if (obj == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)obj;
            }
            set
            {
                this._dataObject["ClientVisualKeyPadGUID"] = value;
            }
        }

        public byte[] Password
        {
            get
            {
                // Unlike the other properties this has no default: an absent entry returns null,
                // which InstallerCode and AssertObjectProperties both test for.
                return (byte[])this._dataObject["Password"];
            }
            set
            {
                this._dataObject["Password"] = value;
            }
        }

        public string InstallerCode
        {
            get
            {
                if (this.Password == null)
                {
                    return "";
                }
                // The bytes are decoded as UTF-16, so the code "1234" is stored as 8 bytes, two
                // per character.
                return global::System.Text.Encoding.Unicode.GetString(this.Password);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    // A null or empty code is rejected with the localized DSCInputInstallerCode
                    // message, so Password cannot be cleared through this property.
                    throw new Exception(ManagedResources.FindResourceString("DSCInputInstallerCode"));
                }
                this.Password = global::System.Text.Encoding.Unicode.GetBytes(value);
            }
        }

        [ClientDisplay(DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ReadOnly = false)]
        public uint CardCount
        {
            get
            {
                // Always 0 and not backed by _dataObject.
                return 0U;
            }
        }

        [ClientDisplay(InitNewShimProperty = true, InitialPropertyValue = true)]
        public bool IsAutoSync
        {
            get
            {
                object obj = this._dataObject["IsAutoSync"];
                // An absent entry counts as true, which matches the attribute's initial value.
                return obj == null || (bool)obj;
            }
            set
            {
                this._dataObject["IsAutoSync"] = value;
            }
        }

        [ClientDisplay(InitNewShimProperty = true, InitialPropertyValue = true)]
        public bool IsRemoveUnused
        {
            get
            {
                object obj = this._dataObject["IsRemoveUnused"];
                return obj == null || (bool)obj;
            }
            set
            {
                this._dataObject["IsRemoveUnused"] = value;
            }
        }

        public string TimeZoneName
        {
            get
            {
                // The name is looked up from the numeric TimeZone; the setter discards whatever it
                // is given.
                return GuiStaticLibrary.GetNameOfObject(typeof(CoreTimeZone).ToString(), this.TimeZone);
            }
            set
            {
            }
        }

        public Guid OfflineActionGuid
        {
            get
            {
                // The GUID lives only in a private field, not in _dataObject; when it is unset,
                // Guid.Empty is returned.
                Guid? guid = this._offlineActionGUID;
                if (guid == null)
                {
                    return Guid.Empty;
                }
                return guid.GetValueOrDefault();
            }
            set
            {
                // Clearing the cached name makes the next read of OfflineActionName repeat the
                // lookup, and the notification tells bound views to read it again.
                this._offlineActionGUID = value;
                this._offlineActionName = string.Empty;
                base.NotifyPropertyChanged("OfflineActionName");
            }
        }

        public ObservableCollection<object> MyLocalContainer
        {
            get
            {
                return this._myContainer;
            }
            set
            {
                this._myContainer = value;
            }
        }

        public string OfflineActionName
        {
            get
            {
                if (string.IsNullOrEmpty(this._offlineActionName))
                {
                    // The name is resolved lazily and cached; if the lookup returns an empty
                    // string, it is repeated on every read.
                    this._offlineActionName = PanelLite.GetLocalizedActionName(this.OfflineActionGuid);
                }
                return this._offlineActionName;
            }
        }

        public Guid DisabledActionGuid
        {
            get
            {
                Guid? guid = this._disabledActionItem;
                if (guid == null)
                {
                    return Guid.Empty;
                }
                return guid.GetValueOrDefault();
            }
            set
            {
                // Same as the offline action: the cached name is reset and the change notification
                // triggers a fresh lookup.
                this._disabledActionItem = value;
                this._disabledActionName = string.Empty;
                base.NotifyPropertyChanged("DisabledActionName");
            }
        }

        public string DisabledActionName
        {
            get
            {
                if (string.IsNullOrEmpty(this._disabledActionName))
                {
                    this._disabledActionName = PanelLite.GetLocalizedActionName(this.DisabledActionGuid);
                }
                return this._disabledActionName;
            }
        }

        public static string GetLocalizedActionName(Guid value)
        {
            // The result starts as the localized "NoneSelected" text and stays so for Guid.Empty
            // or for a GUID that matches no action item.
            string result = ManagedResources.FindResourceString("NoneSelected");
            if (value != Guid.Empty)
            {
                // The action item's DSO is found on the server with a parameterised "GUID = ?"
                // filter, and the DSO type is derived from the ActionItemLite client type.
                CoreDSO coreDSO = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ActionItemLite).FullName), "GUID = ?", new object[]
                {
                    value
                }, false) as CoreDSO;
                ActionItemLite actionItemLite = null;
                if (coreDSO != null)
                {
                    actionItemLite = (GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDSO) as ActionItemLite);
                }
                if (actionItemLite != null)
                {
                    result = actionItemLite.LocalizedName;
                    // The lite object is only needed for its name, so it is disposed once the name
                    // has been read.
                    actionItemLite.Dispose();
                }
            }
            return result;
        }

        protected override void AssertObjectProperties()
        {
            // Base checks run first, so their exceptions take precedence over the panel-specific
            // ones.
            base.AssertObjectProperties();
            // An Ethernet panel needs an address; the getter never returns null, so an empty
            // string is the case caught here.
            if (string.IsNullOrEmpty(this.IPAddress) && this.PortType == DSCPortType.Ethernet)
            {
                throw new Exception(ManagedResources.FindResourceString("DSCInputIpAddress"));
            }
            // A null password, meaning no installer code was ever set, stops validation before any
            // network or panel contact.
            if (this.Password == null)
            {
                throw new Exception(ManagedResources.FindResourceString("DSCInputInstallerCode"));
            }
            dscHelper dscHelper = new dscHelper();
            if (this.PortType == DSCPortType.Ethernet && this.IPAddress != null)
            {
                bool onNetwork = false;
                try
                {
                    // Any failure of the reachability check is thrown again as a plain Exception
                    // whose message has the IP address appended, and an unreachable panel gets the
                    // localized DSCInvalidIPAddress text.
                    onNetwork = dscHelper.PanelOnNetwork(this.IPAddress);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message + " " + this.IPAddress);
                }
                if (!onNetwork)
                {
                    throw new Exception(ManagedResources.FindResourceString("DSCInvalidIPAddress") + " " + this.IPAddress);
                }
            }
            // The panel is only queried when it is already marked online, so an offline panel
            // passes validation without contact.
            if (this.OnlineStatus == DSCPanelOnlineStatus.Online)
            {
                string reply;
                int result;
                // The baud rate is sent as its decimal text, for example "38400" rather than the
                // stored code 2, and the port type as its enum name; a null reply skips the reply
                // checks.
                if ((reply = dscHelper.SendCommand(this.Password, this.PortType.ToString(), this.IPAddress, this.TCPPort, this.ComPortNumber, this.BaudRate.ToString(), 17, 0, 0, "", false, out result)) != null)
                {
                    // Only the ASCII byte of the character at index 13 is compared; a reply
                    // shorter than 15 characters makes Substring throw
                    // ArgumentOutOfRangeException.
                    uint statusMarker = global::System.Text.Encoding.ASCII.GetBytes(reply.Substring(13, 2))[0];
                    if (statusMarker == 51U)
                    {
                        // For this marker, the two characters at index 15 are parsed as a number
                        // and turned into a DSC error description, and Convert.ToInt32 throws if
                        // they are not digits.
                        throw new Exception(DSCErrorCodes.ErrorCodeDescription(Convert.ToInt32(reply.Substring(15, 2))));
                    }
                    if (statusMarker != 49U)
                    {
                        throw new Exception(ManagedResources.FindResourceString("DSCUnknownResponse"));
                    }
                }
                // Reached whenever the panel is online and no check threw, including when the
                // reply was null.
                this.CommnicationStatus = DSCPanelCommunicationStatus.OK;
            }
        }

        public override global::System.Collections.Generic.List<string> GetHealthInfoStrings()
        {
            var list = new global::System.Collections.Generic.List<string>();
            // Each alert state becomes "<full name of DSCPanelStatus>_<state>", for example ending
            // in "_Offline", formatted with the invariant culture so the keys do not depend on the
            // user's locale.
            foreach (string arg in this.GetAlertStateList())
            {
                string item = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", new object[]
                {
                    typeof(DSCPanelStatus).FullName,
                    arg
                });
                list.Add(item);
            }
            return list;
        }

        public virtual global::System.Collections.Generic.List<string> GetAlertStateList()
        {
            // The list holds Offline then Online in that order; subclasses can override it to
            // change which states GetHealthInfoStrings reports.
            return new global::System.Collections.Generic.List<string>
            {
                DSCPanelStatus.Offline.ToString(),
                DSCPanelStatus.Online.ToString()
            };
        }

        /// <summary>
        /// Backs OfflineActionGuid; null means no action has been chosen.
        /// </summary>
        private Guid? _offlineActionGUID;

        /// <summary>
        /// Cached localized name for the offline action; empty means it must be looked up again.
        /// </summary>
        private string _offlineActionName;

        /// <summary>
        /// Backs DisabledActionGuid; null means no action has been chosen.
        /// </summary>
        private Guid? _disabledActionItem;

        private string _disabledActionName;

        /// <summary>
        /// These fields only hold the last enum name used to build a display resource key.
        /// </summary>
        private string _displayCommnicationStatus = string.Empty;

        private string _displayOnlineStatus = string.Empty;

        private string _displayTroubleStatus = string.Empty;

        private string _displayTamperStatus = string.Empty;

        /// <summary>
        /// Starts as an empty collection, but the setter accepts any value, including null.
        /// </summary>
        private ObservableCollection<object> _myContainer = new ObservableCollection<object>();
    }
}
