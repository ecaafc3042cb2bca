/*
 * Takes a section-read reply from an intrusion panel and writes what it reports into the server's
 * stored objects. Handle unwraps the inner "Data" dictionary and switches on its "Type" string. It
 * then passes the payload to one private Parse method. That method looks up the panel, zones,
 * partitions, outputs or keypads through the persistence layer provider, creates missing ones
 * within the panel's MaxZones and MaxPartitions limits, and sets their properties. Batched changes
 * go out through ClientServerConnection.BulkUpdateObject as rows of object key, property names and
 * values. Most Parse methods catch and log their own exceptions, and Handle's catch covers the
 * five that do not.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    /// <summary>
    /// Has no fields, so each call works only from its arguments and the shared singletons
    /// ServerComponentKnownObjects.Instance and ClientServerConnection.Instance.
    /// </summary>
    internal class SectionReadResponseHandler : IHandler
    {
        #region Public Methods

        /// <summary>
        /// Expects values["Data"] to be a Dictionary&lt;string, object&gt; with a "Type" string
        /// and, for most types, its own "Data" payload. A null or other-typed inner value returns
        /// Default. A missing "Type" or an unknown type returns ProceedToNext without doing any
        /// work.
        /// </summary>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // Declared outside the try so the catch can add the reply type to the log text.
            Dictionary<string, object> data = null;
            try
            {
                // The as cast turns a value of any other type into null instead of throwing. A
                // missing "Data" key throws KeyNotFoundException into the catch.
                data = values["Data"] as Dictionary<string, object>;

                if (data == null)
                {
                    return MessageHandlingReturnType.Default;
                }

                if (!data.ContainsKey("Type"))
                {
                    return MessageHandlingReturnType.ProceedToNext;
                }

                // Matching is exact and case-sensitive, so "panelfirmware" reaches no case.
                switch (data["Type"].ToString())
                {
                    case "PANELFIRMWARE":
                    case "PANELBOOTVERSION":
                    case "COMMUNICATORTYPE":
                    case "PANELTYPE":
                    case "COMMUNICATORFIRMWARE":
                        // These five types share one parser, which switches on the same type
                        // string again. The payload reaches it as its ToString text.
                        ParsePanelFirmwareInformation(data["Data"].ToString(), panel, data["Type"].ToString());
                        break;
                    case "MARKETID":
                        ParsePanelMarketID(data["Data"].ToString(), panel);
                        break;
                    case "KEYPADFIRMWARE":
                    case "KEYPADTYPE":
                    case "KEYPADBOOTVERSION":
                    case "KEYPADLANGUAGEVERSION":
                        // KeyPadNumber is unboxed with a direct cast, so it must be a boxed int. A
                        // long or short there throws InvalidCastException into the catch.
                        ParseKeypadfirmware(data["Data"].ToString(), panel, (int)data["KeyPadNumber"], data["Type"].ToString());
                        break;
                    case "MACADDRESS":
                        ParseMacId(data["Data"].ToString(), panel);
                        break;
                    case "ZONEASSIGNMENTS":
                        // The partition's current zone assignments are loaded before parsing and
                        // passed by ref. The save step inside the parser may change them, and the
                        // removal step then reads the changed copy.
                        Dictionary<int, bool> zoneAssignmentsData = data["Data"] as Dictionary<int, bool>;
                        // The partition number is parsed from its string form, so both a boxed int
                        // and a numeric string work here.
                        int partitionNum = int.Parse(data["Partition"].ToString());
                        Dictionary<string, bool> existingZoneAssignments = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.GetExistingZoneAssignments(panel.ObjectId, partitionNum);
                        ParseZoneAssignments(zoneAssignmentsData, panel, partitionNum, ref existingZoneAssignments);
                        break;
                    case "ZONEDEFINITION":
                        // From here on each payload is cast with as. A payload of another shape
                        // reaches the parser as null, and the parsers that have a null check
                        // simply return.
                        var zoneDefinitionData = data["Data"] as Dictionary<int, string>;
                        ParseZoneDefinitions(zoneDefinitionData, panel);
                        break;
                    case "ZONEATTRIBUTE":
                        Dictionary<int, Dictionary<string, object>> zoneAttributedata = data["Data"] as Dictionary<int, Dictionary<string, object>>;
                        ParseZoneAttributes(zoneAttributedata, panel);
                        break;
                    case "SYSTEMTIMER":
                        var systemTimerData = data["Data"] as Dictionary<string, object>;
                        ParseSystemTimers(systemTimerData, panel);
                        break;
                    case "ZONELABELS":
                        var zoneLabels = data["Data"] as Dictionary<int, object>;
                        ParseZoneLabels(zoneLabels, panel);
                        break;
                    case "OUTPUTTYPE":
                        var outputTypeData = data["Data"] as Dictionary<int, string>;
                        ParseOutputTypes(outputTypeData, panel);
                        break;
                    case "OUTPUTATTRIBUTE":
                        var outputAttributeData = data["Data"] as Dictionary<int, Dictionary<string, object>>;
                        ParseOutputAttributes(outputAttributeData, panel);
                        break;
                    case "OUTPUTASSIGNMENT":
                        var outputAssignmentData = data["Data"] as Dictionary<int, Dictionary<int, bool>>;
                        ParseOutputAssignment(outputAssignmentData, panel);
                        break;
                    case "PARTITIONLABELS":
                        var partitionLabels = data["Data"] as Dictionary<int, object>;
                        ParsePartitionLabels(partitionLabels, panel);
                        break;
                    case "VIRTUALZONEDEFINITION":
                        var virtualZonedata = data["Data"] as Dictionary<int, int>;
                        ParseVirtualZoneDefinitions(virtualZonedata, panel);
                        break;
                    case "PARTITIONREAD":
                        // A null payload is skipped here because ParsePartitionEnableData has
                        // neither a null check nor its own catch.
                        if (data["Data"] != null)
                        {
                            var intrusionPartitionData = data["Data"] as Dictionary<int, bool>;
                            ParsePartitionEnableData(intrusionPartitionData, panel);
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // The exception message and the type string are joined with no separator. The same
                // text goes to both the error log and the trace log.
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture, 
                    "Exception: Synchronizer.ProcessSectionReadResponse().  Exception Details: {0}", 
                    (exception.Message + data["Type"].ToString()));
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }

            // Reached after any handled type, an unknown type, or a logged exception.
            return MessageHandlingReturnType.ProceedToNext;
        }

        /// <summary>
        /// The payload maps each partition number to its enabled flag. For every partition the
        /// server already holds, two updates are queued: Enabled and the panel's PartitionID. All
        /// rows go out in one bulk call, and a panel that is not found sends nothing.
        /// </summary>
        private void ParsePartitionEnableData(Dictionary<int, bool> partitionEnableData, Itv2LocalPanel panel)
        {
            Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
            if (intrusionPanel != null)
            {
                List<object[]> partitionUpdates = new List<object[]>();
                foreach (KeyValuePair<int, bool> entry in partitionEnableData)
                {
                    var partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(entry.Key, intrusionPanel.ObjectID);
                    // The reply has a bit for every partition of its bytes (1-8 for one byte); one the
                    // server does not hold is skipped.
                    if (partition == null) continue;
                    // Each bulk row is an object array of object key, property-name array and
                    // value array, in matching positions. The other methods build their rows the
                    // same way.
                    partitionUpdates.Add(new object[]
                    {
                        partition.ObjectKey,
                        new[] { "Enabled" },
                        new object[] { entry.Value },
                    });
                    // Copies the panel's own PartitionID onto the partition object, not the
                    // partition number from the reply.
                    partitionUpdates.Add(new object[]
                    {
                        partition.ObjectKey,
                        new[] { "PartitionID" },
                        new object[] { intrusionPanel.PartitionID },
                    });
                }

                // Skips the bulk call when no stored partition matched.
                if (partitionUpdates.Count > 0)
                {
                    ClientServerConnection.Instance.BulkUpdateObject(partitionUpdates.ToArray(), true);
                }
            }
        }

        /// <summary>
        /// The payload maps a virtual zone index to the zone number it points at, where 0 means the
        /// index is unused. Three passes run in order: delete mappings whose index now holds 0,
        /// turn stored virtual zones missing from the reply back into normal zones, then reuse or
        /// create a virtual zone for each nonzero value and save its mapping. Example: {1:5, 2:0}
        /// deletes the mapping at index 2, reverts a stored virtual zone 7, and saves the mapping
        /// 1→5.
        /// </summary>
        private void ParseVirtualZoneDefinitions(Dictionary<int, int> virtualZoneData, Itv2LocalPanel panel)
        {
            try
            {
                if (virtualZoneData == null)
                {
                    return;
                }

                // This looks the panel up by Guid, unlike most methods here. The result is passed
                // to CreateVirtualZone and SaveVirtualZoneMapping.
                var intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByGuid(panel.Guid);
                // Includes the 0 entries. It is only used to test whether a stored virtual zone's
                // number still appears in the reply.
                List<int> listOfZones = virtualZoneData.Values.ToList();
                var listOfVirtualZones = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindAllVirtualZoneByPanelId(panel.ObjectId);
                var arguments = new object[] { panel.ObjectId };


                // Loads every zone mapping of this panel with a parameterized "PanelID = ?" query.
                // The as cast yields null if another collection type comes back.
                var allVirtualZoneMapping = ClientServerConnection.Instance.FindCollection(typeof(Itv2PanelZoneMapping), "PanelID = ?", arguments) as DataServiceCollection;

                // Delete all Zone Mappings which no longer exist
                if (allVirtualZoneMapping != null && allVirtualZoneMapping.Any())
                {
                    // This is a lazy query over the payload, so each Contains call below
                    // re-evaluates it. It yields every index whose value is 0.
                    var invalidMappings = virtualZoneData.Where(keyVal => virtualZoneData[keyVal.Key] == 0).Select(keyVal => keyVal.Key);
                    // Copies the cast mappings into a list before any DeleteObject call runs.
                    foreach (var itv2PanelZoneMapping in allVirtualZoneMapping.Select(z => z as Itv2PanelZoneMapping).ToList())
                    {
                        if (invalidMappings.Contains(itv2PanelZoneMapping.VirtualZoneIndex))
                        {
                            ClientServerConnection.Instance.DeleteObject(itv2PanelZoneMapping.ObjectKey);
                        }
                    }
                }

                // Turn virtual zones that are no longer defined back into normal zones
                if (listOfVirtualZones !=  null)
                {
                    // A stored virtual zone is kept only when its ZoneNumber appears among the
                    // reply's values. With values {5, 0}, a virtual zone numbered 7 is reverted.
                    foreach (var zone in listOfVirtualZones.Where(z => !listOfZones.Contains(z.ZoneNumber)))
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.CreateNormalZoneFromVirtualZone(zone);
                    }
                }

                // Create Virtual Zone Objects
                foreach (var virtualZoneInfo in virtualZoneData)
                {
                    if (virtualZoneInfo.Value > 0)
                    {
                        // The null-conditional leaves virtualZone null when no virtual zones were
                        // found, which sends control to the creation branch. A match also needs
                        // the zone's DeviceGUID to equal the panel's Guid.
                        var virtualZone = listOfVirtualZones?.Find(z => z.ZoneNumber == virtualZoneInfo.Value && z.DeviceGUID == panel.Guid);

                        if (virtualZone == null)
                        {
                            // If a normal zone already has that number, it is converted into the
                            // virtual zone. Otherwise a new virtual zone is created on the panel.
                            var normalZone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelIdFromDb(virtualZoneInfo.Value, panel.ObjectId);
                            virtualZone = normalZone != null
                                ? ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.CreateVirtualZoneFromNormalZone(panel.Guid, normalZone)
                                : ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.CreateVirtualZone(intrusionPanel, virtualZoneInfo.Value);
                        }

                        // The mapping is saved only when a virtual zone was found or created. The
                        // whole index/number pair is passed.
                        if (virtualZone != null)
                        {
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.SaveVirtualZoneMapping(intrusionPanel, virtualZoneInfo);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception in any pass stops the passes after it. Changes made by earlier
                // passes stay in place.
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: Itv2ZoneObject.ParseVirtualZoneDefinitions().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// Stores the payload text as the panel's MAC value. The panel lookup is not null-checked
        /// here, so the setter receives whatever FindPanelByObjectId returns.
        /// </summary>
        private void ParseMacId(string data, Itv2LocalPanel panel)
        {
            Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetMacId(intrusionPanel, data);
        }

        private void ParseKeypadfirmware(string data, Itv2LocalPanel panel, int keypadNumber, string type)
        {
            Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
            
            if (type == "KEYPADFIRMWARE" && data != "0.00.00.000")
            {
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.CreateKeypad(intrusionPanel, keypadNumber);
            }

            // intrusionPanel is dereferenced here with no null check. A missing panel throws into
            // Handle's catch, because this method has no try.
            Itv2IntrusionKeypad keypad = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.FindKeypadByKeypadNumberAndPanelObjectId(keypadNumber, intrusionPanel.ObjectID);
            switch (type)
            {
                case "KEYPADFIRMWARE":
                    if (keypad != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.SetImageFileInformation(keypad, data);
                    }
                    break;
                case "KEYPADBOOTVERSION":
                    if (keypad != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.SetBootVersionInformation(keypad, data);
                    }
                    break;
                case "KEYPADLANGUAGEVERSION":
                    if (keypad != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.SetLanguageVersionInformation(keypad, data);
                    }
                    break;
                // The when guard does the same job as the null checks in the cases above.
                case "KEYPADTYPE" when keypad != null:
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.SetKeypadType(keypad, data);
                    break;
            }
        }

        /// <summary>
        /// Stores the payload text as the panel's market id, passing the looked-up panel without a
        /// null check.
        /// </summary>
        private void ParsePanelMarketID(string data, Itv2LocalPanel panel)
        {
            Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetMarketId(intrusionPanel, data);
        }

        /// <summary>
        /// Each of the five types calls one panel setter with the payload text. The panel is passed
        /// as found, with no null check.
        /// </summary>
        private void ParsePanelFirmwareInformation(string data, Itv2LocalPanel panel, string type)
        {
            Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
            
            switch (type)
            {
                case "PANELFIRMWARE":
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetImageFileInformation(intrusionPanel, data);
                    break;
                case "PANELTYPE":
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetPanelType(intrusionPanel, data);
                    break;
                case "COMMUNICATORTYPE":
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetCommunicatoType(intrusionPanel, data);
                    break;
                case "COMMUNICATORFIRMWARE":
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetCommunicatorFirmware(intrusionPanel, data);
                    break;
                case "PANELBOOTVERSION":
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetBootVersionInformation(intrusionPanel, data);
                    break;
            }
        }

        /// <summary>
        /// The payload maps zone number to whether the zone belongs to this partition. First, zones
        /// flagged true are created up to MaxZones. Next, the partition is found or created up to
        /// MaxPartitions. Last, the assignment is saved and zones no longer assigned are removed.
        /// Example: MaxZones 64 with {3:true, 70:true, 5:false} creates only zone 3, and all three
        /// entries go to SavePartitionToZoneAssignment.
        /// </summary>
        private void ParseZoneAssignments(Dictionary<int, bool> data, Itv2LocalPanel panel, int partitionNum, ref Dictionary<string, bool> existingZoneAssignments)
        {
            try
            {
                if (data == null)
                {
                    return;
                }

                var intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                var keys = data.Keys.ToList();
                for (int i = 0; i < keys.Count; i++)
                {
                    var zoneNumber = keys[i];
                    // A zone flagged true but numbered above MaxZones is skipped here. Its entry
                    // still reaches the save call below.
                    if (data[zoneNumber] && zoneNumber <= intrusionPanel.MaxZones)
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.CreateZone(intrusionPanel, zoneNumber);
                    }
                }

                Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(
                    partitionNum,
                    intrusionPanel.ObjectID);

                // When the number exceeds MaxPartitions and no partition is stored, partition
                // stays null and is still passed to both calls below.
                if (partition == null && partitionNum <= intrusionPanel.MaxPartitions)
                {
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.CreatePartition(partitionNum, panel);
                    partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(
                        partitionNum,
                        intrusionPanel.ObjectID);
                }

                // The save runs first because it takes the existing assignments by ref and may
                // change them. RemoveUnassignedZones then works from that updated dictionary.
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.SavePartitionToZoneAssignment(panel.ObjectId, data, partition, ref existingZoneAssignments);
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.RemoveUnassignedZones(partition, existingZoneAssignments, panel.ObjectId);
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: Itv2ZoneObject.ParseZoneAssignments().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// Each value must be the name of a ZoneDefinitionEnum member. A stored zone gets a queued
        /// ZoneDefinition update. A missing zone is created with that definition only if the
        /// definition is not Disabled and the number is within MaxZones. The queued updates go out
        /// in one bulk call after the loop.
        /// </summary>
        private void ParseZoneDefinitions(Dictionary<int, string> data, Itv2LocalPanel panel)
        {
            try
            {
                if (data == null)
                {
                    return;
                }

                List<object[]> updates = new List<object[]>();

                var keys = data.Keys.ToArray();
                foreach (int zoneNumber in keys)
                {
                    // Enum.IsDefined with a string accepts only an exact, case-sensitive member
                    // name. So numeric text such as "3", which TryParse alone would take, is
                    // rejected.
                    if (Enum.IsDefined(typeof(ZoneDefinitionEnum), data[zoneNumber]) &&
                        Enum.TryParse(data[zoneNumber], out ZoneDefinitionEnum zoneDefinition))
                    {
                        Itv2Zone zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);

                        if (zone != null)
                        {
                            updates.Add(new object[]
                            {
                                zone.ObjectKey,
                                new[]{"ZoneDefinition"},
                                new object[]{zoneDefinition},
                            });
                        }
                        else if (zoneDefinition != ZoneDefinitionEnum.Disabled)
                        {
                            // The panel is looked up by Guid inside the loop, once for each
                            // missing zone.
                            var intrusionPanel =
                                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByGuid(panel.Guid);

                            // A null panel throws here. The catch then logs it, and updates queued
                            // so far are never sent.
                            if (zoneNumber <= intrusionPanel.MaxZones)
                            {
                                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.CreateZone(intrusionPanel, zoneNumber, zoneDefinition);
                            }
                        }
                    }
                }

                if (updates.Count > 0)
                {
                    ClientServerConnection.Instance.BulkUpdateObject(updates.ToArray(), true);
                }
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: Itv2ZoneObject.ParseZoneDefinations().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// The payload maps output number to a type name, and only defined ITV2OutputTypeEnum names
        /// are used. A missing output is created unless its type is DataBus or its number is in
        /// 21-36. Each stored or created output then gets its type and the panel's PartitionID
        /// queued. Output 0 also gets the PartitionID whatever the reply holds.
        /// </summary>
        private void ParseOutputTypes(Dictionary<int, string> data, Itv2LocalPanel panel)
        {
            try
            {
                if (data == null)
                {
                    return;
                }

                var updates = new List<object[]>();

                var keys = data.Keys.ToList();

                Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);

                if (intrusionPanel != null)
                {
                    for (int i = 0; i < keys.Count; i++)
                    {
                        int outputNumber = keys[i];
                        string outputType = data[outputNumber];

                        // Same exact-name check as for zone definitions, so numeric or differently
                        // cased text is skipped.
                        if (Enum.IsDefined(typeof(ITV2OutputTypeEnum), outputType) &&
                            Enum.TryParse(outputType, out ITV2OutputTypeEnum outputTypeParsed))
                        {
                            Itv2Output output = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(outputNumber, panel.ObjectId);
                            if (output == null)
                            {
                                if (outputTypeParsed != ITV2OutputTypeEnum.DataBus)
                                {
                                    // Outputs 21 to 36 are never created here, matching the
                                    // virtual-output range that ParseOutputAssignment skips.
                                    // Example: missing outputs 5 and 25 with a non-DataBus type
                                    // create only 5.
                                    if (outputNumber < 21 || outputNumber > 36)
                                    {
                                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.CreateOutput(outputNumber, intrusionPanel);
                                        output = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(outputNumber, panel.ObjectId);
                                    }
                                }
                            }

                            // An output that is already stored is updated even if its type is
                            // DataBus or its number is in 21-36.
                            if (output != null)
                            {
                                updates.Add(new object[]
                                {
                                    output.ObjectKey,
                                    new[]{"ITV2OutputType"},
                                    new object[]{outputTypeParsed},
                                });
                                updates.Add(new object[]
                                {
                                    output.ObjectKey,
                                    new[]{"PartitionID"},
                                    new object[]{intrusionPanel.PartitionID},
                                });
                            }
                        }
                    }
                }

                // Output 0 is looked up on every call, independent of the reply. The
                // null-conditional check also rejects a lookup that returns a different number.
                Itv2Output output0 = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(0, panel.ObjectId);
                if (output0?.OutputNumber == 0)
                {
                    updates.Add(new object[]
                    {
                        output0.ObjectKey,
                        new[]{"PartitionID"},
                        new object[]{intrusionPanel.PartitionID},
                    });
                }

                // Every queued row, including output 0, is sent in a single bulk call.
                if (updates.Count > 0)
                {
                    ClientServerConnection.Instance.BulkUpdateObject(updates.ToArray(), true);
                }
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: Itv2ZoneObject.ParseOutputTypes().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// Each inner dictionary maps a property name to a value and is passed straight to
        /// UpdateOutput. Outputs that are not stored are skipped, and none are created.
        /// </summary>
        private void ParseOutputAttributes(Dictionary<int, Dictionary<string, object>> data, Itv2LocalPanel panel)
        {
            try
            {
                if (data == null)
                {
                    return;
                }

                foreach (KeyValuePair<int, Dictionary<string, object>> outputAttributes in data)
                {
                    Itv2Output output = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(outputAttributes.Key, panel.ObjectId);
                    if (output != null)
                    {
                        var outputAttrData = outputAttributes.Value;

                        // Keys and Values of the same unmodified Dictionary enumerate in matching
                        // order, so each name lines up with its value.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.UpdateOutput(
                            output.ObjectKey,
                            outputAttrData.Keys.ToArray(),
                            outputAttrData.Values.ToArray());
                    }
                }
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: Itv2ZoneObject.ParseOutputTypes().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// Works like ParseOutputAttributes for zones, with one conversion. An IsPulsedOrSteady
        /// entry is replaced by a "PulsedOrSteady" entry holding the enum. Example:
        /// {IsPulsedOrSteady: true} becomes {"PulsedOrSteady": Pulsed}, and false gives Steady.
        /// Zones that are not stored are skipped.
        /// </summary>
        private void ParseZoneAttributes(Dictionary<int, Dictionary<string, object>> data, Itv2LocalPanel panel)
        {
            try
            {
                if (data == null)
                {
                    return;
                }

                foreach (KeyValuePair<int, Dictionary<string, object>> zoneAttributes in data)
                {
                    Itv2Zone zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneAttributes.Key, panel.ObjectId);
                    var zoneAttr = zoneAttributes.Value;

                    if (zone != null)
                    {
                        if (zoneAttr != null)
                        {
                            // The key is the protocol enum member's name, found through ToString.
                            if (zoneAttr.ContainsKey(ITV2ProtocolLibrary.ZoneAttributesIndex.IsPulsedOrSteady.ToString()))
                            {
                                // This changes the incoming dictionary in place. If
                                // "PulsedOrSteady" is already present, Add throws
                                // ArgumentException, which the catch logs, ending the loop.
                                zoneAttr.Add("PulsedOrSteady",
                                    Convert.ToBoolean(zoneAttr[ITV2ProtocolLibrary.ZoneAttributesIndex.IsPulsedOrSteady.ToString()])
                                        ? PulsedOrSteady.Pulsed
                                        : PulsedOrSteady.Steady);
                                // Removing the raw flag keeps it out of the property names sent to
                                // UpdateZone.
                                zoneAttr.Remove(ITV2ProtocolLibrary.ZoneAttributesIndex.IsPulsedOrSteady.ToString());
                            }
                        }

                        if (zoneAttr != null)
                        {
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(
                        zone.ObjectKey,
                        zoneAttr.Keys.ToArray(),
                        zoneAttr.Values.ToArray());
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: Itv2ZoneObject.ParseZoneAttributes().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// Writes three partition timers, creating the partition if needed and allowed by
        /// MaxPartitions. A reply without "Partition", or of a partition beyond MaxPartitions, is ignored. A
        /// missing timer key throws and is logged by the catch.
        /// </summary>
        private void ParseSystemTimers(Dictionary<string, object> systemTimers, Itv2LocalPanel panel)
        {
            try {
                if (!systemTimers.ContainsKey("Partition"))
                {
                    return;
                }

                // Convert.ToInt32 accepts a boxed number or numeric text.
                int partitionNumber = Convert.ToInt32(systemTimers["Partition"]);
                Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId);

                Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                if (partition == null && intrusionPanel != null && partitionNumber <= intrusionPanel.MaxPartitions)
                {
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.CreatePartition(partitionNumber, panel);
                    partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId);
                }
                if (partition == null) return;

                var propertyName = new[]
                {
                "EntryDelay1",
                "EntryDelay2",
                "ExitDelay1",
            };

                // The positions must match the propertyName array above: entry delay 1, entry
                // delay 2, exit delay 1.
                object[] propertyValue =
                {
                    Convert.ToInt32(systemTimers["EntryDelay1"]),
                    Convert.ToInt32(systemTimers["EntryDelay2"]),
                    Convert.ToInt32(systemTimers["ExitDelay1"])
                };
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(partition.ObjectKey, propertyName, propertyValue);
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: Partition.ParseSystemTimers().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// Each label is written as the Name of a stored zone. Empty labels and labels containing
        /// "?" are skipped, and no zone is created. A null payload or a null label throws, and the
        /// catch logs it, skipping the remaining labels.
        /// </summary>
        private void ParseZoneLabels(Dictionary<int, object> zoneLabels, Itv2LocalPanel panel)
        {
            try
            {
                foreach (KeyValuePair<int, object> row in zoneLabels)
                {
                    var zoneNumber = row.Key;
                    var zoneLabel = row.Value.ToString();

                    // Every label is traced before filtering, including ones that are then
                    // skipped.
                    ITV2ServerHelper.WriteTraceLog("Zone Label:" + zoneNumber.ToString() + ":" + zoneLabel);

                    if (!string.IsNullOrEmpty(zoneLabel) && !zoneLabel.Contains("?"))
                    {
                        Itv2Zone zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);
                        if (zone != null)
                        {
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, new[] { "Name" }, new object[] { zoneLabel });
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SectionReadResponseHandler.ParseZoneLabels().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// The outer key is the output number, and the inner dictionary maps partition number to
        /// assigned. A missing output is created only if at least one partition flag is true.
        /// Example: {4:{1:false, 2:true}} creates output 4 if needed and saves both flags.
        /// {6:{1:false}} with no stored output 6 calls the save step with a null output.
        /// </summary>
        private void ParseOutputAssignment(Dictionary<int, Dictionary<int, bool>> data, Itv2LocalPanel panel)
        {
            try
            {
                if (data == null)
                {
                    return;
                }

                Itv2IntrusionPanel intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel
                    .FindPanelByObjectId(panel.ObjectId);

                foreach (KeyValuePair<int, Dictionary<int, bool>> outputAssignment in data)
                {
                    Dictionary<int, bool> partitionOutputMappings = outputAssignment.Value;

                    // Exclude the virtual outputs 21-36
                    if (outputAssignment.Key < 21 || outputAssignment.Key > 36)
                    {
                        Itv2Output output = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(outputAssignment.Key, intrusionPanel.ObjectID);

                        // Create output only if it is assigned to atleast one partition
                        if (output == null)
                        {
                            if (partitionOutputMappings.Values.Any(v => v))
                            {
                                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.CreateOutput(outputAssignment.Key, intrusionPanel);
                                output = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(outputAssignment.Key, intrusionPanel.ObjectID);
                            }
                        }
                        // Called even when output is still null, which happens when every flag was
                        // false and no output was stored.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.SaveOutputToPartitionAssignment(panel.ObjectId, partitionOutputMappings, output);
                    }
                }
            }
            catch (Exception exception)
            {
                // Logs through Utility with Handle's name and the panel name, unlike the other
                // methods. An exception ends the loop for the remaining outputs.
                Utility.LogException(exception, $"{nameof(SectionReadResponseHandler)}.{nameof(Handle)}().", panel.Name);
            }
        }

        /// <summary>
        /// Uses the same filter as ParseZoneLabels: empty labels and labels containing "?" are
        /// skipped. Only stored partitions are renamed, and none are created.
        /// </summary>
        private void ParsePartitionLabels(Dictionary<int, object> partitionLabels, Itv2LocalPanel panel)
        {
            try
            {
                foreach (KeyValuePair<int, object> row in partitionLabels)
                {
                    var partitionNumber = row.Key;
                    var partitionLabel = row.Value.ToString();

                    if (!string.IsNullOrEmpty(partitionLabel) && !partitionLabel.Contains("?"))
                    {
                        Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId);
                        if (partition != null)
                        {
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(partition.ObjectKey, new[] { "Name" }, new object[] { partitionLabel });
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var errMsg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SectionReadResponseHandler.ParsePartitionLabels().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// Returns the constant ProceedToNext, regardless of any message.
        /// </summary>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }

        #endregion
    }
}
