/*
 * Synchronization reads a panel's configuration and user settings through Itv2PanelController in
 * three steps run by Send. Start asks for command and poll responses and for trouble and reporting
 * status, then enters installer configuration for partition 1. SendSectionReads walks the section
 * table for the panel's protocol and sends reads for each section type it handles. It then exits
 * configuration and queues a SynchronizationCommand carrying that table. SendUserReads enters a
 * read-only user session, reads the late-to-open settings and exits. Each send is preceded by
 * registering the reply types it expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV2ProtocolLibrary;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using ITV2CommunicationObjects = BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations
{
    class Synchronization : IOperation
    {
        /// <summary>
        /// Sends every command and registers the replies each one expects; it also supplies
        /// PanelObjectId and the queue processor.
        /// </summary>
        private readonly Itv2PanelController _controller;
        /// <summary>
        /// Persisted panel record, loaded in Start and reloaded by SendUserReads and by the zone
        /// and timer reads. Its ProtocolType picks the section table, and its InstallerCode and
        /// AccessCode open the two configuration sessions.
        /// </summary>
        private ITV2CommunicationObjects.Itv2IntrusionPanel _panel;
        /// <summary>
        /// Not used by the reads themselves; it is only passed on to the SynchronizationCommand
        /// queued at the end of SendSectionReads.
        /// </summary>
        private readonly bool _isImport;
        /// <summary>
        /// Section table for the panel's protocol, filled by SendSectionReads. The same object is
        /// handed to SynchronizationCommand, including subsection arrays that the zone and timer
        /// reads overwrite.
        /// </summary>
        private SectionReadValue _sectionReadValue;

        /// <summary>
        /// isImport defaults to false; nothing is sent until Send is called.
        /// </summary>
        internal Synchronization(Itv2PanelController controller, bool isImport = false)
        {
            _controller = controller;
            _isImport = isImport;
        }

        /// <summary>
        /// Send() method.
        /// </summary>
        public void Send()
        {
            // The order matters. Start loads _panel, which SendSectionReads needs for the protocol
            // type. Start also opens the configuration session that SendSectionReads closes with
            // EXITCONFIG, and SendUserReads then opens its own session.
            Start();
            SendSectionReads();
            SendUserReads();
        }

        /// <summary>
        /// This function requests the status of the panels 
        /// </summary>
        private void Start()
        {
            // Registers COMMANDRESPONSE then ACK as the replies to the command request sent below,
            // before it is sent.
            _controller.EnqueueReceiveResponse(new List<Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.COMMANDRESPONSE, Itv2ProtocolCommonDefinition.ACK });
            var dictionary = new Dictionary<string, object> { { "MessageType", Itv2ProtocolCommonDefinition.COMMANDRESPONSE } };
            string cmd = Itv2Commands.Itv2Commands.COMANDREQUEST.ToString();
            _controller.SendItv2Command(cmd, dictionary);
            _controller.FetchPanelTroubleStatus();
            // Second command request, this time asking for POLLDATARESPONSE; its reply types are
            // registered on the next line, still before the send.
            dictionary = new Dictionary<string, object> { { "MessageType", Itv2ProtocolCommonDefinition.POLLDATARESPONSE } };
            _controller.EnqueueReceiveResponse(new List<Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.POLLDATARESPONSE, Itv2ProtocolCommonDefinition.ACK });
            _controller.SendItv2Command("COMANDREQUEST", dictionary);
            _controller.FetchPanelEventReportingStatus();
            _controller.FetchPanelOpenCloseReportingStatus();
            // Loaded here because the installer code is needed for ENTERCONFIG; if no panel
            // matches PanelObjectId, reading InstallerCode below throws.
            _panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
            // ENTERCONFIG expects only an ACK. It opens full configuration mode on partition 1
            // with the installer code, and the section reads that follow run inside that session.
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ACK);
            dictionary = new Dictionary<string, object>
            {
                {"Partition", 1},
                {"ProgrammingType", (int)ProgrammingTypeEnum.FirmwareUpdate},
                {"ProgrammingAccessCode", _panel.InstallerCode},
                {"ReadWriteAccess", (int)ReadWriteAccessEnum.FullConfigurationMode}
            };
            _controller.SendItv2Command("ENTERCONFIG", dictionary);
        }

        /// <summary>
        /// This function reads all the section information.
        /// </summary>
        private void SendSectionReads()
        {
            // Picks the section table by the name of the panel's protocol type, so Start must
            // already have loaded _panel.
            _sectionReadValue = SectionReadWriteHelper.GetValues(_panel.ProtocolType.ToString());
            foreach (var section in _sectionReadValue.Sections)
            {
                // Section types without a case, ZoneAssignment among them, send nothing in this
                // loop.
                switch (section.Type)
                {
                    case "ZoneDefinition":
                        SendZoneDefinition(section);
                        break;
                    case "OutputType":
                        SendOutputType(section);
                        break;
                    case "OutputAttribute":
                        SendOutputAttribute(section);
                        break;
                    case "OutputAssignment":
                        SendOutputAssignment(section);
                        break;
                    case "VirtualZone":
                        // Virtual zone, firmware and keypad reads are sent only while
                        // Itv2ServerComponent.configVal is true; otherwise those sections are
                        // skipped.
                        if (Itv2ServerComponent.configVal)
                            SendVirtualZoneInfo(section);
                        break;
                    // These six types are handled the same way: PrepareSendFirmwareInformation
                    // sends one read and uses the section type itself as the command name.
                    case "PanelBootVersion":
                    case "CommunicatorFirmware":
                    case "PanelFirmware":
                    case "PanelType":
                    case "MarketID":
                    case "MacID":
                        if (Itv2ServerComponent.configVal)
                            PrepareSendFirmwareInformation(section);
                        break;
                    case "KeypadFirmware":
                    case "KeypadType":
                    case "KeypadBootVersion":
                    case "KeypadLanguageVersion":
                        if (Itv2ServerComponent.configVal)
                            PrepareSendKeypadInformation(section);
                        break;

                }
            }

            // Zone assignment reads are sent after every other section, in table order, wherever
            // they sit in the table.
            foreach (var section in _sectionReadValue.Sections.Where(section => section.Type == "ZoneAssignment"))
            {
                SendZoneAssignment(section);
            }

            // Closes the partition 1 configuration session opened at the end of Start; only an ACK
            // is expected.
            var dictionary = new Dictionary<string, object> { { "Partition", 1 } };
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ACK);
            _controller.SendItv2Command("EXITCONFIG", dictionary);

            // queueToLoad is reused. The inner SynchronizationCommand is tagged with the database
            // queue id, while the Itv2EnQueueCommand that wraps it is tagged with the send queue
            // id and enqueued there.
            var queueToLoad = Convert.ToInt32(QueueIdentifierEnum.DatabaseQueue);
            var cmd = new SynchronizationCommand(_controller, _sectionReadValue, _isImport) { QueueIdentifier = queueToLoad };
            queueToLoad = Convert.ToInt32(QueueIdentifierEnum.SendQueue);
            var command = new Itv2EnQueueCommand(_controller, cmd) { QueueIdentifier = queueToLoad };
            _controller.QueueProcessor.Enqueue(queueToLoad, command);
        }

        #region Private Methods

        /// <summary>
        /// This function prepares the section and sends it for firmware information .
        /// </summary>
        /// <param name="section"></param>
        private void PrepareSendFirmwareInformation(Section section)
        {
            // Builds the subsection argument: none when the table lists no subsections, all of
            // them when SubSectionDepth is above 1, otherwise only the first. For example, {3, 7}
            // becomes {3} at depth 1 and stays {3, 7} at depth 2.
            var subSection = new int[0];
            if (section.SubSections.Length != 0)
            {
                subSection = section.SubSectionDepth > 1 ? section.SubSections : new[] { section.SubSections[0] };
            }
            // Only FromSection is used and ToSection is ignored, so each call sends exactly one
            // read.
            var dictionary = new Dictionary<string, object>
            {
                { "CommandType", section.Type },
                { "SectionNumber", section.FromSection },
                { "SubSection", subSection },
                { "SubsectionDepth", section.SubSectionDepth },
                { "Partition", 1 }
            };
            _controller.EnqueueReceiveResponseForSectionRead();
            _controller.SendItv2Command(section.Type, dictionary);

        }

        /// <summary>
        /// This function sends the keypad information messages
        /// </summary>
        /// <param name="section"></param>
        private void PrepareSendKeypadInformation(Section section)
        {
            // Without subsections there is no slot for the keypad number, so no read is sent.
            if (section.SubSections.Length == 0)
                return;

            // One read per keypad, numbered from 1 to maxKeypads inclusive.
            for (var i = 1; i <= Itv2ServerComponent.maxKeypads; i++)
            {
                // A new Section is built so the entry in _sectionReadValue keeps its own
                // subsections. The first subsection is replaced by the keypad number and the rest
                // are copied. With {0, 5} and maxKeypads 3, the reads use {1, 5}, {2, 5} and {3,
                // 5}.
                var newSection = new Section
                {
                    FromSection = section.FromSection,
                    ToSection = section.ToSection,
                    SubSectionDepth = section.SubSectionDepth,
                    Type = section.Type,
                };

                newSection.SubSections = new int[section.SubSections.Length];
                newSection.SubSections[0] = i;

                for (var j = 1; j < section.SubSections.Length; j++)
                {
                    newSection.SubSections[j] = section.SubSections[j];
                }
                PrepareSendFirmwareInformation(newSection);
            }
        }

        internal void SendOutputAssignment(Section section)
        {
            // One group of reads per section number from FromSection to ToSection; a section
            // without exactly two subsections (start and end) sends nothing.
            for (int fromSection = section.FromSection; fromSection <= section.ToSection; fromSection++)
            {
                if (section.SubSections is not null && section.SubSections.Length == 2)
                {
                    var dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "OUTPUTASSIGNMENT"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    var subsection = new[] { section.SubSections[0] };
                    dictionary.Add("SubSection", subsection);
                    // The range is read in four chunks of Count / 4 entries, using integer
                    // division. With {1, 64}, Count is 64 and the chunks start at 1, 17, 33 and 49
                    // with 16 entries each. With Count 10, each chunk has 2 entries and the last 2
                    // entries are not requested.
                    var Count = (section.SubSections[1] - section.SubSections[0]) + 1;
                    dictionary.Add("Count", Count / 4);

                    _controller.SendItv2Command("OUTPUTASSIGNMENT", dictionary);

                    // A new dictionary is needed for each read because Dictionary.Add throws when
                    // SubSection or Count is already present.
                    dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "OUTPUTASSIGNMENT"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    // The later chunk starts are offsets from 1, not from SubSections[0]: Count /
                    // 4 + 1, 2 * (Count / 4) + 1 and 3 * (Count / 4) + 1.
                    subsection = new[] { (Count / 4) + 1 };
                    dictionary.Add("SubSection", subsection);
                    dictionary.Add("Count", Count / 4);

                    _controller.SendItv2Command("OUTPUTASSIGNMENT", dictionary);

                    dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "OUTPUTASSIGNMENT"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    subsection = new[] { (2 * (Count / 4)) + 1 };
                    dictionary.Add("SubSection", subsection);
                    dictionary.Add("Count", Count / 4);

                    _controller.SendItv2Command("OUTPUTASSIGNMENT", dictionary);

                    dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "OUTPUTASSIGNMENT"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    subsection = new[] { (3 * (Count / 4)) + 1 };
                    dictionary.Add("SubSection", subsection);
                    dictionary.Add("Count", Count / 4);

                    _controller.SendItv2Command("OUTPUTASSIGNMENT", dictionary);
                }
            }
        }

        private void SendOutputAttribute(Section section)
        {
            for (int fromSection = section.FromSection; fromSection <= section.ToSection; fromSection++)
            {
                if (section.SubSections is not null && section.SubSections.Length == 2)
                {
                    // Sends one single-entry read per subsection in the inclusive range, for every
                    // section number; {1, 4} gives four reads with subsections 1 to 4.
                    for (int subSection = section.SubSections[0]; subSection <= section.SubSections[1]; subSection++)
                    {
                        var dictionary = new Dictionary<string, object>
                        {
                           {"CommandType", "OUTPUTATTRIBUTE"},
                           {"SectionNumber", fromSection},
                           {"Partition", 1}
                        };

                        _controller.EnqueueReceiveResponseForSectionRead();
                        var Subsection = new[] { subSection };
                        dictionary.Add("SubSection", Subsection);
                        var Count = 1;
                        dictionary.Add("Count", Count);

                        _controller.SendItv2Command("OUTPUTATTRIBUTE", dictionary);
                    }
                }
            }
        }

        private void SendOutputType(Section section)
        {
            for (int fromSection = section.FromSection; fromSection <= section.ToSection; fromSection++)
            {
                if (section.SubSections is not null && section.SubSections.Length == 2)
                {
                    var dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "OUTPUTTYPE"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    var subsection = new[] { section.SubSections[0] };
                    dictionary.Add("SubSection", subsection);
                    // Reads the range in two halves of Count / 2 entries. {1, 32} gives reads
                    // starting at 1 and 17 with 16 entries each, and an odd count leaves the last
                    // entry unread.
                    var Count = (section.SubSections[1] - section.SubSections[0]) + 1;
                    dictionary.Add("Count", Count / 2);

                    _controller.SendItv2Command("OUTPUTTYPE", dictionary);

                    dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "OUTPUTTYPE"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    // The second half starts at Count / 2 + 1, counted from 1 rather than from
                    // SubSections[0].
                    subsection = new[] { (Count / 2) + 1 };
                    dictionary.Add("SubSection", subsection);
                    dictionary.Add("Count", Count / 2);

                    _controller.SendItv2Command("OUTPUTTYPE", dictionary);
                }
            }
        }

        /// <summary>
        /// This function sends message for zone assignment
        /// </summary>
        /// <param name="section"></param>
        internal void SendZoneAssignment(Section section)
        {
            // Reloads the panel on each call. For the ITV2 protocol the bounds are overwritten to
            // section 232 and subsection 32. The write goes into the shared subsection array,
            // needs at least two entries, and happens before the null and length check below.
            _panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
            if (_panel is not null and { ProtocolType: ITV2CommunicationObjects.ProtocolTypeEnum.ITV2 })
            {
                section.ToSection = 232;
                section.SubSections[1] = 32;
            }

            // Runs from FromSection to ToSection inclusive, one read each, using ToSection after
            // any overwrite above.
            for (int fromSection = section.FromSection; fromSection <= section.ToSection; fromSection++)
            {
                // Registered and sent for every section number, even without two subsections; such
                // a read carries no SubSection or Count.
                _controller.EnqueueReceiveResponseForSectionRead();

                var dictionary = new Dictionary<string, object>
                {
                   {"CommandType", "ZONEASSIGNMENTS"},
                   {"SectionNumber", fromSection},
                   {"Partition", 1}
                };

                if (section.SubSections is not null && section.SubSections.Length == 2)
                {
                    var subsection = new[] { section.SubSections[0] };
                    dictionary.Add("SubSection", subsection);
                    // The whole range goes in one read: {1, 32} gives Count 32.
                    var count = (section.SubSections[1] - section.SubSections[0]) + 1;
                    dictionary.Add("Count", count);
                }

                _controller.SendItv2Command("ZONEASSIGNMENTS", dictionary);
            }
        }

        private void SendZoneDefinition(Section section)
        {
            // For the ITV2 protocol the end subsection becomes 248 in the shared array. This runs
            // before the null and length check, so such a section needs at least two subsections.
            _panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
            if (_panel is not null and { ProtocolType: ITV2CommunicationObjects.ProtocolTypeEnum.ITV2 })
                section.SubSections[1] = 248;

            for (int fromSection = section.FromSection; fromSection <= section.ToSection; fromSection++)
            {
                if (section.SubSections is not null && section.SubSections.Length == 2)
                {
                    var dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "ZONEDEFINITION"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    var subsection = new[] { section.SubSections[0] };
                    dictionary.Add("SubSection", subsection);
                    // Split into two reads of Count / 2 entries: with {1, 248}, Count is 248 and
                    // the reads start at 1 and 125 with 124 entries each.
                    var Count = (section.SubSections[1] - section.SubSections[0]) + 1;
                    dictionary.Add("Count", Count / 2);

                    _controller.SendItv2Command("ZONEDEFINITION", dictionary);

                    dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "ZONEDEFINITION"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    subsection = new[] { (Count / 2) + 1 };
                    dictionary.Add("SubSection", subsection);
                    dictionary.Add("Count", Count / 2);

                    _controller.SendItv2Command("ZONEDEFINITION", dictionary);
                }
            }
        }

        internal void SendSystemTimer(Section section)
        {
            // Only an ITV2 panel with MaxZones 248 has its end subsection overwritten to 32, in
            // the shared array and before the length check.
            _panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
            if (_panel is not null and { ProtocolType: ITV2CommunicationObjects.ProtocolTypeEnum.ITV2, MaxZones: 248 })
                section.SubSections[1] = 32;

            if (section.SubSections is not null && section.SubSections.Length == 2)
            {
                // One read per subsection, each for FromSection only with a fixed Count of 3;
                // unlike the other reads, no Partition is sent.
                for (int subSection = section.SubSections[0]; subSection <= section.SubSections[1]; subSection++)
                {
                    _controller.EnqueueReceiveResponseForSectionRead();
                    var dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "SYSTEMTIMER"},
                       {"SectionNumber", section.FromSection},
                       {"Count", 3}
                    };
                    var Subsection = new[] { subSection };
                    dictionary.Add("SubSection", Subsection);

                    _controller.SendItv2Command("SYSTEMTIMER", dictionary);
                }
            }
        }

        private void SendVirtualZoneInfo(Section section)
        {
            // One read per section number covering the whole subsection range; {1, 8} gives Count
            // 8.
            for (int fromSection = section.FromSection; fromSection <= section.ToSection; fromSection++)
            {
                if (section.SubSections is not null && section.SubSections.Length == 2)
                {
                    var dictionary = new Dictionary<string, object>
                    {
                       {"CommandType", "VIRTUALZONEDEFINITION"},
                       {"SectionNumber", fromSection},
                       {"Partition", 1}
                    };

                    _controller.EnqueueReceiveResponseForSectionRead();
                    var subsection = new[] { section.SubSections[0] };
                    dictionary.Add("SubSection", subsection);
                    var Count = (section.SubSections[1] - section.SubSections[0]) + 1;
                    dictionary.Add("Count", Count);

                    _controller.SendItv2Command("VIRTUALZONEDEFINITION", dictionary);
                }
            }
        }

        /// <summary>
        /// This function sends all the reads for the user data
        /// </summary>
        private void SendUserReads()
        {
            // Reloads the panel for its user AccessCode; if no panel matches PanelObjectId,
            // reading AccessCode throws.
            _panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider
                                                         .Panel
                                                         .FindPanelByObjectId(_controller.PanelObjectId);

            // Opens a read-only user programming session on partition 1. The enum values go in as
            // enums here, whereas Start casts them to int.
            var dictionary = new Dictionary<string, object>
            {
                {"Partition", 1},
                {"ProgrammingType", ProgrammingTypeEnum.UserFunctionProgramming},
                {"ProgrammingAccessCode", _panel.AccessCode},
                {"ReadWriteAccess", ReadWriteAccessEnum.ReadOnlyMode}
            };

            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ACK);
            _controller.SendItv2Command("ENTERCONFIG", dictionary);

            // Each late-to-open read registers its own reply type followed by an ACK. The same
            // dictionary, still holding the session keys, is passed to both commands and to
            // EXITCONFIG.
            _controller.EnqueueReceiveResponse(new List<Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.LATETOOPENRESPONSE, Itv2ProtocolCommonDefinition.ACK });
            var cmd = Itv2Commands.Itv2Commands.LATETOOPENCONTROLCOMMAND.ToString();
            _controller.SendItv2Command(cmd, dictionary);

            _controller.EnqueueReceiveResponse(new List<Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.LATETOOPENTIMERENDS, Itv2ProtocolCommonDefinition.ACK });
            cmd = Itv2Commands.Itv2Commands.LATETOOPENTIME.ToString();
            _controller.SendItv2Command(cmd, dictionary);

            // Closes the user session; only an ACK is expected.
            _controller.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ACK);
            _controller.SendItv2Command("EXITCONFIG", dictionary);
        }

        #endregion
    }
}
