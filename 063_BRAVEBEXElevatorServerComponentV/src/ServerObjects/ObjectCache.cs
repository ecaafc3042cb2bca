/*
 * Holds data service objects in one static, process-wide map from type to a dictionary keyed by
 * each object's integer ObjectID. Every instance shares that map. Each method locks on it because
 * the inner dictionaries are plain Dictionary objects, and lookups scan the values of a single
 * type.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    public class ObjectCache : IDisposable
    {
        /// <summary>
        /// Because the map is static, Dispose on any instance clears entries added through every
        /// other instance.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Dictionary<int, DataServiceObject>>
            _objectCacheDictionary =
                new ConcurrentDictionary<Type, Dictionary<int, DataServiceObject>>();

        public ObjectCache()
        {
        }

        public void AddObjectToCache(Type objectType, DataServiceObject dso)
        {
            lock (_objectCacheDictionary)
            {
                // The check and TryAdd run under the lock, so two callers adding the first object
                // of a type cannot create separate inner dictionaries.
                if (!_objectCacheDictionary.ContainsKey(objectType))
                {
                    var objects = new Dictionary<int, DataServiceObject>();
                    _objectCacheDictionary.TryAdd(objectType, objects);
                }

                // Dictionary.Add throws ArgumentException for an ObjectID already cached under
                // this type. The cast requires the indexer to return a boxed int.
                _objectCacheDictionary[objectType].Add((int)dso["ObjectID"], dso);
            }
        }

        public DataServiceObject GetObjectFromCacheByObjectKey(ObjectKey key)
        {
            try
            {
                lock (_objectCacheDictionary)
                {
                    if (_objectCacheDictionary.ContainsKey(key.ClassType))
                    {
                        // This is a linear scan of one type's values, and the query, Count and
                        // First all run under the lock. It returns the first object whose
                        // ObjectKey equals key, otherwise null; any exception is traced and turned
                        // into null.
                        var details = _objectCacheDictionary[key.ClassType].Values
                            .Cast<DataServiceObject>()
                            .Where(dso => dso.ObjectKey == key);
                        if (details.Count() > 0)
                        {
                            return details.First();
                        }

                        return null;
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return null;
            }
        }

        public List<DataServiceObject> GetObjectFromCacheByProperties(Type objectType, string propertyName,
            object propertyValue)
        {
            try
            {
                lock (_objectCacheDictionary)
                {
                    if (_objectCacheDictionary.ContainsKey(objectType))
                    {
                        // Both sides go through Convert.ToInt32, so a stored 5 matches a value of
                        // "5" or 5L. Objects whose property is null are skipped, and a non-numeric
                        // value throws and yields null via the catch. ToList materializes the
                        // result inside the lock. A missing type returns null, while a type with
                        // no matches returns an empty list.
                        return _objectCacheDictionary[objectType].Values.Cast<DataServiceObject>()
                            .Where(dso => dso[propertyName] != null &&
                                     Convert.ToInt32(dso[propertyName]) == Convert.ToInt32(propertyValue))
                            .ToList();
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return null;
            }
        }


        public void RemoveObjectFromCache(Type objectType, DataServiceObject dso)
        {
            lock (_objectCacheDictionary)
            {
                if (_objectCacheDictionary.ContainsKey(objectType))
                {
                    var details = _objectCacheDictionary[objectType];
                    if (details != null)
                    {
                        // The passed object is disposed whether or not its ObjectID was present.
                        details.Remove((int)dso["ObjectID"]);
                       dso.Dispose();
                        _objectCacheDictionary[objectType] = details;
                    }
                }
            }
        }

        public void RemoveFromCache(Type objectType, DataServiceObject dso)
        {
            lock (_objectCacheDictionary)
            {
                // This disposes the object only when its ObjectID is actually cached, unlike
                // RemoveObjectFromCache.
                if (_objectCacheDictionary.ContainsKey(objectType) &&
                    _objectCacheDictionary[objectType].ContainsKey((int)dso["ObjectID"]))
                {
                    _objectCacheDictionary[objectType].Remove((int)dso["ObjectID"]);
                    dso.Dispose();
                }
            }
        }
        public void Dispose()
        {
            lock (_objectCacheDictionary)
            {
                _objectCacheDictionary?.Clear();
            }
        }
    }
}
