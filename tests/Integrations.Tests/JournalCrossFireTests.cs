/*
 * Runs the journal path end to end by feeding JournalHelper objects, or the server components' own
 * journaling calls, into concrete server components. Each test then reads back the Journaling
 * entries collected in the static Journaling.Sent list. The three component subclasses exist only
 * so that the abstract server components can be created. Every test filters Sent by log type and
 * primary object name, because the list is shared by all tests and is never cleared; unique object
 * names keep each test's entries apart. The assertions pin the message ids, the formatted text,
 * the entry class and how each PersistMessage value maps to a JournalLogProcessControlEnum value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Client.CCUREElevatorJournalMessageType;
using BRAVEBEX.Enterprise.Client.CCureIntrusionResourceObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType;
using BRAVEBEX.Enterprise.Elevator.OTISCCUREJournalMessageTypes;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using BRAVEBEX.Intrusion.Client.ITV2CCureResourceObjects;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Intrusion.Galaxy.Client.CCureResourceObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// A minimal concrete BaseServerComponent whose CreateServerComponent returns the same
    /// instance, and whose service and installer names are all one constant. The tests use it as a
    /// plain receiver for JournalMessage calls.
    /// </summary>
    public class CrossFireJournalComponent : BaseServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "CrossFireJournal"; } }
        public override string InstallerDisplayName { get { return "CrossFireJournal"; } }
        public override string InstallerDescription { get { return "CrossFireJournal"; } }
        public override string InstallerServiceName { get { return "CrossFireJournal"; } }
    }

    /// <summary>
    /// The same minimal subclass over ElevatorServerComponent, so that its elevator journaling
    /// calls (ElevatorOnline, LandingSelection, PinCodeMessage) can be called directly by the
    /// elevator test.
    /// </summary>
    public class CrossFireJournalElevatorComponent : ElevatorServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "CrossFireJournalElevator"; } }
        public override string InstallerDisplayName { get { return "CrossFireJournalElevator"; } }
        public override string InstallerDescription { get { return "CrossFireJournalElevator"; } }
        public override string InstallerServiceName { get { return "CrossFireJournalElevator"; } }
    }

    /// <summary>
    /// The same minimal subclass over IntrusionServerComponent; its JournalHelper property gives
    /// the intrusion test the partition and panel journaling methods.
    /// </summary>
    public class CrossFireJournalIntrusionComponent : IntrusionServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "CrossFireJournalIntrusion"; } }
        public override string InstallerDisplayName { get { return "CrossFireJournalIntrusion"; } }
        public override string InstallerDescription { get { return "CrossFireJournalIntrusion"; } }
        public override string InstallerServiceName { get { return "CrossFireJournalIntrusion"; } }
    }

    /// <summary>A cardholder (personnel) named in elevator journal entries.</summary>
    public class CrossFireJournalPerson : DataServiceObject { }

    /// <summary>A Jalvaro elevator zone: known by its ZoneName.</summary>
    public class CrossFireJournalZone : DataServiceObject { }

    /// <summary>
    /// The CrossFire (CCURE) journal helpers: a JournalHelper filled as the drivers fill it goes
    /// through 079/027 to the helper registered for its message type, which sends a Journaling /
    /// Journaling4 entry of its message-type part's log type; the entry's text is what the journal
    /// shows (format of that MessageId, filled by tag).
    /// </summary>
    public class JournalCrossFireTests
    {
        /// <summary>
        /// One static instance serves every test that only needs JournalMessage. It holds no
        /// per-test state that the assertions depend on; the recorded entries live in
        /// Journaling.Sent.
        /// </summary>
        private static readonly CrossFireJournalComponent Component = new CrossFireJournalComponent();

        /// <summary>
        /// Appends a hyphen and the first 8 of the 32 hex digits of a new GUID ("N" format has no
        /// hyphens), so each run's object names are distinct and Sent lookups cannot pick up
        /// entries from other tests.
        /// </summary>
        private static string Unique(string name) { return name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Keeps the order in which entries were sent, so index 0 is the earliest matching entry.
        /// An empty array means nothing was sent for that type and name.
        /// </summary>
        private static Journaling[] Sent(Type logType, string primaryName)
        {
            return Journaling.Sent.Where(j => j.LogType == logType && j.PrimaryObjectName == primaryName).ToArray();
        }

        /// <summary>
        /// A tag may occur more than once in MessageItems; LastOrDefault returns the value of the
        /// last occurrence, or null when the tag is absent.
        /// </summary>
        private static object Item(Journaling entry, string tag)
        {
            return entry.MessageItems.Where(i => i.Key == tag).Select(i => i.Value).LastOrDefault();
        }

        /// <summary>
        /// Builds a JournalHelper the way the drivers fill one: message type, format key, persist
        /// choice, the primary object, and the parameters the format's tags are filled from. The
        /// persist choice defaults to PersistMessage.None.
        /// </summary>
        private static JournalHelper Helper(string type, string format, DataServiceObject dso, Dictionary<string, object> parameters, PersistMessage persist = PersistMessage.None)
        {
            return new JournalHelper
            {
                MessageTypeProperty = type,
                MessageFormatProperty = format,
                MsgPersistOption = persist,
                DSO = dso,
                MsgFormatParameterDictionary = parameters,
            };
        }

        /// <summary>
        /// Both ITV2 formats must come out as Journaling4 entries. Write maps to
        /// JournalLogPersistToDb and dontSend maps to JournalLogDiscard.
        /// </summary>
        [Fact]
        public void Itv2_zone_alarm_and_partition_armed_by_user_become_Journaling4_entries_with_the_persist_option_mapped()
        {
            // The alarm's PrimaryDsoObjectName is read through the indexer panel["Name"], which
            // the assertion expects to match panel.Name.
            var panel = new IntrusionPanel { Name = Unique("itv2-panel") };
            var partition = new IntrusionGroup { Name = Unique("itv2-partition") };
            var user = new CrossFireJournalPerson { Name = "Installer" };

            // A zone alarm as the ITV2 driver journals it (format 1008, its persist choice passed as PersistOption).
            Component.JournalMessage(Helper("JournalITV2Message", "JournalITV2MessageFormatString1008", panel, new Dictionary<string, object>
            {
                { "PrimaryDsoObjectName", panel["Name"] }, { "PrimaryObject", panel }, { "NewStateChange", "Zone 3 Alarm" },
                { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow }, { "PersistOption", PersistMessage.Write },
            }, PersistMessage.Write));
            // A partition armed by a user, not to be sent on (dontSend), with a third object.
            Component.JournalMessage(Helper("JournalITV2Message", "JournalITV2MessageFormatString1003", partition, new Dictionary<string, object>
            {
                { "PrimaryDsoObjectName", partition.Name }, { "PrimaryObject", partition }, { "SecondaryDsoObjectName", panel.Name }, { "SecondaryObject", panel },
                { "ThirdObject", user }, { "NewStateChange", "StayArm" }, { "UserName", "Installer" },
                { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow }, { "PersistOption", PersistMessage.dontSend },
            }));

            // Assert.Single fails if the alarm was sent zero times or more than once. IsType fails
            // if it was sent as a plain Journaling rather than a Journaling4.
            var alarm = Assert.IsType<Journaling4>(Assert.Single(Sent(typeof(JournalITV2Message), panel.Name)));
            Assert.Equal(1008, alarm.MessageId);
            // Format 1008 places NewStateChange before the panel name, so "Zone 3 Alarm" leads the
            // text.
            Assert.Equal("Zone 3 Alarm on Panel '" + panel.Name + "'", alarm.Text);
            Assert.Equal(JournalLogProcessControlEnum.JournalLogPersistToDb, alarm.PersistOption);
            Assert.True(alarm.NoForward);

            // The dontSend entry still appears in Sent; the discard is carried as PersistOption
            // JournalLogDiscard rather than by withholding the entry.
            var armed = Assert.IsType<Journaling4>(Assert.Single(Sent(typeof(JournalITV2Message), partition.Name)));
            Assert.Equal("Partition '" + partition.Name + "' is StayArm on Panel '" + panel.Name + "' by User 'Installer'", armed.Text);
            Assert.Equal(panel.Name, armed.SecondaryObjectName);
            // Assert.Same checks that the third object is passed through as the same reference and
            // not rebuilt.
            Assert.Same(user, armed.ThirdObject);
            Assert.Equal(JournalLogProcessControlEnum.JournalLogDiscard, armed.PersistOption);
        }

        /// <summary>
        /// Mixes the component's own partition and panel helpers with a raw format-1012 message. It
        /// also checks that a partition format without its SecondaryObject sends nothing and logs
        /// the error instead.
        /// </summary>
        [Fact]
        public void Intrusion_partition_and_panel_states_from_the_intrusion_server_component_become_journal_entries()
        {
            var component = new CrossFireJournalIntrusionComponent();
            var panel = new IntrusionPanel { Name = Unique("panel") };
            var partition = new IntrusionGroup { Name = Unique("partition") };
            // This partition is never given a panel, so it drives the failure path asserted at the
            // end.
            var lonePartition = new IntrusionGroup { Name = Unique("partition-without-panel") };

            // Partition ready on a panel, journalled to disk only.
            component.JournalHelper.JournalPartitionReadyStateActivity(partition, panel, PartitionReadyStateEnum.Ready, PersistMessage.disk);
            // Synchronising to the panel (format 1015: the panel only), default persistence.
            component.JournalHelper.JournalSynchronizationToPanelStatusActivity(panel);
            // A partition armed on a panel by a user, as a driver fills it (format 1012).
            component.JournalMessage(Helper("JournalIntrusionMessage", "JournalIntrusionMessageFormatString1012", partition, new Dictionary<string, object>
            {
                { "PrimaryDsoObjectName", partition.Name }, { "PrimaryObject", partition }, { "SecondaryDsoObjectName", panel.Name }, { "SecondaryObject", panel },
                { "NewStateChange", "Armed" }, { "UserName", "Bob" }, { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow },
                { "PersistOption", PersistMessage.all },
            }));
            // A partition format without its panel (SecondaryObject) is not sent; the failure is logged under the format.
            component.JournalMessage(Helper("JournalIntrusionMessage", "JournalIntrusionMessageFormatString1002", lonePartition, new Dictionary<string, object>
            {
                { "PrimaryDsoObjectName", lonePartition.Name }, { "PrimaryObject", lonePartition }, { "NewStateChange", "Ready" },
                { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow },
            }));

            // JournalPartitionReadyStateActivity produced format 1002 and ran before the 1012
            // message, so 1002 is at index 0. PersistMessage.disk maps to File and
            // PersistMessage.all maps to Both.
            var partitionEntries = Sent(typeof(JournalIntrusionMessage), partition.Name);
            Assert.Equal(new[] { 1002, 1012 }, partitionEntries.Select(e => e.MessageId));
            Assert.Equal("Partition '" + partition.Name + "' is Ready on Panel '" + panel.Name + "'", partitionEntries[0].Text);
            Assert.Equal(JournalLogProcessControlEnum.File, partitionEntries[0].PersistOption);
            Assert.Equal("Partition '" + partition.Name + "' is Armed on Panel '" + panel.Name + "' by User 'Bob'", partitionEntries[1].Text);
            Assert.Equal(JournalLogProcessControlEnum.Both, partitionEntries[1].PersistOption);

            // Format 1015 is filled from the panel only. The empty state slot leaves two spaces
            // after "panel". With no persist choice passed, the entry gets LowLevelDatabase.
            var sync = Assert.Single(Sent(typeof(JournalIntrusionMessage), panel.Name));
            Assert.Equal("Synchronizing to panel  on Panel '" + panel.Name + "'", sync.Text);
            Assert.Equal(JournalLogProcessControlEnum.LowLevelDatabase, sync.PersistOption);

            // The missing SecondaryObject raises a KeyNotFoundException inside the helper. It is
            // caught and logged to ErrorLogger with the format key as prefix, and no entry is sent
            // for that partition.
            Assert.Empty(Sent(typeof(JournalIntrusionMessage), lonePartition.Name));
            Assert.Contains(ErrorLogger.Entries, e => e.Value.StartsWith("JournalIntrusionMessageFormatString1002:") && e.Value.Contains("KeyNotFoundException"));
        }

        /// <summary>
        /// Checks that DispatchMessageOnly maps to the same-named control value, and that a Galaxy
        /// message with no persist choice is written to the journal log only.
        /// </summary>
        [Fact]
        public void Galaxy_partition_and_zone_states_become_journal_entries_with_the_persist_option_mapped()
        {
            var panel = new IntrusionPanel { Name = Unique("galaxy-panel") };
            var partition = new IntrusionGroup { Name = Unique("galaxy-partition") };
            var zone = new IntrusionZone { Name = Unique("galaxy-zone") };

            // Partition armed on a panel, forwarded without being written to the log.
            Component.JournalMessage(Helper("JournalGalaxyMessage", "JournalGalaxyMessageFormatString9001", partition, new Dictionary<string, object>
            {
                { "PrimaryDsoObjectName", partition.Name }, { "PrimaryObject", partition }, { "SecondaryDsoObjectName", panel.Name }, { "SecondaryObject", panel },
                { "NewStateChange", "Armed" }, { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow }, { "PersistOption", PersistMessage.DispatchMessageOnly },
            }));
            // Zone state as the Galaxy driver journals it (format 9003), no PersistOption: written to the log only.
            Component.JournalMessage(Helper("JournalGalaxyMessage", "JournalGalaxyMessageFormatString9003", zone, new Dictionary<string, object>
            {
                { "PrimaryDsoObjectName", zone.Name }, { "PrimaryObject", zone }, { "ObjectType", "Zone" }, { "NewStateChange", "Alarm" },
                { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow },
            }));

            // The entry is found under the partition's name because PrimaryDsoObjectName names the
            // partition. NoForward is asserted true for this dispatch-only entry.
            var armed = Assert.Single(Sent(typeof(JournalGalaxyMessage), partition.Name));
            Assert.Equal(9001, armed.MessageId);
            Assert.Equal("Partition '" + partition.Name + "' is Armed on Panel '" + panel.Name + "'", armed.Text);
            Assert.Equal(JournalLogProcessControlEnum.DispatchMessageOnly, armed.PersistOption);
            Assert.True(armed.NoForward);

            // Format 9003 takes its leading word from ObjectType ("Zone") and ends with a period.
            // Neither a PersistOption parameter nor a helper choice was given, and the result is
            // WriteToJournalLogOnlyNoMessageProcessing.
            var zoneEntry = Assert.Single(Sent(typeof(JournalGalaxyMessage), zone.Name));
            Assert.Equal("Zone '" + zone.Name + "' is Alarm.", zoneEntry.Text);
            Assert.Equal(JournalLogProcessControlEnum.WriteToJournalLogOnlyNoMessageProcessing, zoneEntry.PersistOption);
        }

        /// <summary>
        /// Uses the elevator component's own journaling calls plus two raw messages. One raw
        /// message has a mapped persist choice; the other names a format the helper does not know.
        /// </summary>
        [Fact]
        public void Elevator_server_component_online_landing_and_pin_messages_become_CCURE_elevator_entries()
        {
            var component = new CrossFireJournalElevatorComponent();
            var elevator = new Elevator { Name = Unique("car") };
            // LandingIndex 3 is what appears in the selection text ("Landing 3"), while Name "L3"
            // does not.
            var landing = new Landing { Name = "L3", LandingIndex = 3 };
            var user = new CrossFireJournalPerson { Name = Unique("rider") };

            // Sent as 10001 under the elevator's name, with Enqueue and NoForward set.
            component.ElevatorOnline(elevator);
            // Sent under the user's name as 10003; the last argument surfaces as the StateCode
            // item.
            component.LandingSelection(user, landing, "Front", "Admit");
            // With false, this becomes 10012 "rejected at" the elevator, with StateCode "Reject".
            component.PinCodeMessage(user, false, elevator);
            // A persist choice the helper maps (queue and database), and a format it does not know (nothing sent).
            component.JournalMessage(Helper("JournalElevatorMessageType", "JournalElevatorMessageFormatString_FloorLock", elevator,
                new Dictionary<string, object> { { "PrimaryObject", elevator }, { "Object", "Floor 7" }, { "NewStateChange", FloorStatus.Secure }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) } },
                PersistMessage.PersistQueueAndDatabase));
            // An unknown format key produces no entry, which is why only two ids appear under the
            // elevator's name.
            component.JournalMessage(Helper("JournalElevatorMessageType", "JournalElevatorMessageFormatString_NoSuchFormat", elevator,
                new Dictionary<string, object> { { "PrimaryObject", elevator }, { "Object", "x" }, { "NewStateChange", FloorStatus.Secure }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) } }));

            // The FloorLock entry is filed under the elevator, the PrimaryObject, even though its
            // text names only the floor. FloorStatus.Secure renders as "secured", and
            // PersistQueueAndDatabase maps to PersistDbAndInitialQueue.
            var carEntries = Sent(typeof(JournalElevatorMessageType), elevator.Name);
            Assert.Equal(new[] { 10001, 10008 }, carEntries.Select(e => e.MessageId));
            Assert.Equal("'" + elevator.Name + "' is Online", carEntries[0].Text);
            Assert.Equal(JournalLogProcessControlEnum.Enqueue, carEntries[0].PersistOption);
            Assert.True(carEntries[0].NoForward);
            Assert.Equal("Floor 'Floor 7' is secured", carEntries[1].Text);
            Assert.Equal(JournalLogProcessControlEnum.PersistDbAndInitialQueue, carEntries[1].PersistOption);

            // Both user entries carry the user's name as primary, in call order: the landing
            // selection (10003), then the PIN rejection (10012).
            var userEntries = Sent(typeof(JournalElevatorMessageType), user.Name);
            Assert.Equal(new[] { 10003, 10012 }, userEntries.Select(e => e.MessageId));
            Assert.Equal("'" + user.Name + "' selected Landing 3 Front", userEntries[0].Text);
            Assert.Equal("Admit", Item(userEntries[0], "StateCode"));
            Assert.Equal("'" + user.Name + "' is rejected at " + elevator.Name, userEntries[1].Text);
            Assert.Equal("Reject", Item(userEntries[1], "StateCode"));
        }

        /// <summary>
        /// Checks the Jalvaro car-allocation format. The destination zone's name is taken from Name
        /// when one is given, and from the ZoneName field when only that is set.
        /// </summary>
        [Fact]
        public void Jalvaro_car_allocation_becomes_a_Journaling4_entry_naming_the_destination_zone()
        {
            var person = new CrossFireJournalPerson { Name = Unique("alice") };
            var byName = new CrossFireJournalZone { Name = "Floor 9" };
            var byZoneName = new CrossFireJournalZone();
            // Only the ZoneName field is set here, so the object has no Name for the destination
            // to fall back on.
            byZoneName["ZoneName"] = "Sky Lobby";
            var other = new CrossFireJournalPerson { Name = Unique("bob") };

            // Car allocated, as the Jalvaro driver journals it (DontPersist: no persist choice of this helper).
            Component.JournalMessage(Helper("JournalJalvaroMessageType", "JournalJalvaroMessageFormatCarAllocationWithPersonnel", person, new Dictionary<string, object>
            {
                { "PrimaryDsoObjectName", person.Name }, { "PrimaryObject", person }, { "Origin", "Lobby" }, { "ElevatorName", "Bank A" },
                { "SecondaryDsoObjectName", byName.Name }, { "SecondaryObject", byName },
                { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() },
            }, PersistMessage.DontPersist));
            // A destination zone known only by its ZoneName, kept in the transient database.
            Component.JournalMessage(Helper("JournalJalvaroMessageType", "JournalJalvaroMessageFormatCarAllocationWithPersonnel", other, new Dictionary<string, object>
            {
                { "PrimaryObject", other }, { "Origin", "Garage" }, { "ElevatorName", "Bank B" }, { "SecondaryObject", byZoneName },
            }, PersistMessage.TransientDatabase));

            // Sent as Journaling4 with id 225. The text joins person, elevator name, origin and
            // destination. StateCode "Admit" appears although no state was passed, and DontPersist
            // maps to None.
            var allocated = Assert.IsType<Journaling4>(Assert.Single(Sent(typeof(JournalJalvaroMessageType), person.Name)));
            Assert.Equal(225, allocated.MessageId);
            Assert.Equal("Car Allocation '" + person.Name + "' at 'Bank A',Origin: 'Lobby', Destination:'Floor 9'", allocated.Text);
            Assert.Equal("Admit", Item(allocated, "StateCode"));
            Assert.Equal(JournalLogProcessControlEnum.None, allocated.PersistOption);

            // The second message passes no PrimaryDsoObjectName, yet its entry is found under the
            // person's name. Its SecondaryObjectName is the zone's ZoneName, and TransientDatabase
            // maps to the same-named value.
            var zoneOnly = Assert.Single(Sent(typeof(JournalJalvaroMessageType), other.Name));
            Assert.Equal("Sky Lobby", zoneOnly.SecondaryObjectName);
            Assert.Equal(JournalLogProcessControlEnum.TransientDatabase, zoneOnly.PersistOption);
        }

        /// <summary>
        /// Covers the JournalOTISElevatorMessageType formats for a landing selection (777) and a
        /// failed selection (778), and how DontPersist and NoSend map.
        /// </summary>
        [Fact]
        public void Otis_landing_selected_and_failed_become_CCURE_entries_with_the_persist_option_mapped()
        {
            var reader = new CrossFireJournalPerson { Name = Unique("reader") };
            var failing = new CrossFireJournalPerson { Name = Unique("reader-failed") };

            // As the OTIS driver journals a landing selection (DontPersist is none of this helper's choices).
            Component.JournalMessage(Helper("JournalOTISElevatorMessageType", "JournalOTISElevatorMessageFormatString", reader, new Dictionary<string, object>
            {
                { "Object", reader.Name }, { "Bank", "2" }, { "Car", "B" }, { "PrimaryObject", reader },
                { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() },
                { "Destination", "14" }, { "DestinationSide", "Front" }, { "stateCode", "Admit" },
            }, PersistMessage.DontPersist));
            // DirectionDesignation fills the "Reason Code" slot in the failure text, and NoSend is
            // passed through unchanged.
            Component.JournalMessage(Helper("JournalOTISElevatorMessageType", "JournalOTISElevatorMessageFormatLandingSelectionFailedString", failing, new Dictionary<string, object>
            {
                { "Object", failing.Name }, { "PrimaryObject", failing }, { "Destination", "15" }, { "DestinationSide", "Rear" },
                { "DirectionDesignation", "7" }, { "stateCode", "Reject" },
            }, PersistMessage.NoSend));

            // The text joins Destination, DestinationSide, Bank and Car. The lower-case
            // "stateCode" parameter is read back as the "StateCode" item, and DontPersist becomes
            // None.
            var selected = Assert.Single(Sent(typeof(JournalOTISElevatorMessageType), reader.Name));
            Assert.Equal(777, selected.MessageId);
            Assert.Equal("'" + reader.Name + "' selected landing 14 Front and assigned Bank/Group 2, Car B", selected.Text);
            Assert.Equal("Admit", Item(selected, "StateCode"));
            Assert.Equal(JournalLogProcessControlEnum.None, selected.PersistOption);

            // The failure entry is id 778 and keeps PersistOption NoSend.
            var failed = Assert.Single(Sent(typeof(JournalOTISElevatorMessageType), failing.Name));
            Assert.Equal(778, failed.MessageId);
            Assert.Equal("'" + failing.Name + "' failed to select landing 15 Rear with Reason Code 7", failed.Text);
            Assert.Equal(JournalLogProcessControlEnum.NoSend, failed.PersistOption);
        }
    }
}
