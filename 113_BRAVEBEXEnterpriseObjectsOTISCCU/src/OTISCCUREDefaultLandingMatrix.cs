/*
 * Represents a landing matrix for the OTIS elevator integration that is stored as a data service
 * object, filed under a hardware folder and scoped to a partition. Most properties read and write
 * the object's indexed property store and return a default when a key holds null. Validate works
 * by object state: on add it checks that the name is unique and picks a folder if none is set. On
 * update it rechecks the name only if it changed apart from case, and on a folder move it compares
 * the two folders' partitions, checks the operator's edit right and then sets PartitionID. Delete
 * refuses while clearance maps, connected or disconnected matrices, or schedule maps still point
 * at this matrix, and only then calls the base delete.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using System.Linq.Expressions;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    /// <summary>
    ///     Default landing matrix object implementation.
    /// </summary>
    [UserSelectable]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDefaultLandingMatrix")]
    [ClassDescription(typeof(OTISCCUREDefaultLandingMatrix), "OTISElevatorSystemDefaultLandingMatrixDescription")]
    public class OTISCCUREDefaultLandingMatrix : OTISESDefaultLandingMatrix, IHardwareObject
    {
         /// <summary>
         /// This static switch is shared by every instance and is used only on Validate's
         /// general-exception path. It is named after the base class, so trace configuration keyed
         /// to that name controls its level.
         /// </summary>
         private static TraceSwitch _OTISLMTraceSwitchPanel = new TraceSwitch("OTISESDefaultLandingMatrix",
                                                                            "OTISESDefaultLandingMatrix Trace Switch");

        #region Public override methods
        /// <summary>
        ///     This overridden property is a collection of floor number and gate number.
        /// </summary>
        [UserSelectable(UserSelectableParams.ShowInEditPanel)]
        [ToolTipText(typeof(OTISCCUREDefaultLandingMatrix), "OTISDefaultLandingMatrixToolTipText")]
        [UserInterfaceProperty(ControlType = @"LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DoNotFormatAuditTrail)]
        public override object LandingMatrixValues
        {
            get
            {
                // The getter and setter only forward to the base member, so the value is stored
                // there; this override adds only the attributes above.
                return base.LandingMatrixValues;
            }
            set
            {
                base.LandingMatrixValues = value;
            }
        }

        /// <summary>
        ///     Property to get or set Guid.
        /// </summary>
        [UserSelectable(UserSelectableParams.ShowInEditPanel)]
        [ToolTipText(typeof(OTISCCUREDefaultLandingMatrix), "GUIDToolTipText")]
        public override Guid GUID
        {
            get
            {
                // This only forwards to the base GUID; no value is produced or checked here.
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }

        /// <summary>
        ///     This property indicates whether the landing matrix is a Template.
        /// </summary>
        [UserSelectable(UserSelectableParams.ShowInEditPanel)]
        [UserInterfaceProperty(ControlType = @"LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Template
        {
            get
            {
                // This reads from the object's indexed property store. A key that was never set
                // gives null, which is reported as false rather than failing on the cast.
                object obj = this["Template"];

                return (obj == null) ? false : (bool)obj;
            }
            set
            {
                // This writes to the same "Template" key that the getter reads.
                this["Template"] = value;
            }
        }

        /// <summary>
        ///     This property gets or sets the name of the landing matrix.
        /// </summary>
        [UserSelectable]
        [ToolTipText(typeof(OTISCCUREDefaultLandingMatrix), "OTISDefaultLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(ControlType = @"LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object obj = this["Name"];

                // An unset name comes back as an empty string, so ValidateLMName searches for ""
                // and ToString shows "" rather than null.
                return (obj == null) ? "" : (string)obj;
            }
            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        ///     This property indicates the description of the landing matrix.
        /// </summary>
        [UserSelectable]
        [ToolTipText(typeof(OTISCCUREDefaultLandingMatrix), "OTISDefaultLandingMatrixDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = @"LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object obj = this["Description"];

                // As with Name, a missing value is returned as an empty string.
                return (obj == null) ? "" : (string)obj;
            }
            set
            {
                this["Description"] = value;
            }
        }

         /// <summary>
        ///     Sets the folder id of the Hardware Folder.
        /// </summary>
        [ConfigurableAttribute]
        [UserSelectable(UserSelectableParams.ShowInEditPanel)]
        [ToolTipText(typeof(OTISCCUREDefaultLandingMatrix), "OTISCCUREDefaultLandingMatrixFolderIDToolTipText")]
        public override int FolderID
        {
            get
            {
                object obj = this["FolderID"];

                // int.MinValue stands for no folder. Validate treats any value at or below zero as
                // unset, and ParentObjectType reports no parent for int.MinValue and -1.
                return (obj == null) ? int.MinValue : (int)obj;
            }
            set
            {

                // ParentObjectID also writes through this setter, so both names share the one
                // "FolderID" slot.
                this["FolderID"] = value;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        ///     This method copies the contents of this instance of OTISCCUREDefaultLandingMatrix Object
        ///     to the input parameter.
        /// </summary>
        /// <param name="newObject">
        ///     An OTISCCUREDefaultLandingMatrix Object.
        /// </param>
        public override void CopyTo(IDataServiceObject newObject)
        {
            try
            {
                // Only Name, Description, LandingMatrixValues and state images are carried over;
                // Template, FolderID, PartitionID and GUID are not set on the target by this
                // method.
                OTISCCUREDefaultLandingMatrix target = newObject as OTISCCUREDefaultLandingMatrix;
                target.Name = Name;
                target.Description = Description;
                target.LandingMatrixValues = LandingMatrixValues;

                ObjectUtils.CopyStateImages(this, target);
            }
            catch (DataServiceException exception)
            {
                // A DataServiceException raised while copying is caught here and not rethrown, so
                // CopyTo returns normally and the target may be only partly filled.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}",
                    exception.Message);
            }
        }
        #endregion

        #region Protected override methods
        /// <summary>
        ///     This method is used to validate the landing matrix Object. In case of violation of
        ///     business rules, Data Service Exception is thrown by this method.
        /// </summary>
        /// <param name="currentOperator">
        ///     Current Operator Object.
        /// </param>
        /// <remark>
        ///     The method can throw Data Service Exception.
        /// </remark>
        protected override void Validate(IDataServiceObject currentOperator)
        {            
            try
            {
                // Only the Add and Update states are checked; any other state passes through this
                // method with no validation.
                if (State == ObjectState.Add)
                {
                    // Clearance LandingMatrix NAME validation ** Starts HERE **
                    ValidateLMName();
                    // Clearance LandingMatrix NAME validation ** Ends HERE **

                    // if FolderID is not set
                    // assign the first HardwareFolder in the collection
                    if (FolderID <= 0)
                    {
                        // When no folder is set (FolderID at or below zero, including the
                        // int.MinValue default), an unfiltered search is made for hardware
                        // folders. The first one returned becomes the parent, and if none is found
                        // FolderID stays unset.
                        IDataServiceCollection hardwareFolderCollection =
                            ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), null, null) as
                            IDataServiceCollection;
                        if (hardwareFolderCollection != null && hardwareFolderCollection.Count > 0)
                        {
                            FolderID = (hardwareFolderCollection[0] as HardwareFolder).ObjectID;
                        }
                    }
                }
                else if (State == ObjectState.Update)
                {
                     // Clearance LandingMatrix NAME validation ** Starts HERE **
                    if (ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                        // The name is revalidated only when a change to it has been recorded, so
                        // an update that leaves Name alone skips the uniqueness query.
                        PropertyChangedEventArgs nameArgs = ChangedPropertyDictionary["Name"];
                        // OldValue and NewValue are turned into text before they are compared, with
                        // null read as an empty string.
                        string oldName = Convert.ToString(nameArgs.OldValue, CultureInfo.InvariantCulture);
                        string newName = Convert.ToString(nameArgs.NewValue, CultureInfo.InvariantCulture);

                        // Both sides are upper-cased before they are compared. Renaming "Lobby" to
                        // "LOBBY" skips ValidateLMName, while "Lobby" to "Lobby2" runs it. ToUpper
                        // follows the current culture's casing rules.
                        if (oldName.ToUpper() != newName.ToUpper())
                        {
                            ValidateLMName();
                        }
                    }
                    // Clearance LandingMatrix NAME validation ** Ends HERE **

                    if (ChangedPropertyDictionary.ContainsKey("FolderID"))
                    {
                        // The old folder id comes from the change record. A value that is not a
                        // boxed int, such as null, becomes int.MinValue, which is then passed to
                        // the folder lookup below.
                        int oldFolderId = (ChangedPropertyDictionary["FolderID"].OldValue as int?) ?? int.MinValue;
                        int oldPartitionId = 0;
                        int newPartitionId = 0;

                        IDataServiceObject oldOperatorFolder =
                            (IDataServiceObject)ClientServerConnection.Instance.FindObject(
                                typeof(HardwareFolder), "ObjectID = ?", new object[] { oldFolderId }, false);

                        // If the folder the object is leaving cannot be found, validation stops
                        // with HardwareFolderNotFound before the new folder is looked up.
                        if (oldOperatorFolder == null)
                        {
                            throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder))
                            {
                                ReasonCode = DataServiceLayerExceptionCode.UnspecifiedError
                            };
                        }
                        else
                        {
                            oldPartitionId = (oldOperatorFolder as HardwareFolder).PartitionID;
                        }

                        // The new folder is found by the current FolderID, which already holds the
                        // changed value.
                        IDataServiceObject newOperatorFolder =
                            (IDataServiceObject)ClientServerConnection.Instance.FindObject(
                                typeof(HardwareFolder), "ObjectID = ?", new object[] { FolderID }, false);

                        if (newOperatorFolder == null)
                        {
                            throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder))
                            {
                                ReasonCode = DataServiceLayerExceptionCode.UnspecifiedError
                            };
                        }
                        else
                        {
                            newPartitionId = (newOperatorFolder as HardwareFolder).PartitionID;
                        }

                        // The partition check runs only when the move crosses partitions. For
                        // example, moving from a folder in partition 2 to a folder in partition 3
                        // checks the operator's edit right in partition 3 and then sets
                        // PartitionID to 3. A move between two folders in the same partition
                        // leaves PartitionID as it was.
                        if (oldPartitionId != newPartitionId)
                        {
                            ValidateChangePartition(currentOperator, oldPartitionId, newPartitionId);
                            // PartitionID is assigned only after ValidateChangePartition returns
                            // without throwing, so a refused move leaves the stored partition
                            // unchanged.
                            PartitionID = newPartitionId;
                        }
                    }
                }
            }
            catch (DataServiceException exception)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exception.Message);
                // A bare throw rethrows the same exception with its original stack and reason
                // code.
                throw;
            }
            catch (Exception exception)
            {
                string generalExceptions = string.Format(CultureInfo.InvariantCulture,
                    "Exception Details: {0}", exception.Message);
                // Any other exception writes a verbose trace line, if the switch level allows it,
                // and is then rethrown unchanged.
                Utilities.XFFormattedTrace(_OTISLMTraceSwitchPanel,
                   TraceLevel.Verbose, "In OTISESDefaultLandingMatrix.Validate().");
                throw;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This methods validates ChangePartition.
        /// </summary>
        /// <param name="currentOperator">Current Operator Object</param>
        /// <param name="oldPartitionId">Old Partition Id</param>
        /// <param name="newPartitionId">New Partition Id</param>
        public void ValidateChangePartition(IDataServiceObject currentOperator, int oldPartitionId, int newPartitionId)
        {
            // With a null operator the privilege check is skipped entirely and the partition
            // change is accepted.
            if (currentOperator != null)
            {
                // This asks the operator whether it may run the edit executor for this class's
                // type in the target partition, given by newPartitionId.
                bool currentOperatorCanEditPart = ((Operator)currentOperator).CanDoType(
                    "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(OTISCCUREDefaultLandingMatrix).ToString(), newPartitionId);

                if (!currentOperatorCanEditPart)
                {
                    // The class name is passed as the message argument. The exception's reason
                    // code is set before it is thrown to Validate.
                    DataServiceException dse = new DataServiceException("NoPrivToChangeToPartition",
                            ClassType, new object[] { this.ClassType.Name });
                    dse.ReasonCode = DataServiceLayerExceptionCode.UnspecifiedError;
                    throw dse;
                }
            }
        }

        /// <summary>
        /// Validates LMName.
        /// </summary>
        public void ValidateLMName()
        {
            // The current Name (empty string when unset) is the single parameter for the "Name =
            // ?" filter.
            string sclName = Name;
            object[] args =
                    new object[]
                    {
                         sclName
                    };
            const string CONST_SCL_NAME_WHERE_CLAUSE = "Name = ?";
            // Any match throws, because the search does not leave out this object's own ObjectID.
            // For that reason Validate calls this only on add, or on update when the name has
            // changed apart from case.
            IDataServiceCollection iDataServiceCollection_DefaultLandingMatrix = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREDefaultLandingMatrix), CONST_SCL_NAME_WHERE_CLAUSE, args) as IDataServiceCollection;

            // A null or empty result means no stored landing matrix has this name, and the method
            // returns without error.
            if (iDataServiceCollection_DefaultLandingMatrix != null &&
                iDataServiceCollection_DefaultLandingMatrix.Count > 0)
            {
                throw
                    new DataServiceException("DefaultLandingNotUnique", typeof(OTISCCUREDefaultLandingMatrix))
                    {
                        ReasonCode = DataServiceLayerExceptionCode.UnspecifiedError
                    };
            }
        }
        #endregion

        #region Public Override Property

        #region Parent Hardware Folder Property
       /// <summary>
        ///     Sets the HardwareFolder to which this object belongs
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            get
            {
                // This is another name for FolderID; the PropertyCacheEnabled("FolderID")
                // attribute links its cached value to that same property.
                return FolderID;
            }

            set
            {
                FolderID = value;
            }
        }

        /// <summary>
        ///     Sets the HardwareFolder Type to which this object belongs
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // The parent type is HardwareFolder for every FolderID except -1 and int.MinValue.
                return (FolderID != -1 && FolderID != int.MinValue) ?
                typeof(HardwareFolder) : null;
            }
            // The value given is ignored, so the parent type is always worked out from FolderID in
            // the getter.
            set
            {
            }
        }
        #endregion

        #region ToString
        /// <summary>
        ///     Overrides the ToString method.
        /// </summary>
        /// <returns>
        ///     The name of the OTISCCUREDefaultLandingMatrix Object.
        /// </returns>
        public override string ToString()
        {
            // This returns the Name getter's result, which is an empty string rather than null
            // when no name is set.
            return Name;
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        ///     A default constructor which creates an OTISCCUREDefaultLandingMatrix Object with
        ///     default values.
        /// </summary>
        public OTISCCUREDefaultLandingMatrix()
        {
        }
        #endregion

        #region Delete
        /// <summary>
        /// Four reference searches, each keyed by this ObjectID, run in order. The first one that
        /// finds rows throws ReferentialIntegrityViolation, so nothing is deleted while any
        /// reference remains.
        /// </summary>
        protected override void Delete()
        {
            //Check for matrix assigned to clearance
            DataServiceCollection clrLandingMatrixMapCollection = ClientServerConnection.Instance.FindCollection(
              typeof(BRAVEBEX.Enterprise.Common.ElevatorObjects.ClearanceLandingMatrixMap), "LandingMatrixID = ?", new object[] { ObjectID }) as
              DataServiceCollection;
            // A clearance landing matrix map pointing at this matrix blocks the delete.
            if (clrLandingMatrixMapCollection != null && clrLandingMatrixMapCollection.Count > 0)
            {

                DataServiceException exception = new DataServiceException(
                    "OTIS_DefaultLandingMatrixAssignedToDOPClearance", typeof(OTISCCUREDefaultLandingMatrix));
                exception.ReasonCode = DataServiceLayerExceptionCode.ReferentialIntegrityViolation;
                throw exception;
            }

            //Check for matrix assigned to OtisDOPConnectedDisconnectedLandingMatrix
            DataServiceCollection otisDopConnectedDisconnectedLandingMatrixCollection = ClientServerConnection.Instance.FindCollection(
              typeof(OTISESDOPConnectedDisconnectedLandingMatrix), "ConnectedLandingMatrixID = ?", new object[] { ObjectID }) as
              DataServiceCollection;
            // The connected column is checked here and the disconnected column next, so a
            // reference from either one blocks the delete.
            if (otisDopConnectedDisconnectedLandingMatrixCollection != null && otisDopConnectedDisconnectedLandingMatrixCollection.Count > 0)
            {

                DataServiceException exception = new DataServiceException(
                    "OTIS_DefaultLandingMatrixAssignedToKiosk", typeof(OTISCCUREDefaultLandingMatrix));
                exception.ReasonCode = DataServiceLayerExceptionCode.ReferentialIntegrityViolation;
                throw exception;
            }

            //Check for matrix assigned to Kiosk
            otisDopConnectedDisconnectedLandingMatrixCollection = ClientServerConnection.Instance.FindCollection(
              typeof(OTISESDOPConnectedDisconnectedLandingMatrix), "DisconnectedLandingMatrixID = ?", new object[] { ObjectID }) as
              DataServiceCollection;
            // This search reuses the same variable and raises the same resource key as the
            // connected-column check.
            if (otisDopConnectedDisconnectedLandingMatrixCollection != null && otisDopConnectedDisconnectedLandingMatrixCollection.Count > 0)
            {

                DataServiceException exception = new DataServiceException(
                    "OTIS_DefaultLandingMatrixAssignedToKiosk", typeof(OTISCCUREDefaultLandingMatrix));
                exception.ReasonCode = DataServiceLayerExceptionCode.ReferentialIntegrityViolation;
                throw exception;
            }

            //Check for matrix assigned to Activation Date and Time Schedule
            DataServiceCollection otisLandingMatrixScheduleMapCollection = ClientServerConnection.Instance.FindCollection(
              typeof(OTISESLandingMatrixScheduleMap), "LandingMatrixID = ?", new object[] { ObjectID }) as
              DataServiceCollection;
            // Schedule maps that name this matrix block the delete. They raise the same resource
            // key as the two checks before.
            if (otisLandingMatrixScheduleMapCollection != null && otisLandingMatrixScheduleMapCollection.Count > 0)
            {

                DataServiceException exception = new DataServiceException(
                    "OTIS_DefaultLandingMatrixAssignedToKiosk", typeof(OTISCCUREDefaultLandingMatrix));
                exception.ReasonCode = DataServiceLayerExceptionCode.ReferentialIntegrityViolation;
                throw exception;
            }

            // The base delete is reached only after all four searches come back null or empty.
            base.Delete();
        }
        #endregion

        #region Partition

        /// <summary>
        /// This wraps PartitionID as a Partition ObjectKey, matching the class-level LookUpID entry
        /// that pairs "PartitionKey" with "PartitionID".
        /// </summary>
        [PropertyCacheEnabled("PartitionID")]
        [UserSelectable(UserSelectableParams.ShowInAddPanel)]
        [ToolTipText(typeof(OTISCCUREDefaultLandingMatrix), "ReceiverPartitionToolTipText")]
        [UserInterfaceProperty(ControlType = @"LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1 gives a key with value 0. For example, PartitionID -5 or
                // 0 both produce ObjectKey(Partition, 0).
                if (PartitionID < 1)
                {
                    return new ObjectKey(typeof(Partition), 0);
                }

                return new ObjectKey(typeof(Partition), PartitionID);
            }

            set
            {
                // The tests are short-circuited in order, each guarding the next. A null key, null
                // Values or null first value all fall back to partition 1.
                if (((value == null) ||
                     (value.Values == null)) ||
                    (value.Values[0] == null))
                {
                    PartitionID = 1;
                    return;
                }

                // Only the first key value is read, and it is unboxed to int; a first value of
                // another type fails on this cast.
                PartitionID = (int)value.Values[0];
            }
        }
        #endregion
    }
}
