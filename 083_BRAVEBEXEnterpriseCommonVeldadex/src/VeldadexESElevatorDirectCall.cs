/*
 * Represents a Veldadex elevator direct call kept by the data service layer, with most of its
 * properties read and written through the object's string-keyed indexer. When it is initialised
 * with aggregates, it looks up the ElevatorDirectDoorMap records whose ElevatorDirectCallObjectID
 * equals this ObjectID and adds them to Container before base initialisation runs. Delete removes
 * the matching VeldadexESElevatorDirectDoorMap records one at a time through the shared
 * ClientServerConnection, then deletes this object. For field-change audit messages, ID values are
 * turned into names before the base builds the audit record.
 */
#region Usings

using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using Elevator = BRAVEBEX.Enterprise.Common.ElevatorObjects.Elevator;
#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
    /// <summary>
    /// Each LookUpID attribute names another type and ties one ID property of this class
    /// (PersonalGroupID, FolderID or ElevatorObjectID) to that type's ObjectID and GUID properties.
    /// All three links are marked not importable.
    /// </summary>
    [LookUpID(typeof(Group), "GUID", "PersonalGroupID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(Elevator), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class VeldadexESElevatorDirectCall : ElevatorDirectCall
    {
        #region Methods

        /// <summary>
        /// Initialise a new instance of this object.
        /// </summary>
        /// <param name="loadAggregateCollection">Whether to load the door maps belonging to this object.</param>
        protected override void Initialize(bool loadAggregateCollection)
        {
            if (loadAggregateCollection)
            {
                // The single placeholder is filled from ObjectID, so only door maps whose parent
                // is this direct call are returned.
                const string whereDoor = "ElevatorDirectCallObjectID = ?";
                DataServiceCollection doorMap = 
                    ClientServerConnection.Instance.FindCollection(typeof (ElevatorDirectDoorMap), whereDoor, ObjectID) as 
                    DataServiceCollection;

                // The as-cast gives null if FindCollection returns anything other than a
                // DataServiceCollection. That case and an empty result both leave Container
                // unchanged.
                if (doorMap != null && doorMap.Count > 0)
                {
                    foreach (DataServiceObject map in doorMap)
                    {
                        Container.Add(map);
                    }
                }
            }

            // Base initialisation runs after the door maps are in Container, and it runs whether
            // or not loading was requested.
            base.Initialize(loadAggregateCollection);
        }

        #endregion

        #region Public properties

        public override Guid ElevatorGUID
        {
            get
            {
                // A missing entry returns the Guid built from the literal instead of failing to
                // unbox null. Any non-null entry must be a boxed Guid, or the cast throws.
                var value = this["ElevatorGUID"];

                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                else
                    return (Guid)value;
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }
        public override int PersonalGroupID
        {
            get
            {
                var value = this["PersonalGroupID"];

                // int.MinValue marks an unset value here and in the other integer properties of
                // this class.
                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["PersonalGroupID"] = value;
            }
        }
        public override int ElevatorObjectID
        {
            get
            {
                var value = this["ElevatorObjectID"];

                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }
        public override int FolderID
        {
            get
            {
                var value = this["FolderID"];

                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        public override string Description
        {
            get
            {
                var value = this["Description"];

                if (value == null)
                    return "";
                else
                    return (string)value;
            }
            set
            {
                this["Description"] = value;
            }
        }

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// Only a getter is overridden, so ObjectID is read-only through this type.
        /// </summary>
        public override int ObjectID
        {
            get { return base.ObjectID; }
        }

        /// <summary>
        /// Text properties return the empty-string literal instead of null when the entry is
        /// absent, so callers need no null check.
        /// </summary>
        public override string Name
        {
            get
            {
                var value = this["Name"];

                if (value == null)
                    return "";
                else
                    return (string)value;
            }
            set
            {
                this["Name"] = value;
            }
        }

        public override int PartitionID
        {
            get
            {
                var value = this["PartitionID"];

                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["PartitionID"] = value;
            }
        }

        #endregion

        #region Methods
        protected override void Delete()
        {
            const string where = "ElevatorDirectCallObjectID = ?";
            object[] values = { ObjectID };

            DataServiceCollection collection =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexESElevatorDirectDoorMap), where, values) as
                DataServiceCollection;

            // Uses the same filter as Initialize, but queries the Veldadex door-map type. Each
            // match is deleted by its ObjectKey before base.Delete removes this direct call, so
            // the door maps go first.
            foreach (IDataServiceObject current in collection)
            {
                ClientServerConnection.Instance.DeleteObject(current.ObjectKey);
            }

            collection.Dispose();
            
            base.Delete();
        }

        protected override object[] ObjectAuditInfo(
            string messageType,
            PropertyChangedEventArgs[] args,
            System.Collections.Hashtable noAuditDetailList,
            System.Collections.Hashtable auditProperties,
            bool enableFieldAudit,
            bool enableNoDetailAudit,
            object reserved)
        {
            // IDs become names only for ObjectChanged messages, and only when field audit is on
            // and both args and auditProperties are present. args is passed by ref, so the
            // converted array is what reaches the base call; every other message goes through
            // unchanged.
            if (enableFieldAudit &&
                messageType.Equals("ObjectChanged") &&
                args != null && auditProperties != null)
            {
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }

            return base.ObjectAuditInfo(
                messageType,
                args,
                noAuditDetailList,
                auditProperties,
                enableFieldAudit,
                enableNoDetailAudit,
                reserved);
        }
        #endregion
    }
}
