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
	/// Represents the DSCOutputCommand object at the client
	/// </summary>
	public class DSCCommandOutputCommandLite : ActionItemLite, IClientAction
	{
		#region Constructors

		/// <summary>
		/// Create a new empty DSCCommandOutputCommand object at the client.
		/// </summary>
		public DSCCommandOutputCommandLite()
			: base("ConnectedPro.Common.DSC.Objects.DSCCommandOutputCommand")
		{
		}

		/// <summary>
		/// Create a new DSCCommandOutputCommand object based on a value object from the server
		/// </summary>
		/// <param name="dataObject">A value object from the server</param>
		public DSCCommandOutputCommandLite(CoreDSO dataObject)
			: base(dataObject, "ConnectedPro.Common.DSC.Objects.DSCCommandOutputCommand")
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
		/// Output Number
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, InitNewShimProperty = true, ReadOnly = true, InitialPropertyValue = DSCOutputNumber.Output1)]
        public virtual DSCOutputNumber OutputNumber
		{
			get
			{
				object value = _dataObject["OutputNumber"];
				if (value == null)
				{
					// A missing field reads as Output1, matching the display attribute's initial
					// value.
					return DSCOutputNumber.Output1;
				}
				else
				{
                    return (DSCOutputNumber)value;
				}
			}
			set
			{
				// Stored as the enum value itself, unlike Modes in the armed command, which is
				// stored as an int.
				_dataObject["OutputNumber"] = value;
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
