// Stand-in for the LanneDex CrossFire server's client interface layer
// (LanneDex.CrossFire.Common.ClientInterfaceLayer): the connection to the data service, kept here in
// memory (objects by type and id; simple "Prop = ?" where-clauses joined by AND), client callbacks
// delivered in-process, named services (ServiceRequest), and the client interface engine's Notify.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;

namespace LanneDex.CrossFire.Common.ClientInterfaceLayer
{
    /// <summary>The host service that sends notifications to clients.</summary>
    public interface IClientInterfaceEngine
    {
        void Notify(object sender, EventArgs args, bool immediate);
    }

    /// <summary>How a journal message is stored and delivered.</summary>
    public enum NotificationType
    {
        None = 0,
        Unknown,
        DatabaseAndLog,
        DatabaseStorageOnly,
        LogStorageOnly,
        Journal,
        JournalMessage,
        JournalMessageRequeue,
        PersistJournalMessage,
        NotPersistJournalMessage,
        LanneDexEventMessage,
        LogItemArrived,
        NonPersistent,
        Persistent,
        PersistentAlarm,
        Persistentmessage,
        PersistentmessagebuthidefromSecurityCentreMessageflow,
        Report,
        WriteBackOnly,
    }

    /// <summary>Types the host's serializer must know to carry notifications.</summary>
    public static class ServiceKnownTypesProvider
    {
        private static readonly List<Type> known = new List<Type>();
        public static void AddServiceKnownTypes(Type[] types)
        {
            lock (known) foreach (var t in types) if (!known.Contains(t)) known.Add(t);
        }
        public static Type[] KnownTypes { get { lock (known) return known.ToArray(); } }
    }

    internal enum StoreChangeKind { Created, Changed, Deleted }

    internal class StoreChangeEventArgs : EventArgs
    {
        public StoreChangeKind Kind;
        public Type Type;
        public int ObjectID;
        public Dictionary<string, object> Values;
        public EventArgs EventArgs;
    }

    /// <summary>The in-process client interface engine: Notify delivers to the registered client
    /// callbacks and keeps what it was sent.</summary>
    public class ClientInterfaceEngine : IClientInterfaceEngine
    {
        private readonly List<KeyValuePair<object, EventArgs>> sent = new List<KeyValuePair<object, EventArgs>>();
        public void Notify(object sender, EventArgs args, bool immediate)
        {
            lock (sent) sent.Add(new KeyValuePair<object, EventArgs>(sender, args));
            if (sender is Objects.JournalLog) Objects.Journaling.Record((Objects.JournalLog)sender);
            ClientServerConnection.Instance.Deliver(sender, args, null);
        }
        /// <summary>Notifications sent so far (sender, args), oldest first.</summary>
        public KeyValuePair<object, EventArgs>[] Sent { get { lock (sent) return sent.ToArray(); } }
    }

    /// <summary>The server components' connection to the data service.</summary>
    public class ClientServerConnection
    {
        private static ClientServerConnection instance = new ClientServerConnection();
        public static ClientServerConnection Instance { get { return instance; } }

        /// <summary>Starts again with an empty store, no callbacks and a fresh client interface engine.</summary>
        public static void Reset() { instance = new ClientServerConnection(); }

        /// <summary>A Windows-service host's connection to the server (PelvoLia 007): always connected here; HeartBeat
        /// marks the connection as a heartbeating server component; LostServerCommunication is never raised; Dispose
        /// releases nothing.</summary>
        public bool ConnectToServer() { return true; }
        public bool HeartBeat { get; set; }
        public static event EventHandler LostServerCommunication { add { } remove { } }
        public void Dispose() { }

        private readonly object sync = new object();
        private readonly Dictionary<Type, SortedDictionary<int, Dictionary<string, object>>> store = new Dictionary<Type, SortedDictionary<int, Dictionary<string, object>>>();
        private readonly List<Callback> callbacks = new List<Callback>();
        private readonly Dictionary<string, object> services = new Dictionary<string, object>();
        private int nextId = 1;

        internal event EventHandler<StoreChangeEventArgs> StoreChanged;

        private class Callback
        {
            public Type ArgsType;
            public string[] TypeNames;
            public EventHandler Handler;
            public NotificationReturn Return;
            public List<string[]> Properties;
            public ObjectKey Key;
        }

        public ClientServerConnection()
        {
            Engine = new ClientInterfaceEngine();
            RegisterService(typeof(IClientInterfaceEngine).FullName, Engine);
            RegisterService(typeof(IDataServiceEngine).FullName, new DataServiceEngine());
        }

        /// <summary>The in-process engine behind the IClientInterfaceEngine service.</summary>
        public ClientInterfaceEngine Engine { get; private set; }

        /// <summary>Makes an object answer ServiceRequest calls for the service name.</summary>
        public void RegisterService(string serviceTypeName, object service)
        {
            lock (sync) services[serviceTypeName] = service;
        }

        #region objects

        /// <summary>A new, unsaved object of the type.</summary>
        public object CreateObject(Type type)
        {
            var o = Activator.CreateInstance(type, true);
            var dso = o as DataServiceObject;
            if (dso != null) dso.State = ObjectState.Added;
            return o;
        }

        /// <summary>Validates and saves the object and its Container, giving new ones an id and GUID.</summary>
        public ServerResult PersistObject(DataServiceObject dso, object currentOperator = null)
        {
            dso.RunValidate(currentOperator as IDataServiceObject);
            StoreChangeEventArgs change;
            lock (sync)
            {
                // an existing object goes back into the row it is stored in (one read through ForceUpcastFromBaseType is stored as its base type)
                Type storedType = StoredType(dso.GetType(), dso.ObjectID);
                var table = Table(storedType);
                bool isNew = dso.ObjectID <= 0 || !table.ContainsKey(dso.ObjectID);
                if (isNew)
                {
                    // a new row holds every column, as a database row does: one not set with its default (a cache's "Template = ?"
                    // finds it, a change notice's old value is that default)
                    foreach (var kv in Defaults(dso.GetType())) if (!dso.Values.ContainsKey(kv.Key)) dso.Values[kv.Key] = kv.Value;
                    if (dso.ObjectID <= 0) dso.Values["ObjectID"] = nextId++;
                    else nextId = Math.Max(nextId, dso.ObjectID + 1);
                    if (dso.GUID == Guid.Empty) dso.GUID = Guid.NewGuid();
                    table[dso.ObjectID] = Copy(dso.Values);
                    change = new StoreChangeEventArgs { Kind = StoreChangeKind.Created, EventArgs = new ObjectCreatedEventArgs(dso.GetType(), dso.GUID, dso.Name) };
                }
                else
                {
                    var old = table[dso.ObjectID];
                    var changed = dso.Values.Where(kv => !old.ContainsKey(kv.Key) || !Equals(old[kv.Key], kv.Value))
                        .Select(kv => new Core.PropertyChangedEventArgs(kv.Key, old.ContainsKey(kv.Key) ? old[kv.Key] : null, kv.Value)).ToArray();
                    table[dso.ObjectID] = Copy(dso.Values);
                    change = new StoreChangeEventArgs { Kind = StoreChangeKind.Changed, EventArgs = new ObjectChangedEventArgs(changed) };
                }
                change.Type = storedType;
                change.ObjectID = dso.ObjectID;
                change.Values = new Dictionary<string, object>(dso.Values);
            }
            dso.State = ObjectState.Existing;
            foreach (DataServiceObject child in dso.Container.ToList())
            {
                child.Aggregate = dso;
                PersistObject(child, currentOperator);
            }
            Raise(change);
            return new ServerResult { OperationResult = dso };
        }

        /// <summary>The object with this key (loaded with its aggregates), or null.</summary>
        public object FindObject(ObjectKey key)
        {
            Dictionary<string, object> row;
            lock (sync)
            {
                if (key == null || key.ClassType == null || !Table(StoredType(key.ClassType, key.ObjectID)).TryGetValue(key.ObjectID, out row)) return null;
                row = new Dictionary<string, object>(row);
            }
            Type stored = StoredType(key.ClassType, key.ObjectID);
            return Materialize(UpcastsFrom(key.ClassType, stored) ? key.ClassType : stored, row, true);
        }

        /// <summary>The object with this key, or null (aggregates loaded when asked).</summary>
        // parameter names as the Galaxy client (047) passes them by name; the flag is not used here
        public object FindObject(ObjectKey dataObjectKey, bool throwOnFail)
        {
            return FindObject(dataObjectKey);
        }

        /// <summary>The first object of the type matching the where-clause, or null.</summary>
        public IDataServiceObject FindObject(Type type, string whereClause, object[] arguments, bool loadAggregates)
        {
            return ((DataServiceCollection)FindCollection(type, whereClause, arguments)).FirstOrDefault();
        }

        /// <summary>Applies several updates, each an object[] { ObjectKey, string[] propertyNames, object[] values }.</summary>
        public void BulkUpdateObject(object[] updates, bool flag = false)
        {
            foreach (object[] u in updates)
                if (u != null) UpdateObject((ObjectKey)u[0], (string[])u[1], (object[])u[2]);
        }

        /// <summary>Sets the named properties of the object with the key (as UpdateObject).</summary>
        public ServerResult UpdateObjectById(ObjectKey key, string[] propertyNames, object[] values, bool flag)
        {
            return UpdateObject(key, propertyNames, values);
        }

        /// <summary>Deletes the identified object (named by the OTIS driver, 117).</summary>
        public ServerResult DeleteObjectById(DataServiceLayer.ObjectIdentifier identifier)
        {
            return DeleteObjectsById(new[] { identifier });
        }

        /// <summary>Deletes the identified objects.</summary>
        public ServerResult DeleteObjectsById(DataServiceLayer.ObjectIdentifier[] identifiers)
        {
            foreach (var id in identifiers ?? new DataServiceLayer.ObjectIdentifier[0])
            {
                var dso = FindCoreDSO(id, false) as CoreDSO;
                if (dso != null) DeleteObject(dso.ObjectKey);
            }
            return new ServerResult();
        }

        /// <summary>The object of the type with this id, or null.</summary>
        public object FindObject(Type type, int objectID)
        {
            return FindObject(new ObjectKey(type, objectID));
        }

        /// <summary>The first object of the type (or derived) matching the where-clause, or null.</summary>
        public DataServiceObject FindObject(Type type, string whereClause, params object[] arguments)
        {
            return ((DataServiceCollection)FindCollection(type, whereClause, arguments)).FirstOrDefault();
        }

        /// <summary>Light copy of the identified object (found by type and id), or null.</summary>
        /// <summary>The object of the identifier (the TK kiosk add-in, 106, gives no flag).</summary>
        public object FindCoreDSO(DataServiceLayer.ObjectIdentifier identifier) { return FindCoreDSO(identifier, false); }

        public object FindCoreDSO(DataServiceLayer.ObjectIdentifier identifier, bool flag)
        {
            return FindCoreDSO(identifier.TypeFullName, "ObjectID = ?", new object[] { identifier.ObjectID }, flag);
        }

        /// <summary>Light copy of the first object of the type matching the where-clause, or null.</summary>
        public object FindCoreDSO(string ObjectType, string whereClause, object[] arguments, bool partialLoading)
        {
            return Select(new CollectionCriteria(ObjectType, whereClause, arguments)).Select(r => new CoreDSO(Materialize(r.Key, r.Value, false))).FirstOrDefault();
        }

        /// <summary>As FindCollection, sorted by the named properties (the in-memory store keeps id order).</summary>
        public object FindCollection(Type type, string whereClause, object[] arguments, string[] orderBy)
        {
            return FindCollection(type, whereClause, arguments);
        }

        /// <summary>Every object of the type (BelreRen client 074).</summary>
        public object FindCollection(Type type) { return FindCollection(type, null, null); }

        /// <summary>Objects of the type (or derived) matching the where-clause ("A = ? AND B = ?"; null = all).</summary>
        public object FindCollection(Type type, string whereClause, params object[] arguments)
        {
            return FindCollection(new CollectionCriteria(type.FullName, whereClause, arguments));
        }

        public object FindCollection(CollectionCriteria criteria)
        {
            var coll = new DataServiceCollection();
            coll.Pending = Select(criteria).Select(r => (Func<DataServiceObject>)(() => Materialize(r.Key, r.Value, coll.LoadContainerOnEnumeration))).ToList();
            return coll;
        }

        /// <summary>Light copies of the matching objects, able to follow changes (LiveData).</summary>
        public object FindObservableCollection(CollectionCriteria criteria, bool flag = false, CultureInfo culture = null)
        {
            return new ObservableDSOCollection(criteria, Select(criteria).Select(r => new CoreDSO(Materialize(r.Key, r.Value, false))).ToList());
        }

        /// <summary>Sets the named properties (through the object's own property when it has one) and
        /// notifies the ObjectChanged callbacks. Names and values go pairwise.</summary>
        public ServerResult UpdateObject(ObjectKey key, string[] propertyNames, object[] propertyValues)
        {
            if (propertyNames == null || propertyValues == null || propertyNames.Length != propertyValues.Length)
                throw new ArgumentException("propertyNames and propertyValues must pair up");
            Dictionary<string, object> row;
            Type storedType;
            DataServiceObject dso;
            // read, set and written back under one lock, so that two updates of one object at once (a Galaxy panel's command
            // and alarm channel status as it connects) both stay, as a database keeps both columns
            lock (sync)
            {
                storedType = StoredType(key.ClassType, key.ObjectID);
                if (!Table(storedType).TryGetValue(key.ObjectID, out row)) throw new InvalidOperationException("No object " + key);
                dso = Materialize(storedType, new Dictionary<string, object>(row), false);
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    PropertyInfo p = dso.GetType().GetProperty(propertyNames[i], BindingFlags.Public | BindingFlags.Instance);
                    if (p == null || !p.CanWrite || p.GetIndexParameters().Length > 0)
                        throw new ArgumentException("No property " + propertyNames[i] + " on " + dso.GetType().FullName);
                    // a database keeps an enum by its number: a value of another enum type is the property's own of that number
                    // (109 resets a Galaxy output's ActiveStatus with a GalaxyOutputActions value)
                    p.SetValue(dso, p.PropertyType.IsEnum && propertyValues[i] is Enum ? Enum.ToObject(p.PropertyType, propertyValues[i]) : propertyValues[i], null);
                }
                Table(storedType)[key.ObjectID] = Copy(dso.Values);
            }
            var changed = propertyNames.Select((n, i) => new Core.PropertyChangedEventArgs(n, row.ContainsKey(n) ? row[n] : null, propertyValues[i])).ToArray();
            // as the data service does, writing every property with the value it already holds is no change (the OTIS driver 117
            // rewrites a DEC's ScheduledOperationMode from its own change handler)
            if (changed.Any(c => !Equals(c.OldValue, dso.Values.ContainsKey(c.Property) ? dso.Values[c.Property] : c.NewValue))) Raise(new StoreChangeEventArgs { Kind = StoreChangeKind.Changed, Type = storedType, ObjectID = key.ObjectID, Values = new Dictionary<string, object>(dso.Values), EventArgs = new ObjectChangedEventArgs(changed) });
            return new ServerResult { OperationResult = dso };
        }

        /// <summary>Deletes the object through its own Delete.</summary>
        public ServerResult DeleteObject(ObjectKey key)
        {
            var dso = FindObject(key) as DataServiceObject;
            if (dso != null) dso.RunDelete();
            return new ServerResult { OperationResult = dso };
        }

        internal void RemoveStored(DataServiceObject dso)
        {
            Dictionary<string, object> row;
            lock (sync)
            {
                var table = Table(dso.GetType());
                if (!table.TryGetValue(dso.ObjectID, out row)) return;
                table.Remove(dso.ObjectID);
            }
            dso.State = ObjectState.Deleted;
            Raise(new StoreChangeEventArgs { Kind = StoreChangeKind.Deleted, Type = dso.GetType(), ObjectID = dso.ObjectID, Values = row, EventArgs = new ObjectDeletedEventArgs(dso.ObjectKey) });
        }

        #endregion

        #region callbacks and services

        /// <summary>Calls the handler when args of that type are raised for an object of one of the
        /// named types (or a type derived from one); for object changes, only when one of the listed
        /// properties changed.</summary>
        public void RegisterTypeClientCallback(Type eventArgsType, string[] typeFullNames, EventHandler callback, NotificationReturn notificationReturn = NotificationReturn.None, List<string[]> clientNotificationProperties = null)
        {
            lock (sync) callbacks.Add(new Callback { ArgsType = eventArgsType, TypeNames = typeFullNames, Handler = callback, Return = notificationReturn, Properties = clientNotificationProperties });
        }

        // overloads by type name the ITV2 virtual keypad (141, 134) uses
        public void RegisterTypeClientCallback(string eventArgsTypeFullName, string[] typeFullNames, EventHandler callback)
        {
            RegisterTypeClientCallback(ResolveArgsType(eventArgsTypeFullName), typeFullNames, callback);
        }

        public void UnRegisterServerDirectClientCallback(string eventArgsTypeFullName, string[] typeFullNames)
        {
            var argsType = ResolveArgsType(eventArgsTypeFullName);
            lock (sync) callbacks.RemoveAll(c => c.ArgsType == argsType && c.TypeNames != null && c.TypeNames.Any(typeFullNames.Contains));
        }

        private static Type ResolveArgsType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null) ?? typeof(EventArgs);
        }

        /// <summary>Calls the handler when args of that type are sent for the object with that key.</summary>
        // overload with a notification mode the ITV2 client (124) uses; the stand-in delivers the same way
        public void RegisterObjectKeyClientCallback(Type eventArgsType, ObjectKey key, EventHandler callback, NotificationReturn notificationReturn)
        {
            RegisterObjectKeyClientCallback(eventArgsType, key, callback);
        }

        public void RegisterObjectKeyClientCallback(Type eventArgsType, ObjectKey key, EventHandler callback)
        {
            lock (sync) callbacks.Add(new Callback { ArgsType = eventArgsType, Key = key, Handler = callback });
        }

        /// <summary>Stops calling the handler for args of that type.</summary>
        public void UnregisterClientCallback(Type eventArgsType, EventHandler callback)
        {
            lock (sync) callbacks.RemoveAll(c => c.ArgsType == eventArgsType && c.Handler == callback);
        }

        /// <summary>Calls a method of a named service with the arguments.</summary>
        // parameter names as the Galaxy client (047) passes them by name
        public ServerResult ServiceRequest(string interfaceName, string methodName, params object[] args)
        {
            object service;
            lock (sync)
            {
                if (!services.TryGetValue(interfaceName, out service)) throw new InvalidOperationException("No service " + interfaceName);
            }
            object[] arguments = args;
            int n = arguments == null ? 0 : arguments.Length;
            MethodInfo m = service.GetType().GetMethods().FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == n);
            if (m == null) throw new MissingMethodException(interfaceName, methodName);
            try { object r = m.Invoke(service, arguments); return r as ServerResult ?? new ServerResult { OperationResult = r }; }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>The same call as the ITV2 driver (144) makes it, naming its arguments "parameters".</summary>
        public ServerResult ServiceRequest(string serviceTypeName, string methodName, object[] parameters, params object[] unused)
        {
            return ServiceRequest(serviceTypeName, methodName, parameters);
        }

        internal void Deliver(object sender, EventArgs args, Func<bool, object> objectParent)
        {
            if (sender == null || args == null) return;
            Type senderType = sender is CoreDSO ? ((CoreDSO)sender).ObjectType : sender.GetType();
            List<Callback> targets;
            lock (sync)
            {
                targets = callbacks.Where(c => c.ArgsType.IsInstanceOfType(args) && (c.Key != null ? sender is INotifier && c.Key.Equals(((INotifier)sender).ObjectKey) : c.TypeNames == null ? c.ArgsType != typeof(EventArgs) : TypeChain(senderType).Any(t => c.TypeNames.Contains(t.FullName)))).ToList();
            }
            var echoes = new List<Action>();
            foreach (var c in targets)
            {
                var changedArgs = args as ObjectChangedEventArgs;
                if (changedArgs != null && c.Properties != null && c.Properties.Count > 0)
                {
                    var wanted = c.Properties.SelectMany(p => p).ToList();
                    if (!changedArgs.ChangedProperties.Any(p => wanted.Contains(p.Property))) continue;
                }
                // a stored object's notice comes in the form its handler reads (each reads one), by how it registered: the deleted
                // object's key (063's, 064's and 117's personnel deletions); the light copy (CoreDSO) for the queued and background
                // ones (063's, 064's and 117's personnel and clearance-pair creations, 064's and 117's credential deletions, 109's
                // zone changes, 144's creations), and a clearance pair's with None (102 reads its transaction counters from it); else
                // the object itself, loaded with its Container (the drivers' manual actions, 144's personnel, partition, zone and
                // output changes and deletions, 117's and 064's personnel and credential changes, 102's personnel and credentials)
                bool light = LightCopy.Contains(c.Return) || c.Return == NotificationReturn.None && changedArgs == null && TypeChain(senderType).Any(t => t.Name == "PersonnelClearancePair");
                object s = objectParent == null || light ? sender : KeyOnly.Contains(c.Return) ? (object)((INotifier)sender).ObjectKey : objectParent(true);
                if (c.Key == null) { c.Handler(s, args); continue; }
                var keyed = c;
                echoes.Add(() =>
                {
                    bool live;
                    lock (sync) live = callbacks.Contains(keyed);
                    try { if (live) keyed.Handler(s, args); }
                    catch (Exception e) { Console.Error.WriteLine("callback on " + keyed.Key + ": " + e.Message); }
                });
            }
            // a callback on one object's key is a client's: the server's echo reaches it over the wire once the notice has been
            // delivered here (a tenth of a second on), if it is still registered then (124's zone bypass and reset and system test
            // notify again from it, and unregister once their own Notify has returned)
            if (echoes.Count > 0) System.Threading.ThreadPool.QueueUserWorkItem(_ => { System.Threading.Thread.Sleep(100); echoes.ForEach(e => e()); });
        }

        private static readonly NotificationReturn[] KeyOnly = { NotificationReturn.Immediate, NotificationReturn.WaitForProcessingToStart, NotificationReturn.WaitForCallbackCompletion };
        private static readonly NotificationReturn[] LightCopy = { NotificationReturn.BackgroundProcess, NotificationReturn.DeferredWithQueuing, NotificationReturn.RaiseAfterNotification,
            NotificationReturn.WaitForProcessingToComplete, NotificationReturn.ReturnPropertyChanges, NotificationReturn.ImmediatelyAndWaitForCallbackCompletion,
            NotificationReturn.ImmediateReturn, NotificationReturn.ARStandardReturnViaClientInterface, NotificationReturn.WaitForExecution };

        private void Raise(StoreChangeEventArgs e)
        {
            var h = StoreChanged;
            if (h != null) h(this, e);
            var values = e.Values;
            var type = e.Type;
            var copy = new CoreDSO(Materialize(type, values, false));
            // one save or deletion is a transaction of one change, as its notice's light copy tells (102 reads the counters)
            copy["NumberOfChangesThisTransaction"] = 1;
            copy["ProcessingOrder"] = 0;
            Deliver(copy, e.EventArgs, loadAggregates => Materialize(type, values, loadAggregates));
        }

        #endregion

        #region store helpers

        /// <summary>The type the object with this id is stored under: the key's own type, else a base or derived
        /// type of it holding that id (a key may name an object by its base or C-CURE type, as the BelreRen driver does).</summary>
        private Type StoredType(Type keyType, int objectID)
        {
            lock (sync)
            {
                if (Table(keyType).ContainsKey(objectID)) return keyType;
                foreach (var entry in store)
                    if ((keyType.IsAssignableFrom(entry.Key) || entry.Key.IsAssignableFrom(keyType)) && entry.Value.ContainsKey(objectID)) return entry.Key;
                return keyType;
            }
        }

        /// <summary>Whether objects stored as that type are read back as the type asked for: the base type its
        /// ForceUpcastFromBaseType names (124 asks for Itv2CCurePartition and finds the partitions 144's synchronization stores as
        /// Itv2IntrusionPartition).</summary>
        private static bool UpcastsFrom(Type asked, Type stored)
        {
            return asked != null && asked.GetCustomAttributes(typeof(ForceUpcastFromBaseTypeAttribute), false).Any(a => ((ForceUpcastFromBaseTypeAttribute)a).BaseTypeToUpcast == stored.FullName);
        }

        private SortedDictionary<int, Dictionary<string, object>> Table(Type type)
        {
            SortedDictionary<int, Dictionary<string, object>> t;
            if (!store.TryGetValue(type, out t)) store[type] = t = new SortedDictionary<int, Dictionary<string, object>>();
            return t;
        }

        private List<KeyValuePair<Type, Dictionary<string, object>>> Select(CollectionCriteria criteria)
        {
            var result = new List<KeyValuePair<Type, Dictionary<string, object>>>();
            Type asked = criteria.TypeFullName == null ? null : TypeManager.Instance[criteria.TypeFullName];
            lock (sync)
            {
                foreach (var table in store)
                {
                    bool upcast = UpcastsFrom(asked, table.Key);
                    foreach (var row in table.Value.Values)
                        if (Matches(table.Key, row, upcast ? null : criteria.TypeFullName, criteria.WhereClause, criteria.Arguments) && InMatches(row, criteria.InStatementInfo))
                            result.Add(new KeyValuePair<Type, Dictionary<string, object>>(upcast ? asked : table.Key, new Dictionary<string, object>(row)));
                }
            }
            if (criteria.PageSize > 0)
                result = result.Skip(Math.Max(0, criteria.PageNumber - 1) * criteria.PageSize).Take(criteria.PageSize).ToList();
            return result;
        }

        private static bool InMatches(Dictionary<string, object> row, InStatementInfo info)
        {
            if (info == null || info.InStatementPropertyName == null) return true;
            object have;
            row.TryGetValue(info.InStatementPropertyName, out have);
            return (info.InStatementValues ?? new object[0]).Any(v => SameValue(have, v));
        }

        /// <summary>The object of the type with that id, or null.</summary>
        public object FindObject(Type type, int objectID, bool loadAggregates)
        {
            return FindObject(new ObjectKey(type, objectID));
        }

        private static IEnumerable<Type> TypeChain(Type t)
        {
            for (; t != null; t = t.BaseType) yield return t;
        }

        internal static bool Matches(Type type, Dictionary<string, object> row, string typeFullName, string whereClause, object[] arguments)
        {
            if (typeFullName != null && !TypeChain(type).Any(t => t.FullName == typeFullName)) return false;
            if (string.IsNullOrWhiteSpace(whereClause)) return true;
            // "A = ? OR B = ? ..." (one argument per term): any term matching (first named by the Veldadex client 071)
            string[] alternatives = Regex.Split(whereClause.Trim(), @"\s+OR\s+", RegexOptions.IgnoreCase);
            if (alternatives.Length > 1)
            {
                for (int i = 0; i < alternatives.Length; i++)
                    if (Matches(type, row, null, alternatives[i], new[] { arguments != null && i < arguments.Length ? arguments[i] : null })) return true;
                return false;
            }
            string[] terms = Regex.Split(whereClause.Trim(), @"\s+AND\s+", RegexOptions.IgnoreCase);
            int arg = 0;
            foreach (string term in terms)
            {
                // "Prop != ?" / "Prop <> ?" too: the ITV2 client (124) excludes the edited object that way; a quoted literal in
                // place of the ? (072's "GroupType = '…'") is compared as it is, a bare number (074's "Template=0") as a number
                Match m = Regex.Match(term.Trim().Trim('(', ')'), @"^\[?(\w+)\]?\s*(=|!=|<>)\s*(?:\?|'([^']*)'|(-?\d+))$");
                if (!m.Success) throw new NotSupportedException("The in-memory data service answers only 'Prop = ?' (or '!=', or a quoted literal or number) clauses: " + whereClause);
                object want = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Success ? long.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture) : arguments != null && arg < arguments.Length ? arguments[arg++] : null;
                object have;
                if (!row.TryGetValue(m.Groups[1].Value, out have))
                {
                    var k = row.Keys.FirstOrDefault(x => string.Equals(x.Trim(), m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                    have = k == null ? null : row[k];
                }
                // a database keeps the class of every row: an unseeded ClassType is the stored type's full name, or a base's it is asked by
                if (have == null && m.Groups[1].Value == "ClassType") have = TypeChain(type).Select(t => t.FullName).FirstOrDefault(n => SameValue(n, want)) ?? type.FullName;
                if (SameValue(have, want) == (m.Groups[2].Value != "=")) return false;
            }
            return true;
        }

        private static bool SameValue(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (a.Equals(b)) return true;
            // a number as a database compares it: an enum by its number, a bool as 0 or 1
            if ((a is Enum || a is bool || IsIntegral(a)) && (b is Enum || b is bool || IsIntegral(b)))
                return Convert.ToInt64(a, CultureInfo.InvariantCulture) == Convert.ToInt64(b, CultureInfo.InvariantCulture);
            return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsIntegral(object o)
        {
            return o is int || o is long || o is short || o is byte || o is uint || o is ushort || o is sbyte || o is ulong;
        }

        /// <summary>The values as a database row holds them apart from their object: an array (a landing matrix) copied, not shared.</summary>
        private static Dictionary<string, object> Copy(Dictionary<string, object> values)
        {
            return values.ToDictionary(kv => kv.Key, kv => kv.Value is Array ? ((Array)kv.Value).Clone() : kv.Value);
        }

        /// <summary>The value columns of the type with their defaults (a text column's is null): each value property of a blank object
        /// written back with what it reads.</summary>
        private static Dictionary<string, object> Defaults(Type type)
        {
            var blank = (DataServiceObject)Activator.CreateInstance(type, true);
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0 || !p.PropertyType.IsValueType) continue;
                try { p.SetValue(blank, p.GetValue(blank, null), null); } catch (Exception) { }
            }
            return blank.Values;
        }

        /// <summary>A fresh object of the type holding a copy of the values, as loaded from storage.</summary>
        internal static DataServiceObject Materialize(Type type, Dictionary<string, object> values, bool loadAggregates)
        {
            var dso = (DataServiceObject)Activator.CreateInstance(type, true);
            dso.Values = Copy(values);
            dso.State = ObjectState.Existing;
            dso.RunInitialize(loadAggregates);
            return dso;
        }

        #endregion
    }
}
