/*
 * Client-side wrapper for an armed command that reads and writes its fields through the underlying
 * data object by string key. PartitionGuid is the stored link. PartitionName is derived from it on
 * every read by asking the server connection for the matching partition and returning that
 * partition's Name. Setting PartitionGuid raises a change notice for PartitionName so bound views
 * fetch the name again. Absent values fall back to defaults: an empty Guid,
 * PartitionOperationMode.Unknown, or an empty string.
 */
using System;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ConnectedPro.Common.DSC.Objects;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite
{
	/// <summary>
	/// Represents the DSCPartitionArmedCommand object at the client
	/// </summary>
	public class DSCArmedCommandLite : ActionItemLite, IClientAction
	{
		#region Constructors

		/// <summary>
		/// Create a new empty DSCArmedCommand object at the client.
		/// </summary>
		public DSCArmedCommandLite()
			: base("ConnectedPro.Common.DSC.Objects.DSCArmedCommand")
		{
		}

		/// <summary>
		/// Create a new DSCArmedCommand object based on a value object from the server
		/// </summary>
		/// <param name="dataObject">A value object from the server</param>
		public DSCArmedCommandLite(CoreDSO dataObject)
			: base(dataObject, "ConnectedPro.Common.DSC.Objects.DSCArmedCommand")
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Domain Level PartitionGuid property.
		/// </summary>
		public virtual Guid PartitionGuid
		{
			get
			{
				object value = _dataObject["PartitionGuid"];
				if (value == null)
				{
					// A missing key yields Guid.Empty, which PartitionName treats as no partition
					// set.
					return new Guid();
				}
				else
				{
					return (Guid)value;
				}
			}
			set
			{
				_dataObject["PartitionGuid"] = value;
				// Announces PartitionName because its value is computed from this Guid.
				NotifyPropertyChanged("PartitionName");
			}
		}

		/// <summary>
		/// Domain Level PartitionName property.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, InitNewShimProperty = true, ReadOnly = true)]
		public string PartitionName
		{
			get
			{
				string value = string.Empty;
				// Skips the server lookup when no partition is set, so an unset command shows an
				// empty name.
				if (PartitionGuid != Guid.Empty)
				{
					// Runs a parameterised query on each read, and a result that is not a CoreDSO
					// becomes null through the as cast.
					var obj = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPartition", "GUID = ?", new object[] { PartitionGuid }, false) as CoreDSO;
					if (obj != null)
					{
						value = (string)obj["Name"];
					}
				}
				return value;
			}
			// Writes are discarded, so the name can only change through PartitionGuid.
			set
			{
			}
		}
		/// <summary>
		/// Modes
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, InitNewShimProperty = true, ReadOnly = true, InitialPropertyValue = PartitionOperationMode.Unknown)]
		public virtual PartitionOperationMode Modes
		{
			get
			{
				object value = _dataObject["Modes"];
				if (value == null)
				{
					return PartitionOperationMode.Unknown;
				}
				else
				{
					return (PartitionOperationMode)value;
				}
			}
			set
			{
				// Stored as the enum's integer value rather than as the enum itself.
				_dataObject["Modes"] = (int)value;
			}
		}
		/// <summary>
		/// AccessCode
		/// </summary>
		[ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, InitNewShimProperty = true)]
		public virtual string AccessCode
		{
			get
			{
				object value = _dataObject["AccessCode"];
				if (value == null)
				{
					return string.Empty;
				}
				else
				{
					return (string)value;
				}
			}
			set
			{
				_dataObject["AccessCode"] = value;
			}
		}
		#endregion

		#region Public methods

		public override string ToString()
		{
			return base.ToString();
		}
		#endregion

		#region IClientAction Members

		public Boolean Automatic { get { return true; } }

		#endregion
	}
}
