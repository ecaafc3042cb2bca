using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Common.IxteRex.Objects
{
    /// <summary>
    /// Persisted as table TKRegisterCall; it derives from CoreFolder, so it inherits the folder's
    /// base members.
    /// </summary>
    [PersistentClass("TKRegisterCall", false)]
    [System.Runtime.Serialization.DataContract
        (Namespace = "BRAVEBEX.Enterprise.Common.IxteRex.Objects")]
    public class DRATENEXRegisterCall : CoreFolder
    {
        /// <summary>
        /// Class Constructor
        /// </summary>
        public DRATENEXRegisterCall() { }

        /// <summary>
        /// This property is used for persisting the value ElevatorGUID in the database.
        /// DataType: System.Guid
        /// Nullable: False
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        [PersistentProperty("ElevatorGUID", System.Data.DbType.Guid, Nullable = false, IsIndex = false)]
        public virtual System.Guid ElevatorGUID
        {
            get
            {
                // Holds the elevator GUID; an unstored value reads as Guid.Empty even though the
                // column is not nullable.
                object objectValue = this["ElevatorGUID"];
                if (objectValue == null)
                    return System.Guid.Empty;
                else
                    return ((System.Guid)objectValue);
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }

        /// <summary>
        /// This property is used for persisting the value ElevatorObjectID in the database.
        /// DataType: System.Int32
        /// Nullable: False
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        [PersistentProperty("ElevatorObjectID", System.Data.DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int ElevatorObjectID
        {
            get
            {
                object objectValue = this["ElevatorObjectID"];
                // Holds the elevator ObjectID; an unstored value reads as int.MinValue.
                return ((objectValue != null) ? ((int)objectValue) : int.MinValue);
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }

        /// <summary>
        /// This property is used for persisting the value FolderID in the database.
        /// DataType: System.Int32
        /// Nullable: True
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        [PersistentProperty("FolderID", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int FolderID
        {
            get
            {
                object objectValue = this["FolderID"];
                // The column is nullable, and a null reads as int.MinValue; writing int.MinValue
                // back stores that number, not null.
                return ((objectValue != null) ? ((int)objectValue) : int.MinValue);
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// This property is used for persisting the value Template in the database.
        /// DataType: System.Boolean
        /// DefaultValue: False
        /// Nullable: False
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        [PersistentProperty("Template", System.Data.DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool Template
        {
            get
            {
                object objectValue = this["Template"];
                // A missing value reads as false, which matches the declared default of false.
                return ((objectValue != null) ? ((bool)objectValue) : false);
            }
            set
            {
                this["Template"] = value;
            }
        }

        /// <summary>
        /// This property is used for persisting the value Description in the database.
        /// DataType: System.String
        /// Nullable: True
        /// Size: 500
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        [PersistentProperty("Description", System.Data.DbType.String, Size = 500, Nullable = true, IsIndex = false)]
        public virtual string Description
        {
            get
            {
                object objectValue = this["Description"];
                // A null description reads as an empty string, so a caller cannot tell null from
                // empty; stored text may be up to 500 characters.
                if (objectValue == null)
                    return string.Empty;
                else
                    return ((string)objectValue);
            }
            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// This property is used for persisting the value PartitionID in the database.
        /// DataType: System.Int32
        /// Nullable: False
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        public override int PartitionID
        {
            // Reads the value from the property bag directly instead of through the base property;
            // an unset value reads as int.MinValue.
            get
            {
                object objectValue = this["PartitionID"];
                return ((objectValue != null) ? ((int)objectValue) : int.MinValue);
            }
            set
            {
                this["PartitionID"] = value;
            }
        }

        /// <summary>
        /// This property is used for persisting the value GUID in the database.
        /// DataType: System.Guid
        /// AutoGenerated: True
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        [PersistentProperty("GUID", System.Data.DbType.Guid, AutoGenerated = true, IsIndex = false)]
        public override System.Guid GUID
        {
            get
            {
                object objectValue = this["GUID"];
                if (objectValue == null)
                    return System.Guid.Empty;
                else
                    return ((System.Guid)objectValue);
            }
            set
            {
                this["GUID"] = value;
            }
        }

        /// <summary>
        /// This property is used for persisting the value ObjectID in the database.
        /// DataType: System.Int32
        /// PrimaryKey: True
        /// AutoGenerated: True
        /// Nullable: False
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        public override int ObjectID
        {
            get
            {
                // Read-only; the key comes from the base class.
                return base.ObjectID;
            }
        }

        /// <summary>
        /// This property is used for persisting the value Name in the database.
        /// DataType: System.String
        /// Nullable: False
        /// Size: 100
        /// Unique: False
        /// PropertyFullyQualifiedName: LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute
        /// </summary>
        public override string Name
        {
            get
            {
                // The summary gives a limit of 100 characters; an unset name reads as an empty
                // string.
                object objectValue = this["Name"];
                if (objectValue == null)
                    return string.Empty;
                else
                    return ((string)objectValue);
            }
            set
            {
                this["Name"] = value;
            }
        }
    }
}
