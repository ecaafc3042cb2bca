/*
 * Holds a default landing matrix in the same aggregate as its elevator, keeping its fields in the
 * object's own named property store. Each getter reads its entry and falls back to a fixed default
 * when the entry is missing, while GUID, ObjectID and PartitionID defer to the base class.
 */
using System;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// OTISESDefaultLandingMatrix class, derived from DefaultLandingMatrix. It's intended to be the
    /// 'default' file for the GroupMatrix tool, but live in the same Aggregate as the Elevator itself.
    /// </summary>
    public class OTISESDefaultLandingMatrix : DefaultLandingMatrix
    {
        /// <summary>Name of the matrix-values property (117 names it).</summary>
        public const string LandingMatrixValuesPropertyName = "LandingMatrixValues";

        #region Clearance Landing Matrix

        public override object LandingMatrixValues
        {
            get
            {
                // This literal key must match LandingMatrixValuesPropertyName. The getter hands
                // back whatever is stored, null included, without conversion.
                object p = this["LandingMatrixValues"];
                return ((p == null) ? null : p);
            }
            set { this["LandingMatrixValues"] = value; }
        }

        public override int FolderID
        {
            get
            {
                object p = this["FolderID"];
                // int.MinValue marks a matrix with no folder stored.
                return ((p == null) ? int.MinValue : (int)p);
            }
            set { this["FolderID"] = value; }
        }

        public override bool Template
        {
            get
            {
                object p = this["Template"];
                // A missing entry reads as false, so a matrix counts as a template only when true
                // was stored.
                return ((p == null) ? false : (bool)p);
            }
            set { this["Template"] = value; }
        }

        #endregion

        #region Must be included for all derivatives of CoreDevice and CoreEdgeDevice

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        public override int ObjectID
        {
            get { return base.ObjectID; }
        }

        public override string Name
        {
            get
            {
                object p = this["Name"];
                // A missing name or description reads as an empty string, never null.
                return ((p == null) ? "" : (string)p);
            }
            set { this["Name"] = value; }
        }

        public override string Description
        {
            get
            {
                object p = this["Description"];
                return ((p == null) ? "" : (string)p);
            }
            set { this["Description"] = value; }
        }

        public override int PartitionID
        {
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }

        #endregion
    }
}
