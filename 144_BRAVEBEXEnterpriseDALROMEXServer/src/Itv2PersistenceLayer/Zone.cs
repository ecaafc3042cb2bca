using Quartz;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    /// <summary>
    /// This class holds ITV2 Zone specific functions if anything else is needed to handle PanelPartitionLink, it can fall into General.cs
    /// </summary>
    public class Zone
    {
        /// <summary>
        /// Update the content of zone at server end
        /// </summary>
        /// <param name="zoneObjectKey">Zone key for which data needs to be updated</param>
        /// <param name="prop">List of properties</param>
        /// <param name="args">Content to be placed in to properties</param>
        internal void UpdateZone(ObjectKey zoneObjectKey, string[] prop, object[] args)
        {
            // prop and args are paired by position, so args[i] is the value for prop[i]; both
            // arrays must have the same length and order.
            ObjectHelper.UpdateObject(zoneObjectKey, prop, args);
        }

        /// <summary>
        /// This function is used to fetch Intrusion Zone from server using Zone Number and Panel Guid.
        /// </summary>
        /// <param name="zoneNumber">Zone number of zone</param>
        /// <param name="deviceId">Panel Object Id to which this zone belongs to</param>
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2Zone FindZoneByZoneNumberAndPanelId(int zoneNumber, int deviceId)
        {
            try
            {
                // The cache is keyed by zone number plus panel object id here; the database is
                // only consulted on a miss.
                var cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(zoneNumber, deviceId);
                if (cachedData == null)
                {
                    // This query matches on DeviceID, the panel's object id, not its GUID, so it
                    // must get the same id the cache key uses.
                    var result = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionZone), "ZoneNumber = ? and DeviceID = ?", new object[] { zoneNumber, deviceId });
                    if (result != null)
                    {
                        var zone = result as Itv2IntrusionZone;
                        // A zone found in the database is put into the cache so the next lookup
                        // with the same number and panel skips the query.
                        ServerComponentKnownObjects.Instance.Itv2Cache.Zone.AddOrUpdate(zone);
                    }
                    // The result is read back from the cache rather than returned straight from
                    // the query, so callers always get the cached Itv2Zone form. This re-read also
                    // runs when the query found nothing, in which case it returns null again.
                    cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(zoneNumber, deviceId);    // Get from Cache
                }
                return cachedData;
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, so a null return means either no such zone or
                // a failed lookup; callers cannot tell these apart.
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindZoneByZoneNumberAndPanelGuid().  Exception Details: {0}", exception.Message));
            }
            return null;
        }

        /// <summary>
        /// This function is used to fetch Intrusion Zone from server using Zone Number and Panel Guid.
        /// </summary>
        /// <param name="zoneNumber">Zone number of zone</param>
        /// <param name="deviceId">Panel Object Id to which this zone belongs to</param>
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2IntrusionZone FindZoneByZoneNumberAndPanelIdFromDb(int zoneNumber, int deviceId)
        {
            // This overload skips the cache entirely and returns the stored Itv2IntrusionZone
            // itself. Use it when the caller needs the persisted object rather than the cached
            // form.
            try
            {
                var result = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionZone), "ZoneNumber = ? and DeviceID = ?", new object[] { zoneNumber, deviceId });
                if (result != null)
                    return result as Itv2IntrusionZone;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindZoneByZoneNumberAndPanelIdFromDb().  Exception Details: {0}", exception.Message));
            }
            return null;
        }

        /// <summary>
        /// This function is used to return partition number assigned to a particular zone, if zone is not in any partition PartitionNumber = -1 will be returned
        /// </summary>
        /// <param name="zoneGuid">Zone Guid of requested zone</param>
        /// <param name="panelObjectId">Panel Object Id to which this zone belongs</param>
        /// <returns>Assigned Partition Number, else -1</returns>
        internal int FindAssignedPartitionNumberForZone(Guid zoneGuid, int panelObjectId)
        {
            try
            {
                // The partition link is matched on the zone GUID and the panel object id together,
                // so the same zone GUID under another panel is not picked up.
                var parameters = new object[] { zoneGuid, panelObjectId };
                var result = ClientServerConnection.Instance.FindCollection(typeof(PartitionZoneLink), "ZoneGUID = ? and DeviceID = ?", parameters) as DataServiceCollection;
                if (result != null && result.Count > 0)
                {
                    // Only the first link is used. If a zone is linked to several partitions, the
                    // number returned depends on the order the collection comes back in.
                    var cachedData = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByGuid(((PartitionZoneLink)result[0]).PartitionGUID);
                    if (cachedData != null)
                        return cachedData.GroupNumber;
                }
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindAssignedPartitionNumberForZone().  Exception Details: {0}", exception.Message));
            }
            // -1 covers three cases: no link, a link whose partition cannot be found, or an
            // exception.
            return -1;
        }

        /// <summary>
        /// This function is used to fetch all zone based on device ID.
        /// </summary>
        /// <param name="objectId">Panel Object Id to which this zone belongs to</param>
        /// <returns>Array of zone object of fetched zone</returns>
        internal DataServiceObject[] FindAllZoneBasedOnDeviceId(int objectId)
        {
            // This starts as an empty array so the method returns an empty array, never null, when
            // the query fails or finds nothing.
            var zoneList = new DataServiceObject[0];
            try
            {
                var collection = PersistenceUtility.GetObjectsFromDb(typeof(Itv2IntrusionZone), "DeviceID = ?", new object[] { objectId });
                if (collection != null)
                {   // Do not get From Cache instead find it from server. To make sure that we always have updated list.
                    zoneList = collection.ToArray();
                }
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindAllZoneBasedOnDeviceId().  Exception Details: {0}", exception.Message));
            }

            return zoneList;
        }

        /// <summary>
        /// This function is used to fetch all virtual zone based on panel Object Id.
        /// </summary>
        /// <param name="objectId">Panel Object Id to which this virtual zone belongs to</param>
        /// <returns>List of virtual zone object of fetched virtual zone</returns>
        internal List<Itv2VirtualZone> FindAllVirtualZoneByPanelId(int objectId)
        {
            try
            {
                // This reads from the database on every call, so each call costs a query but sees
                // changes made since the cache was filled.
                var virtualZoneCollection = PersistenceUtility.GetObjectsFromDb(typeof(Itv2VirtualZone), "DeviceID = ?", new object[] { objectId });
                if (virtualZoneCollection != null)
                {   // Wherever virtual zone is used it is required to get updated data. So go to Server instead of cache.
                    // The cast uses "as", so any element that is not an Itv2VirtualZone becomes a
                    // null entry in the list instead of throwing.
                    return virtualZoneCollection.Select(vz => vz as Itv2VirtualZone).ToList();
                }
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindAllVirtualZoneByPanelId().  Exception Details: {0}", exception.Message));
            }
            // This returns null, not an empty list, when the query returns no collection or
            // throws. Callers must check for null before iterating.
            return null;
        }

        /// <summary>
        /// This function is used to fetch Intrusion Zone from server using Zone Guid.
        /// </summary>
        /// <param name="zoneGuid">Zone Guid of zone</param>        
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2Zone FindZoneByGuid(Guid zoneGuid)
        {
            try
            {
                // This is a lookup by GUID alone. Unlike the number lookup, the cache is re-read
                // only when the database returned a zone.
                var cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(zoneGuid);
                if (cachedData == null)
                {
                    var result = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionZone), "GUID = ?", new object[] { zoneGuid });
                    if (result != null)
                    {
                        var zone = result as Itv2IntrusionZone;
                        ServerComponentKnownObjects.Instance.Itv2Cache.Zone.AddOrUpdate(zone);
                        cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(zoneGuid);
                    }
                }
                return cachedData;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindZoneByGuid().  Exception Details: {0}", exception.Message));
            }
            return null;
        }

        /// <summary>
        /// This function is used to fetch Intrusion Zone from server using Zone Object Id.
        /// </summary>
        /// <param name="objectId">Zone object id of zone</param>        
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2Zone FindZoneByObjectId(int objectId)
        {
            try
            {
                // The zone cache is keyed by object id here, so an entry for this id is returned
                // without querying the database.
                var cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(objectId);
                if (cachedData == null)
                {
                    var result = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionZone), "ObjectID = ?", new object[] { objectId });
                    if (result != null)
                    {
                        var zone = result as Itv2IntrusionZone;
                        ServerComponentKnownObjects.Instance.Itv2Cache.Zone.AddOrUpdate(zone);
                        cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(objectId);
                    }
                }
                return cachedData;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindZoneByObjectId().  Exception Details: {0}", exception.Message));
            }
            return null;
        }

        /// <summary>
        /// This function is used to fetch Intrusion Zone from server using Zone Object Id.
        /// </summary>
        /// <param name="objectId">Zone object id of virtual zone</param>        
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2Zone FindVirtualZoneByObjectId(int objectId)
        {
            try
            {
                // This uses the same zone cache and the same object id key as FindZoneByObjectId.
                // Whatever the cache holds for this id is returned without checking whether it is
                // a virtual zone. Only a cache miss queries the Itv2VirtualZone table.
                var cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(objectId);
                if (cachedData == null)
                {
                    var result = PersistenceUtility.GetObjectFromDb(typeof(Itv2VirtualZone), "ObjectID = ?", new object[] { objectId });
                    if (result != null)
                    {
                        var zone = result as Itv2VirtualZone;
                        ServerComponentKnownObjects.Instance.Itv2Cache.Zone.AddOrUpdate(zone);
                        cachedData = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(objectId);
                    }
                }
                return cachedData;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindVirtualZoneByObjectId().  Exception Details: {0}", exception.Message));
            }
            return null;
        }

        /// <summary>
        /// Find virtual zone index based on zone number and panel id
        /// </summary>
        /// <param name="zoneNumber">Zone number to search</param>
        /// <param name="panelId">Panel id of zone number</param>
        /// <returns>Virtual zone index</returns>
        public int FindVirtualZoneMappingIndex(int zoneNumber, int panelId)
        {
            Itv2PanelZoneMapping panelZoneMapping = null;
            try
            {
                // Exceptions are caught only around the query, so the null check below also covers
                // a failed lookup.
                panelZoneMapping = PersistenceUtility.GetObjectFromDb(typeof(Itv2PanelZoneMapping), "ZoneNumber = ? and PanelID = ?", new object[] { zoneNumber, panelId }) as Itv2PanelZoneMapping;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindVirtualZoneMappingIndex().  Exception Details: {0}", exception.Message));
            }
            // 0 is returned both when no mapping exists and when the lookup fails, so callers get
            // 0 rather than null in either case.
            if (panelZoneMapping == null)
                return 0;

            return panelZoneMapping.VirtualZoneIndex;
        }

        /// <summary>
        /// This ServerCompoenent creates ITV2 Intrusion Zone on the server
        /// </summary>
        /// <param name="panel">Panel to which zone is created</param>
        /// <param name="zoneNumber">Unique zone number under panel</param>
        internal void CreateZone(Itv2IntrusionPanel panel, int zoneNumber)
        {
            // The first check goes through the cache and the database using the panel object id.
            // The second check asks the server by panel GUID. A zone is created only when neither
            // finds one, and an existing zone is left untouched.
            if (ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectID) == null)
            {
                var parameters = new object[] { zoneNumber, panel.GUID };
                var result = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionZone), "ZoneNumber = ? and DeviceGUID = ?", parameters) as DataServiceCollection;
                if (result == null || result.Count <= 0)
                {
                    // CreateObject may return null; the method then returns without creating
                    // anything or reporting the failure.
                    var zone = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionZone)) as Itv2IntrusionZone;
                    if (zone == null)
                        return;
                    zone.ZoneNumber = zoneNumber;
                    zone.Enabled = true;
                    // For example, panel "P1" with zone 5 gives Description "Zone
                    // Description_P1_5" and Name "Zone_P1_5".
                    zone.Description = "Zone Description_" + panel.Name + "_" + zoneNumber.ToString();
                    zone.DeviceGUID = panel.GUID;
                    // A new zone starts in the idle state: unbypassed, secure, no fault, no
                    // tamper. Its definition is Unknown until the panel reports the real one.
                    zone.BypassStatus = ZoneBypassStatusEnum.NotBypassed;
                    zone.AlarmStatus = ZoneAlarmStatus.Normal;
                    zone.FaultStatus = ZoneFaultStatusEnum.NoFault;
                    zone.OpenCloseStatus = ZoneOpenCloseStatus.Close;
                    zone.TamperStatus = ZoneTamperStatusEnum.NotInTamper;
                    zone.Itv2ZoneDefinition = ZoneDefinitionEnum.Unknown;
                    // DeviceID and DeviceGUID both identify the panel, and lookups in this class
                    // use each of them. Both must be set or some finders will miss the zone.
                    zone.DeviceID = panel.ObjectID;
                    // The new zone takes the panel's PartitionID, not a partition chosen per zone.
                    zone.PartitionID = panel.PartitionID;
                    zone.Name = "Zone_" + panel.Name + "_" + zone.ZoneNumber.ToString();
                    ClientServerConnection.Instance.PersistObject(zone);
                }
            }
        }

        /// <summary>
        /// This ServerCompoenent creates ITV2 Intrusion Zone on the server
        /// </summary>
        /// <param name="panel">Panel to which zone is created</param>
        /// <param name="zoneNumber">Unique zone number under panel</param>
        /// <param name="definition">Zone Definition</param>
        internal void CreateZone(Itv2IntrusionPanel panel, int zoneNumber, ZoneDefinitionEnum definition)
        {
            // This uses the same two-step existence check as the other overload. The only
            // difference in what gets stored is the supplied zone definition.
            if (ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectID) == null)
            {
                var parameters = new object[] { zoneNumber, panel.GUID };
                var result = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionZone), "ZoneNumber = ? and DeviceGUID = ?", parameters) as DataServiceCollection;
                if (result == null || result.Count <= 0)
                {
                    var zone = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionZone)) as Itv2IntrusionZone;
                    if (zone == null)
                        return;
                    zone.ZoneNumber = zoneNumber;
                    zone.Enabled = true;
                    zone.Description = "Zone Description_" + panel.Name + "_" + zoneNumber.ToString();
                    zone.DeviceGUID = panel.GUID;
                    zone.AlarmStatus = ZoneAlarmStatus.Normal;
                    zone.FaultStatus = ZoneFaultStatusEnum.NoFault;
                    zone.OpenCloseStatus = ZoneOpenCloseStatus.Close;
                    zone.TamperStatus = ZoneTamperStatusEnum.NotInTamper;
                    zone.BypassStatus = ZoneBypassStatusEnum.NotBypassed;
                    zone.Itv2ZoneDefinition = definition;
                    zone.DeviceID = panel.ObjectID;
                    zone.PartitionID = panel.PartitionID;
                    zone.Name = "Zone_" + panel.Name + "_" + zone.ZoneNumber.ToString();
                    ClientServerConnection.Instance.PersistObject(zone);
                }
            }
        }

        /// <summary>
        /// This ServerCompoenent creates ITV2 Intrusion Virtual Zone on the server
        /// </summary>
        /// <param name="panel">Panel to which zone is created</param>
        /// <param name="zoneNumber">Unique zone number under panel</param>
        /// <returns>Itv2VirtualZone object</returns>
        internal Itv2VirtualZone CreateVirtualZone(Itv2IntrusionPanel panel, int zoneNumber)
        {
            // An existing virtual zone with this number under the panel GUID is returned as is.
            // Its fields are not reset to the defaults below.
            var virtualZone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindVirtualZoneByZoneNumberAndPanelGuid(zoneNumber, panel.GUID);
            if (virtualZone == null)
            {
                var zone = ClientServerConnection.Instance.CreateObject(typeof(Itv2VirtualZone)) as Itv2VirtualZone;
                // null is returned only when CreateObject fails to produce a virtual zone.
                if (zone == null)
                    return null;
                zone.ZoneNumber = zoneNumber;
                zone.Enabled = true;
                zone.Description = "Virtual Zone Description_" + panel.Name + "_" + zoneNumber.ToString();
                zone.DeviceGUID = panel.GUID;
                zone.BypassStatus = ZoneBypassStatusEnum.NotBypassed;
                zone.AlarmStatus = ZoneAlarmStatus.Normal;
                zone.FaultStatus = ZoneFaultStatusEnum.NoFault;
                zone.OpenCloseStatus = ZoneOpenCloseStatus.Close;
                zone.TamperStatus = ZoneTamperStatusEnum.NotInTamper;
                zone.Itv2ZoneDefinition = ZoneDefinitionEnum.Unknown;
                zone.DeviceID = panel.ObjectID;
                zone.PartitionID = panel.PartitionID;
                // For example, panel "P1" with zone 5 gives Name "VirtualZone_P1_5".
                zone.Name = "VirtualZone_" + panel.Name + "_" + zone.ZoneNumber.ToString();
                ClientServerConnection.Instance.PersistObject(zone);
                return zone;
            }
            return virtualZone;
        }

        /// <summary>
        /// Delete Normal zone and create virtual zone from it
        /// </summary>
        /// <param name="panelGuid">GUID of panel to which this zone belongs</param>
        /// <param name="zone">Normal zone to be deleted</param>
        /// <returns>newly created virtual zone object. If virtual zone already exits then return existing virtual zone object</returns>
        internal Itv2VirtualZone CreateVirtualZoneFromNormalZone(Guid panelGuid, Itv2IntrusionZone zone)
        {
            // The normal zone is deleted only once an existing virtual zone is found or a new
            // virtual zone object has been created. If creation fails, it is kept and null is returned.
            // This lookup uses the panelGuid argument. Only the copy below reuses the zone's own
            // DeviceGUID.
            var virtualZone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindVirtualZoneByZoneNumberAndPanelGuid(zone.ZoneNumber, panelGuid);
            if (virtualZone == null)
            {
                var createdVirtualZone = ClientServerConnection.Instance.CreateObject(typeof(Itv2VirtualZone)) as Itv2VirtualZone;
                if (createdVirtualZone == null)
                    return null;

                ClientServerConnection.Instance.DeleteObject(zone.ObjectKey);

                createdVirtualZone.AlarmStatus = zone.AlarmStatus;
                createdVirtualZone.Altitude = zone.Altitude;
                createdVirtualZone.ApplicationServer = zone.ApplicationServer;
                createdVirtualZone.BoardID = zone.BoardID;
                createdVirtualZone.BypassStatus = zone.BypassStatus;
                // cacheID is carried over along with the other fields, so the replacement keeps
                // the deleted zone's cache identity.
                createdVirtualZone.cacheID = zone.cacheID;
                createdVirtualZone.CommunicationStatus = zone.CommunicationStatus;
                createdVirtualZone.ContextId = zone.ContextId;
                createdVirtualZone.Description = zone.Description;
                createdVirtualZone.Device = zone.Device;
                createdVirtualZone.DeviceGUID = zone.DeviceGUID;
                createdVirtualZone.DeviceID = zone.DeviceID;
                createdVirtualZone.Enabled = zone.Enabled;
                createdVirtualZone.ExtendedType = zone.ExtendedType;
                createdVirtualZone.ExternalID = zone.ExternalID;
                createdVirtualZone.FaultStatus = zone.FaultStatus;
                createdVirtualZone.FolderID = zone.FolderID;
                // The GUID is copied so the virtual zone keeps the identity of the deleted zone,
                // and lookups by this GUID now find the replacement.
                createdVirtualZone.GUID = zone.GUID;
                createdVirtualZone.IsAudible = zone.IsAudible;
                createdVirtualZone.IsBurglaryVerified = zone.IsBurglaryVerified;
                createdVirtualZone.IsBypassable = zone.IsBypassable;
                createdVirtualZone.IsCrossZone = zone.IsCrossZone;
                createdVirtualZone.IsDoorChime = zone.IsDoorChime;
                createdVirtualZone.IsDoubleEOLResistor = zone.IsDoubleEOLResistor;
                createdVirtualZone.IsFastLoopResponse = zone.IsFastLoopResponse;
                createdVirtualZone.IsForceArmable = zone.IsForceArmable;
                createdVirtualZone.IsHoldupVerified = zone.IsHoldupVerified;
                createdVirtualZone.IsNormallyClosedLoop = zone.IsNormallyClosedLoop;
                createdVirtualZone.IsSingleEOLResistor = zone.IsSingleEOLResistor;
                createdVirtualZone.IsSwingerShutdown = zone.IsSwingerShutdown;
                createdVirtualZone.IsTransmissionDelay = zone.IsTransmissionDelay;
                createdVirtualZone.IsTwoWayAudio = zone.IsTwoWayAudio;
                createdVirtualZone.IsWireless = zone.IsWireless;
                createdVirtualZone.Itv2ZoneDefinition = zone.Itv2ZoneDefinition;
                createdVirtualZone.LastModifiedTime = zone.LastModifiedTime;
                createdVirtualZone.Latitude = zone.Latitude;
                createdVirtualZone.Longitude = zone.Longitude;
                createdVirtualZone.MarkForDeletion = zone.MarkForDeletion;
                createdVirtualZone.Name = zone.Name;
                createdVirtualZone.OpenCloseStatus = zone.OpenCloseStatus;
                createdVirtualZone.PartitionID = zone.PartitionID;
                createdVirtualZone.PulsedOrSteady = zone.PulsedOrSteady;
                createdVirtualZone.RoutingInfo = zone.RoutingInfo;
                createdVirtualZone.Tag = zone.Tag;
                createdVirtualZone.TamperStatus = zone.TamperStatus;
                createdVirtualZone.Template = zone.Template;
                createdVirtualZone.ZoneDefinition = zone.ZoneDefinition;
                createdVirtualZone.ZoneNumber = zone.ZoneNumber;
                createdVirtualZone.ZoneStatus = zone.ZoneStatus;
                createdVirtualZone.ZoneType = zone.ZoneType;
                createdVirtualZone.Zoom = zone.Zoom;

                // The copy is persisted under the new type. Its ZoneNumber matches the deleted
                // zone, so later number lookups in the virtual zone table find it.
                ClientServerConnection.Instance.PersistObject(createdVirtualZone);
                return createdVirtualZone;
            }
            ClientServerConnection.Instance.DeleteObject(zone.ObjectKey);
            return virtualZone;
        }

        /// <summary>
        /// Delete virtual zone and create normal zone from virtual zone
        /// </summary>
        /// <param name="virtualZone">Virtual Zone to be deleted</param>
        internal void CreateNormalZoneFromVirtualZone(Itv2VirtualZone virtualZone)
        {
            // A null argument is ignored and nothing is deleted.
            if (virtualZone != null)
            {
                // The normal zone object is created and filled before the virtual zone is deleted.
                // If CreateObject fails, the virtual zone and its mapping are kept.
                var createdZone = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionZone)) as Itv2IntrusionZone;
                if (createdZone != null)
                {
                    createdZone.AlarmStatus = virtualZone.AlarmStatus;
                    createdZone.Altitude = virtualZone.Altitude;
                    createdZone.ApplicationServer = virtualZone.ApplicationServer;
                    createdZone.BoardID = virtualZone.BoardID;
                    createdZone.BypassStatus = virtualZone.BypassStatus;
                    createdZone.cacheID = virtualZone.cacheID;
                    createdZone.CommunicationStatus = virtualZone.CommunicationStatus;
                    createdZone.ContextId = virtualZone.ContextId;
                    createdZone.Description = virtualZone.Description;
                    createdZone.Device = virtualZone.Device;
                    createdZone.DeviceGUID = virtualZone.DeviceGUID;
                    createdZone.DeviceID = virtualZone.DeviceID;
                    createdZone.Enabled = virtualZone.Enabled;
                    createdZone.ExtendedType = virtualZone.ExtendedType;
                    createdZone.ExternalID = virtualZone.ExternalID;
                    createdZone.FaultStatus = virtualZone.FaultStatus;
                    createdZone.FolderID = virtualZone.FolderID;
                    // Reusing the GUID lets references to the virtual zone keep resolving after
                    // the type changes.
                    createdZone.GUID = virtualZone.GUID;
                    createdZone.IsAudible = virtualZone.IsAudible;
                    createdZone.IsBurglaryVerified = virtualZone.IsBurglaryVerified;
                    createdZone.IsBypassable = virtualZone.IsBypassable;
                    createdZone.IsCrossZone = virtualZone.IsCrossZone;
                    createdZone.IsDoorChime = virtualZone.IsDoorChime;
                    createdZone.IsDoubleEOLResistor = virtualZone.IsDoubleEOLResistor;
                    createdZone.IsFastLoopResponse = virtualZone.IsFastLoopResponse;
                    createdZone.IsForceArmable = virtualZone.IsForceArmable;
                    createdZone.IsHoldupVerified = virtualZone.IsHoldupVerified;
                    createdZone.IsNormallyClosedLoop = virtualZone.IsNormallyClosedLoop;
                    createdZone.IsSingleEOLResistor = virtualZone.IsSingleEOLResistor;
                    createdZone.IsSwingerShutdown = virtualZone.IsSwingerShutdown;
                    createdZone.IsTransmissionDelay = virtualZone.IsTransmissionDelay;
                    createdZone.IsTwoWayAudio = virtualZone.IsTwoWayAudio;
                    createdZone.IsWireless = virtualZone.IsWireless;
                    createdZone.Itv2ZoneDefinition = virtualZone.Itv2ZoneDefinition;
                    createdZone.LastModifiedTime = virtualZone.LastModifiedTime;
                    createdZone.Latitude = virtualZone.Latitude;
                    createdZone.Longitude = virtualZone.Longitude;
                    createdZone.MarkForDeletion = virtualZone.MarkForDeletion;
                    createdZone.Name = virtualZone.Name;
                    createdZone.OpenCloseStatus = virtualZone.OpenCloseStatus;
                    createdZone.PartitionID = virtualZone.PartitionID;
                    createdZone.PulsedOrSteady = virtualZone.PulsedOrSteady;
                    createdZone.RoutingInfo = virtualZone.RoutingInfo;
                    createdZone.Tag = virtualZone.Tag;
                    createdZone.TamperStatus = virtualZone.TamperStatus;
                    createdZone.Template = virtualZone.Template;
                    createdZone.ZoneDefinition = virtualZone.ZoneDefinition;
                    createdZone.ZoneNumber = virtualZone.ZoneNumber;
                    createdZone.ZoneStatus = virtualZone.ZoneStatus;
                    createdZone.ZoneType = virtualZone.ZoneType;
                    createdZone.Zoom = virtualZone.Zoom;

                    // The virtual zone is deleted before the normal zone is persisted. The two
                    // objects share the same GUID and zone number, so they never exist together.
                    ClientServerConnection.Instance.DeleteObject(virtualZone.ObjectKey);

                    ClientServerConnection.Instance.PersistObject(createdZone);

                    // If there is no virtual zone mapping then this function will return null. So dont do any operation on null object
                    Itv2PanelZoneMapping panelZoneMapping = FindPanelZoneMappingByZoneNumberAndPanelId(virtualZone.ZoneNumber, virtualZone.DeviceID);
                    if (panelZoneMapping != null)
                    {
                        // Removing the mapping means FindVirtualZoneMappingIndex returns 0 for
                        // this zone number afterwards.
                        ClientServerConnection.Instance.DeleteObject(panelZoneMapping.ObjectKey);
                    }
                }
            }
        }

        /// <summary>
        /// This function is used to fetch Itv2VirtualZone from server using Zone Number and Panel Guid.
        /// </summary>
        /// <param name="zoneNumber">Zone number of zone</param>
        /// <param name="panelGuid">Panel Guid to which this zone belongs to</param>
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2VirtualZone FindVirtualZoneByZoneNumberAndPanelGuid(int zoneNumber, Guid panelGuid)
        {
            try
            {
                // Unlike the other finders, this one matches on the panel GUID and never uses the
                // cache.
                return PersistenceUtility.GetObjectFromDb(typeof(Itv2VirtualZone), "ZoneNumber = ? and DeviceGUID = ?", new object[] { zoneNumber, panelGuid }) as Itv2VirtualZone;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindVirtualZoneByZoneNumberAndPanelGuid().  Exception Details: {0}", exception.Message));
            }
            return null;
        }

        /// <summary>
        /// This function is used to create entry in Itv2PanelZoneMapping
        /// </summary>
        /// <param name="itv2Panel">Panel object to which this virtual zone mapping belongs to</param>
        /// <param name="virtualZoneInfo">Virtual zone mapping </param>
        public void SaveVirtualZoneMapping(Itv2IntrusionPanel itv2Panel, KeyValuePair<Int32, Int32> virtualZoneInfo)
        {
            // Key is the virtual zone index and Value is the zone number. For example, a pair of 3
            // and 17 maps index 3 on this panel to zone 17. Mappings are found by index, so each
            // panel keeps at most one mapping per index.
            var panelZoneMapping = FindPanelZoneMappingByVirtualZoneIndexAndPanelId(virtualZoneInfo.Key, itv2Panel.ObjectID);

            if (panelZoneMapping == null)
            {
                var newPanelZoneMapping = ClientServerConnection.Instance.CreateObject(typeof(Itv2PanelZoneMapping)) as Itv2PanelZoneMapping;
                if (newPanelZoneMapping != null)
                {
                    // The index and panel are written only for a new mapping; an existing mapping
                    // keeps both.
                    newPanelZoneMapping.ZoneNumber = virtualZoneInfo.Value;
                    newPanelZoneMapping.VirtualZoneIndex = virtualZoneInfo.Key;
                    newPanelZoneMapping.PanelID = itv2Panel.ObjectID;

                    ClientServerConnection.Instance.PersistObject(newPanelZoneMapping);
                }
            }
            else
            {
                // An existing mapping for this index is pointed at the new zone number. Another
                // mapping that already holds the same zone number is not touched.
                ClientServerConnection.Instance.UpdateObject(panelZoneMapping.ObjectKey, new string[] { "ZoneNumber" }, new object[] { virtualZoneInfo.Value });
            }
        }
        
        /// <summary>
        /// This function is used to fetch Itv2PanelZoneMapping from server.
        /// </summary>
        /// <param name="zoneNumber">Zone number of zone</param>
        /// <param name="panelId">Panel Object Id to which this zone belongs to</param>
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2PanelZoneMapping FindPanelZoneMappingByZoneNumberAndPanelId(int zoneNumber, int panelId)
        {
            try
            {
                // Failures are logged and give null, the same result as when no mapping exists.
                return PersistenceUtility.GetObjectFromDb(typeof(Itv2PanelZoneMapping), "ZoneNumber = ? and PanelID = ?", new object[] { zoneNumber, panelId }) as Itv2PanelZoneMapping;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindPanelZoneMappingByZoneNumberAndPanelId().  Exception Details: {0}", exception.Message));
            }
            return null;
        }

        /// <summary>
        /// This function is used to fetch Itv2PanelZoneMapping from server.
        /// </summary>
        /// <param name="zoneIndex">Virtual Zone index of zone</param>
        /// <param name="panelId">Panel Object Id to which this zone belongs to</param>
        /// <returns>Zone object of fetched zone</returns>
        internal Itv2PanelZoneMapping FindPanelZoneMappingByVirtualZoneIndexAndPanelId(int zoneIndex, int panelId)
        {
            try
            {
                // This matches on index and panel, the same key SaveVirtualZoneMapping uses to
                // decide whether to create or update.
                return PersistenceUtility.GetObjectFromDb(typeof(Itv2PanelZoneMapping), "VirtualZoneIndex = ? and PanelID = ?", new object[] { zoneIndex, panelId }) as Itv2PanelZoneMapping;
            }
            catch (Exception exception)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindPanelZoneMappingByVirtualZoneIndexAndPanelId().  Exception Details: {0}", exception.Message));
            }
            return null;
        }
    }    
}
