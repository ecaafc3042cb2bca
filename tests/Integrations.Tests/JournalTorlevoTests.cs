/*
 * Exercises the journal helpers end to end. Each test persists uniquely named objects, then sends
 * JournalHelper requests either through a component's JournalMessage or through component methods
 * that build the requests themselves. It then reads the static JournalTransport.Sent record and
 * ErrorLogger.Entries to check the chosen format class, message id, rendered text, tagged items,
 * timestamps and the NotificationType each persist option yields. Three small component subclasses
 * supply a base, an elevator and an intrusion component. Sent is shared across tests, so lookups
 * match on both the message type and a unique object name, which keeps other tests' entries out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Elevator.OTISVictorJournalMessageTypes;
using BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes;
using BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// A concrete base component whose only job is to expose the inherited JournalMessage.
    /// CreateServerComponent returns the instance itself, so the journaling runs on the object the
    /// test created. The name properties are fixed strings that no assertion reads.
    /// </summary>
    public class TorlevoJournalComponent : BaseServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "TorlevoJournal"; } }
        public override string InstallerDisplayName { get { return "TorlevoJournal"; } }
        public override string InstallerDescription { get { return "TorlevoJournal"; } }
        public override string InstallerServiceName { get { return "TorlevoJournal"; } }
    }

    /// <summary>A cardholder entering a PIN at an elevator.</summary>
    public class TorlevoJournalPinUser : DataServiceObject { }

    /// <summary>
    /// An elevator component used for its ready-made journaling methods, such as
    /// PinCodeMessageRejectedSchedule and ElevatorOnline, and for its JournalMessage. Like the base
    /// component, it returns itself as its server component.
    /// </summary>
    public class TorlevoJournalElevatorComponent : ElevatorServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "TorlevoJournalElevator"; } }
        public override string InstallerDisplayName { get { return "TorlevoJournalElevator"; } }
        public override string InstallerDescription { get { return "TorlevoJournalElevator"; } }
        public override string InstallerServiceName { get { return "TorlevoJournalElevator"; } }
    }

    /// <summary>
    /// An intrusion component whose JournalHelper property gives the Activity methods the last
    /// intrusion test calls.
    /// </summary>
    public class TorlevoJournalIntrusionComponent : IntrusionServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "TorlevoJournalIntrusion"; } }
        public override string InstallerDisplayName { get { return "TorlevoJournalIntrusion"; } }
        public override string InstallerDescription { get { return "TorlevoJournalIntrusion"; } }
        public override string InstallerServiceName { get { return "TorlevoJournalIntrusion"; } }
    }

    /// <summary>
    /// The TORLEVO (Victor) journal helpers: a helper filled as the drivers fill it goes through 079/027
    /// to the helper registered for its message type, which builds the format of its message type and
    /// sends it through JournalTransport.
    /// </summary>
    public class JournalTorlevoTests
    {
        /// <summary>
        /// Persists the object through the shared client connection before it is used in a message.
        /// It returns the same instance, so a test can create and save it in one expression.
        /// </summary>
        private static T Save<T>(T dso) where T : DataServiceObject
        {
            ClientServerConnection.Instance.PersistObject(dso);
            return dso;
        }

        /// <summary>
        /// Appends the first 8 hex digits of a GUID in "N" format (32 digits, no hyphens), for
        /// example "zone-" plus 8 hex digits. This keeps names distinct across runs and tests,
        /// which SentFor relies on to isolate each test's messages.
        /// </summary>
        private static string Unique(string name) { return name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>Messages of the log type sent about the named object.</summary>
        private static JournalTransport[] SentFor(Type logType, string primaryName)
        {
            // Filters by LogType first and then by any non-null message object whose Name equals
            // the given name. Where keeps send order, so indexes such as sent[0] and sent[1]
            // follow the order of the JournalMessage calls. A message with no objects never
            // matches, which is why the initializing message in the Veldadex test is looked up
            // another way.
            return JournalTransport.Sent.Where(t => t.LogType == logType
                && ((CoreMessageFormatBase)t.MessageFormat).MessageObjects.Any(o => o != null && o.Name == primaryName)).ToArray();
        }

        /// <summary>
        /// Every format asserted here is treated as a CoreMessageFormatBase, which gives access to
        /// MessageId, TaggedItems and MessageObjects.
        /// </summary>
        private static CoreMessageFormatBase Format(JournalTransport t) { return (CoreMessageFormatBase)t.MessageFormat; }

        /// <summary>
        /// Builds a helper the way the drivers fill one. The primary object goes first in
        /// MessageObjects and any extra objects follow in argument order, so MessageObjects[1] is
        /// the first extra object. MsgPersistOption defaults to None and is separate from any
        /// "PersistOption" entry in the parameter dictionary.
        /// </summary>
        private static JournalHelper Helper(string type, string format, DataServiceObject dso, Dictionary<string, object> parameters, PersistMessage persist = PersistMessage.None, params DataServiceObject[] more)
        {
            var objects = new List<INotifier> { dso };
            objects.AddRange(more);
            return new JournalHelper { MessageTypeProperty = type, MessageFormatProperty = format, MsgPersistOption = persist, DSO = dso, MessageObjects = objects, MsgFormatParameterDictionary = parameters };
        }

        /// <summary>
        /// Sends three Galaxy messages but expects only two to be journaled.
        /// </summary>
        [Fact]
        public void Galaxy_helper_journals_a_partition_armed_on_a_panel_and_drops_hidden_events()
        {
            // JournalMessage is called on a plain component, so message-type routing does not
            // depend on a specialised component class.
            var component = new TorlevoJournalComponent();
            var partition = Save(new IntrusionGroup { Name = Unique("partition") });
            var panel = Save(new IntrusionPanel { Name = "Galaxy panel" });
            var zone = Save(new IntrusionZone { Name = Unique("zone") });
            // A fixed UTC time, so the test can compare MessageUTC exactly.
            var time = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);

            // The helper's MsgPersistOption is Persist, but the parameters carry PersistOption
            // Alarm, and the assertions expect PersistentAlarm. The panel is passed as an extra
            // object after the partition.
            component.JournalMessage(Helper("JournalGalaxyMessage", "JournalGalaxyMessageFormatString9001", partition, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", partition.Name }, { "SecondaryDsoObjectName", panel.Name }, { "NewStateChange", "Armed" }, { "MessageTime", time }, { "PersistOption", PersistMessage.Alarm } },
                PersistMessage.Persist, panel));
            // Without a persist option the entry is non-persistent; Hide drops it.
            component.JournalMessage(Helper("JournalGalaxyMessage", "JournalGalaxyMessageFormatString9004", zone, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", zone.Name }, { "ObjectType", "Zone" }, { "Message", "open" }, { "MessageTime", time } }));
            // Same zone and format as the previous call. If this message were sent, the
            // Assert.Single on the zone name would fail.
            component.JournalMessage(Helper("JournalGalaxyMessage", "JournalGalaxyMessageFormatString9004", zone, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", zone.Name }, { "ObjectType", "Zone" }, { "Message", "hidden" }, { "MessageTime", time }, { "PersistOption", PersistMessage.Hide } }));

            // The partition's name is unique, so exactly one entry can match. The format class
            // name says 9001, and the MessageId is checked separately against 9001.
            var armed = Assert.Single(SentFor(typeof(JournalGalaxyMessage), partition.Name));
            Assert.IsType<JournalGalaxyMessageFormatString9001>(armed.MessageFormat);
            Assert.Equal(9001, Format(armed).MessageId);
            Assert.Equal("Partition '" + partition.Name + "' is Armed on Panel 'Galaxy panel'", armed.Text);
            // TaggedItems keeps the raw parameter value under its key, as well as its place in the
            // rendered text.
            Assert.Equal("Armed", Format(armed).TaggedItems["NewStateChange"]);
            Assert.Equal(NotificationType.PersistentAlarm, armed.PersistOption);
            Assert.Equal(time, armed.MessageUTC);
            var open = Assert.Single(SentFor(typeof(JournalGalaxyMessage), zone.Name));
            Assert.Equal("Zone '" + zone.Name + "' is open.", open.Text);
            Assert.Equal(NotificationType.NonPersistent, open.PersistOption);
        }

        /// <summary>
        /// Of the three messages, the NOPersist one must be dropped, which leaves two.
        /// </summary>
        [Fact]
        public void ITV2_helper_journals_a_zone_alarm_and_a_missed_command_and_honours_NOPersist()
        {
            var component = new TorlevoJournalComponent();
            var panel = Save(new IntrusionPanel { Name = Unique("itv2-panel") });
            // Local time is used here, and MessageDateTime is later compared with this exact
            // value. The first call also passes a separate "MessageUtc" entry.
            var time = DateTime.Now;

            // As 144 journals an alarm with its zone number (format 1009) and a command without response (1011).
            component.JournalMessage(Helper("JournalITV2Message", "JournalITV2MessageFormatString1009", panel, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", panel.Name }, { "PrimaryObject", panel }, { "NewStateChange", ZoneAlarmStatus.Alarm }, { "Number", 5 }, { "MessageTime", time }, { "MessageUtc", time.ToUniversalTime() }, { "PersistOption", PersistMessage.Persist } },
                PersistMessage.Write));
            // Format 1011 takes the command name from "ITV2CommandName", and MsgPersistOption is
            // left at None. The parameter PersistOption Write is expected to become
            // LanneDexEventMessage.
            component.JournalMessage(Helper("JournalITV2Message", "JournalITV2MessageFormatString1011", panel, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", panel.Name }, { "ITV2CommandName", "ArmPartition" }, { "MessageTime", time }, { "PersistOption", PersistMessage.Write } }));
            // An AlarmRestore for the same panel and zone number. Because it is dropped,
            // sent.Length stays 2 and sent[1] is the 1011 message, not this one.
            component.JournalMessage(Helper("JournalITV2Message", "JournalITV2MessageFormatString1009", panel, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", panel.Name }, { "NewStateChange", ZoneAlarmStatus.AlarmRestore }, { "Number", 5 }, { "MessageTime", time }, { "PersistOption", PersistMessage.NOPersist } }));

            var sent = SentFor(typeof(JournalITV2Message), panel.Name);
            Assert.Equal(2, sent.Length);
            Assert.IsType<JournalITV2MessageFormatString1009>(sent[0].MessageFormat);
            Assert.Equal("Alarm 5 on Panel '" + panel.Name + "'", sent[0].Text);
            // For format 1009, a PersistOption parameter of Persist is expected to yield
            // Persistentmessage.
            Assert.Equal(NotificationType.Persistentmessage, sent[0].PersistOption);
            Assert.Equal(time, sent[0].MessageDateTime);
            Assert.IsType<JournalITV2MessageFormatString1011>(sent[1].MessageFormat);
            Assert.Equal("System did not receive response for command 'ArmPartition' on Panel '" + panel.Name + "'", sent[1].Text);
            Assert.Equal(NotificationType.LanneDexEventMessage, sent[1].PersistOption);
        }

        /// <summary>
        /// Checks the order of the placeholders in format 1012: the panel name comes first and the
        /// user text second.
        /// </summary>
        [Fact]
        public void ITV2_helper_journals_a_rejected_access_code_assignment_with_panel_then_user()
        {
            var component = new TorlevoJournalComponent();
            var panel = Save(new IntrusionPanel { Name = Unique("itv2-panel") });

            // As 144's JournalAccessCodeOperationFailed fills it (format 1012): the panel's name and the user text.
            component.JournalMessage(Helper("JournalITV2Message", "JournalITV2MessageFormatString1012", panel, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", panel.Name }, { "ITV2CommandName", "User 7" }, { "MessageTime", DateTime.Now }, { "PersistOption", PersistMessage.Write } }));

            var sent = Assert.Single(SentFor(typeof(JournalITV2Message), panel.Name));
            Assert.IsType<JournalITV2MessageFormatString1012>(sent.MessageFormat);
            Assert.Equal("Invalid access code assignment restricted on Panel '" + panel.Name + "' for user 'User 7'", sent.Text);
        }

        /// <summary>
        /// Journals through the elevator component's own methods, which build their helpers
        /// internally, and then sends one helper whose format name does not exist.
        /// </summary>
        [Fact]
        public void Elevator_helper_journals_pin_rejected_for_schedule_and_elevator_online_from_the_elevator_component()
        {
            var component = new TorlevoJournalElevatorComponent();
            // A PinUser is a plain DataServiceObject, and its unique name is how the rejected
            // message is found afterwards.
            var user = Save(new TorlevoJournalPinUser { Name = Unique("pin-user") });
            var elevator = Save(new Elevator { Name = Unique("car") });

            // The user is the primary object, so the rejected message is found by the user's name.
            // ElevatorOnline has only the elevator, so its message is found by the elevator's
            // name.
            component.PinCodeMessageRejectedSchedule(user, elevator);
            component.ElevatorOnline(elevator);
            // MessageTime is given as an invariant-culture string rather than a DateTime, and the
            // format name matches no format class.
            component.JournalMessage(Helper("JournalElevatorMessageType", "JournalElevatorMessageFormatString_NoSuchFormat", user, new Dictionary<string, object>
                { { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) } }, PersistMessage.Log));

            var rejected = Assert.Single(SentFor(typeof(JournalElevatorMessage), user.Name));
            Assert.IsType<JournalElevatorMessageFormatString1015>(rejected.MessageFormat);
            // The format class is ...1015, yet the expected MessageId is 10008, so the id is not
            // taken from the class name.
            Assert.Equal(10008, Format(rejected).MessageId);
            Assert.Equal("'" + user.Name + "' is rejected at " + elevator.Name + " as no active clearance found for the user.", rejected.Text);
            // PinCodeMessageRejectedSchedule sets its own persist option, which the test expects
            // to come out as DatabaseAndLog.
            Assert.Equal(NotificationType.DatabaseAndLog, rejected.PersistOption);
            var online = Assert.Single(SentFor(typeof(JournalElevatorMessage), elevator.Name));
            Assert.Equal("'" + elevator.Name + "' is Online", online.Text);
            // An unknown format is logged as a warning and nothing is sent.
            Assert.Contains(ErrorLogger.Entries, e => e.Value == "JournalElevatorMessageFormatString_NoSuchFormat");
        }

        /// <summary>
        /// Sends three Veldadex messages: one with the server as primary object, one with no object
        /// at all, and one whose persist option means it is still sent but with
        /// NotificationType.None.
        /// </summary>
        [Fact]
        public void Veldadex_helper_journals_server_state_and_initializing_and_maps_its_persist_options()
        {
            var component = new TorlevoJournalComponent();
            var server = Save(new IntrusionPanel { Name = Unique("eli-server") });
            // MessageTime is sent as an invariant string. Invariant ToString drops fractional
            // seconds, so the assertion later parses this string back rather than comparing with
            // DateTime.Now.
            string now = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            // Snapshot of the count before sending. The format 20 message carries no objects, so
            // SentFor cannot find it, and Skip(before) limits the search to messages sent after
            // this point.
            int before = JournalTransport.Sent.Length;

            // As 063 journals an ELI server coming online, and its start (no object, format 20).
            component.JournalMessage(Helper("JournalVeldadexMessage", "JournalVeldadexMessageFormatString1", server, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", server.Name }, { "PrimaryObject", server }, { "State", CommunicationStateEnum.Online }, { "MessageTime", now } },
                PersistMessage.MessagePersist));
            // Built directly instead of through Helper, because Helper always puts its dso into
            // MessageObjects. Here DSO and MessageObjects are left unset.
            component.JournalMessage(new JournalHelper { MessageTypeProperty = "JournalVeldadexMessage", MessageFormatProperty = "JournalVeldadexMessageFormatString20",
                MsgPersistOption = PersistMessage.Both, MsgFormatParameterDictionary = new Dictionary<string, object> { { "MessageTime", now } } });
            // The parameter key is "DopName", but the tagged item is read back under "DOPID".
            // DoNotPersistMessage is expected to still send the message, with
            // NotificationType.None.
            component.JournalMessage(Helper("JournalVeldadexMessage", "JournalVeldadexMessageFormatString5", server, new Dictionary<string, object>
                { { "PrimaryDsoObjectName", server.Name }, { "DopName", "DOP 7" }, { "MessageTime", now } }, PersistMessage.DoNotPersistMessage));

            var sent = SentFor(typeof(JournalVeldadexMessage), server.Name);
            Assert.Equal(2, sent.Length);
            Assert.Equal("'" + server.Name + "' Destination Dispatch(ELI) Server A is Online", sent[0].Text);
            Assert.Equal(CommunicationStateEnum.Online, Format(sent[0]).TaggedItems["State"]);
            // With no PersistOption parameter, the helper's MessagePersist is expected to become
            // NotificationType.Journal.
            Assert.Equal(NotificationType.Journal, sent[0].PersistOption);
            // Convert.ToDateTime with the invariant culture reverses the ToString above, so both
            // sides have whole-second precision.
            Assert.Equal(Convert.ToDateTime(now, CultureInfo.InvariantCulture), sent[0].MessageDateTime);
            Assert.Equal("DOP 7", Format(sent[1]).TaggedItems["DOPID"]);
            Assert.Equal(NotificationType.None, sent[1].PersistOption);
            // Assert.Single with a predicate also fails if a second format 20 message was sent
            // since the snapshot.
            var initializing = Assert.Single(JournalTransport.Sent.Skip(before), t => t.MessageFormat is JournalVeldadexMessageFormatString20);
            Assert.Equal("VELDADEX Server Component Initializing.", initializing.Text);
            Assert.Equal(~NotificationType.None, initializing.PersistOption);
        }

        /// <summary>
        /// Uses the intrusion component's JournalHelper methods. Two partition states and one panel
        /// sync should appear, and one state call is suppressed. The test then checks that a helper
        /// with no MessageTime sends nothing.
        /// </summary>
        [Fact]
        public void Intrusion_helper_journals_partition_state_and_panel_sync_from_the_intrusion_component_and_honours_DoNotAddToJournal()
        {
            var journal = new TorlevoJournalIntrusionComponent().JournalHelper;
            var partition = Save(new IntrusionGroup { Name = Unique("partition") });
            var panel = Save(new IntrusionPanel { Name = Unique("panel") });

            // The partition is the primary object and the panel the secondary, so
            // MessageObjects[1] should be the panel.
            journal.JournalPartitionReadyStateActivity(partition, panel, PartitionReadyStateEnum.Ready, PersistMessage.PersistMessage);
            // No persist argument is given, so the method's default applies, and the test expects
            // LogItemArrived for it.
            journal.JournalPartitionReadyStateActivity(partition, panel, PartitionReadyStateEnum.NotReady);
            // DoNotAddToJournal drops this third call, so only two partition messages are found.
            journal.JournalPartitionReadyStateActivity(partition, panel, PartitionReadyStateEnum.Ready, PersistMessage.DoNotAddToJournal);
            // The sync message names only the panel, so it is looked up by the panel's name and
            // filtered to format 1015.
            journal.JournalSynchronizationToPanelStatusActivity(panel);

            var sent = SentFor(typeof(JournalIntrusionMessage), partition.Name);
            Assert.Equal(2, sent.Length);
            Assert.IsType<JournalIntrusionMessageFormatString1002>(sent[0].MessageFormat);
            Assert.Equal("Partition '" + partition.Name + "' is Ready on Panel '" + panel.Name + "'", sent[0].Text);
            Assert.Equal(panel.Name, Format(sent[0]).MessageObjects[1].Name);
            Assert.Equal(NotificationType.PersistJournalMessage, sent[0].PersistOption);
            Assert.Equal("Partition '" + partition.Name + "' is NotReady on Panel '" + panel.Name + "'", sent[1].Text);
            Assert.Equal(NotificationType.LogItemArrived, sent[1].PersistOption);
            var sync = Assert.Single(SentFor(typeof(JournalIntrusionMessage), panel.Name), t => t.MessageFormat is JournalIntrusionMessageFormatString1015);
            // The assertion pins a double space where the first placeholder renders empty.
            Assert.Equal("Synchronizing to panel  on Panel '" + panel.Name + "'", sync.Text);

            // A helper without its MessageTime sends nothing, and the failure is logged.
            new TorlevoJournalComponent().JournalMessage(Helper("JournalIntrusionMessage", "JournalIntrusionMessageFormatString1015", panel,
                new Dictionary<string, object> { { "PrimaryDsoObjectName", panel.Name }, { "PrimaryObject", panel } }));
            // Still a single 1015 message for this panel, which shows the failed helper added
            // nothing to Sent.
            Assert.Single(SentFor(typeof(JournalIntrusionMessage), panel.Name), t => t.MessageFormat is JournalIntrusionMessageFormatString1015);
            // The failure is logged under the intrusion helper's method key, and the logged value
            // contains the exception type name.
            Assert.Contains(ErrorLogger.Entries, e => e.Key == "BRAVEBEX.Enterprise.Common.VictorIntrusionJournalHelper.IntrusionMessage" && e.Value.Contains("KeyNotFoundException"));
        }

        /// <summary>
        /// Sends a landing selection and a failed selection using the message type, format names
        /// and parameter keys the elevator driver uses. Some keys differ in shape from the other
        /// helpers': "Object" takes the place of PrimaryDsoObjectName, and "stateCode" is
        /// lowercase.
        /// </summary>
        [Fact]
        public void OTIS_helper_journals_landing_selected_and_failed_as_the_OTIS_driver_sends_them()
        {
            var component = new TorlevoJournalComponent();
            var reader = Save(new IntrusionZone { Name = Unique("lobby-reader") });
            string now = DateTime.Now.ToString(CultureInfo.InvariantCulture);

            // The message type and keys 117's ElevatorDriver uses.
            component.JournalMessage(Helper("JournalOTISElevatorMessageType", "JournalOTISElevatorMessageFormatString", reader, new Dictionary<string, object>
                { { "Object", reader.Name }, { "Bank", 2 }, { "Car", "B" }, { "PrimaryObject", reader }, { "MessageTime", now }, { "Destination", 14 }, { "DestinationSide", "Front" }, { "stateCode", "Admit" } },
                PersistMessage.PersistMessage));
            // The failed selection reports DirectionDesignation as its reason code, so 3 appears
            // in the text as "Reason Code 3". It carries no Bank or Car.
            component.JournalMessage(Helper("JournalOTISElevatorMessageType", "JournalOTISElevatorMessageFormatLandingSelectionFailedString", reader, new Dictionary<string, object>
                { { "Object", reader.Name }, { "PrimaryObject", reader }, { "MessageTime", now }, { "Destination", 14 }, { "DestinationSide", "Front" }, { "DirectionDesignation", 3 }, { "stateCode", "Reject" } },
                PersistMessage.DontPersist));

            var sent = SentFor(typeof(JournalOTISElevatorMessage), reader.Name);
            Assert.Equal(2, sent.Length);
            // The landing-selected format's MessageId is expected to be 888.
            Assert.Equal(888, Format(sent[0]).MessageId);
            Assert.Equal("'" + reader.Name + "' selected landing 14 Front and assigned Bank/Group 2, Car B", sent[0].Text);
            // PersistMessage.PersistMessage becomes JournalMessage here, and DontPersist on the
            // second helper becomes None. The message is still sent.
            Assert.Equal(NotificationType.JournalMessage, sent[0].PersistOption);
            Assert.Equal("'" + reader.Name + "' failed to selecte landing 14 Front with Reason Code 3", sent[1].Text);
            Assert.Equal(NotificationType.None, sent[1].PersistOption);
        }
    }
}
