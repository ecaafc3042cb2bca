/*
 * Specializes ClearanceLandingMatrix as a set of column-backed properties. Each getter reads a
 * named value through the object's indexer and substitutes a fixed fallback when that value is
 * null, and each setter writes back under the same name. GUID, ObjectID and PartitionID defer to
 * the base. The class declares no methods, so saving, validation and deletion behave as in the
 * base type. The elevator's Delete queries clearance matrices through an ElevatorGUID column, the
 * same name this class stores the elevator GUID under.
 */
using System;
using System.Runtime.InteropServices;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// Landing Matrix object
    /// </summary>
    [LookUpID(typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(ElevatorObjects.Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class BelreRenESClearanceLandingMatrix : ClearanceLandingMatrix
    {
        #region Standard Properties
        /// <summary>
        /// Gets or sets the clearance index.
        /// </summary>
        public override int ClearanceIndex
        {
            get
            {
                object retval = this["ClearanceIndex"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                // Int32.MinValue marks a clearance index that has not been set, so an unset index
                // can be told apart from a stored 0.
                return Int32.MinValue;
            }
            set
            {
                this["ClearanceIndex"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the elevator GUID.
        /// </summary>
        public override Guid ElevatorGUID
        {
            get
            {
                object retval = this["ElevatorGUID"];
                if (retval != null)
                {
                    return ((Guid)retval);
                }
                return new Guid("00000000000000000000000000000000");
            }
            set
            {
                // The value written here is stored under ElevatorGUID, the column named by the
                // "ElevatorGUID = ?" filter in the elevator's Delete.
                this["ElevatorGUID"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the elevator ObjectID.
        /// </summary>
        public override int ElevatorObjectID
        {
            get
            {
                object retval = this["ElevatorObjectID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                // Holds the elevator's integer ID next to its GUID. The two are set independently,
                // and nothing in this class keeps them in step.
                return Int32.MinValue;
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }

        public override object LandingMatrixValues
        {
            get
            {
                // Both branches return the indexer's value as it is, so an unset matrix reads as
                // null. The getter imposes no type on the stored contents, and callers cast it
                // themselves.
                object retval = this["LandingMatrixValues"];
                if (retval != null)
                {
                    return retval;
                }
                else
                    return null;
            }
            set
            {
                this["LandingMatrixValues"] = value;
            }
        }

        /// <summary>
        /// FolderID value for saving to the database.
        /// </summary>
        public override int FolderID
        {
            get
            {
                object retval = this["FolderID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                // An unset folder reads as Int32.MinValue, the same marker the ID properties of
                // the elevator use.
                return Int32.MinValue;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// True for Template.
        /// </summary>
        public override bool Template
        {
            get
            {
                object retval = this["Template"];
                if (retval != null)
                {
                    return ((bool)retval);
                }
                // A matrix with no stored Template flag reads as false.
                return false;
            }
            set
            {
                this["Template"] = value;
            }
        }

        /// <summary>
        /// GUID
        /// </summary>
        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// ObjectID
        /// </summary>
        public override int ObjectID { get { return base.ObjectID; } }

        /// <summary>
        /// Get/Set the Name property
        /// </summary>
        public override string Name
        {
            get
            {
                object retval = this["Name"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["Name"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the Description property
        /// </summary>
        public override string Description
        {
            get
            {
                object retval = this["Description"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["Description"] = value;
            }
        }
        /// <summary>
        ///  Partition.
        /// </summary>
        /// <value>The partition ID.</value>
        public override int PartitionID
        {
            get
            {
                // Defers to the base, whereas the floor's PartitionID reads its own column with an
                // Int32.MinValue fallback.
                return base.PartitionID;
            }
            set
            {
                base.PartitionID = value;
            }
        }
        /// <summary>
        /// HomeFloor value for saving to the database.
        /// </summary>
        public override int HomeFloor
        {
            get
            {
                object retval = this["HomeFloor"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                else
                {
                    // An unset home floor reads as 0 rather than Int32.MinValue, so it cannot be
                    // told apart from a home floor stored as 0.
                    return 0;
                }
            }
            set
            {
                this["HomeFloor"] = value;
            }
        }
        /// <summary>
        /// HomeFloorSide value for saving to the database.
        /// </summary>
        public override FloorSide HomeFloorSide
        {
            get
            {
                object retval = this["HomeFloorSide"];
                if (retval != null)
                {
                    // Unboxing to FloorSide succeeds when the boxed value is a FloorSide or its
                    // underlying integer type; any other type throws InvalidCastException.
                    return ((FloorSide)retval);
                }
                else
                {
                    return FloorSide.NoSide;
                }
            }
            set
            {
                this["HomeFloorSide"] = value;
            }
        }
        #endregion
    }
}
