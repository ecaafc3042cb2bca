/*
 * Reads and writes intrusion-panel partitions, plus the records that tie partitions to zones and
 * to users. It works against the partition cache in ServerComponentKnownObjects and against the
 * data service, reached through ClientServerConnection and PersistenceUtility. Zone assignment
 * runs in three steps that share one dictionary keyed by zone GUID text:
 * GetExistingZoneAssignments fills it with false for every linked zone,
 * SavePartitionToZoneAssignment sets true for zones still assigned and adds missing links, and
 * RemoveUnassignedZones deletes the links whose entries stayed false. Lookups by number, GUID or
 * object ID share one cache-first pattern, and many methods log exceptions and return null or an
 * empty result.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    /// <summary>
    /// Provides high level abstractions to persistency layer for partition operations
    /// </summary>
    public class Partition
    {
        /// <summary>
        /// For every entry whose value is true, the key is taken as a zone number on the panel;
        /// entries with false are skipped. When that zone exists, its entry in
        /// existingZoneAssignments, if already present, is set to true so RemoveUnassignedZones
        /// keeps it. A PartitionZoneLink is created only when none yet links this partition and
        /// zone. Zone GUIDs not already in the dictionary are not added. Example: existing
        /// {A:false, B:false} and data {3:true, 5:false}, with zone 3 having GUID A, leave {A:true,
        /// B:false}, so only B's link is removed later.
        /// </summary>
        internal void SavePartitionToZoneAssignment(int panelId, Dictionary<int, bool> data,
            Itv2Partition partition, ref Dictionary<string, bool> existingZoneAssignments)
        {
            // One try wraps the whole loop, so an exception on one zone is logged and stops the
            // remaining entries; links already persisted and flags already set stay as they are.
            try
            {
                foreach (var item in data)
                {
                    if (item.Value)
                    {
                        var zoneNumber = Convert.ToInt32(item.Key);
                        var zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone
                            .FindZoneByZoneNumberAndPanelId(zoneNumber, panelId);

                        if (zone != null)
                        {
                            // A null existingZoneAssignments is allowed; links are then created
                            // without marking anything.
                            if (existingZoneAssignments != null &&
                                existingZoneAssignments.ContainsKey(zone.GUID.ToString()))
                            {
                                existingZoneAssignments[zone.GUID.ToString()] = true;
                            }

                            // Looks for an existing link between this exact partition and zone;
                            // PageSize int.MaxValue with PageNumber 1 returns every match in one
                            // page.
                            var critera = new CollectionCriteria
                            {
                                TypeFullName = typeof(PartitionZoneLink).FullName,
                                WhereClause = "PartitionGUID = ? and ZoneGUID = ?",
                                Arguments = new object[] { partition.GUID, zone.GUID },
                                PageSize = int.MaxValue,
                                PageNumber = 1,
                                RemoteProxyOption = RemoteProxyOption.NoProxy
                            };

                            // The as cast gives null when the result is not an
                            // ObservableDSOCollection.
                            var partitionZoneObjectCollection =
                                ClientServerConnection.Instance.FindObservableCollection(critera) as
                                    ObservableDSOCollection;

                            // A null result is treated like an empty one, so a link is also
                            // created when the query yields no collection.
                            if (partitionZoneObjectCollection == null ||
                                partitionZoneObjectCollection.Count <= 0)
                            {
                                var itv2IntrusionPartitionZone =
                                    ClientServerConnection.Instance.CreateObject(typeof(PartitionZoneLink)) as
                                        PartitionZoneLink;

                                if (itv2IntrusionPartitionZone != null)
                                {
                                    // Example: partition group 1 and zone 7 give the name
                                    // Partition_Zone_Link_Partition_1_Zone_7.
                                    itv2IntrusionPartitionZone.Name = "Partition_Zone_Link_Partition_" +
                                                                      partition.GroupNumber.ToString() +
                                                                      "_Zone_" + zone.ZoneNumber.ToString();
                                    itv2IntrusionPartitionZone.PartitionGUID = partition.GUID;
                                    // New instances of the partition and zone types are built only
                                    // to read their ClassType, which is stored on the link as
                                    // text.
                                    itv2IntrusionPartitionZone.PartitionObjectType = new Itv2IntrusionPartition().
                                        ClassType.ToString();
                                    itv2IntrusionPartitionZone.ZoneGUID = zone.GUID;
                                    itv2IntrusionPartitionZone.ZoneObjectType = new Itv2IntrusionZone()
                                        .ClassType.ToString();
                                    itv2IntrusionPartitionZone.DeviceID = partition.DeviceID;

                                    ClientServerConnection.Instance.PersistObject(itv2IntrusionPartitionZone);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the caller gets no sign that the save
                // stopped early.
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Partition.SavePartitionToZoneAssignment().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Creates and persists a partition only if none is found with this number. The first check
        /// goes through FindPartitionByPartitionNumberAndPanelId (cache, then DeviceID in the
        /// database). A second database query by GroupNumber and DeviceGUID runs just before
        /// saving. A new partition starts enabled, disarmed, not ready, in normal alarm state, and
        /// with no troubles, bypassed zones or alarms in memory. Nothing in this method catches
        /// exceptions.
        /// </summary>
        internal void CreatePartition(int partitionNumber, Itv2LocalPanel panel)
        {
            // panel.ObjectId serves as the DeviceID for this existence check.
            if (FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId) == null)
            {
                //acquire Panel object
                var panelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel
                    .FindPanelByObjectId(panel.ObjectId);

                var itv2IntrusionPartition =
                    ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionPartition)) as
                        Itv2IntrusionPartition;

                // If either the panel record or the created object is missing, nothing is saved
                // and no error is reported.
                if (itv2IntrusionPartition != null && panelObject != null)
                {
                    itv2IntrusionPartition.Enabled = true;
                    // Example: panel Name Main and partitionNumber 2 give Description Partition
                    // Description_Main_2 and, below, Name Partition_Main_2.
                    itv2IntrusionPartition.Description = "Partition Description_" + panel.Name + "_" +
                                                       partitionNumber.ToString();
                    itv2IntrusionPartition.GroupNumber = partitionNumber;
                    // panelObject is dereferenced here and on the next lines; it was checked
                    // for null above.
                    itv2IntrusionPartition.DeviceGUID = panelObject.GUID;
                    itv2IntrusionPartition.DeviceID = panelObject.ObjectID;
                    itv2IntrusionPartition.PartitionArmedState = PartitionArmedStateEnum.DISARMED;
                    itv2IntrusionPartition.ReadyState = PartitionReadyStateEnum.NotReady;
                    itv2IntrusionPartition.AlarmState = PartitionAlarmStateEnum.Normal;
                    itv2IntrusionPartition.TroubleStatus = PartitionTroubleStatusEnum.NoTroublesPresent;
                    itv2IntrusionPartition.ZoneBypassStatus = PartitionZoneBypassStatusEnum.NoZonesBypassed;
                    itv2IntrusionPartition.AlarmInMemoryStatus = PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory;
                    // AccountCode comes from the panel's AccessCode through Convert.ToInt32; a
                    // value that cannot be converted throws out of this method.
                    itv2IntrusionPartition.AccountCode = Convert.ToInt32(panelObject.AccessCode);
                    itv2IntrusionPartition.Name = "Partition_" + panel.Name + "_" +
                                                  itv2IntrusionPartition.GroupNumber.ToString();
                    itv2IntrusionPartition.PartitionID = panelObject.PartitionID;

                    // The second check matches on DeviceGUID rather than the DeviceID used by the
                    // first.
                    object[] partitionsArgs = { itv2IntrusionPartition.GroupNumber, itv2IntrusionPartition.DeviceGUID };
                    var foundPartition = ClientServerConnection.Instance.FindCollection
                            (typeof(Itv2IntrusionPartition),
                        "GroupNumber = ? and DeviceGUID = ?",
                        partitionsArgs) as DataServiceCollection;

                    // Saving needs a non-null result with zero items; when the query returns null
                    // or another type, the partition is not persisted.
                    if (foundPartition != null && foundPartition.Count <= 0)
                    {
                        ClientServerConnection.Instance.PersistObject(itv2IntrusionPartition);
                    }
                }
            }
        }

        /// <summary>
        /// Returns every zone GUID currently linked to the partition as a key with value false,
        /// ready for SavePartitionToZoneAssignment to mark the zones that are still assigned. An
        /// unknown partition or a null query result gives an empty dictionary, and a zone linked
        /// twice appears once.
        /// </summary>
        internal Dictionary<string, bool> GetExistingZoneAssignments(int panelId, int partitionNumber)
        {
            var existingZoneAssignment = new Dictionary<string, bool>();

            var partition =
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                .FindPartitionByPartitionNumberAndPanelId(partitionNumber, panelId);

            if (partition != null)
            {
                var critera = new CollectionCriteria
                {
                    TypeFullName = typeof(PartitionZoneLink).FullName,
                    WhereClause = "PartitionGUID = ?",
                    Arguments = new object[] { partition.GUID },
                    PageSize = int.MaxValue,
                    PageNumber = 1,
                    RemoteProxyOption = RemoteProxyOption.NoProxy
                };

                var partitionZoneObjectCollection =
                    ClientServerConnection.Instance.FindObservableCollection(critera) as ObservableDSOCollection;

                if (partitionZoneObjectCollection != null)
                {
                    foreach (var item in partitionZoneObjectCollection)
                    {
                        if (!existingZoneAssignment.ContainsKey(item["ZoneGUID"].ToString()))
                        {
                            existingZoneAssignment.Add(item["ZoneGUID"].ToString(), false);
                        }
                    }
                }
            }

            return existingZoneAssignment;
        }

        /// <summary>
        /// Passes the object key, property names and values straight to ObjectHelper.UpdateObject,
        /// with no checks or exception handling here.
        /// </summary>
        internal void UpdatePartition(ObjectKey partitionObjectKey, string[] prop, object[] args)
        {
            ObjectHelper.UpdateObject(partitionObjectKey, prop, args);
        }

        /// <summary>
        /// Lookup order is cache, then database. A database hit is added to the cache and then
        /// re-read from the cache, so callers always get the cached model. Errors are logged and
        /// give null.
        /// </summary>
        /// <summary>
        /// The stored partition with the number on the panel with the GUID, or null.
        /// </summary>
        internal Itv2IntrusionPartition FindPartitionByPartitionNumberAndPanelGuid(int partitionNumber, Guid panelGuid)
        {
            // Goes straight to the database without touching the partition cache;
            // PersistenceUtility.GetObjectFromDb logs its own errors, which come back here as
            // null.
            return PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionPartition), "GroupNumber = ? and DeviceGUID = ?", partitionNumber, panelGuid) as Itv2IntrusionPartition;
        }

        /// <summary>
        /// areaNumber is matched against GroupNumber and panelId against DeviceID, both in the
        /// cache key and in the database query.
        /// </summary>
        internal Itv2Partition FindPartitionByPartitionNumberAndPanelId(int areaNumber, int panelId)
        {
            try
            {
                var result = ServerComponentKnownObjects.Instance.Itv2Cache.Partition.Get(areaNumber, panelId);
                if (result == null)
                {
                    var foundPartition = PersistenceUtility.GetObjectFromDb
                        (typeof(Itv2IntrusionPartition),
                            "GroupNumber = ? and DeviceID = ?", new object[] { areaNumber, panelId });

                    if (foundPartition != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2Cache.Partition.AddOrUpdate(
                            foundPartition as Itv2IntrusionPartition);
                        // Re-reading with the same keys returns the cache's Itv2Partition model
                        // rather than the raw database object; if the cache still has nothing,
                        // null is returned.
                        result = ServerComponentKnownObjects.Instance.Itv2Cache.Partition.Get(areaNumber, panelId);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Partition.FindPartitionByPartitionNumberAndPanelGuid().  Exception Details: {0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Returns the panel's partitions by DeviceGUID, converting cached entries with
        /// ToDataServiceObject. A null or empty cache result, or an exception there, falls through
        /// to the database. No rows there gives an empty array, so a null array is never returned.
        /// </summary>
        internal DataServiceObject[] FindPartitionsByPanelGuid(Guid panelGuid)
        {
            try
            {
                var partition = BaseServerComponent.GetObjectFromCache
                    (typeof(Itv2IntrusionPartition), new[] { "DeviceGUID" }, new object[] { panelGuid });

                if (partition != null && partition.Length > 0)
                {
                    return partition.Select(p => p.ToDataServiceObject()).ToArray();
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Partition.FindPartitionsByPanelGuid().  Exception Details: {0}", ex.Message));
            }

            var foundPartition = PersistenceUtility.GetObjectsFromDb(
                typeof(Itv2IntrusionPartition), "DeviceGUID = ?", new object[] { panelGuid });

            return foundPartition == null ? new DataServiceObject[0] : foundPartition.ToArray();
        }

        /// <summary>
        /// Maps each partition's GroupNumber to its Enabled flag for the panel, taking the cache
        /// when it has entries and the database otherwise. Example: partition 1 enabled and
        /// partition 2 disabled give {1:true, 2:false}; no partitions give an empty dictionary.
        /// </summary>
        internal Dictionary<int, bool> GetPartitionsWithEnableStatusByPanelGuid(Guid panelGuid)
        {
            var partialyEnabledPartitions = new Dictionary<int, bool>();
            try
            {
                var partition = BaseServerComponent.GetObjectFromCache(typeof(Itv2IntrusionPartition),
                    new[] { "DeviceGUID" }, new object[] { panelGuid });
                if (partition != null && partition.Length > 0)
                {
                    for (var i = 0; i < partition.Length; i++)
                    {
                        var p = partition[i];
                        // The unboxing casts throw when GroupNumber is not an int or Enabled is
                        // not a bool, and Add throws on a repeated GroupNumber; either case lands
                        // in the catch below.
                        var key = (int)p["GroupNumber"];
                        var status = (bool)p["Enabled"];
                        partialyEnabledPartitions.Add(key, status);
                    }
                    // Returning here skips the database pass whenever the cache had entries and
                    // nothing threw.
                    return partialyEnabledPartitions;
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Partition.GetPartitionsWithEnableStatusByPanelGuid() from cache.  Exception Details: {0}", ex.Message));
            }
            // Reached when the cache was empty or its pass threw. Entries added before such a
            // throw stay in the dictionary, so a GroupNumber seen in both passes makes Add throw
            // and ends this pass too.
            try
            {
                var partition = PersistenceUtility.GetObjectsFromDb(typeof(Itv2IntrusionPartition),
                    "DeviceGUID = ?", new object[] { panelGuid });
                if (partition != null && partition.Count > 0)
                {
                    for (var i = 0; i < partition.Count; i++)
                    {
                        var p = partition[i];
                        var key = (int)p["GroupNumber"];
                        var status = (bool)p["Enabled"];
                        partialyEnabledPartitions.Add(key, status);
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Partition.GetPartitionsWithEnableStatusByPanelGuid() from Db.  Exception Details: {0}", ex.Message));
            }

            return partialyEnabledPartitions;
        }

        /// <summary>
        /// Same cache-then-database path, keyed by the partition GUID.
        /// </summary>
        internal Itv2Partition FindPartitionByGuid(Guid partitionGuid)
        {
            try
            {
                var result = ServerComponentKnownObjects.Instance.Itv2Cache.Partition.Get(partitionGuid);
                if (result == null)
                {
                    var foundPartition = PersistenceUtility.GetObjectFromDb
                        (typeof(Itv2IntrusionPartition), "GUID = ?", new object[] { partitionGuid });

                    if (foundPartition != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2Cache.Partition.AddOrUpdate(
                            foundPartition as Itv2IntrusionPartition);
                        result = ServerComponentKnownObjects.Instance.Itv2Cache.Partition.Get(partitionGuid);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Partition.FindPartitionByGuid().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Same cache-then-database path, keyed by ObjectID.
        /// </summary>
        internal Itv2Partition FindPartitionByObjectId(int objectId)
        {
            try
            {
                var result = ServerComponentKnownObjects.Instance.Itv2Cache.Partition.Get(objectId);
                if (result == null)
                {
                    var foundPartition = PersistenceUtility.GetObjectFromDb
                        (typeof(Itv2IntrusionPartition), "ObjectID = ?", new object[] { objectId });

                    if (foundPartition != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2Cache.Partition.AddOrUpdate(
                            foundPartition as Itv2IntrusionPartition);
                        result = ServerComponentKnownObjects.Instance.Itv2Cache.Partition.Get(objectId);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(
                    String.Format(CultureInfo.InvariantCulture,
                        "Exception: Partition.FindPartitionByObjectId().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Deletes the partition's link to each zone whose entry is still false after
        /// SavePartitionToZoneAssignment, then may delete the zone itself. Keys must be GUID text,
        /// as GetExistingZoneAssignments produces; otherwise Guid.Parse throws, and nothing here
        /// catches it. partition must be non-null whenever a false entry names an existing zone.
        /// </summary>
        internal void RemoveUnassignedZones(Itv2Partition partition,
            Dictionary<string, bool> existingZoneAssignments, int panelObjectId)
        {
            if (existingZoneAssignments != null)
            {
                foreach (var item in existingZoneAssignments)
                {
                    if (!item.Value)
                    {
                        var zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider
                            .Zone.FindZoneByGuid(Guid.Parse(item.Key));

                        if (zone != null)
                        {
                            var partitionZone = FindPartitionZoneLinkByPartitionGuidAndZoneGuid(partition.GUID,
                                zone.GUID);
                            if (partitionZone != null)
                            {
                                ClientServerConnection.Instance.DeleteObject(partitionZone.ObjectKey);
                            }

                            // This link query is not limited to one partition, so a zone still
                            // linked to any other partition is kept.
                            object[] zoneArgs = { zone.GUID };
                            var foundZone = ClientServerConnection.Instance.FindCollection
                                (typeof(PartitionZoneLink), "ZoneGUID = ?", zoneArgs) as DataServiceCollection;

                            // A zone is deleted when it has no remaining links and its definition
                            // is unknown. When the query returns no collection, the zone is kept.
                            if (foundZone != null && foundZone.Count <= 0 &&
                                                      zone.Itv2ZoneDefinition ==
                                                      ZoneDefinitionEnum.ZONE_IS_UNKNOWN)
                            {
                                ClientServerConnection.Instance.DeleteObject(zone.ObjectKey);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the mapping for this user object ID and partition, or null when none exists or
        /// the lookup fails.
        /// </summary>
        internal PartitionUserMapping FindPartitionUserMapByUserIdAndPartitionGuid
            (int userObjectId, Guid partitionGuid)
        {
            try
            {
                var result = PersistenceUtility.GetObjectFromDb
                    (typeof(PartitionUserMapping),
                        "UserObjectID = ? and PartitionGUID = ?",
                        new object[] { userObjectId, partitionGuid }) as PartitionUserMapping;
                return result;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Panel.FindPartitionUserMapByUserIdAndPartitionGuid().  Exception Details: {0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Same lookup, also restricted to DeviceID; null when absent or on error.
        /// </summary>
        internal PartitionUserMapping FindPartitionUserMapByUserIdPartitionGuidAndDeviceId
            (int userObjectId, Guid partitionGuid, int deviceId)
        {
            try
            {
                var result = PersistenceUtility.GetObjectFromDb
                    (typeof(PartitionUserMapping),
                        "UserObjectID = ? and PartitionGUID = ? and DeviceID = ?",
                        new object[] { userObjectId, partitionGuid, deviceId }) as PartitionUserMapping;
                return result;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Partition.FindPartitionUserMapByUserIdPartitionGuidAndDeviceId().  Exception Details: {0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Returns all mappings for a user number on a panel; no matches give an empty array, and
        /// only the catch path gives null.
        /// </summary>
        internal DataServiceObject[] FindPartitionUserMapsByUserNumberAndPanelId(int userNumber, int panelId)
        {
            try
            {
                var result = PersistenceUtility.GetObjectsFromDb
                    (typeof(PartitionUserMapping),
                        "UserNumber = ? and DeviceID = ?",
                        new object[] { userNumber, panelId });

                return result == null ? new DataServiceObject[0] : result.ToArray();

            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Panel.FindPartitionUserMapsByUserNumberAndPanelId().  Exception Details: {0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Only DataServiceException is caught here; GetObjectFromDb already logs and swallows its
        /// own exceptions and returns null.
        /// </summary>
        internal PartitionZoneLink FindPartitionZoneLinkByPartitionGuidAndZoneGuid(Guid partitionGuid, Guid zoneGuid)
        {
            try
            {
                return PersistenceUtility.GetObjectFromDb
                    (typeof(PartitionZoneLink),
                        "PartitionGUID = ? and ZoneGUID = ?",
                        new object[] { partitionGuid, zoneGuid }
                    ) as PartitionZoneLink;
            }
            catch (DataServiceException dsEx)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                        "Exception: Output.FindPartitionZoneLinkByPartitionGuidAndZoneGuid().  Exception Details: {0}",
                        dsEx.Message));
            }
            return null;
        }
    }
}
