using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	/// <summary>
	/// Lite object for BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix DSO
	/// </summary>
	public class DopLandingMatrixMapLite : DsoLiteBase
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public DopLandingMatrixMapLite()
			: base("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		public DopLandingMatrixMapLite(CoreDSO dso) :
			base(dso, "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">DataObject type</param>
		public DopLandingMatrixMapLite(string type) :
			base(type)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dso">Core DSO object</param>
		/// <param name="type">DataObject type</param>
		public DopLandingMatrixMapLite(CoreDSO dso, string type) :
			base(dso, type)
		{
		}

		/// <summary>
		/// Accessor property for DOPObjectID
		/// </summary>
		public virtual System.Int32 DOPObjectID
		{
			// Unboxing requires the stored value to be a boxed Int32; any other numeric type
			// throws InvalidCastException. A missing value reads as int.MinValue, not 0.
			get
			{
				object val = _dataObject["DOPObjectID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				_dataObject["DOPObjectID"] = value;
			}
		}

		/// <summary>
		/// Accessor property for CallType
		/// </summary>
		public virtual System.Int32 CallType
		{
			get
			{
				// Unlike the ID fields, a missing CallType defaults to 0 rather than int.MinValue.
				return Utility.ConvertToType<int>(_dataObject["CallType"], 0);
			}
			set
			{
				_dataObject["CallType"] = value;
			}
		}
		
		/// <summary>
		/// Accessor property for ConnectedLandingMatrixID
		/// </summary>
		public virtual System.Int32 ConnectedLandingMatrixID
		{
			get
			{
				object val = _dataObject["ConnectedLandingMatrixID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				// The name is resolved from this ID, so the setter raises a change for the name
				// property to make bound views re-query it.
				_dataObject["ConnectedLandingMatrixID"] = value;
				// The string must match the name property exactly, or views keep showing the old
				// name.
				NotifyPropertyChanged("ConnectedLandingMatrixName");
			}
		}

		/// <summary>
		/// Read-only accessor property for ConnectedLandingMatrixName
		/// </summary>
		public string ConnectedLandingMatrixName
		{
			get
			{
				// The ID may still be the int.MinValue default, so the lookup must cope with an ID
				// that matches no object.
				return GuiStaticLibrary.GetNameOfObject( "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDefaultLandingMatrix", this.ConnectedLandingMatrixID);
			}
			set
			{
				//no need to implement set.
				//this is read-only.
			}
		}
		
		/// <summary>
		/// Accessor property for DisconnectedLandingMatrixID
		/// </summary>
		public virtual System.Int32 DisconnectedLandingMatrixID
		{
			get
			{
				object val = _dataObject["DisconnectedLandingMatrixID"];
				return (val == null ? int.MinValue : (System.Int32)val);
			}
			set
			{
				// This raises a change for DiconnectedLandingMatrixName, the name property below,
				// so the string must keep that exact spelling.
				_dataObject["DisconnectedLandingMatrixID"] = value;
				NotifyPropertyChanged("DiconnectedLandingMatrixName");
			}
		}

		/// <summary>
		/// Read-only accessor property for DiconnectedLandingMatrixName
		/// </summary>
		public string DiconnectedLandingMatrixName
		{
			get
			{
				// Both matrix IDs resolve against the same default landing matrix type.
				return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDefaultLandingMatrix", this.DisconnectedLandingMatrixID);
			}
			set
			{
				//no need to implement set.
				//this is read-only.
			}
		}
		
		/// <summary>
		/// Accessor property for GUID
		/// </summary>
		public virtual System.Guid GUID
		{
			get
			{
				object val = _dataObject["GUID"];
				// This parses to an all-zero Guid, the same value as Guid.Empty.
				return (val == null ? new System.Guid("00000000000000000000000000000000") : (System.Guid)val);
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}
		
		/// <summary>
		/// Read-only accessor property for ObjectID
		/// </summary>
		public virtual System.Int32 ObjectID
		{
			get
			{
				// There is no null default here, so ObjectID must be present and must be a boxed
				// Int32 before this is read.
				return (System.Int32)_dataObject["ObjectID"];
			}
		}
	}
}
