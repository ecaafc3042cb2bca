// Stand-in for the LanneDex CrossFire server's Core library (LanneDex.CrossFire.Common.Core):
// server-component base, object keys, notification contracts, event args, error log, type scan.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>Host base of every server component: the host creates it, calls Connect once,
    /// Heartbeat periodically (false = unhealthy) and Shutdown at the end.</summary>
    public abstract class ServerComponent
    {
        public virtual void Connect() { }
        public virtual bool Heartbeat() { return true; }
        public virtual void Shutdown() { }
        /// <summary>Whether the host runs the component in its own Windows service, under that name, and more than once.</summary>
        public virtual bool RunAsWindowsSerivce { get { return false; } }
        public virtual string WindowsSerivceName { get { return null; } }
        public virtual bool SupportMultipleInstance { get { return false; } }
    }

    /// <summary>Identifies one persistent object: its class and id.</summary>
    [Serializable]
    public class ObjectKey : ObjectIdentifier
    {
        public ObjectKey() { }
        public ObjectKey(Type classType, int objectID) { ClassType = classType; ObjectID = objectID; }
        public ObjectKey(Type classType, object[] values) { ClassType = classType; ObjectID = Convert.ToInt32(values[0]); }
        public ObjectKey(Type classType, object objectID) { ClassType = classType; ObjectID = Convert.ToInt32(objectID); }
        /// <summary>The key of the object of the type with the GUID (id looked up when the object is stored).</summary>
        public ObjectKey(Type classType, Guid guid) { ClassType = classType; GUID = guid; }
        public ObjectKey(LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier identifier)
        {
            ObjectID = identifier.ObjectID; GUID = identifier.Guid;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) { var t = a.GetType(identifier.TypeFullName ?? "", false); if (t != null) { ClassType = t; break; } }
        }
        /// <summary>The key's values (the object id).</summary>
        public override object[] Values { get { return new object[] { ObjectID }; } }
        public Type ClassType { get; set; }
        public int ObjectID { get; set; }
        public Guid GUID { get; set; }
        public Guid Guid { get { return GUID; } set { GUID = value; } }
        public DataServiceLayer.ObjectIdentifier ObjectIdentifier { get { return (DataServiceLayer.ObjectIdentifier)this; } }
        /// <summary>Extra values carried with the key (e.g. PartitionID).</summary>
        public System.Collections.Generic.Dictionary<string, object> Tag { get; } = new System.Collections.Generic.Dictionary<string, object>();
        public override bool Equals(object obj)
        {
            var k = obj as ObjectKey;
            return k != null && k.ClassType == ClassType && k.ObjectID == ObjectID;
        }
        public override int GetHashCode() { return ObjectID ^ (ClassType == null ? 0 : ClassType.GetHashCode()); }
        public override string ToString() { return (ClassType == null ? "" : ClassType.FullName) + ":" + ObjectID; }
        public static explicit operator DataServiceLayer.ObjectIdentifier(ObjectKey key)
        {
            return key == null ? null : new DataServiceLayer.ObjectIdentifier { TypeFullName = key.ClassType == null ? null : key.ClassType.FullName, ObjectID = key.ObjectID, Guid = key.GUID };
        }
    }

    /// <summary>An object that can be the subject of a notification or a journal entry.</summary>
    public interface INotifier
    {
        object OptimizedObject { get; }
        ObjectKey ObjectKey { get; }
    }

    /// <summary>Event args that can be sent to web-service clients.</summary>
    public interface IWSNotification
    {
        WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture);
    }

    /// <summary>What a web-service client receives for one notification.</summary>
    [Serializable]
    public class WSNotification
    {
        public WSNotification(object sender, string eventArgsTypeName) { Sender = sender; EventArgsTypeName = eventArgsTypeName; }
        public object Sender { get; private set; }
        public string EventArgsTypeName { get; private set; }
    }

    /// <summary>How a client callback is handed the changed object.</summary>
    public enum NotificationReturn
    {
        None,
        ReturnObjectParent,
        Once = 2,
        CallbackAll = 3,
        Pooled = 4,
        OneConfirmation = 5,
        // members the Galaxy driver (109) names
        Always = 6,
        BackgroundProcess = 7,
        Immediate = 8,
        MultipleVoteFailInterupt = 9,
        New = 10,
        OpenResult = 11,
        // members the DSC add-ins (133) name
        Dispatch = 12,
        ReturnNext = 13,
        // members the ITV2 driver (144) names
        AREmailAndMessageboard = 14,
        ARStandardReturnViaClientInterface = 15,
        Confirmation = 16,
        ExecuteAndForget = 17,
        ImmediateReturn = 18,
        NotifyServerna = 19,
        OnlyForLocalEvent = 20,
        WaitForExecution = 21,
        // member the OTIS card-swipe handler (116) names
        CallbackImmediatelyOnSeparateThread = 22,
        // members the Veldadex parts (063) name
        Asynchronous = 23,
        DataservicePropertyEventArgs = 24,
        DeferredWithLocking = 25,
        DeferredWithQueuing = 26,
        Object = 27,
        RaiseAfterNotification = 28,
        // member the Galaxy virtual keypad (033) names
        ReturnOnChange = 29,
        // member the Jalvaro client (073) names
        Specific = 100,
        // members the Galaxy add-ins (041 110) name
        AssociatedDataSetOnly = 30,
        AllResults = 31,
        // members the BelreRen driver (064) names
        FullItem = 32,
        EventManager = 33,
        MultipleClients = 34,
        ReturnPropertyChanges = 35,
        DoNotWaitForResult = 36,
        WaitForProcessingToComplete = 37,
        WaitForProcessingToStart = 38,
        // members the OTIS driver (117) names
        Immediately = 101,
        ImmediatelyAndWaitForCallbackCompletion = 102,
        Normal = 103,
        UseDSO = 104,
        WaitForCallbackCompletion = 105,
        // members the ITV2 client (124) names
        Cluster = 106,
        EventArgsOnly = 107,
        ItvUpdates = 108,
        SuccessOnly = 109,
        SyncNotification = 110,
        Target = 111,
    }

    /// <summary>Where a data-service request is answered from.</summary>
    public enum RemoteProxyOption
    {
        None,
        Default,
        Local,
        Connected,
        OnlineWithOfflineFallBack,
        ContextMenu,
        OfflineOnly,
        NoRemote,
        UseExisting = 3,
        // members the Galaxy driver (109) names
        DsoCollection = 8,
        HybridOnly = 9,
        // members the Galaxy lite objects (111) name
        Client = 10,
        // members the ITV2 driver (144) names
        LocalOnly = 40,
        NoProxy = 41,
        // member the TK lite objects (107) name
        PersonalScope = 42,
        // member the ITV2 virtual keypad (141) names
        CacheOnly = 43,
        // members the ITV2 actions (123) and output (040) add-ins name
        ActiveDirectOff = 44,
        Browse = 45,
        // member the ITV2 lite objects (126) name
        CacheAndRetrieveFromCollectionStore = 44,
        // member the Veldadex COP clearance add-in (035) names
        Remote = 46,
        // member the Veldadex direct elevator views (054) name
        IgnoreProxies = 47,
        // member the Veldadex DOP clearance views (089) name
        Enabled = 48,
        // member the Veldadex elevator add-in (090) names
        LocalCache = 49,
        // member the Veldadex global landing matrix views (091) name
        DisableProxy = 50,
        // member the TK default landing matrix add-in (032) names
        ServerOnly = 51,
        // members the TK clearance landing matrix add-in (103) names
        Reconnect = 52,
        ProxyOnly = 53,
        // member the TK user type add-in (108) names
        AllButBase = 54,
        // member the TK register call add-in (058) names
        RemoteOnly = 55,
        // member the TK floor views (105) name
        GetData_Refresh_WebCache = 56,
        // member the TK elevator add-in (104) names
        Thick = 57,
        // member the TK kiosk add-in (106) names
        GetLiteObject = 58,
        // member the TK elevator action add-in (020) names
        Uncached = 59,
        // members the ITV2 client (124) names
        NoRemoteProxy = 60,
    }

    /// <summary>One changed property in an ObjectChangedEventArgs.</summary>
    [Serializable]
    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs(string property, object oldValue, object newValue) { Property = property; OldValue = oldValue; NewValue = newValue; }
        public string Property { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    /// <summary>Sent to client callbacks when a persistent object changed.</summary>
    [Serializable]
    public class ObjectChangedEventArgs : EventArgs
    {
        public ObjectChangedEventArgs(PropertyChangedEventArgs[] changedProperties) { ChangedProperties = changedProperties; }
        public PropertyChangedEventArgs[] ChangedProperties { get; private set; }
        /// <summary>Whether the property is among the changed ones (BelreRen driver 064).</summary>
        public bool Contains(string property) { return ChangedProperties != null && System.Array.Exists(ChangedProperties, p => p.Property == property); }
    }

    /// <summary>Sent when an object was created.</summary>
    [Serializable]
    public class ObjectCreatedEventArgs : EventArgs
    {
        public ObjectCreatedEventArgs(Type objectType, Guid guid, string name) { ObjectType = objectType; Guid = guid; Name = name; }
        /// <summary>Identifies the transaction that made the change (null here).</summary>
        public string TransactionIdentifier { get; set; }
        public Type ObjectType { get; private set; }
        public Guid Guid { get; private set; }
        public string Name { get; private set; }
    }

    /// <summary>Sent when an object was deleted.</summary>
    [Serializable]
    public class ObjectDeletedEventArgs : EventArgs
    {
        public ObjectDeletedEventArgs(ObjectKey key) { Key = key; }
        public string TransactionIdentifier { get; set; }
        /// <summary>Values the deleted object held (property, value).</summary>
        public PropertyValuePair[] DeletedProperties { get; set; }
        public ObjectKey Key { get; private set; }
    }

    /// <summary>The host's event-log writer; here it keeps the entries in memory (and traces them).</summary>
    public class ErrorLogger
    {
        private static readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
        private readonly string source;
        public ErrorLogger(string source) { this.source = source; }
        public ErrorLogger(bool useEventLog) : this(null) { }
        /// <summary>Logs an exception (named by the OTIS driver, 117).</summary>
        public void WriteLogEntry(Exception exception, EventLogEntryType type) { WriteLogEntry(exception == null ? string.Empty : exception.ToString(), type); }
        public void WriteLogEntry(string message, EventLogEntryType type)
        {
            lock (entries) entries.Add(new KeyValuePair<string, string>(source, message));
            Trace.WriteLine(source + " " + type + ": " + message);
        }
        /// <summary>Entries written so far (source, message), oldest first.</summary>
        public static KeyValuePair<string, string>[] Entries { get { lock (entries) return entries.ToArray(); } }
        /// <summary>Releases the logger (nothing held here).</summary>
        public void Dispose() { }
        /// <summary>Raised when a trace switch level is changed from outside (never here; PelvoLia 007 listens).</summary>
        public delegate void TraceLevelUpdatedEventHandler(string assemblyName, string switchName, int level);
        public event TraceLevelUpdatedEventHandler TraceLevelUpdatedEvent { add { } remove { } }
    }

    /// <summary>Finds types across the assemblies loaded in the host process.</summary>
    public class TypeManager
    {
        private static readonly TypeManager instance = new TypeManager();
        public static TypeManager Instance { get { return instance; } }

        /// <summary>The loaded type of this full name (null when none).</summary>
        public Type this[string typeFullName]
        {
            get { return AppDomain.CurrentDomain.GetAssemblies().Select(a => { try { return a.GetType(typeFullName, false); } catch (Exception) { return null; } }).FirstOrDefault(t => t != null); }
        }

        /// <summary>Concrete public types with a parameterless constructor implementing the interface.</summary>
        public Type[] FindTypesByInterface(Type interfaceType)
        {
            LoadBinFolder();
            var found = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                catch (Exception) { continue; }
                foreach (Type t in types)
                {
                    // A type whose base cannot load here (e.g. needs WPF, absent under Mono) is skipped.
                    try { if (t.IsClass && !t.IsAbstract && interfaceType.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) found.Add(t); }
                    catch (TypeLoadException) { }
                }
            }
            return found.ToArray();
        }

        /// <summary>The host scans the assemblies of its bin folder, loaded or not yet.</summary>
        private static void LoadBinFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (string.IsNullOrEmpty(dir) || !System.IO.Directory.Exists(dir)) return;
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name), StringComparer.OrdinalIgnoreCase);
            foreach (string dll in System.IO.Directory.GetFiles(dir, "*.dll"))
            {
                string name = System.IO.Path.GetFileNameWithoutExtension(dll);
                if (loaded.Contains(name)) continue;
                try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); }
                catch (Exception) { }
            }
        }
    }

    /// <summary>Options of the NoAuditDetail attribute.</summary>
    [Flags]
    public enum NoAuditDetailAttributeOptions
    {
        None = 0,
        AuditNone = 1,
        GUIDLookup = 2,
        LeaveOut = 4,
        Both = 8,
        NoCreation = 16,
        NoEdit = 32,
        AllowException = 64,
        UseDecoration = 128,
        Audit_POST_AddNew = 256,
        Audit_POST_Update = 512,
        ExcludeFromCreate = 1024,
        ExcludeFromLogicalDelete = 2048,
        ExcludeFromLogicalUndelete = 4096,
        ExcludeFromModify = 8192,
        All = 16383,
        Select = 16384,
        Insert = 32768,
        Update = 65536,
        AllMethods = All,
        NoAuditActions = 131072,
        NoAuditCreate = 262144,
        NoAuditUpdate = 524288,
        AuditDetailOff = 1048576,
        AuditDetailOn = 2097152,
        ReportingOff = 4194304,
        Change = 8388608,
        DisableAuditingOfNewObjects = 16777216,
        DoNotAuditValue = 25165824,
        Encrypt = 33554432,
        NoDeleteEvent = 41943040,
        NoModifyEvent = 50331648,
        NoNewEvent = 58720256,
        SuppressReadAndObjectCreatedObjectChanged = 67108864,
        UpdateOnly = 75497472,
        View = 83886080,
        Add = 134217728,
        Delete = 268435456,
        Event = 536870912,
        OneWhenUpdated = 1073741824,
        AlwaysZero = 0,
        DataChange = 92274688,
        // members the Galaxy objects (038) name
        NoUpdateAudit = 1073741825,
        NoReadAudit = 1073741826,
        IgnoreDelete = 1073741827,
        IgnoreCreate = 1073741828,
        Remove = 1073741829,
        Copy = 1073741830,
        // members the Veldadex objects (006, 083) name
        ForChanges = 1073741831,
        ForDetail = 1073741832,
        // members the OTIS data-service objects (115) name
        Required = 1073741831,
        UpdateableField = 1073741832,
        NoReferencialIntegrity = 1073741833,
        NoViewability = 1073741834,
        // members the BelreRen objects (085) name
        OnCreate = 1073741835,
        OnUpdate = 1073741836,
        NoDetail = 1073741837,
        // members the BelreRen objects (114) name (NoAuditDetailAttributeOptions)
        AlwaysProhibited = 1073741838,
        AuditInsert = 1073741839,
        AuditUpdate = 1073741840,
        CacheData = 1073741841,
        DoNotAudit = 1073741842,
        NoDelete = 1073741843,
        NoInsert = 1073741844,
        NoRead = 1073741845,
        NoReadOrWrite = 1073741846,
        NoUpdate = 1073741847,
        ShowInAuditDetailCollection = 1073741848,
        UseGenericForCSV = 1073741849,
        // members the OTIS parts (113, 072, 117) name
        DoNotFormatAuditTrail = 1073741838,
        General = 1073741839,
        NoAudit = 1073741840,
        NoJournal = 1073741841,
        // members the Veldadex parts (112) name
        AuditDisable = 1073741850,
        AuditNoDetailsOnNonNameProperty = 1073741851,
        Creation = 1073741852,
        Deletion = 1073741853,
        DoNotCreateMemberEntries = 1073741854,
        ExcludeFromGeneralChangeTracking = 1073741855,
        HasCustomProperty = 1073741856,
        IEClientProperty = 1073741857,
        ObjectCreated = 1073741858,
        WebProperty = 1073741859,
    }

    /// <summary>Marks how a property is audited.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class NoAuditDetailAttribute : Attribute
    {
        public NoAuditDetailAttribute() { }
        public NoAuditDetailAttribute(NoAuditDetailAttributeOptions options) { Options = options; }
        public NoAuditDetailAttributeOptions Options { get; private set; }
    }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>What the data service is asked for: a type, a where-clause with its arguments, a page.</summary>
    public class CollectionCriteria
    {
        public CollectionCriteria() { }
        public CollectionCriteria(string typeFullName) : this(typeFullName, null) { }
        public CollectionCriteria(Type type, string whereClause = null, params object[] arguments) : this(type.FullName, whereClause, arguments) { }
        public CollectionCriteria(string typeFullName, string whereClause, params object[] arguments)
        {
            TypeFullName = typeFullName; WhereClause = whereClause; Arguments = arguments;
        }
        public string TypeFullName { get; set; }
        public string WhereClause { get; set; }
        public object[] Arguments { get; set; }
        public RemoteProxyOption RemoteProxyOption { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        /// <summary>Also requires a property to hold one of a list of values (SQL IN).</summary>
        public InStatementInfo InStatementInfo { get; set; }
        /// <summary>Properties to load (null = all); the in-memory store always loads all.</summary>
        public string[] Properties { get; set; }
    }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>An object shown under a hardware folder in the tree.</summary>
    public interface IHardwareObject
    {
        int ParentObjectID { get; set; }
        Type ParentObjectType { get; set; }
    }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>What a server request (e.g. a journal send) reports; Exception is set on failure.</summary>
    [Serializable]
    public class ServerResult
    {
        public Exception Exception { get; set; }
        /// <summary>A fault the server reported instead of throwing (none here).</summary>
        public CrossFireServerFault Fault { get; set; }
        /// <summary>What the request produced (the saved object, the executed procedure...).</summary>
        public object OperationResult { get; set; }
    }

    /// <summary>A fault reported by the server for a request.</summary>
    [Serializable]
    public class CrossFireServerFault
    {
        public string Message { get; set; }
        public override string ToString() { return Message ?? base.ToString(); }
    }
}
