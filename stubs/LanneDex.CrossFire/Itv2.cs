// Stand-in for parts of the LanneDex CrossFire server's libraries that the ITV2 driver's parts (139, 137, 144)
// call: audit-log message helpers (LanneDex.CrossFire.Common.LogMessageFormats) and stored procedures returning
// several result sets (CFStoredProcedureMultipleResults). Members are those the ITV2 parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Common.LogMessageFormats
{
    /// <summary>Message types of the audit log.</summary>
    public static class PredefinedMessageTypes
    {
        public const string ObjectCreated = "ObjectCreated";
        public const string ObjectChanged = "ObjectChanged";
        public const string ObjectDeleted = "ObjectDeleted";
    }

    /// <summary>Turns object ids in audited changes into names (here: leaves them as they are).</summary>
    public static class LookupNameWithID
    {
        public static void ConvertIdsToNames(object sender, ref PropertyChangedEventArgs[] changedProperties, bool enableFieldAudit, Hashtable auditProperties) { }
    }
}

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>A stored procedure returning several result sets: ReaderPropertiesMultipleResults names the
    /// columns of each; DataReturnMultipleResults holds the rows of each set. The data-service stand-in answers
    /// it like any CFStoredProcedure (rows seeded for the procedure, as the first set), unless a resolver for
    /// the procedure's name was registered (Resolvers), which is asked for the sets instead.</summary>
    [DataContract]
    [Serializable]
    public abstract class CFStoredProcedureMultipleResults : CFStoredProcedure
    {
        private List<CoreDSO>[] results;

        /// <summary>Answers for procedure names (without "dbo."), registered by the stand-in host.</summary>
        public static readonly Dictionary<string, Func<CFStoredProcedureMultipleResults, List<CoreDSO>[]>> Resolvers =
            new Dictionary<string, Func<CFStoredProcedureMultipleResults, List<CoreDSO>[]>>(StringComparer.OrdinalIgnoreCase);

        public string[][] ReaderPropertiesMultipleResults { get; set; }

        public List<CoreDSO>[] DataReturnMultipleResults
        {
            get
            {
                if (results != null) return results;
                Func<CFStoredProcedureMultipleResults, List<CoreDSO>[]> resolver;
                string name = StoredProcedureName ?? string.Empty;
                if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
                lock (Resolvers) Resolvers.TryGetValue(name, out resolver);
                if (resolver != null) return results = resolver(this);
                return results = new[] { DataReturn == null ? new List<CoreDSO>() : DataReturn.ToList() };
            }
            set { results = value; }
        }
    }
}

namespace LanneDex.CrossFire.Common.LogMessageFormats
{
    /// <summary>Fills fields of an audit-log entry.</summary>
    public static class AuditLogMessageHelp
    {
        public static void SetServerDateTime(object[] logArray, DateTime serverTime) { if (logArray != null && logArray.Length > 4) logArray[4] = serverTime; }
    }

    /// <summary>Ids of journal message formats.</summary>
    public static class JournalFormatObjects
    {
        public static int FormatId(string messageType, int baseId) { return baseId; }
    }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>The host's environment.</summary>
    public static class CoreEnvironment
    {
        public static string MachineName { get { return Environment.MachineName; } }
    }
}

namespace LanneDex.CrossFire.Common.Shared
{
    /// <summary>Names of the client controls that edit a property.</summary>
    public static class Controls
    {
        public const string TextBox = "TextBox";
        public const string CheckBox = "CheckBox";
        public const string ComboBox = "ComboBox";
        public const string SelectionControl = "SelectionControl";
    }

    /// <summary>Where a property may be configured.</summary>
    [Flags]
    public enum ConfigurableParams
    {
        None = 0,
        Server = 1,
        Client = 2,
        Default = 4,
        Hidden = 8,
        NoAudit = 16,
        ReadOnly = 32,
        UpdateOnly = 64,
        UserDefined = 128,
        Insert = 256,
        // members the BelreRen objects (114) name (ConfigurableParams)
        ConfigurableAndBrowsable = 512,
        Copy = 1024,
        DefaultValueScope = 2048,
        ShowEmptyFolders = 4096,
        VisibleOnLocal = 8192,
        WhenMonitoring = 16384,
        // members the OTIS parts (113, 072, 117) name
        NotConfigurable = 257,
        System = 258,
        Writeable = 259,
        // members the Veldadex parts (112) name
        EditOnInsert = 16385,
        Hide = 16386,
        RegisteredClientValueRequired = 16387,
        Result = 16388,
        SiteSpecific = 16389,
        Supported = 16390,
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public class ConfigurableAttribute : Attribute
    {
        public ConfigurableAttribute(ConfigurableParams options) { Options = options; }
        public ConfigurableAttribute(params ConfigurableParams[] options) { foreach (var o in options) Options |= o; }
        public ConfigurableParams Options { get; private set; }
        // named form the BelreRen objects (114) use
        public ConfigurableParams Scope { get { return Options; } set { Options = value; } }
    }

    /// <summary>The range a client control accepts for an integer property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ControlIntegerRangeValidationAttribute : Attribute
    {
        public ControlIntegerRangeValidationAttribute(long minimum, long maximum) { Minimum = minimum; Maximum = maximum; }
        public long Minimum { get; private set; }
        public long Maximum { get; private set; }
    }

    /// <summary>Marks the property whose value is the object's monitored state (shown by the monitoring client).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MonitorStateAttribute : Attribute { }
}

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>Names a collection of child objects shown under the object (type, key, foreign key, order).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ChildCollectionAttribute : Attribute
    {
        public ChildCollectionAttribute(string typeFullName, string keyProperty, string foreignKeyProperty, int order)
        { TypeFullName = typeFullName; KeyProperty = keyProperty; ForeignKeyProperty = foreignKeyProperty; Order = order; }
        public string TypeFullName { get; private set; }
        public string KeyProperty { get; private set; }
        public string ForeignKeyProperty { get; private set; }
        public int Order { get; private set; }
    }

    /// <summary>Properties whose values travel in the object's key Tag.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ObjectKeyTagPropertiesAttribute : Attribute
    {
        public ObjectKeyTagPropertiesAttribute(params string[] properties) { Properties = properties; }
        public string[] Properties { get; private set; }
    }

    /// <summary>A time zone object.</summary>
    [DataContract]
    [Serializable]
    public class CoreTimeZone : DataServiceObject { }
}

namespace LanneDex.CrossFire.Common.DataServiceLayer.Import
{
    /// <summary>An object the host's import can create or update.</summary>
    public interface IImportableEntity { }

    /// <summary>An object that takes part in an import.</summary>
    public interface IImportable { }
}

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>A partition (security domain) of the host.</summary>
    [DataContract]
    [Serializable]
    public class Partition : DataServiceObject { }
}

namespace LanneDex.CrossFire.Common.ObjectDefinitions
{
    /// <summary>Column names of the host's object definitions (used as property names in updates).</summary>
    public enum ObjectDefinitionColumns
    {
        AlarmInMemoryStatus,
        AlarmState,
        ArmStatus,
        ReadyState,
    }
}

namespace LanneDex.CrossFire.Common.Misc
{
    /// <summary>The host's general helpers.</summary>
    public static class Utility
    {
        /// <summary>Whether the text is a plain value (not markup or script).</summary>
        public static bool IsExpectedData(string text) { return text == null || text.IndexOfAny(new[] { '<', '>' }) < 0; }

        /// <summary>Whether the host runs with partitions (here: no).</summary>
        public static bool IsPartitionedSystem() { return false; }
    }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>Fixed values of the platform.</summary>
    public static class PlatformValues
    {
        /// <summary>The smallest date the platform stores (SQL Server's datetime minimum).</summary>
        public static readonly DateTime MinDate = new DateTime(1753, 1, 1);
        public static readonly DateTime MicrosoftMinDate = DateTime.MinValue;
    }

    /// <summary>Names of the operations the audit log records.</summary>
    public static class OperationPropertyValues
    {
        public static class Operation
        {
            public const string Create = "ObjectCreated";
            public const string Change = "ObjectChanged";
            public const string Delete = "ObjectDeleted";
        }
    }
}

namespace LanneDex.CrossFire.Common.LogMessageFormats
{
    /// <summary>Message types of the audit log, by name.</summary>
    public static class Messages
    {
        public const string ObjectChangedLogMessageType = PredefinedMessageTypes.ObjectChanged;
    }
}

namespace LanneDex.CrossFire.Common.DataServiceLayer.Import
{
    /// <summary>The host's import: objects it saves carry its context id.</summary>
    public static class ImportProcessor
    {
        public const string Context = "ImportProcessor";
    }
}
