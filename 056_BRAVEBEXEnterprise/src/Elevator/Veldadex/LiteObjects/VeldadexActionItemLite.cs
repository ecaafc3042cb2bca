/*
 * Represents one item of an elevator action, tied to its parent through ParentObjectID, with each
 * property reading or writing one column of the _dataObject bag. Getters return a fallback when
 * the column is missing: false for Template, an empty string for text, int.MinValue for IDs and a
 * fixed default Guid for Guid columns. VeldadexActionLite reads DeviceType and ActionID from the
 * first item of an action to build its display names.
 */
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	public class VeldadexActionItemLite : DsoLiteBase
	{
		public VeldadexActionItemLite() : base("BRAVEBEX.Enterprise.VeldadexDataServiceObjects.VeldadexElevatorActionItems")
		{
		}

		public VeldadexActionItemLite(CoreDSO dso) : base(dso, "BRAVEBEX.Enterprise.VeldadexDataServiceObjects.VeldadexElevatorActionItems")
		{
		}

		public VeldadexActionItemLite(string type) : base(type)
		{
		}

		public VeldadexActionItemLite(CoreDSO dso, string type) : base(dso, type)
		{
		}

		/// <summary>
		/// A missing Template column reads as false.
		/// </summary>
		public virtual bool Template
		{
			get
			{
				object obj = _dataObject["Template"];
				if (obj == null)
				{
					return false;
				}
				return (bool)obj;
			}
			set
			{
				_dataObject["Template"] = value;
			}
		}

		/// <summary>
		/// VeldadexActionLite.GetLocalizedDeviceName reads this value and uses it directly as a
		/// resource key.
		/// </summary>
		public virtual string DeviceType
		{
			get
			{
				object obj = _dataObject["DeviceType"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				_dataObject["DeviceType"] = value;
			}
		}

		/// <summary>
		/// The (int) cast unboxes, so a stored value of another numeric type throws instead of
		/// converting.
		/// </summary>
		public virtual int DeviceID
		{
			get
			{
				object obj = _dataObject["DeviceID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["DeviceID"] = value;
			}
		}

		/// <summary>
		/// Links this item to its parent action's ObjectID; VeldadexActionLite queries on this
		/// column.
		/// </summary>
		public virtual int ParentObjectID
		{
			get
			{
				object obj = _dataObject["ParentObjectID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["ParentObjectID"] = value;
			}
		}

		public virtual Guid DeviceGUID
		{
			get
			{
				object obj = _dataObject["DeviceGUID"];
				if (obj == null)
				{
					return new Guid("00000000000000000000000000000000");
				}
				return (Guid)obj;
			}
			set
			{
				_dataObject["DeviceGUID"] = value;
			}
		}

		public virtual string ActionType
		{
			get
			{
				object obj = _dataObject["ActionType"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				_dataObject["ActionType"] = value;
			}
		}

		/// <summary>
		/// VeldadexActionLite converts this value with Convert.ToInt32 and uses its name as a
		/// Definitions.FloorStatus member to find the display text.
		/// </summary>
		public virtual int ActionID
		{
			get
			{
				object obj = _dataObject["ActionID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["ActionID"] = value;
			}
		}

		public virtual Guid ActionGUID
		{
			get
			{
				object obj = _dataObject["ActionGUID"];
				if (obj == null)
				{
					return new Guid("00000000000000000000000000000000");
				}
				return (Guid)obj;
			}
			set
			{
				_dataObject["ActionGUID"] = value;
			}
		}

		public virtual Guid GUID
		{
			get
			{
				object obj = _dataObject["GUID"];
				if (obj == null)
				{
					return new Guid("00000000000000000000000000000000");
				}
				return (Guid)obj;
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}
	}
}
