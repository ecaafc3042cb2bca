/*
 * Represents a Veldadex global landing matrix. Its matrix values, folder, template flag, name and
 * description are kept in the object's string-keyed indexer, while GUID, ObjectID and PartitionID
 * defer to the base GlobalLandingMatrix. A missing entry reads as null, int.MinValue, false or an
 * empty string, depending on the property.
 */
#region USINGS

using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
#endregion

using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;
namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
    /// <summary>
    /// The attribute ties FolderID to the ObjectID and GUID of a HardwareFolder, the alias declared
    /// just above the namespace, and marks the link as not importable.
    /// </summary>
    [LookUpID(typeof(HardwareFolder), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
    public class VeldadexEsGlobalLandingMatrix : GlobalLandingMatrix
    {
        #region Properties
        public override Object LandingMatrixValues
        {
            get
            {
                // The stored object is returned without a cast, so whatever was put in through the
                // setter comes back unchanged. An absent entry reads as null.
                var value = this["LandingMatrixValues"];

                if (value == null)
                    return null;
                else
                    return value;
            }
            set
            {
                this["LandingMatrixValues"] = value;
            }
        }
        public override int FolderID
        {
            get
            {
                var value = this["FolderID"];

                // int.MinValue marks an unset folder.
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
        public override bool Template
        {
            get
            {
                var value = this["Template"];

                if (value == null)
                    return false;
                else
                    return (bool)value;
            }
            set
            {
                this["Template"] = value;
            }
        }

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        public override int ObjectID
        {
            // Only a getter is overridden, so ObjectID cannot be set through this type.
            get { return base.ObjectID; }
        }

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

        /// <summary>
        /// Unlike the other scalar properties here, PartitionID is not read from the indexer; it
        /// passes straight through to the base class.
        /// </summary>
        public override int PartitionID
        {
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }

        #endregion

    }
}
