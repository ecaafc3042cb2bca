/*
 * Exercises shared server-component behaviour against the in-memory data service and journal:
 * journaling through JournalHelper, BaseServerComponent and the journal proxy, the process-wide
 * object cache, PanelProcessor reacting to panel status updates and keypad notifications, elevator
 * journaling, and the loading and deleting of alarm filters, intrusion panels and elevator
 * objects. The two contract classes turn a helper into a Journaling entry logged under
 * CoreTestJournalContract. SentFor finds those entries by log type and primary object name, so
 * several tests give their objects GUID-suffixed names to pick out their own entries from the
 * journal the whole run shares. Each test saves its objects first, then acts, then reads results
 * back through the same singleton connection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects;
using BRAVEBEX.Enterprise.Common.AlarmFWObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// A journal message type for the tests' own message types: like the product's contracts it
    /// formats what the helper carries into a journal entry and sends it (to the journal stand-in).
    /// Found and created by 027's JournalProxyBase through TypeManager.
    /// </summary>
    public class CoreTestJournalContract : IJournalMessageContract
    {
        /// <summary>
        /// The string returned here ties this contract to helpers whose MessageTypeProperty is
        /// TestMessageType, which is how the journaling tests reach it.
        /// </summary>
        public string MessageType() { return ServerComponentCoreTests.TestMessageType; }
        public ContractType MessageContractType { get { return ContractType.Message; } }
        /// <summary>
        /// The entry is logged under typeof(CoreTestJournalContract), which is the LogType that
        /// SentFor filters on; its primary name comes from the first message object, and is null
        /// when the list is empty or that object is not a DataServiceObject.
        /// </summary>
        public void JournalMessage(IJournalHelper journalHelper)
        {
            var entry = new Journaling(typeof(CoreTestJournalContract))
            {
                MessageType = journalHelper.MessageTypeProperty,
                PrimaryObjectName = (journalHelper.MessageObjects.FirstOrDefault() as DataServiceObject)?.Name,
            };
            // The tags "Format", "Objects" and "Parameters" are the keys that Item looks up;
            // parameters and the dictionary are optional, hence the null checks.
            entry.AddMessageItem("Format", journalHelper.MessageFormatProperty);
            entry.AddMessageItem("Objects", journalHelper.MessageObjects.ToList());
            if (journalHelper.MsgFormatParameters != null) entry.AddMessageItem("Parameters", journalHelper.MsgFormatParameters.ToList());
            // Each dictionary entry becomes an item under its own key, which is how the elevator
            // test reads "NewStateChange", "LandingNumber", "FloorSide" and "stateCode".
            if (journalHelper.MsgFormatParameterDictionary != null)
                foreach (var kv in journalHelper.MsgFormatParameterDictionary) entry.AddMessageItem(kv.Key, kv.Value);
            entry.Send();
        }
    }

    /// <summary>The elevator journal message type as the elevator drivers' journal assemblies
    /// register it; here it forwards to the journal stand-in as above.</summary>
    public class CoreTestElevatorJournalContract : IJournalMessageContract
    {
        public string MessageType() { return "JournalElevatorMessageType"; }
        public ContractType MessageContractType { get { return ContractType.Message; } }
        public void JournalMessage(IJournalHelper journalHelper)
        {
            // Logs under CoreTestJournalContract too, so SentFor finds elevator entries with the
            // same filter; unlike the contract above it indexes [0] and walks the dictionary
            // unchecked, so it expects at least one object and a parameter dictionary.
            var entry = new Journaling(typeof(CoreTestJournalContract)) { MessageType = journalHelper.MessageTypeProperty, PrimaryObjectName = (journalHelper.MessageObjects[0] as DataServiceObject)?.Name };
            entry.AddMessageItem("Format", journalHelper.MessageFormatProperty);
            foreach (var kv in journalHelper.MsgFormatParameterDictionary) entry.AddMessageItem(kv.Key, kv.Value);
            entry.Send();
        }
    }

    /// <summary>
    /// Minimal concrete component whose only use here is calling the inherited JournalMessage;
    /// CreateServerComponent hands back the instance itself.
    /// </summary>
    public class CoreTestComponent : BaseServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "CoreTest"; } }
        public override string InstallerDisplayName { get { return "CoreTest"; } }
        public override string InstallerDescription { get { return "CoreTest"; } }
        public override string InstallerServiceName { get { return "CoreTest"; } }
    }

    /// <summary>
    /// Same minimal shape for the elevator base class, so the test can call its ElevatorOnline,
    /// KioskOnline, LandingSelection and PinCodeMessage journaling methods.
    /// </summary>
    public class CoreTestElevatorComponent : ElevatorServerComponent
    {
        public override ServerComponent CreateServerComponent() { return this; }
        public override string ClassName { get { return GetType().FullName; } }
        public override string ServiceName { get { return "CoreTestElevator"; } }
        public override string InstallerDisplayName { get { return "CoreTestElevator"; } }
        public override string InstallerDescription { get { return "CoreTestElevator"; } }
        public override string InstallerServiceName { get { return "CoreTestElevator"; } }
    }

    /// <summary>Cached object type used only by the cache test (the cache is process-wide, per type).</summary>
    public class CoreTestCachedDevice : CoreDevice { }
    /// <summary>
    /// Kept separate from CoreTestCachedDevice so that no cache is ever loaded for it, letting the
    /// cache test check the answer for an unloaded type.
    /// </summary>
    public class CoreTestNeverCachedDevice : CoreDevice { }
    /// <summary>
    /// Used only by the unload test, so objects saved by the other cache test cannot change its
    /// single-result check.
    /// </summary>
    public class CoreTestReloadedDevice : CoreDevice { }

    /// <summary>Panel types of a driver: a PanelProcessor serves a type deriving directly from IntrusionPanel.</summary>
    public class CoreTestPanelSyncOk : IntrusionPanel { }
    /// <summary>
    /// A second panel type so each processor in the sync test receives only the panel of its own
    /// type.
    /// </summary>
    public class CoreTestPanelSyncFails : IntrusionPanel { }

    /// <summary>
    /// Records what the base class hands it, so the tests can assert which panels were synced and
    /// which keypad messages arrived.
    /// </summary>
    public class CoreTestPanelProcessor : PanelProcessor
    {
        /// <summary>
        /// What DoSyncPanel reports: true leads to a stored Synchronizing status, false to
        /// SynchronizationFailed, as the sync test checks.
        /// </summary>
        private readonly bool result;
        public readonly List<IntrusionPanel> Synced = new List<IntrusionPanel>();
        public readonly List<EventArgs> KeypadMessages = new List<EventArgs>();
        public CoreTestPanelProcessor(Type panelType, bool result) : base(panelType) { this.result = result; }
        public override bool DoSyncPanel(IntrusionPanel panel) { Synced.Add(panel); return result; }
        public override void RecieveKeypadMsg(EventArgs arg) { KeypadMessages.Add(arg); }
    }

    public class ServerComponentCoreTests
    {
        /// <summary>
        /// Also returned by CoreTestJournalContract.MessageType; helpers carrying this value are
        /// the ones that reach that contract.
        /// </summary>
        public const string TestMessageType = "CoreTestJournalMessageType";

        /// <summary>
        /// The singleton connection to the in-memory data service; everything saved stays visible
        /// to later tests in the run.
        /// </summary>
        private static ClientServerConnection Data { get { return ClientServerConnection.Instance; } }

        /// <summary>
        /// Returns the same instance it persisted, so a test can build, save and keep an object in
        /// one expression and then use its ObjectID, ObjectKey or GUID.
        /// </summary>
        private static T Save<T>(T dso) where T : DataServiceObject
        {
            Data.PersistObject(dso);
            return dso;
        }

        /// <summary>
        /// Filters every entry sent so far in the process, not just this test's; Where keeps send
        /// order, which the elevator test relies on when it compares formats by position.
        /// </summary>
        private static Journaling[] SentFor(string primaryName)
        {
            return Journaling.Sent.Where(j => j.LogType == typeof(CoreTestJournalContract) && j.PrimaryObjectName == primaryName).ToArray();
        }

        /// <summary>
        /// The first value stored under the tag, or null when the entry has no such item.
        /// </summary>
        private static object Item(Journaling entry, string tag)
        {
            return entry.MessageItems.Where(i => i.Key == tag).Select(i => i.Value).FirstOrDefault();
        }

        [Fact]
        public void JournalHelper_through_BaseServerComponent_reaches_the_contract_for_its_type_and_the_journal()
        {
            string name = "panel-" + Guid.NewGuid();
            var panel = Save(new IntrusionPanel { Name = name });
            var helper = new JournalHelper
            {
                MessageTypeProperty = TestMessageType,
                MessageFormatProperty = "CoreTestFormat",
                DSO = panel,
                MsgFormatParameters = new List<object> { "a", 2 },
                UseObjectListOnly = true,
            };

            // The message type arriving in the entry shows the component's JournalMessage reached
            // the contract registered for TestMessageType.
            new CoreTestComponent().JournalMessage(helper);

            var entry = Assert.Single(SentFor(name));
            Assert.Equal(TestMessageType, entry.MessageType);
            Assert.Equal("CoreTestFormat", Item(entry, "Format"));
            // UseObjectListOnly repacks the parameters as [type, format, [DSO, a, 2, time], persist].
            var parameters = (List<object>)Item(entry, "Parameters");
            // Only the first two slots and the first three inner items are checked; the inner list
            // holds the very panel instance, hence Assert.Same.
            Assert.Equal(new object[] { TestMessageType, "CoreTestFormat" }, parameters.Take(2));
            var inner = (List<object>)parameters[2];
            Assert.Same(panel, inner[0]);
            Assert.Equal(new object[] { "a", 2 }, inner.Skip(1).Take(2));
        }

        [Fact]
        public void JournalProxy_hands_a_contract_its_contract_specific_objects_and_restores_the_callers()
        {
            string name = "zone-" + Guid.NewGuid();
            var zone = Save(new IntrusionZone { Name = name });
            // Saved under a distinct name so SentFor can tell whether the contract was given the
            // zone or its substitute.
            var substitute = Save(new IntrusionZone { Name = name + "-for-message-contracts" });
            var helper = new JournalHelper
            {
                MessageTypeProperty = TestMessageType,
                MessageFormatProperty = "CoreTestFormat",
                DSO = zone,
                MsgFormatParameters = new List<object>(),
                ContractSpecificObjects = new Dictionary<ContractType, List<INotifier>> { { ContractType.Message, new List<INotifier> { substitute } } },
            };

            // Called on the helper directly, with no server component involved.
            helper.JournalMessage();

            // One entry under the substitute and none under the zone shows the Message contract
            // got its contract-specific object; afterwards the helper's MessageObjects holds only
            // the zone again.
            Assert.Single(SentFor(substitute.Name));
            Assert.Empty(SentFor(name));
            Assert.Same(zone, helper.MessageObjects.Single());
            Assert.False(helper.NoForward);
        }

        [Fact]
        public void JournalHelper_without_a_DSO_is_not_routed()
        {
            // Entries already sent are skipped below, so only what this test sends is checked,
            // assuming Sent only grows by appending.
            int before = Journaling.Sent.Length;
            var helper = new JournalHelper { MessageTypeProperty = TestMessageType, MessageFormatProperty = "CoreTestFormat", MsgFormatParameters = new List<object>() };

            helper.JournalMessage();

            Assert.DoesNotContain(Journaling.Sent.Skip(before), j => j.MessageType == TestMessageType && j.PrimaryObjectName == null);
            // With no DSO nothing reaches the contract; instead the helper logs an error under the
            // "JournalHelper" key.
            Assert.Contains(ErrorLogger.Entries, e => e.Key == "JournalHelper" && e.Value.Contains("Data Service Object cannot be null"));
        }

        [Fact]
        public void Cache_answers_by_property_values_and_null_for_a_type_never_loaded()
        {
            // Two names differing only in case, each in its own partition, plus one non-matching
            // name, to test case-insensitive and multi-property matching.
            Save(new CoreTestCachedDevice { Name = "Lobby", PartitionID = 1 });
            Save(new CoreTestCachedDevice { Name = "lobby", PartitionID = 2 });
            Save(new CoreTestCachedDevice { Name = "Roof", PartitionID = 1 });

            // KeepLive lets the cache take in objects saved after this load, which the final
            // assertion relies on.
            BaseServerComponent.LoadCache(new CacheFilter { TypeFullName = typeof(CoreTestCachedDevice).FullName, KeepLive = true });

            // Values compare as lowercased strings; several names must all match.
            Assert.Equal(2, BaseServerComponent.GetObjectFromCache(typeof(CoreTestCachedDevice), new[] { "Name" }, new object[] { "LOBBY" }).Length);
            // "lobby" with partition 2 matches only the second device, showing every given
            // property must match, not any one.
            var one = Assert.Single(BaseServerComponent.GetObjectFromCache(typeof(CoreTestCachedDevice), new[] { "Name", "PartitionID" }, new object[] { "lobby", 2 }));
            Assert.Equal(2, ((CoreTestCachedDevice)one.ToDataServiceObject()).PartitionID);
            // A type never loaded answers null, not an empty array.
            Assert.Null(BaseServerComponent.GetObjectFromCache(typeof(CoreTestNeverCachedDevice), new[] { "Name" }, new object[] { "Lobby" }));

            // A live cache follows objects saved later.
            Save(new CoreTestCachedDevice { Name = "Basement", PartitionID = 3 });
            // "Basement" was saved after LoadCache and is still found, and in lower case.
            Assert.Single(BaseServerComponent.GetObjectFromCache(typeof(CoreTestCachedDevice), new[] { "Name" }, new object[] { "basement" }));
        }

        // 079: a type unloaded from the cache (a driver stopping) is loaded again when it starts again.
        [Fact]
        public void Cache_unloaded_and_loaded_again_holds_the_stored_objects()
        {
            Save(new CoreTestReloadedDevice { Name = "Lobby" });
            var filter = new CacheFilter { TypeFullName = typeof(CoreTestReloadedDevice).FullName, KeepLive = true };

            // The same filter loads twice around the unload; a single result afterwards shows the
            // reload neither lost nor duplicated the stored object.
            BaseServerComponent.LoadCache(filter);
            BaseServerComponent.UnLoadCache(typeof(CoreTestReloadedDevice));
            BaseServerComponent.LoadCache(filter);

            Assert.Equal("Lobby", Assert.Single(BaseServerComponent.GetObjectFromCacheByType(typeof(CoreTestReloadedDevice)))["Name"]);
        }

        [Fact]
        public void PanelProcessor_syncs_a_panel_whose_status_becomes_StartSynchronization()
        {
            var ok = new CoreTestPanelProcessor(typeof(CoreTestPanelSyncOk), true);
            var fails = new CoreTestPanelProcessor(typeof(CoreTestPanelSyncFails), false);
            var panelOk = Save(new CoreTestPanelSyncOk { Name = "p1", Enabled = true });
            var panelFails = Save(new CoreTestPanelSyncFails { Name = "p2", Enabled = true });
            // Taken before the updates so the stored LastSynchronizeTime can be checked to be set
            // during this sync.
            DateTime before = DateTime.Now;

            // Only SynchronizationStatus changes; the update through the data service is what
            // triggers the matching processor.
            Data.UpdateObject(panelOk.ObjectKey, new[] { "SynchronizationStatus" }, new object[] { PanelSynchronizeStatus.StartSynchronization });
            Data.UpdateObject(panelFails.ObjectKey, new[] { "SynchronizationStatus" }, new object[] { PanelSynchronizeStatus.StartSynchronization });

            // Exactly one sync per processor shows each served only its own panel type; on success
            // the stored status becomes Synchronizing, not Synchronized.
            Assert.Equal(panelOk.ObjectID, Assert.Single(ok.Synced).ObjectID);
            var savedOk = (IntrusionPanel)Data.FindObject(panelOk.ObjectKey);
            Assert.Equal(PanelSynchronizeStatus.Synchronizing, savedOk.SynchronizationStatus);
            Assert.True(savedOk.LastSynchronizeTime >= before);
            Assert.Single(fails.Synced);
            Assert.Equal(PanelSynchronizeStatus.SynchronizationFailed, ((IntrusionPanel)Data.FindObject(panelFails.ObjectKey)).SynchronizationStatus);
        }

        [Fact]
        public void PanelProcessor_ignores_other_statuses_and_disabled_panels()
        {
            var processor = new CoreTestPanelProcessor(typeof(CoreTestPanelSyncOk), true);
            // A disabled panel set to StartSynchronization and an enabled one set to another
            // status must both be left alone.
            var disabled = Save(new CoreTestPanelSyncOk { Name = "p3", Enabled = false });
            var enabled = Save(new CoreTestPanelSyncOk { Name = "p4", Enabled = true });

            Data.UpdateObject(disabled.ObjectKey, new[] { "SynchronizationStatus" }, new object[] { PanelSynchronizeStatus.StartSynchronization });
            Data.UpdateObject(enabled.ObjectKey, new[] { "SynchronizationStatus" }, new object[] { PanelSynchronizeStatus.Synchronized });

            Assert.Empty(processor.Synced);
            // The status given in the update stays as stored, since the processor did not touch
            // it.
            Assert.Equal(PanelSynchronizeStatus.Synchronized, ((IntrusionPanel)Data.FindObject(enabled.ObjectKey)).SynchronizationStatus);
        }

        [Fact]
        public void PanelProcessor_forwards_a_keypad_message_for_its_panel_type()
        {
            var processor = new CoreTestPanelProcessor(typeof(CoreTestPanelSyncFails), false);
            var panel = Save(new CoreTestPanelSyncFails { Name = "p5", Enabled = true });
            // The argument names the panel type, a GUID, the panel's ObjectID and the keypad
            // string; the processor for that type should receive it.
            var message = new KeypadClientEventArg(typeof(CoreTestPanelSyncFails), Guid.NewGuid(), panel.ObjectID, "*1234#", new Collection<object>());

            // The notification goes through the client interface engine's Notify request, and the
            // processor gets the very same argument instance.
            Data.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, message, true });

            Assert.Same(message, Assert.Single(processor.KeypadMessages));
        }

        [Fact]
        public void Elevator_journaling_sends_online_offline_landing_and_pin_entries_with_their_state()
        {
            var component = new CoreTestElevatorComponent();
            string name = "elevator-" + Guid.NewGuid();
            var elevator = Save(new Elevator { Name = name });
            var landing = Save(new Landing { Name = "L3", LandingIndex = 3 });
            var kiosk = Save(new Kiosk { Name = name + "-kiosk" });

            // The kiosk calls journal under the kiosk's name, so the elevator's name yields five
            // entries here, in call order, not seven.
            component.ElevatorOnline(elevator);
            component.ElevatorOffline(elevator);
            component.KioskOnline(kiosk, elevator);
            component.KioskOffline(kiosk, elevator);
            component.LandingSelection(elevator, landing, "Front", "Admit");
            component.PinCodeMessage(elevator, true, landing);
            component.PinCodeMessage(elevator, false, landing);

            var entries = SentFor(name);
            Assert.Equal(new object[] { "JournalElevatorMessageFormatString_ElevatorOnline", "JournalElevatorMessageFormatString_ElevatorOffline",
                                        "JournalElevatorMessageFormatString_LandingSelection",
                                        "JournalElevatorMessageFormatString_PinCodeMessage_Admitted", "JournalElevatorMessageFormatString_PinCodeMessage_Rejected" },
                         entries.Select(e => Item(e, "Format")));
            // LandingNumber 3 comes from the landing's LandingIndex; "Admit" in entries[3] comes
            // from the PIN message with true, and "Reject" from the one with false.
            Assert.Equal(CommunicationStateEnum.Online, Item(entries[0], "NewStateChange"));
            Assert.Equal(CommunicationStateEnum.Offline, Item(entries[1], "NewStateChange"));
            Assert.Equal(3, Item(entries[2], "LandingNumber"));
            Assert.Equal("Front", Item(entries[2], "FloorSide"));
            Assert.Equal("Admit", Item(entries[3], "stateCode"));
            Assert.Equal("Reject", Item(entries[4], "stateCode"));
            var kioskEntries = SentFor(name + "-kiosk");
            Assert.Equal(new object[] { CommunicationStateEnum.Online, CommunicationStateEnum.Offline }, kioskEntries.Select(e => Item(e, "NewStateChange")));
        }

        [Fact]
        public void AlarmFilter_validates_into_the_first_hardware_folder_and_its_types_take_its_id()
        {
            // Saved first so validation on persisting the filter can place it in a hardware
            // folder.
            var folder = Save(new HardwareFolder { Name = "Hardware" });
            var filter = new CCureAlarmFilter { Name = "filter", Enabled = true };
            filter.Container.Add(new AlarmType { Alarm = 7, AlarmDescription = "tamper" });

            Data.PersistObject(filter);

            var loaded = (CCureAlarmFilter)Data.FindObject(filter.ObjectKey);
            // The folder is the first HardwareFolder found, and the contained alarm type is stored
            // with the filter's ObjectID in AlarmFilterID; "?" takes its value from the argument
            // array.
            Assert.Equal(((HardwareFolder)((DataServiceCollection)Data.FindCollection(typeof(HardwareFolder), null, null))[0]).ObjectID, loaded.FolderID);
            Assert.True(loaded.FolderID > 0);
            var type = (AlarmType)Assert.Single((DataServiceCollection)Data.FindCollection(typeof(AlarmType), "AlarmFilterID = ?", new object[] { filter.ObjectID }));
            Assert.Equal(7, type.Alarm);
        }

        [Fact]
        public void Deleting_an_alarm_filter_deletes_its_mappings_and_types_first()
        {
            // A mapping and an alarm type point at the filter, so deleting it must remove both
            // along with the filter itself.
            var filter = Save(new CCureAlarmFilter { Name = "to-delete", FolderID = 5 });
            Save(new AlarmFilterMapping { AlarmFilterID = filter.ObjectID, DeviceID = 11 });
            Save(new AlarmType { AlarmFilterID = filter.ObjectID, Alarm = 1, AlarmDescription = "x" });

            Data.DeleteObject(filter.ObjectKey);

            Assert.Null(Data.FindObject(filter.ObjectKey));
            Assert.Equal(0, ((DataServiceCollection)Data.FindCollection(typeof(AlarmFilterMapping), "AlarmFilterID = ?", new object[] { filter.ObjectID })).Count);
            Assert.Equal(0, ((DataServiceCollection)Data.FindCollection(typeof(AlarmType), "AlarmFilterID = ?", new object[] { filter.ObjectID })).Count);
        }

        [Fact]
        public void Loading_an_intrusion_panel_loads_its_partitions()
        {
            var panel = Save(new IntrusionPanel { Name = "panel", PanelAccountNumber = "1234" });
            // Partitions are matched by DeviceGUID; "elsewhere" has another GUID and must not
            // appear in the loaded panel's Container.
            Save(new IntrusionGroup { Name = "partition 1", DeviceGUID = panel.GUID });
            Save(new IntrusionGroup { Name = "partition 2", DeviceGUID = panel.GUID });
            Save(new IntrusionGroup { Name = "elsewhere", DeviceGUID = Guid.NewGuid() });

            var loaded = (IntrusionPanel)Data.FindObject(panel.ObjectKey);

            Assert.Equal("1234", loaded.PanelAccountNumber);
            // Sorted before comparing, so the order in which partitions were loaded does not
            // matter.
            Assert.Equal(new[] { "partition 1", "partition 2" }, loaded.Container.Cast<DataServiceObject>().Select(g => g.Name).OrderBy(n => n));
        }

        [Fact]
        public void Elevator_objects_load_by_their_stored_properties()
        {
            var elevator = Save(new Elevator { Name = "car A", PortNumber = 4001 });
            // Only L1 sets FloorStatus, so the check on landings[0] shows a stored enum value
            // comes back on load.
            Save(new Landing { Name = "L1", ElevatorObjectID = elevator.ObjectID, LandingIndex = 1, FloorStatus = FloorStatus.Secure });
            Save(new Landing { Name = "L2", ElevatorObjectID = elevator.ObjectID, LandingIndex = 2 });

            // Sorted by LandingIndex so landings[0] is always L1 whatever order the collection
            // returns.
            var landings = ((DataServiceCollection)Data.FindCollection(typeof(Landing), "ElevatorObjectID = ?", new object[] { elevator.ObjectID })).Cast<Landing>().OrderBy(l => l.LandingIndex).ToList();

            Assert.Equal(new[] { 1, 2 }, landings.Select(l => l.LandingIndex));
            Assert.Equal(FloorStatus.Secure, landings[0].FloorStatus);
            Assert.Equal(4001, ((Elevator)Data.FindObject(elevator.ObjectKey)).PortNumber);
        }
    }
}
