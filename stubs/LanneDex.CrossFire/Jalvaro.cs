// Stand-in for LanneDex CrossFire host members first needed by the Jalvaro elevator parts (005, 048, 100, 102):
// the LookUpID import attribute (LanneDex.CrossFire.Common.DataServiceLayer),
// groups, folders, schedules and user-defined fields (LanneDex.CrossFire.Common.Objects), and the action
// marker interfaces (LanneDex.CrossFire.Common.Interfaces). Plain property-bag objects, as the rest of the stand-in.
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>How an import finds the object a property refers to.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class LookUpIDAttribute : Attribute
    {
        public LookUpIDAttribute(Type lookUpType, string sourceProperty, string targetProperty, string keyProperty, string displayProperty)
        { LookUpType = lookUpType; SourceProperty = sourceProperty; TargetProperty = targetProperty; }
        public LookUpIDAttribute(Type lookUpType, string sourceProperty, string targetProperty, bool flag)
        { LookUpType = lookUpType; SourceProperty = sourceProperty; TargetProperty = targetProperty; }
        public LookUpIDAttribute(Type lookUpType, string sourceProperty, string targetProperty)
        { LookUpType = lookUpType; SourceProperty = sourceProperty; TargetProperty = targetProperty; }
        public Type LookUpType { get; private set; }
        public string SourceProperty { get; private set; }
        public string TargetProperty { get; private set; }
        public bool IsImportable { get; set; }
    }
}

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>A folder object.</summary>
    [DataContract]
    [Serializable]
    public class CoreFolderObject : CoreFolder { }

    /// <summary>A device object.</summary>
    [DataContract]
    [Serializable]
    public class CoreDeviceObject : CoreDevice { }

    /// <summary>A group of objects (e.g. a personnel group).</summary>
    [DataContract]
    [Serializable]
    public class GroupObject : CoreGroup { }

    [DataContract]
    [Serializable]
    public class Group : GroupObject
    {
        /// <summary>The type of the group's members.</summary>
        public Type GroupType { get { return this["GroupType"] as Type; } set { this["GroupType"] = value; } }
    }

    /// <summary>A schedule (time-zone pair); Active while its time window is on.</summary>
    [DataContract]
    [Serializable]
    public class ScheduleTimeZonePair : DataServiceObject
    {
        public virtual bool Active { get { object v = this["Active"]; return v != null && Convert.ToBoolean(v); } set { this["Active"] = value; } }
    }

    public enum UdfFieldType { Text = 0, Integer = 1, Enumeration = 2, Date = 3, Logical = 4 }
    public enum UdfMandatory { Optional = 0, Mandatory = 1 }
    public enum UdfUniqueness { NotUnique = 0, AlwaysUnique = 1 }

    /// <summary>A type that can carry user-defined fields.</summary>
    [Serializable]
    public class CoreUdfSupportedType : DataServiceObject { }

    [Serializable]
    public class UdfSupportedType : CoreUdfSupportedType { }

    /// <summary>The definition of one user-defined field.</summary>
    [Serializable]
    public class CoreUdfFieldDef : DataServiceObject
    {
        public UdfFieldType FieldType { get { object v = this["FieldType"]; return v == null ? UdfFieldType.Text : (UdfFieldType)v; } set { this["FieldType"] = value; } }
        public UdfMandatory Mandatory { get { object v = this["Mandatory"]; return v == null ? UdfMandatory.Optional : (UdfMandatory)v; } set { this["Mandatory"] = value; } }
        public UdfUniqueness Uniqueness { get { object v = this["Uniqueness"]; return v == null ? UdfUniqueness.NotUnique : (UdfUniqueness)v; } set { this["Uniqueness"] = value; } }
        public string DefaultValue { get { return this["DefaultValue"] as string; } set { this["DefaultValue"] = value; } }
        public string MinValue { get { return this["MinValue"] as string; } set { this["MinValue"] = value; } }
        public string MaxValue { get { return this["MaxValue"] as string; } set { this["MaxValue"] = value; } }
        public int MinLength { get { object v = this["MinLength"]; return v == null ? 0 : (int)v; } set { this["MinLength"] = value; } }
        public int MaxLength { get { object v = this["MaxLength"]; return v == null ? 0 : (int)v; } set { this["MaxLength"] = value; } }
        public int UdfSupportedTypeID { get { object v = this["UdfSupportedTypeID"]; return v == null ? 0 : (int)v; } set { this["UdfSupportedTypeID"] = value; } }
    }

    [Serializable]
    public class UdfFieldDef : CoreUdfFieldDef
    {
        public string XmlEncodedLabels { get { return this["XmlEncodedLabels"] as string; } set { this["XmlEncodedLabels"] = value; } }
        public string DatabaseFieldName { get { return this["DatabaseFieldName"] as string; } set { this["DatabaseFieldName"] = value; } }
    }

    /// <summary>One value of an enumeration user-defined field.</summary>
    [Serializable]
    public class UdfEnumValue : DataServiceObject
    {
        public string DisplayableLabels { get { return this["DisplayableLabels"] as string; } set { this["DisplayableLabels"] = value; } }
        public int FieldID { get { object v = this["FieldID"]; return v == null ? 0 : (int)v; } set { this["FieldID"] = value; } }
    }
}

namespace LanneDex.CrossFire.Common.Interfaces
{
    /// <summary>An action that targets objects.</summary>
    public interface ITargetAction { }

    /// <summary>An action the host runs through an executor.</summary>
    public interface IActionExecutor { }
}

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>Why the data service refused an operation.</summary>
    public enum DataServiceLayerExceptionCode
    {
        Unknown = 0,
        CannotDeleteObject,
        ProceedWithConfirmation,
        RequiredFieldsMissing,
        ObjectNotFound,
        NOT_UNIQUE,
        // members the Galaxy objects (038) name
        ObjectNotExist = 6,
        NonExistentParent = 7,
        // members the Galaxy objects (038) name
        ForeignKeyException = 8,
        // member the Veldadex objects (006) name
        Unspecified = 70,
        PropertyValueInvalid = 71,
        ExternalValidationException = 72,
        OperationFailed = 9,
        DuplicateRecord = 10,
        NameMustBeUnique = 11,
        // members the ITV2 CCURE objects (137) name
        ObjectInvalid = 60,
        DataValidationException = 61,
        FailedValidation = 62,
        DataObjectValidationFailed = 63,
        ParentObjectDoesNotExist = 64,
        NoPrivilege = 65,
        // member the OTIS data-service objects (115) name
        ValidationFailure = 66,
        CannotSave = 67,
        RequiredParameterMissing = 68,
        AggregateParentObjectNotSet = 69,
        NotUnique = 70,
        ObjectExists = 71,
        UnspecifiedError = 72,
        ReferentialIntegrityViolation = 73,
        NameExists = 74,
        // members the BelreRen objects (085) name
        IncompleteObject = 67,
        ContainmentHierarchyViolation = 68,
        ClientValidationFailed = 69,
        // members the BelreRen objects (114) name (DataServiceLayerExceptionCode)
        AssociatedObjectExists = 80,
        Denied = 81,
        ObjectBusinessRuleViolationException = 82,
        ObjectIdentifierInUse = 83,
        ParameterNullOrEmptyString = 84,
        UniquePropertyViolation = 85,
        // members the Veldadex parts (112) name
        DependencyError = 86,
        DuplicatedObject = 87,
        FailedBusinessRule = 88,
        NameNotUnique = 89,
        ObjectAlreadyExists = 90,
        ObjectAssignedToOtherObjects = 91,
        ObjectDataInvalid = 92,
        ObjectValidationFailed = 93,
        ValidationFailed = 94,
    }

    /// <summary>Thrown by an object's Validate/Delete to refuse the operation; the message is a resource key.</summary>
    [Serializable]
    public class DataServiceException : Exception
    {
        public DataServiceException(string messageKey, Type resourceType) : base(messageKey) { ResourceType = resourceType; }
        public DataServiceException(string messageKey) : base(messageKey) { }
        public DataServiceException(string messageKey, Type resourceType, params object[] arguments) : base(messageKey) { ResourceType = resourceType; Arguments = arguments; }
        public object[] Arguments { get; private set; }
        public Type ResourceType { get; private set; }
        public DataServiceLayerExceptionCode ReasonCode { get; set; }
    }
}

namespace LanneDex.CrossFire.Common.EventServer
{
    /// <summary>A message the event server passes on (card swipes and other transactions).</summary>
    [Serializable]
    public class MessageProxyEventArgs : EventArgs
    {
        public string MessageType { get; set; }
        public DateTime MessageTime { get; set; }
        public string StateCode { get; set; }
        public object PrimaryObject { get; set; }
        public object SecondaryObject { get; set; }
    }
}

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>Membership of an object in a group.</summary>
    [Serializable]
    public class GroupMember : DataServiceObject
    {
        public int GroupID { get { object v = this["GroupID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["GroupID"] = value; } }
        public int TargetObjectID { get { object v = this["TargetObjectID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["TargetObjectID"] = value; } }
        /// <summary>The type of the member object.</summary>
        public Type GroupType { get { return this["GroupType"] as Type; } set { this["GroupType"] = value; } }
    }

    /// <summary>An action of an event: what to do (ActionType) to which kind of object (TargetType).</summary>
    [Serializable]
    public class ActionItem : DataServiceObject
    {
        /// <summary>The kind of object acted on (kept with the item, as the BelreRen driver 064 reads it back).</summary>
        public Type TargetType { get { return this["TargetType"] as Type; } set { this["TargetType"] = value; } }
        public string ActionType { get { return this["ActionType"] as string; } set { this["ActionType"] = value; } }
        public int TargetID { get { object v = this["TargetID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["TargetID"] = value; } }
        /// <summary>The command object of the action (its runtime type tells the command apart).</summary>
        public object ActionObject { get { return this["ActionObject"]; } set { this["ActionObject"] = value; } }

        /// <summary>An item saved in an object's Container is linked to that object (SourceID/SourceType), which loads it back by them.</summary>
        protected override void Validate()
        {
            if (Aggregate != null && this["SourceID"] == null) { this["SourceID"] = Aggregate.ObjectID; this["SourceType"] = Aggregate.GetType().FullName; }
        }
    }

    /// <summary>An event of the event server.</summary>
    [Serializable]
    public class XFEvent : DataServiceObject
    {
        public LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode ActiveStatus { get { object v = this["ActiveStatus"]; return v == null ? LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Inactive : (LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode)v; } set { this["ActiveStatus"] = value; } }
        /// <summary>Id of the schedule that activates the event (0/1: none).</summary>
        public int ActiveScheduleID { get { object v = this["ActiveScheduleID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["ActiveScheduleID"] = value; } }
        public int Priority { get { object v = this["Priority"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["Priority"] = value; } }
        /// <summary>Priority of the event (named by the OTIS driver, 117).</summary>
        public int EventPriority { get { object v = this["EventPriority"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["EventPriority"] = value; } }
    }
}

namespace LanneDex.CrossFire.Common.ObjectDefinitions
{
    /// <summary>State of an event.</summary>
    public enum EventStateCode { Inactive = 0, Active, Under_Investigation, Idle, Activate, Cleardown, /* members the OTIS driver (117) names */ InAlarm, Normal }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>A property and the value it held.</summary>
    [Serializable]
    public class PropertyValuePair
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    /// <summary>"Property IN (values)" part of a collection criteria.</summary>
    [Serializable]
    public class InStatementInfo
    {
        public string InStatementPropertyName { get; set; }
        public string InStatementType { get; set; }
        public object[] InStatementValues { get; set; }
    }
}

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>Base of schedules.</summary>
    [DataContract]
    [Serializable]
    public class ScheduleItem : DataServiceObject
    {
        public bool Active { get { object v = this["Active"]; return v != null && (bool)v; } set { this["Active"] = value; } }
    }

    /// <summary>An operator-defined label for a field (Name) of a class (OwnerClassType).</summary>
    [DataContract]
    [Serializable]
    public class CustomerLabels : DataServiceObject
    {
        public string OwnerClassType { get { return this["OwnerClassType"] as string; } set { this["OwnerClassType"] = value; } }
        public string Label { get { return this["Label"] as string; } set { this["Label"] = value; } }
        /// <summary>The label in the client's language (the stand-in has one language).</summary>
        public string GetTranslatedLabel() { return Label; }
    }
}

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>A partition (security domain).</summary>
    public interface ICorePartition
    {
        string Name { get; }
    }

    [Serializable]
    public class CorePartition : DataServiceObject, ICorePartition { }

    /// <summary>Describes one field of a type (host type description).</summary>
    public class FieldDescriptor
    {
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string FieldCaption { get; set; }
        public bool IsUdf { get; set; }
        public PersistentPropertyAttribute PersistentProperty { get; set; }
        public Attribute[] Attributes { get; set; }
        public LanneDex.CrossFire.Common.Shared.UserSelectableAttribute UserSelectable { get; set; }
    }

    /// <summary>The host's type-description service; the stand-in knows no user-defined fields.</summary>
    public class DataTypeService
    {
        private static readonly DataTypeService instance = new DataTypeService();
        public static DataTypeService Instance { get { return instance; } }
        public System.Collections.Generic.IEnumerable<FieldDescriptor> GetTypeDescription(string typeFullName) { return new FieldDescriptor[0]; }
    }
}

namespace LanneDex.CrossFire.Common.ClientInterfaceLayer
{
    public enum ApplicationServerStatus { Unknown = 0, Running, Stopped }

    /// <summary>One application server of the installation.</summary>
    public class ApplicationServer
    {
        public bool IsMasterApplicationServer { get; set; }
        public ApplicationServerStatus Status { get; set; }
        public string ApplicationServerUri { get; set; }
    }

    /// <summary>The multi-server client; here a single server that is its own master.</summary>
    public class ApplicationServerClient
    {
        private static readonly ApplicationServerClient instance = new ApplicationServerClient();
        public static ApplicationServerClient Instance { get { return instance; } }
        public bool IsMultiServerEnvironmentAuthorized { get { return false; } }
        public ApplicationServer ApplicationServer { get; } = new ApplicationServer { IsMasterApplicationServer = true, Status = ApplicationServerStatus.Running };
        public ApplicationServer MasterApplicationServer { get { return ApplicationServer; } }
    }
}
