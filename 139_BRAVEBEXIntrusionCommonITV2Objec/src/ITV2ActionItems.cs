/*
 * Persists one child entry of an ITV2 action, which refers to a device and an action by ID and
 * GUID, under the persistent class name ITV2Action. Every property reads and writes the base
 * indexer by column name. Getters turn a missing value into a fallback: false, an empty string,
 * int.MinValue or an all-zero Guid. ITV2Action.Initialize loads these rows by ParentObjectID, and
 * Validate fills that column from the aggregate, which ties the two types together.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

#pragma warning disable 1591
namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    [PersistentClass("ITV2Action", false)]
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    [CLSCompliant(false)]
    public class ITV2ActionItems : DataServiceObject
    {
        #region Public Persistant Property

        /// <summary>
        /// Test Template
        /// </summary>
        [PersistentProperty("Template", DbType.Boolean, IsIndex = false, Nullable = true, DefaultValue = false)]
        public virtual bool Template
        {
            get
            {
                object value = this["Template"];

                // An unset flag reads as false, so a stored false and a missing value look the
                // same.
                if (value == null)
                {
                    return false;
                }

                // Unboxing needs exactly a boxed bool; any other stored type throws
                // InvalidCastException.
                return (bool)value;
            }

            set
            {
                this["Template"] = value;
            }
        }

        [PersistentProperty("DeviceType", DbType.String, Size = 255, Nullable = true, IsIndex = false, DefaultValue = "")]
        public virtual string DeviceType
        {
            get
            {
                object value = this["DeviceType"];

                // Null maps to an empty string, which matches the column's declared default.
                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }

            set
            {
                this["DeviceType"] = value;
            }
        }

        [PersistentProperty("DeviceID", DbType.Int32, IsIndex = false, Nullable = true)]
        public virtual int DeviceID
        {
            get
            {
                object value = this["DeviceID"];

                // int.MinValue marks an unset device, so a real ID of 0 stays distinguishable from
                // no ID.
                if (value == null)
                {
                    return int.MinValue;
                }

                return (int)value;
            }

            set
            {
                this["DeviceID"] = value;
            }
        }

        /// <summary>
        /// Although the column is declared non-nullable, this reads as int.MinValue until Validate
        /// or a caller assigns it.
        /// </summary>
        [PersistentProperty("ParentObjectID", DbType.Int32, IsIndex = false, Nullable = false)]
        public virtual int ParentObjectID
        {
            get
            {
                object value = this["ParentObjectID"];

                if (value == null)
                {
                    return int.MinValue;
                }

                return (int)value;
            }

            set
            {
                this["ParentObjectID"] = value;
            }
        }

        [PersistentProperty("DeviceGUID", DbType.Guid, IsIndex = false, Nullable = true)]
        public virtual Guid DeviceGUID
        {
            get
            {
                object value = this["DeviceGUID"];

                if (value == null)
                {
                    // Parses to the all-zero Guid, which is returned when no device GUID is
                    // stored.
                    return new Guid("00000000000000000000000000000000");
                }

                return (Guid)value;
            }

            set
            {
                this["DeviceGUID"] = value;
            }
        }

        [PersistentProperty("ActionType", DbType.String, Size = 255, Nullable = true, IsIndex = false, DefaultValue = "")]
        public virtual string ActionType
        {
            get
            {
                object value = this["ActionType"];

                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }

            set
            {
                this["ActionType"] = value;
            }
        }

        /// <summary>
        /// Follows the same int.MinValue convention as DeviceID.
        /// </summary>
        [PersistentProperty("ActionID", DbType.Int32, IsIndex = false, Nullable = true)]
        public virtual int ActionID
        {
            get
            {
                object value = this["ActionID"];

                if (value == null)
                {
                    return int.MinValue;
                }

                return (int)value;
            }

            set
            {
                this["ActionID"] = value;
            }
        }

        /// <summary>
        /// Uses the same all-zero Guid fallback as DeviceGUID.
        /// </summary>
        [PersistentProperty("ActionGUID", DbType.Guid, IsIndex = false, Nullable = true)]
        public virtual Guid ActionGUID
        {
            get
            {
                object value = this["ActionGUID"];

                if (value == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }

                return (Guid)value;
            }

            set
            {
                this["ActionGUID"] = value;
            }
        }

        /// <summary>
        /// ITV2 Entity for ITV2ActionItem
        /// </summary>
        [NoAuditDetail(NoAuditDetailAttributeOptions.AllMethods)]
        [PersistentProperty("ClassType", DbType.String, Size = 300, Nullable = false)]
        public override Type ClassType
        {
            // Adds only the persistence and audit attributes; the value itself is the inherited
            // ClassType.
            get
            {
                return base.ClassType;
            }
        }


        /// <summary>
        /// GUID for the Persistent class which is generated by the Audit Trail
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, AutoGenerated = true, IsIndex = false)]
        public virtual Guid GUID
        {
            get
            {
                var value = this["GUID"];

                if (value == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }

                return (Guid)value;
            }

            set
            {
                this["GUID"] = value;
            }
        }

        /// <summary>
        /// ObjectID for the Persistent class which is generated by the Audit Trail
        /// </summary>
        [PersistentProperty("ObjectID", DbType.Int32, PrimaryKey = true, AutoGenerated = true, IsIndex = true)]
        public virtual int ObjectID
        {
            get
            {
                // There is no null fallback here: the cast needs ObjectID present as a boxed int,
                // so read it only after the data layer has assigned the key.
                return (int)this["ObjectID"];
            }
        }

        #endregion

        #region Protected Method

        /// <summary>
        /// Sets the parent object ID from the owning action.
        /// </summary>
        protected override void Validate()
        {
            // Acts only when the aggregate is an ITV2Action; otherwise ParentObjectID keeps
            // whatever was set before.
            if (this.Aggregate is ITV2Action)
            {
                // Copies the owner's key so the item matches the "ParentObjectID = ?" query the
                // action uses to reload its children. For example, an owner with ObjectID 42 sets
                // ParentObjectID to 42.
                this.ParentObjectID = (this.Aggregate as ITV2Action).ObjectID;
            }
        }

        #endregion
    }
}
#pragma warning restore 1591
