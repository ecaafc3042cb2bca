/*
 * Reads one panel's partitions, zones, outputs, users and virtual zone mappings through
 * ClientServerConnection.Instance.FindCollection and builds an Objects.Panel from them.
 * GetSerializedObject runs the queries, filtering by the panel's id. For each partition it also
 * fetches the zone, output and user link records and turns them into Link entries keyed by group
 * number and zone, output or user number. It then hands everything to ToImportExportPanel, which
 * maps each raw partition, zone and output through the three per-item converters. The zone and
 * output lists must be filled before the link loop, because links are resolved against them by
 * GUID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport
{
    public class ImportExportController
    {
        /// <summary>
        /// The same panelObjectId is matched against DeviceID in most queries and against PanelID
        /// for the virtual zone mapping. partitionLateToOpenControl is not read here and only
        /// passes through to the panel.
        /// </summary>
        public Objects.Panel GetSerializedObject(int panelObjectId , Objects.PartitionLateToOpenControl partitionLateToOpenControl)
        {
            // All collections start empty, so a query that yields nothing leaves an empty list
            // rather than null; ToImportExportPanel throws ArgumentNullException for a null
            // partition, zone or output list.
            var itv2PartitionObjectsCollection = new List<Itv2IntrusionPartition>();
            var itv2ZoneObjectsCollection = new List<Itv2IntrusionZone>();
            var itv2OutputObjectsCollection = new List<Itv2IntrusionOutput>();
            var itv2PanelUserMapObjectsCollection = new List<Objects.PanelUserMap>();
            var itv2PanelVzMapObjectsCollection = new List<Objects.PanelVzMap>();
            var partitionZoneLinkCollection = new List<Link>();
            var partitionOutputLinkCollection = new List<Link>();
            var partitionUserLinkCollection = new List<Link>();


            // The "as" cast gives null when the result is not an IDataServiceCollection, and the
            // guard below then skips the block, so a missing result simply leaves the list empty.
            var itv2PartitionObjects = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(Itv2IntrusionPartition),
                    "DeviceID = ?",
                    panelObjectId) as IDataServiceCollection;
            if (itv2PartitionObjects != null)
            {
                itv2PartitionObjectsCollection.AddRange(
                        itv2PartitionObjects.Select(groupObjectOfPartition => groupObjectOfPartition as Itv2IntrusionPartition));
            }


            var itv2ZoneObjects = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(Itv2IntrusionZone),
                    "DeviceID = ?",
                    panelObjectId) as IDataServiceCollection;
            if (itv2ZoneObjects != null)
            {
                itv2ZoneObjectsCollection.AddRange(
                        itv2ZoneObjects.Select(groupObjectOfZone => groupObjectOfZone as Itv2IntrusionZone));
            }

            var itv2OutputObjects = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(Itv2IntrusionOutput),
                    "DeviceID = ?",
                    panelObjectId) as IDataServiceCollection;
            if (itv2OutputObjects != null)
            {
                itv2OutputObjectsCollection.AddRange(
                        itv2OutputObjects.Select(groupObjectOfOutput => groupObjectOfOutput as Itv2IntrusionOutput));
            }

            //Panel Users 


            var itv2PanelUserMapObjects = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(Itv2IntrusionUsers),
                    "DeviceID = ?",
                    panelObjectId) as IDataServiceCollection;
            // Each user record is copied field by field into a PanelUserMap; records that are not
            // Itv2IntrusionUsers are skipped. Their DeviceID becomes PanelId.
            if (itv2PanelUserMapObjects != null)
            {
                foreach (var groupObjectOfUser in itv2PanelUserMapObjects)
                {
                    var panelUserObject = new PanelUserMap();
                    var groupUserObject = groupObjectOfUser as Itv2IntrusionUsers;
                    if (groupUserObject != null)
                    {
                        panelUserObject.Name = groupUserObject.Name;
                        panelUserObject.Description = groupUserObject.Description;
                        panelUserObject.IsEnabled = groupUserObject.Enabled;
                        panelUserObject.UserIndex = groupUserObject.UserIndex;
                        panelUserObject.PanelId = groupUserObject.DeviceID;
                        panelUserObject.UserPin = groupUserObject.UserPin;
                        panelUserObject.IsOneTimeUse = groupUserObject.IsOneTimeUse;
                        panelUserObject.IsBellSquack = groupUserObject.IsBellSquack;
                        panelUserObject.IsDuressCode = groupUserObject.IsDuressCode;
                        panelUserObject.IsRemoteAccess = groupUserObject.IsRemoteAccess;
                        panelUserObject.IsZoneBypass = groupUserObject.IsZoneBypass;
                        itv2PanelUserMapObjectsCollection.Add(panelUserObject);
                    }
                }

            }

            // This query filters on PanelID instead of DeviceID, with the same id value.
            var itv2PanelVzMapObjects = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(Itv2PanelZoneMapping),
                    "PanelID = ?",
                    panelObjectId) as IDataServiceCollection;

            if (itv2PanelVzMapObjects != null)
            {
                foreach (var groupObjectOfVzMap in itv2PanelVzMapObjects)
                {
                    var panelVzObject = new PanelVzMap();
                    var groupVzObject = groupObjectOfVzMap as Itv2PanelZoneMapping;
                    if (groupVzObject != null)
                    {
                        // Only the virtual zone index and zone number are carried over from each
                        // mapping record.
                        panelVzObject.VzIndex = groupVzObject.VirtualZoneIndex;
                        panelVzObject.ZoneNumber = groupVzObject.ZoneNumber;
                        itv2PanelVzMapObjectsCollection.Add(panelVzObject);
                    }
                }
            }



            // Each partition costs three more queries, so the total is 5 plus 3 per partition; a
            // panel with 4 partitions makes 17 FindCollection calls.
            foreach (var partitionObject in itv2PartitionObjectsCollection)
            {
                var partitionZoneLink = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(PartitionZoneLink),
                    "DeviceID = ? and PartitionGUID = ?",
                    panelObjectId,
                    partitionObject.GUID) as IDataServiceCollection;

                if (partitionZoneLink != null)
                {
                    foreach (var partitonZoneLk in partitionZoneLink)
                    {
                        var pzLink = partitonZoneLk as PartitionZoneLink;
                        // Find returns the first loaded zone whose GUID equals the link's
                        // ZoneGUID. If the record is not a PartitionZoneLink, or its zone is not
                        // among this panel's zones, no Link is added.
                        var zoneLinked = itv2ZoneObjectsCollection.Find(item => pzLink != null && item.GUID == pzLink.ZoneGUID);
                        // The positional arguments are parent type name, parent field, parent
                        // value, child type name, child field, child value and "Default". For
                        // example, partition group 2 linked to zone 17 gives parent data "2" and
                        // child data "17". The invariant culture keeps the digits independent of
                        // the server locale.
                        if (zoneLinked != null)
                            partitionZoneLinkCollection.Add(new Link(typeof(Objects.Partition).ToString(),
                            "GroupNumber", partitionObject.GroupNumber.ToString(CultureInfo.InvariantCulture),
                            typeof(Objects.Zone).ToString(), "ZoneNumber",
                            zoneLinked.ZoneNumber.ToString(CultureInfo.InvariantCulture),"Default"));
                    }

                }

                var partitionOutputLink = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(PartitionOutputLink),
                    "DeviceID = ? and PartitionGUID = ?",
                    panelObjectId,
                    partitionObject.GUID) as IDataServiceCollection;

                if (partitionOutputLink != null)
                {
                    foreach (var partitonOutputLk in partitionOutputLink)
                    {
                        var poLink = partitonOutputLk as PartitionOutputLink;
                        // Outputs are resolved the same way as zones: the link's OutputGUID must
                        // match a loaded output, otherwise the link is dropped.
                        var outputLinked = itv2OutputObjectsCollection.Find(item => poLink != null && item.GUID == poLink.OutputGUID);
                        if (outputLinked != null)
                            partitionOutputLinkCollection.Add(new Link(typeof(Objects.Partition).ToString(),
                            "GroupNumber",
                            partitionObject.GroupNumber.ToString(CultureInfo.InvariantCulture),
                            typeof(Objects.Output).ToString(),
                            "OutputNumber",
                            outputLinked.OutputNumber.ToString(CultureInfo.InvariantCulture),"Default"));
                    }
                }

                // The arguments are in the order of the placeholders, partition GUID first and
                // then device id, which is the reverse of the two queries above.
                var partitionUserLink = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(PartitionUserMapping),
                    "PartitionGUID = ? and DeviceID = ?",
                    partitionObject.GUID, panelObjectId) as IDataServiceCollection;

                if (partitionUserLink != null)
                {
                    // User links are not checked against the loaded users, so every
                    // PartitionUserMapping record becomes a Link. The child type is
                    // PartitionUserMapping rather than an Objects type. Unlike the zone and output
                    // links, these set BaseLinkId to the panel id.
                    partitionUserLinkCollection.AddRange(
                        partitionUserLink.Select(groupPartitionUser => groupPartitionUser as PartitionUserMapping)
                            .Where(child => child != null)
                            .Select(child => new Link
                            {
                                ParentLinkType = typeof(Objects.Partition).ToString(),
                                ParentLinkField = "GroupNumber",
                                ParentLinkData = partitionObject.GroupNumber.ToString(CultureInfo.InvariantCulture),
                                ChildLinkType = typeof(PartitionUserMapping).ToString(),
                                ChildLinkField = "UserNumber",
                                ChildLinkData = child.UserNumber.ToString(CultureInfo.InvariantCulture),
                                BaseLinkId = panelObjectId.ToString(CultureInfo.InvariantCulture)
                            }));
                }
            }

            return ToImportExportPanel(itv2PartitionObjectsCollection, itv2ZoneObjectsCollection, itv2OutputObjectsCollection, itv2PanelUserMapObjectsCollection, itv2PanelVzMapObjectsCollection, partitionZoneLinkCollection, partitionOutputLinkCollection, partitionUserLinkCollection, partitionLateToOpenControl);
        }


        /// <summary>
        /// Only the partition, zone and output lists are checked for null. The user map, virtual
        /// zone map, link lists and late-to-open control pass straight into the Panel constructor,
        /// so they may be null.
        /// </summary>
        public Objects.Panel ToImportExportPanel(List<Itv2IntrusionPartition> itv2PartitionList,
            List<Itv2IntrusionZone> itv2ZoneList,
            List<Itv2IntrusionOutput> itv2OutputList,
            List<PanelUserMap> itv2PanelUserMapObjects,
            List<PanelVzMap> itv2PanelVzMapObjects,
            List<Link> partitionZoneAssignmentInfo,
            List<Link> partitionOutputAssignmentInfo,
            List<Link> partitionUserAssignmentInfo, PartitionLateToOpenControl partitionLateToOpenControl)
        {
            if (itv2PartitionList == null)
                throw new ArgumentNullException("itv2PartitionList");
            if (itv2ZoneList == null)
                throw new ArgumentNullException("itv2ZoneList");
            if (itv2OutputList == null)
                throw new ArgumentNullException("itv2OutputList");

            // Each raw list is converted item by item through the method group, keeping the source
            // order. A null partition or output entry throws, while a null zone entry becomes a
            // null zone.
            var importExportPartitions = itv2PartitionList.Select(ToImportExportPartition).ToList();
            var importExportZones = itv2ZoneList.Select(ToImportExportZone).ToList();
            var importExportOutput = itv2OutputList.Select(ToImportExportOutput).ToList();

            return new Objects.Panel(importExportPartitions, importExportZones, importExportOutput, itv2PanelUserMapObjects, itv2PanelVzMapObjects, partitionZoneAssignmentInfo, partitionOutputAssignmentInfo, partitionUserAssignmentInfo, partitionLateToOpenControl);
        }

        /// <summary>
        /// Account code, account number, entry delays 1 and 2 and exit delay 1 go into
        /// PartitionConfiguration. The group number and the enabled flag go on the partition
        /// itself.
        /// </summary>
        public Objects.Partition ToImportExportPartition(Itv2IntrusionPartition itv2Partition)
        {
            if (itv2Partition == null)
                throw new ArgumentNullException("itv2Partition");

            var configuration = new Objects.PartitionConfiguration(
                itv2Partition.AccountCode,
                itv2Partition.AccountNumber,
                itv2Partition.EntryDelay1,
                itv2Partition.EntryDelay2,
                itv2Partition.ExitDelay1);

            var importExportPartition = new Objects.Partition(
                itv2Partition.GroupNumber,
                configuration)
            {
                IsEnabled = itv2Partition.Enabled
            };

            return importExportPartition;
        }

        /// <summary>
        /// Unlike the partition and output converters, a null zone returns null instead of
        /// throwing.
        /// </summary>
        public Objects.Zone ToImportExportZone(Itv2IntrusionZone itv2Zone)
        {
            if (itv2Zone == null)
                return null;

            var configuration = new Objects.ZoneConfiguration(itv2Zone.ZoneDefinition, itv2Zone.ZoneNumber);

            // All fourteen flags are positional, so their order must match the ZoneAttributes
            // constructor parameters; swapping two would silently exchange their meanings.
            // PulsedOrSteady is passed as its integer value.
            var zoneAttributes = new Objects.ZoneAttributes(
                itv2Zone.IsAudible,
                (int)itv2Zone.PulsedOrSteady,
                itv2Zone.IsBypassable,
                itv2Zone.IsDoorChime,
                itv2Zone.IsDoubleEOLResistor,
                itv2Zone.IsForceArmable,
                itv2Zone.IsNormallyClosedLoop,
                itv2Zone.IsSingleEOLResistor,
                itv2Zone.IsSwingerShutdown,
                itv2Zone.IsTransmissionDelay,
                itv2Zone.IsBurglaryVerified,
                itv2Zone.IsFastLoopResponse,
                itv2Zone.IsTwoWayAudio,
                itv2Zone.IsHoldupVerified);

            var importExportZone = new Objects.Zone(configuration, zoneAttributes)
            {
                IsEnabled = itv2Zone.Enabled
            };

            return importExportZone;
        }

        public Objects.Output ToImportExportOutput(Itv2IntrusionOutput itv2Output)
        {
            if (itv2Output == null)
                throw new ArgumentNullException("itv2Output");

            // The output type is stored as its integer value next to the output number.
            var configuration = new Objects.OutputConfiguration(itv2Output.OutputNumber, (int)itv2Output.ITV2OutputType);

            // The sixteen option flags are passed positionally, in order from 1 to 16.
            var options = new Objects.OutputAttributes(
                itv2Output.IsOption1,
                itv2Output.IsOption2,
                itv2Output.IsOption3,
                itv2Output.IsOption4,
                itv2Output.IsOption5,
                itv2Output.IsOption6,
                itv2Output.IsOption7,
                itv2Output.IsOption8,
                itv2Output.IsOption9,
                itv2Output.IsOption10,
                itv2Output.IsOption11,
                itv2Output.IsOption12,
                itv2Output.IsOption13,
                itv2Output.IsOption14,
                itv2Output.IsOption15,
                itv2Output.IsOption16);

            var importExportOutput = new Objects.Output(configuration, options)
            {
                IsEnabled = itv2Output.Enabled
            };

            return importExportOutput;
        }
    }
}
