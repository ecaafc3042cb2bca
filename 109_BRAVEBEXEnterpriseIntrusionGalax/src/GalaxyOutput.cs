/*
 * Creates, finds and updates Output records through ClientServerConnection, and keeps each panel
 * controller's OutputStatusCache in step with the active state reported for each output number.
 * The list overload of CreateOutput parses output number strings and drops numbers outside the
 * ranges allowed for the panel type. It sends outputs mapped to device 0 to the panel overload,
 * and all other numbers to the secondary-device overload. Either single overload updates Name and
 * OutputType when a record with that number already exists; otherwise it builds a new record and
 * persists it only if the data service reports no record with the same Name and DeviceGUID.
 * SetGalaxyOutputObjectsStatus writes decoded statuses both to stored records and to the
 * controller cache, and later creations read that cache to seed ActiveStatus.
 * UpdateAllOutputStatusToDefault resets every cached output of a panel in one bulk call.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Linq;

    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using ObjectModel = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

    /// <summary>
    /// Class which provides essential Output objects manipulation methods.
    /// </summary>
    public class GalaxyOutput
    {
        /// <summary>
        /// Maximum name length; RenameNamesForObjects cuts longer names to this many characters
        /// before they are stored.
        /// </summary>
        private const int DEFAULT_LENGTH_NAME_COLUMN = 100;
        private readonly object _objectLock = new object();

        /// <summary>
        /// Creates the output.
        /// </summary>
        /// <param name="outputNumber">The output number.</param>
        /// <param name="panel">panel.</param>
        /// <param name="outputName">Output name.</param>
        /// <param name="outputFunction">outputFunction.</param>
        /// <param name="outputIndex">outputIndex.</param>
        internal void CreateOutput(int outputNumber, ObjectModel.Panel panel, string outputName, int outputFunction, int outputIndex)
        {
            // The existing record is matched by output number and the panel's ObjectID. When one
            // is found, only Name and OutputType are rewritten, and the other fields and
            // ActiveStatus keep their stored values.
            ObjectModel.Output tObject = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputObjectByOutputNumberAndDeviceId(outputNumber, panel.ObjectID);
            GalaxyPanelController controller;
            // If no controller is registered for the panel, controller stays null, and a new
            // record keeps whatever ActiveStatus CreateObject gave it.
            GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out controller);
            if (tObject != null)
            {
                UpdateObject(tObject.ObjectKey, new[] { "Name", "OutputType" }, new object[] { outputName, outputFunction });
            }
            else
            {
                // If the created object is not an Output, the cast yields null and nothing is
                // created or persisted.
                tObject = ClientServerConnection.Instance.CreateObject(typeof(ObjectModel.Output)) as ObjectModel.Output;

                if (tObject != null)
                {
                    tObject.OutputType = outputFunction;
                    tObject.Name = outputName;
                    // For example, panel "P1" and output 1001 give "Output Description_P1_1001".
                    tObject.Description = "Output Description_" + panel.Name + "_" + outputNumber.ToString();
                    tObject.Device = panel.Name;
                    tObject.DeviceID = panel.ObjectID;
                    tObject.DeviceGUID = panel.GUID;
                    tObject.PartitionID = panel.PartitionID;
                    tObject.OutputNumber = outputNumber;
                    tObject.OutputIndex = outputIndex;
                    if (controller != null)
                    {
                        // Seeds the new record from the last status that
                        // SetGalaxyOutputObjectsStatus cached for this number. A number never
                        // reported is stored as Inactive.
                        if (controller.outputStatus.OutputStatusCache.ContainsKey(outputNumber))
                        {
                            var tActiveStatus = controller.outputStatus.OutputStatusCache[outputNumber];
                            tObject.ActiveStatus = tActiveStatus;
                        }
                        else
                        {
                            tObject.ActiveStatus = OutputActiveStatusEnum.Inactive;
                        }
                    }

                    // For outputs on the panel itself, BoardID is the panel's ObjectID. The
                    // secondary-device overload uses the device number instead.
                    tObject.BoardID = panel.ObjectID;
                    tObject.Enabled = true;
                    tObject.OpSendToJournal = true;
                    tObject.OpSendToMonitorStation = true;
                    if (controller != null)
                    {
                        if (controller.outputStatus.OutputStatusCache.ContainsKey(outputNumber))
                        {
                            var tActiveStatus = controller.outputStatus.OutputStatusCache[outputNumber];
                            tObject.ActiveStatus = tActiveStatus;
                        }
                        else
                        {
                            tObject.ActiveStatus = OutputActiveStatusEnum.Inactive;
                        }
                    }

                    // Duplicate guard: the search uses the final name and the panel GUID. The
                    // record is persisted only when the search returns a DataServiceCollection
                    // with no items. A null or non-collection result means nothing is saved.
                    object[] tSearchParametars = new object[] { tObject.Name, tObject.DeviceGUID };
                    var isExitObject = ClientServerConnection.Instance.FindCollection(typeof(ObjectModel.Output), "Name = ? and DeviceGUID = ?", tSearchParametars) as DataServiceCollection;
                    if (isExitObject != null && isExitObject.Count <= 0)
                    {
                        ClientServerConnection.Instance.PersistObject(tObject);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the output.
        /// </summary>
        /// <param name="outputNumber">The output number.</param>
        /// <param name="device">Name of the SecondaryDevice</param>
        /// <param name="outputName">Output name.</param>
        /// <param name="panel">panel.</param>
        /// <param name="outputFunction">outputFunction.</param>
        /// <param name="outputIndex">outputIndex.</param>
        internal void CreateOutput(int outputNumber, ObjectModel.SecondaryDevice device, string outputName, ObjectModel.Panel panel, int outputFunction, int outputIndex)
        {
            // The existing record is looked up by the secondary device's ParentId, while a new
            // record's DeviceID is set from panel.ObjectID below.
            ObjectModel.Output tObject = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputObjectByOutputNumberAndDeviceId(outputNumber, device.ParentId);
            GalaxyPanelController controller;
            // The controller is still found through the panel, because status is cached per panel
            // and not per secondary device.
            GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out controller);
            if (tObject != null)
            {
                UpdateObject(tObject.ObjectKey, new[] { "Name", "OutputType" }, new object[] { outputName, outputFunction });

            }
            else
            {
                tObject = ClientServerConnection.Instance.CreateObject(typeof(ObjectModel.Output)) as ObjectModel.Output;
                if (tObject != null)
                {
                    tObject.Name = outputName;
                    // The description uses the secondary device's name, e.g. device "RIO3" and
                    // output 1023 give "Output Description_RIO3_1023".
                    tObject.Description = "Output Description_" + device.Name + "_" + outputNumber.ToString();
                    // Device holds the secondary device name, but DeviceID, PartitionID and
                    // DeviceGUID come from the panel. This means the duplicate check below is
                    // scoped to the panel GUID.
                    tObject.Device = device.Name;
                    tObject.DeviceID = panel.ObjectID;
                    tObject.PartitionID = panel.PartitionID;
                    tObject.DeviceGUID = panel.GUID;
                    tObject.OutputNumber = outputNumber;
                    tObject.OutputIndex = outputIndex;
                    if (controller != null)
                    {
                        if (controller.outputStatus.OutputStatusCache.ContainsKey(outputNumber))
                        {
                            var tActiveStatus = controller.outputStatus.OutputStatusCache[outputNumber];
                            tObject.ActiveStatus = tActiveStatus;
                        }
                        else
                        {
                            tObject.ActiveStatus = OutputActiveStatusEnum.Inactive;
                        }
                    }

                    tObject.OutputType = outputFunction;
                    // BoardID holds the secondary device's DeviceNumber, unlike the panel
                    // overload, which stores the panel ObjectID.
                    tObject.BoardID = device.DeviceNumber;
                    tObject.Enabled = true;
                    tObject.OpSendToJournal = true;
                    tObject.OpSendToMonitorStation = true;
                    // Same duplicate guard as the panel overload: the record is persisted only
                    // when the Name and DeviceGUID search returns an empty DataServiceCollection.
                    object[] tSearchParametars = new object[] { tObject.Name, tObject.DeviceGUID };
                    var isExitObject = ClientServerConnection.Instance.FindCollection(typeof(ObjectModel.Output), "Name = ? and DeviceGUID = ?", tSearchParametars) as DataServiceCollection;
                    if (isExitObject != null && isExitObject.Count <= 0)
                    {
                        ClientServerConnection.Instance.PersistObject(tObject);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the output.
        /// </summary>
        /// <param name="panel">panel.</param>
        /// <param name="outputNumberList">The output numbers.</param>
        /// <param name="outputNameList">Output name.</param>
        /// <param name="outputFunction">outputFunction.</param>
        /// <param name="outputIndex">outputIndex.</param>
        /// <param name="RioSwitchStatus">The RIO switch status.</param>
        internal void CreateOutput(ObjectModel.Panel panel, List<string> outputNumberList, List<string> outputNameList, int outputFunction, int outputIndex, string RioSwitchStatus)
        {
            // Any out-of-range number for the panel type is skipped, and the entries after it in
            // the list are still handled.
            for (int i = 0; i < outputNumberList.Count; i++)
            {
                // Reset for each entry; when true, the entry is routed to the secondary-device
                // path instead of the panel path.
                bool isPanelOutput = false;
                // Null entries are skipped. Note that outputNameList is indexed by the same i, so
                // it must be at least as long as the number list whenever it is supplied.
                if (outputNumberList[i] != null)
                {
                    int outputNumber;
                    // A non-numeric entry leaves outputNumber at 0. Zero passes every range filter
                    // below and ends on the secondary-device path.
                    int.TryParse(outputNumberList[i].Trim(), out outputNumber);

                    int deviceNumber;
                    // The first three characters are read as the module number, e.g. "1023" gives
                    // 102. An entry shorter than three characters is read whole.
                    int.TryParse(outputNumberList[i].Trim().Substring(0, Math.Min(3, outputNumberList[i].Trim().Length)), out deviceNumber);

                    // PanelType 2 accepts numbers up to 2054. For example, "2055" is skipped.
                    if (panel.PanelType == 2 && outputNumber > 2054) // Combi
                    {
                        continue;
                    }

                    // PanelType 3 accepts numbers up to 2154.
                    if (panel.PanelType == 3 && outputNumber > 2154) // Compact
                    {
                        continue;
                    }

                    // PanelType 4 accepts numbers up to 4154.
                    if (panel.PanelType == 4 && outputNumber > 4154) // Premas
                    {
                        continue;
                    }
                    // PanelType 2 has no outputs from 1061 through 2000, so 1061 is skipped while
                    // 1060 and 2001 pass.
                    if (panel.PanelType == 2 && (outputNumber >= 1061 && outputNumber < 2001)) // Combi
                    {
                        continue;
                    }

                    // Panel types 3 and 4 share a gap from 1161 through 2000.
                    if (panel.PanelType == 3 || panel.PanelType == 4) // Compact || Premas
                    {
                        if (outputNumber >= 1161 && outputNumber < 2001)
                        {
                            continue;
                        }
                    }

                    // PanelType 4 also has gaps from 2161 through 3000 and from 3161 through 4000.
                    // Together with the filters above, this leaves the blocks 1001–1160,
                    // 2001–2160, 3001–3160 and 4001–4154, plus anything below 1001.
                    if (panel.PanelType == 4 && (outputNumber >= 2161 && outputNumber < 3001)) // Premas
                    {
                        continue;
                    }

                    if (panel.PanelType == 4 && (outputNumber >= 3161 && outputNumber < 4001)) // Premas
                    {
                        continue;
                    }

                    // Outputs 1001–1004 are mapped to device 0 on every panel type and created
                    // against the panel directly.
                    if (outputNumber >= 1001 && outputNumber <= 1004)
                    {
                        deviceNumber = 0;
                    }
                    else
                    {
                        // Outputs 1011–1014 are mapped to device 0 only for panel types 1 to 4.
                        // For any other type they fall through to the secondary-device path.
                        if (outputNumber >= 1011 && outputNumber <= 1014 && (panel.PanelType == 1 || panel.PanelType == 2 || panel.PanelType == 3 || panel.PanelType == 4))
                        {
                            deviceNumber = 0;
                        }
                        else if (outputNumber >= 11 && outputNumber <= 14 && (panel.PanelType == 3 || panel.PanelType == 4))
                        {
                            // Outputs 11–14 also belong to device 0, but only for panel types 3
                            // and 4.
                            deviceNumber = 0;
                        }
                        else
                        {
                            // Every other number keeps the three-digit device number parsed above.
                            // For example, "1023" gives device 102 and is created under that
                            // secondary device.
                            isPanelOutput = true;
                        }
                    }

                    string name;
                    // With no name list, the name is built from the OutputName resource, the
                    // trimmed number, "-", the RIO resource, the device number, "-" and the panel
                    // name. For example, "1001" on panel "P1" gives OutputName + "1001-" + RIO +
                    // "0-P1".
                    if (outputNameList == null)
                    {
                        name = Properties.Resources.OutputName + outputNumberList[i].Trim() + "-" +
                                       Properties.Resources.RIO + deviceNumber.ToString() + "-" + panel.Name;
                    }
                    else
                    {
                        // A blank supplied name falls back to the default pattern. A non-blank
                        // name replaces the OutputName resource and is followed directly by the
                        // number with no separator, so "Siren" and "1001" give "Siren1001-" + RIO
                        // + "0-P1".
                        name = outputNameList[i].Trim() == string.Empty ?
                                   Properties.Resources.OutputName + outputNumberList[i].Trim() + "-" +
                                       Properties.Resources.RIO + deviceNumber.ToString() + "-" + panel.Name :
                                           outputNameList[i].Trim() + outputNumberList[i].Trim() + "-" +
                                       Properties.Resources.RIO + deviceNumber.ToString() + "-" + panel.Name;
                    }

                    if (!isPanelOutput)
                    {
                        // Both paths truncate the name to 100 characters. The duplicate check
                        // inside CreateOutput therefore compares the truncated name.
                        CreateOutput(outputNumber, panel, RenameNamesForObjects(name), outputFunction, outputIndex);
                    }
                    else
                    {
                        // The secondary device is matched by the parsed device number under this
                        // panel. If none exists, the entry is dropped with no record and no log
                        // entry.
                        ObjectModel.SecondaryDevice tSecondaryDevice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(deviceNumber, panel.ObjectID);
                        if (tSecondaryDevice != null)
                        {
                            CreateOutput(outputNumber, tSecondaryDevice, RenameNamesForObjects(name), panel, outputFunction, outputIndex);
                            // The assignment runs after both the create and the update branch of
                            // CreateOutput, so it repeats each time an existing output is
                            // processed again.
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.SecondaryDeviceOutputAssignment(panel, outputNumber, tSecondaryDevice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the names for objects.
        /// </summary>
        /// <param name="oldName">Name of the old.</param>
        /// <returns>The new name.</returns>
        private string RenameNamesForObjects(string oldName)
        {
            // A name of exactly 100 characters is returned unchanged; a 130-character name keeps
            // its first 100.
            if (oldName.Length <= DEFAULT_LENGTH_NAME_COLUMN)
            {
                return oldName;
            }

            return oldName.Substring(0, DEFAULT_LENGTH_NAME_COLUMN);
        }

        /// <summary>
        /// Finds the output object by output number and device id.
        /// </summary>
        /// <param name="outputNumber">The output number.</param>
        /// <param name="deviceId">The device id.</param>
        /// <returns>Returns output object.</returns>
        internal ObjectModel.Output FindOutputObjectByOutputNumberAndDeviceId(int outputNumber, int deviceId)
        {
            // Returns only the first match in the order the data service returns them; any further
            // records with the same number and device id are ignored.
            object[] parameters = new object[] { outputNumber, deviceId };
            var searchResult = ClientServerConnection.Instance.FindCollection(typeof(ObjectModel.Output), "OutputNumber = ? and DeviceID = ?", parameters) as DataServiceCollection;
            if (searchResult != null && searchResult.Count > 0)
            {
                return searchResult[0] as ObjectModel.Output;
            }

            return null;
        }

        /// <summary>
        /// Finds the output object by output number and panel GUID.
        /// </summary>
        /// <param name="outputNumber">The output number.</param>
        /// <param name="panelGuid">The panel GUID.</param>
        /// <returns>Returns output object.</returns>
        internal ObjectModel.Output FindOutputObjectByOutputNumberAndDeviceGuid(int outputNumber, Guid panelGuid)
        {
            object[] parameters = new object[] { outputNumber, panelGuid };
            // Unlike the DeviceID lookup, this asks the data service for a single object matched
            // by the panel GUID.
            var searchResult = ClientServerConnection.Instance.FindObject(typeof(ObjectModel.Output), "OutputNumber = ? and DeviceGUID = ?", parameters) as ObjectModel.Output;

            if (searchResult != null)
            {
                return searchResult;
            }

            return null;
        }

        /// <summary>
        /// Finds the output object by output index and device id.
        /// </summary>
        /// <param name="outputIndex">The output index.</param>
        /// <param name="deviceId">The device id.</param>
        /// <returns>Returns output object.</returns>
        internal ObjectModel.Output FindOutputObjectByOutputIndexAndDeviceId(int outputIndex, int deviceId)
        {
            // Same first-match rule as the number lookup, keyed on OutputIndex instead of
            // OutputNumber.
            object[] parameters = new object[] { outputIndex, deviceId };
            var searchResult = ClientServerConnection.Instance.FindCollection(typeof(ObjectModel.Output), "OutputIndex = ? and DeviceID = ?", parameters) as DataServiceCollection;
            if (searchResult != null && searchResult.Count > 0)
            {
                return searchResult[0] as ObjectModel.Output;
            }

            return null;
        }

        /// <summary>
        /// Finds the output by object id.
        /// </summary>
        /// <param name="objectId">The object id.</param>
        /// <returns>Returns output object.</returns>
        internal ObjectModel.Output FindOutputByObjectId(int objectId)
        {
            object[] parameters = new object[] { objectId };
            var searchResult = ClientServerConnection.Instance.FindObject(typeof(ObjectModel.Output), "ObjectID = ?", parameters) as ObjectModel.Output;

            if (searchResult != null)
            {
                return searchResult;
            }

            return null;
        }

        /// <summary>
        /// Sets the galaxy output objects status.
        /// </summary>
        /// <param name="panel">The panel.</param>
        /// <param name="values">The values.</param>
        internal void SetGalaxyOutputObjectsStatus(ObjectModel.Panel panel, Dictionary<string, object> values)
        {
            // Any exception (a non-numeric number, a bad hex status, or a status array shorter
            // than the number array) is logged. It also ends the whole method, so a failure in the
            // first list skips the Line0 list as well.
            try
            {
                object outputNumberList;
                // OutputNumberList and OutputStatusList are parallel string arrays: entry i of the
                // status array belongs to entry i of the number array.
                values.TryGetValue("OutputNumberList", out outputNumberList);

                GalaxyPanelController controller;
                GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out controller);

                if (outputNumberList != null)
                {
                    var tOutputNumberStatuses = outputNumberList as string[];
                    if (tOutputNumberStatuses != null)
                    {
                        object outputStatusList;
                        values.TryGetValue("OutputStatusList", out outputStatusList);
                        var tOutptuAssignmentStatuses = outputStatusList as string[];

                        for (var i = 0; i < tOutputNumberStatuses.Length; i++)
                        {
                            // Processing stops at the first missing status. A status array that is
                            // absent stops the loop before any update is made.
                            if (tOutptuAssignmentStatuses == null || tOutptuAssignmentStatuses[i] == null)
                            {
                                break;
                            }

                            // int.Parse is used here, not TryParse, so an unparsable number throws
                            // and sends control to the catch block.
                            var tOutput = this.FindOutputObjectByOutputNumberAndDeviceId(int.Parse(tOutputNumberStatuses[i].Trim()), panel.ObjectID);
                            if (tOutput != null)
                            {
                                // The status string is read as hex and only bit 0 decides the
                                // state: "03" gives 3 & 1 = 1, Active, and "02" gives 0, Inactive.
                                OutputActiveStatusEnum tActiveStatus = (Convert.ToInt32(tOutptuAssignmentStatuses[i], 16) & 1) > 0 ? OutputActiveStatusEnum.Active : OutputActiveStatusEnum.Inactive;
                                UpdateObject(tOutput.ObjectKey, new[] { "ActiveStatus" }, new object[] { tActiveStatus });
                            }

                            // The cache is written even when no stored record exists yet. This
                            // lets a later CreateOutput seed ActiveStatus from the reported value.
                            if (controller != null)
                            {
                                OutputActiveStatusEnum tActiveStatus = (Convert.ToInt32(tOutptuAssignmentStatuses[i], 16) & 1) > 0 ? OutputActiveStatusEnum.Active : OutputActiveStatusEnum.Inactive;
                                // The indexer adds a missing number or overwrites an existing one,
                                // so the cache always holds the most recent report.
                                controller.outputStatus.OutputStatusCache[int.Parse(tOutputNumberStatuses[i].Trim())] = tActiveStatus;
                            }
                        }
                    }
                }

                object outputNumberListLine0;
                // Second batch handled exactly like the first. Its status key is spelled
                // "OutputStatusListline0", which differs in case from the number key
                // "OutputNumberListLine0".
                values.TryGetValue("OutputNumberListLine0", out outputNumberListLine0);
                if (outputNumberListLine0 != null)
                {
                    var tOutputNumberStatuses = outputNumberListLine0 as string[];
                    if (tOutputNumberStatuses != null)
                    {
                        object outputStatusList;
                        values.TryGetValue("OutputStatusListline0", out outputStatusList);
                        var tOutptuAssignmentStatuses = outputStatusList as string[];

                        for (var i = 0; i < tOutputNumberStatuses.Length; i++)
                        {
                            if (tOutptuAssignmentStatuses == null || tOutptuAssignmentStatuses[i] == null)
                            {
                                break;
                            }

                            var tOutput = this.FindOutputObjectByOutputNumberAndDeviceId(int.Parse(tOutputNumberStatuses[i].Trim()), panel.ObjectID);
                            if (tOutput != null)
                            {
                                OutputActiveStatusEnum tActiveStatus = (Convert.ToInt32(tOutptuAssignmentStatuses[i], 16) & 1) > 0 ? OutputActiveStatusEnum.Active : OutputActiveStatusEnum.Inactive;
                                UpdateObject(tOutput.ObjectKey, new[] { "ActiveStatus" }, new object[] { tActiveStatus });
                            }

                            if (controller != null)
                            {
                                OutputActiveStatusEnum tActiveStatus = (Convert.ToInt32(tOutptuAssignmentStatuses[i], 16) & 1) > 0 ? OutputActiveStatusEnum.Active : OutputActiveStatusEnum.Inactive;
                                controller.outputStatus.OutputStatusCache[int.Parse(tOutputNumberStatuses[i].Trim())] = tActiveStatus;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the stack trace is not kept.
                string tExceptionLog = string.Format(CultureInfo.InvariantCulture, "Exception: TCPClientCommunicationManager.Protocol.SetGalaxyOutputObjectsStatus(). Exception Details: '{0}' ", ex.Message);
                GalaxyServerComponent.ErrorHandler.WriteLogEntry(tExceptionLog, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Updates the object.
        /// </summary>
        /// <param name="objectKey">The object key.</param>
        /// <param name="prop">The property.</param>
        /// <param name="args">The args.</param>
        internal void UpdateObject(ObjectKey objectKey, string[] prop, object[] args)
        {
            // Every property change in this class goes through this pass-through, with names and
            // values matched by position in the two arrays.
            ClientServerConnection.Instance.UpdateObject(objectKey, prop, args);
        }

        /// <summary>
        /// Finds the output with the GUID provided.
        /// </summary>
        /// <param name="outputGuid">The output GUID.</param>
        /// <returns>Returns output object.</returns>
        internal ObjectModel.Output FindOutputByGuid(System.Guid outputGuid)
        {
            object[] parameters = new object[] { outputGuid };
            var searchResult = ClientServerConnection.Instance.FindObject(typeof(ObjectModel.Output), "GUID = ?", parameters) as ObjectModel.Output;

            if (searchResult != null)
            {
                return searchResult;
            }

            return null;
        }

        /// <summary>
        /// Find Outputs for the specified Panel with the GUID provided 
        /// </summary>
        /// <param name="panelGuid">The panel GUID.</param>
        /// <returns>The outputs of the panel.</returns>
        internal CoreDSO[] FindOutputsByPanelGuid(System.Guid panelGuid)
        {
           // Reads outputs from the base server component's object cache filtered on DeviceGUID,
           // rather than sending a query to the data service.
           return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(ObjectModel.Output),new string[] { "DeviceGUID" },new object[] {panelGuid});
        }

        /// <summary>
        /// Resets the status of all outputs of the specified Panel to the default.
        /// </summary>
        /// <param name="panelGuid">The panel GUID.</param>
        internal void UpdateAllOutputStatusToDefault(System.Guid panelGuid)
        {
            CoreDSO[] Outputs = FindOutputsByPanelGuid(panelGuid);
            // A null or empty result returns early, so no bulk update is sent.
            if(Outputs == null || Outputs.Any() == false)
            {
                return;
            }
            // The array is sized for every cached entry. Entries that do not convert to an Output
            // leave a null row in args.
            object[][] args = new object[Outputs.Count()][];
            for (int index = 0; index < Outputs.Count(); index++)
            {
                var outputCoreDSO = Outputs[index];
                var outputDSO = outputCoreDSO.ToDataServiceObject() as ObjectModel.Output;
                if (outputDSO != null)
                {
                    // Each row holds an ObjectKey rebuilt from the Output type and ObjectID, the
                    // property names, and the new values, in that order.
                    args[index] = new object[] {
                        new ObjectKey(typeof(ObjectModel.Output),outputDSO.ObjectID),
                        new string[] { "ActiveStatus" },
                        new object[] {ObjectModel.GalaxyOutputActions.Unknown } };
                }
            }
            // All rows go to the data service in a single bulk call instead of one UpdateObject
            // call per output.
            ClientServerConnection.Instance.BulkUpdateObject(args,true);
        }

    }
}
