/*
 * Keeps an in-memory map from personnel ObjectID to Itv2Personnel snapshots holding ObjectID, PIN,
 * GUID and Name. Load fills the map in bulk from a stored procedure, and AddOrUpdate and Remove
 * then keep it current. Writers take the write side of a ReaderWriterLockSlim and lookups by id or
 * GUID take the read side, while Load adds rows without taking the lock. The constructor creates
 * the dictionary, and Unload clears it and drops the reference. Errors in Load and AddOrUpdate are
 * written to the error log and not rethrown.
 */
#pragma warning disable SA1502, SA1400
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching
{
    #region References

    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Threading;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    #endregion References

    internal class Itv2PersonnelCache
    {
        internal Itv2PersonnelCache()
        {
            // The constructor is the only place the dictionary is created, so after Unload sets
            // the field to null nothing in this class recreates it.
            _personnelCache = new ConcurrentDictionary<int, Itv2Personnel>();
        }

        /// <summary>
        ///     Adds or updates personnel cache.
        /// </summary>
        /// <param name="personnel">
        ///     The personnel.
        /// </param>
        internal void AddOrUpdate(Personnel personnel)
        {
            // A null argument returns quietly and is not logged.
            if (personnel == null)
            {
                return;
            }

            try
            {
                // Copies the four fields into a new Itv2Personnel, so the cache holds its own
                // object and not the Personnel instance passed in.
                var itv2Personnel = new Itv2Personnel
                {
                    ObjectID = personnel.ObjectID,
                    PIN = personnel.PIN,
                    GUID = personnel.GUID,
                    Name = personnel.Name
                };

                // After Unload the field is null and the update is skipped without an error.
                if (_personnelCache != null)
                {
                    AddOrUpdateCache(personnel, itv2Personnel);
                }
            }
            catch (Exception ex)
            {
                var message =
                    $"Exception: Itv2Cache.AddOrUpdatePersonnelCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
        }

        /// <summary>
        /// The add or update cache.
        /// </summary>
        /// <param name="personnel">
        /// The personnel.
        /// </param>
        /// <param name="newItv2Personnel">
        /// The new Itv2 personnel.
        /// </param>
        private void AddOrUpdateCache(Personnel personnel, Itv2Personnel newItv2Personnel)
        {
            try
            {
                // The write lock is held across the whole check-then-act sequence, so Get and
                // Remove calls cannot interleave with it.
                _personnelLock.EnterWriteLock();
                Itv2Personnel itv2Personnel;
                if (_personnelCache.ContainsKey(personnel.ObjectID))
                {
                    // Retries the read while the key still exists. If the entry vanishes in
                    // between, the loop breaks and leaves itv2Personnel null.
                    while (!_personnelCache.TryGetValue(personnel.ObjectID, out itv2Personnel))
                    {
                        if (!_personnelCache.ContainsKey(personnel.ObjectID))
                        {
                            break;
                        }
                    }

                    // Replaces the entry only if it still equals the value just read. A false
                    // result is ignored, and then the new snapshot is not stored.
                    this._personnelCache.TryUpdate(personnel.ObjectID, newItv2Personnel, itv2Personnel);
                }
                else
                {
                    // The loop stops as soon as the key exists. If another writer added it first,
                    // this snapshot is not stored.
                    while (!this._personnelCache.ContainsKey(newItv2Personnel.ObjectID))
                    {
                        if (this._personnelCache.TryAdd(newItv2Personnel.ObjectID, newItv2Personnel))
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var message =
                    $"Exception: Itv2PersonelCache.AddOrUpdateCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
            finally
            {
                // Releases the lock on both the normal and the logged-exception paths.
                _personnelLock.ExitWriteLock();
            }
        }

        /// <summary>
        ///     Remove the personnel from cache.
        /// </summary>
        /// <param name="personnel">
        ///     The personnel.
        /// </param>
        public void Remove(Personnel personnel)
        {
            _personnelLock.EnterWriteLock();
            try
            {
                Itv2Personnel result = null;
                // Ends either on a successful removal or once the key is absent, so removing an
                // unknown ObjectID does nothing. There is no null guard, so a null personnel
                // throws to the caller after finally releases the lock.
                while (!_personnelCache.TryRemove(personnel.ObjectID, out result))
                {
                    if (!_personnelCache.ContainsKey(personnel.ObjectID))
                    {
                        break;
                    }
                }
            }
            finally
            {
                _personnelLock.ExitWriteLock();
            }
        }

        /// <summary>
        ///     Gets the personnel from cache.
        /// </summary>
        /// <param name="objectId">
        ///     The object id.
        /// </param>
        /// <returns>
        ///     The personnel.
        /// </returns>
        internal Itv2Personnel Get(int objectId)
        {
            _personnelLock.EnterReadLock();
            Itv2Personnel itv2Personnel = null;
            try
            {
                // Returns null when the id is absent, or when the entry disappears between the
                // ContainsKey check and the read.
                if (_personnelCache.ContainsKey(objectId))
                {
                    while (!_personnelCache.TryGetValue(objectId, out itv2Personnel))
                    {
                        if (!_personnelCache.ContainsKey(objectId))
                        {
                            break;
                        }
                    }
                }

                return itv2Personnel;
            }
            finally
            {
                _personnelLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Gets the personnel by Guid from cache.
        /// </summary>
        /// <param name="personnelGuid">
        ///     The personnel Guid.
        /// </param>
        /// <returns>
        ///     The personnel.
        /// </returns>
        internal Itv2Personnel Get(Guid personnelGuid)
        {
            _personnelLock.EnterReadLock();
            try
            {
                // Does a linear scan over every cached value and returns null when no GUID
                // matches.
                return _personnelCache.Values.Where(p => p.GUID == personnelGuid).FirstOrDefault();
            }
            finally
            {
                _personnelLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Load the cache from database.
        /// </summary>
        internal void Load()
        {
            try
            {
                var sp = new Itv2PersonnelDataSp();
                // Runs the stored procedure through a service request and reads the same
                // Itv2PersonnelDataSp type back from OperationResult. A null result at any stage
                // below returns with the cache left unchanged.
                var obj = ClientServerConnection.Instance.ServiceRequest(
                    typeof(IDataServiceEngine).FullName,
                    "ExecuteStoredProcedure",
                    new object[] { sp });
                var result = obj?.OperationResult as Itv2PersonnelDataSp;
                if (result == null)
                {
                    return;
                }

                var multipleResults = result.DataReturnMultipleResults;
                if (!multipleResults.Any())
                {
                    return;
                }

                // Only the first result set is used.
                var personnelList = multipleResults[0];
                if (personnelList == null)
                {
                    return;
                }

                // A row with a value that Convert or Guid.Parse rejects throws to the catch below.
                // That ends the loop, but rows already added stay cached.
                foreach (CoreDSO personnel in personnelList)
                {
                    var itv2Personnel = new Itv2Personnel
                    {
                        ObjectID = Convert.ToInt32(personnel["ObjectID"]),
                        PIN = Convert.ToInt32(personnel["PIN"]),
                        GUID = Guid.Parse(personnel["GUID"].ToString()),
                        Name = personnel["Name"].ToString()
                    };

                    // Load neither clears the map nor takes the lock. When an ObjectID is already
                    // present, TryAdd fails, ContainsKey is true, and the loop breaks, so the
                    // existing entry is kept.
                    while (!_personnelCache.TryAdd(itv2Personnel.ObjectID, itv2Personnel))
                    {
                        if (_personnelCache.ContainsKey(itv2Personnel.ObjectID))
                        {
                            break;
                        }
                    }
                }

                // Traces the value returned by Itv2Cache.GetObjectSize for the whole dictionary.
                int length = Itv2Cache.GetObjectSize<Itv2Personnel>(_personnelCache);
                ITV2ServerHelper.WriteTraceLog(
                    $"Type: '{typeof(Personnel).FullName}' objects are loaded with size: {length}");
            }
            catch (Exception ex)
            {
                var message =
                    $"Exception: Itv2PersonnelCache.LoadPersonnelCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
        }

        /// <summary>
        ///     Unloads the cache.
        /// </summary>
        internal void Unload()
        {
            this._personnelCache.Clear();
            // Once this is null, AddOrUpdate becomes a no-op through its null guard.
            this._personnelCache = null;
        }

        private ConcurrentDictionary<int, Itv2Personnel> _personnelCache;

        /// <summary>
        /// This one lock guards AddOrUpdate, Remove and both Get overloads.
        /// </summary>
        private readonly ReaderWriterLockSlim _personnelLock = new ReaderWriterLockSlim();
    }
}
