/*
 * Describes an intrusion panel as a persistent CoreDevice record. Its connection details,
 * versions, codes and status fields are columns declared by PersistentProperty attributes and held
 * by key in the base indexer. Getters fall back to "" for strings, int.MinValue or 0 for integers,
 * false for flags, DateTime.MinValue for the sync time, and an Unknown or NotStarted member for
 * enums. Setters write under the same key, converting enums to int first. Most identity overrides
 * forward to the base, while Name and Description read the indexer directly. When asked to load
 * aggregates, Initialize queries the IntrusionGroup objects whose DeviceGUID equals this panel's
 * GUID and adds them to the Container before running the base initialization.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Data;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    /// <summary>
    /// IntrusionPanel Class
    /// </summary>
	[PersistentClass("IntrusionPanel", false)]
	[Guid("eef7fe0e-cc4f-4b5e-ac0a-369e64967519")]
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
	public class IntrusionPanel : CoreDevice
    {
        ///<summary>
        ///Gets or sets the PanelAccountNumber 
        ///</summary>
        [PersistentProperty("PanelAccountNumber", DbType.String, Nullable=true , IsIndex = false )]
        public virtual System.String PanelAccountNumber
        {
            get
            {
                // An unset account number reads as an empty string, so a stored empty value and no
                // value at all look alike to callers.
                object v = this["PanelAccountNumber"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["PanelAccountNumber"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the FirmwareVersion 
        ///</summary>
        [PersistentProperty("FirmwareVersion", DbType.String, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.String FirmwareVersion
        {
            get
            {
                object v = this["FirmwareVersion"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["FirmwareVersion"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the PanelType 
        ///</summary>
        [PersistentProperty("PanelType", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 PanelType
        {
            get
            {
                // A missing panel type comes back as int.MinValue, the same "not set" marker used
                // by TimeZone, AlarmPort, CommandPort, FolderID and ConnectionType below.
                object v = this["PanelType"];
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["PanelType"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the TimeZone 
        ///</summary>
        [PersistentProperty("TimeZone", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 TimeZone
        {
            get
            {
                // TimeZone is kept as a plain integer, and int.MinValue here means no zone was
                // stored, not an offset.
                object v = this["TimeZone"];
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["TimeZone"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the AlarmPort 
        ///</summary>
        [PersistentProperty("AlarmPort", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 AlarmPort
        {
            get
            {
                // int.MinValue marks an unset port; a stored 0 is returned as 0 and is not treated
                // as unset.
                object v = this["AlarmPort"];
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["AlarmPort"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the IPAddress 
        ///</summary>
        [PersistentProperty("IPAddress", DbType.String, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.String IPAddress
        {
            get
            {
                object v = this["IPAddress"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["IPAddress"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the CommandPort 
        ///</summary>
        [PersistentProperty("CommandPort", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 CommandPort
        {
            get
            {
                object v = this["CommandPort"];
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["CommandPort"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the MACAddress 
        ///</summary>
        [PersistentProperty("MACAddress", DbType.String, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.String MACAddress
        {
            get
            {
                object v = this["MACAddress"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["MACAddress"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the SerialPort 
        ///</summary>
        [PersistentProperty("SerialPort", DbType.String, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.String SerialPort
        {
            get
            {
                object v = this["SerialPort"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["SerialPort"] = value;
            }
        }

        ///<summary>
        ///Gets or sets the LastSynchronizeTime 
        ///</summary>
        [PersistentProperty("LastSynchronizeTime ", DbType.DateTime, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.DateTime LastSynchronizeTime
        {
            get
            {
                // The key carries a trailing space, exactly as in the PersistentProperty attribute
                // above. The getter, the setter and the attribute must keep that identical string,
                // since the indexer is addressed by it.
                object v = this["LastSynchronizeTime "];
                if (v == null)
                    return DateTime.MinValue;

                return (System.DateTime)v;
            }
            set
            {
                // No UTC conversion happens here, unlike LastModifiedTime on the output; the
                // DateTime is passed to the indexer with whatever Kind the caller gave it.
                this["LastSynchronizeTime "] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the TamperStatus 
        ///</summary>
        [PersistentProperty("TamperStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelTamperStatusEnum TamperStatus
        {
            get
            {
                // Unset tamper state reads as PanelTamperStatusEnum.Unknown; a stored value is
                // unboxed straight to the enum.
                object v = this["TamperStatus"];
                if (v == null)
                    return PanelTamperStatusEnum.Unknown;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelTamperStatusEnum)v;
            }
            set
            {
                // The cast to int makes the stored object a boxed Int32, matching DbType.Int32 in
                // the attribute. The getter can still unbox it to the enum as long as the enum's
                // underlying type is int.
                this["TamperStatus"] = (int)value;
            }
        }
        
        ///<summary>
        ///Gets or sets the AlarmStatus 
        ///</summary>
        [PersistentProperty("AlarmStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelAlarmStatusEnum AlarmStatus
        {
            get
            {
                object v = this["AlarmStatus"];
                // Same pattern as TamperStatus: Unknown when unset, enum cast otherwise.
                if (v == null)
                    return PanelAlarmStatusEnum.Unknown;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelAlarmStatusEnum)v;
            }
            set
            {
                // Converted to int before storing, as with every status enum setter in this class.
                this["AlarmStatus"] = (int)value;
            }
        }
        
        ///<summary>
        ///Gets or sets the SynchronizationStatus 
        ///</summary>
        [PersistentProperty("SynchronizationStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus SynchronizationStatus
        {
            get
            {
                object v = this["SynchronizationStatus"];
                // An unset synchronization state reads as PanelSynchronizeStatus.Unknown.
                if (v == null)
                    return PanelSynchronizeStatus.Unknown;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus)v;
            }
            set
            {
                this["SynchronizationStatus"] = (int)value;
            }
        }
        
        ///<summary>
        ///Gets or sets the FolderID 
        ///</summary>
        [PersistentProperty("FolderID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 FolderID
        {
            get
            {
                object v = this["FolderID"];
                // FolderID falls back to int.MinValue, so a panel with no stored folder is told
                // apart by that marker rather than by 0.
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the IsSyncTimeEnabled 
        ///</summary>
        [PersistentProperty("IsSyncTimeEnabled", DbType.Boolean, Nullable=false, IsIndex=false, DefaultValue = false )]
        public virtual System.Boolean IsSyncTimeEnabled
        {
            get
            {
                // Falls back to false, matching the attribute's DefaultValue, so a panel reads as
                // not syncing time until the flag is set.
                object v = this["IsSyncTimeEnabled"];
                if (v == null)
                    return false;

                return (System.Boolean)v;
            }
            set
            {
                this["IsSyncTimeEnabled"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the InstallerCode 
        ///</summary>
        [PersistentProperty("InstallerCode", DbType.String, Size = 100, Nullable=true , IsIndex = false )]
        public virtual System.String InstallerCode
        {
            get
            {
                // Like the other string columns, the code reads as "" when unset and is written as
                // given. The attribute declares a size of 100, but the setter itself checks no
                // length.
                object v = this["InstallerCode"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["InstallerCode"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the AccessCode 
        ///</summary>
        [PersistentProperty("AccessCode", DbType.String, Size = 100, Nullable=true , IsIndex = false )]
        public virtual System.String AccessCode
        {
            get
            {
                object v = this["AccessCode"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["AccessCode"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the Passphrase 
        ///</summary>
        [PersistentProperty("Passphrase", DbType.String, Size = 100, Nullable=true , IsIndex = false )]
        public virtual System.String Passphrase
        {
            get
            {
                object v = this["Passphrase"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["Passphrase"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the IsEncryptionEnabled 
        ///</summary>
        [PersistentProperty("IsEncryptionEnabled", DbType.Boolean, Nullable=false, IsIndex=false, DefaultValue=false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone)]
        public virtual System.Boolean IsEncryptionEnabled
        {
            get
            {
                // Falls back to false when unset, in line with the attribute's DefaultValue.
                object v = this["IsEncryptionEnabled"];
                if (v == null)
                    return false;

                return (System.Boolean)v;
            }
            set
            {
                this["IsEncryptionEnabled"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the BaudRate 
        ///</summary>
        [PersistentProperty("BaudRate", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone)]
        public virtual System.Int32 BaudRate
        {
            get
            {
                object v = this["BaudRate"];
                // BaudRate and HeartbeatInterval fall back to 0 rather than int.MinValue, so for
                // these two, 0 is also the unset reading.
                if (v == null)
                    return 0;

                return (System.Int32)v;
            }
            set
            {
                this["BaudRate"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the HeartbeatInterval 
        ///</summary>
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone)]
        [PersistentProperty("HeartbeatInterval", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 HeartbeatInterval
        {
            get
            {
                object v = this["HeartbeatInterval"];
                if (v == null)
                    return 0;

                return (System.Int32)v;
            }
            set
            {
                this["HeartbeatInterval"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the HardwareVersion 
        ///</summary>
        [PersistentProperty("HardwareVersion", DbType.String, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.String HardwareVersion
        {
            get
            {
                object v = this["HardwareVersion"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["HardwareVersion"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the ProtocolVersion 
        ///</summary>
        [PersistentProperty("ProtocolVersion", DbType.String, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.String ProtocolVersion
        {
            get
            {
                object v = this["ProtocolVersion"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["ProtocolVersion"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the ConnectionType 
        ///</summary>
        [PersistentProperty("ConnectionType", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 ConnectionType
        {
            get
            {
                object v = this["ConnectionType"];
                // int.MinValue marks an unset connection type, as with PanelType.
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["ConnectionType"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the FirmwareDownloadStatus 
        ///</summary>
        [PersistentProperty("FirmwareDownloadStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus FirmwareDownloadStatus
        {
            get
            {
                object v = this["FirmwareDownloadStatus"];
                // Unset download state reads as NotStarted rather than an Unknown member, unlike
                // the other status enums in this class.
                if (v == null)
                    return PanelFirmwareDownloadStatus.NotStarted;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus)v;
            }
            set
            {
                this["FirmwareDownloadStatus"] = (int)value;
            }
        }
        
        ///<summary>
        ///Gets or sets the AlarmChannelStatus 
        ///</summary>
        [PersistentProperty("AlarmChannelStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum AlarmChannelStatus
        {
            get
            {
                object v = this["AlarmChannelStatus"];
                // AlarmChannelStatus and CommandChannelStatus share the same enum type, but each
                // is kept under its own key and falls back to Unknown independently.
                if (v == null)
                    return ChannelStatusEnum.Unknown;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum)v;
            }
            set
            {
                this["AlarmChannelStatus"] = (int)value;
            }
        }
        
        ///<summary>
        ///Gets or sets the CommandChannelStatus 
        ///</summary>
        [PersistentProperty("CommandChannelStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum CommandChannelStatus
        {
            get
            {
                object v = this["CommandChannelStatus"];
                if (v == null)
                    return ChannelStatusEnum.Unknown;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum)v;
            }
            set
            {
                this["CommandChannelStatus"] = (int)value;
            }
        }
        
        ///<summary>
        ///Gets or sets the TroubleStatus 
        ///</summary>
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        [PersistentProperty("TroubleStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue = 0 )]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelTroubleStatusEnum TroubleStatus
        {
            get
            {
                object v = this["TroubleStatus"];
                // An unset trouble state reads as PanelTroubleStatusEnum.Unknown.
                if (v == null)
                    return PanelTroubleStatusEnum.Unknown;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelTroubleStatusEnum)v;
            }
            set
            {
                this["TroubleStatus"] = (int)value;
            }
        }
        
        ///<summary>
        ///Gets or sets the HostIPAddress 
        ///</summary>
        [PersistentProperty("HostIPAddress", DbType.String, Size = 50, Nullable=true , IsIndex = false )]
        public virtual System.String HostIPAddress
        {
            get
            {
                object v = this["HostIPAddress"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["HostIPAddress"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the Capabilities 
        ///</summary>
        [PersistentProperty("Capabilities", DbType.String, Nullable=true , IsIndex = false )]
        public virtual System.String Capabilities
        {
            get
            {
                // Capabilities declares no size, unlike the other string columns here; it still
                // reads as "" when unset.
                object v = this["Capabilities"];
                if (v == null)
                    return "";

                return (System.String)v;
            }
            set
            {
                this["Capabilities"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the MaintenanceMode 
        ///</summary>
        [PersistentProperty("MaintenanceMode", DbType.Boolean, Nullable=true, IsIndex=false, DefaultValue=false)]
        public virtual System.Boolean MaintenanceMode
        {
            get
            {
                // Same key and fallback as MaintenanceMode on the output: false when unset.
                object v = this["MaintenanceMode"];
                if (v == null)
                    return false;

                return (System.Boolean)v;
            }
            set
            {
                this["MaintenanceMode"] = value;
            }
        }

        /// <summary>
        /// Forwards to the base. The value held here is what Initialize binds to the DeviceGUID
        /// query, so it has to be in place before aggregates are loaded.
        /// </summary>
        public override System.Guid GUID
        {
            get
            {
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }

        /// <summary>
        /// Read-only: no setter is offered for the identifier.
        /// </summary>
        public override int ObjectID
        {
            get 
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Forwards both get and set to the base Template unchanged.
        /// </summary>
        public override bool Template
        {
            get
            {
                return base.Template;
            }
            set
            {
                base.Template = value;
            }
        }

        public override string Name
        {
            get
            {
                // Reads the "Name" entry straight from the indexer instead of going through
                // base.Name, and returns "" when nothing is stored; the setter writes the same
                // key.
                object o = this["Name"];

                return (o == null) ? "" : (string)o;
            }
            set
            {
                this["Name"] = value;
            }
        }

        public override string Description
        {
            get
            {
                // Same approach as Name, under the "Description" key.
                object o = this["Description"];

                return (o == null) ? "" : (string)o;
            }
            set
            {
                this["Description"] = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        protected override void Initialize(bool loadAggregateCollection, RemoteProxyOption proxyOption)
        {
            // With the flag false, nothing is queried and only the base initialization runs.
            if (loadAggregateCollection)
            {
                // The full type name of IntrusionGroup selects which kind of object the query
                // returns.
                string deviceType = typeof(IntrusionGroup).FullName;

                // The single ? placeholder is paired with the value passed as the third
                // constructor argument, this.GUID, so the query asks for the groups whose
                // DeviceGUID equals this panel's GUID.
                string collectionWhereClause = "DeviceGUID=?";

                // The caller's proxyOption is carried into the criteria, so the lookup uses the
                // same remote proxy setting that this initialization was given.
                CollectionCriteria collectionCriteria = new CollectionCriteria(deviceType, collectionWhereClause, this.GUID)
                {
                    RemoteProxyOption = proxyOption
                };

                // The result is cast with as, so a null result and a result of another type are
                // handled alike: nothing is added to the Container.
                DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(collectionCriteria) as DataServiceCollection;

                if (collection != null)
                {
                    // The flag is set before the foreach so it is already in effect when
                    // enumeration starts; the loop below is what fills this panel's Container.
                    collection.LoadContainerOnEnumeration = false;

                    // Each returned group is added to this panel's Container. The loop makes no
                    // duplicate check, so an item returned twice would be added twice.
                    foreach (DataServiceObject item in collection)
                        this.Container.Add(item);
                }
            }

            // Runs after the groups have been added, so the base initialization sees a Container
            // that already holds them; it also runs when the flag is false.
            base.Initialize(loadAggregateCollection, proxyOption);
        }
    }
}
