#region

using System;
using System.Collections;
using System.Data;
using System.Linq.Expressions;
using System.Security.Permissions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;

#endregion

using DOPDisconnectLock = BRAVEBEX.Enterprise.Common.ElevatorObjects.DOPDisconnectLock;
namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// Represents the Veldadex Elevator System
	/// </summary>
	[PersistentClass("VeldadexElevatorSystem", false)]
	public class VeldadexES : Elevator
	{
		[PersistentProperty("ServerCELIIPAddress", DbType.String, Nullable = true, DefaultValue = "")]
		public virtual string ServerCELIIPAddress
		{
			get
			{
				object val = this["ServerCELIIPAddress"];
				return (val == null) ? string.Empty : ((string) val);
			}
			set { this["ServerCELIIPAddress"] = value; }
		}

		[PersistentProperty("ServerDELIIPAddress", DbType.String, Nullable = true, DefaultValue = "")]
		public virtual string ServerDELIIPAddress
		{
			get
			{
				object val = this["ServerDELIIPAddress"];
				return (val == null) ? string.Empty : ((string) val);
			}
			set { this["ServerDELIIPAddress"] = value; }
		}

		[PersistentProperty("ServerEELIIPAddress", DbType.String, Nullable = true, DefaultValue = "")]
		public virtual string ServerEELIIPAddress
		{
			get
			{
				object val = this["ServerEELIIPAddress"];
				return (val == null) ? string.Empty : ((string) val);
			}
			set { this["ServerEELIIPAddress"] = value; }
		}

		/// <summary>
		/// A stored null reads back as the enum's default value, so an unset status cannot be told
		/// apart from that first state.
		/// </summary>
		[PersistentProperty("ServerCELICommStatus", DbType.Int16, Nullable = true, DefaultValue = default(CommunicationStateEnum))]
		public virtual CommunicationStateEnum ServerCELICommStatus
		{
			get
			{
				object val = this["ServerCELICommStatus"];
				return (val == null) ? default(CommunicationStateEnum) : ((CommunicationStateEnum) Enum.ToObject(typeof (CommunicationStateEnum), val));
			}
			set { this["ServerCELICommStatus"] = value; }
		}

		[PersistentProperty("ServerDELICommStatus", DbType.Int16, Nullable = true, DefaultValue = default(CommunicationStateEnum))]
		public virtual CommunicationStateEnum ServerDELICommStatus
		{
			get
			{
				object val = this["ServerDELICommStatus"];
				return (val == null) ? default(CommunicationStateEnum) : ((CommunicationStateEnum) Enum.ToObject(typeof (CommunicationStateEnum), val));
			}
			set { this["ServerDELICommStatus"] = value; }
		}

		[PersistentProperty("ServerEELICommStatus", DbType.Int16, Nullable = true, DefaultValue = default(CommunicationStateEnum))]
		public virtual CommunicationStateEnum ServerEELICommStatus
		{
			get
			{
				object val = this["ServerEELICommStatus"];
				return (val == null) ? default(CommunicationStateEnum) : ((CommunicationStateEnum) Enum.ToObject(typeof (CommunicationStateEnum), val));
			}
			set { this["ServerEELICommStatus"] = value; }
		}

		/// <summary>
		/// Comm status of server C to the EDA channel, persisted and read under "ServerEDACCommStatus".
		/// </summary>
		[PersistentProperty("ServerEDACCommStatus", DbType.Int16, Nullable = true, DefaultValue = default(CommunicationStateEnum))]
		public virtual CommunicationStateEnum ServerEDACCommStatus
		{
			get
			{
				object val = this["ServerEDACCommStatus"];
				return (val == null) ? default(CommunicationStateEnum) : ((CommunicationStateEnum) Enum.ToObject(typeof (CommunicationStateEnum), val));
			}
			set { this["ServerEDACCommStatus"] = value; }
		}

		[PersistentProperty("ServerEDADCommStatus", DbType.Int16, Nullable = true, DefaultValue = default(CommunicationStateEnum))]
		public virtual CommunicationStateEnum ServerEDADCommStatus
		{
			get
			{
				object val = this["ServerEDADCommStatus"];
				return (val == null) ? default(CommunicationStateEnum) : ((CommunicationStateEnum) Enum.ToObject(typeof (CommunicationStateEnum), val));
			}
			set { this["ServerEDADCommStatus"] = value; }
		}

		[PersistentProperty("ServerEDAECommStatus", DbType.Int16, Nullable = true, DefaultValue = default(CommunicationStateEnum))]
		public virtual CommunicationStateEnum ServerEDAECommStatus
		{
			get
			{
				object val = this["ServerEDAECommStatus"];
				return (val == null) ? default(CommunicationStateEnum) : ((CommunicationStateEnum) Enum.ToObject(typeof (CommunicationStateEnum), val));
			}
			set { this["ServerEDAECommStatus"] = value; }
		}

		/// <summary>
		/// A null column reads as true, matching the declared default of 1, so both sends are on
		/// unless explicitly turned off.
		/// </summary>
		[PersistentProperty("SendToCOP", DbType.Boolean, Nullable = true, DefaultValue = 1)]
		public virtual bool SendToCOP
		{
			get
			{
				object val = this["SendToCOP"];
				return (val == null) ? true : ((bool) val);
			}
			set { this["SendToCOP"] = value; }
		}

		[PersistentProperty("SendToDOP", DbType.Boolean, Nullable = true, DefaultValue = 1)]
		public virtual bool SendToDOP
		{
			get
			{
				object val = this["SendToDOP"];
				return (val == null) ? true : ((bool) val);
			}
			set { this["SendToDOP"] = value; }
		}

		/// <summary>
		/// Delete method
		/// </summary>
		protected override void Delete()
		{
			// The same filter and parameter are reused for every dependent type below, so each
			// type must expose an ElevatorGUID column.
			string whereClause = "ElevatorGUID = ?";
			object[] @params = {base.GUID};

			DataServiceCollection ccc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (ClearanceLandingMatrix), whereClause, @params) as DataServiceCollection;

			if (ccc != null)
			{
				// Enumeration must not pull items into the collection's own container, because
				// each item is added to this object's container instead.
				ccc.LoadContainerOnEnumeration = false;
				foreach (IDataServiceObject dso in ccc)
				{
					// Items are only marked and queued here; the actual removal happens when
					// this object's container is saved along with base.Delete.
					dso.MarkForDeletion = true;
					this.Container.Add(dso);
				}

				ccc.Dispose();
			}

			DataServiceCollection dclmc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (DOPClearanceLandingMatrix), whereClause, @params) as DataServiceCollection;

			if (dclmc != null)
			{
				dclmc.LoadContainerOnEnumeration = false;
				foreach (IDataServiceObject dso in dclmc)
				{
					dso.MarkForDeletion = true;
					this.Container.Add(dso);
				}

				dclmc.Dispose();
			}

			DataServiceCollection kc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (Kiosk), whereClause, @params) as DataServiceCollection;

			if (kc != null)
			{
				kc.LoadContainerOnEnumeration = false;
				foreach (IDataServiceObject dso in kc)
				{
					dso.MarkForDeletion = true;
					this.Container.Add(dso);
				}

				kc.Dispose();
			}

			DataServiceCollection lc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (Landing), whereClause, @params) as DataServiceCollection;

			if (lc != null)
			{
				lc.LoadContainerOnEnumeration = false;
				foreach (IDataServiceObject dso in lc)
				{
					dso.MarkForDeletion = true;
					this.Container.Add(dso);
				}

				lc.Dispose();
			}

			DataServiceCollection copc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (COP), whereClause, @params) as DataServiceCollection;

			if (copc != null)
			{
				copc.LoadContainerOnEnumeration = false;
				foreach (IDataServiceObject dso in copc)
				{
					dso.MarkForDeletion = true;
					this.Container.Add(dso);
				}

				copc.Dispose();
			}

			DataServiceCollection edc = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof (ElevatorDirectCall), whereClause, @params) as DataServiceCollection;

			if (edc != null)
			{
				edc.LoadContainerOnEnumeration = false;
				foreach (IDataServiceObject dso in edc)
				{
					dso.MarkForDeletion = true;
					this.Container.Add(dso);
				}

				edc.Dispose();
			}


			// Runs only after all dependents are queued, so they are deleted together with the
			// system record. Any exception anywhere in this block is passed on to the caller.
			base.Delete();
		}

		#region Overrides

		// IDataServiceObject overrides

		/// <summary>
		/// Object method that defines the audit properties that this object contributes to an audit message
		/// </summary>
		protected override object[] ObjectAuditInfo(string messageType,
			PropertyChangedEventArgs[] args,
			Hashtable noAuditDetailList,
			Hashtable auditProperties,
			bool enableFieldAudit,
			bool enableNoDetailAudit,
			Object reserved)
		{
			// Lookup IDs are swapped for names only for field-level change audits; other message
			// types pass through untouched.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}

			return base.ObjectAuditInfo(
				messageType,
				args,
				noAuditDetailList,
				auditProperties,
				enableFieldAudit,
				enableNoDetailAudit,
				reserved);
		}

		#region IElevatorES members

		/// <summary>
		/// Gets or sets the Veldadex specific GroupID
		/// </summary>
		public override int GroupID
		{
			get
			{
				object val = this["GroupID"];
				// An unset group reads as 1, not as int.MinValue like the other numeric
				// properties.
				return (val == null) ? 1 : ((int) val);
			}

			set { this["GroupID"] = value; }
		}

		/// <summary>
		/// Gets or sets the IP address of the associated VELDADEX/DOP server
		/// </summary>
		public override string ServerIPAddress
		{
			get
			{
				object val = this["ServerIPAddress"];
				return (val == null) ? string.Empty : ((string) val);
			}

			set { this["ServerIPAddress"] = value; }
		}

		/// <summary>
		/// Gets or sets the IP address of the backup VELDADEX/DOP server associated with this ES
		/// </summary>
		public override string BackupIPAddress
		{
			get
			{
				object val = this["BackupIPAddress"];
				return (val == null) ? string.Empty : ((string) val);
			}

			set { this["BackupIPAddress"] = value; }
		}

		/// <summary>
		/// Gets or sets the time in MS between ES DOP request polling
		/// </summary>
		public override int PollTime
		{
			get
			{
				object val = this["PollTime"];
				// int.MinValue marks a missing value here and in the other ID and count getters,
				// so callers must test for it before doing arithmetic.
				return (val == null) ? int.MinValue : ((int) val);
			}

			set { this["PollTime"] = value; }
		}

		/// <summary>
		/// Gets or sets the Veldadex global connected landing matrix associated with this system
		/// </summary>
		public override int GlobalConnectedLandingMatrixID
		{
			get
			{
				object val = this["GlobalConnectedLandingMatrixID"];
				return (val == null) ? int.MinValue : ((int) val);
			}

			set { this["GlobalConnectedLandingMatrixID"] = value; }
		}

		/// <summary>
		/// Gets or sets the Veldadex global disconnected landing matrix ID associated with this system
		/// </summary>
		public override int GlobalDisconnectedLandingMatrixID
		{
			get
			{
				object val = this["GlobalDisconnectedLandingMatrixID"];
				return (val == null) ? int.MinValue : ((int) val);
			}

			set { this["GlobalDisconnectedLandingMatrixID"] = value; }
		}

		/// <summary>
		/// Gets or sets the Landing masking mode to be used in disconnected mode
		/// </summary>
		public override DOPDisconnectLock GlobalDisconnectedMaskID
		{
			get { return base.GlobalDisconnectedMaskID; }
			set { base.GlobalDisconnectedMaskID = value; }
		}

		/// <summary>
		/// Gets or sets the PS/NS communication status
		/// </summary>
		public override CommunicationStateEnum CommunicationStatus
		{
			get { return base.CommunicationStatus; }
			set { base.CommunicationStatus = value; }
		}

		/// <summary>
		/// Gets or sets the PS/NS to backup-NS communication status
		/// </summary>
		public override CommunicationStateEnum BackupCommunicationStatus
		{
			get { return base.BackupCommunicationStatus; }
			set { base.BackupCommunicationStatus = value; }
		}

		/// <summary>
		/// Gets or sets the PS to EDA EAC communication status
		/// </summary>
		public override CommunicationStateEnum EDAPrimaryCommunicationStatus
		{
			get { return base.EDAPrimaryCommunicationStatus; }
			set { base.EDAPrimaryCommunicationStatus = value; }
		}

		/// <summary>
		/// Gets or sets the PS to EDA ECP communication status
		/// </summary>
		public override CommunicationStateEnum EDABackupCommunicationStatus
		{
			get { return base.EDABackupCommunicationStatus; }
			set { base.EDABackupCommunicationStatus = value; }
		}

		/// <summary>
		/// Gets or sets the exemption group associated with this system, used for COP alternate shunts.
		/// </summary>
		public override int ExemptionGroup
		{
			get
			{
				object val = this["ExemptionGroup"];
				return (val == null) ? int.MinValue : ((int) val);
			}
			set { this["ExemptionGroup"] = value; }
		}

		/// <summary>
		/// Gets or sets the number of floors that are serviced by this system
		/// </summary>
		public override int NumberOfFloors
		{
			get
			{
				object val = this["NumberOfFloors"];
				return (val == null) ? int.MinValue : ((int) val);
			}

			set { this["NumberOfFloors"] = value; }
		}

		#region IDataServiceObject Members

		/// <summary>
		/// Gets or sets the FolderID of the Elevator Folder
		/// </summary>
		public override int FolderID
		{
			get
			{
				object val = this["FolderID"];
				return (val == null) ? int.MinValue : ((int) val);
			}

			set { this["FolderID"] = value; }
		}

		public override Guid GUID
		{
			get { return base.GUID; }
			set { base.GUID = value; }
		}

		public override int ObjectID
		{
			get { return base.ObjectID; }
		}

		/// <summary>
		/// Gets or sets the name of the IDataServiceObject
		/// </summary>
		public override string Name
		{
			get
			{
				object val = this["Name"];
				return (val == null) ? "" : ((string) val);
			}
			set { this["Name"] = value; }
		}

		public override string Description
		{
			get
			{
				object val = this["Description"];
				return (val == null) ? "" : ((string) val);
			}
			set { this["Description"] = value; }
		}

		public override int PartitionID
		{
			get { return base.PartitionID; }
			set { base.PartitionID = value; }
		}

		public override bool Enabled
		{
			get
			{
				object val = this["Enabled"];
				// A null value reads as disabled.
				return ((val == null) ? false : ((bool) val));
			}
			set { this["Enabled"] = value; }
		}

		#endregion

		#endregion
		#endregion
	}
}
