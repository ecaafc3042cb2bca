/*
 * Defines stored record types for elevator configuration: clearance landing matrices and their
 * maps, connected/disconnected matrix links, panels, floors, direct calls and their door maps.
 * Most properties read and write a named field through the base indexer, and map a missing value
 * to a fixed default. In Validate, child records copy their parent's ObjectID into a foreign-key
 * field and throw when the Aggregate has the wrong type. Parents load children into Container in
 * Initialize. On Delete, a parent either marks its children and adds them to Container, or deletes
 * them at once through ClientServerConnection.
 */
using System;
using System.Collections;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
	/// <summary>
	/// Clearance landing matrix whose landing matrix map children are gathered by ObjectID into
	/// Container on load and on delete.
	/// </summary>
	public class OTISESDOPClearanceLandingMatrix : ClearanceLandingMatrix
	{

		/// <summary>
		/// Each getter here follows one pattern: read the field and return a default when it is
		/// null. Int32.MinValue means "unset" for index and ID fields, so callers must test for
		/// that value and not for 0.
		/// </summary>
		public override int ClearanceIndex
		{
			get{
				object val = this["ClearanceIndex"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["ClearanceIndex"] = value;}
		}

		public override System.Guid ElevatorGUID
		{
			get{
				object val = this["ElevatorGUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["ElevatorGUID"] = value;}
		}

		/// <summary>
		/// Unlike the other integer fields, an unset home floor reads as 0, so it cannot be told
		/// apart from a stored floor 0.
		/// </summary>
		public override int HomeFloor
		{
			get{
				object val = this["HomeFloor"];
				return val == null ? 0 : (int) val;
			}
			set{this["HomeFloor"] = value;}
		}

		public override int ElevatorObjectID
		{
			get{
				object val = this["ElevatorObjectID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["ElevatorObjectID"] = value;}
		}

		/// <summary>
		/// A missing side reads as FloorSide.Both.
		/// </summary>
		public override FloorSide HomeFloorSide
		{
			get{
				object val = this["HomeFloorSide"];
				return val == null ? FloorSide.Both : (FloorSide) val;
			}
			set{this["HomeFloorSide"] = value;}
		}

		public override int FolderID
		{
			get{
				object val = this["FolderID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["FolderID"] = value;}
		}

		public override Guid GUID
		{
			get{
				object val = this["GUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["GUID"] = value;}
		}

		public override string Name
		{
			get{
				object val = this["Name"];
				return val == null ? "" : (string) val;
			}
			set{this["Name"] = value;}
		}

		public override string Description
		{
			get{
				object val = this["Description"];
				return val == null ? "" : (string) val;
			}
			set{this["Description"] = value;}
		}

		public override bool Template
		{
			get{
				object val = this["Template"];
				return val == null ? false : (bool) val;
			}
			set{this["Template"] = value;}
		}

		protected override void Initialize(bool loadAggregateCollection)
		{
			// Children load only when the caller asks for the aggregate collection. The query uses
			// this.ObjectID, so the matrix must already have an ID.
			if ( loadAggregateCollection )
			{
				// The "?" placeholder is bound to the single key value, so this finds every map
				// row whose parent ID equals this matrix's ObjectID.
				DataServiceCollection mapObjects = ClientServerConnection.Instance.FindCollection(typeof(ClearanceLandingMatrixMap), "ClearanceLandingMatrixObjectID = ?", new object[] { this.ObjectID}) as DataServiceCollection;

				if (mapObjects != null && mapObjects.Count > 0)
				{
					// add the landing matrix maps to the collection
					foreach (DataServiceObject obj in mapObjects)
					{
						Container.Add(obj);
					}
				}
			}

			// The base initialization runs after the maps are in Container, so it sees the
			// children.
			base.Initialize (loadAggregateCollection);
		}

		protected override void Delete()
		{
			try
			{
				object[] keys = new object[] { this.ObjectID};
				// Clean up Clearance Landing Matrix Mapping
				DataServiceCollection mapCollection = ClientServerConnection.Instance.FindCollection(typeof (ClearanceLandingMatrixMap), "ClearanceLandingMatrixObjectID = ?", keys) as DataServiceCollection;

				if (mapCollection != null)
				{
					// Enumeration is told not to load the container, and each map is instead added
					// to this matrix's Container, flagged for deletion.
					mapCollection.LoadContainerOnEnumeration = false;
					foreach(IDataServiceObject obj in mapCollection)
					{
						obj.MarkForDeletion = true;
						Container.Add(obj);
					}
					mapCollection.Dispose();
				}
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// The LookUpID attribute ties the LandingMatrixName key property to LandingMatrixID and to the
	/// Name of OTISESDefaultLandingMatrix.
	/// </summary>
	[LookUpID(typeof(OTISESDefaultLandingMatrix), "LandingMatrixName", "LandingMatrixID", "ObjectID", "Name")]
	public class OTISESDOPClearanceLandingMatrixMap : ClearanceLandingMatrixMap
	{
		
		/// <summary>
		/// Foreign key to the owning clearance matrix. Validate overwrites it before save, so a
		/// value set by hand is not kept.
		/// </summary>
		public override int ClearanceLandingMatrixObjectID
		{
			get{
				object val = this["ClearanceLandingMatrixObjectID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["ClearanceLandingMatrixObjectID"] = value;}
		}

		
		public override int LandingMatrixID
		{
			get{
				object val = this["LandingMatrixID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["LandingMatrixID"] = value;}
		}


		[PropertyCacheEnabled("LandingMatrixID")] 
		public ObjectKey LandingMatrixName 
		{ 
			// Builds a lookup key for the default landing matrix. An unset ID (Int32.MinValue)
			// becomes 0. For example, ID 12 gives a key over {12}.
			get{ return new ObjectKey(typeof(OTISESDefaultLandingMatrix), new object[] {Int32.MinValue == LandingMatrixID ? 0 : LandingMatrixID});}
			// Stores the first key value as the ID. The key's Values must be an object[] whose
			// first item is a boxed int, or the casts throw.
			set{ LandingMatrixID = (int) ((object[]) value.Values)[0];}
		}
		
		public override Guid GUID
		{
			get{
				object val = this["GUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["GUID"] = value;}
		}
		
		
		public override int ObjectID
		{
			// Unboxes the field directly, so reading ObjectID while the field is null throws
			// instead of returning a default.
			get{ return (int) this["ObjectID"];}
		}

		/// <summary>
		/// Runs before save. It links the map to its parent only when Aggregate is an
		/// OTISESDOPClearanceLandingMatrix. A null or other parent throws a DataServiceException
		/// with reason AggregateParentObjectNotSet.
		/// </summary>
		protected override void Validate()
		{
			// Setting the parent before save is invoked
			if(Aggregate is OTISESDOPClearanceLandingMatrix)
				ClearanceLandingMatrixObjectID = ((OTISESDOPClearanceLandingMatrix)(Aggregate)).ObjectID;
			else
				throw new DataServiceException("OTISESDOPClearanceLandingMatrixMapInvalidParent", typeof(OTISESDOPClearanceLandingMatrixMap), new object[] {ObjectID}){ReasonCode=DataServiceLayerExceptionCode.AggregateParentObjectNotSet}; }

		protected override object[] ObjectAuditInfo(string messageType, 
			PropertyChangedEventArgs[] args, 
			Hashtable noAuditDetailList,
			Hashtable auditProperties,
			bool enableFieldAudit,
			bool enableNoDetailAudit,
			object reserved)

		{
			// ID-to-name conversion happens only for field-level audits of "ObjectChanged" with
			// both args and auditProperties present. Short-circuiting means messageType is not
			// touched when field audit is off.
			if ( enableFieldAudit && 
				messageType.Equals("ObjectChanged") && 
				args != null && 
				auditProperties != null)
			{
				// args is passed by ref, so the array handed to the base audit below may be a
				// replaced one.
				LookupNameWithID.ConvertIdsToNames(this, 
					ref args,
					enableFieldAudit,
					auditProperties);
			}

			return base.ObjectAuditInfo(messageType,
				args,
				noAuditDetailList,
				auditProperties,
				enableFieldAudit,
				enableNoDetailAudit,
				reserved);
		}

	}
	/// <summary>
	/// Per-panel record of connected and disconnected landing matrix IDs. Only the connected ID has
	/// a lookup key for audit names.
	/// </summary>
	[LookUpID(typeof(OTISESDefaultLandingMatrix), "ConnectedLandingMatrixName", "ConnectedLandingMatrixID", "ObjectID", "Name")]
	public class OTISESDOPConnectedDisconnectedLandingMatrix : ConnectedDisconnectedLandingMatrix
	{
		
		public override int KioskObjectID
		{
			get{
				object val = this["KioskObjectID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["KioskObjectID"] = value;}
		}

		
		public override int ConnectedLandingMatrixID
		{
			get{
				object val = this["ConnectedLandingMatrixID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["ConnectedLandingMatrixID"] = value;}
		}


		[PropertyCacheEnabled("ConnectedLandingMatrixID")] 
		public ObjectKey ConnectedLandingMatrixName 
		{ 
			// Same mapping as the other lookup keys: an unset Int32.MinValue ID becomes 0 in the
			// key.
			get{ return new ObjectKey(typeof(OTISESDefaultLandingMatrix), new object [] {Int32.MinValue == ConnectedLandingMatrixID ? 0 : ConnectedLandingMatrixID});}
			set{ ConnectedLandingMatrixID = (int) ((object[]) value.Values)[0];}
		}
				
		public override int DisconnectedLandingMatrixID
		{
			get{
				object val = this["DisconnectedLandingMatrixID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["DisconnectedLandingMatrixID"] = value;}
		}
		
		public override Guid GUID
		{
			get{
				object val = this["GUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["GUID"] = value;}
		}
		
		
		public override int ObjectID
		{
			get{ return (int) this["ObjectID"];}
		}

		/// <summary>
		/// The parent must be an OTISESDOP panel. Its ObjectID becomes KioskObjectID, and any other
		/// Aggregate throws with AggregateParentObjectNotSet.
		/// </summary>
		protected override void Validate()
		{
			// Setting the parent before save is invoked
			if(Aggregate is OTISESDOP)
				KioskObjectID = ((OTISESDOP)(Aggregate)).ObjectID;
			else
				throw new DataServiceException("OTISESDOPConnectedDisconnectedLandingMatrixInvalidParent", typeof(OTISESDOPConnectedDisconnectedLandingMatrix), new object[] {ObjectID}){ReasonCode=DataServiceLayerExceptionCode.AggregateParentObjectNotSet}; }

		/// <summary>
		/// Same audit rule as the map classes: matrix IDs are swapped for names only on field-level
		/// "ObjectChanged" audits.
		/// </summary>
		protected override object[] ObjectAuditInfo(string messageType, 
			PropertyChangedEventArgs[] args, 
			Hashtable noAuditDetailList,
			Hashtable auditProperties,
			bool enableFieldAudit,
			bool enableNoDetailAudit,
			object reserved)

		{
			if ( enableFieldAudit && 
				messageType.Equals("ObjectChanged") && 
				args != null && 
				auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, 
					ref args,
					enableFieldAudit,
					auditProperties);
			}

			return base.ObjectAuditInfo(messageType,
				args,
				noAuditDetailList,
				auditProperties,
				enableFieldAudit,
				enableNoDetailAudit,
				reserved);
		}

	}
	/// <summary>
	/// Kiosk subtype for a destination panel. Most fields use the indexer pattern, while GUID,
	/// ObjectID, PartitionID and the mask pass straight to the base.
	/// </summary>
	public class OTISESDOP : Kiosk
	{

		
		public override int KioskIndex
		{
			get{
				object val = this["KioskIndex"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["KioskIndex"] = value;}
		}

		
		public override System.Guid ElevatorGUID
		{
			get{
				object val = this["ElevatorGUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["ElevatorGUID"] = value;}
		}

		
		public override Guid LandingGUID
		{
			get{
				object val = this["LandingGUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["LandingGUID"] = value;}
		}

		
		public override int DefaultLandingMatrixID
		{
			get{
				object val = this["DefaultLandingMatrixID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["DefaultLandingMatrixID"] = value;}
		}

		
		public override int DefaultDisconnectedLandingMatrixID
		{
			get{
				object val = this["DefaultDisconnectedLandingMatrixID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["DefaultDisconnectedLandingMatrixID"] = value;}
		}

		
		/// <summary>
		/// Overridden only to pass through. Reads and writes use the base property, not the
		/// indexer.
		/// </summary>
		public override DOPDisconnectLock DisconnectedMaskID
		{
			get{return base.DisconnectedMaskID; }
			set{base.DisconnectedMaskID = value;}
		}

		
		public override CommunicationStateEnum CommunicationStatus
		{
			// The base value is cast to CommunicationStateEnum on read.
			get{return ((CommunicationStateEnum)(base.CommunicationStatus));}
			set{base.CommunicationStatus = value;}
		}

		
		public override int DoorID
		{
			get{
				object val = this["DoorID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["DoorID"] = value;}
		}

		
		public override int FolderID
		{
			get{
				object val = this["FolderID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["FolderID"] = value;}
		}

		
		public override Guid GUID
		{
			get{return base.GUID;}
			set{base.GUID = value;}
		}

		
		
		public override int ObjectID
		{
			get{ return base.ObjectID;}
		}

		
		public override string Name
		{
			get{
				object val = this["Name"];
				return val == null ? "" : (string) val;
			}
			set{this["Name"] = value;}
		}

		
		public override string Description
		{
			get{
				object val = this["Description"];
				return val == null ? "" : (string) val;
			}
			set{this["Description"] = value;}
		}

		
		public override int PartitionID
		{
			get{return base.PartitionID;}
			set{base.PartitionID = value;}
		}

		
		public override Guid DeviceGUID
		{
			get{
				object val = this["DeviceGUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["DeviceGUID"] = value;}
		}


		/// <summary>
		/// Gathers six kinds of dependent rows and flags each one for deletion in Container before
		/// the panel itself is deleted.
		/// </summary>
		protected override void Delete()
		{
			// The same single-key array serves every ObjectID-based query below. Only the card
			// link query uses GUID.
			object[] keys = new object[] { this.ObjectID};
			// Clean up Landing Matrix Schedule Mapping
			DataServiceCollection LandingMatrixScheduleMapCollection = ((DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof (LandingMatrixScheduleMap), "KioskObjectID = ?", keys));

			if (LandingMatrixScheduleMapCollection != null)
			{
				// The three schedule and matrix collections switch off container loading, then
				// mark and add each row. Their Dispose runs only when the collection is non-null.
				LandingMatrixScheduleMapCollection.LoadContainerOnEnumeration = false;
				foreach(IDataServiceObject obj in LandingMatrixScheduleMapCollection)
				{
					obj.MarkForDeletion = true;
					Container.Add(obj);
				}
				LandingMatrixScheduleMapCollection.Dispose();
			}

			// Clean up decoperationmode Schedule Mapping
			DataServiceCollection OperationModeScheduleMapCollection = ((DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof (DecOperationModeScheduleMap), "KioskObjectID = ?", keys));

			if (OperationModeScheduleMapCollection != null)
			{
				OperationModeScheduleMapCollection.LoadContainerOnEnumeration = false;
				foreach(IDataServiceObject obj in OperationModeScheduleMapCollection)
				{
					obj.MarkForDeletion = true;
					Container.Add(obj);
				}
				OperationModeScheduleMapCollection.Dispose();
			}

			// Clean up ConnectedDisconnectedLandingMatrix
			DataServiceCollection ConnectedDisconnectedLandingMatrixCollection = ((DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof (ConnectedDisconnectedLandingMatrix), "KioskObjectID = ?", keys));

			if (ConnectedDisconnectedLandingMatrixCollection != null)
			{
				ConnectedDisconnectedLandingMatrixCollection.LoadContainerOnEnumeration = false;
				foreach(IDataServiceObject obj in ConnectedDisconnectedLandingMatrixCollection)
				{
					obj.MarkForDeletion = true;
					Container.Add(obj);
				}
				ConnectedDisconnectedLandingMatrixCollection.Dispose();
			}

			//Clean up OTISDECObject
			keys = new object[] { this.ObjectID};
			// This collection and the two after it are checked for Count > 0 and are disposed only
			// when they hold rows. Empty results are left undisposed.
			DataServiceCollection OTISDECObjectCollection = ((DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof (OTISDECObject), "KioskObjectID = ?", keys));

			if (OTISDECObjectCollection != null && OTISDECObjectCollection.Count > 0)
			{
				// delete and remove the segments from the collection
				foreach(DataServiceObject obj in OTISDECObjectCollection)
				{
					obj.MarkForDeletion = true;
					Container.Add(obj);
				}
				OTISDECObjectCollection.Dispose();
			}

			// Clean up ClearanceMapObject
			DataServiceCollection OTISClerancCollection = ((DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof (OtisDecClearanceMapObject), "KioskObjectID = ?", new object[] { this.ObjectID}));

			if (OTISClerancCollection != null && OTISClerancCollection.Count > 0)
			{
				foreach(DataServiceObject obj in OTISClerancCollection)
				{
					obj.MarkForDeletion = true;
					Container.Add(obj);
				}
				OTISClerancCollection.Dispose();
			}

			// Clean up OTISDECCardLink
			DataServiceCollection OTISDECCardLinkCollection = ((DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof (OTISDECCardLink), "DecGuid = ?", new object[] { this.GUID}));

			if (OTISDECCardLinkCollection != null && OTISDECCardLinkCollection.Count > 0)
			{
				foreach(DataServiceObject obj in OTISDECCardLinkCollection)
				{
					obj.MarkForDeletion = true;
					Container.Add(obj);
				}
				OTISDECCardLinkCollection.Dispose();
			}
			// The base delete runs only if every cleanup above worked. An exception skips it
			// and is passed on to the caller, so the panel is not marked for deletion.
			base.Delete();
		}

		protected override object[] ObjectAuditInfo(string messageType, 
			PropertyChangedEventArgs[] args, 
			Hashtable noAuditDetailList,
			Hashtable auditProperties,
			bool enableFieldAudit,
			bool enableNoDetailAudit,
			object reserved)

		{
			if ( enableFieldAudit && 
				messageType.Equals("ObjectChanged") && 
				args != null && 
				auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, 
					ref args,
					enableFieldAudit,
					auditProperties);
			}

			return base.ObjectAuditInfo(messageType,
				args,
				noAuditDetailList,
				auditProperties,
				enableFieldAudit,
				enableNoDetailAudit,
				reserved);
		}

	}
	/// <summary>
	/// Landing subtype for a floor. Deleting it removes the panels placed at that landing and the
	/// landing's card settings.
	/// </summary>
	public class OTISESFloor : Landing
	{
		
		public override System.Guid ElevatorGUID
		{
			get{
				object val = this["ElevatorGUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["ElevatorGUID"] = value;}
		}
		
		public override int LandingIndex
		{
			get{
				object val = this["LandingIndex"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["LandingIndex"] = value;}
		}
		
		public override int ElevatorObjectID
		{
			get{
				object val = this["ElevatorObjectID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["ElevatorObjectID"] = value;}
		}
		
		public override BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus FloorStatus
		{
			get{return base.FloorStatus; }
			set{base.FloorStatus = value;}
		}
		
		public override int FolderID
		{
			get{
				object val = this["FolderID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["FolderID"] = value;}
		}
		
		public override string Description
		{
			get{
				object val = this["Description"];
				return val == null ? "" : (string) val;
			}
			set{this["Description"] = value;}
		}
		
		public override Guid GUID
		{
			get{return base.GUID;}
			set{base.GUID = value;}
		}
		
		public override int ObjectID
		{
			get{ return base.ObjectID;}
		}
		
		public override string Name
		{
			get{
				object val = this["Name"];
				return val == null ? "" : (string) val;
			}
			set{this["Name"] = value;}
		}
		
		public override int PartitionID
		{
			get{
				object val = this["PartitionID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["PartitionID"] = value;}
		}
		
		public override bool Template
		{
			get{
				object val = this["Template"];
				return val == null ? false : (bool) val;
			}
			set{this["Template"] = value;}
		}
		
		
		
		/// <summary>
		/// Order: panels at this landing, then card formats, then the base delete. The children are
		/// removed first, while this landing still exists.
		/// </summary>
		protected override void Delete()
		{
			// Clean up kiosk
			string strFolderFilter = "LandingGUID = ?";
			object[] var = { this.GUID};

			// Panels are matched on LandingGUID against this floor's GUID. The cast has no null
			// check, so a null result throws at the foreach.
			DataServiceCollection collection = (DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof(Kiosk), strFolderFilter, var);

			// delete and remove the objects from collection
			foreach (IDataServiceObject obj in collection)
			{
				// Each panel is deleted at once through the connection rather than being queued in
				// Container. Deleting an OTISESDOP runs its own cleanup.
				ClientServerConnection.Instance.DeleteObject(obj.ObjectKey);
			}
			collection.Dispose();

			// Delete card formats
			OTISDOPHelper.DeleteLandingCardProperties(this);


			// Reached only if every panel delete and the card cleanup finished without throwing.
			base.Delete();
		}
	}

	//group name!
	[LookUpID(typeof(Group), "GroupName", "DoorID", "ObjectID", "Name")]
	public class OTISESElevatorDirectDoorMap : ElevatorDirectDoorMap
	{


		
		/// <summary>
		/// Every member of this map passes through to the base, except the GroupName key and the
		/// audit and validation overrides.
		/// </summary>
		public override int ElevatorDirectCallObjectID
		{
			get{return base.ElevatorDirectCallObjectID;}
			set{base.ElevatorDirectCallObjectID = value;}
		}

		public override int DoorID
		{
			get{return base.DoorID;}
			set{base.DoorID = value;}
		}

		/// <summary>
		/// The audit name lookup for DoorID uses the Group type, as the LookUpID attribute above
		/// declares.
		/// </summary>
		[PropertyCacheEnabled("DoorID")] 
		public ObjectKey GroupName 
		{ 
			// An unset DoorID (Int32.MinValue) builds a Group key over {0}. Otherwise the key
			// wraps the door ID.
			get{ return new ObjectKey(typeof(LanneDex.CrossFire.Common.Objects.Group), new object[] {Int32.MinValue == DoorID ? 0 : DoorID});}
			set{ DoorID = (int) ((object[]) value.Values)[0];}
		}
				
		public override int FloorID
		{
			get{return base.FloorID;}
			set{base.FloorID = value;}
		}

		public override int TerminalID
		{
			get{return base.TerminalID;}
			set{base.TerminalID = value;}
		}

		public override FloorSide SourceSide
		{
			get{return base.SourceSide;}
			set{base.SourceSide = value;}
		}

		public override Type ClassType
		{
			get{return base.ClassType;}
		}
		
		public override Guid GUID
		{
			get{return base.GUID;}
			set{base.GUID = value;}
		}


		/// <summary>
		/// Before save, the map takes its parent direct call's ObjectID. Any other Aggregate throws
		/// with AggregateParentObjectNotSet.
		/// </summary>
		protected override void Validate()
		{
			// Setting the parent before save is invoked
			if(Aggregate is OTISESElevatorDirectCall)
				ElevatorDirectCallObjectID = ((OTISESElevatorDirectCall)(Aggregate)).ObjectID;
			else
				throw new DataServiceException("OTISESElevatorDirectDoorMapInvalidParent", typeof(OTISESElevatorDirectDoorMap), new object[] {ObjectID}){ReasonCode=DataServiceLayerExceptionCode.AggregateParentObjectNotSet}; }

		/// <summary>
		/// Converts the DoorID change into a group name only for field-level "ObjectChanged" audits
		/// with args and auditProperties present.
		/// </summary>
		protected override object[] ObjectAuditInfo(string messageType, 
			PropertyChangedEventArgs[] args, 
			Hashtable noAuditDetailList,
			Hashtable auditProperties,
			bool enableFieldAudit,
			bool enableNoDetailAudit,
			object reserved)

		{
			if ( enableFieldAudit && 
				messageType.Equals("ObjectChanged") && 
				args != null && 
				auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, 
					ref args,
					enableFieldAudit,
					auditProperties);
			}

			return base.ObjectAuditInfo(messageType,
				args,
				noAuditDetailList,
				auditProperties,
				enableFieldAudit,
				enableNoDetailAudit,
				reserved);
		}
	}
	/// <summary>
	/// Elevator direct call that owns its door maps. It loads them into Container on Initialize and
	/// deletes them at once on Delete.
	/// </summary>
	public class OTISESElevatorDirectCall : ElevatorDirectCall
	{
		
		protected override void Initialize(bool loadAggregateCollection)
		{
			if ( loadAggregateCollection )
			{
				// Door maps are linked by ElevatorDirectCallObjectID, which
				// OTISESElevatorDirectDoorMap.Validate fills from this object.
				string strFilter = "ElevatorDirectCallObjectID = ?";

				DataServiceCollection ODMobjects = (DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof(ElevatorDirectDoorMap), strFilter, new object[] { this.ObjectID});

				// With no rows, Container is left as it is and only the base initialization runs.
				if (ODMobjects != null &&  ODMobjects.Count > 0)
				{
					// add the door maps to the collection
					foreach (DataServiceObject obj in ODMobjects)
					{
						Container.Add(obj);					
					}
				}
			}

			// Called after the maps are added, so base initialization sees the loaded children.
			base.Initialize (loadAggregateCollection);
		}

		public override System.Guid ElevatorGUID
		{
			get{
				object val = this["ElevatorGUID"];
				return val == null ? new Guid("00000000000000000000000000000000") : (Guid) val;
			}
			set{this["ElevatorGUID"] = value;}
		}
		
		public override int PersonalGroupID
		{
			get{
				object val = this["PersonalGroupID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["PersonalGroupID"] = value;}
		}
		
		public override int ElevatorObjectID
		{
			get{
				object val = this["ElevatorObjectID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["ElevatorObjectID"] = value;}
		}
		
		public override int FolderID
		{
			get{
				object val = this["FolderID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["FolderID"] = value;}
		}
		
		public override string Description
		{
			get{
				object val = this["Description"];
				return val == null ? "" : (string) val;
			}
			set{this["Description"] = value;}
		}
		
		public override Guid GUID
		{
			get{return base.GUID;}
			set{base.GUID = value;}
		}
		
		public override int ObjectID
		{
			get{ return base.ObjectID;}
		}
		
		public override string Name
		{
			get{
				object val = this["Name"];
				return val == null ? "" : (string) val;
			}
			set{this["Name"] = value;}
		}
		
		public override int PartitionID
		{
			get{
				object val = this["PartitionID"];
				return val == null ? Int32.MinValue : (int) val;
			}
			set{this["PartitionID"] = value;}
		}
		
		//Deletes the door maps linked to this direct call before the direct call itself.
		protected override void Delete()
		{
			// This query names OTISESElevatorDirectDoorMap, while Initialize names the base
			// ElevatorDirectDoorMap type.
			string strFolderFilter = "ElevatorDirectCallObjectID = ?";
			object[] keys = { this.ObjectID};

			DataServiceCollection ODMobjects = (DataServiceCollection) ClientServerConnection.Instance.FindCollection(typeof(OTISESElevatorDirectDoorMap), strFolderFilter, keys);

			// delete and remove the objects from collection
			foreach (IDataServiceObject obj in ODMobjects)
			{
				// Each map is deleted through the connection right away, not flagged in Container,
				// so those deletes stand even if the base delete later throws.
				ClientServerConnection.Instance.DeleteObject(obj.ObjectKey);
			}
			ODMobjects.Dispose();
			
			// Runs only after every door map delete returns.
			base.Delete();
		}
	}
}
