/*
 * Describes one intrusion output as a persistent record built on CoreEdgeDevice. Its columns are
 * declared through PersistentProperty attributes, and their values are held by key in the base
 * class's indexer. Each added property reads its value by name, substitutes a fixed fallback when
 * nothing is stored, and casts the stored object to the property type; each setter writes straight
 * back under the same key. The overrides for identity, naming and enabled state forward to the
 * base members unchanged, and Initialize hands off to the base with the same flag. The key string
 * in each accessor has to match the name given in its PersistentProperty attribute.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Data;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    /// <summary>
    /// IntrusionOutput Class
    /// </summary>
    [Guid("5DEE7470-E019-4683-B5A4-3DF340356EEC")]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    [PersistentClass("IntrusionOutput", false)]
    public class IntrusionOutput : CoreEdgeDevice
    {
        /// <summary>
        /// Only forwards the flag to the base; nothing is queried here, unlike the panel's
        /// Initialize overload that takes a proxy option.
        /// </summary>
        protected override void Initialize(bool loadAggregateCollection)
        {
            base.Initialize(loadAggregateCollection);
        }

        /// <summary>
        /// Read-only override with no setter, so the identifier cannot be assigned through this
        /// class.
        /// </summary>
        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        public override Guid GUID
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

        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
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

        ///<summary>
        ///Gets or sets the OutputType 
        ///</summary>
        [PersistentProperty("OutputType", DbType.Int32, Size = 50, Nullable=true, IsIndex=false)]
        public virtual System.Int32 OutputType
        {
            get
            {
                // A missing value comes back as int.MinValue rather than 0, so callers must treat
                // int.MinValue as "not set". A stored value of any type other than Int32 makes the
                // cast below throw InvalidCastException.
                object v = this["OutputType"];
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["OutputType"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the ActiveStatus 
        ///</summary>
        [PersistentProperty("ActiveStatus", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum ActiveStatus
        {
            get
            {
                // When nothing is stored the getter reports OutputActiveStatusEnum.Unknown.
                // Otherwise the boxed value is unboxed straight to the enum, which works when it
                // was boxed as the enum or as its underlying integer type.
                object v = this["ActiveStatus"];
                if (v == null)
                    return OutputActiveStatusEnum.Unknown;

                return (BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum)v;
            }
            set
            {
                // The enum value is stored as given, without a conversion to int.
                this["ActiveStatus"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the DeviceID 
        ///</summary>
        [PersistentProperty("DeviceID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 DeviceID
        {
            get
            {
                // As with OutputType, int.MinValue stands for a device reference that has not been
                // stored.
                object v = this["DeviceID"];
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["DeviceID"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the OutputNumber 
        ///</summary>
        [PersistentProperty("OutputNumber", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 OutputNumber
        {
            get
            {
                object v = this["OutputNumber"];
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["OutputNumber"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the Template 
        ///</summary>
        [PersistentProperty("Template", DbType.Boolean, Nullable=false, IsIndex=false, DefaultValue = false )]
        public virtual System.Boolean Template
        {
            get
            {
                // Falls back to false when unset, matching the DefaultValue declared in the
                // attribute.
                object v = this["Template"];
                if (v == null)
                    return false;

                return (System.Boolean)v;
            }
            set
            {
                this["Template"] = value;
            }
        }
        
        ///<summary>
        ///Gets or sets the BoardID 
        ///</summary>
        [PersistentProperty("BoardID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual System.Int32 BoardID
        {
            get
            {
                // Unlike the other integer columns in this class, BoardID falls back to 0, so an
                // unset board and a board stored as 0 read the same.
                object v = this["BoardID"];
                if (v == null)
                    return 0;

                return (System.Int32)v;
            }
            set
            {
                this["BoardID"] = value;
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
        
        ///<summary>
        ///Gets or sets the LastModifiedByID 
        ///</summary>
        [PersistentProperty("LastModifiedByID", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=1)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        public virtual System.Int32 LastModifiedByID
        {
            get
            {
                object v = this["LastModifiedByID"];
                // Unset yields int.MinValue even though the attribute declares a DefaultValue of
                // 1; the getter does not apply that default itself.
                if (v == null)
                    return int.MinValue;

                return (System.Int32)v;
            }
            set
            {
                this["LastModifiedByID"] = value;
            }
        }

        ///<summary>
        ///Gets or sets the LastModifiedTime 
        ///</summary>
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditNone | NoAuditDetailAttributeOptions.GUIDLookup)]
        [PersistentProperty("LastModifiedTime", DbType.DateTime, Nullable=true, IsIndex=false, DateTimeKind = DateTimeKind.Utc)]
        public virtual System.DateTime LastModifiedTime
        {
            get
            {
                object v = this["LastModifiedTime"];
                // An unset time reads as DateTime.MinValue.
                if (v == null)
                    return DateTime.MinValue;

                return (System.DateTime)v;
            }
            set
            {
                // Normalises to UTC before storing, matching DateTimeKind.Utc in the attribute. A
                // Local or Unspecified value is treated as local time and shifted, so 10:00 local
                // in a UTC+2 zone is stored as 08:00. A value already of kind Utc is kept
                // unchanged.
                value = value.ToUniversalTime();
                this["LastModifiedTime"] = value;
            }
        }
    }
}
