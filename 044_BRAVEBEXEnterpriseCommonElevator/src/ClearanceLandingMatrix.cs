using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Common.ElevatorObjects
{
    /// <summary>
    ///     The ClearanceLandingMatrix object class
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Enterprise.Common.ElevatorObjects")]
    [PersistentClass("ClearanceLandingMatrix", false)]
    [Guid("C5CD5B0F-1F2C-4280-B3DA-A12D2E14D268")]
    public class ClearanceLandingMatrix: CoreDevice
    {
        #region constructors 
        /// <summary>
        /// A parameterless constructor is kept so the persistence layer and data contract
        /// serializer can create instances before filling the property bag.
        /// </summary>
        public ClearanceLandingMatrix()
        {
        }
        #endregion

        #region persistent properties 
        /// <summary>
        /// Specifies the index of the clearance table entry.
        /// </summary>
        [PersistentProperty("ClearanceIndex", DbType.Int32, Nullable=false, IsIndex=false)]
        public virtual int ClearanceIndex
        {
            get
            {
                object obj = this["ClearanceIndex"];
                // A missing value reads as int.MinValue rather than zero, so callers can tell an
                // unset index from a real index of zero.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["ClearanceIndex"] = value;
            }
        }
        /// <summary>
        /// Property to store the GUID of the parent Elevator
        /// </summary>
        [PersistentProperty("ElevatorGUID", DbType.Guid, Nullable=true, IsIndex=false)]
        public virtual Guid ElevatorGUID
        {
            get
            {
                object obj = this["ElevatorGUID"];
                // An unset parent reads as the all-zero GUID rather than null, since Guid is a
                // value type; callers must compare against that value to detect "no parent".
                if (obj == null) return new Guid("00000000000000000000000000000000");
                return (Guid)obj;
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }
        /// <summary>
        /// Property to store the Object ID of the parent Elevator
        /// </summary>
        [PersistentProperty("ElevatorObjectID", DbType.Int32, Nullable=false, IsIndex=false)]
        public virtual int ElevatorObjectID
        {
            get
            {
                object obj = this["ElevatorObjectID"];
                // Although the column is declared non-nullable, an object that has not been saved
                // or loaded yet can still hold no value, which reads as int.MinValue.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }
        /// <summary>
        /// Property to store the Landing Matrix structure that will be sent to the LMUs
        /// </summary>
        [PersistentProperty("LandingMatrixValues", DbType.Binary, Nullable=true, IsIndex=false)]
        public virtual object LandingMatrixValues
        {
            get
            {
                object obj = this["LandingMatrixValues"];
                // The stored binary blob is passed through untouched; null means no matrix has
                // been stored, and no shape is checked here.
                if (obj == null) return null;
                return obj;
            }
            set
            {
                this["LandingMatrixValues"] = value;
            }
        }
        /// <summary>
        /// Property to store the home floor of this landing matrix
        /// </summary>
        [PersistentProperty("HomeFloor", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int HomeFloor
        {
            get
            {
                object obj = this["HomeFloor"];
                // The column is nullable, so an unset home floor reads as int.MinValue, which is
                // never a valid floor number.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["HomeFloor"] = value;
            }
        }
        /// <summary>
        /// Property to store the side of the floor that is the home floor.
        /// </summary>
        [PersistentProperty("HomeFloorSide", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=FloorSide.SIDE_NONE)]
        public virtual FloorSide HomeFloorSide
        {
            get
            {
                object obj = this["HomeFloorSide"];
                // This fallback matches the declared DefaultValue, so an unset side reads the same
                // whether or not the default was applied.
                if (obj == null) return FloorSide.SIDE_NONE;
                return (FloorSide)obj;
            }
            set
            {
                this["HomeFloorSide"] = value;
            }
        }
        /// <summary>
        /// Property to store the FolderID of the folder where this object resides
        /// </summary>
        [PersistentProperty("FolderID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int FolderID
        {
            get
            {
                object obj = this["FolderID"];
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        /// <summary>
        /// Property to store the template status of the landing matrix (defaults to non-template)
        /// </summary>
        [PersistentProperty("Template", DbType.Boolean, Nullable=true, IsIndex=false, DefaultValue=false)]
        public override bool Template
        {
            get
            {
                object obj = this["Template"];
                // Objects are non-templates unless the flag is explicitly stored as true.
                if (obj == null) return false;
                return (bool)obj;
            }
            set
            {
                this["Template"] = value;
            }
        }
        #endregion

        #region core properties 
        /// <summary>
        /// Property to store the globally unique identifier of this object
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, AutoGenerated = true, IsIndex = false)]
        public override Guid GUID
        {
            get
            {
                // The GUID is generated on save, so before the first save this reads as the
                // all-zero GUID.
                object obj = this["GUID"];
                if (obj == null) return new Guid("00000000000000000000000000000000");
                return (Guid)obj;
            }
            set
            {
                this["GUID"] = value;
            }
        }
        #endregion

        #region inherited properties 
        /// <summary>
        /// Property to store the serial id of the object
        /// </summary>
        public override int ObjectID
        {
            get
            {
                // Read-only here; the ID is assigned by the base class and cannot be set through
                // this type.
                return base.ObjectID;
            }
        }
        /// <summary>
        /// Property to store the name of the object
        /// </summary>
        public override string Name
        {
            get
            {
                object obj = this["Name"];
                // A missing name reads as an empty string, so callers need no null check.
                if (obj == null) return "";
                return (string)obj;
            }
            set
            {
                this["Name"] = value;
            }
        }
        /// <summary>
        /// Property to store the description of the object
        /// </summary>
        public override string Description
        {
            get
            {
                object obj = this["Description"];
                if (obj == null) return "";
                return (string)obj;
            }
            set
            {
                this["Description"] = value;
            }
        }
        #region partition property
        /// <summary>
        /// Passed straight through to the base class; this override adds no persistence attribute
        /// of its own.
        /// </summary>
        public override int PartitionID
        {
            get
            {
                return base.PartitionID;
            }
            set
            {
                base.PartitionID = value;
            }
        }
        #endregion
        #endregion
    }
}
