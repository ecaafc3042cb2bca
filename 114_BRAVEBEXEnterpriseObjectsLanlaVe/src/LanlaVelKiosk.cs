using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;


namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
	/// <summary>
	/// Contains the BelreRen elevator system kiosk properties.
	/// </summary>
	[UserSelectable(UserSelectableParams.Dependents)]
    [ClassDescription(typeof(LanlaVelKiosk), "BelreRenElevatorSystemKioskDescription")]
	[ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
	[LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[LookUpID(typeof(LanlaVelES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
	[LookUpID(typeof(LanlaVelDefaultLandingMatrix), "DefaultLandingMatrixName", "DefaultLandingMatrixID", "ObjectID", "Name")]
	[LookUpID(typeof(Door), "DoorName", "DoorID", "ObjectID", "Name")]
	[ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk")]
	public class LanlaVelKiosk : BelreRenESKiosk, IHardwareObject
    {
		 /// <summary>
		 /// Gets or sets a value that specifies the GUID of this BelreRen elevator system.
		 /// </summary>
		[UserSelectable(UserSelectableParams.Create | UserSelectableParams.Copy | UserSelectableParams.Duplicate)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.AuditInsert | NoAuditDetailAttributeOptions.AuditUpdate)]
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskElevatorSystemIDToolTipText")]
		public override Guid ElevatorGUID
        {
			get { return base.ElevatorGUID; }
			set { base.ElevatorGUID = value; }
		}

		/// <summary>
		/// Gets or sets a value that specifies the BelreRen elevator system key. The BelreRenESKey object is used to associate a
		/// BelreRen elevator system object with another object.
		/// </summary>
		[UserSelectable(UserSelectableParams.Dependents | UserSelectableParams.QuickSearch)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[PropertyCacheEnabled("ElevatorObjectID")]
		[ToolTipText(typeof(LanlaVelKiosk), "TKElevatorSystemToolTipText")]
		public ObjectKey ElevatorSystem
		{
			get
			{
				// An unset ID is stored as int.MinValue. It is mapped to 0 so the key holds a
				// plain empty reference rather than that sentinel.
				return new ObjectKey(typeof(BelreRenES),
					(int.MinValue == ElevatorObjectID) ? 0 : ElevatorObjectID);
			}

			// The key's first value must be a boxed int. A null key, null values, or a non-int
			// value throws here.
			set { ElevatorObjectID = (int)((object[])value.Values)[0]; }
		}

		/// <summary>
		/// Gets or sets the ID (calculated from KioskIndex property) of this BelreRen kiosk object.
		/// </summary>
		[UserSelectable(UserSelectableParams.Display)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[PropertyCacheEnabled("KioskIndex")]
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskIDToolTipText")]
		public string KioskID
		{
			get
			{
				// BitConverter.GetBytes returns the bytes lowest first on little-endian hosts, so
				// raw[3] is the most significant byte. For 0x08000206 this gives raw[3]=8,
				// raw[2]=0, raw[1]=2 and raw[0]=6, which displays as "8:0:2:" followed by the side
				// text for 6.
				byte[] raw = BitConverter.GetBytes(KioskIndex);
				// The three address parts print as plain decimal numbers with no padding. Only the
				// lowest byte is turned into a side label.
				return raw[3].ToString() + ":" + raw[2].ToString() + ":" + raw[1].ToString() + ":" +
						GetKioskSide((KIOSK_SIDE)raw[0]);
			}
		}

		/// <summary>
		/// Returns the type of CCure Kiosk (Front or Rear). 
		/// </summary>
		/// <param name="KioskSide">Kiosk Side (Front or Rear).</param>
		/// <returns></returns>
		private string GetKioskSide(KIOSK_SIDE KioskSide)
		{
			// Any side value other than FRONT or REAR falls through to "None". The display never
			// fails on an unexpected byte.
			if (KIOSK_SIDE.FRONT == KioskSide)
			{
				return "Front";
			}
			else if (KIOSK_SIDE.REAR == KioskSide)
			{
				return "Rear";
			}

			return "None";
		}

        /// <summary>
        /// Gets or sets a value that specifies the ID of the elevator system to which the kiosk is associated.
        /// </summary>
        public override int ElevatorObjectID
        {
            get { return base.ElevatorObjectID; }
            set { base.ElevatorObjectID = value; }
        }

        /// <summary>
        /// Gets or sets a value that specifies the Kiosk ID.
        /// </summary>
        /// <example>
        /// 0x08000206: Bank Number: 08, Group Number: 00, Kiosk Number: 02, Kiosk side (Front/Rear): 06 
        /// </example>
        [UserSelectable(UserSelectableParams.Create | UserSelectableParams.Copy | UserSelectableParams.Duplicate)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox",
            QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditUpdate)]  
        [ToolTipText(typeof(LanlaVelKiosk), "TKKioskIDToolTipText")]
        public override int KioskIndex
        {
            get { return base.KioskIndex; }
            set { base.KioskIndex = value; }
        }

		/// <summary>
		/// Sets or gets the ID of the door, to be used for this BelreRen Kiosk's door selection control.
		/// </summary>
        [UserSelectable(UserSelectableParams.Create | UserSelectableParams.Copy | UserSelectableParams.Duplicate)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch=false)]
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskDoorIDToolTipText")]
		public override int DoorID
		{
			get
			{
				object value = this["DoorID"];
				// A missing stored value reads as int.MinValue, which the key properties and
				// ValidateDoorID treat as unset.
				return value == null ? Int32.MinValue : (int)value;
			}
			set { this["DoorID"] = value; }
		}

		/// <summary>
		/// Gets or sets a value that specifies the GUID of the door to which the kiosk is associated.
		/// </summary>
        [UserSelectable(UserSelectableParams.Dependents | UserSelectableParams.QuickSearch)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
		[PropertyCacheEnabled("DoorID")]
		[ToolTipText(typeof(LanlaVelKiosk), "TKDoorNameToolTipText")]
		public ObjectKey DoorName
		{
			get
			{
				// An unset door (int.MinValue) becomes key value 0. This matches the 0 / MinValue
				// pair that ValidateDoorID treats as "no door".
				return new ObjectKey(typeof(Door),
						(int.MinValue == DoorID) ? 0 : DoorID);
			}

			// The key's first value must be a boxed int. Unlike PartitionKey, this setter has no
			// null guard.
			set { DoorID = (int)((object[])value.Values)[0]; }
		}

		/// <summary>
		/// Gets or sets a value that specifies the GUID of the landing floor to which the kiosk is associated.
		/// </summary>
		[UserSelectable(UserSelectableParams.Create | UserSelectableParams.Copy | UserSelectableParams.Duplicate)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.AuditUpdate | NoAuditDetailAttributeOptions.AuditInsert)]
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskLandingIDToolTipText")]
		public override Guid LandingGUID
        {
			get { return base.LandingGUID; }
			set { base.LandingGUID = value; }
		}

		/// <summary>
		/// Gets or sets a value that specifies the ID of the landing floor to which the kiosk is associated.
		/// </summary>
		[NoAuditDetail(NoAuditDetailAttributeOptions.AuditUpdate | NoAuditDetailAttributeOptions.AuditInsert)]
		public override int LandingObjectID
        {
			get { return base.LandingObjectID; }
			set { base.LandingObjectID = value; }
		}

		/// <summary>
		/// Gets or sets a value that specifies the landing floor key. The BelreRenESFloorKey object is used to associate a kiosk object
		/// with another object.
		/// </summary>
		[UserSelectable(UserSelectableParams.Dependents | UserSelectableParams.QuickSearch)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[PropertyCacheEnabled("LandingObjectID")]
		[ToolTipText(typeof(LanlaVelKiosk), "TKLandingNameToolTipText")]
		public ObjectKey LandingName
		{
			get
			{
				// An unset landing is shown as key value 0 instead of int.MinValue.
				return new ObjectKey(typeof(BelreRenESFloor),
					(int.MinValue == LandingObjectID) ? 0 : LandingObjectID);
			}

			set { LandingObjectID = (int)((object[])value.Values)[0]; }
		}
		
		/// <summary>
		/// Gets or sets a value that specifies the BelreRen default landing matrix ID selection control.
		/// </summary>
        [UserSelectable(UserSelectableParams.Dependents)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
		[ToolTipText(typeof(LanlaVelKiosk), "TKDefaultLandingMatrixIDToolTipText")]
		public override int DefaultLandingMatrixID
		{
			get
			{
				object value = this["DefaultLandingMatrixID"];
				return value == null ? Int32.MinValue : (int)value;
			}
			set
			{
				this["DefaultLandingMatrixID"] = value;
			}
		}


		/// <summary>
		/// Gets or sets a value that specifies the BelreRen default landing matrix key selection control.
		/// </summary>
        [UserSelectable(UserSelectableParams.Dependents | UserSelectableParams.QuickSearch)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
		[PropertyCacheEnabled("DefaultLandingMatrixID")]
		[ToolTipText(typeof(LanlaVelKiosk), "TKDefaultLandingMatrixNameToolTipText")]
		public ObjectKey DefaultLandingMatrixName
		{
			get
			{
				// An unset matrix is shown as key value 0 instead of int.MinValue.
				return new ObjectKey(typeof(BelreRenESDefaultLandingMatrix),
					(int.MinValue == DefaultLandingMatrixID) ? 0 : DefaultLandingMatrixID);
			}

			set { DefaultLandingMatrixID = (int)((object[])value.Values)[0]; }
		}

		/// <summary>
		/// Returns the name of the kiosk.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the kiosk is enabled or not.
		/// </summary>
		[UserSelectable(UserSelectableParams.Create | UserSelectableParams.Duplicate | UserSelectableParams.Copy | UserSelectableParams.QuickSearch)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.None)]
		public override bool Enabled
		{
			get
			{
				object value = this["Enabled"];
				return value == null ? false : (bool)value;
			}
			set
			{
				this["Enabled"] = true;
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies the GUID of this BelreRen kiosk.
		/// </summary>
		[UserSelectable(UserSelectableParams.Create | UserSelectableParams.Copy | UserSelectableParams.Duplicate)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.AuditInsert | NoAuditDetailAttributeOptions.AuditUpdate)]
		[ToolTipText(typeof(LanlaVelKiosk), "GUIDToolTipText")]
		public override Guid GUID
		{
			get { return base.GUID; }
			set { base.GUID = value; }
		}

		/// <summary>
		/// Gets or sets a value that specifies the name of the BelreRen kiosk.
		/// </summary>
		[UserSelectable(UserSelectableParams.Create | UserSelectableParams.Copy | UserSelectableParams.Duplicate |
			UserSelectableParams.QuickSearch | UserSelectableParams.Unique)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskNameToolTipText")]
		public override string Name
		{
			get
			{
				object value = this["Name"];
				return value == null ? "" : (string)value;
			}
			set
			{
				this["Name"] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies the BelreRen kiosk description.
		/// </summary>
		[UserSelectable(UserSelectableParams.QuickSearch)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskDescriptionToolTipText")]
		public override string Description
		{
			get
			{
				object value = this["Description"];
				return value == null ? "" : (string)value;
			}
			set
			{
				this["Description"] = value;
			}
		}

		/// <summary>
		/// Gets or sets an enumerated value that specifies the communication status for the BelreRen kiosk.
		/// </summary>
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
		[UserSelectable(UserSelectableParams.Display)]
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskCommunicationStatusToolTipText")]
		public override CommunicationStateEnum CommunicationStatus
		{
			get { return base.CommunicationStatus; }
			set { base.CommunicationStatus = value; }
		}

		/// <summary>
		/// Gets or sets the ID of the folder to which the BelreRen kiosk is assigned.
		/// </summary>
		[ToolTipText(typeof(LanlaVelKiosk), "TKKioskFolderIDToolTipText")]
		[Configurable(ConfigurableParams.Copy)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.AuditUpdate | NoAuditDetailAttributeOptions.AuditInsert)]
		[UserSelectable(UserSelectableParams.Create | UserSelectableParams.Dependents)]
		public override int FolderID
		{
			get
			{
				object value = this["FolderID"];
				return value == null ? Int32.MinValue : (int)value;
			}
			set { this["FolderID"] = value; }
		}

		/// <summary>
		/// Gets or set a value that specifies the GUID of the device to which the Controller object is attached.
		/// </summary>
		public override Guid DeviceGUID
		{
			get { return base.DeviceGUID; }
			set { base.DeviceGUID = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the kiosk is in maintenance mode.
		/// </summary>
		[ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
		[UserSelectable(UserSelectableParams.Create | UserSelectableParams.Dependents)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
		public virtual bool MaintenanceMode
		{
			get
			{
				object value = this["MaintenanceMode"];
				return value == null ? false : (bool)value;
			}
			set { this["MaintenanceMode"] = value; }
		}
		/// <summary>
		/// Validates BelreRen kiosk information when an update is executed. This method verifies all of the validation rules are met and
		/// if not, an exception is thrown.
		/// </summary>
		/// <param name="currentOperator">Current operator.</param>
		protected override void Validate(IDataServiceObject currentOperator)
		{
			try
			{
				// The kiosk is filed under its landing floor when no folder is set. This happens
				// before the uniqueness checks, and ParentObjectType then reports a floor parent.
				if (FolderID <= 0)
				{
					FolderID = LandingObjectID;
				}
				// A new record is checked for a unique name, address and door.
				if (this.State == ObjectState.Insert)
				{
					ValidateKioskName();
					ValidateKioskIndex();
					ValidateDoorID();
				}
				else if (this.State == ObjectState.Update)
				{
					// An existing record is checked only for the properties that actually changed.
					if (ChangedPropertyDictionary.ContainsKey("Name"))
					{
						PropertyChangedEventArgs args = ChangedPropertyDictionary["Name"];

						// The comparison ignores case, so renaming only the letter case skips the
						// lookup. Because the lookup is not case-aware here, the stored record
						// would otherwise match its own name.
						if (Convert.ToString(args.OldValue, CultureInfo.InvariantCulture).ToUpper() != Convert.ToString(args.NewValue, CultureInfo.InvariantCulture).ToUpper())
						{
							ValidateKioskName();
						}
					}

					if (ChangedPropertyDictionary.ContainsKey("KioskIndex"))
					{
						// A new address means the previous communication state no longer applies
						// to this kiosk. The status is therefore forced offline until it is
						// reported again.
						ValidateKioskIndex();
						// The offline status is set inside Validate, so it is saved together with
						// the address change.
						CommunicationStatus = CommunicationStateEnum.SetOffline;
					}

					// The door is rechecked only when it was reassigned.
					if (ChangedPropertyDictionary.ContainsKey("DoorID"))
					{
						ValidateDoorID();
					}
				}
			}
			catch (DataServiceException exc)
			{
				string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exc.Message);
				throw exc;
			}
			catch (Exception exc)
			{
				string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exc.Message);
				Utilities.XFFormattedTrace(_tkKioskTraceSwitchPanel, TraceLevel.Verbose, $"In BelreRenESKiosk.Validate().");
				throw;
			}
		}

		/// <summary>
		/// If the Kiosk's partition ID changes, this method is called by CrossFire to make sure all of the kiosk's
		/// children are also moved to the new partition.
		/// </summary>
		/// <param name="currentOperator">Current operator.</param>
		/// <param name="oldPartitionID">The ID of the partition to which the kiosk and its children were previously assigned.</param>
		/// <param name="newPartitionID">The ID of the partition to which the kiosk and its children will be assigned.</param>
		public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
		{
			// The container must be loaded first. Otherwise the loop below would see no children
			// to move.
			Initialize(true);

			foreach (DataServiceObject child in Container)
			{
				// Only children that carry a partition value are moved. Children without one are
				// left untouched.
				if (child["PartitionID"] != null)
				{
					child["PartitionID"] = newPartitionID;
				}
			}
		}

		/// <summary>
		///  Checks for the uniqueness of the Kiosk Name. If the name is not unique,
		///  a DataServiceException is thrown. 
		/// </summary>
		public void ValidateKioskName()
		{
			string name = Name;
			object[] values = new object[] { name };
			// Any existing kiosk with this name fails the check. On update this runs only after a
			// real name change.
			var collections = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelKiosk), "Name = ?", values)
														as IDataServiceCollection;
			if (collections != null && collections.Count > 0)
			{
				throw new DataServiceException("KioskNotUnique", typeof(LanlaVelKiosk))
				{
					ReasonCode = DataServiceLayerExceptionCode.ObjectIdentifierInUse
				};
			}
		}

		/// <summary>
		/// Checks the Uniqueness of the Door ID. If the DoorID is not unique, a DataServiceException is thrown. 
		/// </summary>
		public void ValidateDoorID()
		{
			// Int32.MinValue and 0 both mean no door is assigned. Several kiosks may share "no
			// door", so the lookup is skipped.
			if (DoorID != Int32.MinValue && DoorID != 0)
			{
				if (!string.IsNullOrWhiteSpace(DoorID.ToString()))
				{
					object[] values = new object[] { DoorID };
					var collections = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelKiosk), "DoorID = ?", values)
																as IDataServiceCollection;
					// Any existing kiosk with this door fails the check. The lookup does not
					// exclude this record itself.
					if (collections != null && collections.Count > 0)
					{
						throw new DataServiceException("DoorNotUnique", typeof(LanlaVelKiosk))
						{
							ReasonCode = DataServiceLayerExceptionCode.ObjectIdentifierInUse
						};
					}
				}
			}
		}

		/// <summary>
		///  Checks for the uniqueness of th Kiosk ID/Address. If the address is not unique,
		///  a DataServiceException is thrown. 
		/// </summary>
		public void ValidateKioskIndex()
		{
			int kioskID = KioskIndex;
			object[] values = new object[] { kioskID };
			// KioskIndex is the packed bank/group/kiosk/side address. Two kiosks with the same
			// value would share one address.
			var collections = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelKiosk), "KioskIndex = ?", values)
														as IDataServiceCollection;
			if (collections != null && collections.Count > 0)
			{
				throw new DataServiceException("TKKioskIndexNotUnique", typeof(LanlaVelKiosk))
				{
					ReasonCode = DataServiceLayerExceptionCode.ObjectIdentifierInUse
				};
			}
		}

		protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
		{
			// Only field-level audits of changed objects get lookup IDs turned into readable
			// names. Other message types pass through unchanged.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				// args is passed by reference because the conversion can replace the entries
				// before the base class formats them.
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}

			return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
		}

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditInsert | NoAuditDetailAttributeOptions.AuditUpdate)]
        public int ParentObjectID
        {
            get => FolderID;
            set => FolderID = value;
        }

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditInsert | NoAuditDetailAttributeOptions.AuditUpdate)]
        public Type ParentObjectType
        {
            get
            {
                // A folder of -1, or int.MinValue for unset, means there is no parent. Any other
                // value reports a floor parent.
                if (FolderID != -1 && FolderID != int.MinValue)
                {
                    return typeof(LanlaVelFloor);
                }
                else
                {
                    return null;
                }
            }
            // The parent type is derived from FolderID, so assigned values are ignored.
            set { }
        }

		/// <summary>
		/// Gets or sets a value that specifies the partition key.
		/// </summary>
		[UserSelectable(UserSelectableParams.Create)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[NoAuditDetail]
		[PropertyCacheEnabled("PartitionID")]
		[ToolTipText(typeof(LanlaVelES), "TKKioskPartitionToolTipText")]
		public ObjectKey PartitionKey
		{
			get
			{
				// Partition IDs below 1 are shown as key value 0.
				if (1 > PartitionID)
				{
					return new ObjectKey(typeof(Partition), 0);
				}

				return new ObjectKey(typeof(Partition), PartitionID);
			}
			set
			{
				// A null key, null values, or a null first value puts the kiosk in partition 1.
				if ((null == value) || (null == value.Values) || (null == ((object[])value.Values)[0]))
				{
					PartitionID = 1;
					return;
				}

				// A non-null first value must be a boxed int.
				PartitionID = (int)((object[])value.Values)[0];
			}
		}

		//single location to handle monitor state

		[PropertyCacheEnabled("Enabled,CommunicationStatus")]
		[MonitorState]
		[NoAuditDetailAttribute(NoAuditDetailAttributeOptions.AuditInsert | NoAuditDetailAttributeOptions.AuditUpdate)]
		[UserSelectable(UserSelectableParams.Display)]
		[ToolTipText(typeof(LanlaVelKiosk), "KioskStateToolTipText")]
		public KioskState MonitorState
		{
			get
			{
				// Only the explicit online and offline states are mapped. Any other communication
				// state shows as Unknown.
				if (CommunicationStateEnum.SetOnline == CommunicationStatus)
				{
					return KioskState.Online;
				}
				else if (CommunicationStateEnum.SetOffline == CommunicationStatus)
				{
					return KioskState.Offline;
				}

				return KioskState.Unknown;
			}
		}

		#region Initialize

		/// <summary>
		/// Initializes the object.
		/// </summary>
		/// <param name="loadContainer">True to load the child container.</param>
		protected override void Initialize(bool loadContainer)
		{
			try
			{
				// The attribute lookup result is not used below.
				var attr = typeof(LanlaVelKiosk).GetCustomAttributes(typeof(PersistentPropertyAttribute), false);

				// Action items are looked up by this object's ID and type name. A record still
				// being inserted has no stored ID, so the lookup is skipped.
				if (State != ObjectState.Insert)
				{
					if (loadContainer)
					{
						string actionItemFilter = "SourceID = ? and SourceType = ?";
						// The filter pairs the integer object ID with the full CLR type name of
						// the key's class.
						object[] values = new object[] { (int)((object[])ObjectKey.Values)[0], ObjectKey.ClassType.FullName };
						var collection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), actionItemFilter, values)
															 as IDataServiceCollection;
						if (collection != null)
						{
							foreach (DataServiceObject item in collection)
							{
								Container.Add(item);
							}
							// The action-item collection is disposed after its items are copied
							// into the container.
							collection.Dispose();
						}
					}
				}

				// Get Child Items.
				if (loadContainer)
				{

					// Landing-matrix schedule maps, operation-mode schedule maps and clearance
					// maps are all linked by KioskObjectID. They are loaded whenever the container
					// is requested, including for new records.
					string filter = "KioskObjectID = ?";
					DataServiceCollection collections = ClientServerConnection.Instance.FindCollection(typeof(LandingMatrixScheduleMap),
									   filter,
									   ObjectID) as DataServiceCollection;
					// A null or empty result simply adds nothing to the container.
					if (collections != null && collections.Count > 0)
					{
						foreach (DataServiceObject item in collections)
						{
							Container.Add(item);
						}
					}


					var operationModeScheduleMap = ClientServerConnection.Instance.
							FindCollection(typeof(DecOperationModeScheduleMap), "KioskObjectID = ?", ObjectID) as DataServiceCollection;

					if (operationModeScheduleMap != null && operationModeScheduleMap.Count > 0)
					{
						foreach (DataServiceObject item in operationModeScheduleMap)
						{
							Container.Add(item);
						}
					}


					var clearanceMap = ClientServerConnection.Instance.
						FindCollection(typeof(TKDecClearanceMapObject), "KioskObjectID = ?", ObjectID) as DataServiceCollection;

					if (clearanceMap != null && clearanceMap.Count > 0)
					{
						foreach (DataServiceObject item in clearanceMap)
						{
							Container.Add(item);
						}
					}
				}
			}
			catch (DataServiceException exc)
			{
				// The kiosk has no children: it still comes up, only without its items.
				string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exc.Message);
			}

			// The base class initializes after the kiosk's own children are added to the
			// container.
			base.Initialize(loadContainer);
		}

		#endregion

		// The switch is shared by all instances and is read by the trace call in Validate.
		private static TraceSwitch _tkKioskTraceSwitchPanel = new TraceSwitch("BelreRenESKiosk", "BelreRenESKiosk Trace Switch");
	}
}
