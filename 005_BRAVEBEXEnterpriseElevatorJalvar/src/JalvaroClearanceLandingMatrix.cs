using System;
using System.Data;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects
{
    #region JalvaroClearanceLandingMatrix
    /// <summary>
    /// Holds the Clearance Landing Matrix of an elevator
    /// </summary>
    [PersistentClass("JalvaroClearanceLandingMatrix"), GuidAttribute("0F660D7E-EE3B-48DF-ACC7-EDBB16F24EBB"), DataContract(Namespace = "BRAVEBEX.Enterprise.Common.JalvaroObjects")]
    public partial class JalvaroClearanceLandingMatrix : CoreDevice
    {
        /// <summary>
        /// The matrix is keyed by ClearanceIndex and ScheduleIndex within one elevator, identified
        /// both by ElevatorGUID and ElevatorObjectID.
        /// </summary>
        public JalvaroClearanceLandingMatrix() : base() {}

        #region Instance - Properties
        /// <summary>
        /// Gets or sets the ClearanceIndex
        /// </summary>
        [PersistentProperty("ClearanceIndex", DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int ClearanceIndex
        {
            get
            {
                object val = this["ClearanceIndex"];

                if (val == null)
                {
                    // Int32.MinValue marks an unset clearance index. Zero is not used as the
                    // sentinel, so zero may be a valid index.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["ClearanceIndex"] = value; }
        }
        /// <summary>
        /// Gets or sets the ScheduleIndex
        /// </summary>
        [PersistentProperty("ScheduleIndex", DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int ScheduleIndex
        {
            get
            {
                object val = this["ScheduleIndex"];

                if (val == null)
                {
                    // Int32.MinValue marks an unset schedule index, as with ClearanceIndex.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["ScheduleIndex"] = value; }
        }       
        /// <summary>
        /// Gets or sets the ElevatorGUID
        /// </summary>
        [PersistentProperty("ElevatorGUID", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid ElevatorGUID
        {
            get
            {
                object val = this["ElevatorGUID"];

                if (val == null)
                {
                    // The GUID column is nullable and reads back as Guid.Empty, while
                    // ElevatorObjectID is non-nullable. The two identifiers are not kept in step
                    // by this class.
                    return Guid.Empty;
                }

                return (Guid)val;
            }
            set { this["ElevatorGUID"] = value; }
        }
        /// <summary>
        /// Gets or sets the ElevatorObjectID
        /// </summary>
        [PersistentProperty("ElevatorObjectID", DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int ElevatorObjectID
        {
            get
            {
                object val = this["ElevatorObjectID"];

                if (val == null)
                {
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["ElevatorObjectID"] = value; }
        }
        /// <summary>
        /// Gets or sets the values of the Clearance Landing Matrix
        /// </summary>
        [PersistentProperty("LandingMatrixValues", DbType.String, Nullable = true, IsIndex = false)]
        public virtual object LandingMatrixValues
        {
            get
            {
                // The value is declared as object but persisted as a string. Whatever is assigned
                // is stored as-is, with no conversion here.
                object val = this["LandingMatrixValues"];

                // This null check only returns null, so the getter gives back the stored value
                // unchanged in every case.
                if (val == null)
                {
                    return null;
                }

                return val;
            }
            set { this["LandingMatrixValues"] = value; }
        }

        /// <summary>
        /// Gets or sets the FolderID
        /// </summary>
        [PersistentProperty("FolderID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int FolderID
        {
            get
            {
                object val = this["FolderID"];

                if (val == null)
                {
                    // Int32.MinValue means the matrix sits in no folder.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["FolderID"] = value; }
        }

        /// <summary>
        /// Gets or sets the GUID
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, IsIndex = false, AutoGenerated = true)]
        public override Guid GUID
        {
            get
            {
                object val = this["GUID"];

                if (val == null)
                {
                    return Guid.Empty;
                }

                return (Guid)val;
            }
            set { this["GUID"] = value; }
        }

        /// <summary>
        /// Gets the ObjectID
        /// </summary>
        public override int ObjectID
        {
            // Read-only override. ObjectID is assigned by the base class.
            get { return base.ObjectID; }
        }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public override string Name
        {
            get
            {
                object val = this["Name"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["Name"] = value; }
        }

        /// <summary>
        /// Implement the abstract method Description
        /// </summary>
        public override string Description
        {
            get
            {
                object val = this["Description"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["Description"] = value; }
        }

        /// <summary>
        /// Gets or sets the partition id the object belongs to.
        /// </summary>
        public override int PartitionID
        {
            get
            {
                // PartitionID is delegated to the base class rather than read from the indexer,
                // unlike in JalvaroCallType.
                return base.PartitionID;
            }
            set
            {
                base.PartitionID = value;
            }
        }
        #endregion

    }
    #endregion JalvaroClearanceLandingMatrix
}
