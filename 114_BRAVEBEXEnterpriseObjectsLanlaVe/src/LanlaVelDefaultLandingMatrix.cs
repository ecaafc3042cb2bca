/*
 * Holds a stored default landing matrix whose name, description, template flag and folder are read
 * and written through the base class's string indexer. A null from the indexer means the value was
 * never set and is mapped to a default: false, an empty string or int.MinValue. The matrix values
 * and GUID pass straight to the base class. The parent folder ID, parent type and partition key
 * are all worked out from FolderID and PartitionID. Delete and ValidateLMName both query other
 * stored objects through ClientServerConnection.Instance before they act, and each throws a
 * DataServiceException with a reason code when a match is found.
 */
using System;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using System.Resources;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Common.IxteRex;

namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
    /// <summary>
    /// This class is used to store the values of the default landing matrix
    /// </summary>
    [ClassDescription(typeof(LanlaVelDefaultLandingMatrix), "BelreRenElevatorSystemDefaultLandingMatrixDescription")]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition),      "PartitionKey",            "PartitionID", "ObjectID", "Name")]
    [UserSelectable(UserSelectableParams.NewOrDuplicate)]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESDefaultLandingMatrix")]
    public class LanlaVelDefaultLandingMatrix : BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESDefaultLandingMatrix, IHardwareObject
    {
        ///<summary>
        /// Trace switch for the default landing matrix
        ///</summary>
        private static TraceSwitch _tkLMTraceSwitchPanel = new TraceSwitch("BelreRenESDefaultLandingMatrix", "BelreRenESDefaultLandingMatrix Trace Switch");

        #region Instance Properties

        /// <summary>
        /// Gets or sets the landing matrix values
        /// </summary>
        [UserSelectable(UserSelectableParams.NonEditableInUpdateMode)]
        [ToolTipText(typeof(LanlaVelDefaultLandingMatrix), "TKDefaultLandingMatrixToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.UseGenericForCSV)]
        public override object LandingMatrixValues
        {
            // The override only changes the attributes for the user interface and the audit; reads
            // and writes still go to the base class's storage unchanged.
            get { return base.LandingMatrixValues; }
            set
            {
                base.LandingMatrixValues = value;
            }
        }

        /// <summary>
        /// Gets or sets the GUID of the LandingMatrix
        /// </summary>
        [UserSelectable(UserSelectableParams.NonEditableInUpdateMode)]
        [ToolTipText(typeof(LanlaVelDefaultLandingMatrix), "GUIDToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ShowInAuditDetailCollection | NoAuditDetailAttributeOptions.UseGenericForCSV)]
        public override System.Guid GUID
        {
            // GUID is likewise kept by the base class; only its attributes change here.
            get { return base.GUID; }
            set
            {
                base.GUID = value;
            }
        }



        /// <summary>
        /// Gets or sets if the LandingMatrix is used as a template
        /// </summary>
        [UserSelectable(UserSelectableParams.NonEditableInUpdateMode)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ShowInAuditDetailCollection | NoAuditDetailAttributeOptions.UseGenericForCSV)]
        public override bool Template
        {
            get
            {
                // A null entry means Template was never set, so it reads as false; a stored value
                // that is not a bool would make the cast throw InvalidCastException.
                object val = this["Template"];
                return val == null ? false : (bool)val;
            }

            set
            {
                this["Template"] = value;
            }
        }

        /// <summary>
        /// DefaultLanding Name
        /// </summary>
        [UserSelectable(UserSelectableParams.NewOrDuplicate)]
        [ToolTipText(typeof(LanlaVelDefaultLandingMatrix), "TKDefaultLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object val = this["Name"];
                // An unset name reads as an empty string, so ToString and the search in
                // ValidateLMName get "" rather than null.
                return val == null ? "" : (string)val;
            }

            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        [UserSelectable(UserSelectableParams.NewOrDuplicate)]
        [ToolTipText(typeof(LanlaVelDefaultLandingMatrix), "TKDefaultLandingMatrixDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object val = this["Description"];
                // Same rule as Name: an unset description reads as an empty string.
                return val == null ? "" : (string)val;
            }

            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the parent folder.
        /// </summary>
        [ToolTipText(typeof(LanlaVelDefaultLandingMatrix), "LanlaVelDefaultLandingMatrixFolderIDToolTipText")]
        [Configurable(ConfigurableParams.ShowEmptyFolders)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ShowInAuditDetailCollection | NoAuditDetailAttributeOptions.UseGenericForCSV)]
        [UserSelectable(UserSelectableParams.NonEditableInUpdateMode)]
        public override int FolderID
        {
            get
            {
                var val = this["FolderID"];
                // int.MinValue marks an unset folder; ParentObjectType treats it the same way as
                // -1, meaning no parent.
                return val == null ? int.MinValue : (int)val;
            }

            set
            {
                this["FolderID"] = value;
            }
        }
        #endregion

        #region IDataServiceObject Interface

        /// <summary>
        /// Copies the panel landing matrix
        /// </summary>
        /// <param name="newObject">The new object.</param>
        public override void CopyTo(IDataServiceObject newObject)
        {
            try
            {
                // Only Name, Description, LandingMatrixValues and the state images go to the
                // target; Template, FolderID, GUID and PartitionID are left as the target already
                // has them.
                LanlaVelDefaultLandingMatrix matrix = newObject as LanlaVelDefaultLandingMatrix;
                matrix.Name = this.Name;
                matrix.Description = this.Description;
                matrix.LandingMatrixValues = this.LandingMatrixValues;
                ObjectUtils.CopyStateImages(this, matrix);
            }
            catch (DataServiceException dsex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dsex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Validates the and change partition.
        /// </summary>
        /// <param name="currentOperator">Current operator.</param>
        /// <param name="oldPartitionID">Old partition ID.</param>
        /// <param name="newPartitionID">New partition ID.</param>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Initialize(true) runs before base.Container is enumerated. The loop then gives
            // newPartitionID to each child whose indexer returns a non-null PartitionID, and
            // leaves the others as they are.
            this.Initialize(true);
            //Enumerate through all Children and change their Partition IDs
            foreach (DataServiceObject item in base.Container)
            {
                //first check this item has the property
                if (item["PartitionID"] != null)
                {
                    // Only children that already carry a PartitionID value are overwritten; no
                    // entry is added to the others.
                    item["PartitionID"] = newPartitionID;
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent folder ID of this object.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ShowInAuditDetailCollection | NoAuditDetailAttributeOptions.UseGenericForCSV)]
        public int ParentObjectID
        {
            // This is an alias for FolderID, so it reads int.MinValue when no folder was ever set,
            // and writing it writes FolderID.
            get { return FolderID; }
            set { FolderID = value; }
        }

        /// <summary>
        /// Type of Parent Object.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ShowInAuditDetailCollection | NoAuditDetailAttributeOptions.UseGenericForCSV)]
        public Type ParentObjectType
        {
            // For example, FolderID 12 gives the HardwareFolder type, while -1 or int.MinValue
            // gives null.
            get
            {
                // A FolderID of -1, or an unset FolderID (int.MinValue), yields no parent type.
                if (FolderID != -1 && FolderID != int.MinValue)
                    return typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder);
                else
                    return null;
            }
            set
            {
            }
        }

        #region Overrides

        /// <summary>
        /// Performs a database delete of this item and all associated children.
        /// </summary>
        /// <exception cref="LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException">The matrix is still assigned to a kiosk or a schedule.</exception>
        protected override void Delete()
        {
            // The first guard looks for kiosks whose DefaultLandingMatrixID equals this ObjectID.
            // A null result or an empty collection counts as no reference.
            DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelKiosk), "DefaultLandingMatrixID = ?", this.ObjectID) as DataServiceCollection;
            if (collection != null && collection.Count > 0)
            {
                throw new DataServiceException("TK_DefaultLandingMatrixAssignedToKiosk", typeof(LanlaVelDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.AssociatedObjectExists
                };
            }
            // The second guard does the same for landing matrix schedule maps through
            // LandingMatrixID. It throws the same message key and reason code, so a caller cannot
            // tell the two cases apart from the exception.
            DataServiceCollection malMatrixSchedCollection = ClientServerConnection.Instance.FindCollection(typeof(BelreRenESLandingMatrixScheduleMap), "LandingMatrixID = ?", this.ObjectID) as DataServiceCollection;
            if (malMatrixSchedCollection != null && malMatrixSchedCollection.Count > 0)
            {
                throw new DataServiceException("TK_DefaultLandingMatrixAssignedToKiosk", typeof(LanlaVelDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.AssociatedObjectExists
                };
            }
            // The base delete is reached only when neither lookup finds a referencing object.
            base.Delete();
        }

        /// <summary>
        /// Validates the name of the default landing matrix
        /// </summary>
        public void ValidateLMName()
        {
            string Name = this.Name;
            // This is an exact match on the current name, and an unset name is searched as "". Any
            // hit throws UniquePropertyViolation; a null result or an empty collection returns
            // without a result.
            var collection = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelDefaultLandingMatrix), "Name = ?", Name) as IDataServiceCollection;
            if (collection != null && collection.Count > 0)
            {
                throw new DataServiceException("DefaultLandingNotUnique", typeof(LanlaVelDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.UniquePropertyViolation
                };
            }
        }

        /// <summary>
        /// Gets the partition that the object belongs to.
        /// </summary>
        /// <value>The partition key.</value>
        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(LanlaVelDefaultLandingMatrix), "LanlaVelDefaultLandingMatrixPartitionToolTipText")]
        [NoAuditDetail]
        [UserSelectable(UserSelectableParams.NewAndEdit)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // A PartitionID below 1 is reported as a key with value 0. For example,
                // PartitionID 5 gives a Partition key with value 5, and PartitionID -3 gives a key
                // with value 0.
                if (this.PartitionID < 1)
                {
                    return new ObjectKey(typeof(LanneDex.CrossFire.Common.Objects.Partition), 0);
                }
                return new ObjectKey(typeof(LanneDex.CrossFire.Common.Objects.Partition), this.PartitionID);
            }

            set
            {
                // A missing key, missing Values or a null first value falls back to PartitionID 1,
                // so the getter then returns a key with value 1 rather than 0.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    this.PartitionID = 1;
                }
                else
                {
                    // The first key value must be a boxed int, or the cast throws
                    // InvalidCastException. A key with value 0 is stored as 0 and reads back as 0,
                    // not as 1.
                    this.PartitionID = (int)value.Values[0];
                }
            }
        }
        /// <summary>
        /// Returns the <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // ToString gives the Name property, which is an empty string when no name was set.
            return this.Name;
        }
        #endregion
    }
}
