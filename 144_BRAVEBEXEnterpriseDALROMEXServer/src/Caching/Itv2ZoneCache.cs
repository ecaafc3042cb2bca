/*
 * Caches intrusion zones in memory, keyed by panel position, with the key built as
 * "DeviceID_ZoneNumber". For example, device 3, zone 12 gives "3_12". Load fills the map from a
 * stored procedure, AddOrUpdate inserts or replaces a zone, and Remove deletes it. Both writers
 * also drop any entry that shares the zone's GUID under another key, so a zone that moves to a new
 * position is not left cached twice. Lookups work by position through the key, or by ObjectId,
 * GUID or DeviceID through scans of the values. A ReaderWriterLockSlim serialises writers against
 * readers, while Load adds rows without taking it.
 */
#pragma warning disable SA1502, SA1400
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching
{
    #region References

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    #endregion References

    internal class Itv2ZoneCache
    {
        internal Itv2ZoneCache()
        {
            // Keys are position strings, not object ids, so lookups by ObjectId or GUID have to
            // scan the values.
            _zoneCache = new ConcurrentDictionary<string, Itv2Zone>();
        }

        /// <summary>
        ///     Adds or updates zone cache.
        /// </summary>
        /// <param name="zone">
        ///     The zone.
        /// </param>
        internal void AddOrUpdate(Itv2IntrusionZone zone)
        {
            // A null zone is ignored without logging.
            if (zone == null)
            {
                return;
            }

            try
            {
                if (_zoneCache != null)
                {
                    // Builds the key with the device first and the zone number second. For
                    // example, DeviceID 3 and ZoneNumber 12 give "3_12".
                    string key = string.Format(
                        "{0}_{1}",
                        zone.DeviceID,
                        zone.ZoneNumber);

                    // Copies every tracked field, including live BypassStatus and OpenCloseStatus,
                    // into a new Itv2Zone owned by the cache.
                    var itv2Zone = new Itv2Zone
                    {
                        ObjectId = zone.ObjectID,
                        Enabled = zone.Enabled,
                        Name = zone.Name,
                        GUID = zone.GUID,
                        ZoneNumber = zone.ZoneNumber,
                        BypassStatus = zone.BypassStatus,
                        OpenCloseStatus = zone.OpenCloseStatus,
                        DeviceID = zone.DeviceID,
                        Itv2ZoneDefinition = zone.Itv2ZoneDefinition
                    };

                    this.AddOrUpdateCache(key, itv2Zone);
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception: Itv2Cache.AddOrUpdateZoneCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
        }

        /// <summary>
        /// The add or update cache.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="newItv2Zone">
        /// The new Itv 2 zone.
        /// </param>
        private void AddOrUpdateCache(string key, Itv2Zone newItv2Zone)
        {
            try
            {
                // The write lock covers the stale-key sweep and the store together, so readers
                // never see the zone under two keys during a move.
                _zoneLock.EnterWriteLock();
                Itv2Zone itv2Zone;
                // This scan and Load (whose rows have unique GUIDs) keep at most one key per GUID,
                // so when the entry under this key already has this GUID there is nothing to remove.
                if (!_zoneCache.TryGetValue(key, out itv2Zone) || itv2Zone.GUID != newItv2Zone.GUID)
                {
                    // Collects the keys first with ToList before removing them, so the dictionary
                    // is not changed while it is being enumerated. For example, if GUID G sits
                    // under "3_12" and the update arrives with ZoneNumber 14, the key is "3_14",
                    // "3_12" is removed here, and the add branch below stores the new value.
                    foreach (var staleKey in _zoneCache.Where(p => p.Key != key && p.Value.GUID == newItv2Zone.GUID).Select(p => p.Key).ToList())
                    {
                        _zoneCache.TryRemove(staleKey, out itv2Zone);
                    }
                }

                if (_zoneCache.ContainsKey(key))
                {
                    // Re-reads the current value, because itv2Zone may have been overwritten by
                    // the removal loop above. If the key has vanished, the loop breaks and leaves
                    // itv2Zone null.
                    while (!_zoneCache.TryGetValue(key, out itv2Zone))
                    {
                        if (!_zoneCache.ContainsKey(key))
                        {
                            break;
                        }
                    }

                    // Replaces the entry only if it still equals the value just read. The result
                    // is ignored.
                    this._zoneCache.TryUpdate(key, newItv2Zone, itv2Zone);
                }
                else
                {
                    // Stops once the add succeeds or the key already exists. In the second case
                    // this value is not stored.
                    while (!this._zoneCache.TryAdd(key, newItv2Zone))
                    {
                        if (this._zoneCache.ContainsKey(key))
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception: Itv2ZoneCache.AddOrUpdateCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
            finally
            {
                // Releases the lock even after a logged exception.
                _zoneLock.ExitWriteLock();
            }
        }

        /// <summary>
        ///     Gets the zone from cache.
        /// </summary>
        /// <param name="objectId">
        ///     The object id.
        /// </param>
        /// <returns>
        ///     The zone.
        /// </returns>
        internal Itv2Zone Get(int objectId)
        {
            _zoneLock.EnterReadLock();
            try
            {
                // ObjectId is not part of the key, so this scans all zones and returns the first
                // match, or null.
                return _zoneCache.Values.Where(z => z.ObjectId == objectId).FirstOrDefault();
            }
            finally
            {
                _zoneLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Gets the zone from cache.
        /// </summary>
        /// <param name="guid">
        ///     The unique id.
        /// </param>
        /// <returns>
        ///     The zone.
        /// </returns>
        internal Itv2Zone Get(Guid guid)
        {
            _zoneLock.EnterReadLock();
            try
            {
                // Scans all zones by GUID. AddOrUpdate and Remove sweep duplicates by GUID, so at
                // most one match is expected once those have run.
                return _zoneCache.Values.Where(z => z.GUID == guid).FirstOrDefault();
            }
            finally
            {
                _zoneLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Gets the zone from cache.
        /// </summary>
        /// <param name="zoneNumber">
        ///     The zone number.
        /// </param>
        /// <param name="deviceId">
        ///     The device id.
        /// </param>
        /// <returns>
        ///     The zone.
        /// </returns>
        internal Itv2Zone Get(int zoneNumber, int deviceId)
        {
            _zoneLock.EnterReadLock();
            Itv2Zone itv2Zone = null;
            try
            {
                // The arguments arrive as (zoneNumber, deviceId) but the key puts the device
                // first. For example, Get(12, 3) looks up "3_12".
                string key = string.Format("{0}_{1}", deviceId, zoneNumber);
                if (_zoneCache.ContainsKey(key))
                {
                    while (!_zoneCache.TryGetValue(key, out itv2Zone))
                    {
                        if (!_zoneCache.ContainsKey(key))
                        {
                            break;
                        }
                    }
                }

                // Returns null when the position is not cached.
                return itv2Zone;
            }
            finally
            {
                _zoneLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Gets the zones by device id from cache.
        /// </summary>
        /// <param name="deviceId">
        ///     The device id.
        /// </param>
        /// <returns>
        ///     The zones.
        /// </returns>
        internal IEnumerable<Itv2Zone> GetByDeviceId(int deviceId)
        {
            _zoneLock.EnterReadLock();
            try
            {
                // Returns every cached zone whose DeviceID matches, or an empty sequence when none
                // do.
                return _zoneCache.Values.Where(z => z.DeviceID == deviceId);
            }
            finally
            {
                _zoneLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Removes the zone from cache.
        /// </summary>
        /// <param name="zone">
        ///     The zone.
        /// </param>
        internal void Remove(Itv2IntrusionZone zone)
        {
            _zoneLock.EnterWriteLock();
            try
            {
                // Removal uses the panel position and then GUID, so an entry left under an
                // old key after a DeviceID or ZoneNumber change is removed too.
                string key = string.Format("{0}_{1}", zone.DeviceID, zone.ZoneNumber);
                Itv2Zone result = null;
                // Ends once the key is removed or is no longer present. There is no null guard, so
                // a null zone throws to the caller after the lock is released.
                while (!_zoneCache.TryRemove(key, out result))
                {
                    if (!_zoneCache.ContainsKey(key))
                    {
                        break;
                    }
                }

                // Sweeps every remaining entry with the zone's GUID, whatever its key.
                foreach (var staleKey in _zoneCache.Where(p => p.Value.GUID == zone.GUID).Select(p => p.Key).ToList())
                {
                    _zoneCache.TryRemove(staleKey, out result);
                }
            }
            finally
            {
                _zoneLock.ExitWriteLock();
            }
        }

        /// <summary>
        ///     Loads the zone cache.
        /// </summary>
        internal void Load()
        {
            try
            {
                var sp = new Itv2ZoneDataSp();
                // Runs the zone stored procedure remotely. A null result, an empty result list or
                // a null first set returns with the cache unchanged.
                var obj = ClientServerConnection.Instance.ServiceRequest(
                    typeof(IDataServiceEngine).FullName,
                    "ExecuteStoredProcedure",
                    new object[] { sp });
                var result = obj?.OperationResult as Itv2ZoneDataSp;
                if (result == null)
                {
                    return;
                }

                var multipleResults = result.DataReturnMultipleResults;
                if (!multipleResults.Any())
                {
                    return;
                }

                var zones = multipleResults[0];
                if (zones == null)
                {
                    return;
                }

                // Each row is parsed in turn. A failure in any conversion, Guid.Parse or
                // Enum.Parse jumps to the catch, which ends the load but keeps the rows already
                // added.
                foreach (CoreDSO zone in zones)
                {
                    var itv2Zone = new Itv2Zone
                    {
                        ObjectId = Convert.ToInt32(zone["ObjectID"]),
                        Enabled = Convert.ToBoolean(zone["Enabled"]),
                        GUID = Guid.Parse(zone["GUID"].ToString()),
                        Name = zone["Name"].ToString(),
                        DeviceID = Convert.ToInt32(zone["DeviceID"]),
                        ZoneNumber = Convert.ToInt32(zone["ZoneNumber"])
                    };

                    // A null BypassStatus column leaves the property at its default. Otherwise the
                    // value's string form must be a name or number that Enum.Parse accepts for
                    // ZoneBypassStatusEnum.
                    var bypassStatus = zone["BypassStatus"];
                    if (bypassStatus != null)
                    {
                        itv2Zone.BypassStatus =
                            (ZoneBypassStatusEnum)
                            Enum.Parse(typeof(ZoneBypassStatusEnum), bypassStatus.ToString());
                    }

                    // OpenCloseStatus follows the same rule: null leaves the default, and any
                    // other value is parsed by its string form.
                    var zoneOpenCloseStatus = zone["OpenCloseStatus"];
                    if (zoneOpenCloseStatus != null)
                    {
                        itv2Zone.OpenCloseStatus =
                            (ZoneOpenCloseStatus)
                            Enum.Parse(typeof(ZoneOpenCloseStatus), zoneOpenCloseStatus.ToString());
                    }

                    var zoneDefinition = zone["ZoneDefinition"];
                    // Set to the default first, so a null column still leaves a defined value.
                    itv2Zone.Itv2ZoneDefinition = default(ZoneDefinitionEnum);
                    if (zoneDefinition != null)
                    {
                        // This is a direct cast of the boxed column value, not a parse. A boxed
                        // value of a type the cast cannot unbox throws to the catch.
                        itv2Zone.Itv2ZoneDefinition = (ZoneDefinitionEnum)zoneDefinition;
                    }

                    string key = string.Format("{0}_{1}", itv2Zone.DeviceID, itv2Zone.ZoneNumber);
                    // Uses the same position key as AddOrUpdate. When two rows share a position,
                    // or the key is already cached, TryAdd fails and ContainsKey breaks the loop,
                    // so the earlier entry stays.
                    while (!_zoneCache.TryAdd(key, itv2Zone))
                    {
                        if (_zoneCache.ContainsKey(key))
                        {
                            break;
                        }
                    }
                }

                // Traces the size that Itv2Cache.GetObjectSize reports for the loaded dictionary.
                int length = Itv2Cache.GetObjectSize<Itv2Zone>(_zoneCache);
                ITV2ServerHelper.WriteTraceLog(
                    $"Type: '{typeof(Itv2IntrusionZone).FullName}' objects are loaded with size: {length}");
            }
            catch (Exception ex)
            {
                var message = $"Exception: Itv2ZoneCache.LoadZoneCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
        }

        internal void UnLoad()
        {
            _zoneCache.Clear();
            // Once the field is null, AddOrUpdate skips its work through the null check.
            this._zoneCache = null;
        }

        private ConcurrentDictionary<string, Itv2Zone> _zoneCache;

        /// <summary>
        /// Guards the writers and every lookup in this class.
        /// </summary>
        private readonly ReaderWriterLockSlim _zoneLock = new ReaderWriterLockSlim();

        private readonly ReaderWriterLockSlim _virtualZoneLock = new ReaderWriterLockSlim();
    }
}
