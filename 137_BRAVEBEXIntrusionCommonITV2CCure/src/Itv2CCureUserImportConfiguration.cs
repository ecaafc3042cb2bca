/*
 * Holds one user import configuration for this integration as a data-service object, keeping each
 * property value in the indexer slot named after it and turning an empty slot into a typed
 * default. Initialize loads the ActionItem records whose SourceID and SourceType match this
 * object's key into Container. Validate gives a new object that lacks a folder the first
 * HardwareFolder found. ParentObjectID and ParentObjectType present FolderID as the object's
 * parent in the hardware folder tree. ValidateChangePartition checks the operator's edit privilege
 * for a target partition, and PartitionKey converts PartitionID to and from a Partition ObjectKey.
 */
namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    using LanneDex.CrossFire.Common.Actions;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Shared;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.Runtime.Serialization;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    [UserSelectable(UserSelectableParams.None), LookUpID(typeof(LanneDex.CrossFire.Common.Objects.Partition), "PartitionKey", "PartitionID", "ObjectID", "Name"), DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects"), ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2UserImportConfiguration"), ClassDescription(typeof(Itv2CCureUserImportConfiguration), "Itv2UserImportDescription")]
    public class Itv2CCureUserImportConfiguration : Itv2UserImportConfiguration, IHardwareObject
    {
        // Methods
        public Itv2CCureUserImportConfiguration() { }

        /// <summary>
        /// Adds no cleanup of its own, so deletion behaves exactly as in the base class.
        /// </summary>
        protected override void Delete()
        {
            base.Delete();
        }

        protected override void Initialize(bool loadAggregateCollection)
        {
            // A new object has not been stored yet, so no related action records can be found for
            // it.
            if (base.State == ObjectState.New)
            {
                return;
            }
            // Callers that pass false get no aggregate loading, and Container is left unchanged.
            if (!loadAggregateCollection)
            {
                return;
            }
            // The two values fill the two "?" placeholders in order. For a key value of 42, the
            // query runs as SourceID = 42 and SourceType equal to the full name of the key's class
            // type. The first key value must be an int, or the cast throws.
            object[] parameters = new object[] { (int)base.ObjectKey.Values[0], base.ObjectKey.ClassType.FullName };
            IDataServiceCollection actions = ClientServerConnection.Instance.FindCollection(typeof(LanneDex.CrossFire.Common.Objects.ActionItem), "SourceID = ? and SourceType = ?", parameters) as IDataServiceCollection;
            // The "as" cast gives null when the result is not an IDataServiceCollection, and then
            // nothing is added to Container.
            if (actions == null)
            {
                return;
            }
            foreach (DataServiceObject action in actions)
            {
                base.Container.Add(action);
            }
            actions.Dispose();
        }

        /// <summary>
        /// A new object with no positive FolderID is placed in a folder. An unset FolderID reads as
        /// int.MinValue, so the "&lt;= 0" test covers it. Any exception during the lookup is caught
        /// and ignored, which leaves FolderID unchanged and does not fail validation.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                if (base.State == ObjectState.New && FolderID <= 0)
                {
                    // The null filter and null parameters match every HardwareFolder. The folder
                    // chosen is whichever one the query returns first.
                    IDataServiceCollection folders = ClientServerConnection.Instance.FindCollection(typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder), null, null) as IDataServiceCollection;
                    if (folders != null && folders.Count > 0)
                    {
                        LanneDex.NextGen.Common.SecurityObjects.HardwareFolder folder = folders[0] as LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;
                        if (folder != null)
                        {
                            FolderID = folder.ObjectID;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void ValidateChangePartition(IDataServiceObject currentOperator, int newPartitionId)
        {
            // A null operator skips the check entirely and allows the change.
            if (currentOperator != null)
            {
                Operator op = currentOperator as Operator;
                // A currentOperator that is not an Operator gets canEdit = false and is refused.
                // The privilege is checked against the base Itv2UserImportConfiguration type name
                // for the target partition.
                bool canEdit = op != null && op.CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(Itv2UserImportConfiguration).ToString(), newPartitionId);
                // The class name is passed as the argument for the exception message.
                object[] args = new object[] { this.ClassType.Name };
                if (!canEdit)
                {
                    throw new DataServiceException("No Privilege To Change To Partition", this.ClassType, args) { ReasonCode = DataServiceLayerExceptionCode.NoPrivilege };
                }
            }
        }

        // Properties
        [UserSelectable(UserSelectableParams.None), NoAuditDetail(NoAuditDetailAttributeOptions.NoModifyEvent | NoAuditDetailAttributeOptions.NoNewEvent | NoAuditDetailAttributeOptions.NoDeleteEvent), PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Alias of FolderID; reading or writing it reads or writes the "FolderID" slot.
            get { return FolderID; }
            set { FolderID = value; }
        }
        [UserSelectable(UserSelectableParams.None), NoAuditDetail(NoAuditDetailAttributeOptions.NoModifyEvent | NoAuditDetailAttributeOptions.NoNewEvent | NoAuditDetailAttributeOptions.NoDeleteEvent), PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // -1 means no parent, and so does an unset FolderID, which reads as int.MinValue.
                // Any other value reports HardwareFolder as the parent type.
                if (FolderID == -1 || FolderID == int.MinValue)
                {
                    return null;
                }
                return typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder);
            }
            // The assigned value is ignored, because the type is always derived from FolderID.
            set { }
        }
        [ToolTipText(typeof(Itv2CCureUserImportConfiguration), "Itv2UserImportNameDescription"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object value = this["Name"];
                if (value == null)
                {
                    // An unset name reads as an empty string, never null.
                    return string.Empty;
                }
                return (string)value;
            }
            set { this["Name"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureUserImportConfiguration), "Itv2UserImportDescription"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string Description
        {
            get
            {
                object value = this["Description"];
                if (value == null)
                {
                    return string.Empty;
                }
                return (string)value;
            }
            set { this["Description"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureUserImportConfiguration), "Itv2UserImportEnabledDescription"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                object value = this["Enabled"];
                if (value == null)
                {
                    // An unset flag reads as false.
                    return false;
                }
                return (bool)value;
            }
            set { this["Enabled"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureUserImportConfiguration), "Itv2UserImportFolderIDDescription"), UserSelectable(UserSelectableParams.Configurable), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int FolderID
        {
            get
            {
                object value = this["FolderID"];
                if (value == null)
                {
                    // int.MinValue marks an unset folder. ParentObjectType and Validate both treat
                    // it as no folder.
                    return int.MinValue;
                }
                return (int)value;
            }
            set { this["FolderID"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureUserImportConfiguration), "UserSelectedPersonnelField"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string UserSelectedPersonnelField
        {
            get
            {
                object value = this["UserSelectedPersonnelField"];
                if (value == null)
                {
                    return "";
                }
                return (string)value;
            }
            set { this["UserSelectedPersonnelField"] = value; }
        }
        [UserSelectable(UserSelectableParams.Configurable), NoAuditDetail(NoAuditDetailAttributeOptions.NoModifyEvent | NoAuditDetailAttributeOptions.NoNewEvent | NoAuditDetailAttributeOptions.NoDeleteEvent), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override DateTime ITv2ImportConfigurationTime
        {
            get
            {
                object value = this["ITv2ImportConfigurationTime"];
                if (value == null)
                {
                    // DateTime.MinValue stands for a configuration time that was never set.
                    return DateTime.MinValue;
                }
                return (DateTime)value;
            }
            set { this["ITv2ImportConfigurationTime"] = value; }
        }
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1, including int.MinValue, gives a key with value 0. For
                // example, PartitionID 0 gives (Partition, 0), and PartitionID 5 gives (Partition,
                // 5).
                if (PartitionID < 1)
                {
                    return new ObjectKey(typeof(LanneDex.CrossFire.Common.Objects.Partition), 0);
                }
                return new ObjectKey(typeof(LanneDex.CrossFire.Common.Objects.Partition), PartitionID);
            }
            set
            {
                // A null key, a null Values array or a null first value sets partition 1. Any
                // other value takes the key's first value, which must be an int.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    PartitionID = 1;
                    return;
                }
                PartitionID = (int)value.Values[0];
            }
        }
    }
}
