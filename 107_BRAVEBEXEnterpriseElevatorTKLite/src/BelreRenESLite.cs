/*
 * Wraps a device data object for an elevator system so the client can list, map and health-monitor
 * it. Most properties read or write one named key in the inherited _dataObject, and ConvertToType
 * substitutes a fixed default when that key holds null. SetCoreDso takes in a new data object and
 * then refreshes the related action-source container keyed by GUID. HealthStatus and
 * GetHealthInfoStrings both work from CommunicationStatus. CopyTo pushes the stored settings into
 * another CoreDSO, while InternalSave stores nothing and always reports success.
 */
using HealthMonitoringHelper = JALBERIO.Unified.Client.Core.Misc.HealthMonitoringHelper;
using HealthStates = JALBERIO.Unified.Client.Core.Misc.HealthStates;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// The ClientDisplay flags mark the type read-only in the client and opt it into maps,
    /// associations, health dashboard filters, health monitoring, alert configuration and class
    /// folders in the device list.
    /// </summary>
    [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, ShowInMaps = true, AllowAssociations=true, DisplayAsFilterInHealthDashboard = true, EnableHealthMonitoring = true, EnableAlertConfiguration = true, SupportClassFoldersInDeviceList = true)]
    public class BelreRenESLite : CoreDeviceLite
    {
        #region Constructors

        /// <summary>
        /// The parameterless and dso-only constructors fix the type name to
        /// BelreRenLiteType.ElevatorTypeFullName, while the string overloads let a caller pass
        /// another type name through to the base.
        /// </summary>
        public BelreRenESLite()
            : base(BelreRenLiteType.ElevatorTypeFullName)
        {}

        public BelreRenESLite(string type)
            : base(type)
        {}

        public BelreRenESLite(CoreDSO dso, string type)
            : base(dso, type)
        {}

        public BelreRenESLite(CoreDSO dso)
            : base(dso, BelreRenLiteType.ElevatorTypeFullName)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns true without writing anything or touching errMessage, so saving this lite object
        /// never reports a failure here.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// The base call runs first, so the GUID handed to UpdateLiteContainer is read after the
        /// base has handled the new data object. The call gets one entry, ActionSourceLite with the
        /// filter SourceGUID=?, together with this object's GUID.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
            AccessMisc.UpdateLiteContainer(this, new Dictionary<Type, string> { { typeof(ActionSourceLite), "SourceGUID=?" } }, GUID);
        }

        #endregion Methods

        #region Properties

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView =true, DisplayInDefaultDynamicView = false)]
        public virtual int GroupID
        {
            // Defaults to 1, not 0, when the key is empty. A stored value must already be a boxed
            // int, or the cast in ConvertToType throws.
            get { return ConvertToType(_dataObject["GroupID"], 0x01); }
            set { _dataObject["GroupID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string ServerIPAddress
        {
            // Falls back to a fixed default address string when nothing is stored. The setter
            // stores whatever string it receives without checking its format.
            get { return ConvertToType(_dataObject["ServerIPAddress"], "192.168.0.1"); }
            set { _dataObject["ServerIPAddress"] = value; }
        }

        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string ServerIPAddressSubnetMask
        {
            get { return ConvertToType(_dataObject["ServerIPAddressSubnetMask"], "255.255.255.0"); }
            set { _dataObject["ServerIPAddressSubnetMask"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string MasterIPAddress
        {
            // Unlike the two server address properties, an unset master address reads as an empty
            // string.
            get { return ConvertToType(_dataObject["MasterIPAddress"], string.Empty); }
            set { _dataObject["MasterIPAddress"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)] // Keep it in the data set but don't show it to the client
        public override string _SiteName
        {
            get { return base._SiteName; }
        }

        /// <summary>
        /// Overridden only to attach a hidden, user-selectable display attribute; reads and writes
        /// go straight to the base ExternalID.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string ExternalID
        {
            get
            {
                return base.ExternalID;
            }
            set
            {
                base.ExternalID = value;
            }
        }

        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6)]
        public virtual CommunicationStateEnum CommunicationStatus
        {
            // The setter stores the enum as an int. The getter returns Offline when no status has
            // been recorded, and that value then drives HealthStatus.
            get { return ConvertToType(_dataObject["CommunicationStatus"], CommunicationStateEnum.Offline); }
            set { _dataObject["CommunicationStatus"] = (int)value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5)]
        public string ExemptionGroupName
        {
            // Computed on every read by looking up the name of a Group object whose ID is
            // ExemptionGroup. There is no setter, so it is refreshed only through the notification
            // that ExemptionGroup's setter raises.
            get { return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.Group", ExemptionGroup); }
        }

        public virtual int ExemptionGroup
        {
            get { return ConvertToType(_dataObject["ExemptionGroup"], 0); }
            set 
            { 
                _dataObject["ExemptionGroup"] = value; 
                // Without this notice, views bound to ExemptionGroupName would keep showing the
                // old group's name after the ID changes.
                NotifyPropertyChanged("ExemptionGroupName"); 
            }
        }

        #region GUID Methods

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        #endregion GUID Methods

        #region Name Handlers

          [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0,
            ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            // Name is the first default column and the ascending sort key. A missing value reads
            // as an empty string.
            get { return ConvertToType(_dataObject["Name"], string.Empty); }
            set { _dataObject["Name"] = value; }
        }

          [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public override string Description
        {
            get { return ConvertToType(_dataObject["Description"], string.Empty); }
            set { _dataObject["Description"] = value; }
        }

        #endregion Name Handlers

        #region Partition Handling

        public override int PartitionID
        {
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }

        #endregion Partition Handling

        #region Other Handlers

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 3)]
        public override bool Enabled
        {
            // Reads false when the key is unset, so a new object counts as disabled until Enabled
            // is set.
            get { return ConvertToType(_dataObject["Enabled"], false); }
            set { _dataObject["Enabled"] = value; }
        }

        #endregion Other Handlers

        #endregion Properties

        #region Other Methods

        public override HealthStates HealthStatus
        {
            get 
            {
                // Maps in two steps: the helper turns CommunicationStatus into a health status and
                // then into a HealthStates bit mask. With no stored status, the mapping starts
                // from Offline.
                return HealthMonitoringHelper.GetHealthStateBitMask(HealthMonitoringHelper.GetHealthStatus(this.CommunicationStatus));
            }
        }

        /// <summary>
        /// Returns two strings, one for each communication state listed below, in the form
        /// EnumFullName_Member; for example, the first ends in _CompletelyOperational. Invariant
        /// culture keeps the text independent of the user's locale.
        /// </summary>
        public override List<string> GetHealthInfoStrings()
        {
            List<string> returnList = new List<string>();

            //COMMSTATUS
            returnList.Add(String.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(CommunicationStateEnum).FullName, CommunicationStateEnum.CompletelyOperational.ToString()));
            returnList.Add(String.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(CommunicationStateEnum).FullName, CommunicationStateEnum.PartiallyOperational.ToString()));

            return returnList;
        }

        /// <summary>
        /// Writes eight settings into dso by reading each property, so an unset key arrives in dso
        /// as that property's default. For example, an empty GroupID is written as 1 and an empty
        /// CommunicationStatus as Offline.
        /// </summary>
        public void CopyTo(CoreDSO dso)
        {
            // A null dso is ignored silently rather than raising an exception.
            if (dso != null)
            {
                dso["GroupID"] = this.GroupID;
                dso["ServerIPAddress"] = this.ServerIPAddress;
                dso["ServerIPAddressSubnetMask"] = this.ServerIPAddressSubnetMask;
                dso["MasterIPAddress"] = this.MasterIPAddress;
                dso["CommunicationStatus"] = this.CommunicationStatus;
                dso["ExemptionGroup"] = this.ExemptionGroup;
                dso["PartitionID"] = this.PartitionID;
                dso["Enabled"] = this.Enabled;
            }
        }

        /// <summary>
        /// Returns defaultvalue only for null. Any other value is cast directly to T, so a boxed
        /// value of an incompatible type throws InvalidCastException rather than being converted.
        /// </summary>
        private static T ConvertToType<T>(object obj, T defaultvalue)
        {
            if (obj != null)
                return (T)obj;
            else
                return defaultvalue;
        }

        #endregion Other Methods
    }
}
