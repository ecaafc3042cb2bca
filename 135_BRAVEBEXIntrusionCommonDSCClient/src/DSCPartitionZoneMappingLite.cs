using System;
using LanneDex.CrossFire.Common;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using ConnectedPro.Common.DSC.Objects;

namespace BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite
{
	/// <summary>
	/// Represents the DSCPartitionZoneMapping object at the client
	/// </summary>
	internal class DSCPartitionZoneMappingLite : DsoLiteBase
	{
		#region Constructors
		 /// <summary> 
		 /// Create a new empty DSCPartitionZoneMapping object at the client. 
		 /// </summary> 
		 public DSCPartitionZoneMappingLite() : base("ConnectedPro.Common.DSC.Objects.DSCPartitionZoneMapping") { } 
	
		 /// <summary> 
		 /// Create a new DSCPartitionZoneMapping object based on a value object from the server 
		 /// </summary> 
		 /// <param name="dso">A value object from the server</param> 
		 public DSCPartitionZoneMappingLite(CoreDSO dso) : base(dso, "ConnectedPro.Common.DSC.Objects.DSCPartitionZoneMapping") { } 
	
		 /// <summary> 
		 /// Create a new empty DSCPartitionZoneMapping object.
		 /// </summary> 
		 public DSCPartitionZoneMappingLite(string type) : base(type) { }

		 /// <summary> 
		 /// Create a new DSCPartitionZoneMapping object based on a value object from the server 
		 /// </summary> 
		 /// <param name="dso">A value object from the server</param> 
		 /// <param name="type">The type name of the object</param> 
		 public DSCPartitionZoneMappingLite(CoreDSO dso, string type) : base(dso, type) { } 
		
		#endregion

		#region Public Properties

		/// <summary>
		/// ObjectID property.
		/// </summary>
		public virtual int ObjectID
		{
			// Read-only here; Int32.MinValue means the field is absent from the record, for
			// example on a new, unsaved mapping.
			get
			{
				object value = _dataObject["ObjectID"];
				if (value == null)
				{
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
		}

		/// <summary>
		/// GUID property.
		/// </summary>
		public virtual Guid GUID
		{
			get
			{
				object value = _dataObject["GUID"];
				if (value == null)
				{
					// All-zero GUID, the same value as Guid.Empty, returned when the field is
					// absent.
					return new Guid("00000000000000000000000000000000");
				}
				else
				{
					return (Guid)value;
				}
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}

		/// <summary>
		/// PanelID property.
		/// </summary>
		public virtual int PanelID
		{
			get
			{
				object value = _dataObject["PanelID"];
				if (value == null)
				{
					// Int32.MinValue means "not set"; check for it before using this as a real
					// panel ID.
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				_dataObject["PanelID"] = value;
			}
		}

		/// <summary>
		/// DSCPartitionID property.
		/// </summary>
		public virtual int DSCPartitionID
		{
			get
			{
				object value = _dataObject["DSCPartitionID"];
				if (value == null)
				{
					// Int32.MinValue means "not set", as for the other integer fields of this
					// mapping.
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				_dataObject["DSCPartitionID"] = value;
			}
		}

		/// <summary>
		/// DSCPartitionNumber property.
		/// </summary>
		public virtual int DSCPartitionNumber
		{
			get
			{
				object value = _dataObject["DSCPartitionNumber"];
				if (value == null)
				{
					// Int32.MinValue means "not set", so a genuine zero partition number stays
					// distinguishable from a missing one.
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				_dataObject["DSCPartitionNumber"] = value;
			}
		}

		/// <summary>
		/// DSCPartitionName property.
		/// </summary>
		public virtual string DSCPartitionName
		{
			get
			{
				object value = _dataObject["DSCPartitionName"];
				if (value == null)
				{
					// A missing name reads as an empty string, never null.
					return "";
				}
				else
				{
					return (string)value;
				}
			}
			set
			{
				_dataObject["DSCPartitionName"] = value;
			}
		}

		/// <summary>
		/// DSCZoneID property.
		/// </summary>
		public virtual int DSCZoneID
		{
			get
			{
				object value = _dataObject["DSCZoneID"];
				if (value == null)
				{
					// Int32.MinValue means "not set", as for the other integer fields of this
					// mapping.
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				_dataObject["DSCZoneID"] = value;
			}
		}

		/// <summary>
		/// DSCZoneNumber property.
		/// </summary>
		public virtual int DSCZoneNumber
		{
			get
			{
				object value = _dataObject["DSCZoneNumber"];
				if (value == null)
				{
					// Int32.MinValue means "not set", so a genuine zero zone number stays
					// distinguishable from a missing one.
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				_dataObject["DSCZoneNumber"] = value;
			}
		}

		/// <summary>
		/// DSCZoneName property.
		/// </summary>
		public virtual string DSCZoneName
		{
			get
			{
				object value = _dataObject["DSCZoneName"];
				if (value == null)
				{
					// A missing name reads as an empty string, never null.
					return "";
				}
				else
				{
					return (string)value;
				}
			}
			set
			{
				_dataObject["DSCZoneName"] = value;
			}
		}
		#endregion

	}
}
