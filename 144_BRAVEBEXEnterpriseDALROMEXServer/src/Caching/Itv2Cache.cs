/*
 * Keeps in-memory copies of ITV2 intrusion records so the server component can look them up
 * without going back to the database. Itv2Cache owns five sub-caches, creates them in its
 * constructor, and passes Load and Unload on to each of them in a fixed order. The output and
 * partition caches each hold a ConcurrentDictionary guarded by a ReaderWriterLockSlim. Load fills
 * each dictionary from the first result set of a stored procedure run through the data service,
 * AddOrUpdate and Remove change single entries under the write lock, and the Get methods read
 * under the read lock. After each load, the dictionary's serialized byte size is written to the
 * trace log. The remaining classes are serializable record types, and Itv2Output and Itv2Partition
 * are the values the two caches hold.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.Objects;

    using LanneDex.NextGen.Common.SecurityObjects;
    using LanneDex.NextGen.Common.SecurityObjectDefinitions;
    using BRAVEBEX.Enterprise.Common.AlarmFWObjects;

    /// <summary>
    /// Construction only creates empty sub-caches; nothing is fetched until Load is called.
    /// </summary>
    internal class Itv2Cache
    {
        /// <summary>
        /// The setters are private and are assigned only in the constructor, so an instance keeps
        /// the same five sub-cache objects for its whole lifetime.
        /// </summary>
        internal Itv2PersonnelCache User { get; private set; }

        internal Itv2PartitionCache Partition { get; private set; }

        internal Itv2ZoneCache Zone { get; private set; }

        internal Itv2OutputCache Output { get; private set; }

        internal Itv2UserCache UserProfile { get; private set; }

        internal Itv2Cache()
        {
            User = new Itv2PersonnelCache();
            UserProfile = new Itv2UserCache();
            Partition = new Itv2PartitionCache();
            Zone = new Itv2ZoneCache();
            Output = new Itv2OutputCache();
        }

        /// <summary>
        /// Loads each sub-cache one after another on the calling thread. The output and partition
        /// loads catch and log their own exceptions, so a failure in either does not stop the
        /// sub-caches after it from loading.
        /// </summary>
        internal void Load()
        {
            User.Load();
            UserProfile.Load();
            Partition.Load();
            Zone.Load();
            Output.Load();
        }

        /// <summary>
        /// T is ignored and the call is forwarded unchanged, so the size is always that of the
        /// runtime object passed in.
        /// </summary>
        public static int GetObjectSize<T>(object obj) { return GetObjectSize(obj); }

        /// <summary>
        /// Measures an object by serializing it with BinaryFormatter into a memory stream and
        /// returning the byte count. For example, a dictionary whose serialized form is 2,048 bytes
        /// returns 2048. The result is the serialized length, not the in-memory footprint. Every
        /// object in the graph must be marked serializable, otherwise Serialize throws and the
        /// exception reaches the caller.
        /// </summary>
        public static int GetObjectSize(object obj)
        {

            BinaryFormatter bf = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                bf.Serialize(ms, obj);
                return ms.ToArray().Length;
            }
        }

        /// <summary>
        /// Releases each sub-cache in the same order that Load filled them.
        /// </summary>
        internal void Unload()
        {
            User.Unload();
            UserProfile.Unload();
            Partition.Unload();
            Zone.UnLoad();
            Output.Unload();
        }
    }

    /// <summary>
    /// [Serializable] lets BinaryFormatter, as used by GetObjectSize, include this type in a graph
    /// it measures.
    /// </summary>
    [Serializable]
    internal class Itv2Personnel
    {
        internal int ObjectID { get; set; }

        /// <summary>
        /// Builds a new ObjectKey from the Personnel type and ObjectID on every read. Nothing is
        /// stored, so changing ObjectID changes the key returned afterwards.
        /// </summary>
        public ObjectKey ObjectKey
        {
            get
            {
                return new ObjectKey(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), ObjectID);
            }
        }

        internal int PIN { get; set; }

        internal Guid GUID { get; set; }

        internal string Name { get; set; }

        /// <summary>
        /// Decodes the stored PIN on every read. The PIN length is looked up again each time from
        /// the system variable Personnel/PINLength, with 4 passed as the default, so a change to
        /// that variable affects the next read.
        /// </summary>
        internal int DecodedPIN
        {
            get
            {
                int pinLength = CCureSystemVariables.GetSystemVariableInt("Personnel", "PINLength", 4, false);
                return SecurityObjectUtilities.decodePIN(0, PIN, pinLength, true);
            }
        }
    }

    [Serializable]
    internal class Itv2User
    {
        internal int ObjectID { get; set; }

        public ObjectKey ObjectKey
        {
            get
            {
                // Like the other records, the key is rebuilt from the type and ObjectID on each
                // read.
                return new ObjectKey(typeof(Itv2IntrusionUsers), ObjectID);
            }
        }

        internal string UserCode { get; set; }

        internal int UserIndex { get; set; }

        internal Guid GUID { get; set; }

        internal string Name { get; set; }

        internal int PanelId { get; set; }

        /// <summary>
        /// The Is... flags are held as int values, while IsEnabled alone is a bool.
        /// </summary>
        internal int IsSupervisor { get; set; }

        internal int IsDuressCode { get; set; }

        internal int IsZoneBypass { get; set; }

        internal int IsRemoteAccess { get; set; }

        internal int IsBellSquawk { get; set; }

        internal int IsOneTimeUse { get; set; }

        internal bool IsEnabled { get; set; }
    }
    
    internal class Itv2OutputCache
    {
        /// <summary>
        /// Maps an output's ObjectID to an Itv2Output copied from the source object. Later changes
        /// to the source are not seen until AddOrUpdate is called again. Unload sets this field to
        /// null.
        /// </summary>
        private ConcurrentDictionary<int, Itv2Output> _outputCache;

        /// <summary>
        /// Serializes the compound check-then-act sequences. Writers (AddOrUpdateCache and Remove)
        /// take the write lock and the Get methods take the read lock, so no reader runs between a
        /// writer's ContainsKey and its following update. Load and Unload touch the dictionary
        /// without taking this lock.
        /// </summary>
        private System.Threading.ReaderWriterLockSlim _outputLock = new System.Threading.ReaderWriterLockSlim();

        internal Itv2OutputCache()
        {
            _outputCache = new ConcurrentDictionary<int, Itv2Output>();
        }

        /// <summary>
        /// Copies the fields of the intrusion output into a new Itv2Output and stores it under
        /// output.ObjectID. A null argument is ignored, and after Unload the null dictionary turns
        /// the call into a no-op. Any exception during the copy is logged rather than thrown.
        /// </summary>
        internal void AddOrUpdate(Itv2IntrusionOutput output)
        {
            if (output == null)
            {
                return;
            }

            try
            {
                var newItv2Output = new Itv2Output
                {
                    ObjectId = output.ObjectID,
                    Enabled = output.Enabled,
                    Name = output.Name,
                    GUID = output.GUID,
                    OutputNumber = output.OutputNumber,
                    ITV2OutputType = output.ITV2OutputType,
                    ActiveStatus = output.ActiveStatus,
                    DeviceID = output.DeviceID
                };
                if (_outputCache != null)
                {
                    AddOrUpdateCache(output, newItv2Output);
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: Itv2Cache.AddOrUpdateOutputCache().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Inserts or replaces an entry under the write lock. If the key exists, the current value
        /// is fetched and replaced with TryUpdate, which compares against that fetched instance by
        /// reference. Because the lock excludes all other locked writers, the swap succeeds unless
        /// code that does not take the lock, such as Load, changed the entry in between. If the key
        /// is absent, TryAdd inserts the new entry. If the key has appeared meanwhile, the existing
        /// entry is kept and the new one is dropped. Exceptions are logged, and the finally block
        /// releases the lock.
        /// </summary>
        private void AddOrUpdateCache(Itv2IntrusionOutput output, Itv2Output newItv2Output)
        {
            try
            {
                _outputLock.EnterWriteLock();
                if (_outputCache.ContainsKey(output.ObjectID))
                {
                    Itv2Output oldOutput = null;
                    // The loop ends once the value is read or the key has gone. In the second case
                    // oldOutput stays null, the TryUpdate below fails on the missing key, and the
                    // cache is left unchanged.
                    while (!_outputCache.TryGetValue(output.ObjectID, out oldOutput))
                    {
                        if (!_outputCache.ContainsKey(output.ObjectID))
                        {
                            break;
                        }
                    }

                    _outputCache.TryUpdate(output.ObjectID, newItv2Output, oldOutput);
                    return;
                }

                // newItv2Output.ObjectId was copied from output.ObjectID in AddOrUpdate, so this
                // is the same key that was checked above.
                while (!_outputCache.TryAdd(newItv2Output.ObjectId, newItv2Output))
                {
                    if (_outputCache.ContainsKey(newItv2Output.ObjectId))
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: Itv2Cache.AddOrUpdateCache().  Exception Details: {0}", ex.Message));
            }
            finally
            {
                _outputLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Looks up the output directly by its ObjectID key and returns null when the id is not
        /// cached. The retry loop also returns null if the key vanishes between ContainsKey and
        /// TryGetValue.
        /// </summary>
        internal Itv2Output Get(int objectId)
        {
            _outputLock.EnterReadLock();
            Itv2Output output = null;
            try
            {
                if (_outputCache.ContainsKey(objectId))
                {
                    while (!_outputCache.TryGetValue(objectId, out output))
                    {
                        if (!_outputCache.ContainsKey(objectId))
                        {
                            break;
                        }
                    }
                }

                return output;
            }
            finally
            {
                _outputLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Scans a snapshot of all values, so the cost grows with the number of entries, and
        /// returns the first match or null. If two outputs share a GUID, the one returned is not
        /// defined, because the order of the dictionary's values is not specified.
        /// </summary>
        internal Itv2Output Get(Guid guid)
        {
            _outputLock.EnterReadLock();
            try
            {
                return _outputCache.Values.Where(o => o.GUID == guid)
                    .FirstOrDefault();
            }
            finally
            {
                _outputLock.ExitReadLock();
            }
        }

        /// <summary>
        /// The Values snapshot is taken while the read lock is held, but Where is lazy. The filter
        /// runs only when the caller enumerates the result, after the lock has been released, and
        /// it re-runs over the same snapshot on each enumeration. The result is an empty sequence
        /// when nothing matches.
        /// </summary>
        internal IEnumerable<Itv2Output> GetOutputsFromCache(ITV2OutputTypeEnum outputType, int deviceId)
        {
            _outputLock.EnterReadLock();
            try
            {
                return _outputCache.Values.Where(o => o.ITV2OutputType == outputType && o.DeviceID == deviceId);
            }
            finally
            {
                _outputLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Finds an output by its number on one device, for example output 5 on device 12, by
        /// scanning every value. The dictionary is keyed by ObjectID, so this lookup by number and
        /// device cannot use the index. Returns null when nothing matches.
        /// </summary>
        internal Itv2Output Get(int outputNumber, int deviceId)
        {
            _outputLock.EnterReadLock();
            try
            {
                return _outputCache.Values
                    .Where(o => o.OutputNumber == outputNumber && o.DeviceID == deviceId)
                    .FirstOrDefault();
            }
            finally
            {
                _outputLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Removes an entry by ObjectID under the write lock. TryRemove is retried until it
        /// succeeds or the key is found to be absent, so removing an id that is not cached simply
        /// returns.
        /// </summary>
        internal void Remove(Itv2IntrusionOutput output)
        {
            _outputLock.EnterWriteLock();
            try
            {

                Itv2Output outputToRemove = null;
                while (!_outputCache.TryRemove(output.ObjectID, out outputToRemove))
                {
                    if (!_outputCache.ContainsKey(output.ObjectID))
                    {
                        return;
                    }
                }
            }
            finally
            {
                _outputLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Fills the cache by running the stored procedure wrapped by Itv2OutputDataSp through the
        /// data service, reading only the first result set. Rows are added without the write lock.
        /// Any exception, such as a malformed GUID or enum text that does not parse, ends the loop
        /// and is logged, and rows added before it stay in the cache.
        /// </summary>
        internal void Load()
        {
            try
            {
                // The ?. operator turns a null reply into null, and the is pattern then fails. A
                // missing reply and a reply of the wrong type both take this early return.
                if (!(ClientServerConnection.Instance.ServiceRequest("LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceEngine", "ExecuteStoredProcedure", new Itv2OutputDataSp())?.OperationResult is Itv2OutputDataSp result))
                {
                    return;
                }

                var allResults = result.DataReturnMultipleResults;
                if (!allResults.Any()) { return; }

                var dataOutputs = allResults[0];
                if (dataOutputs == null) { return; }

                foreach (var dataOutput in dataOutputs)
                {
                    var output = new Itv2Output
                    {
                        ObjectId = Convert.ToInt32(dataOutput["ObjectID"]),
                        Enabled = Convert.ToBoolean(dataOutput["Enabled"]),
                        GUID = Guid.Parse(dataOutput["GUID"].ToString()),
                        Name = dataOutput["Name"].ToString(),
                        DeviceID = Convert.ToInt32(dataOutput["DeviceID"]),
                        OutputNumber = Convert.ToInt32(dataOutput["OutputNumber"])
                    };

                    // Enum.Parse accepts either a member name or its numeric value written as
                    // text. A null column leaves the property at the enum's default value; the
                    // same holds for ActiveStatus below.
                    var itv2OutputType = dataOutput["ITV2OutputType"];
                    if (itv2OutputType != null)
                    {
                        output.ITV2OutputType = (ITV2OutputTypeEnum)Enum.Parse(typeof(ITV2OutputTypeEnum), itv2OutputType.ToString());
                    }

                    var activeStatus = dataOutput["ActiveStatus"];
                    if (activeStatus != null)
                    {
                        output.ActiveStatus = (OutputActiveStatusEnum)Enum.Parse(typeof(OutputActiveStatusEnum), activeStatus.ToString());
                    }

                    // If the result holds duplicate ObjectIDs, the first row is kept and later
                    // rows are skipped, because the loop breaks once the key exists.
                    while (!_outputCache.TryAdd(output.ObjectId, output))
                    {
                        if (_outputCache.ContainsKey(output.ObjectId))
                        {
                            break;
                        }
                    }
                }

                // The logged size is that of the whole serialized dictionary. That serialization
                // runs on every load, and its cost grows with the entry count. An exception here
                // is caught below and logged, after all rows are already in the cache.
                var size = Itv2Cache.GetObjectSize(_outputCache);

                ITV2ServerHelper.WriteTraceLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Type: '{0}' objects are loaded with size: {1}", typeof(Itv2IntrusionOutput).FullName, size));
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: Itv2OutputCache.LoadOutputCache().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Clears the dictionary and then drops it. Afterwards AddOrUpdate does nothing, because of
        /// its null check.
        /// </summary>
        internal void Unload()
        {
            _outputCache.Clear();
            _outputCache = null;
        }
    }
    /// <summary>
    /// Cache for the Partitions.
    /// </summary>
    internal class Itv2PartitionCache
    {
        /// <summary>
        /// Keyed by "{DeviceID}_{GroupNumber}"; for example, device 12 and group 3 give "12_3".
        /// Both parts are integers separated by an underscore, so distinct pairs always give
        /// distinct keys. ObjectID is not part of the key.
        /// </summary>
        private ConcurrentDictionary<string, Itv2Partition> _partitionCache;

        /// <summary>
        /// Plays the same role as the output cache's lock. Writers take the write lock and Get
        /// methods take the read lock, while Load and Unload do without it.
        /// </summary>
        private System.Threading.ReaderWriterLockSlim _partitionLock = new System.Threading.ReaderWriterLockSlim();

        internal Itv2PartitionCache()
        {
            _partitionCache = new ConcurrentDictionary<string, Itv2Partition>();
        }

        /// <summary>
        /// Builds the composite key and a copy of the partition's identity and state fields, then
        /// stores it through AddOrUpdateCache. A null argument is ignored, the call does nothing
        /// after Unload, and exceptions are logged.
        /// </summary>
        internal void AddOrUpdate(Itv2IntrusionPartition partition)
        {
            if (partition == null)
            {
                return;
            }

            try
            {
                if (_partitionCache != null)
                {
                    var key = string.Format("{0}_{1}", partition.DeviceID, partition.GroupNumber);
                    var newItv2Partition = new Itv2Partition
                    {
                        ObjectId = partition.ObjectID,
                        Enabled = partition.Enabled,
                        Name = partition.Name,
                        GUID = partition.GUID,
                        DeviceID = partition.DeviceID,
                        GroupNumber = partition.GroupNumber,
                        ReadyState = partition.ReadyState,
                        AlarmInMemoryStatus = partition.AlarmInMemoryStatus,
                        AlarmState = partition.AlarmState,
                        PartitionArmedState = partition.PartitionArmedState
                    };

                    AddOrUpdateCache(key, newItv2Partition);
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: Itv2Cache.AddOrUpdatePartitionCache().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Follows the same insert-or-replace sequence as the output cache, keyed by the composite
        /// string. An existing entry is replaced with TryUpdate against the fetched instance, and
        /// an absent one is inserted with TryAdd. The finally block always releases the write lock.
        /// </summary>
        private void AddOrUpdateCache(string key, Itv2Partition newItv2Partition)
        {
            try
            {
                _partitionLock.EnterWriteLock();
                if (_partitionCache.ContainsKey(key))
                {
                    Itv2Partition oldPartition = null;
                    while (!_partitionCache.TryGetValue(key, out oldPartition))
                    {
                        if (!_partitionCache.ContainsKey(key))
                        {
                            break;
                        }
                    }

                    _partitionCache.TryUpdate(key, newItv2Partition, oldPartition);
                    return;
                }

                while (!_partitionCache.TryAdd(key, newItv2Partition))
                {
                    if (_partitionCache.ContainsKey(key))
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: Itv2Cache.AddOrUpdateCache().  Exception Details: {0}", ex.Message));
            }
            finally
            {
                _partitionLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// ObjectId is not the dictionary key, so this scans every value and returns the first
        /// match or null.
        /// </summary>
        internal Itv2Partition Get(int objectId)
        {
            _partitionLock.EnterReadLock();
            try
            {
                return _partitionCache.Values.Where(o => o.ObjectId == objectId)
                    .FirstOrDefault();
            }
            finally
            {
                _partitionLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Scans all values for the GUID and returns the first match or null. When two partitions
        /// share a GUID, the one returned is not defined.
        /// </summary>
        internal Itv2Partition Get(Guid guid)
        {
            _partitionLock.EnterReadLock();
            try
            {
                return _partitionCache.Values.Where(o => o.GUID == guid)
                    .FirstOrDefault();
            }
            finally
            {
                _partitionLock.ExitReadLock();
            }
        }

        /// <summary>
        /// The parameters are in the order group number, then device id, while the key puts the
        /// device first. For example, Get(3, 12) looks up "12_3". Returns null when the key is
        /// absent.
        /// </summary>
        internal Itv2Partition Get(int groupNumber, int deviceId)
        {
            _partitionLock.EnterReadLock();
            try
            {
                var key = string.Format("{0}_{1}", deviceId, groupNumber);
                Itv2Partition partition = null;
                if (_partitionCache.ContainsKey(key))
                {
                    while (!_partitionCache.TryGetValue(key, out partition))
                    {
                        if (!_partitionCache.ContainsKey(key))
                        {
                            break;
                        }
                    }
                }

                return partition;
            }
            finally
            {
                _partitionLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Removes by the composite key rebuilt from the argument's current DeviceID and
        /// GroupNumber, so its ObjectID plays no part. A key that is not cached simply returns.
        /// </summary>
        internal void Remove(Itv2IntrusionPartition partition)
        {
            _partitionLock.EnterWriteLock();
            try
            {
                var key = string.Format("{0}_{1}", partition.DeviceID, partition.GroupNumber);
                Itv2Partition partitionToRemove = null;
                while (!_partitionCache.TryRemove(key, out partitionToRemove))
                {
                    if (!_partitionCache.ContainsKey(key))
                    {
                        return;
                    }
                }
            }
            finally
            {
                _partitionLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Follows the same loading flow as the output cache, reading the first result set of the
        /// Itv2PartitionDataSp stored procedure. It returns early when there is no suitable reply,
        /// no result sets, or a null first set. Exceptions are logged, and rows added before them
        /// stay in the cache.
        /// </summary>
        internal void Load()
        {
            try
            {
                if (!(ClientServerConnection.Instance.ServiceRequest("LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceEngine", "ExecuteStoredProcedure", new Itv2PartitionDataSp())?.OperationResult is Itv2PartitionDataSp result))
                {
                    return;
                }

                var allResults = result.DataReturnMultipleResults;
                if (!allResults.Any()) { return; }

                var dataPartitions = allResults[0];
                if (dataPartitions == null)
                {
                    return;
                }

                foreach (var dataPartition in dataPartitions)
                {
                    // The four state columns are cast directly from the column object. A non-null
                    // value must therefore be boxed as that enum or as its exact underlying type,
                    // or the cast throws and ends the load. Null state columns fall back to
                    // Unknown, and a null ArmStatus column falls back to PA_DISARMED. The
                    // ArmStatus column feeds PartitionArmedState.
                    var partition = new Itv2Partition
                    {
                        ObjectId = Convert.ToInt32(dataPartition["ObjectID"]),
                        Enabled = Convert.ToBoolean(dataPartition["Enabled"]),
                        GUID = Guid.Parse(dataPartition["GUID"].ToString()),
                        Name = dataPartition["Name"].ToString(),
                        DeviceID = Convert.ToInt32(dataPartition["DeviceID"]),
                        GroupNumber = Convert.ToInt32(dataPartition["GroupNumber"]),
                        ReadyState = dataPartition["ReadyState"] != null ? (PartitionReadyStateEnum)dataPartition["ReadyState"] : PartitionReadyStateEnum.Unknown,
                        AlarmInMemoryStatus = dataPartition["AlarmInMemoryStatus"] != null ? (PartitionAlarmInMemoryStatusEnum)dataPartition["AlarmInMemoryStatus"] : PartitionAlarmInMemoryStatusEnum.Unknown,
                        AlarmState = dataPartition["AlarmState"] != null ? (PartitionAlarmStateEnum)dataPartition["AlarmState"] : PartitionAlarmStateEnum.Unknown,
                        PartitionArmedState = dataPartition["ArmStatus"] != null ? (PartitionArmedStateEnum)dataPartition["ArmStatus"] : PartitionArmedStateEnum.PA_DISARMED,

                    };

                    var key = string.Format("{0}_{1}", partition.DeviceID, partition.GroupNumber);
                    // If two rows share the same device and group, the first row is kept and later
                    // ones are skipped.
                    while (!_partitionCache.TryAdd(key, partition))
                    {
                        if (_partitionCache.ContainsKey(key))
                        {
                            break;
                        }
                    }
                }

                // Serializes the whole dictionary on every load so its byte size can be traced.
                var size = Itv2Cache.GetObjectSize(_partitionCache);

                ITV2ServerHelper.WriteTraceLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Type: '{0}' objects are loaded with size: {1}", typeof(Itv2IntrusionPartition).FullName, size));
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: Itv2PartitionCache.LoadPartitionCache().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// After this, AddOrUpdate becomes a no-op through its null check on the dictionary.
        /// </summary>
        internal void Unload()
        {
            _partitionCache.Clear();
            _partitionCache = null;
        }
    }

    [Serializable]
    internal class Itv2Output
    {
        /// <summary>
        /// Stored by Itv2OutputCache under this ObjectId, copied from the source output's ObjectID.
        /// </summary>
        internal int ObjectId { get; set; }

        internal bool Enabled { get; set; }

        /// <summary>
        /// A new key is built from the Itv2IntrusionOutput type and ObjectId on each read.
        /// </summary>
        internal ObjectKey ObjectKey
        {
            get
            {
                return new ObjectKey(typeof(Itv2IntrusionOutput), ObjectId);
            }
        }

        internal ITV2OutputTypeEnum ITV2OutputType { get; set; }

        internal OutputActiveStatusEnum ActiveStatus { get; set; }

        internal int DeviceID { get; set; }

        internal Guid GUID { get; set; }

        internal int OutputNumber { get; set; }

        internal string Name { get; set; }
    }

    /// <summary>
    /// Partition cache manged in server component.
    /// </summary>
    [Serializable]
    internal class Itv2Partition
    {
        internal int ObjectId { get; set; }

        internal bool Enabled { get; set; }

        internal ObjectKey ObjectKey
        {
            get
            {
                // A new key is built from the Itv2IntrusionPartition type and ObjectId on each
                // read. The cache itself keys partitions by DeviceID and GroupNumber instead.
                return new ObjectKey(typeof(Itv2IntrusionPartition), ObjectId);
            }
        }

        internal int DeviceID { get; set; }

        internal Guid GUID { get; set; }

        internal int GroupNumber { get; set; }

        internal string Name { get; set; }

        internal PartitionReadyStateEnum ReadyState { get; set; }

        internal PartitionAlarmInMemoryStatusEnum AlarmInMemoryStatus { get; set; }

        internal PartitionAlarmStateEnum AlarmState { get; set; }

        internal PartitionArmedStateEnum PartitionArmedState { get; set; }
    }

    /// <summary>
    /// Zone cache managed in server component.
    /// </summary>
    [Serializable]
    internal class Itv2Zone
    {
        internal int ObjectId { get; set; }

        internal bool Enabled { get; set; }

        internal ObjectKey ObjectKey
        {
            get
            {
                // A new key is built from the Itv2IntrusionZone type and ObjectId on each read.
                return new ObjectKey(typeof(Itv2IntrusionZone), ObjectId);
            }
        }

        internal ZoneBypassStatusEnum BypassStatus { get; set; }

        internal ZoneOpenCloseStatus OpenCloseStatus { get; set; }

        internal int DeviceID { get; set; }

        internal Guid GUID { get; set; }

        internal int ZoneNumber { get; set; }

        internal string Name { get; set; }

        internal ZoneDefinitionEnum Itv2ZoneDefinition { get; set; }
    }

    /// <summary>
    /// Panel object managed in server component.
    /// </summary>
    [Serializable]
    internal class Itv2Panel
    {
        internal int ObjectId { get; set; }

        internal bool Enabled { get; set; }

        internal ObjectKey ObjectKey
        {
            get
            {
                // A new key is built from the Itv2IntrusionPanel type and ObjectId on each read.
                return new ObjectKey(typeof(Itv2IntrusionPanel), ObjectId);
            }
        }

        internal Guid GUID { get; set; }

        internal string Name { get; set; }

        internal string AccessCode { get; set; }

        internal string InstallerCode { get; set; }

        internal string ProtocolType { get; set; }

        internal bool EncryptionEnabled { get; set; }

        internal string LocalEncryptionKey { get; set; }

        internal string RemoteEncryptionKey { get; set; }

        internal int MaxZones { get; set; }

        internal int MaxFob { get; set; }

        internal int MaxUsers { get; set; }

        internal int MaxPartitions { get; set; }

        internal bool EnablePanelEventBuffer { get; set; }

        /// <summary>
        /// Held as a byte array reference, so copies of an Itv2Panel made by assignment share the
        /// same array.
        /// </summary>
        internal byte[] EventConfiguration { get; set; }

        internal OnlineStatusEnum OnlineStatus { get; set; }

        internal PanelSynchronizeStatus SynchronizationStatus { get; set; }
    }
}
