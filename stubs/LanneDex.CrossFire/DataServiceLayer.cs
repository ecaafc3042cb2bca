// Stand-in for the LanneDex CrossFire server's data service object model
// (LanneDex.CrossFire.Common.DataServiceLayer): persistent objects keep their values in a property
// bag, collections and the light CoreDSO copies used by caches and callbacks, persistence attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>Life state of a persistent object.</summary>
    public enum ObjectState
    {
        Added,
        Existing,
        Modified,
        Deleted,
        Unmodified = 5,
        FakeDeleted,
        Add,
        AddModified,
        /// <summary>The host's name for an object not yet saved (the same state as Added).</summary>
        New = Added,
        Change = 6,
        // the OTIS client's (072) and 071's, 058's, 100's and 106's name for a new object (the same state as Added)
        Create = Added,
        Changed = 8,
        // members the ITV2 CCURE objects (137) name
        Unchanged = 60,
        // member the OTIS objects (113) name
        Update = 61,
        // members the BelreRen objects (114) name (ObjectState)
        Insert = Added,
        // the name the Veldadex elevator add-in (090) uses for a new object (the same state as Added)
        Inserted = Added,
        // the name the TK kiosk add-in (106) checks where the other editors check for a new object (the same state as Added)
        Normal = Added,
        // the TK elevator action add-in's (020) name for a stored, unchanged object (the same state as Existing)
        Clean = Existing,
        Transient = 81,
        // members the Veldadex parts (112) name
        CreatingNew = 82,
        // the host's names the BelreRen client (074) uses (the same states as Added and Modified)
        OS_NEW = Added,
        OS_MODIFIED = Modified,
        // member the OTIS client (072) names
        Copy = 83,
        // the host's name the Veldadex client (071) uses for an existing object that was changed (the same state as Modified)
        Dirty = Modified,
    }

    /// <summary>Communication state of a device.</summary>
    public enum CommunicationStateEnum
    {
        Unknown = 0,
        Online = 1,
        Offline = 2,
        Off = 3,
        AppStart = 4,
        NotConnected = 6,
        Disconnected = 7,
        Reconnecting = 8,
        Uninitialized = 9,
        OfflineByGroup = 10,
        OfflineByPollConfiguration = 11,
        // members the BelreRen objects (114) name (CommunicationStateEnum)
        CommunicatingOk = 40,
        NotCommunicatingOk = 41,
        SetOffline = 42,
        SetOnline = 43,
        CompletelyOperational = 44,
        ONLINE = 45,
        // the TK elevator add-in (104): some of a system's links are offline
        SomeOffline = 84,
        PartiallyOperational = 46,
        // members the Veldadex parts (112) name
        Connected = 85,
        // members the Veldadex parts (063) name
        Active = 47,
        CommunicationFailed = 48,
        CommunicationGood = 49,
        CommunicationNotSet = 50,
        CommunicationStateAvailable = 51,
        CommunicationStateUnAvailable = 52,
        Inactive = 53,
        // members the BelreRen driver (064) names
        On = 54,
        ConnectionInProgress = 55,
        // members the BelreRen client (074) names
        CommonInitializing = 56,
        Disabled = 57,
    }

    /// <summary>A persistent object as the data service hands it around.</summary>
    public interface IDataServiceObject : INotifier
    {
        object this[string propertyName] { get; set; }
        int ObjectID { get; }
        Guid GUID { get; set; }
        string Name { get; set; }
        /// <summary>Set on a Container child to delete it when its aggregate is saved or deleted.</summary>
        bool MarkForDeletion { get; set; }
        /// <summary>Child objects saved and loaded with this one.</summary>
        DataServiceCollection Container { get; }
    }

    /// <summary>Base of every persistent object: values live in a property bag keyed by column name.</summary>
    [DataContract]
    [Serializable]
    public class DataServiceObject : IDataServiceObject, IDisposable
    {
        /// <summary>Name of the object-id column (as where-clauses and the property bag name it).</summary>
        public const string ObjectIdField = "ObjectID";

        private Dictionary<string, object> values = new Dictionary<string, object>();
        private DataServiceCollection container;

        public DataServiceObject() { State = ObjectState.Added; }

        /// <summary>Names of the common columns (as the host's generated descriptors give them: constants, usable in attributes).</summary>
        public static class ObjectIDProperty { public const string PropertyName = "ObjectID", MethodName = "ObjectID"; }
        public static class GUIDProperty { public const string PropertyName = "GUID", MethodName = "GUID"; }
        public static class NameProperty { public const string PropertyName = "Name", MethodName = "Name"; }
        public static class DescriptionProperty { public const string PropertyName = "Description", MethodName = "Description"; }
        public static class FolderIDProperty { public const string PropertyName = "FolderID", MethodName = "FolderID"; }

        /// <summary>The stored value of a column, or null when none is stored.</summary>
        public virtual object this[string propertyName]
        {
            get { object v; return values.TryGetValue(propertyName, out v) ? v : null; }
            set { values[propertyName] = value; }
        }

        internal Dictionary<string, object> Values { get { return values; } set { values = value; loaded = new Dictionary<string, object>(value); } }
        private Dictionary<string, object> loaded = new Dictionary<string, object>();

        /// <summary>Properties changed since the object was loaded, with their old and new values.</summary>
        public Dictionary<string, Core.PropertyChangedEventArgs> ChangedPropertyDictionary
        {
            get
            {
                var d = new Dictionary<string, Core.PropertyChangedEventArgs>();
                foreach (var kv in values)
                {
                    object old; loaded.TryGetValue(kv.Key, out old);
                    if (!Equals(old, kv.Value)) d[kv.Key] = new Core.PropertyChangedEventArgs(kv.Key, old, kv.Value);
                }
                return d;
            }
        }

        public virtual int ObjectID
        {
            get { object v = this["ObjectID"]; return v == null ? 0 : (int)v; }
            set { this["ObjectID"] = value; }
        }
        public virtual Guid GUID
        {
            get { object v = this["GUID"]; return v == null ? Guid.Empty : (Guid)v; }
            set { this["GUID"] = value; }
        }
        public virtual string Name
        {
            get { return this["Name"] as string; }
            set { this["Name"] = value; }
        }
        public virtual string Description
        {
            get { return this["Description"] as string; }
            set { this["Description"] = value; }
        }
        public virtual bool Enabled
        {
            get { object v = this["Enabled"]; return v != null && (bool)v; }
            set { this["Enabled"] = value; }
        }
        public virtual bool Template
        {
            get { object v = this["Template"]; return v != null && (bool)v; }
            set { this["Template"] = value; }
        }
        public virtual int PartitionID
        {
            get { object v = this["PartitionID"]; return v == null ? 0 : (int)v; }
            set { this["PartitionID"] = value; }
        }
        public virtual Type ClassType { get { return GetType(); } }
        /// <summary>The object's type full name (the Galaxy add-ins register callbacks by it).</summary>
        public string TypeFullName { get { return GetType().FullName; } }
        public virtual string ApplicationServer { get { return this["ApplicationServer"] as string; } set { this["ApplicationServer"] = value; } }
        public virtual string ContextId { get { return this["ContextId"] as string; } set { this["ContextId"] = value; } }
        public virtual string ExtendedType { get { return this["ExtendedType"] as string; } set { this["ExtendedType"] = value; } }
        public virtual string ExternalID { get { return this["ExternalID"] as string; } set { this["ExternalID"] = value; } }
        public virtual string RoutingInfo { get { return this["RoutingInfo"] as string; } set { this["RoutingInfo"] = value; } }
        public virtual string cacheID { get { return this["cacheID"] as string; } set { this["cacheID"] = value; } }
        public virtual object Tag { get { return this["Tag"]; } set { this["Tag"] = value; } }
        public virtual bool MarkForDeletion
        {
            get { object v = this["MarkForDeletion"]; return v != null && (bool)v; }
            set { this["MarkForDeletion"] = value; }
        }

        /// <summary>Copies this object's plain values to a new object (the client's copy command).</summary>
        public virtual void CopyTo(IDataServiceObject newObject) { }

        /// <summary>What the audit log records for a create/change/delete (here: the message type and changes).</summary>
        protected virtual object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            return new object[] { messageType, args };
        }

        public ObjectState State { get; set; }

        /// <summary>Key of this object in the data service; null for an object not yet saved (it has no id yet).</summary>
        public ObjectKey ObjectKey { get { return ObjectID <= 0 ? null : new ObjectKey(GetType(), ObjectID) { GUID = GUID }; } }

        /// <summary>Light copy of this object's values.</summary>
        public virtual object OptimizedObject { get { return new CoreDSO(this); } }

        /// <summary>Child objects saved and loaded with this one.</summary>
        public DataServiceCollection Container
        {
            get { return container ?? (container = new DataServiceCollection(this)); }
        }

        /// <summary>The object whose Container holds this one.</summary>
        public DataServiceObject Aggregate { get; internal set; }

        /// <summary>Called by the data service after loading; loads aggregates when asked.</summary>
        protected virtual void Initialize(bool loadAggregateCollection)
        {
            Initialize(loadAggregateCollection, RemoteProxyOption.Default);
        }
        protected virtual void Initialize(bool loadAggregateCollection, RemoteProxyOption proxyOption) { }

        /// <summary>Called by the data service before saving.</summary>
        protected virtual void Validate() { }
        protected virtual void Validate(IDataServiceObject currentOperator) { Validate(); }

        /// <summary>Called by the data service to delete; the base removes this object.</summary>
        protected virtual void Delete() { ClientServerConnection.Instance.RemoveStored(this); }

        internal void RunInitialize(bool loadAggregateCollection) { Initialize(loadAggregateCollection); }
        internal void RunValidate(IDataServiceObject currentOperator) { Validate(currentOperator); }
        internal void RunDelete() { Delete(); }

        public override string ToString() { return Name ?? base.ToString(); }

        /// <summary>Releases the object (nothing held here).</summary>
        public void Dispose() { }
    }

    /// <summary>Light copy of a persistent object's values (what caches and callbacks carry).</summary>
    [Serializable]
    public class CoreDSO : IDataServiceObject
    {
        private readonly Dictionary<string, object> values;
        private readonly Type type;

        /// <summary>A new (unsaved) object's values, of the named type.</summary>
        public CoreDSO(string typeFullName) : this(new ObjectIdentifier { TypeFullName = typeFullName })
        {
            values.Clear();
            State = ObjectState.New;
        }

        /// <summary>A light copy holding only the identified object's key values.</summary>
        public CoreDSO(ObjectKey key) : this((ObjectIdentifier)key) { }

        public CoreDSO(ObjectIdentifier identifier)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(identifier.TypeFullName, false)).FirstOrDefault(t => t != null) ?? typeof(DataServiceObject);
            values = new Dictionary<string, object> { { "ObjectID", identifier.ObjectID }, { "GUID", identifier.Guid } };
        }

        public CoreDSO(DataServiceObject dso)
        {
            type = dso.GetType();
            values = new Dictionary<string, object>(dso.Values);
            State = dso.State == ObjectState.Added ? ObjectState.New : dso.State;
            original = new Dictionary<string, object>(dso.Values);
        }

        private readonly Dictionary<string, object> original;

        /// <summary>Names of the properties set to another value since this copy was made.</summary>
        public string[] ChangedProperties
        {
            get
            {
                return values.Where(kv => { object o; return !original.TryGetValue(kv.Key, out o) || !Equals(o, kv.Value); }).Select(kv => kv.Key).ToArray();
            }
        }

        /// <summary>The object's state when copied (an unsaved object is New).</summary>
        public ObjectState State { get; set; }
        public string TypeFullName { get { return type.FullName; } }
        public ObjectIdentifier ObjectIdentifier { get { return new ObjectIdentifier { TypeFullName = TypeFullName, ObjectID = ObjectID, Guid = GUID }; } }

        public object this[string propertyName]
        {
            get { object v; return values.TryGetValue(propertyName, out v) ? v : null; }
            set { values[propertyName] = value; }
        }
        internal Dictionary<string, object> Values { get { return values; } }
        /// <summary>Whether a value is stored under the property name.</summary>
        public bool ContainsKey(string propertyName) { return values.ContainsKey(propertyName); }
        public Type ObjectType { get { return type; } }
        /// <summary>The values by property name.</summary>
        public CoreDSO Indexer { get { return this; } }
        public bool MarkForDeletion { get; set; }
        public int ObjectID { get { object v = this["ObjectID"]; return v == null ? 0 : (int)v; } }
        public Guid GUID { get { object v = this["GUID"]; return v == null ? Guid.Empty : (Guid)v; } set { this["GUID"] = value; } }
        public string Name { get { return this["Name"] as string; } set { this["Name"] = value; } }
        public ObjectKey ObjectKey { get { return new ObjectKey(type, ObjectID) { GUID = GUID }; } }
        public object OptimizedObject { get { return this; } }

        /// <summary>Light copies of the object's aggregates (loaded as the data service loads them), each
        /// carrying its type's full name under "ClassType".</summary>
        DataServiceCollection IDataServiceObject.Container { get { return ClientServerConnection.Materialize(type, values, true).Container; } }

        public IEnumerable<CoreDSO> Container
        {
            get
            {
                return ClientServerConnection.Materialize(type, values, true).Container
                    .Select(child => { var copy = new CoreDSO(child); copy["ClassType"] = child.GetType().FullName; return copy; })
                    .ToList();
            }
        }

        /// <summary>The full object these values belong to.</summary>
        public DataServiceObject ToDataServiceObject()
        {
            return ClientServerConnection.Materialize(type, values, false);
        }
    }

    /// <summary>A collection of persistent objects.</summary>
    public interface IDataServiceCollection : IEnumerable<DataServiceObject>, IDisposable
    {
        int Count { get; }
        DataServiceObject this[int index] { get; }
        bool LoadContainerOnEnumeration { get; set; }
        /// <summary>The collection as a table: one row per object, one column per stored property.</summary>
        System.Data.DataTable DataTable { get; }
    }

    /// <summary>Objects found by the data service, or the Container of an object.</summary>
    public class DataServiceCollection : IDataServiceCollection, ICollection<DataServiceObject>
    {
        private readonly List<DataServiceObject> items = new List<DataServiceObject>();
        private readonly DataServiceObject owner;

        public DataServiceCollection() { LoadContainerOnEnumeration = true; }
        internal DataServiceCollection(DataServiceObject owner) : this() { this.owner = owner; }

        /// <summary>Whether each object's own Container is loaded as the collection is walked.</summary>
        public bool LoadContainerOnEnumeration { get; set; }

        internal List<Func<DataServiceObject>> Pending { get; set; }

        private void Load()
        {
            if (Pending == null) return;
            var p = Pending; Pending = null;
            foreach (var make in p) items.Add(make());
        }

        public void Add(DataServiceObject item)
        {
            Load();
            if (owner != null) item.Aggregate = owner;
            items.Add(item);
        }
        public void Add(IDataServiceObject item) { Add((DataServiceObject)item); }
        public bool Remove(DataServiceObject item) { Load(); return items.Remove(item); }
        public bool Contains(IDataServiceObject item) { Load(); return items.Contains(item as DataServiceObject); }
        // the rest of a collection (071's floor editor counts one cast to ICollection<DataServiceObject>)
        public bool Contains(DataServiceObject item) { return Contains((IDataServiceObject)item); }
        public void Clear() { Load(); items.Clear(); }
        public void CopyTo(DataServiceObject[] array, int arrayIndex) { Load(); items.CopyTo(array, arrayIndex); }
        public bool IsReadOnly { get { return false; } }
        /// <summary>The objects as an array.</summary>
        public DataServiceObject[] ToArray() { Load(); return items.ToArray(); }
        /// <summary>The objects as a table: one row an object, one column a stored property.</summary>
        public DataTable DataTable
        {
            get
            {
                Load();
                var table = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture };
                foreach (string name in items.SelectMany(i => i.Values.Keys).Distinct()) table.Columns.Add(name, typeof(object));
                foreach (DataServiceObject item in items) table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => item[c.ColumnName] ?? DBNull.Value).ToArray());
                return table;
            }
        }
        public void Dispose() { }
        public int Count { get { Load(); return items.Count; } }
        public DataServiceObject this[int index] { get { Load(); return items[index]; } }

        /// <summary>Light copies of the objects.</summary>
        public CoreDSO[] ToShellArray() { return this.Select(d => new CoreDSO(d)).ToArray(); }

        public IEnumerator<DataServiceObject> GetEnumerator()
        {
            if (Pending != null)
            {
                // Materialized on enumeration, so LoadContainerOnEnumeration set after the find applies.
                var p = Pending; Pending = null;
                foreach (var make in p) items.Add(make());
            }
            return items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A collection of light copies that can follow the data service live.</summary>
    public class ObservableDSOCollection : IEnumerable<CoreDSO>, IDisposable
    {
        private readonly List<CoreDSO> items = new List<CoreDSO>();
        private readonly CollectionCriteria criteria;
        private EventHandler created, changed, deleted;
        private bool live;

        internal ObservableDSOCollection(CollectionCriteria criteria, IEnumerable<CoreDSO> initial)
        {
            this.criteria = criteria;
            items.AddRange(initial);
        }

        public int Count { get { lock (items) return items.Count; } }

        // indexer the ITV2 virtual keypad (141) uses
        public CoreDSO this[int index] { get { lock (items) return items[index]; } }

        /// <summary>Follows creations, changes and deletions of matching objects, calling the handlers
        /// with the light copy as sender.</summary>
        public void LiveData(bool keepLive, EventHandler createdCallback, EventHandler changedCallback, EventHandler deletedCallback)
        {
            created = createdCallback; changed = changedCallback; deleted = deletedCallback;
            if (keepLive && !live) { ClientServerConnection.Instance.StoreChanged += OnStoreChanged; live = true; }
            if (!keepLive && live) { ClientServerConnection.Instance.StoreChanged -= OnStoreChanged; live = false; }
        }

        private void OnStoreChanged(object sender, StoreChangeEventArgs e)
        {
            CoreDSO copy = null;
            lock (items)
            {
                int i = items.FindIndex(c => c.ObjectType == e.Type && c.ObjectID == e.ObjectID);
                if (e.Kind == StoreChangeKind.Created)
                {
                    if (!ClientServerConnection.Matches(e.Type, e.Values, criteria.TypeFullName, criteria.WhereClause, criteria.Arguments)) return;
                    copy = new CoreDSO(ClientServerConnection.Materialize(e.Type, e.Values, false));
                    items.Add(copy);
                }
                else if (i < 0)
                {
                    return;
                }
                else if (e.Kind == StoreChangeKind.Changed)
                {
                    copy = new CoreDSO(ClientServerConnection.Materialize(e.Type, e.Values, false));
                    items[i] = copy;
                }
                else
                {
                    copy = items[i];
                    items.RemoveAt(i);
                }
            }
            EventHandler h = e.Kind == StoreChangeKind.Created ? created : e.Kind == StoreChangeKind.Changed ? changed : deleted;
            if (h != null) h(copy, e.EventArgs);
        }

        public IEnumerator<CoreDSO> GetEnumerator() { lock (items) return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Dispose()
        {
            if (live) { ClientServerConnection.Instance.StoreChanged -= OnStoreChanged; live = false; }
            lock (items) items.Clear();
        }
    }

    /// <summary>A device object.</summary>
    [DataContract]
    [Serializable]
    public class CoreDevice : DataServiceObject
    {
        /// <summary>The device's health value (ITV2 client 124 copies it between zones).</summary>
        public virtual int CurrentHealth { get { object v = this["CurrentHealth"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["CurrentHealth"] = value; } }
        /// <summary>Raised when a property of the device changes (bound views); the stand-in never raises it.</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public virtual CommunicationStateEnum CommunicationStatus
        {
            get { object v = this["CommunicationStatus"]; return v == null ? CommunicationStateEnum.Unknown : (CommunicationStateEnum)v; }
            set { this["CommunicationStatus"] = value; }
        }
        public virtual int FolderID
        {
            get { object v = this["FolderID"]; return v == null ? 0 : (int)v; }
            set { this["FolderID"] = value; }
        }
        public virtual DateTime LastModifiedTime
        {
            get { object v = this["LastModifiedTime"]; return v == null ? DateTime.MinValue : (DateTime)v; }
            set { this["LastModifiedTime"] = value; }
        }
    }

    /// <summary>A device that hangs off another device (zone, output, reader...).</summary>
    [DataContract]
    [Serializable]
    public class CoreEdgeDevice : CoreDevice
    {
        public virtual Guid DeviceGUID
        {
            get { object v = this["DeviceGUID"]; return v == null ? Guid.Empty : (Guid)v; }
            set { this["DeviceGUID"] = value; }
        }
        public virtual string Altitude
        {
            get { return this["Altitude"] as string; }
            set { this["Altitude"] = value; }
        }
        public virtual string Device
        {
            get { return this["Device"] as string; }
            set { this["Device"] = value; }
        }
        public virtual string Latitude
        {
            get { return this["Latitude"] as string; }
            set { this["Latitude"] = value; }
        }
        public virtual string Longitude
        {
            get { return this["Longitude"] as string; }
            set { this["Longitude"] = value; }
        }
        public virtual string Zoom
        {
            get { return this["Zoom"] as string; }
            set { this["Zoom"] = value; }
        }
    }

    /// <summary>A folder in the object tree.</summary>
    [DataContract]
    [Serializable]
    public class CoreFolder : DataServiceObject { }

    /// <summary>A group of objects.</summary>
    [DataContract]
    [Serializable]
    public class CoreGroup : CoreFolder
    {
        public virtual bool IsSite
        {
            get { object v = this["IsSite"]; return v != null && (bool)v; }
            set { this["IsSite"] = value; }
        }
        public virtual bool Protected
        {
            get { object v = this["Protected"]; return v != null && (bool)v; }
            set { this["Protected"] = value; }
        }
    }

    /// <summary>A link from a parent object to a child object.</summary>
    [DataContract]
    [Serializable]
    public class CoreObjectLink : DataServiceObject { }

    /// <summary>Maps a class to its table.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PersistentClassAttribute : Attribute
    {
        public PersistentClassAttribute(string tableName) { TableName = tableName; }
        public PersistentClassAttribute(string tableName, bool flag) { TableName = tableName; }
        public string TableName { get; private set; }
    }

    /// <summary>Maps a property to its column.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistentPropertyAttribute : Attribute
    {
        public PersistentPropertyAttribute(string columnName, DbType dbType) { ColumnName = columnName; DbType = dbType; }
        public string ColumnName { get; private set; }
        public string SourceColumn { get { return ColumnName; } }
        public DbType DbType { get; private set; }
        public bool Nullable { get; set; }
        public bool IsIndex { get; set; }
        public int Size { get; set; }
        public bool PrimaryKey { get; set; }
        public bool AutoGenerated { get; set; }
        public object DefaultValue { get; set; }
        public DateTimeKind DateTimeKind { get; set; }
    }

    /// <summary>Marks a property whose value the client caches with another property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyCacheEnabledAttribute : Attribute
    {
        public PropertyCacheEnabledAttribute(string propertyName) { PropertyName = propertyName; }
        public PropertyCacheEnabledAttribute() { }
        public string PropertyName { get; set; }
    }
}
