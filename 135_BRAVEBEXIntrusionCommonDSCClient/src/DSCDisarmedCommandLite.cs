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
	/// Represents the DSCPartitionDisarmedCommand object at the client
	/// </summary>
	public class DSCDisarmedCommandLite : ActionItemLite, IClientAction
	{
		#region Constructors

		/// <summary>
		/// Create a new empty DSCDisarmedCommand object at the client.
		/// </summary>
		public DSCDisarmedCommandLite()
			: base("ConnectedPro.Common.DSC.Objects.DSCDisarmedCommand")
		{
		}

		/// <summary>
		/// Create a new DSCDisarmedCommand object based on a value object from the server
		/// </summary>
		/// <param name="dataObject">A value object from the server</param>
		public DSCDisarmedCommandLite(CoreDSO dataObject)
			: base(dataObject, "ConnectedPro.Common.DSC.Objects.DSCDisarmedCommand")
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
				// PartitionName is derived from this GUID, so bound views must be told to re-read
				// it whenever the GUID changes.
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
				if (PartitionGuid != Guid.Empty)
				{
					// Server lookup on every read; an empty GUID skips it and an unmatched GUID
					// leaves the name empty.
					var obj = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPartition", "GUID = ?", new object[] { PartitionGuid }, false) as CoreDSO;
					if (obj != null)
					{
						value = (string)obj["Name"];
					}
				}
				return value;
			}
			// Empty setter: the name is derived and read-only, so assigned values are dropped.
			set
			{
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
					// A missing code reads as empty; the display attribute keeps this field out of
					// selectable and dynamic views.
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
