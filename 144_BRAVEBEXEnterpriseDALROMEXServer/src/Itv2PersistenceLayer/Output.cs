using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using Common = LanneDex.NextGen.Common;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    /// <summary>
    /// Contains database access methods for outputs.
    /// </summary>
    public class Output
    {

        #region Internal methods

        /// <summary>
        /// Updates the output in the database.
        /// </summary>
        /// <param name="outputObjectKey">The output object key.</param>
        /// <param name="prop">The properties.</param>
        /// <param name="args">The input parameters.</param>
        internal void UpdateOutput(ObjectKey outputObjectKey, string[] prop, object[] args)
        {
            ObjectHelper.UpdateObject(outputObjectKey, prop, args);
        }


        /// <summary>
        /// Create new output
        /// </summary>
        /// <param name="outputNumber">Output Number</param>
        /// <param name="panel">Panel instance</param>
        internal void CreateOutput(int outputNumber, Itv2IntrusionPanel panel)
        {
            Itv2IntrusionPanel realPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectID);
            // Creation is skipped when the output already exists for this number and panel. The
            // cache or database lookup runs first, then a direct collection query repeats the
            // check against the database.
            if (ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(outputNumber, panel.ObjectID) != null)
            {
                return;
            }

            DataServiceCollection outputs = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionOutput), "OutputNumber = ? and DeviceID = ?", outputNumber, panel.ObjectID) as DataServiceCollection;
            if (outputs != null)
            {
                if (outputs.Count > 0)
                {
                    return;
                }
            }
            Itv2IntrusionOutput output = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionOutput)) as Itv2IntrusionOutput;
            if (output != null)
            {
                // Output number 0 is always named "Main Bell". Other outputs are named from the
                // panel name and number, for example "Output_P1_3".
                output.Name = outputNumber == 0 ? "Main Bell" : ("Output_" + panel.Name + "_" + outputNumber.ToString());
                output.Description = "Output Description_" + panel.Name + "_" + outputNumber.ToString();
                output.Device = panel.Name;
                output.DeviceID = panel.ObjectID;
                output.DeviceGUID = panel.GUID;
                output.OutputNumber = outputNumber;
                output.ActiveStatus = OutputActiveStatusEnum.Inactive;
                output.Enabled = true;

                // The partition ID is copied from the panel as reloaded by object id. If that
                // lookup fails, the output is still created without a partition ID.
                if(realPanel != null)
                {
                    output.PartitionID = realPanel.PartitionID;
                }
                ClientServerConnection.Instance.PersistObject(output, null);
            }
        }

        /// <summary>
        /// This function returns a collection of outputs of a certain Output type.
        /// </summary>
        /// <param name="outputType">Type of the Output</param>
        /// <param name="deviceId">The object id of the panel</param>
        /// <returns>IEnumerable<Itv2Output>. NULL will be returned if the outputs cannot be found.</returns>
        internal IEnumerable<Itv2Output> FindOutputObjectByOutputTypeAndDeviceId(ITV2OutputTypeEnum outputType, int deviceId)
        {
            try
            {
                // A null result from the cache means nothing is cached for this type and panel.
                // The cache is then filled from the database and read again, so results always
                // come back through the cache.
                IEnumerable<Itv2Output> collOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.GetOutputsFromCache(outputType, deviceId);

                if (collOutput == null)
                {
                    DataServiceCollection collObjects = PersistenceUtility.GetObjectsFromDb(typeof(Itv2IntrusionOutput), "ITV2OutputType = ? and DeviceID = ?", outputType, deviceId);
                    if (collObjects != null)
                    {
                        for (int i = 0; i < collObjects.Count; i++)
                        {
                            ServerComponentKnownObjects.Instance.Itv2Cache.Output.AddOrUpdate(collObjects[i] as Itv2IntrusionOutput);
                        }
                        // If the database query returns no rows, the cache is read again and may
                        // still return null, which callers treat as not found.
                        collOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.GetOutputsFromCache(outputType, deviceId);
                    }
                }
                return collOutput;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into a null return.
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Partition.FindOutputObjectByOutputTypeAndDeviceId().  Exception Details: {0}", ex.Message));
            }
            return null;
        }


        /// <summary>
        /// Finds the output by object identifier.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <returns></returns>
        internal Itv2Output FindOutputByObjectId(int objectId)
        {
            try
            {
                Itv2Output oopOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.Get(objectId);

                // On a cache miss the output is loaded from the database, added to the cache, and
                // then read back from the cache, so callers get the cached instance.
                if (oopOutput == null)
                {
                    Itv2IntrusionOutput opOutput = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionOutput), "ObjectID = ?", objectId) as Itv2IntrusionOutput;
                    if (opOutput != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2Cache.Output.AddOrUpdate(opOutput);
                        oopOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.Get(objectId);
                    }
                }

                return oopOutput;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Output.FindOutputByObjectId().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Find Output By Output Number AndPanel Id
        /// </summary>
        /// <param name="outputNumber">Output Number</param>
        /// <param name="deviceId">The panel Id.</param>
        /// <returns>Itv2IntrusionOutput instance.</returns>
        internal Itv2Output FindOutputByOutputNumberAndPanelId(int outputNumber, int deviceId)
        {
            try
            {
                // The cache key is the pair of output number and panel object id.
                Itv2Output oopOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.Get(outputNumber, deviceId);

                if (oopOutput == null)
                {
                    object[] arguments = new object[] { outputNumber, deviceId };
                    Itv2IntrusionOutput opOutput = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionOutput), "OutputNumber = ? and DeviceID = ?", arguments) as Itv2IntrusionOutput;
                    if (opOutput != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2Cache.Output.AddOrUpdate(opOutput);
                        oopOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.Get(outputNumber, deviceId);
                    }
                }

                return oopOutput;
            }
            catch (Exception ex)
            {
                // Errors are written to both the error log and the trace log.
                String errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: Output.FindOutputByOutputNumberAndPanelGuid().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(errorMessage);
                ITV2ServerHelper.WriteTraceLog(errorMessage);
            }
            return null;
        }

        /// <summary>
        /// This function returns an output based on the unique GUID
        /// </summary>
        /// <param name="outputGuid">Unique identifier of the output</param>
        /// <returns>
        /// Itv2IntrusionOutput - found output.
        /// NULL if output cannot be found or an exception occurred.
        /// </returns>
        internal Itv2Output FindOutputByGuid(Guid outputGuid)
        {
            try
            {
                // Only DataServiceException is caught here. Any other exception propagates to the
                // caller.
                Itv2Output oopOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.Get(outputGuid);

                if (oopOutput == null)
                {
                    Itv2IntrusionOutput opOutput = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionOutput), "GUID = ?", outputGuid) as Itv2IntrusionOutput;
                    if (opOutput != null)
                    {
                        ServerComponentKnownObjects.Instance.Itv2Cache.Output.AddOrUpdate(opOutput);
                        oopOutput = ServerComponentKnownObjects.Instance.Itv2Cache.Output.Get(outputGuid);
                    }    
                }

                return oopOutput;
            }
            catch (DataServiceException ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Itv2OutputHelper.FindOutputByGuid().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Returns a list of the partitions associated with the provided output
        /// </summary>
        /// <param name="output"></param>
        /// <returns>
        /// a dictionary of the partition GUIDs and whether the partition is assigned to the output
        /// </returns>
        internal Dictionary<string, bool> GetExistingOutputAssignments(Itv2Output output)
        {
            Dictionary<string, bool> existingPartitionAssignments = new Dictionary<string, bool>();

            if (output != null)
            {
                CollectionCriteria partitionLinkCriteria = new CollectionCriteria();
                partitionLinkCriteria.TypeFullName = typeof(PartitionOutputLink).FullName;
                partitionLinkCriteria.WhereClause = "OutputGUID = ?";
                partitionLinkCriteria.Arguments = new object[] { output.GUID };
                // PageSize of int.MaxValue with page 1 fetches every link in a single page.
                partitionLinkCriteria.PageSize = int.MaxValue;
                partitionLinkCriteria.PageNumber = 1;
                // LocalOnly limits the lookup to this server's data.
                partitionLinkCriteria.RemoteProxyOption = RemoteProxyOption.LocalOnly;

                ObservableDSOCollection partitionLinksCollection = ClientServerConnection.Instance.FindObservableCollection(partitionLinkCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                if (partitionLinksCollection != null)
                {
                    foreach (CoreDSO partitionLink in partitionLinksCollection)
                    {
                        if (!existingPartitionAssignments.ContainsKey(partitionLink["PartitionGUID"].ToString()))
                        {
                            // Every existing link starts as false (unassigned). The caller flips
                            // the ones still wanted to true. A partition GUID that appears in
                            // several links is recorded once.
                            existingPartitionAssignments.Add(partitionLink["PartitionGUID"].ToString(), false);
                        }
                    }
                }
            }

            return existingPartitionAssignments;
        }

        /// <summary>
        /// Handles the save of an output to partition assignment
        /// </summary>
        /// <param name="outputAssignment">
        /// a dictionary of 3 digit partition numbers within the range of the panel and whether the output has been assigned to those partitions
        /// </param>
        /// <param name="panelId">the object id of the panel the output belongs to</param>
        /// <param name="output">the output</param>
        internal void SaveOutputToPartitionAssignment(int panelId, Dictionary<int, bool> outputAssignment, Itv2Output output)
        {
            if (output == null)
            {
                return;
            }

            try
            {
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);

                if (panel == null)
                {
                    return;
                }

                //Gets the existing partitions with which the output is linked to
                Dictionary<string, bool> existingPartitionAssignments = GetExistingOutputAssignments(output);

                foreach (KeyValuePair<int, bool> partitionAssignment in outputAssignment)
                {
                    // Only assignments set to true and with a number no greater than the panel's
                    // MaxPartitions are processed. An out-of-range or false entry does not mark an
                    // existing link as kept, so that link is removed afterwards.
                    if (partitionAssignment.Value && partitionAssignment.Key <= panel.MaxPartitions)
                    {
                        //Find the partition object from the panel id and partition number
                        Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(partitionAssignment.Key, panelId);

                        if (partition == null)
                        {
                            continue;
                        }

                        if(existingPartitionAssignments != null)
                        {
                            // Marking the partition GUID true here is what keeps the link from
                            // being deleted by RemoveUnassignedOutputPartitionLinks. Links to
                            // partitions not named in outputAssignment stay false and are removed.
                            if(existingPartitionAssignments.ContainsKey(partition.GUID.ToString()))
                            {
                                //Assigns all existing links to true
                                existingPartitionAssignments[partition.GUID.ToString()] = true;
                            }
                        }

                        //Find the links between the partition and the output
                        CollectionCriteria partitionOutputCriteria = new CollectionCriteria();
                        partitionOutputCriteria.TypeFullName = typeof(PartitionOutputLink).FullName;
                        partitionOutputCriteria.WhereClause = "PartitionGUID = ? and OutputGUID = ?";
                        // A missing partition was skipped above, so the partition is not null
                        // here.
                        partitionOutputCriteria.Arguments = new object[] { partition.GUID, output.GUID };
                        partitionOutputCriteria.PageSize = int.MaxValue;
                        partitionOutputCriteria.PageNumber = 1;
                        partitionOutputCriteria.RemoteProxyOption = RemoteProxyOption.LocalOnly;

                        ObservableDSOCollection collection = ClientServerConnection.Instance.FindObservableCollection(partitionOutputCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

                        // A link is created only when none exists for this partition and output
                        // pair, so saving the same assignment twice does not duplicate links.
                        if (collection == null || collection.Count <= 0)
                        {
                            //Create a partition to output link if it does not exist
                            PartitionOutputLink partitionOutputLink = ClientServerConnection.Instance.CreateObject(typeof(PartitionOutputLink)) as PartitionOutputLink;

                            if (partitionOutputLink != null)
                            {
                                partitionOutputLink.Name = "Partition_Output_Link_Partition_" + partition.GroupNumber.ToString() + "_Output_" + output.OutputNumber.ToString();
                                partitionOutputLink.PartitionGUID = partition.GUID;
                                partitionOutputLink.PartitionObjectType = new Itv2IntrusionPartition().ClassType.ToString();
                                partitionOutputLink.OutputGUID = output.GUID;
                                partitionOutputLink.OutputObjectType = new Itv2IntrusionOutput().ClassType.ToString();
                                partitionOutputLink.DeviceID = partition.DeviceID;

                                ClientServerConnection.Instance.PersistObject(partitionOutputLink, null);
                            }
                        }
                    }
                }

                //Remove all existing links that are unassigned
                RemoveUnassignedOutputPartitionLinks(output, existingPartitionAssignments);
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Partition.SavePartitionToOutputAssignment().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Removes all unassigned output partition links
        /// </summary>
        /// <param name="output">the output</param>
        /// <param name="existingPartitionAssignments">
        /// a dictionary of the partition GUIDs and a boolean indicating whether the partitions are assigned to the output
        /// </param>
        internal void RemoveUnassignedOutputPartitionLinks(Itv2Output output,
                                                        Dictionary<string, bool> existingPartitionAssignments)
        {
            if (existingPartitionAssignments != null)
            {
                foreach (KeyValuePair<string, bool> existingPartitionAssignment in existingPartitionAssignments)
                {
                    //Removed the output from partition link if it is not assigned
                    if (!existingPartitionAssignment.Value)
                    {
                        // The key must be a GUID string produced by GetExistingOutputAssignments;
                        // Guid.Parse throws on any other format. If the partition is not found,
                        // partition is null and the next call throws, since nothing here catches
                        // it.
                        Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByGuid(Guid.Parse(existingPartitionAssignment.Key));

                        if (output != null)
                        {
                            PartitionOutputLink partitionOutputLink = FindPartitionOutputLinkByPartitionGuidAndOutputGuid(partition.GUID, output.GUID);
                            if (partitionOutputLink != null)
                            {
                                ClientServerConnection.Instance.DeleteObject(partitionOutputLink.ObjectKey);
                            }
                        }
                    }
                }

                //Remove the outputs that has no Partition assignments for event type output
                if (output != null)
                {
                    object[] partitionOutputLinkArguments = new object[]
                                                                {
                                                                    output.GUID
                                                                };
                    DataServiceCollection partitionOutputLinkCollection = ClientServerConnection.Instance.FindCollection(typeof(PartitionOutputLink), "OutputGUID = ?", partitionOutputLinkArguments) as DataServiceCollection;

                   // An output with no remaining links is deleted only when it is an event-type
                   // output; any other type keeps its row even with zero links. When the
                   // collection lookup returns null, the output is kept.
                   if (partitionOutputLinkCollection != null && partitionOutputLinkCollection.Count <= 0 && output.ITV2OutputType == ITV2OutputTypeEnum.Event)
                    {
                        ClientServerConnection.Instance.DeleteObject(output.ObjectKey);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the outputs by panel unique identifier.
        /// </summary>
        /// <param name="panelGuid">The panel unique identifier.</param>
        /// <returns></returns>
        internal DataServiceObject[] FindOutputsByPanelGuid(Guid panelGuid)
        {
            try
            {
                DataServiceCollection collObjects = PersistenceUtility.GetObjectsFromDb(typeof(Itv2IntrusionOutput), "DeviceGUID = ?", panelGuid);
                // An empty array means no outputs were found for the panel, while null means the
                // query threw.
                return (collObjects != null) ? collObjects.ToArray() : new DataServiceObject[0];
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Output.FindOutputsByPanelGuid().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// This method returns the partition output link object based on the supplied partition and output guids.
        /// </summary>
        /// <param name="partitionGuid">alarm input GUid</param>
        /// <param name="outputGuid">alarm output GUid</param>
        /// <returns>
        /// the partition output link object.  
        /// NULL will be returned if partition output link object could not be found or an exception occurred.
        /// </returns>
        internal PartitionOutputLink FindPartitionOutputLinkByPartitionGuidAndOutputGuid(Guid partitionGuid, Guid outputGuid)
        {
            try
            {
                // When several links match, only one object is returned by GetObjectFromDb.
                return PersistenceUtility.GetObjectFromDb(typeof(PartitionOutputLink), "PartitionGUID = ? and OutputGUID = ?", partitionGuid, outputGuid) as PartitionOutputLink;
            }
            catch (DataServiceException ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Output.FindPartitionOutputLinkByPartitionGuidAndOutputGuid().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// This function finds the partition number that the output is assigned to based on its guid and panel guid.
        /// </summary>
        /// <param name="outputGuid">the output guid.</param>
        /// <param name="panelObjectId">the panel object id</param>
        /// <returns>The group number (partition number) of the partition that is linked to the output.</returns>
        /// <remarks>-1 will be returned if the partition is not found or an exception has occurred.</remarks>
        internal int FindAssignedPartitionNumberForOutput(Guid outputGuid, int panelObjectId)
        {
            try
            {
                object[] parameters = new object[] { outputGuid, panelObjectId };
                DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(PartitionOutputLink), 
                    "OutputGUID = ? and DeviceID = ?", parameters) as DataServiceCollection;

                // Only the first matching link is used, so if the output is linked to several
                // partitions, just one group number is returned. -1 means no link, no partition,
                // or an error.
                if (collection != null && collection.Count > 0)
                {
                    Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByGuid(((PartitionOutputLink)collection[0]).PartitionGUID);
                    if (partition != null)
                    {
                        return partition.GroupNumber;
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Zone.FindAssignedPartitionNumberForZone().  Exception Details: {0}", ex.Message));
            }
            return -1;
        }

        /// <summary>
        /// This method returns the partition 'object link objects' assigned to the supplied partition id.
        /// </summary>
        /// <param name="partitionGuid">The partition Guid. </param>
        /// <param name="deviceId">the device identifier.</param>
        /// <returns>
        /// A collection of objects of the PartitionOutputLink type.
        /// NULL will be returned if collection could not be found or an exception occurred.
        /// </returns>
        internal DataServiceCollection FindPartitionOutputLinkByPartitionGuidAndDeviceId(Guid partitionGuid, int deviceId)
        {
            try
            {
                return PersistenceUtility.GetObjectsFromDb(typeof(PartitionOutputLink), "PartitionGUID = ? and DeviceID = ?", partitionGuid, deviceId); 
            }
            catch (DataServiceException ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Output.FindPartitionOutputLinkByPartitionGuidAndDeviceId().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        #endregion
    }
}
