/*
 * Client-side view of an Otis ES elevator server group, backed by the keyed _dataObject it
 * inherits. Each property reads its key and substitutes a default when the key is missing; enum
 * properties are written back as ints. SetCoreDso attaches a new data object and then fills the
 * contained ActionSourceLite items whose SourceGUID matches this object's GUID. The primary and
 * backup communication states drive both the two status display strings and the combined health
 * state.
 */
using System;
using System.Collections.Generic;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// Otis ES Group
    /// </summary>
    [ClientDisplay(
        ReadOnly = true,
        DisplayInDynamicView = true,
        ShowInMaps = true,
        AllowAssociations = true,
        DisplayAsFilterInHealthDashboard = true,
        EnableHealthMonitoring = true,
        EnableAlertConfiguration = true)]
    public class OtisEsLite : CoreDeviceLite
    {
        /// <summary>
        /// Reports success without writing anything and leaves errMessage unchanged, matching the
        /// ReadOnly flag on the class's display attribute.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }
        public override void SetCoreDso(CoreDSO dso)
        {
            // The base call must come first, so that GUID below is read from the new data object
            // rather than the old one.
            base.SetCoreDso(dso);
                        // Maps each contained lite type to a parameterised filter; the single ?
                        // placeholder is bound to the GUID passed on the next line.
                        Dictionary<Type, string> typesAndSelectClauses = new Dictionary<Type, string>() {
                { typeof(ActionSourceLite), "SourceGUID=?" }};
            // The parameter array is matched to the placeholders in order, so adding a clause with
            // another ? means adding its value here in the same position.
            AccessMisc.UpdateLiteContainer(this, typesAndSelectClauses, new object[] { GUID });
        }

        /// <summary>
        /// Parameterless and dso-only constructors fix the type name to
        /// TelmerioLiteType.ElevatorTypeFullName; the others take it from the caller.
        /// </summary>
        public OtisEsLite()
            : base(TelmerioLiteType.ElevatorTypeFullName)
        { }

        public OtisEsLite(CoreDSO dso)
            : base(dso, TelmerioLiteType.ElevatorTypeFullName)
        { }

        public OtisEsLite(string type)
            : base(type)
        { }

        public OtisEsLite(CoreDSO dso, string type)
            : base(dso, type)
        { }

        // Overriden properties.

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name { get { Object val = _dataObject["Name"]; if (val == null) return ""; return (string)val; } set { _dataObject["Name"] = value; } }

        /// <summary>
        /// Name and Description both read as an empty string when unset, and display indices 1 and
        /// 2 put them first in the default dynamic view.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public override string Description { get { Object val = _dataObject["Description"]; if (val == null) return ""; return (string)val; } set { _dataObject["Description"] = value; } }

        // Concrete properties.

        /// <summary>
        /// Replicates Core Access Group, default is Default Access Group
        /// </summary>
        public virtual int GroupID { get { object val = _dataObject["GroupID"]; if (val == null) return 1; return (int)val; } set { _dataObject["GroupID"] = value; } }

        /// <summary>
        /// Primary TCP/IP address of Otis Server
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public virtual string ServerIPAddress { get { Object val = _dataObject["ServerIPAddress"]; if (val == null) return string.Empty; return (string)val; } set { _dataObject["ServerIPAddress"] = value; } }

        /// <summary>
        /// Alternate TCP/IP address of Otis Server.  This is the IP address of another Otis Server that can be used if contact with primary fails
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
        public virtual string BackupIPAddress { get { Object val = _dataObject["BackupIPAddress"]; if (val == null) return string.Empty; return (string)val; } set { _dataObject["BackupIPAddress"] = value; } }
	

        /// <summary>
        /// Master TCP/IP address of Otis Server
        /// </summary>
        public virtual string MasterIPAddress { get { Object val = _dataObject["MasterIPAddress"]; if (val == null) return string.Empty; return (string)val; } set { _dataObject["MasterIPAddress"] = value; } }

        /// <summary>
        /// Length of time between polls to the Otis Server to look for status changes, establish contact, and check if connected.
        /// </summary>
        public virtual int PollTime { get { Object val = _dataObject["PollTime"]; if (val == null) return int.MinValue; return (int)val; } set { _dataObject["PollTime"] = value; } }

        /// <summary>
        /// Matrix ID for GLM - Global Connected Landing Matrix
        /// </summary>
        public virtual int GlobalConnectedLandingMatrixID { get { Object val = _dataObject["GlobalConnectedLandingMatrixID"]; if (val == null) return int.MinValue; return (int)val; } set { _dataObject["GlobalConnectedLandingMatrixID"] = value; } }

        /// <summary>
        /// Matrix ID for GLM - Global Disconnected Landing Matrix
        /// </summary>        
        public virtual int GlobalDisconnectedLandingMatrixID { get { Object val = _dataObject["GlobalDisconnectedLandingMatrixID"]; if (val == null) return int.MinValue; return (int)val; } set { _dataObject["GlobalDisconnectedLandingMatrixID"] = value; } }

        /// <summary>
        /// Otis DOP Disconnect Lock Mask Type ID for global disconnection
        /// </summary>
        public virtual Definitions.DOPDisconnectLock GlobalDisconnectedMaskID { get { Object val = _dataObject["GlobalDisconnectedMaskID"]; if (val == null) return Definitions.DOPDisconnectLock.Open; return (Definitions.DOPDisconnectLock)val; } set { _dataObject["GlobalDisconnectedMaskID"] = (int)value; } }

        /// <summary>
        /// Read as the enum and stored as its int value; a missing value reads as Unknown, which
        /// feeds DisplayServerAStatus and HealthStatus.
        /// </summary>
        public virtual CommunicationStateEnum CommunicationStatus { get { Object val = _dataObject["CommunicationStatus"]; if (val == null) return CommunicationStateEnum.Unknown; return (CommunicationStateEnum)val; } set { _dataObject["CommunicationStatus"] = (int)value; } }

        /// <summary>
        /// The same pattern as the primary status, for the backup server; it feeds
        /// DisplayServerBStatus and the combined health state.
        /// </summary>
        public virtual CommunicationStateEnum BackupCommunicationStatus { get { Object val = _dataObject["BackupCommunicationStatus"]; if (val == null) return CommunicationStateEnum.Unknown; return (CommunicationStateEnum)val; } set { _dataObject["BackupCommunicationStatus"] = (int)value; } }

        /// <summary>
        /// Setting the group also raises a change notification for ExemptionGroupName, since that
        /// name is derived from this ID.
        /// </summary>
        public virtual int ExemptionGroup { get { Object val = _dataObject["ExemptionGroup"]; if (val == null) return int.MinValue; return (int)val; } set { _dataObject["ExemptionGroup"] = value; NotifyPropertyChanged("ExemptionGroupName"); } }

        /// <summary>
        /// Looked up on each read from the current ExemptionGroup ID; the empty setter ignores
        /// assignments.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5)]
        public string ExemptionGroupName { get { return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.Group", ExemptionGroup); } set { } }

        /// <summary>
        /// This only effects the enrolment process. The number of floors for each elevator gets reported once the connection has been established with the
        /// Otis Server. 
        /// </summary>
        public virtual int NumberOfFloors { get { Object val = _dataObject["NumberOfFloors"]; if (val == null) return int.MinValue; return (int)val; } set { _dataObject["NumberOfFloors"] = value; } }

        /// <summary>
        /// An empty string means no subnet mask is stored.
        /// </summary>
        public virtual string ServerIPAddressSubnetMask { get { Object val = _dataObject["ServerIPAddressSubnetMask"]; if (val == null) return string.Empty; return (string)val; } set { _dataObject["ServerIPAddressSubnetMask"] = value; } }

        /// <summary>
        /// GUID is the value SetCoreDso binds to SourceGUID when it loads the contained action
        /// sources.
        /// </summary>
        public override Guid GUID { get { return base.GUID; } set { base.GUID = value; } }

        public override int PartitionID { get { return base.PartitionID; } set { base.PartitionID = value; } }

        /// <summary>
        /// A missing Enabled value reads as false, so the group counts as disabled until the flag
        /// is stored.
        /// </summary>
        public override bool Enabled { 
            get
            { 
                Object val = _dataObject["Enabled"]; if (val == null) 
                return false; 
                return (bool)val; 
            }  
            set 
            { 
                _dataObject["Enabled"] = value;
            } 
        }
        /// <summary>
        /// Builds a resource key from the enum member name; for example, Disconnected gives
        /// "CommunicationStateEnum_Disconnected", which is then looked up in ManagedResources.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6)]
        public string DisplayServerAStatus { get { return ManagedResources.FindResourceString("CommunicationStateEnum_" + CommunicationStatus.ToString()); } set { } }

        /// <summary>
        /// The same lookup as the primary status, driven by BackupCommunicationStatus.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7)]
        public string DisplayServerBStatus { get { return ManagedResources.FindResourceString("CommunicationStateEnum_" + BackupCommunicationStatus.ToString()); } set { } }

        public override HealthStates HealthStatus
        {
            get
            {
                // The health statuses of the primary and backup channels are combined with bitwise
                // OR before being turned into a bitmask, so a state reported by either channel
                // appears in the result.
                return HealthMonitoringHelper.GetHealthStateBitMask(HealthMonitoringHelper.GetHealthStatus(CommunicationStatus) | HealthMonitoringHelper.GetHealthStatus(BackupCommunicationStatus));
            }
        }

        public override List<string> GetHealthInfoStrings()
        {
            // Returns one key per communication state, Disconnected and Reconnecting, each made of
            // the full CommunicationStateEnum type name, an underscore and the member name. For
            // example,
            // "LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum_Disconnected".
            // The invariant culture keeps the formatted text the same on every machine.
            return new List<string>()
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", typeof(LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum).FullName,
                     CommunicationStateEnum.Disconnected.ToString()),

                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", typeof(LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum).FullName, 
                     CommunicationStateEnum.Reconnecting.ToString())
            };
        }
    }
}
