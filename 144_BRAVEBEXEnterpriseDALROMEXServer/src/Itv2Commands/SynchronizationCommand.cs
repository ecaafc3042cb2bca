/*
 * Pulls a panel's configuration and state into the server in one queued command. Process looks up
 * the panel and its zones, enters read-only configuration mode with the installer code, and sends
 * the reads each supplied Section asks for, dispatched on Section.Type. It then leaves
 * configuration mode and requests partition status, zone status and user access codes. Finally,
 * End records the panel as synchronized. Each read queues its expected response on the controller
 * just before the matching SendItv2Command, and that pairing and order is kept throughout.
 */
using ITV2ProtocolLibrary;
using System;
using System.Collections.Generic;
using System.Threading;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    internal class SynchronizationCommand : ICommand
    {
        private static string _sourceName = "ITV2 Server Simulator Trace";
        private readonly Itv2PanelController _controller;
        /// <summary>
        /// Describes which configuration sections to read; each Section gives a Type, a
        /// FromSection..ToSection range and optional two-element SubSections bounds.
        /// </summary>
        private readonly SectionReadValue _sectionReadValue;
        private readonly bool _isImport;
        private const string _logName = "Simulator";

        internal SynchronizationCommand(Itv2PanelController controller, SectionReadValue sectionReadValue, bool isImport)
        {
            _controller = controller;
            _sectionReadValue = sectionReadValue;
            _isImport = isImport;
        }

        /// <summary>
        /// No catch here: an exception from any step still propagates to the caller after the
        /// finally block raises ProcessingCompleted, and End is then skipped.
        /// </summary>
        public void Process()
        {
            try
            {
                // A panel that is not found gives null here, and the next line then throws on
                // panel.ObjectID.
                var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
                var zones = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindAllZoneBasedOnDeviceId(panel.ObjectID);
				
                //Send Reply for unknown response for the last commands
                _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.UNKNOWN_RESPONSE);

                // Enum values are cast to int here, and the installer code is used as the
                // programming access code.
                var parameters = new Dictionary<string, object>
                                     {
                                         {"Partition", 1},
                                         {"ProgrammingType", (int) ProgrammingTypeEnum.AccessCodeProgramming},
                                         {"ProgrammingAccessCode", panel.InstallerCode},
                                         {"ReadWriteAccess", (int) ReadWriteAccessEnum.ReadOnlyMode}
                                     };
                // Every section read in the loop below is sent between this ENTERCONFIG and the
                // EXITCONFIG that follows it.
                _controller.SendItv2Command("ENTERCONFIG", parameters, true, 10000);

                // Sections are handled in the order supplied. Type is compared as an exact,
                // case-sensitive string, and a section with any other type is skipped silently.
                foreach (Section section in _sectionReadValue.Sections)
                {
                    switch (section.Type)
                    {
                        case "ZoneAttribute":
                            FetchZoneAttributes(section, zones);
                            break;

                        case "ZoneLabel":
                            FetchZoneLabels(section, zones);
                            break;

                        case "PartitionLabel":
                            FetchPartitionLabel(section);
                            break;

                        case "SystemTimer":
                            SendSystemTimer(section);
                            break;

                        case "PartitionEnable":
                            // PartitionEnable sections are read only while the static configVal
                            // flag is true; otherwise they are ignored.
                            if(Itv2ServerComponent.configVal)
                                PrepareSendPartitionEnableInfo(section);
                            break;
                    }
                }

                parameters = new Dictionary<string, object>
                                     {
                                         {"Partition", 1}
                                     };
                // Sent with the boolean argument false, unlike the reads, which pass true.
                _controller.SendItv2Command("EXITCONFIG", parameters, false, 10000);

                // These run outside configuration mode. FetchUserAccessCodeReads catches and logs
                // its own exceptions, so a failure there still lets End mark the panel
                // synchronized.
                SendPartitionStatusRequest();
                _controller.FetchZoneStatusRequests(panel);
                FetchUserAccessCodeReads();
                End(panel);
            }
            finally
            {
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, QueueIdentifier));
                }
            }
        }
        /// <summary>
        /// This function sends the system timer messages
        /// </summary>
        /// <param name="section"></param>
        internal void SendSystemTimer(Section section)
        {
            // Finds the panel again by object id instead of taking it from Process.
            Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
            // for ITv2 panel, the maximum zones are 248, so we need only 8 system timer subsections
            if (panel != null && panel.ProtocolType == ProtocolTypeEnum.ITV2 && panel.MaxZones == 248)
                section.SubSections[1] = 32;
            // Reads one SYSTEMTIMER subsection per request, from SubSections[0] through
            // SubSections[1] inclusive. The override above writes 32 into the caller's Section
            // object, so that object keeps the change.
            if (section.SubSections != null && section.SubSections.Length == 2 )
            {
                // For example, SubSections {1, 32} gives 32 requests, each with Count 3 and a
                // one-element subsection array of 1, 2, … 32.
                for (int subsection = section.SubSections[0]; subsection <= section.SubSections[1]; subsection++)
                {
                    _controller.EnqueueReceiveResponseForSectionRead();

                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        {"CommandType", "SYSTEMTIMER"},
                        {"SectionNumber", section.FromSection},
                        {"Count", 3},
                        {"SubSection", new int[1]{subsection}}
                    };
                    _controller.SendItv2Command("SYSTEMTIMER", parameters, true, 10000);
                }
            }
        }

        /// <summary>
        /// Sends a request for fetching the attributes for a set of partitions. For SIA panel and IP panel the count should be 4
        /// and for RENBELIX panel the count should be 8 
        /// across multiple packets
        /// </summary>
        /// <param name="section">The Section which has the partition read information.</param>
        private void PrepareSendPartitionEnableInfo(Section section)
        {
            Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
            // A null section or malformed SubSections returns without sending anything. The panel
            // lookup above has already happened by then.
            if (section == null || section.SubSections == null || section.SubSections.Length != 2) return;

            // Only the first subsection bound is sent. The second bound matters only for the
            // length check.
            int[] subSection = new int[1] {section.SubSections[0]};
            var parameters = new Dictionary<string, object>
                                 {
                                     {"Partition", 1},
                                     {"SectionNumber", section.FromSection},
                                     {"SubSection", subSection},
                                     {"CommandType", "PARTITIONREAD"}
                                 };

            // for ITv2 panel, the maximum partitions are 32, so we need 4 partition enable messages
            // so making the count as 4 for now for ITv2 panels
            if (panel != null && panel.ProtocolType == ProtocolTypeEnum.ITV2 && panel.MaxPartitions == 32)
                parameters.Add("Count", 4);

            // One expected section-read response is queued for the single PARTITIONREAD sent next.
            _controller.EnqueueReceiveResponseForSectionRead();
            _controller.SendItv2Command("PARTITIONREAD", parameters, true, 10000);
        }

        /// <summary>
        /// Sends a request for fetching the zone assignments for each section in the range.
        /// </summary>
        internal void SendZoneAssignment(Section section)
        {
            // Sends one ZONEASSIGNMENTS read per section from FromSection to ToSection inclusive.
            Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
            // for ITv2 panel, the maximum zones are 248, so we need only 8 zone assignment sections
            if (panel != null && panel.ProtocolType == ProtocolTypeEnum.ITV2 && panel.MaxZones == 248)
            {
                // Both overrides write into the caller's Section object, so the new bounds persist
                // on it after this call.
                section.ToSection = 232;
                section.SubSections[1] = 32;
            }
            for (int sectionCount = section.FromSection; sectionCount <= section.ToSection; sectionCount++)
            {
                _controller.EnqueueReceiveResponseForSectionRead();

                var parameters = new Dictionary<string, object>
                                     {
                                         {"CommandType", "ZONEASSIGNMENTS"},
                                         {"SectionNumber", sectionCount},
                                         {"Partition", 1}
                                     };
                if (section.SubSections != null && section.SubSections.Length == 2)
                {
                    int[] subSection = new int[1] {section.SubSections[0]};
                    parameters.Add("SubSection", subSection);
                    // Inclusive span of subsections. For example, bounds {1, 32} give Count 32,
                    // starting at subsection 1.
                    int count = (section.SubSections[1] - section.SubSections[0]) + 1;
                    parameters.Add("Count", count);
                }
                _controller.SendItv2Command("ZONEASSIGNMENTS", parameters, true, 10000);
            }
        }

        private void SendPartitionStatusRequest()
        {
            // This is not null-checked: a missing panel throws here, and the exception propagates
            // out of Process.
            int count = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId).MaxPartitions;
            long partition = 0;
            //Calculation for bitmask.
            for (int i = 0; i < count; i++)
            {
                // Sets the low `count` bits, one per partition. For example, 8 partitions give
                // 0xFF (255), and 32 give all 32 low bits set.
                uint mask = (uint)1 << i;
                partition = partition | mask;
            }

            // One expectation entry accepts either a PARTITION_STATUS reply or an UNKNOWN_RESPONSE
            // for this request.
            _controller.EnqueueReceiveResponse(new List<Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.PARTITION_STATUS, Itv2ProtocolCommonDefinition.UNKNOWN_RESPONSE });
            var parameters = new Dictionary<string, object>
                                 {
                                     {"MessageType", Itv2ProtocolCommonDefinition.PARTITION_STATUS},
                                     {"PartitionLength", 1},
                                     {"Partition", partition}
                                 };
            string commandName = Itv2Commands.COMANDREQUEST.ToString();
            _controller.SendItv2Command(commandName, parameters, true, 10000);

        }

        /// <summary>
        /// Sends the read request for the partition labels for the panel
        /// </summary>
        private void FetchPartitionLabel(Section section)
        {
            // Within each section, labels are read in batches of four. With 32 partitions and
            // SubSections[0] = 1, eight reads go out, at subsections 1, 5, 9 … 29.
            for (int sectionCount = section.FromSection; sectionCount <= section.ToSection; sectionCount++)
            {
                if (section.SubSections != null && section.SubSections.Length == 2)
                {
                    int subSection = section.SubSections[0];
                    // MaxPartitions / 4 uses integer division, so fewer than four partitions sends
                    // no reads, and 10 partitions sends two. The panel is looked up again on each
                    // loop check.
                    for (int i = 0; i < ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId).MaxPartitions / 4; i++) // for every 4 partition labels we can send one read
                    {
                        _controller.EnqueueReceiveResponseForSectionRead();
                        Dictionary<string, object> parameters = new Dictionary<string, object>
                                                                    {
                                                                        {"CommandType", "PARTITIONLABELS"},
                                                                        {"SectionNumber", sectionCount},
                                                                        {"SubSection", new [] { subSection } },
                                                                        {"Count", 4 },
                                                                        {"Partition", 1}
                                                                    };
                        _controller.SendItv2Command("PARTITIONLABELS", parameters, true, 10000);
                        // Moves to the next block of four labels.
                        subSection = subSection + 4;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the read request for the zone labels for the panel
        /// </summary>
        private void FetchZoneLabels(Section section, LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject[] zones)
        {
            for (int sectionCount = section.FromSection; sectionCount <= section.ToSection; sectionCount++)
            {
                // An empty zone array or malformed SubSections sends nothing for the section. The
                // SubSections values themselves are not used here.
                if (section.SubSections != null && section.SubSections.Length == 2 && zones.Length != 0)
                {
                    // Elements that are not Itv2IntrusionZone are skipped, and no expected
                    // response is queued for them.
                    for (int subSection = 0; subSection < zones.Length; subSection++)
                    {
                        Itv2IntrusionZone zone = zones[subSection] as Itv2IntrusionZone;
                        if (zone != null)
                        {
                            _controller.EnqueueReceiveResponseForSectionRead();
                            Dictionary<string, object> parameters = new Dictionary<string, object>
                                                                        {
                                                                            {"CommandType", "ZONELABELS"},
                                                                            {"SectionNumber", sectionCount},
                                                                            {"SubSection", new[] { 1, zone.ZoneNumber } },
                                                                            {"SubsectionDepth", 2 },
                                                                            {"Partition", 1}
                                                                        };
                            _controller.SendItv2Command("ZONELABELS", parameters, true, 10000);
                        }
                    }
                }
            }
        }

        private void FetchZoneAttributes(Section section, LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject[] zones)
        {
            for (int sectionCount = section.FromSection; sectionCount <= section.ToSection; sectionCount++)
            {
                if (section.SubSections != null && section.SubSections.Length == 2)
                {
                    // One request per zone for every section in the range. With 2 sections and 10
                    // zones, that makes 20 reads.
                    foreach (var zoneObj in zones)
                    {
                        _controller.EnqueueReceiveResponseForSectionRead();
                        var parameters = new Dictionary<string, object>
                                             {
                                                  {"CommandType", "ZONEATTRIBUTE"},
                                                  {"SectionNumber", sectionCount},
                                                  {"Partition", 1}
                                             };
                        Itv2IntrusionZone zone = zoneObj as Itv2IntrusionZone;
                        if (zone != null)
                        {
                            // The subsection is the zone's own number, so zones with gaps in
                            // numbering are read exactly as numbered.
                            int[] subSection = new int[1] { zone.ZoneNumber };
                            parameters.Add("SubSection", subSection);

                            _controller.SendItv2Command("ZONEATTRIBUTE", parameters, true, 10000);
                        }
                    }
                }
            }
        }

        private void FetchUserAccessCodeReads()
        {
            try
            {
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
                // This second configuration session uses panel.AccessCode rather than the
                // installer code, and passes the enum values without casting.
                _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.UNKNOWN_RESPONSE);
                var parameters = new Dictionary<string, object>
                                     {
                                         {"Partition", 1},
                                         {"ProgrammingType", ProgrammingTypeEnum.AccessCodeProgramming},
                                         {"ProgrammingAccessCode", panel.AccessCode},
                                         {"ReadWriteAccess", ReadWriteAccessEnum.ReadOnlyMode}
                                     };
                _controller.SendItv2Command("ENTERCONFIG", parameters, true, 10000);

                // Number of users read per batch. It is also the divisor below, so a value of zero
                // throws there; the catch logs it and the user reads are skipped.
                int interval = Itv2ServerComponent.numberOfUsersToHandle;

                // Rounds up (MaxUsers − 1) / batch size. For example, MaxUsers 100 and batch size
                // 10 give (99 + 9) / 10 = 10 batches.
                int numberOfIterations = (panel.MaxUsers - 1 + Itv2ServerComponent.numberOfUsersToHandle - 1) / Itv2ServerComponent.numberOfUsersToHandle;
                for (int i = 0; i < numberOfIterations; i++)
                {
                    // User codes are read from index 2 upward. In the example, batch i starts at
                    // 10·i + 2, so the last batch starts at 92.
                    int startIndex = i * interval + 2;
                    // A full batch unless it passes MaxUsers − 1. In the example, the last batch
                    // has 99 − 90 = 9 codes, so indices 2..100 are covered.
                    int count = i * interval + interval < (panel.MaxUsers - 1) ? interval : (panel.MaxUsers - 1) - i * interval;

                    parameters = new Dictionary<string, object>
                                     {
                                        {"UserCodeStartIndex", startIndex},
                                        {"UserCodeCount", count},
                                        {"Partition", 1},
                                        {"ProgrammingType", ProgrammingTypeEnum.AccessCodeProgramming},
                                        {"ProgrammingAccessCode", panel.AccessCode},
                                        {"ReadWriteAccess", ReadWriteAccessEnum.ReadOnlyMode}
                                     };

                    // All three reads share the same parameters, and each is preceded by its own
                    // expected response type. Keep each expectation directly before its command.
                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.USER_ACCESS_CODES);
                    string commandName = Itv2Commands.USERREADACCESSCODES.ToString();
                    _controller.SendItv2Command(commandName, parameters, true, 10000);

                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.USER_ACCESS_CODES_ATTRIBUTES);
                    commandName = Itv2Commands.USERREADACCESSCODESATTRIBUTES.ToString();
                    _controller.SendItv2Command(commandName, parameters, true, 10000);

                    _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.USER_ACCESS_CODE_ASSIGNMENTS);
                    string commandname = Itv2Commands.USERREADACCESSCODESASSIGNMENT.ToString();
                    _controller.SendItv2Command(commandname, parameters, true, 10000);
                }

                parameters = new Dictionary<string, object>
                                     {
                                         {"Partition", 1},
                                     };
            // Skipped if anything above threw, because the catch is the only other path out.
            _controller.SendItv2Command("EXITCONFIG", parameters, false, 10000);
        }
            catch (Exception exception)
            {
                // Exceptions are logged and not rethrown, so Process goes on to End after this
                // method.
                Utility.LogException(exception,"SynchronizationCommand.FetchUserAccessCodeReads()",_controller.LocalPanel.Name);
            }

        }

        private void End(Itv2IntrusionPanel panel)
        {
            // Two property names and values paired by index, as Itv2StatusUpdateCommand expects.
            // The time comes from DateTime.Now, the local clock.
            string[] properties = new string[] { "SynchronizationStatus", "LastSynchronizeTime" };
            object[] values = new object[] { PanelSynchronizeStatus.Synchronized, DateTime.Now };
            _controller.SendStatusCommand(panel, properties, values);
            _controller.SendJournalCommand(panel);
        }
        #region ICommand Members

        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        public int QueueIdentifier { get; set; }
        public int RetryCount { get; set; }
        public int Timeout { get; set; }

        #endregion
    }
}
