/*
 * Builds ITV2 command parameter dictionaries that write configuration to an intrusion panel, and
 * sends them through the shared Itv2PanelController. Almost every send is preceded by enqueueing
 * the response it expects on the same controller, so expectations and commands go out in matching
 * order. Section-based writes get a section number for the panel's protocol type from
 * SectionReadWriteHelper, then send one SectionWrite per item, with the item's key as the
 * subsection. Entering and exiting configuration are separate public calls here, while the
 * late-to-open and time-and-date writers send their own enter, write and exit commands. Most
 * writers catch and log exceptions; the rest let them reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Timers;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using Utility = BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers.Utility;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations
{
    /// <summary>
    /// Carries no state besides the controller, and each method builds fresh parameter dictionaries
    /// for each command, so calls on one instance share no data.
    /// </summary>
    internal class ConfigurationWrite
    {
        /// <summary>
        /// Every command and every expected response in this class goes through this one
        /// controller. Its LocalPanel supplies the panel name that most writers use when logging
        /// errors.
        /// </summary>
        private readonly Itv2PanelController _controller;

        /// <summary>
        /// The controller is stored as given and is not checked for null here, so a null one would
        /// fail only when a method first uses it.
        /// </summary>
        internal ConfigurationWrite(Itv2PanelController controller)
        {
            _controller = controller;
        }

        /// <summary>
        ///  Prepare and send EnterConfig  
        /// </summary>		
        public void PrepareAndSendEnterConfig(string installerCode)
        {
            // Await User EnterConfig Response

            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.EnterConfigResponse);

            // Send EnterConfig Command
            Dictionary<string, object> inputParameters = new Dictionary<string, object>
            {
                {KeyConstants.Partition, 1},
                {KeyConstants.ProgrammingType, 0},
                {KeyConstants.ProgrammingAccessCode, installerCode},
                {KeyConstants.ReadWriteAccess, ServerComponentHelpers.ReadWriteAccessEnum.ReadWriteModeOnly}
            };

            // Send Command!
            _controller.SendItv2Command(KeyConstants.EnterConfiguration, inputParameters, true, 10000);
        }

        /// <summary>
        /// Write System Timer Data
        /// </summary>
        /// <param name="data"></param>
        public void WriteSystemTimerData(Dictionary<int, Dictionary<string, int>> data, string protocolType)
        {
            // Sends one SectionWrite per partition entry in data, all to the first section of the
            // protocol's SystemTimer entry. Exceptions are logged and swallowed, so a failure on
            // one partition stops the remaining ones without reaching the caller.
            try
            {
                // GetValues(protocolType) is evaluated on every call, and its Sections list is
                // searched by Type; the first section whose Type is exactly "SystemTimer" is used.
                Section section =
                    ServerComponentHelpers.SectionReadWriteHelper.GetValues(protocolType).Sections.Find(
                        s => s.Type == "SystemTimer");

                // If the protocol has no such section, the method returns without enqueueing or
                // sending anything.
                if (section == null)
                    return;

                // The enumeration order of data decides the order of the writes; an empty
                // dictionary sends nothing.
                foreach (KeyValuePair<int, Dictionary<string, int>> keyValues in data)
                {
                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                    // Send Section Write Command
                    int partition = keyValues.Key;
                    // The timer values are passed on unchanged as a name-to-int dictionary.
                    Dictionary<string, int> sectionData = keyValues.Value;
                    // Only FromSection is used, so every partition writes the same section number
                    // and differs only by subsection.
                    int sectionNo = section.FromSection;
                    // The partition number is also the single subsection: for data key 2,
                    // Partition is 2 and SubSection is {2}.
                    int[] subsection = {partition};

                    // Count is fixed at 3, whatever number of entries sectionData holds.
                    Dictionary<string, object> inputParameters = new Dictionary<string, object>
                    {
                        {KeyConstants.Partition, partition},
                        {KeyConstants.SectionNumber, sectionNo},
                        {KeyConstants.SubSection, subsection},
                        {KeyConstants.Count, 3},
                        {KeyConstants.SectionWriteData, sectionData}
                    };
                    // Send Command!
                    _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is recorded, not the stack trace, and the same text goes to both
                // the error log and the trace log.
                string errorString = string.Format(CultureInfo.InvariantCulture,
                    "Exception: WriteSystemTimerData().  Exception Details: {0}",
                    ex.Message);

                ITV2ServerHelper.WriteErrorLog(errorString);
                ITV2ServerHelper.WriteTraceLog(errorString);
            }
        }

        /// <summary>
        /// Sets which partitions are enabled/disabled.
        /// </summary>
        /// <param name="protocolType">The protocol that this panel is using (sec55 or sec99)</param>
        /// <param name="partitionData">The key is the partition/subsection number, the value is the enabled or not.</param>
        public void EnableDisablePartition(string protocolType, Dictionary<int, bool> partitionData)
        {
            // Packs the enable flags into a bit field of 8 or 32 bits and writes it in one
            // SectionWrite to the first subsection of the protocol's PartitionEnable section.
            // Errors are logged and not rethrown.
            try
            {
                Section section =
                    ServerComponentHelpers.SectionReadWriteHelper.GetValues(protocolType).Sections.Find(
                        s => s.Type == "PartitionEnable");

                // Same early return as in WriteSystemTimerData when the protocol has no
                // PartitionEnable section.
                if (section == null)
                    return;

                // Any other count, including an empty dictionary, falls through: nothing is
                // enqueued or sent and the caller is not told.
                if (partitionData.Count == 8 || partitionData.Count == 32) // We need to process 8 or 32 partitions or subsections.  No more and no less
                {
                    int numberOfBits = partitionData.Count; // The numnber of bits = the number of partitions/subsections we are supporting
                    // A new BitArray starts with all bits false, so partitions missing from
                    // partitionData stay disabled.
                    BitArray bits =
                        new BitArray(numberOfBits); // Create a bit array to capture the 8/32 will represent the panel formatted enable list we are sending to the panel

                    // The partitionData collection might not be in sequence and all the bit bits will be 0 (disabled)
                    // To handle this, we can only enable a specific bit (within the bitarray) if the key exist in the partitionData collection
                    for (int idx = 0; idx < numberOfBits; idx++)
                    {
                        bool enabled;
                        // Keys are 1-based and bits are 0-based, so key 1 sets bit 0. Keys outside
                        // 1..numberOfBits are ignored: with 8 entries keyed 1 to 7 and 9, bit 7
                        // stays false and key 9 is dropped.
                        bits[idx] = partitionData.TryGetValue(idx + 1, out enabled) && enabled;
                    }

                    // numberOfBits is 8 or 32 here, so the buffer is exactly 1 or 4 bytes and the
                    // division never truncates.
                    var bytes = new byte[numberOfBits / 8];
                    // BitArray.CopyTo fills each byte from its least significant bit. With
                    // partitions 1 and 3 enabled out of 8, bits 0 and 2 are set and the single
                    // byte is 0x05. With 32 entries, partition 9 lands in bit 0 of bytes[1].
                    bits.CopyTo(bytes, 0);
                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                    // Send Section Write Command
                    int sectionNo = section.FromSection;

                    // The command is sent only when the section lists at least one subsection, and
                    // the first one is the target.
                    if (section.SubSections.Length > 0)
                    {
                        int[] subsection = {section.SubSections[0]};

                        // Partition is fixed at 1 whatever range the bit field covers, and Count
                        // equals the byte length, 1 or 4.
                        Dictionary<string, object> inputParameters = new Dictionary<string, object>
                        {
                            {KeyConstants.Partition, 1},
                            {KeyConstants.SectionNumber, sectionNo},
                            {KeyConstants.SubSection, subsection},
                            {KeyConstants.SectionWriteData, bytes},
                            {KeyConstants.Count, (numberOfBits/8)}
                        };
                        // Send Command!
                        _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorString = string.Format(CultureInfo.InvariantCulture,
                    "Exception: EnableDisablePartition().  Exception Details: {0}",
                    ex.Message);

                ITV2ServerHelper.WriteErrorLog(errorString);
                ITV2ServerHelper.WriteTraceLog(errorString);
            }
        }

        /// <summary>
        ///  Prepare and send ExitConfig 
        /// </summary>
        public void PrepareAndSendExitConfigWithResponse()
        {
            // Await User ExitConfig Response
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ExitConfigResponse);

            // Send ExitConfig Command
            Dictionary<string, object> inputParameters = new Dictionary<string, object> { { KeyConstants.Partition, 1 } };

            // Unlike PrepareAndSendExitConfig, this variant enqueues the expected
            // ExitConfigResponse before sending. Both variants address partition 1 only.
            _controller.SendItv2Command(KeyConstants.ExitConfiguration, inputParameters, true, 10000);
        }

        /// <summary>
        ///  Prepare and send ExitConfig 
        /// </summary>		
        public void PrepareAndSendExitConfig()
        {
            // Send ExitConfig Command
            Dictionary<string, object> inputParameters = new Dictionary<string, object> { { KeyConstants.Partition, 1 } };

            // This is the only send in the class whose third argument is false, and no response is
            // enqueued before it.
            _controller.SendItv2Command(KeyConstants.ExitConfiguration, inputParameters, false, 10000);
        }

        /// <summary>
        /// Write Zone Assignments to panel. Partition numbers are expected to be 1 based
        /// </summary>
        /// <param name="partitionNumber">The partition number to write to.</param>
        /// <param name="data"></param>
        public void WriteZoneAssignments(int partitionNumber, Dictionary<int, bool> data, Itv2IntrusionPanel panel)
        {
            // format input parameters
            // we have a dictionary of data (keyvalue) pair
            try
            {
                // if the panel is not online, we will not process
                if (data != null)
                {
                    // A null data or an offline panel returns without sending. The same happens
                    // when the helper below finds no subsections to write.
                    if (panel.OnlineStatus == OnlineStatusEnum.Online)
                    {
                        // Only the keys of data are copied, and the helper receives them as an
                        // array in the dictionary's enumeration order.
                        int[] subsection = new int[data.Count];
                        data.Keys.CopyTo(subsection, 0);

                        // The helper takes a 0-based partition index, so partitionNumber 1 becomes
                        // 0 and 2 becomes 1. The 1-based number is still what each command below
                        // sends as Partition.
                        Dictionary<string, object> sectionNumber =
                            ServerComponentHelpers.SectionReadWriteHelper.
                                GetSectionNumberForZoneAssignment(subsection,
                                    panel.ProtocolType.ToString(), partitionNumber - 1);

                        // we do not have sections that we want to write to.. skip
                        if (!sectionNumber.ContainsKey(KeyConstants.SubSection))
                            return;

                        // The cast requires the helper to have stored SectionNumber as a boxed
                        // int. A missing key or another type throws, and the catch below logs it.
                        int section = (int) sectionNumber[KeyConstants.SectionNumber];

                        Dictionary<int, int[]> changedSections = null;

                        if (sectionNumber.ContainsKey(KeyConstants.SubSection))
                        {
                            // SubSection is expected to map each subsection number to its list of
                            // zones. Any other type gives null through as, and then no write is
                            // sent.
                            Dictionary<int, List<int>> changedBits =
                                sectionNumber[KeyConstants.SubSection] as Dictionary<int, List<int>>;

                            if (changedBits != null)
                            {
                                // Each zone list becomes an array for the command; for example,
                                // {3: [1, 4]} becomes {3: int[] {1, 4}}.
                                changedSections = changedBits.ToDictionary(keyValuePair => keyValuePair.Key,
                                    keyValuePair => keyValuePair.Value.ToArray());
                            }
                        }

                        // One SectionWrite is sent per changed subsection, all to the same section
                        // number.
                        if (changedSections != null)
                        {
                            // Loop through the zone assignment sections that need updating
                            foreach (KeyValuePair<int, int[]> dataObject in changedSections)
                            {
                                // Await Section Write Acknowledge
                                _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                                // Format input parameters
                                Dictionary<string, object> inputParameters = new Dictionary<string, object>();

                                //write to the correct section
                                inputParameters.Add(KeyConstants.Partition, partitionNumber);
                                inputParameters.Add(KeyConstants.SectionNumber, section);

                                if (dataObject.Value == null)
                                {
                                    changedSections[dataObject.Key] = new int[0];
                                }

                                // Each command targets a single subsection, the key of the current
                                // entry.
                                inputParameters.Add(KeyConstants.SubSection, new int[]{dataObject.Key});
                                // The zones array goes under the Zones key as the section write
                                // data.
                                Dictionary<string, int[]> sectionWriteData = new Dictionary<string, int[]>
                                {
                                    {KeyConstants.Zones, dataObject.Value}
                                };
                                inputParameters.Add(KeyConstants.SectionWriteData, sectionWriteData);

                                // Send Command!
                                _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged with the name of the panel argument rather than the
                // controller's LocalPanel.
                Utility.LogException(e, "ConfigurationWrite.WriteZoneAssignments()", panel.Name);
            }
        }

        /// <summary>
        /// Write Output Assignments to panel
        /// </summary>
        /// <param name="outputNumber"></param>
        /// <param name="partitions"></param>
        public void WriteOutputAssignments(int outputNumber, List<int> partitions, string protocolType)
        {
            // Sends one SectionWrite with outputNumber as the subsection and the partitions list
            // as write data. CommandType is set to OutputAssignment, and Partition is fixed at 1.
            try
            {
                // The section number depends only on the protocol type, not on the output.
                int sectionNo = ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForOutputAssignment(protocolType);


                // Await Section Write Acknowledge
                _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                // Prepare Input Parameter
                Dictionary<string, int[]> sectionWriteData = new Dictionary<string, int[]>
                {
                    {KeyConstants.Partitions, partitions.ToArray()}
                };

                // Format input parameters
                Dictionary<string, object> inputParameters = new Dictionary<string, object>
                {
                    {KeyConstants.SectionNumber, sectionNo},
                    {KeyConstants.CommandType, KeyConstants.OutputAssignment},
                    {KeyConstants.Partition, 1},
                    {KeyConstants.SubSection, new[] {outputNumber}},
                    {KeyConstants.SectionWriteData, sectionWriteData}
                };

                // Send Command!
                _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
            }
            catch (Exception e)
            {
                // A null partitions list throws at ToArray; that error, like any helper or send
                // error, is logged here and not rethrown.
                Utility.LogException(e, "ConfigurationWrite.WriteOutputAssignments()", _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Read Zone Definition, Attributes and Label from panel
        /// </summary>
        /// <param name="zoneNumber"></param>
        private void ReadZoneDefinitionAndAttributes(int zoneNumber)
        {
            // Await Ready Response
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ReadyResponse);

            // Send Section Read Command
            Dictionary<string, object> inputParameters = new Dictionary<string, object>
            {
                {KeyConstants.CommandType, KeyConstants.ZoneDefinitionCommandString}, // We use this to determine which keyConstants combination should be used
                {KeyConstants.SectionNumber, 1},
                {KeyConstants.Partition, 1},
                {KeyConstants.SubSection, new[] {zoneNumber}}
            };

            // Three reads are sent in a fixed order: zone definition from section 1, zone
            // attribute from section 2, then the zone label. Each one's ReadyResponse is enqueued
            // just before its send.
            _controller.SendItv2Command(KeyConstants.ZoneDefinition, inputParameters, true, 10000);

            // Wait for Ready
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ReadyResponse);

            // Send Section Read Command
            inputParameters = new Dictionary<string, object>
            {
                {KeyConstants.CommandType, KeyConstants.ZoneAttributeCommandString},
                {KeyConstants.SectionNumber, 2},
                {KeyConstants.Partition, 1},
                {KeyConstants.SubSection, new[] {zoneNumber}}
            };

            // Same shape as the definition read, differing only in command, CommandType and
            // section number.
            _controller.SendItv2Command(KeyConstants.ZoneAttribute, inputParameters, true, 10000);

            // Wait for Ready
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ReadyResponse);

            // The label read uses a two-level subsection path, {1, zoneNumber}, matched by
            // SubsectionDepth 2, under section number 0.
            inputParameters = new Dictionary<string, object>
            {
                {KeyConstants.CommandType, KeyConstants.ZoneLabel},
                {KeyConstants.SectionNumber, 0},
                {KeyConstants.SubSection, new[] {1, zoneNumber}},
                {KeyConstants.SubsectionDepth, 2},
                {KeyConstants.Partition, 1},
            };

            // This method has no try/catch, so any failure reaches its caller.
            _controller.SendItv2Command(KeyConstants.ZoneLabel, inputParameters, true, 10000);
        }

        /// <summary>
        /// Writes each label in data to the section and subsections the helper picks for that zone
        /// number, and skips entries the helper maps to null. There is no try/catch, so a failure
        /// stops the loop and reaches the caller.
        /// </summary>
        public void WriteZoneLabels(Dictionary<int, string> data, string protocolType)
        {
            foreach (KeyValuePair<int, string> keyValuePair in data)
            {
                Dictionary<string, object> sectionNumberAndSubsections =
                    ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForZoneLabelWrite(keyValuePair.Key,
                        protocolType);

                // The acknowledge is enqueued only when a write will follow, so each expectation
                // is paired with a send.
                if (sectionNumberAndSubsections != null)
                {
                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                    // Add throws if the helper's dictionary already holds Partition or
                    // SectionWriteData, so the helper may return only section and subsection keys.
                    // Zone labels always use Partition 1.
                    sectionNumberAndSubsections.Add(KeyConstants.Partition, 1);
                    // The label string is sent as given, with no trimming or length check here.
                    sectionNumberAndSubsections.Add(KeyConstants.SectionWriteData, keyValuePair.Value);

                    // The helper's own dictionary, changed by the two Adds above, is sent as the
                    // command parameters.
                    _controller.SendItv2Command(KeyConstants.SectionWrite, sectionNumberAndSubsections, true, 10000);
                }
            }
        }

        /// <summary>
        /// Write Partition Labels to panel
        /// </summary>
        /// <param name="data"></param>
        public void WritePartitionLabels(Dictionary<int, string> data, string protocolType)
        {
            // Works like WriteZoneLabels, except that the data key selects both the helper's
            // section and the Partition parameter.
            foreach (KeyValuePair<int, string> keyValuePair in data)
            {
                Dictionary<string, object> sectionNumberAndSubsections =
                    ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForPartitionLabelWrite(keyValuePair.Key,
                        protocolType);

                if (sectionNumberAndSubsections != null)
                {
                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                    // A label keyed 3 is sent with Partition 3, where zone labels always use 1.
                    sectionNumberAndSubsections.Add(KeyConstants.Partition, keyValuePair.Key);
                    sectionNumberAndSubsections.Add(KeyConstants.SectionWriteData, keyValuePair.Value);

                    _controller.SendItv2Command(KeyConstants.SectionWrite, sectionNumberAndSubsections, true, 10000);
                }
            }
        }

        /// <summary>
        /// Write Zone Definitions to the panel
        /// </summary>
        /// <param name="data"></param>
        public void WriteZoneDefinitions(Dictionary<int, ZoneDefinitions> data, string protocolType)
        {
            // Sends one SectionWrite per zone to the protocol's zone definition section, with the
            // zone number as subsection and the definition wrapped in a one-element array.
            try
            {
                // Get Section No
                int sectionNo = ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForZoneDefinition(protocolType);

                // The section number is looked up once, before the loop. An exception on any zone
                // ends the loop, so the remaining zones are not sent, and the error is logged.
                foreach (KeyValuePair<int, ZoneDefinitions> keyValuePair in data)
                {
                    // Format input parameters
                    Dictionary<string, object> inputParameters = new Dictionary<string, object>
                    {
                        {KeyConstants.SectionNumber, sectionNo},
                        {KeyConstants.Partition, 1}
                    };

                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                    // Format input parameters
                    inputParameters.Add(KeyConstants.SubSection, new[] {keyValuePair.Key});

                    // For example, zone 7 sends SubSection {7} and SectionWriteData holding just
                    // its ZoneDefinitions value.
                    ZoneDefinitions[] sectionWriteData = new ZoneDefinitions[] {keyValuePair.Value};

                    inputParameters.Add(KeyConstants.SectionWriteData, sectionWriteData);

                    // Send Command!
                    _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                }
            }
            catch (Exception e)
            {
                Utility.LogException(e, "ConfigurationWrite.WriteZoneDefinitions()", _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Write Output Types to the panel
        /// </summary>
        /// <param name="data"></param>
        public void WriteOutputTypes(Dictionary<int, OutputTypes> data, string protocolType)
        {
            // Sends one SectionWrite per output with a positive key to the protocol's output type
            // section. The output number is the subsection, and the type goes as a one-element
            // array.
            try
            {
                // Get Section No
                int sectionNo = ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForOutputTypeWrite(protocolType);

                // Entries with key 0 or below get neither an enqueued acknowledge nor a command.
                foreach (KeyValuePair<int, OutputTypes> keyValuePair in data)
                {
                    //Bypass MasterOutput
                    if (keyValuePair.Key > 0)
                    {
                        // Await Section Write Acknowledge
                        _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                        // Format input parameters
                        Dictionary<string, object> inputParameters = new Dictionary<string, object>
                        {
                            {KeyConstants.SectionNumber, sectionNo},
                            {KeyConstants.Partition, 1}
                        };

                        if (inputParameters.ContainsKey(KeyConstants.SubSection))
                        {
                            inputParameters[KeyConstants.SubSection] = new[] {keyValuePair.Key};
                        }
                        else
                        {
                            inputParameters.Add(KeyConstants.SubSection, new[] {keyValuePair.Key});
                        }

                        // For example, output 4 with type T sends SubSection {4} and
                        // SectionWriteData {T}.
                        OutputTypes[] sectionWriteData = new[] {keyValuePair.Value};

                        if (inputParameters.ContainsKey(KeyConstants.SectionWriteData))
                        {
                            inputParameters[KeyConstants.SectionWriteData] = sectionWriteData;
                        }
                        else
                        {
                            inputParameters.Add(KeyConstants.SectionWriteData, sectionWriteData);
                        }

                        // Send Command!
                        _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                    }
                }
            }
            catch (Exception e)
            {
                Utility.LogException(e, "ConfigurationWrite.WriteOutputTypes()", _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Write Output Attributes to the panel
        /// </summary>
        /// <param name="data"></param>
        public void WriteOutputAttributes(Dictionary<int, Dictionary<OutputAttributesIndex, object>> data,
            string protocolType)
        {
            // Sends one SectionWrite per output to the protocol's output attribute section, with
            // the output number as subsection and the attribute dictionary as write data. Unlike
            // WriteOutputTypes, this method skips no key.
            try
            {
                // Get Section No
                int sectionNo =
                    ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForOutputAttributeWrite(protocolType);

                foreach (KeyValuePair<int, Dictionary<OutputAttributesIndex, object>> keyValuePair in data)
                {
                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);


                    // Format input parameters
                    Dictionary<string, object> inputParameters = new Dictionary<string, object>
                    {
                        {KeyConstants.SectionNumber, sectionNo},
                        {KeyConstants.Partition, 1}
                    };

                    if (inputParameters.ContainsKey(KeyConstants.SubSection))
                    {
                        inputParameters[KeyConstants.SubSection] = new[] {keyValuePair.Key};
                    }
                    else
                    {
                        inputParameters.Add(KeyConstants.SubSection, new[] {keyValuePair.Key});
                    }

                    // The caller's attribute dictionary itself goes into the parameters; nothing
                    // is copied or filtered here.
                    Dictionary<OutputAttributesIndex, object> sectionWriteData = keyValuePair.Value;

                    if (inputParameters.ContainsKey(KeyConstants.SectionWriteData))
                    {
                        inputParameters[KeyConstants.SectionWriteData] = sectionWriteData;
                    }
                    else
                    {
                        inputParameters.Add(KeyConstants.SectionWriteData, sectionWriteData);
                    }

                    // Send Command!
                    _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                }
            }
            catch (Exception e)
            {
                Utility.LogException(e, "ConfigurationWrite.WriteOutputAttributes()", _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Write Zone Attributes to the panel
        /// </summary>
        /// <param name="data"></param>
        public void WriteZoneAttributes(Dictionary<int, Dictionary<ZoneAttributesIndex, object>> data, string protocolType)
        {
            // Follows the same per-zone pattern as WriteZoneDefinitions, but each zone's attribute
            // dictionary is sent directly instead of being wrapped in an array.
            try
            {
                // Get Section No
                int sectionNo = ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForZoneArrtibute(protocolType);

                foreach (KeyValuePair<int, Dictionary<ZoneAttributesIndex, object>> keyValuePair in data)
                {
                    // Format input parameters
                    Dictionary<string, object> inputParameters = new Dictionary<string, object>
                    {
                        {KeyConstants.SectionNumber, sectionNo},
                        {KeyConstants.Partition, 1}
                    };

                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                    // Format input parameters
                    inputParameters.Add(KeyConstants.SubSection, new[] {keyValuePair.Key});

                    Dictionary<ZoneAttributesIndex, object> sectionWriteData = keyValuePair.Value;

                    inputParameters.Add(KeyConstants.SectionWriteData, sectionWriteData);

                    // Send Command!
                    _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                }
            }
            catch (Exception e)
            {
                Utility.LogException(e, "ConfigurationWrite.WriteZoneAttributes()", _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Write Output Zone Follower to panel
        /// </summary>
        /// <param name="outputNumber"></param>
        /// <param name="zoneToFollow"></param>
        public void WriteOutputZoneFollower(int outputNumber, int zoneToFollow, string protocolType)
        {
            // Sends a single SectionWrite to the protocol's output zone follower section. The
            // output number is the subsection and the zone to follow is the one-element write
            // data: output 2 following zone 15 sends {2} and {15}.
            try
            {
                // Get Section No
                int sectionNo = ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForOutputZoneFollower(protocolType);

                // Format input parameters
                Dictionary<string, object> inputParameters = new Dictionary<string, object>
                {
                    {KeyConstants.SectionNumber, sectionNo},
                    {KeyConstants.Partition, 1}
                };

                // Await Section Write Acknowledge
                _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                inputParameters.Add(KeyConstants.SubSection, new[] {outputNumber});

                int[] sectionWriteData = new int[] {zoneToFollow};

                inputParameters.Add(KeyConstants.SectionWriteData, sectionWriteData);

                // Send Command!
                _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
            }
            catch (Exception e)
            {
                Utility.LogException(e, "ConfigurationWrite.WriteOutputZoneFollower()", _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Runs up to two independent enter-write-exit sequences: one for the control flag when
        /// LateToOpenControl is present, then one for the weekly times when LateToOpenTime is
        /// present. Both share dictInput, so the time sequence also carries the control flag
        /// whenever the first block added it.
        /// </summary>
        public void WriteLateToOpen(Itv2IntrusionPanel panel, Dictionary<string, object> inputParameters)
        {
            try
            {
                Dictionary<string, object> dictInput;

                // A Partition value in the input replaces the default of 1 and is also sent as the
                // only element of Partitions.
                int partition = 1; // default to 1.. supply again in the input

                if (inputParameters.ContainsKey(KeyConstants.Partition))
                {
                    // Convert.ToInt32 accepts boxed numbers and numeric strings. A value it cannot
                    // convert throws, and the catch below logs it.
                    partition = Convert.ToInt32(inputParameters[KeyConstants.Partition]);
                }

                // Programming type 2, the panel's stored AccessCode and read/write access 1 match
                // the values WriteTimeAndDate uses to enter configuration.
                dictInput = new Dictionary<string, object>
                {
                    {KeyConstants.ProgrammingType, 2},
                    {KeyConstants.ProgrammingAccessCode, panel.AccessCode},
                    {KeyConstants.ReadWriteAccess, 1},
                    {KeyConstants.Partition, partition},
                    {KeyConstants.Partitions, new int[] {partition}}
                };

                if (inputParameters.ContainsKey(KeyConstants.LateToOpenControl))
                {
                    // The flag goes through Convert.ToBoolean and is sent as 1 or 0, so true or
                    // the string "True" gives 1.
                    int lateToOpenControl =
                        (Convert.ToBoolean(inputParameters[KeyConstants.LateToOpenControl])) ? 1 : 0;

                    // The EnterConfiguration and ExitConfiguration commands below receive this
                    // same dictionary, flag included.
                    dictInput.Add(KeyConstants.LateToOpenControl, lateToOpenControl);

                    // Await Ready Response
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.EnterConfigResponse);

                    // Send Command
                    _controller.SendItv2Command(KeyConstants.EnterConfiguration, dictInput, true, 10000); // Send EnterConfig Command

                    // Await Ready Response
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.UserRLateToOpenControlWriteResponse);

                    // Send Command
                    _controller.SendItv2Command(KeyConstants.LateToOpenControlUserWrite, dictInput, true, 10000);

                    // Await Ready Response
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ExitConfigResponse);

                    // Send Command
                    _controller.SendItv2Command(KeyConstants.ExitConfiguration, dictInput, true, 10000);
                }

                // Only the presence of LateToOpenTime matters here; its value is never read. All
                // fourteen day hour and minute keys must then be present, because a missing one
                // throws KeyNotFoundException before this sequence is sent, and the error is only
                // logged.
                if (inputParameters.ContainsKey(KeyConstants.LateToOpenTime))
                {
                    // The values are copied exactly as the caller supplied them, without
                    // conversion or range checks.
                    dictInput.Add(KeyConstants.SundayHour, inputParameters[KeyConstants.SundayHour]);
                    dictInput.Add(KeyConstants.SundayMinute, inputParameters[KeyConstants.SundayMinute]);

                    dictInput.Add(KeyConstants.MondayHour, inputParameters[KeyConstants.MondayHour]);
                    dictInput.Add(KeyConstants.MondayMinute, inputParameters[KeyConstants.MondayMinute]);

                    dictInput.Add(KeyConstants.TuesdayHour, inputParameters[KeyConstants.TuesdayHour]);
                    dictInput.Add(KeyConstants.TuesdayMinute, inputParameters[KeyConstants.TuesdayMinute]);

                    dictInput.Add(KeyConstants.WednesdayHour, inputParameters[KeyConstants.WednesdayHour]);
                    dictInput.Add(KeyConstants.WednesdayMinute, inputParameters[KeyConstants.WednesdayMinute]);

                    dictInput.Add(KeyConstants.ThursdayHour, inputParameters[KeyConstants.ThursdayHour]);
                    dictInput.Add(KeyConstants.ThursdayMinute, inputParameters[KeyConstants.ThursdayMinute]);

                    dictInput.Add(KeyConstants.FridayHour, inputParameters[KeyConstants.FridayHour]);
                    dictInput.Add(KeyConstants.FridayMinute, inputParameters[KeyConstants.FridayMinute]);

                    dictInput.Add(KeyConstants.SaturdayHour, inputParameters[KeyConstants.SaturdayHour]);
                    dictInput.Add(KeyConstants.SaturdayMinute, inputParameters[KeyConstants.SaturdayMinute]);

                    // A fresh EnterConfiguration is sent even when the control sequence above has
                    // already run and exited.
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.EnterConfigResponse);
                    _controller.SendItv2Command(KeyConstants.EnterConfiguration, dictInput, true, 10000);

                    // Await Ready Response
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.UserRLateToOpenTimeWriteResponse);

                    // Send Command
                    _controller.SendItv2Command(KeyConstants.LateToOpenTimeUserWrite, dictInput, true, 10000);

                    // Await Ready Response
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ExitConfigResponse);

                    // Send Command
                    _controller.SendItv2Command(KeyConstants.ExitConfiguration, dictInput, true, 10000);
                }
            }
            catch (Exception e)
            {
                // An exception ends the method at the failing step, so later commands, including a
                // pending ExitConfiguration, are not sent, and the error is only logged.
                Utility.LogException(e, "ConfigurationWrite.WriteLateToOpen()", _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Sets the panel clock from time in one enter-write-exit sequence that reuses one
        /// parameter dictionary for all three commands. There is no try/catch, so failures reach
        /// the caller.
        /// </summary>
        public void WriteTimeAndDate(string accessCode, DateTime time)
        {
            Dictionary<string, object> inputParameter;

            // TimeStamp is the DateTime exactly as given; its kind and time zone are not converted
            // here.
            inputParameter = new Dictionary<string, object>
            {
                {KeyConstants.Partition, 1},
                {KeyConstants.ProgrammingType, 2},
                {KeyConstants.ProgrammingAccessCode, accessCode},
                {KeyConstants.ReadWriteAccess, 1},
                {KeyConstants.TimeStamp,time },
            };

            // Each expected response is enqueued right before its command, in order:
            // EnterConfigResponse, UserRTimeDateWriteResponse, ExitConfigResponse.
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.EnterConfigResponse);
            _controller.SendItv2Command(KeyConstants.EnterConfiguration, inputParameter, true, 10000);
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.UserRTimeDateWriteResponse);
            _controller.SendItv2Command(KeyConstants.UserTimeAndDateWriteCommand, inputParameter, true, 10000);
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ExitConfigResponse);
            _controller.SendItv2Command(KeyConstants.ExitConfiguration, inputParameter, true, 10000);
        }

        /// <summary>
        /// Maps user attributes to the names of their UDF database fields
        /// </summary>
        /// <returns></returns>
        private Dictionary<Itv2UserAttributesEnum, string> GetUdfFieldNames()
        {
            // Maps each of three user attributes to the first UDF field whose database name
            // contains its marker. Attributes with no matching field are left out of the result.
            Dictionary<Itv2UserAttributesEnum, string> attributeUdfMapping =
                new Dictionary<Itv2UserAttributesEnum, string>();
            
            // If FindCollection returns anything but a DataServiceCollection, as gives null and an
            // empty mapping is returned.
            DataServiceCollection fields =
                ClientServerConnection.Instance.FindCollection(typeof (UdfFieldDef), null, null) as
                    DataServiceCollection;

            // Check if were able to retrieve any UDF fields
            if (fields != null)
            {
                foreach (UdfFieldDef clientObject in fields)
                {
                    // The match is a substring test on the trimmed, upper-cased name, so
                    // "supervisor_2" matches, but the original untrimmed name is what gets stored.
                    // The ContainsKey check keeps the first match and stops Add from throwing on
                    // later ones.
                    if (clientObject.DatabaseFieldName.Trim().ToUpper().Contains("SUPERVISOR_") &&
                        !attributeUdfMapping.ContainsKey(Itv2UserAttributesEnum.Supervisor_))
                        attributeUdfMapping.Add(Itv2UserAttributesEnum.Supervisor_, clientObject.DatabaseFieldName);

                    // The three tests are independent, so a field whose name holds several markers
                    // is recorded for each of them.
                    if (clientObject.DatabaseFieldName.Trim().ToUpper().Contains("ZONE_BYPASS_") &&
                        !attributeUdfMapping.ContainsKey(Itv2UserAttributesEnum.Zone_Bypass_))
                        attributeUdfMapping.Add(Itv2UserAttributesEnum.Zone_Bypass_, clientObject.DatabaseFieldName);

                    if (clientObject.DatabaseFieldName.Trim().ToUpper().Contains("REMOTE_ACCESS_") &&
                        !attributeUdfMapping.ContainsKey(Itv2UserAttributesEnum.Remote_Access_))
                        attributeUdfMapping.Add(Itv2UserAttributesEnum.Remote_Access_,clientObject.DatabaseFieldName);
                }
            }

            return attributeUdfMapping;
        }

        /// <summary>
        /// Sends one SectionWrite per virtual zone to the protocol's virtual zone definition
        /// section, with the key as subsection and the value as write data. Errors are logged and
        /// not rethrown.
        /// </summary>
        internal void WriteVirtualZoneConfiguration(Dictionary<int, int> data, string protocolType)
        {
            try
            {
                // Get Section No
                int sectionNo =
                    ServerComponentHelpers.SectionReadWriteHelper.GetSectionNumberForVirtualZoneDefinition(protocolType);

                foreach (KeyValuePair<int, int> keyValuePair in data)
                {
                    // Await Section Write Acknowledge
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.SectionWriteAcknowledge);

                    int[] dataObject = null;

                    // The protocol is compared as a string with ProtocolTypeEnum.SEC99.ToString(),
                    // so only that exact name selects the two-value form.
                    if (protocolType == ProtocolTypeEnum.SEC99.ToString())
                    {
                        // For example, key 5 with value 12 sends SubSection {5} and
                        // SectionWriteData {0, 12} for SEC99, or {12} for any other protocol.
                        dataObject = new[] {0, keyValuePair.Value};
                    }
                    else
                    {
                        dataObject = new[] {keyValuePair.Value};
                    }

                    int[] subSection = new[] {keyValuePair.Key};
                    // Format input parameters
                    Dictionary<string, object> inputParameters = new Dictionary<string, object>
                    {
                        {KeyConstants.Partition, 1},
                        {KeyConstants.SectionNumber, sectionNo},
                        {KeyConstants.SubSection, subSection},
                        {KeyConstants.SectionWriteData, dataObject}
                    };


                    // Send Command!
                    _controller.SendItv2Command(KeyConstants.SectionWrite, inputParameters, true, 10000);
                }
            }
            catch (Exception e)
            {
                Utility.LogException(e, "ConfigurationWrite.WriteVirtualZoneConfiguration()",
                    _controller.LocalPanel.Name);
            }
        }

        #region Event Reporting Code Configuration

        /// <summary>
        /// Writes the event buffer reporting setting: EventType 2, the enable flag and the panel's
        /// EventConfiguration value, with notification reporting turned on. It does nothing when
        /// the static Itv2ServerComponent.configVal is false or panelObject is null.
        /// </summary>
        public void PrepareAndSendPanelEventBufferReportingConfiguration(Itv2IntrusionPanel panelObject, bool isEnable)
        {
            try
            {
                if (!Itv2ServerComponent.configVal)
                {
                    return;
                }
                if (panelObject == null)
                    return;

                Dictionary<string, object> inputParameters = new Dictionary<string, object>();
                // The reporting type map has a single entry, the notification type set to true;
                // PrepareAndSendOpenCloseReportingConfiguration builds the same map.
                Dictionary<string, bool> eventReportingType = new Dictionary<string, bool>()
                {
                    {ServerComponentHelpers.EventReportConfigConstant.EventReportingTypeNotification, true}
                };


                inputParameters.Add(KeyConstants.EventReportingType, eventReportingType);
                // The event type is boxed as a byte; the open/close writer uses 1 here.
                inputParameters.Add(KeyConstants.EventType, (byte) 2);

                inputParameters.Add(KeyConstants.EnableEventBuffer, isEnable);
                inputParameters.Add(KeyConstants.PanelEventBufferByte, panelObject.EventConfiguration);

                _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.EventReportingConfigWriteCommandResponse);
                _controller.SendItv2Command(KeyConstants.EventReportingConfigWriteCommand, inputParameters, true, 10000);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "PrepareAndSendPanelEventBufferReportingConfiguration()",
                    _controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Writes per-zone open/close reporting with EventType 1, sending the panel's MaxZones and
        /// the zones map as given. It has the same guards as the event buffer writer but no
        /// try/catch, so errors reach the caller.
        /// </summary>
        public void PrepareAndSendOpenCloseReportingConfiguration(Itv2IntrusionPanel panelObject, Dictionary<int, bool> zones)
        {
            if (!Itv2ServerComponent.configVal)
            {
                return;
            }
            if (panelObject == null)
                return;

            Dictionary<string, object> inputParameters = new Dictionary<string, object>();
            Dictionary<string, bool> eventReportingType = new Dictionary<string, bool>()
                {
                    {ServerComponentHelpers.EventReportConfigConstant.EventReportingTypeNotification, true}
                };

            inputParameters.Add(KeyConstants.EventReportingType, eventReportingType);
            inputParameters.Add(KeyConstants.EventType, (byte) 1);
            inputParameters.Add(KeyConstants.MaxZones, panelObject.MaxZones);
            // The zones dictionary, from zone number to flag, is passed by reference and has the
            // shape that GetZoneOpenCloseReportingForThisZone returns.
            inputParameters.Add(KeyConstants.Zones, zones);

            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.EventReportingConfigWriteCommandResponse);
            _controller.SendItv2Command(KeyConstants.EventReportingConfigWriteCommand, inputParameters, true, 10000);
        }

        /// <summary>
        /// Builds the open/close reporting flag for every zone stored under panelObject, keyed by
        /// zone number. A status value overrides all zones when zoneIds is null, or only the listed
        /// zones otherwise; every other zone keeps its stored NotifyOpenClose.
        /// </summary>
        public Dictionary<int, bool> GetZoneOpenCloseReportingForThisZone(Itv2IntrusionPanel panelObject, List<int> zoneIds, bool? status = null)
        {
            // Zones are looked up by the panel's ObjectID in the persistence layer, cast with as,
            // and collected into a list before the loop.
            var zonesUnderThisPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone
                .FindAllZoneBasedOnDeviceId(panelObject.ObjectID).Select(z => z as Itv2IntrusionZone).ToList();
            var zonesOpenCloseReporting = new Dictionary<int, bool>();

            for (int i = 0; i < zonesUnderThisPanel.Count; i++)
            {
                var zone = zonesUnderThisPanel[i];
                var openCloseConfigStatus = false;
                // Take zones numbered 1 and 2, with zoneIds holding only zone 1's ObjectID and
                // status false: the result is {1: false, 2: zone 2's NotifyOpenClose}. With
                // zoneIds null and status true, both zones become true.
                if (zoneIds == null)
                {
                    if (!status.HasValue)
                    {
                        openCloseConfigStatus = zone.NotifyOpenClose;
                    }
                    else
                    {
                        openCloseConfigStatus = status.Value;
                    }
                }
                else if (zoneIds.Contains(zone.ObjectID) && status.HasValue)
                {
                    // zoneIds holds ObjectIDs while the result is keyed by ZoneNumber, so callers
                    // must pass object identifiers, not zone numbers.
                    openCloseConfigStatus = status.Value;
                }
                else
                {
                    // A non-null zoneIds with no status leaves every zone at its stored value.
                    openCloseConfigStatus = zone.NotifyOpenClose;
                }

                // Add throws if two zones share a ZoneNumber, and that exception is not caught
                // here.
                zonesOpenCloseReporting.Add(zone.ZoneNumber, openCloseConfigStatus);
            }

            return zonesOpenCloseReporting;
        }

        #endregion
    }
}
