/*
 * Maps one persisted row onto typed properties, each reading and writing a named slot through the
 * base DataServiceObject indexer. Getters turn an empty slot into a fallback instead of null:
 * false, an empty string, int.MinValue or a constant Guid, by type. Validate ties each row to its
 * owning action by copying the aggregate's ObjectID into ParentObjectID.
 * VeldadexElevatorAction.Initialize later finds the rows again by filtering on that column, moves
 * them into its own container and disposes the fetched collection.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.VeldadexDataServiceObjects
{
    /// <summary>
    /// Persisted under the class name "ElevatorAction", not this type's name. Each row is a child
    /// of one VeldadexElevatorAction.
    /// </summary>
    [Guid("40DEC53B-4CF8-42C4-8EE2-ADFC7ADB9797")]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.VeldadexDataServiceObjects")]
    [PersistentClass("ElevatorAction", false)]
	public class VeldadexElevatorActionItems : DataServiceObject
	{
        [PersistentProperty("Template", System.Data.DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual bool Template
        {
            get
            {
                // A slot that was never set or was loaded as null reads as false, so callers
                // cannot tell an unset flag from a stored false.
                object tempObject = this["Template"];
                if (tempObject == null)
                {
                    return false;
                }
                return ((bool)(tempObject));
            }
            set
            {
                this["Template"] = value;
            }
        }
        

        [PersistentProperty("DeviceType", System.Data.DbType.String, Size = 255, Nullable = true, IsIndex = false, DefaultValue = "")]
        public virtual string DeviceType
        {
            get
            {
                // An empty string stands in for a missing value, matching the DefaultValue
                // declared in the attribute; ActionType behaves the same way.
                object tempObject = this["DeviceType"];
                if (tempObject == null)
                {
                    return "";
                }
                return ((string)(tempObject));
            }
            set
            {
                this["DeviceType"] = value;
            }
        }
        

        [PersistentProperty("DeviceID", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int DeviceID
        {
            get
            {
                // int.MinValue marks an absent ID, so a null slot and a stored int.MinValue look
                // the same to callers; ActionID and ParentObjectID use the same marker.
                object tempObject = this["DeviceID"];
                if (tempObject == null)
                {
                    return int.MinValue;
                }
                return ((int)(tempObject));
            }
            set
            {
                this["DeviceID"] = value;
            }
        }
        

        /// <summary>
        /// Required link to the owning action's ObjectID. Validate sets it when the item belongs to
        /// a VeldadexElevatorAction, and the parent's load query filters on it.
        /// </summary>
        [PersistentProperty("ParentObjectID", System.Data.DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int ParentObjectID
        {
            get
            {
                object tempObject = this["ParentObjectID"];
                if (tempObject == null)
                {
                    return int.MinValue;
                }
                return ((int)(tempObject));
            }
            set
            {
                this["ParentObjectID"] = value;
            }
        }
        

        [PersistentProperty("DeviceGUID", System.Data.DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual System.Guid DeviceGUID
        {
            get
            {
                // Because System.Guid is a value type, the getter never returns null; a null slot
                // yields the Guid parsed from the constant below, and ActionGUID and GUID follow
                // the same pattern.
                object tempObject = this["DeviceGUID"];
                if (tempObject == null)
                {
                    return new System.Guid("00000000000000000000000000000000");
                }
                return ((System.Guid)(tempObject));
            }
            set
            {
                this["DeviceGUID"] = value;
            }
        }
        

        [PersistentProperty("ActionType", System.Data.DbType.String, Size = 255, Nullable = true, IsIndex = false, DefaultValue = "")]
        public virtual string ActionType
        {
            get
            {
                object tempObject = this["ActionType"];
                if (tempObject == null)
                {
                    return "";
                }
                return ((string)(tempObject));
            }
            set
            {
                this["ActionType"] = value;
            }
        }
        

        [PersistentProperty("ActionID", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int ActionID
        {
            get
            {
                object tempObject = this["ActionID"];
                if (tempObject == null)
                {
                    return int.MinValue;
                }
                return ((int)(tempObject));
            }
            set
            {
                this["ActionID"] = value;
            }
        }
        

        [PersistentProperty("ActionGUID", System.Data.DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual System.Guid ActionGUID
        {
            get
            {
                object tempObject = this["ActionGUID"];
                if (tempObject == null)
                {
                    return new System.Guid("00000000000000000000000000000000");
                }
                return ((System.Guid)(tempObject));
            }
            set
            {
                this["ActionGUID"] = value;
            }
        }
		
        [PersistentProperty("ClassType", System.Data.DbType.String, Size=300, Nullable=false)]
        [LanneDex.CrossFire.Common.Core.NoAuditDetail((LanneDex.CrossFire.Common.Core.NoAuditDetailAttributeOptions.ForChanges | LanneDex.CrossFire.Common.Core.NoAuditDetailAttributeOptions.ForDetail))]
		public override System.Type ClassType
		{
			// The override only carries the persistence and audit attributes; the type value
			// itself still comes from the base class.
			get
			{
				return base.ClassType;
			}
		}
		
        [PersistentProperty("GUID", System.Data.DbType.Guid, AutoGenerated=true, IsIndex=false)]
		public virtual System.Guid GUID
		{
			get
			{
				object tempObject = this["GUID"];
				if (tempObject == null) {
					return new System.Guid("00000000000000000000000000000000");
				}
				return ((System.Guid)(tempObject));
			}
			set
			{
				this["GUID"] = value;
			}
		}
		
        [PersistentProperty("ObjectID", System.Data.DbType.Int32, PrimaryKey = true, AutoGenerated = true, IsIndex = true)]
		public virtual int ObjectID
		{
			get
			{
				// Unlike the other getters, this one has no null fallback. Unboxing an empty slot
				// to int throws, so it can be read only once the slot holds an ID.
				return (int)this["ObjectID"];
			}
		}

        protected override void Validate()
        {
            // Only an aggregate of type VeldadexElevatorAction sets the link; under any other
            // aggregate, or none, ParentObjectID keeps whatever was stored, reading int.MinValue
            // if nothing was. Example: an item aggregated under action 42 gets ParentObjectID 42,
            // which the parent's "ParentObjectID = ?" lookup then matches.
            if(this.Aggregate is VeldadexElevatorAction)
                this.ParentObjectID = (this.Aggregate as VeldadexElevatorAction).ObjectID;

        }


	}
}
