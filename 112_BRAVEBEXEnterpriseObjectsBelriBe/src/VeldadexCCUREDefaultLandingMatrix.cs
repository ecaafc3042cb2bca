/*
 * Represents a default landing matrix stored as a data-service object. Its properties live in the
 * indexer-backed property bag, and each has a fallback for when a value was never set. Two
 * validation methods are called from outside before saving: one checks the operator's privilege on
 * the target partition, the other checks that the name is unique. The IHardwareObject members
 * report the containing folder, which comes from FolderID. Delete runs six reference lookups in a
 * fixed order, and only when none of them finds a reference does it hand off to the base delete.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    [UserSelectable]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDefaultLandingMatrix")]
    [ClassDescription(typeof(VeldadexCCUREDefaultLandingMatrix), "VeldadexElevatorSystemDefaultLandingMatrixDescription")]
    public class VeldadexCCUREDefaultLandingMatrix : VeldadexESDefaultLandingMatrix, IHardwareObject,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {

        #region Private vars

        /// <summary>
        /// The switch is static, so it is created once per type and shared by every instance. It is
        /// named after the base class rather than this one, so any trace configuration keyed to
        /// that name controls it.
        /// </summary>
        private static TraceSwitch _veldadexLMTraceSwitchPanel = new TraceSwitch("VeldadexESDefaultLandingMatrix",
                                                                             "VeldadexESDefaultLandingMatrix Trace Switch");

        #endregion

        #region Overrides

        [UserSelectable(UserSelectableParams.IgnoredInNewObjectMode)]
        [ToolTipText(typeof (VeldadexCCUREDefaultLandingMatrix), "VeldadexDefaultLandingMatrixToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.",
            QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ExcludeFromGeneralChangeTracking)]
        public override object LandingMatrixValues
        {
            // Storage stays in the base class. The override only adds the UI, tooltip and audit
            // attributes shown above it.
            get { return base.LandingMatrixValues; }
            set { base.LandingMatrixValues = value; }
        }


        /// <summary>
        /// Returns the unique identifier for this
        /// </summary>
        [UserSelectable(UserSelectableParams.IgnoredInNewObjectMode)]
        [ToolTipText(typeof (VeldadexCCUREDefaultLandingMatrix), "GUIDToolTipText")]
        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// Describes if this landing matrix is used as a template
        /// </summary>
        [UserSelectable(UserSelectableParams.IgnoredInNewObjectMode)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Template
        {
            get
            {
                // A missing bag entry reads as false, so a new matrix is not a template until the
                // flag is set. The unboxing cast requires that the stored value is a bool.
                object obj = this["Template"];
                return (obj != null) && (bool)obj;
            }
            set { this["Template"] = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        [UserSelectable]
        [ToolTipText(typeof (VeldadexCCUREDefaultLandingMatrix), "VeldadexDefaultLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // A missing entry reads as an empty string rather than null. ToString relies on
                // this, so an unnamed matrix displays as "".
                object obj = this["Name"];
                return obj != null ? (string)obj : "";
            }
            set { this["Name"] = value; }
        }

        /// <summary>
        /// Decription of this landing matrix
        /// </summary>
        [UserSelectable]
        [ToolTipText(typeof (VeldadexCCUREDefaultLandingMatrix), "VeldadexDefaultLandingMatrixDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object obj = this["Description"];
                return obj != null ? (string)obj : "";
            }
            set { this["Description"] = value; }
        }

        [UserSelectable(UserSelectableParams.IgnoredInNewObjectMode)]
        [Configurable(ConfigurableParams.Hidden)]
        [ToolTipText(typeof (VeldadexCCUREDefaultLandingMatrix), "VeldadexCCUREDefaultLandingMatrixFolderIDToolTipText")]
        public override int FolderID
        {
            get
            {
                object obj = this["FolderID"];
                // The int.MinValue sentinel marks an unset folder. ParentObjectType treats it the
                // same as -1.
                return obj != null ? (int)obj : int.MinValue;
            }
            set { this["FolderID"] = value; }
        }

        public override void CopyTo(IDataServiceObject newObject)
        {
            try
            {
                // Only Name, Description, LandingMatrixValues and the state images are copied
                // here. GUID, FolderID, PartitionID and Template are left as they are on the
                // target.
                VeldadexCCUREDefaultLandingMatrix newLM = newObject as VeldadexCCUREDefaultLandingMatrix;
                // I want the name of the copy * not * to be "copy of this_landing-matrix"
                // because that way we can never find the copy - ie. same name checks will 
                // fail.
                newLM.Name = Name;
                newLM.Description = Description;
                newLM.LandingMatrixValues = LandingMatrixValues;

                // State images are copied after the field values, using the shared utility that
                // takes the source and the target.
                ObjectUtils.CopyStateImages(this, newLM);
            }
            catch (DataServiceException ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        public void ValidateChangePartition(IDataServiceObject currentOperator, int oldPartitionId, int newPartitionId)
        {
            // When the operator is null, the privilege check is skipped entirely and the method
            // returns without throwing.
            if (currentOperator != null)
            {
                // The check asks whether the operator may run the edit executor on this class type
                // within the new partition. A false result blocks the partition change.
                bool canDoType =
                    (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",
                                                            typeof (VeldadexCCUREDefaultLandingMatrix).ToString(), newPartitionId);

                // The class name goes into the message parameters so that the localized
                // NoPrivToChangeToPartition text can name the object type.
                object[] parameters = new object[]
                {
                    ClassType.Name
                };

                if (!canDoType)
                {
                    // ValidationFailed marks this as a rule violation rather than a data-layer
                    // failure, and callers can branch on that reason code.
                    DataServiceException noPriv = new DataServiceException("NoPrivToChangeToPartition", ClassType,
                                                                           parameters)
                    {
                        ReasonCode = DataServiceLayerExceptionCode.ValidationFailed
                    };
                    throw noPriv;
                }
            }
        }

        public void ValidateLMName()
        {
            string currentName = Name;
            object[] values = new object[]{currentName};
            // The query matches the name exactly against every stored matrix of this type. For
            // example, if one matrix named "Lobby" already exists, Count is 1 and
            // DefaultLandingNotUnique is raised. A null or non-collection result counts as no
            // match.
            IDataServiceCollection objects = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDefaultLandingMatrix), "Name = ?", values) as IDataServiceCollection;
            if (objects != null && objects.Count > 0)
            {
                throw new DataServiceException("DefaultLandingNotUnique", typeof(VeldadexCCUREDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.ValidationFailed
                };
            }
        }

        #endregion

        #region IHardwareObject Members

        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // ParentObjectID is an alias for FolderID, and both are cached under the FolderID key,
            // so a read through either one sees the same value.
            get { return FolderID; }
            set { FolderID = value; }
        }

        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            // -1 and an unset FolderID (read as int.MinValue) are treated as "no folder"; any
            // other value reports HardwareFolder as the parent type.
            get { return FolderID != -1 && FolderID != int.MinValue ? typeof(HardwareFolder) : null; }
            // Assignments are ignored because the parent type is always derived from FolderID. To
            // change the parent, set FolderID or ParentObjectID.
            set { }
        }
  
        #endregion

        #region CF 4.60 Changes

        [PropertyCacheEnabled("PartitionID")]
        [UserSelectable(UserSelectableParams.IgnoredInEditable)]
        [ToolTipText(typeof(VeldadexCCUREDefaultLandingMatrix), "ReceiverPartitionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            // Any PartitionID below 1, such as 0 or -3, yields a key with value 0. A valid ID such
            // as 5 yields the Partition key 5.
            get { return PartitionID < 1 ? new ObjectKey(typeof(Partition), 0) : new ObjectKey(typeof(Partition), PartitionID); }
            set
            {
                // A null key, null Values or a null first value sets PartitionID to 1. Setting
                // null and reading back therefore gives key 1, not 0. The cast requires the first
                // key value to be a boxed int.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    PartitionID = 1;
                }
                else
                {
                    PartitionID = (int)value.Values[0];
                }
            }
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            // This returns an empty string for an unnamed matrix, because the Name getter never
            // returns null.
            return Name;
        }

        #endregion

        #region Delete

        protected override void Delete()
        {
            // Each lookup finds objects that still point to this matrix's ObjectID. The first
            // lookup that finds a reference throws DependencyError, and the later checks and
            // base.Delete are not reached.
            DataServiceCollection dopClearanceCollection =
                ClientServerConnection.Instance.FindCollection(typeof(DOPClearanceLandingMatrixMap), "LandingMatrixID = ?", ObjectID) as DataServiceCollection;

            if (dopClearanceCollection != null && dopClearanceCollection.Count > 0)
            {
                DataServiceException ex = new DataServiceException("Veldadex_DefaultLandingMatrixAssignedToDOPClearance", typeof(VeldadexCCUREDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.DependencyError
                };
                throw ex;
            }

            // Kiosk references are checked through two columns, ConnectedLandingMatrixID and
            // DisconnectedLandingMatrixID. Both use the same message key.
            DataServiceCollection kioskMatrixCollection =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), "ConnectedLandingMatrixID = ?", ObjectID) as DataServiceCollection;

            if (kioskMatrixCollection != null && kioskMatrixCollection.Count > 0)
            {
                DataServiceException ex = new DataServiceException("Veldadex_DefaultLandingMatrixAssignedToKiosk", typeof(VeldadexCCUREDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.DependencyError
                };
                throw ex;
            }

            DataServiceCollection kioskMatrixCollection1 =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix), "DisconnectedLandingMatrixID = ?", ObjectID) as DataServiceCollection;

            if (kioskMatrixCollection1 != null && kioskMatrixCollection1.Count > 0)
            {
                DataServiceException ex = new DataServiceException("Veldadex_DefaultLandingMatrixAssignedToKiosk", typeof(VeldadexCCUREDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.DependencyError
                };
                throw ex;
            }

            // Schedule maps that reference this matrix also block deletion.
            DataServiceCollection scheduleCollection =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexESLandingMatrixScheduleMap), "LandingMatrixID = ?", ObjectID) as DataServiceCollection;

            if (scheduleCollection != null && scheduleCollection.Count > 0)
            {
                DataServiceException ex = new DataServiceException("Veldadex_DefaultLandingMatrixAssignedToKiosk", typeof(VeldadexCCUREDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.DependencyError
                };
                throw ex;
            }
            // COP references are checked through two columns as well, DefaultLandingMatrixID and
            // DefaultDisconnectedLandingMatrixID, with one shared message key.
            DataServiceCollection copCollection =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "DefaultLandingMatrixID = ?", ObjectID) as DataServiceCollection;

            if (copCollection != null && copCollection.Count > 0)
            {
                DataServiceException ex = new DataServiceException("Veldadex_DefaultLandingMatrixAssignedToCOP", typeof(VeldadexCCUREDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.DependencyError
                };
                throw ex;
            }

            DataServiceCollection copDisCollection =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "DefaultDisconnectedLandingMatrixID = ?", ObjectID) as DataServiceCollection;

            if (copDisCollection != null && copDisCollection.Count > 0)
            {
                DataServiceException ex = new DataServiceException("Veldadex_DefaultLandingMatrixAssignedToCOP", typeof(VeldadexCCUREDefaultLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.DependencyError
                };
                throw ex;
            }


            // The row is removed only when all six lookups returned null or an empty collection. A
            // null result from the "as" cast counts as no reference.
            base.Delete();
        }

    #endregion
    }
}
