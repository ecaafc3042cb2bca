using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using BRAVEBEX.Enterprise.Common.AlarmFWInterface;

namespace IntrusionLiteObjects
{
	/// <summary>
	/// The Intrusion Panel class.
	/// </summary>
	/// <summary>
	/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
	/// </summary>
	[ClientDisplayAttribute(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, DisplayAsFilterInHealthDashboard = true, SupportClassFoldersInDeviceList = true, EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
	public class Itv2PanelLite : CoreDeviceLite, IAlarmFilterSupported
	{
		/// <summary>
		///  Save the object into Data Service
		/// </summary>
		/// <param name="errMessage">Error message</param>
		/// <returns>true - save successful, 
		///			 false - save failed, errMessage tells what the error is</returns>
		public override bool InternalSave(ref string errMessage)
		{
			return true;
		}

		/// <summary>
		/// This method set the DSO on the object. 
		/// </summary>
		/// <param name="dso">DSO.</param>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public override void SetCoreDso(CoreDSO dso)
		{
			//Modification in this file will be overwritten by generator.
			base.SetCoreDso(dso);
		}

		/// <summary>
		/// DO NOT USE THIS CONSTRUCTOR
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public Itv2PanelLite() : base(LiteObjectTypes.Itv2PanelTypeFullName)
		{
			// A panel made with this constructor starts out disabled.
			_dataObject["Enabled"] = false;
			//Modification in this file will be overwritten by generator.
		}

		/// <summary>
		/// This constructor is used when objects are obtain from Data Services
		/// </summary>
		/// <param name="dataObject">CoreDSO object</param>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public Itv2PanelLite(CoreDSO dataObject) : base(dataObject, LiteObjectTypes.Itv2PanelTypeFullName)
		{
			//Modification in this file will be overwritten by generator.
		}

		/// <summary>
		/// DO NOT USE THIS CONSTRUCTOR
		/// </summary>
		/// <param name="type">Object type</param>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public Itv2PanelLite(string type) : base(type)
		{
			//Modification in this file will be overwritten by generator.
		}

		/// <summary>
		/// This constructor is used when objects are obtain from Data Services
		/// </summary>
		/// <param name="dataObject">CoreDSO object</param>
		/// <param name="type">The type.</param>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public Itv2PanelLite(CoreDSO dataObject, string type)
		 : base (dataObject, type)
		{
			//Modification in this file will be overwritten by generator.
		}

		/// <summary>
		/// Gets the device health status
		/// </summary>
		/// <value>
		/// The health status.
		///</value>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public override HealthStates HealthStatus
		{
			get
			{							
				// The online and synchronization health bits are OR-ed together and then passed
				// through the bitmask helper. Either status alone can degrade the panel, so a
				// panel that is online but whose synchronization failed still reports the failure.
				return HealthMonitoringHelper.GetHealthStateBitMask(OnlineStatus.GetHealthStatus() | SynchronizationStatus.GetHealthStatus());
			}
		}

		/// <summary>
		/// Gets all possible health status texts
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public override List<string> GetHealthInfoStrings()
		{
			// Each entry is "<enum type full name>_<member>", for example
			// "BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum_Offline". The type names and
			// member names must match the status enums exactly, or the health text for that state
			// will not be found.
			return new List<string>()
			{ 
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum", "Offline"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum", "Online"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum", "Unknown"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus", "StartSynchronization"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus", "SynchronizationFailed"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus", "SynchronizationStopped"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus", "Synchronized"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus", "Synchronizing"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus", "Unknown")
			};
		}

		#region Inherited Data Property

		/// <summary>
		/// Gets/Sets the ExternalID property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
		public override string ExternalID
		{
			get
			{
				//Modification in this file will be overwritten by generator.
				return base.ExternalID;
			}
			set
			{
				//Modification in this file will be overwritten by generator.
				base.ExternalID = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Name property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable=true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder=ColumnSortOrder.Ascending,  ColumnSortOrderIndex=0)]
		public override string Name
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				return base.Name;
			}
			set
			{
				//Modification in this file will be overwritten by generator.
				base.Name = value; 
				// The base value is set first, so listeners that are notified read the new name.
				base.NotifyPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Gets/Sets the Description property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable=true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder=ColumnSortOrder.Ascending,  ColumnSortOrderIndex=0)]
		public override string Description
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				return base.Description;
			}
			set
			{
				//Modification in this file will be overwritten by generator.
				base.Description = value;
				base.NotifyPropertyChanged("Description");
			}
		}

		/// <summary>
		/// Gets/Sets the Enabled property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable=true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3, ColumnSortOrder=ColumnSortOrder.Ascending,  ColumnSortOrderIndex=0)]
		public override bool Enabled
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				return base.Enabled;
			}
			set
			{
				//Modification in this file will be overwritten by generator.
				base.Enabled = value; 
				base.NotifyPropertyChanged("Enabled");
			}
		}

		#endregion // Inherited Data Property

		#region Data Property

		//1
		/// <summary>
		/// Gets/Sets the PanelAccountNumber property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual string PanelAccountNumber 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var panelAccountNumber = _dataObject["PanelAccountNumber"];
				// Every int and string getter here maps a missing key to 0 or an empty string, and
				// never to null.
				if (panelAccountNumber == null)
					return string.Empty;
				return (string)panelAccountNumber;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["PanelAccountNumber"] = value; 
			}
		}

		//2
		/// <summary>
		/// Gets/Sets the AlarmPort property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int AlarmPort 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var alarmPort = _dataObject["AlarmPort"];
				if (alarmPort == null)
					return 0;
				return (int)alarmPort;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["AlarmPort"] = value; 
			}
		}

		//3
		/// <summary>
		/// Gets/Sets the HostIPAddress property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual string HostIPAddress 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var hostIPAddress = _dataObject["HostIPAddress"];
				if (hostIPAddress == null)
					return "";
				return (string)hostIPAddress;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["HostIPAddress"] = value; 
			}
		}

		//4
		/// <summary>
		/// Gets/Sets the SynchronizationStatus property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 8, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual SynchronizationStatusLiteEnum SynchronizationStatus
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var synchronizationStatus = _dataObject["SynchronizationStatus"];
				// A missing value reads as Unknown, and that value also feeds HealthStatus.
				if (synchronizationStatus == null)
					return SynchronizationStatusLiteEnum.Unknown;
				return (SynchronizationStatusLiteEnum)synchronizationStatus;
			}
			set
			{
				//Modification in this file will be overwritten by generator.
				_dataObject["SynchronizationStatus"] = value;
				// The status setters raise change notifications so that views and health displays
				// refresh. The configuration setters in this class raise none.
				base.NotifyPropertyChanged("SynchronizationStatus");
			}
		}

		//5
		/// <summary>
		/// Gets/Sets the InstallerCode property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 9, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual string InstallerCode 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
                var installerCode = _dataObject["InstallerCode"];
                if (installerCode == null)
                    return string.Empty;
                // The stored value is kept encrypted and is decrypted on every read. A missing
                // value returns an empty string without ever calling Decrypt.
                return EncryptDecryptEngine.Decrypt((string)installerCode, true);
			}
			set
			{
                //Modification in this file will be overwritten by generator.
			    _dataObject["InstallerCode"] = EncryptDecryptEngine.Encrypt(value, true);
			}
		}

		//6
		/// <summary>
		/// Gets/Sets the AccessCode property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 10, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual string AccessCode 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
                var accessCode = _dataObject["AccessCode"];
                if (accessCode == null)
                    return string.Empty;
                // This follows the same rule as InstallerCode: the value is stored encrypted,
                // decrypted on each read, and a missing value comes back empty.
                return EncryptDecryptEngine.Decrypt((string)accessCode, true);
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["AccessCode"] = EncryptDecryptEngine.Encrypt(value, true); 
			}
		}

		//7
		/// <summary>
		/// Gets/Sets the FirmwareVersion property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 11, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual string FirmwareVersion
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var firmwareVersion = _dataObject["FirmwareVersion"];
				// A missing firmware version reads as "0.0" rather than empty, so anything that
				// parses it sees a version string.
				if (firmwareVersion == null)
					return "0.0";
				return (string)firmwareVersion;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["FirmwareVersion"] = value; 
			}
		}

		//8
		/// <summary>
		/// Gets/Sets the ProtocolVersion property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 12, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual string ProtocolVersion
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var ProtocolVersion = _dataObject["ProtocolVersion"];
				// A missing protocol version reads as "0.0", the same default as FirmwareVersion.
				if (ProtocolVersion == null)
					return "0.0";
				return (string)ProtocolVersion;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["ProtocolVersion"] = value; 
			}
		}

		//9
		/// <summary>
		/// Gets/Sets the MaxZones property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 13, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int MaxZones 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var maxZones = _dataObject["MaxZones"];
				if (maxZones == null)
					return 0;
				return (int)maxZones;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["MaxZones"] = value; 
			}
		}

		//10
		/// <summary>
		/// Gets/Sets the MaxPartitions property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 14, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int MaxPartitions 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var maxPartitions = _dataObject["MaxPartitions"];
				if (maxPartitions == null)
					return 0;
				return (int)maxPartitions;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["MaxPartitions"] = value; 
			}
		}

		//11
		/// <summary>
		/// Gets/Sets the MaxUsers property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 15, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int MaxUsers
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var maxUsers = _dataObject["MaxUsers"];
				if (maxUsers == null)
					return 0;
				return (int)maxUsers;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["MaxUsers"] = value; 
			}
		}

		//12
		/// <summary>
		/// Gets/Sets the MaxFob property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 16, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int MaxFob
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var maxFob = _dataObject["MaxFob"];
				if (maxFob == null)
					return 0;
				return (int)maxFob;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["MaxFob"] = value; 
			}
		}

		//13
		/// <summary>
		/// Gets/Sets the MaxProxTag property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 17, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int MaxProxTag
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var maxProxTag = _dataObject["MaxProxTag"];
				if (maxProxTag == null)
					return 0;
				return (int)maxProxTag;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["MaxProxTag"] = value; 
			}
		}

		//14
		/// <summary>
		/// Gets/Sets the MaxOutput property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 18, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int MaxOutput
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var maxOutput = _dataObject["MaxOutput"];
				if (maxOutput == null)
					return 0;
				return (int)maxOutput;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["MaxOutput"] = value; 
			}
		}

		//15
		/// <summary>
		/// Gets/Sets the GUID property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 19, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override Guid GUID
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var guid = _dataObject["GUID"];
				// A missing GUID reads as Guid.Empty.
				if (guid == null)
					return new Guid("00000000000000000000000000000000");
				return (Guid)guid;
			}
			set
			{
        		//Modification in this file will be overwritten by generator.
				_dataObject["GUID"] = value;
			}
		}

		//16
		/// <summary>
		/// Gets/Sets the OnlineStatus property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 20, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual OnlineStatusLiteEnum OnlineStatus 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var onlineStatus = _dataObject["OnlineStatus"];
				// A missing value reads as Unknown, and that value also feeds HealthStatus.
				if (onlineStatus == null)
					return OnlineStatusLiteEnum.Unknown;
				return (OnlineStatusLiteEnum)onlineStatus;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["OnlineStatus"] = value;
				base.NotifyPropertyChanged("OnlineStatus");
			}
		}

		//17
		/// <summary>
		/// Gets/Sets the ConnectionType property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 22, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual ConnectionTypeLiteEnum ConnectionType 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
                var connectionType = _dataObject["ConnectionType"];
                // A missing connection type reads as TCP.
                if (connectionType == null)
                    return ConnectionTypeLiteEnum.TCP;
                return (ConnectionTypeLiteEnum)connectionType;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["ConnectionType"] = value; 
			}

		}

		//18
		/// <summary>
		/// Gets/Sets the ProtocolType property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 23, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual ProtocolTypeLiteEnum ProtocolType
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var protocolType = _dataObject["ProtocolType"];
				// A missing protocol type reads as Neo.
				if (protocolType == null)
					return ProtocolTypeLiteEnum.Neo;
				return (ProtocolTypeLiteEnum)protocolType;
			}
			set
			{
				//Modification in this file will be overwritten by generator.
				_dataObject["ProtocolType"] = (int)value; 
			}
		}

		//19
		/// <summary>
		/// Gets/Sets the CommandPort property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 25, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int CommandPort
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var commandPort = _dataObject["CommandPort"];
				if (commandPort == null)
					return 0;
				return (int)commandPort;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["CommandPort"] = value; 
			}
		}

		//20
		/// <summary>
		/// Gets/Sets the FirmwareDownloadStatus property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 27, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual FirmwareDownloadStatusLiteEnum FirmwareDownloadStatus
		{
			get
			{
        //Modification in this file will be overwritten by generator.
                var firmwareDownloadStatus = _dataObject["FirmwareDownloadStatus"];
                if (firmwareDownloadStatus == null)
                    return FirmwareDownloadStatusLiteEnum.NotStarted;
                return (FirmwareDownloadStatusLiteEnum)firmwareDownloadStatus;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["FirmwareDownloadStatus"] = value; 
				base.NotifyPropertyChanged("FirmwareDownloadStatus");
			}
		}

		//21
		/// <summary>
		/// Gets/Sets the CommunicationTrouble property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 28, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual TroubleTypesLiteEnum CommunicationTrouble
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var communicationTrouble = _dataObject["CommunicationTrouble"];
				if (communicationTrouble == null)
					return TroubleTypesLiteEnum.Unknown;
				return (TroubleTypesLiteEnum)communicationTrouble;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["CommunicationTrouble"] = value; 
				base.NotifyPropertyChanged("CommunicationTrouble");
			}
		}

		//22
		/// <summary>
		/// Gets/Sets the SystemTrouble property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 29, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual TroubleTypesLiteEnum SystemTrouble
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var systemTrouble = _dataObject["SystemTrouble"];
				if (systemTrouble == null)
					return TroubleTypesLiteEnum.Unknown;
				return (TroubleTypesLiteEnum)systemTrouble;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["SystemTrouble"] = value; 
				base.NotifyPropertyChanged("SystemTrouble");
			}
		}

		//23
		/// <summary>
		/// Gets/Sets the SensorTrouble property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 30, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual TroubleTypesLiteEnum SensorTrouble
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var sensorTrouble = _dataObject["SensorTrouble"];
				if (sensorTrouble == null)
					return TroubleTypesLiteEnum.Unknown;
				return (TroubleTypesLiteEnum)sensorTrouble;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["SensorTrouble"] = value; 
				base.NotifyPropertyChanged("SensorTrouble");
			}
		}

		//24
		/// <summary>
		/// Gets/Sets the SystemPeripheralTrouble property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 32, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual TroubleTypesLiteEnum SystemPeripheralTrouble
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var systemPeripheralTrouble = _dataObject["SystemPeripheralTrouble"];
				if (systemPeripheralTrouble == null)
					return TroubleTypesLiteEnum.Unknown;
				return (TroubleTypesLiteEnum)systemPeripheralTrouble;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["SystemPeripheralTrouble"] = value; 
				base.NotifyPropertyChanged("SystemPeripheralTrouble");
			}
		}

		//25
		/// <summary>
		/// Gets/Sets the LateToOpenControl property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 33, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual bool LateToOpenControl 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenControl = _dataObject["LateToOpenControl"];
				if (lateToOpenControl == null)
					return false;
				return (bool)lateToOpenControl;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenControl"] = value; 
			}
		}

		//26
		/// <summary>
		/// Gets/Sets the LateToOpenSundayHour property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 34, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenSundayHour 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenSundayHour = _dataObject["LateToOpenSundayHour"];
				if (lateToOpenSundayHour == null)
					return 0;
				return (int)lateToOpenSundayHour;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenSundayHour"] = value; 
			}
		}

		//27
		/// <summary>
		/// Gets/Sets the LateToOpenSundayMinute property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 35, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenSundayMinute 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenSundayMinute = _dataObject["LateToOpenSundayMinute"];
				if (lateToOpenSundayMinute == null)
					return 0;
				return (int)lateToOpenSundayMinute;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenSundayMinute"] = value; 
			}
		}

		//28
		/// <summary>
		/// Gets/Sets the LateToOpenMondayHour property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 36, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenMondayHour 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenMondayHour = _dataObject["LateToOpenMondayHour"];
				if (lateToOpenMondayHour == null)
					return 0;
				return (int)lateToOpenMondayHour;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenMondayHour"] = value; 
			}
		}

		//29
		/// <summary>
		/// Gets/Sets the LateToOpenMondayMinute property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 37, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenMondayMinute 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenMondayMinute = _dataObject["LateToOpenMondayMinute"];
				if (lateToOpenMondayMinute == null)
					return 0;
				return (int)lateToOpenMondayMinute;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenMondayMinute"] = value; 
			}
		}

		//30
		/// <summary>
		/// Gets/Sets the LateToOpenTuesdayHour property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 38, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenTuesdayHour 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenTuesdayHour = _dataObject["LateToOpenTuesdayHour"];
				if (lateToOpenTuesdayHour == null)
					return 0;
				return (int)lateToOpenTuesdayHour;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenTuesdayHour"] = value; 
			}
		}

		//31
		/// <summary>
		/// Gets/Sets the LateToOpenTuesdayMinute property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 39, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenTuesdayMinute 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenTuesdayMinute = _dataObject["LateToOpenTuesdayMinute"];
				if (lateToOpenTuesdayMinute == null)
					return 0;
				return (int)lateToOpenTuesdayMinute;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenTuesdayMinute"] = value; 
			}
		}

		//32
		/// <summary>
		/// Gets/Sets the LateToOpenWednesdayHour property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 40, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenWednesdayHour 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenWednesdayHour = _dataObject["LateToOpenWednesdayHour"];
				if (lateToOpenWednesdayHour == null)
					return 0;
				return (int)lateToOpenWednesdayHour;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenWednesdayHour"] = value; 
			}
		}

		//33
		/// <summary>
		/// Gets/Sets the LateToOpenWednesdayMinute property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 41, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenWednesdayMinute 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenWednesdayMinute = _dataObject["LateToOpenWednesdayMinute"];
				if (lateToOpenWednesdayMinute == null)
					return 0;
				return (int)lateToOpenWednesdayMinute;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenWednesdayMinute"] = value; 
			}
		}

		//34
		/// <summary>
		/// Gets/Sets the LateToOpenThursdayHour property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 42, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenThursdayHour 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenThursdayHour = _dataObject["LateToOpenThursdayHour"];
				if (lateToOpenThursdayHour == null)
					return 0;
				return (int)lateToOpenThursdayHour;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenThursdayHour"] = value; 
			}
		}

		//35
		/// <summary>
		/// Gets/Sets the LateToOpenThursdayMinute property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 43, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenThursdayMinute 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenThursdayMinute = _dataObject["LateToOpenThursdayMinute"];
				if (lateToOpenThursdayMinute == null)
					return 0;
				return (int)lateToOpenThursdayMinute;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenThursdayMinute"] = value; 
			}
		}

		//36
		/// <summary>
		/// Gets/Sets the LateToOpenFridayHour property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 44, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenFridayHour 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenFridayHour = _dataObject["LateToOpenFridayHour"];
				if (lateToOpenFridayHour == null)
					return 0;
				return (int)lateToOpenFridayHour;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenFridayHour"] = value; 
			}
		}

		//37
		/// <summary>
		/// Gets/Sets the LateToOpenFridayMinute property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 45, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenFridayMinute 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenFridayMinute = _dataObject["LateToOpenFridayMinute"];
				if (lateToOpenFridayMinute == null)
					return 0;
				return (int)lateToOpenFridayMinute;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenFridayMinute"] = value; 
			}
		}

		//38
		/// <summary>
		/// Gets/Sets the LateToOpenSaturdayHour property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 46, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenSaturdayHour 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenSaturdayHour = _dataObject["LateToOpenSaturdayHour"];
				if (lateToOpenSaturdayHour == null)
					return 0;
				return (int)lateToOpenSaturdayHour;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenSaturdayHour"] = value; 
			}
		}

		//39
		/// <summary>
		/// Gets/Sets the LateToOpenSaturdayMinute property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 47, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual int LateToOpenSaturdayMinute 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lateToOpenSaturdayMinute = _dataObject["LateToOpenSaturdayMinute"];
				if (lateToOpenSaturdayMinute == null)
					return 0;
				return (int)lateToOpenSaturdayMinute;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LateToOpenSaturdayMinute"] = value; 
			}
		}

		//40
		/// <summary>
		/// Gets/Sets the ImportStatus property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 48, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual ImportStatusLiteEnum ImportStatus
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var importStatus = _dataObject["ImportStatus"];
				if (importStatus == null)
					return ImportStatusLiteEnum.Unknown;
				return (ImportStatusLiteEnum)importStatus;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["ImportStatus"] = value; 
				base.NotifyPropertyChanged("ImportStatus");
			}
		}

        //41
        /// <summary>
        /// Gets/Sets the EncryptionEnabled property.
        /// </summary>
        /// <summary>
        /// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 49, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool EncryptionEnabled
        {
            get
            {
                //Modification in this file will be overwritten by generator.
                var encryptionEnabled = _dataObject["EncryptionEnabled"];
                if (encryptionEnabled == null)
                    return false;
                return (bool)encryptionEnabled;
            }
            set
            {
                //Modification in this file will be overwritten by generator.
                _dataObject["EncryptionEnabled"] = value;
            }
        }

        //42
        /// <summary>
        /// Gets/Sets the LocalEncryptionKey property.
        /// </summary>
        /// <summary>
        /// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 50, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual string LocalEncryptionKey 
        { 
            get
            {
                //Modification in this file will be overwritten by generator.
                var localEncryptionKey = _dataObject["LocalEncryptionKey"];
                if (localEncryptionKey == null)
                    return string.Empty;
                // The key is held encrypted in the data object and decrypted on every read. A
                // missing key returns an empty string.
                return EncryptDecryptEngine.Decrypt((string)localEncryptionKey, true);
            }
            set
            {
                //Modification in this file will be overwritten by generator.
                _dataObject["LocalEncryptionKey"] = EncryptDecryptEngine.Encrypt(value, true);
            }
        }

        //43
        /// <summary>
        /// Gets/Sets the RemoteEncryptionKey property.
        /// </summary>
        /// <summary>
        /// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 51, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual string RemoteEncryptionKey
        {
            get
            {
                //Modification in this file will be overwritten by generator.
                var remoteEncryptionKey = _dataObject["RemoteEncryptionKey"];
                if (remoteEncryptionKey == null)
                    return string.Empty;
                // This follows the same encrypted storage rule as LocalEncryptionKey.
                return EncryptDecryptEngine.Decrypt((string)remoteEncryptionKey, true);
            }
            set
            {
                //Modification in this file will be overwritten by generator.
                _dataObject["RemoteEncryptionKey"] = EncryptDecryptEngine.Encrypt(value, true);
            }
        }

		//44
		/// <summary>
		/// Gets/Sets the LastSynchronizeTime property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 52, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual DateTime LastSynchronizeTime 
		{ 
			get
			{
        //Modification in this file will be overwritten by generator.
				var lastSynchronizeTime = _dataObject["LastSynchronizeTime"];
				// A panel that has never been synchronized reads as DateTime.MinValue.
				if (lastSynchronizeTime == null)
					return DateTime.MinValue;
				return (DateTime)lastSynchronizeTime;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["LastSynchronizeTime"] = value; 
			}
		}

        //45
        //Ulti-Timezone: Time Zone Id is saved in database
        /// <summary>
        /// Gets/Sets the TimeZone property.
        /// </summary>
        /// <summary>
        /// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int TimeZone
        {
            get
            {
                //Modification in this file will be overwritten by generator.
                var timeZone = _dataObject["TimeZone"];
                // An unset time zone reads as Int32.MinValue rather than 0, so a missing value
                // stays distinct from a real id of 0.
                if (timeZone == null)
                    return Int32.MinValue;
                return (int)timeZone;
            }
            set
            {
                //Modification in this file will be overwritten by generator.
                _dataObject["TimeZone"] = value;
                // The change notification is raised for TimeZoneName rather than TimeZone, because
                // the displayed name is derived from this id.
                base.NotifyPropertyChanged("TimeZoneName");
            }
        }

        public string TimeZoneName
        {
            get
            {
                // The name is looked up by core time-zone type and id on every read, so it always
                // follows the current TimeZone value.
                return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.DataServiceLayer.CoreTimeZone", TimeZone);
            }
            // The setter does nothing, and any value assigned to TimeZoneName is discarded.
            set
            {
                //Prop is readonly
            }
        }

		/// <summary>
		/// The new modifier hides the base member and exposes it read-only. It is also kept out of
		/// user selection and the dynamic views.
		/// </summary>
		[ClientDisplayAttribute(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public new CommunicationStateEnum CommunicationStatus
		{
			get
			{
				return base.CommunicationStatus;
			}
		}

		//46
		/// <summary>
		/// Gets/Sets the EventConfiguration property.
		/// </summary>
		/// <summary>
		/// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
		/// </summary>
		public virtual byte[] EventConfiguration
		{
			get
			{
        //Modification in this file will be overwritten by generator.
				var eventConfiguration = _dataObject["EventConfiguration"];
				// A missing value yields a new empty array on each read rather than null. Writes
				// to that array are not stored back.
				if (eventConfiguration == null)
					return new byte[0];
				// The stored array itself is returned, so changing its contents changes the held
				// data.
				return (byte[])eventConfiguration;
			}
			set
			{ 
				//Modification in this file will be overwritten by generator.
				_dataObject["EventConfiguration"] = value; 
			}
		}

        //47
        /// <summary>
        /// Gets/Sets the EnablePanelEventBuffer property.
        /// </summary>
        /// <summary>
        /// This object was automatically generated. PLEASE DO NOT MODIFY ANY CONTENT. Any modification to this file will be lost upon the next generation.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool EnablePanelEventBuffer
        {
            get 
            { 
                //Modification in this file will be overwritten by generator.
                return (bool?)_dataObject["EnablePanelEventBuffer"] ?? false;
             }
            set 
            { 
                //Modification in this file will be overwritten by generator.
                _dataObject["EnablePanelEventBuffer"] = value;
            }
        }
		#endregion  // Data Property

		#region IAlarmFilterSupported

		public IEnumerable<SupportedAlarm> GetAllSupportedAlarms()
		{
			List<SupportedAlarm> supportedAlarms = new List<SupportedAlarm>();

			// One SupportedAlarm is built for each defined member of SupportedAlarmsLiteEnum, in
			// the order the enum values are returned.
			var alrams = Enum.GetValues(typeof(SupportedAlarmsLiteEnum));

			foreach (SupportedAlarmsLiteEnum alram in alrams)
			{
				// The description comes from the resource keyed by the member's name, so renaming
				// a member changes which resource is looked up. Convert.ToInt16 throws
				// OverflowException for any member whose value lies outside the short range.
				supportedAlarms.Add(new SupportedAlarm
				{
					Description = ManagedResources.FindResourceString(Enum.GetName(typeof(SupportedAlarmsLiteEnum), alram)),
					Value = Convert.ToInt16(alram)
				});
			}
			// This is a new list on every call, so callers can modify it freely.
			return supportedAlarms;
		}
		#endregion
		///Typedescription
		public string TypeDescription
		{
			get
			{
				return ("ITV2 Panel");
			}
		}

		public override HealthStates HealthStatusIncludeChildren
		{
			get
			{
				// The panel's own health is the starting value, and child flags are added to it.
				HealthStates currentHealth = HealthStatus;

				// A panel flagged ExcludeChildren, or one that is Disabled, reports only its own
				// health, and its child devices are never visited.
				if(currentHealth.HasFlag(HealthStates.ExcludeChildren) || currentHealth == HealthStates.Disabled)
					return currentHealth;

				// A null or empty container leaves the panel's own health unchanged, and the
				// bitmask helper is not applied a second time.
				if (Container != null && Container.Count > 0)
				{
					foreach (var dso in Container)
					{
						// Only children that are CoreEdgeDeviceLite contribute. Any other kind of
						// object in the container is skipped silently.
						var item = dso as CoreEdgeDeviceLite;

						if (item != null)
						{
							// Child states are OR-ed in, so a single unhealthy child is enough to
							// mark the whole panel with that child's bits.
							currentHealth |= item.HealthStatus;
						}
					}
					// The combined flags are normalized again, because the OR of several
					// already-normalized states may not itself be normalized.
					currentHealth = HealthMonitoringHelper.GetHealthStateBitMask(currentHealth);
				}

				return currentHealth;

			}
		}
	}
}
