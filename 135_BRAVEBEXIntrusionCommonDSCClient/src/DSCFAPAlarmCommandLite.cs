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
	/// Represents the DSCFAPAlarmCommand object at the client
	/// </summary>
	public class DSCFAPAlarmCommandLite : ActionItemLite, IClientAction
	{
		#region Constructors

		/// <summary>
		/// Create a new empty DSCFAPAlarmCommand object at the client.
		/// </summary>
		public DSCFAPAlarmCommandLite()
			: base("ConnectedPro.Common.DSC.Objects.DSCFAPAlarmCommand")
		{
		}

		/// <summary>
		/// Create a new DSCFAPAlarmCommand object based on a value object from the server
		/// </summary>
		/// <param name="dataObject">A value object from the server</param>
		public DSCFAPAlarmCommandLite(CoreDSO dataObject)
			: base(dataObject, "ConnectedPro.Common.DSC.Objects.DSCFAPAlarmCommand")
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Domain Level PanelGuid property.
		/// </summary>
		public virtual Guid PanelGuid
		{
			get
			{
				object value = _dataObject["PanelGuid"];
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
				_dataObject["PanelGuid"] = value;
				// PanelName is derived from this GUID, so bound views must be told to re-read it
				// whenever the GUID changes.
				NotifyPropertyChanged("PanelName");
			}
		}

		/// <summary>
		/// Domain Level PanelName property.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, InitNewShimProperty = true, ReadOnly = true)]
		public string PanelName
		{
			get
			{
				string value = string.Empty;
				if (PanelGuid != Guid.Empty)
				{
					// Looks up a panel, not a partition; an empty GUID skips the query and an
					// unmatched GUID yields an empty name.
					var obj = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPanel", "GUID = ?", new object[] { PanelGuid }, false) as CoreDSO;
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
		/// KeyType
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, InitNewShimProperty = true, ReadOnly = true, InitialPropertyValue = DSCKeyType.Fire)]
		public virtual DSCKeyType KeyType
		{
			get
			{
				object value = _dataObject["KeyType"];
				if (value == null)
				{
					// A missing field reads as Fire, matching the display attribute's initial
					// value.
					return DSCKeyType.Fire;
				}
				else
				{
					return (DSCKeyType)value;
				}
			}
			set
			{
				_dataObject["KeyType"] = value;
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
