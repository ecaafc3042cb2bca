/*
 * Shows an elevator action with two computed columns, DeviceName and ActionName, alongside its
 * stored Name and Description. Each computed getter queries VeldadexActionItemLite records whose
 * ParentObjectID equals this action's ObjectID and reads one column of the first returned row.
 * DeviceType becomes a resource key directly, while ActionID is first turned into a
 * Definitions.FloorStatus name. When nothing matches, both fall back on the "NoneSelected"
 * resource string.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System;
using System.Linq;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	[ClientDisplay(ReadOnly = true, DisplayInDynamicView = true)]
	public class VeldadexActionLite : ActionItemLite
	{
		public VeldadexActionLite() : base("BRAVEBEX.Enterprise.VeldadexDataServiceObjects.VeldadexElevatorAction")
		{
		}

		public VeldadexActionLite(CoreDSO dso) : base(dso, "BRAVEBEX.Enterprise.VeldadexDataServiceObjects.VeldadexElevatorAction")
		{
		}

		public VeldadexActionLite(string type) : base(type)
		{
		}

		public VeldadexActionLite(CoreDSO dso, string type) : base(dso, type)
		{
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override string Name
		{
			get
			{
				object obj = _dataObject["Name"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				_dataObject["Name"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
		public override string Description
		{
			get
			{
				object obj = _dataObject["Description"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				_dataObject["Description"] = value;
			}
		}

		[ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
		public string DeviceName
		{
			get
			{
				// Each read runs a fresh FindCollection query, and nothing is cached.
				return GetLocalizedDeviceName(base.ObjectID);
			}
		}

		[ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
		public string ActionName
		{
			get
			{
				return GetLocalizedActionName(base.ObjectID);
			}
		}

		private static string GetLocalizedDeviceName(int value)
		{
			string result = ManagedResources.FindResourceString("NoneSelected");
			// PageSize int.MaxValue with PageNumber 1 asks for every matching item in a single
			// page, though only the first row is read.
			CollectionCriteria criteria = new CollectionCriteria
			{
				TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(VeldadexActionItemLite)),
				WhereClause = "ParentObjectID = ?",
				Arguments = new object[]
				{
					value
				},
				PageSize = int.MaxValue,
				PageNumber = 1,
				RemoteProxyOption = RemoteProxyOption.Client
			};
			DataServiceCollection dataServiceCollection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
			// The query result is used only when it is a DataServiceCollection with at least one
			// object; otherwise the NoneSelected text stands.
			if (dataServiceCollection != null && dataServiceCollection.Any<DataServiceObject>())
			{
				var dataTable = dataServiceCollection.DataTable;
				if (dataTable != null && dataTable.Rows != null)
				{
					// Only the first row counts, and the stored DeviceType string is itself the
					// resource key.
					object obj = dataTable.Rows[0]["DeviceType"];
					if (obj != null)
					{
						result = ManagedResources.FindResourceString(obj.ToString());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Runs the same query as GetLocalizedDeviceName but reads ActionID instead of DeviceType.
		/// </summary>
		private string GetLocalizedActionName(int value)
		{
			string result = ManagedResources.FindResourceString("NoneSelected");
			CollectionCriteria criteria = new CollectionCriteria
			{
				TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(VeldadexActionItemLite)),
				WhereClause = "ParentObjectID = ?",
				Arguments = new object[]
				{
					value
				},
				PageSize = int.MaxValue,
				PageNumber = 1,
				RemoteProxyOption = RemoteProxyOption.Client
			};
			DataServiceCollection dataServiceCollection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
			if (dataServiceCollection != null && dataServiceCollection.Any<DataServiceObject>())
			{
				var dataTable = dataServiceCollection.DataTable;
				if (dataTable != null && dataTable.Rows != null)
				{
					object obj = dataTable.Rows[0]["ActionID"];
					// The ActionID is converted only after it is checked for a stored value.
					if (obj != null && obj != DBNull.Value)
					{
						int actionId = Convert.ToInt32(obj);
						// The int is cast to the enum and the enum name becomes the key; for
						// example, a value that matches no named member yields its digits, such as
						// "7", as the key.
						result = ManagedResources.FindResourceString(((Definitions.FloorStatus)actionId).ToString());
					}
				}
			}
			return result;
		}
	}
}
