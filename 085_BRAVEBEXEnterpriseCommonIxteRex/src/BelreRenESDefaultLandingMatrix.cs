/*
 * Exposes a default landing matrix's values, folder, template flag, name and description as typed
 * properties over the base object's named value slots, returning a fixed default when a slot is
 * unset. GUID, ObjectID and PartitionID only pass through to the base class. The LookUpID
 * attribute pairs FolderID with HardwareFolder objects by their ObjectID and GUID.
 */
using System;
using System.ComponentModel;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.LogMessageFormats;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    [LookUpID(typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
    public class BelreRenESDefaultLandingMatrix : BRAVEBEX.Enterprise.Common.ElevatorObjects.DefaultLandingMatrix
    {
        #region Public Properties
        /// <summary>
        /// Returns whatever object is stored, or null when unset; the value is untyped, so callers
        /// must cast it to the shape they expect.
        /// </summary>
        public override object LandingMatrixValues
        {
            get
            {
                object objectValue = this["LandingMatrixValues"];
                if (objectValue == null)
                    return null;

                return objectValue;
            }
            set
            {
                this["LandingMatrixValues"] = value;
            }
        }

        /// <summary>
        /// An unset folder reads as int.MinValue rather than 0; for example, a matrix created
        /// without a folder reports int.MinValue until FolderID is assigned, so callers must test
        /// against int.MinValue.
        /// </summary>
        public override int FolderID
        {
            get
            {
                object objectValue = this["FolderID"];
                if (objectValue == null)
                    return int.MinValue;

                return (int)objectValue;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// Template reads false both when unset and when false was stored, so the two cases cannot
        /// be told apart through this property.
        /// </summary>
        public override bool Template
        {
            get
            {
                object objectValue = this["Template"];
                if (objectValue == null)
                    return false;

                return (bool)objectValue;
            }
            set
            {
                this["Template"] = value;
            }
        }

        public override System.Guid GUID
        {
            set
            {
                base.GUID = value;
            }
            get
            {
                return base.GUID;
            }
        }

        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Name and Description never return null: an unset slot yields string.Empty, while a
        /// stored value that is not a string makes the cast throw InvalidCastException.
        /// </summary>
        public override string Name
        {
            get
            {
                object objectValue = this["Name"];
                if (objectValue == null)
                    return string.Empty;

                return (string)objectValue;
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
                object objectValue = this["Description"];
                if (objectValue == null)
                    return string.Empty;

                return (string)objectValue;
            }
            set
            {
                this["Description"] = value;
            }
        }

        public override int PartitionID
        {
            set
            {
                base.PartitionID = value;
            }
            get
            {
                return base.PartitionID;
            }
        }
        #endregion
    }
}
