/*
 * Models an elevator-system configuration object whose properties read and write a keyed store on
 * the base class, and supplies a default whenever a stored entry is null: an empty string,
 * int.MinValue, or a fixed true or false. ObjectKey-valued properties wrap the int ID properties
 * so that selection controls can work with keys, and they turn the int.MinValue "unset" value into
 * key value 0. The validation methods check partition privileges, the IPv4 format and pairwise
 * uniqueness of five server addresses, the group-number range and name uniqueness, and they report
 * each failure as a DataServiceException. Initialize fills the container with related action
 * items, floors and direct calls fetched through ClientServerConnection.Instance, and CopyTo
 * copies most configuration values onto another instance. MonitorState derives an Online, Offline
 * or Unknown state from the primary and backup communication statuses.
 */
using System;
using System.Collections;
using System.Diagnostics;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;

using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Each LookUpID attribute pairs a looked-up type with an ObjectKey property on this class and
    /// the int property it wraps. For example, ExemptionGroupName is the key form of the
    /// ExemptionGroup ID, and GlobalLandingMatrixName is the key form of
    /// GlobalConnectedLandingMatrixID.
    /// </summary>
    [UserSelectable(UserSelectableParams.NeverUserSelectable)]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(VeldadexCcureGlobalLandingMatrix), "GlobalLandingMatrixName", "GlobalConnectedLandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(VeldadexCcureGlobalLandingMatrix), "GlobalDisconnectedLandingMatrixName", "GlobalDisconnectedLandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(Group), "ExemptionGroupName", "ExemptionGroup", "ObjectID", "Name")]

    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES")]
    [ClassDescription(typeof(VeldadexCCUREES), "VeldadexElevatorSystemDescription")]
    [ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
    public class VeldadexCCUREES	: VeldadexES, IHardwareObject,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {
        #region Overrides
        // Name never returns null (an unset name reads as ""), so the display text is an empty
        // string rather than null for an object that has no name yet.
        public override string ToString()
        {
            return Name;
        }

        // The override only attaches tooltip and text-box UI metadata; storage stays in the base
        // class. The 1 to 30 range is enforced separately by ValidateGroupID.
        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexElevatorSystemGroupNumberToolTipText")]
        [UserSelectable(UserSelectableParams.AlwaysSelectable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override int GroupID 
        { 
            get 
            { 
                return base.GroupID; 
            } 
            set 
            { 
                base.GroupID = value; 
            } 
        }

        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexPrimaryIPAddressToolTipText")]
        [UserSelectable(UserSelectableParams.AlwaysSelectable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override string ServerIPAddress
        {
            // Missing entries come back as string.Empty, so callers such as ValidateIPAddress can
            // compare against string.Empty without a null check.
            get
            {
                object obj = base["ServerIPAddress"];
                if (obj == null)
                    return string.Empty;
                return (string)obj;
            }
            set
            {
                base["ServerIPAddress"] = value;
            }
        }

        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexBackupIPAddressToolTipText")]
        [UserSelectable(UserSelectableParams.AlwaysSelectable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override string BackupIPAddress
        {
            get
            {
                object obj = base["BackupIPAddress"];
                if (obj == null)
                    return string.Empty;
                return (string)obj;
            }
            set
            {
                base["BackupIPAddress"] = value;
            }
        }

        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexPollTimeToolTipText")]
        [UserSelectable(UserSelectableParams.AlwaysSelectable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override int PollTime
        {
            // A missing poll time reads as int.MinValue, the sentinel used across this class for
            // an unset integer. CopyTo passes this value on, so a copy of an unset poll time
            // stores int.MinValue explicitly instead of leaving the entry null.
            get
            {
                object obj = base["PollTime"];
                if (obj == null)
                    return int.MinValue;
                return (int)obj;
            }
            set
            {
                base["PollTime"] = value;
            }
        }

        // Raw ID behind GlobalLandingMatrixName. A null store entry becomes int.MinValue, and
        // GlobalLandingMatrixName maps that value to key 0.
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexGlobalLandingMatrixNameToolTipText")]
        [UserSelectable(UserSelectableParams.NotRequired)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
        public override int GlobalConnectedLandingMatrixID
        {
            get
            {
                // The cast to int assumes the stored entry is boxed as an int whenever it is not
                // null.
                object obj = base["GlobalConnectedLandingMatrixID"];
                if (obj == null)
                    return int.MinValue;
                else
                    return (int)obj;
            }
            set
            {
                base["GlobalConnectedLandingMatrixID"] = value;
            }
        }

        // Counterpart of GlobalConnectedLandingMatrixID for the disconnected case; it is wrapped
        // by GlobalDisconnectedLandingMatrixName and follows the same int.MinValue rule for a
        // missing entry.
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexGlobalDisconnectedtLandingMatrixNameToolTipText")]
        [UserSelectable(UserSelectableParams.NotRequired)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
        public override int GlobalDisconnectedLandingMatrixID
        {
            get
            {
                object obj = base["GlobalDisconnectedLandingMatrixID"];
                if (obj == null)
                    return int.MinValue;
                return (int)obj;
            }
            set
            {
                base["GlobalDisconnectedLandingMatrixID"] = value;
            }
        }

		// Only overrides the UI metadata, presenting the base lock value as a check box; the
		// getter and setter delegate straight to the base class.
		[ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDefaulDisconnectedtLandingMatrixNameToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox")]
		public override BRAVEBEX.Enterprise.Common.ElevatorObjects.DOPDisconnectLock GlobalDisconnectedMaskID
		{
			get
			{
				return base.GlobalDisconnectedMaskID;
			}
			set
			{
				base.GlobalDisconnectedMaskID = value;
			}
		}

		// The PropertyCacheEnabled attribute names GlobalConnectedLandingMatrixID, the property
		// this key is computed from.
		[PropertyCacheEnabled("GlobalConnectedLandingMatrixID")]
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexESGlobalLandingMatrixIdToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
		public LanneDex.CrossFire.Common.Core.ObjectKey GlobalLandingMatrixName
		{
			get
			{
				// The unset sentinel is turned into key value 0. For example, a stored null reads
				// as int.MinValue and yields ObjectKey(VeldadexEsGlobalLandingMatrix, 0), while a
				// stored 12 yields a key holding 12.
				return new ObjectKey(typeof(VeldadexEsGlobalLandingMatrix),
				   GlobalConnectedLandingMatrixID == int.MinValue ? 0 : GlobalConnectedLandingMatrixID);
			}

			set
			{
				// The setter requires a non-null key whose Values is an object[] with a boxed int
				// at index 0; only that first value is kept.
				this.GlobalConnectedLandingMatrixID = ((int)((object[])value.Values)[0]);
			}
		}

		// Mirrors GlobalLandingMatrixName, but for GlobalDisconnectedLandingMatrixID, and uses the
		// same matrix type for the key.
		[PropertyCacheEnabled("GlobalDisconnectedLandingMatrixID")]
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexESGlobalLandingMatrixIdToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
		public LanneDex.CrossFire.Common.Core.ObjectKey GlobalDisconnectedLandingMatrixName
		{
			get
			{
				// Same mapping as the connected key: int.MinValue becomes 0, and any other stored
				// ID passes through unchanged.
				return new ObjectKey(typeof(VeldadexEsGlobalLandingMatrix),
				   GlobalDisconnectedLandingMatrixID == int.MinValue ? 0 : GlobalDisconnectedLandingMatrixID);
			}

			set
			{
				// The same precondition as the connected setter applies: the first element of
				// Values must be a boxed int.
				this.GlobalDisconnectedLandingMatrixID = ((int)((object[])value.Values)[0]);
			}
		}

		// Only changes selectability. The GUID is also the value that Initialize uses to find
		// floors and direct calls through their ElevatorGUID.
		[UserSelectable(UserSelectableParams.NotRequired)]
		public override Guid GUID
		{
			get
			{
				return base.GUID;
			}
			set
			{
				base.GUID = value;
			}
		}

		// Never user-selectable, but marked for quick search. A missing entry reads as "", which
		// is also what ToString and ValidateElevatorName see.
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexElevatorSystemNameToolTipText")]
		[UserSelectable(UserSelectableParams.NeverUserSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Name
		{
			get
			{
				object obj = base["Name"];
				if (obj == null)
					return "";
				return (string)obj;
			}
			set
			{
				base["Name"] = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexElevatorSystemDescriptionToolTipText")]
		[UserSelectable(UserSelectableParams.NeverUserSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Description
		{
			get
			{
				object obj = base["Description"];
				if (obj == null)
					return "";
				return (string)obj;
			}
			set
			{
				base["Description"] = value;
			}
		}

		// Primary link status. MonitorState checks it first, together with
		// BackupCommunicationStatus, and the NoAuditDetail options leave its creation and deletion
		// out of detailed auditing.
		[ToolTipText(typeof(VeldadexCCUREES), "PrimaryCommunicationStatusToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum CommunicationStatus
		{
			get
			{
				return base.CommunicationStatus;
			}
			set
			{
				base.CommunicationStatus = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "BackupCommunicationStatusToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum BackupCommunicationStatus
		{
			get
			{
				return base.BackupCommunicationStatus;
			}
			set
			{
				base.BackupCommunicationStatus = value;
			}
		}

		// The EDA primary and backup statuses are consulted by MonitorState only when the
		// primary/backup pair decides nothing.
		[ToolTipText(typeof(VeldadexCCUREES), "ServerEDAACommunicationStatus")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum EDAPrimaryCommunicationStatus
		{
			get
			{
				return base.EDAPrimaryCommunicationStatus;
			}
			set
			{
				base.EDAPrimaryCommunicationStatus = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "ServerEDABCommunicationStatus")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum EDABackupCommunicationStatus
		{
			get
			{
				return base.EDABackupCommunicationStatus;
			}
			set
			{
				base.EDABackupCommunicationStatus = value;
			}
		}

		// Raw group ID behind ExemptionGroupName; the audit option records changes without detail
		// for this non-name property.
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexExemptionGroupToolTipText")]
		[UserSelectable(UserSelectableParams.NotRequired)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.AuditNoDetailsOnNonNameProperty)]
		public override int ExemptionGroup
		{
			get
			{
				return base.ExemptionGroup;
			}
			set
			{
				base.ExemptionGroup = value;
			}
		}

		[PropertyCacheEnabled("ExemptionGroup")]
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexExemptionGroupToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
		public ObjectKey ExemptionGroupName
		{
			get
			{
				// As with the matrix keys, int.MinValue maps to key 0, so an unset exemption group
				// reads as ObjectKey(Group, 0).
				return new ObjectKey(typeof(Group), ExemptionGroup == int.MinValue ? 0 : ExemptionGroup);
			}

			set
			{
				// The setter takes the boxed int at index 0 of the key's Values, so the key must
				// carry an int as its first value.
				this.ExemptionGroup = ((int)((object[])value.Values)[0]);
			}
		}

		// Only overrides the UI metadata, presenting the floor count as a numeric up-down control.
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexNumberOfFloorsToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown")] 
		public override int NumberOfFloors
		{
			get
			{
				return base.NumberOfFloors;
			}

			set
			{
				base.NumberOfFloors = value;
			}
		}

		// FolderID feeds ParentObjectID and ParentObjectType. int.MinValue means no stored folder,
		// and ParentObjectType also treats -1 as "not in a folder".
		[ToolTipText(typeof(VeldadexCCUREES), "FolderIDToolTipText")]
		[Configurable(ConfigurableParams.Supported)]
		[UserSelectable(UserSelectableParams.NotRequired)]
		public override int FolderID
		{
			get
			{
				// check for empty DB entries
				object value = base["FolderID"];
				// A null entry becomes int.MinValue rather than 0, so an unset folder can be told
				// apart from a real ID.
				if (value == null)
				{
                    return int.MinValue;
                }
	        
			    return (int)value;
			}
			set
			{
				base["FolderID"] = value;
			}
		}

		// Requires the operator to hold the EditExecutor right in the target partition for this
		// system type and six related child types. All seven checks are ANDed, so a single missing
		// right rejects the change. A null operator skips the whole check.
		public void ValidateChangePartition(LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
		{

			if (currentOperator != null)
			{
					Boolean voHasPriv = true;
					// The &= operator keeps evaluating every check even after one fails; the
					// outcome is true only if all seven calls return true.
					voHasPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCCUREES).ToString(), newPartitionID);
					// The class-type name is passed as the message argument of the
					// NoPrivToChangeToPartition exception thrown below.
					System.String[] voArg = { this.ClassType.Name };
					voHasPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCCUREFloor).ToString(), newPartitionID);
					voHasPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCCUREDOP).ToString(), newPartitionID);
					voHasPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCCUREClearanceLandingMatrix).ToString(), newPartitionID);
					voHasPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCCURECOP).ToString(), newPartitionID);
					voHasPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCCUREDOPClearanceLandingMatrix).ToString(), newPartitionID);
					voHasPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCCUREElevatorDirectCall).ToString(), newPartitionID);
					// The failure is raised as a FailedBusinessRule DataServiceException rather
					// than returned, so the caller's save path stops here.
					if (!voHasPriv)
					{
						throw new DataServiceException("NoPrivToChangeToPartition", this.ClassType, voArg) { ReasonCode = DataServiceLayerExceptionCode.FailedBusinessRule };
					}
			}
		}

		public void ValidateIPAddress()
		{
			string serverIPAddress = ServerIPAddress;
			string backupIPAddress = BackupIPAddress;
			// The empty check comes first so that an unset address reports the same
			// IPAddressNotValid code as a malformed one.
			if (serverIPAddress == string.Empty)
			{
				throw new DataServiceException("IPAddressNotValid", typeof(VeldadexCCUREES));
			}

			if (!_regEx.IsMatch(ServerIPAddress))
			{
				throw new DataServiceException("IPAddressNotValid", typeof(VeldadexCCUREES));
			}
		}

		// Rejects the configuration when any two of the five server addresses (primary, backup,
		// CELI, DELI, EELI) are equal. An empty primary address is rejected outright.
		private void ValidateUniqueIpAddress()
		{
			string serverIPAddress = ServerIPAddress;
			string backupIPAddress = BackupIPAddress;
			if (serverIPAddress == string.Empty)
			{
				throw new DataServiceException("IPAddressNotValid", typeof(VeldadexCCUREES));
			}
			// Any address that fails the dotted-quad pattern becomes null instead of being parsed,
			// so empty or malformed secondary addresses drop out of the comparison instead of
			// throwing.
			System.Net.IPAddress primaryIP = _regEx.IsMatch(ServerIPAddress) ? System.Net.IPAddress.Parse(ServerIPAddress) : null;
			System.Net.IPAddress backupIP = _regEx.IsMatch(BackupIPAddress) ? System.Net.IPAddress.Parse(BackupIPAddress) : null;
			// The three extra server addresses go through the same pattern-then-parse step, which
			// keeps IPAddress.Parse away from text the pattern rejected.
			System.Net.IPAddress ipaddressCEL = _regEx.IsMatch(ServerCELIIPAddress) ? System.Net.IPAddress.Parse(ServerCELIIPAddress) : null;
			System.Net.IPAddress ipaddressDEL = _regEx.IsMatch(ServerDELIIPAddress) ? System.Net.IPAddress.Parse(ServerDELIIPAddress) : null;
			System.Net.IPAddress ipaddressEEL = _regEx.IsMatch(ServerEELIIPAddress) ? System.Net.IPAddress.Parse(ServerEELIIPAddress) : null;
			if ((backupIP != null && backupIP.Equals(primaryIP))
			   || (ipaddressCEL != null && ipaddressCEL.Equals(primaryIP))
			   || (ipaddressDEL != null && ipaddressDEL.Equals(primaryIP))
			   || (ipaddressEEL != null && ipaddressEEL.Equals(primaryIP))
			   || (ipaddressCEL != null && ipaddressCEL.Equals(backupIP))
			   || (ipaddressDEL != null && ipaddressDEL.Equals(backupIP))
			   || (ipaddressEEL != null && ipaddressEEL.Equals(backupIP))
			   || (ipaddressDEL != null && ipaddressDEL.Equals(ipaddressCEL))
			   || (ipaddressEEL != null && ipaddressEEL.Equals(ipaddressCEL))
			   || (ipaddressEEL != null && ipaddressEEL.Equals(ipaddressDEL)))
			{
				throw new DataServiceException("UniqueIPAddress", typeof(VeldadexCCUREES));
			}
		}

		// Validates GroupID through its decimal text. int.MinValue, the unset sentinel, becomes
		// "-2147483648", which fails the pattern.
		private void ValidateGroupID()
		{
			// int.ToString always produces digits, with a minus sign for negatives. For example,
			// 30 gives "30", which matches, and 31 gives "31", which does not.
			string nameGroupId = this.GroupID.ToString();

			if (!string.IsNullOrEmpty(nameGroupId))
			{
				// The group number must be 1 to 30, with an optional leading zero. For example, 7
				// and 30 pass, while 0, 31 and negative numbers fail with VeldadexGroupNumberValidate.
				if (!System.Text.RegularExpressions.Regex.IsMatch(nameGroupId, @"^(0?[1-9]|0?1[0-9]|0?2[0-9]|0?3[0])$"))
					throw new DataServiceException("VeldadexGroupNumberValidate", typeof(VeldadexCCUREES))
					{						
						ReasonCode = DataServiceLayerExceptionCode.FailedBusinessRule
				};
			}
			else
			{
				throw new DataServiceException("VeldadexGroupNumberValidate", typeof(VeldadexCCUREES))
				{					
					ReasonCode = DataServiceLayerExceptionCode.FailedBusinessRule
				};
			}
		}
		// Throws NameNotUnique as soon as any stored VeldadexCCUREES carries this exact name.
		public void ValidateElevatorName()
		{
			// The name is passed as the positional argument for the "?" placeholder in the filter
			// below.
			object[] args = { this.Name };

			ClientServerConnection csc = ClientServerConnection.Instance;
			// The query goes through the shared ClientServerConnection singleton and looks for any
			// VeldadexCCUREES whose Name equals this object's name.
			IDataServiceCollection dsc = csc.FindCollection(typeof(VeldadexCCUREES), "Name = ?", args) as IDataServiceCollection;

			// A null result is treated like an empty one, so only a collection with one or more
			// matches raises NameNotUnique.
			if ((dsc != null) && (dsc.Count > 0))
			{
				throw new DataServiceException("NameNotUnique", typeof(VeldadexCCUREES))
				{					
					ReasonCode = DataServiceLayerExceptionCode.FailedBusinessRule
				};
			}

		}

		// CELI server address. A missing entry reads as string.Empty, which
		// ValidateUniqueIpAddress turns into null and leaves out of the comparison.
		[ToolTipText(typeof(VeldadexCCUREES), "ServerCIPAddressToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override string ServerCELIIPAddress
		{
			get
			{
				object obj = base["ServerCELIIPAddress"];
				if (obj == null)
					return string.Empty;
				return (string)obj;
			}
			set
			{
				base["ServerCELIIPAddress"] = value;
			}
		}

		// DELI server address, with the same empty-string default and the same treatment in the
		// uniqueness check as the CELI address.
		[ToolTipText(typeof(VeldadexCCUREES), "ServerDIPAddressToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override string ServerDELIIPAddress
		{
			get
			{
				object obj = base["ServerDELIIPAddress"];
				if (obj == null)
					return string.Empty;
				return (string)obj;
			}
			set
			{
				base["ServerDELIIPAddress"] = value;
			}
		}

		// EELI server address, also compared pairwise against the other four addresses by
		// ValidateUniqueIpAddress.
		[ToolTipText(typeof(VeldadexCCUREES), "ServerEIPAddressToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override string ServerEELIIPAddress
		{
			get
			{
				object obj = base["ServerEELIIPAddress"];
				if (obj == null)
					return string.Empty;
				return (string)obj;
			}
			set
			{
				base["ServerEELIIPAddress"] = value;
			}
		}


		// The CELI, DELI and EELI link statuses, and the EDA statuses that follow, only override
		// UI and audit metadata; the values live in the base class.
		[ToolTipText(typeof(VeldadexCCUREES), "ServerCCommunicationStatusToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum ServerCELICommStatus
		{
			get
			{
				return base.ServerCELICommStatus;
			}
			set
			{
				base.ServerCELICommStatus = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "ServerDCommunicationStatusToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum ServerDELICommStatus
		{
			get
			{
				return base.ServerDELICommStatus;
			}
			set
			{
				base.ServerDELICommStatus = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "ServerECommunicationStatusToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum ServerEELICommStatus
		{
			get
			{
				return base.ServerEELICommStatus;
			}
			set
			{
				base.ServerEELICommStatus = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "ServerEDACCommunicationStatus")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum ServerEDACCommStatus
		{
			get
			{
				return base.ServerEDACCommStatus;
			}
			set
			{
				base.ServerEDACCommStatus = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "ServerEDADCommunicationStatus")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum ServerEDADCommStatus
		{
			get
			{
				return base.ServerEDADCommStatus;
			}
			set
			{
				base.ServerEDADCommStatus = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "ServerEDAECommunicationStatus")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.Creation | NoAuditDetailAttributeOptions.Deletion)]
		public override CommunicationStateEnum ServerEDAECommStatus
		{
			get
			{
				return base.ServerEDAECommStatus;
			}
			set
			{
				base.ServerEDAECommStatus = value;
			}
		}


		// SendToCOP and SendToDOP default to true when no value is stored, so a new or unset
		// system has both options enabled.
		[ToolTipText(typeof(VeldadexCCUREES), "SendToCOP")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox")]
		public override bool SendToCOP
		{
			get
			{
				object value = base["SendToCOP"];
				// Returning true here, not false, is what makes "enabled" the default for a null
				// entry.
				if (value == null)
					return true;

				return (bool)value;
			}

			set
			{
				base["SendToCOP"] = value;
			}
		}

		[ToolTipText(typeof(VeldadexCCUREES), "SendToDOP")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox")]
		public override bool SendToDOP
		{
			get
			{
				object value = base["SendToDOP"];
				if (value == null)
					return true;

				return (bool)value;
			}

			set
			{
				base["SendToDOP"] = value;
			}
		}

		// Before handing off to the base class, rewrites ID-valued property changes as names. This
		// happens only for Changed messages with field auditing on and with both args and
		// auditProperties present. Args is passed by ref, so the base call receives the converted
		// array.
		protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, 
            Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
		{
            // convert IDs to names 
            if( enableFieldAudit && 
                messageType.Equals(ObjectAuditMessageTypes.Changed) && 
                args != null &&
                auditProperties != null )
			    LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);

            // fall through to allow the parent class to do its thing
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, 
                enableFieldAudit, enableNoDetailAudit, reserved);
		}

		// Exposes FolderID under a parent-object name; reading and writing go straight through to
		// FolderID.
		[PropertyCacheEnabled("FolderID")]
		public int ParentObjectID
		{
			get
			{
				return FolderID;
			}

			set
			{
				FolderID = value;
			}
		}

		// Parent type is HardwareFolder for any FolderID other than -1 or int.MinValue. For
		// example, FolderID 4 gives HardwareFolder, while -1 or an unset folder gives null.
		[PropertyCacheEnabled("FolderID")]
		public Type ParentObjectType
		{
			get
			{
				// 'not in a branch' is a special case - with a type of null
				if (FolderID != -1 && FolderID != int.MinValue) 
					return typeof(HardwareFolder);
				return null;
			}

			// The setter ignores its value because the parent type is always derived from
			// FolderID.
			set
			{
			}
		}
		#endregion

		#region Implementation: IHardwareObject interface

		// Key form of PartitionID, shown in a text box; the cache attribute ties it to
		// PartitionID.
		[PropertyCacheEnabled("PartitionID")]
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexPartitionToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public LanneDex.CrossFire.Common.Core.ObjectKey PartitionKey
		{
			get
			{
				// Any PartitionID below 1, including 0, negative values and int.MinValue, is shown
				// as key value 0.
				if (PartitionID < 1)
					return new ObjectKey(typeof(Partition), 0);
				else
					return new ObjectKey(typeof(Partition), PartitionID);
			}
			set
			{
				// A null key, null Values or null first value resets the partition to 1; otherwise
				// the boxed int at index 0 becomes the PartitionID.
				if (value == null || value.Values == null || ((object[])value.Values)[0] == null)
					PartitionID = 1;
				else
					PartitionID = (int)((object[])value.Values)[0];
			}
		}

		// Derives a monitor state from the communication statuses. The primary/backup pair is
		// checked first, and the EDA pair is consulted only when the first pair matches none of
		// its cases; if neither pair decides, the result is Unknown.
		[PropertyCacheEnabled("Enabled,CommunicationStatus,BackupCommunicationStatus")]
		[MonitorState]
		[UserSelectable(UserSelectableParams.NotRequired)]
		[ToolTipText(typeof(VeldadexCCUREES), "MonitorStateToolTipText")]
        public VeldadexESMonitorState MonitorState
        {
            get
            {				
                // Either link being Connected is enough to report Online, whatever the state of
                // the other link.
                if (CommunicationStatus == CommunicationStateEnum.Connected || BackupCommunicationStatus == CommunicationStateEnum.Connected  )
                {
                    return VeldadexESMonitorState.Online;
                }

                if (CommunicationStatus == CommunicationStateEnum.Offline && BackupCommunicationStatus == CommunicationStateEnum.Connected)
                {
                    return VeldadexESMonitorState.Online;
                }

                if (CommunicationStatus == CommunicationStateEnum.Disconnected && BackupCommunicationStatus== CommunicationStateEnum.Connected)
                {
                    return VeldadexESMonitorState.Online;
                }

				// The three Offline cases cover Offline with Disconnected in either order, and
				// Offline on both links. Both links Disconnected is not listed, so that pair falls
				// through to the EDA checks.
				if (CommunicationStatus == CommunicationStateEnum.Offline && BackupCommunicationStatus == CommunicationStateEnum.Disconnected)
				{
					return VeldadexESMonitorState.Offline;
				}
				if (CommunicationStatus == CommunicationStateEnum.Disconnected && BackupCommunicationStatus == CommunicationStateEnum.Offline)
				{
					return VeldadexESMonitorState.Offline;
				}
				if (CommunicationStatus == CommunicationStateEnum.Offline && BackupCommunicationStatus == CommunicationStateEnum.Offline)
				{
					return VeldadexESMonitorState.Offline;
				}

				
				// The same rules, applied to the EDA pair. For example, primary and backup both
				// Disconnected plus EDA primary Connected gives Online.
				if(EDAPrimaryCommunicationStatus == CommunicationStateEnum.Connected || EDABackupCommunicationStatus == CommunicationStateEnum.Connected  )
                {
                    return VeldadexESMonitorState.Online;
                }

                if (EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline && EDABackupCommunicationStatus == CommunicationStateEnum.Connected)
                {
                    return VeldadexESMonitorState.Online;
                }

                if (EDAPrimaryCommunicationStatus == CommunicationStateEnum.Disconnected && EDABackupCommunicationStatus == CommunicationStateEnum.Connected)
                {
                    return  VeldadexESMonitorState.Online;
                }

				if (EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline && EDABackupCommunicationStatus == CommunicationStateEnum.Disconnected)
				{
					return VeldadexESMonitorState.Offline;
				}
				if (EDAPrimaryCommunicationStatus == CommunicationStateEnum.Disconnected && EDABackupCommunicationStatus == CommunicationStateEnum.Offline)
				{
					return VeldadexESMonitorState.Offline;
				}
				if (EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline && EDABackupCommunicationStatus == CommunicationStateEnum.Offline)
				{
					return VeldadexESMonitorState.Offline;
				}

				// Reached when neither pair matches a listed combination, for example when both
				// pairs are Disconnected on both links.
				return VeldadexESMonitorState.Unknown;
			}
        }

		// A missing entry reads as false, so a system with no stored Enabled value counts as
		// disabled.
		[ToolTipText(typeof(VeldadexCCUREES), "VeldadexESEnabledToolTipText")]
		[UserSelectable(UserSelectableParams.NeverUserSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
		public override bool Enabled
		{
			get
			{
				// check for empty DB entries
				object value = base["Enabled"];
				if (value == null)
					return false;

				return (bool)value;
			}
			set
			{
				base["Enabled"] = value;
			}
		}
		#endregion

		#region Implementation: ObjectBase
		// Loads related objects into Container. Action items are loaded only for an existing
		// object and only when loadContainer is true; floors and direct calls are always loaded,
		// keyed by GUID. Every failure is caught and written to the trace, never rethrown.
		protected override void Initialize(bool loadContainer)
		{
			try
			{
				PersistentPropertyAttribute[] keyAttrs = (PersistentPropertyAttribute[])typeof(VeldadexCCUREES).GetCustomAttributes(typeof(PersistentPropertyAttribute), false);

				// A new object has no stored key yet, so the SourceID/SourceType lookup is skipped
				// while the state is CreatingNew.
				if (State != ObjectState.CreatingNew)
				{
					if (loadContainer)
					{
						string filter = "SourceID = ? and SourceType = ?";

						// The source ID is the first value of this object's key, and the source
						// type is the full class name of the key's type. Together they select this
						// system's action items.
						object[] arg = { (int)((object[])ObjectKey.Values)[0], ObjectKey.ClassType.FullName };
						IDataServiceCollection dsc = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), filter, arg)
							as IDataServiceCollection;

						if (dsc != null)
						{
							foreach (IDataServiceObject dso in dsc)
								Container.Add(dso);
							// The collection is disposed once its objects have been added to
							// Container.
							dsc.Dispose();
						}
					}
				}

				// Floors and direct calls are both found by matching their ElevatorGUID against
				// this object's GUID, so the filter and argument array are reused for both
				// queries.
				string filter2 = "ElevatorGUID = ?";

				object[] arg2 = { this.GUID };
				IDataServiceCollection dsc2 = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREFloor), filter2, arg2)
					as IDataServiceCollection;

				foreach (IDataServiceObject dso in dsc2)
				{
					// The Contains check keeps an object from being added twice when it is already
					// in Container.
					if (!Container.Contains(dso))
						Container.Add(dso);
				}
				dsc2.Dispose();
				// The direct-call query goes through the same singleton connection, and its
				// collection is disposed after its new entries have been added.
				IDataServiceCollection dscDirectcall = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREElevatorDirectCall), filter2, arg2)
				 as IDataServiceCollection;

				if (dscDirectcall != null)
				{
					foreach (IDataServiceObject dso in dscDirectcall)
					{
						if (!this.Container.Contains(dso))
							this.Container.Add(dso);
					}
					dscDirectcall.Dispose();
				}
			}
			catch (DataServiceException dse)
			{
				// DataServiceException and all other exceptions are formatted the same way and
				// written only when the trace switch is at Verbose level, so a failed load leaves
				// Container partly filled with no error raised.
				string strError = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message);
				System.Diagnostics.Trace.WriteLineIf(_veldadexElevatorTraceSwitchPanel.TraceVerbose, strError);
			}
			catch (System.Exception e)
			{
				string strError = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", e.Message);
				System.Diagnostics.Trace.WriteLineIf(_veldadexElevatorTraceSwitchPanel.TraceVerbose, strError);
			}
		}

		#endregion

		// Maintenance flag stored under "MaintenanceMode", which the class-level
		// ObjectKeyTagProperties attribute also names. A missing entry reads as false.
		[ToolTipText(typeof(LanneDex.NextGen.Common.SecurityObjects.Cluster), "ClusterMaintenanceModeToolTipText")]
		[UserSelectable(UserSelectableParams.AlwaysSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox")]
		public virtual bool MaintenanceMode
		{
			get
			{
				object value = base["MaintenanceMode"];
				if (value == null)
					return false;

				return (bool)value;
			}
			set
			{
				base["MaintenanceMode"] = value;
			}
		}

		// Copies configuration values onto another instance, including description, poll time, the
		// five addresses, send flags, Enabled, landing-matrix IDs, the mask and MaintenanceMode.
		// Name, GUID, GroupID, PartitionID and FolderID are not copied.
		public override void CopyTo(LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceObject newObject)
		{
			try
			{
				// The target must be a VeldadexCCUREES. Only DataServiceException is caught below,
				// so any other exception propagates to the caller.
				VeldadexCCUREES voVeldadexElevator = newObject as VeldadexCCUREES;
				voVeldadexElevator.Description = this.Description;
				voVeldadexElevator.PollTime = this.PollTime;
				voVeldadexElevator.BackupIPAddress = this.BackupIPAddress;
				voVeldadexElevator.ServerIPAddress = this.ServerIPAddress;
				voVeldadexElevator.ServerCELIIPAddress = this.ServerCELIIPAddress;
				voVeldadexElevator.ServerDELIIPAddress = this.ServerDELIIPAddress;
				voVeldadexElevator.ServerEELIIPAddress = this.ServerEELIIPAddress;
				voVeldadexElevator.SendToCOP = this.SendToCOP;
				voVeldadexElevator.SendToDOP = this.SendToDOP;
				voVeldadexElevator.Enabled = this.Enabled;
				// The raw IDs are copied rather than the ObjectKey wrappers, so an unset source is
				// written to the target as int.MinValue.
				voVeldadexElevator.GlobalConnectedLandingMatrixID = this.GlobalConnectedLandingMatrixID;
				voVeldadexElevator.GlobalDisconnectedLandingMatrixID = this.GlobalDisconnectedLandingMatrixID;
				voVeldadexElevator.GlobalDisconnectedMaskID = this.GlobalDisconnectedMaskID;
				voVeldadexElevator.MaintenanceMode = this.MaintenanceMode;
				// The state images are copied last, after the property values have been assigned.
				ObjectUtils.CopyStateImages(this, voVeldadexElevator);
			}
			catch (DataServiceException dse)
			{
				// A DataServiceException raised while copying is only traced at Verbose level, so
				// the copy can stop partway with no error reaching the caller.
				string strError = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message);
				Trace.WriteLineIf(_veldadexElevatorTraceSwitchPanel.TraceVerbose, strError);
			}
		}
		#region Constructor

		// Parameterless constructor that only runs the base constructor; Initialize is where
		// related objects are loaded.
		public VeldadexCCUREES() : base()
		{
		}
		#endregion

		#region Private Fields

		// Shared trace switch named "VeldadexES". Messages from Initialize and CopyTo are written
		// only when its level is Verbose.
		private static TraceSwitch _veldadexElevatorTraceSwitchPanel = new TraceSwitch("VeldadexES", "VeldadexES Trace Switch");
		private static System.Text.RegularExpressions.Regex _regEx = new System.Text.RegularExpressions.Regex
			("^(([01]?\\d\\d?|2[0-4]\\d|25[0-5])\\.){3}([01]?\\d\\d?|25[0-5]|2[0-4]\\d)$");
		#endregion
	}
}
