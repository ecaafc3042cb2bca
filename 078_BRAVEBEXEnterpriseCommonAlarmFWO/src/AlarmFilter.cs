/*
 * Defines an alarm filter as a persisted record whose values live in the base class's name-keyed
 * indexer rather than in fields. Each property reads or writes one column, and its attributes set
 * the column name, database type, size and nullability. The getters turn a missing value into an
 * empty string, zero or false, except FilterType. Identity, template and enabled state pass
 * straight through to the base class.
 */
using System;

using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Data;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Common.AlarmFWObjects
{
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.AlarmFWObjects")]
    [PersistentClass("AlarmFilter", false)]
    [Guid("A387BF14-2AE6-4150-B353-C88A7A92E023")]
    public class AlarmFilter : CoreDevice
    {
        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        public override int ObjectID
        {
            get { return base.ObjectID; }
        }

        public override bool Template
        {
            get { return base.Template; }
            set { base.Template = value; }
        }

        /// <summary>
        /// Both Name and Description return an empty string when the indexer holds null, so callers
        /// never see null, but a stored non-string value makes the cast throw.
        /// </summary>
        public override string Name
        {
            get
            {
                object x = this["Name"];
                return x != null ? (string)x : "";
            }
            set { this["Name"] = value; }
        }

        public override string Description
        {
            get
            {
                object x = this["Description"];
                return x != null ? (string)x : "";
            }
            set { this["Description"] = value; }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        protected override void Initialize(bool loadAggregateCollection)
        {
            base.Initialize(loadAggregateCollection);
        }

        /// <summary>
        /// Stored as a non-null string of up to 300 characters, and left out of the audit detail on
        /// create, modify, logical delete and undelete.
        /// </summary>
        [PersistentProperty("ClassType", DbType.String, Size = 300, Nullable = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ExcludeFromCreate
                        | NoAuditDetailAttributeOptions.ExcludeFromLogicalDelete
                        | NoAuditDetailAttributeOptions.ExcludeFromLogicalUndelete
                        | NoAuditDetailAttributeOptions.ExcludeFromModify)]
        public override Type ClassType { get { return base.ClassType; } }

        [NoAuditDetail(NoAuditDetailAttributeOptions.ExcludeFromCreate | NoAuditDetailAttributeOptions.ExcludeFromLogicalDelete | NoAuditDetailAttributeOptions.ExcludeFromLogicalUndelete | NoAuditDetailAttributeOptions.ExcludeFromModify)]
        [PersistentProperty("FilterType", DbType.String, Size = 300, Nullable = false)]
        public virtual string FilterType
        {
            get
            {
                object _result = this["FilterType"];
                // Any stored value is returned in its ToString form.
                return _result.ToString();
            }

            set { this["FilterType"] = value; }
        }

        /// <summary>
        /// The column allows null, and the getter reads null as 0, so an unset folder and folder 0
        /// look the same to callers.
        /// </summary>
        [PersistentProperty("FolderID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int FolderID
        {
            get
            {
                object result = this["FolderID"];
                return result == null ? 0 : (int)result;
            }

            set { this["FolderID"] = value; }

        }

        [PersistentProperty("SendToDB", DbType.Boolean, Nullable = true, DefaultValue = false)]
        public virtual bool SendToDB
        {
            get
            {
                object result = this["SendToDB"];
                // A null column reads as false, which matches the declared default. SendToJournal
                // below works the same way.
                return result == null ? false : (bool)result;
            }

            set { this["SendToDB"] = value; }

        }

        [PersistentProperty("SendToJournal", DbType.Boolean, Nullable = true, DefaultValue = false)]
        public virtual bool SendToJournal
        {
            get
            {
                object result = this["SendToJournal"];
                return result == null ? false : (bool)result;
            }

            set { this["SendToJournal"] = value; }

        }
    }
}
