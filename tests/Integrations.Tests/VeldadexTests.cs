/*
 * Checks the elevator data objects' save and validation rules, the floor strategy's flags, the
 * lite wrappers' value round trip and two client editors, all against the in-memory data service
 * behind ClientServerConnection.Instance. Each test class's constructor resets that shared store,
 * and xUnit builds a new instance per test, so every test starts empty. Refusals are asserted
 * through DataServiceException's message key, reason code and arguments. The lite test finds
 * settable properties by reflection, writes sample values, persists the core object, reloads it
 * and compares. The client tests fill editor controls by name and call Save or click its button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Common.VeldadexStrategy;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// Veldadex: the objects' save rules (006, 083, 112), the floor strategy (012) and the
    /// lite records the add-ins use (056), over the in-memory data service.
    /// </summary>
    public class VeldadexTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        /// <summary>
        /// xUnit runs this constructor before every test, clearing whatever the previous test left
        /// in the singleton store.
        /// </summary>
        public VeldadexTests() { ClientServerConnection.Reset(); }

        [Fact]
        public void ElevatorActionWithABlankNameIsRefused()
        {
            // A name made only of spaces counts as blank and is refused with ErrorNameEmpty.
            var action = new VeldadexElevatorAction { Name = "   " };
            var ex = Assert.Throws<DataServiceException>(() => Data.PersistObject(action));
            Assert.Equal("ErrorNameEmpty", ex.Message);

            // The same object type with a real name persists without throwing.
            Data.PersistObject(new VeldadexElevatorAction { Name = "Secure lobby" });
        }

        [Fact]
        public void DopClearanceMapTakesItsMatrixAsParentAndIsRefusedWithoutOne()
        {
            var matrix = new VeldadexESDOPClearanceLandingMatrix { Name = "DOP CLM" };
            // 4242 is a deliberately wrong parent ID, so the test can see the save overwrite it.
            var map = new VeldadexESDOPClearanceLandingMatrixMap { DOPClearanceLandingMatrixObjectID = 4242 };
            matrix.Container.Add(map);
            // Persisting the matrix also saves the maps in its Container and stamps each one with
            // the matrix's new ObjectID.
            Data.PersistObject(matrix);
            Assert.NotEqual(4242, map.DOPClearanceLandingMatrixObjectID);
            Assert.Equal(matrix.ObjectID, map.DOPClearanceLandingMatrixObjectID);

            var orphan = new VeldadexESDOPClearanceLandingMatrixMap();
            // Setting ObjectID through the indexer makes the map look like an already stored row
            // that has no parent. The refusal then carries that 7 as its first argument.
            orphan["ObjectID"] = 7; // an existing row moved out of its matrix
            var ex = Assert.Throws<DataServiceException>(() => Data.PersistObject(orphan));
            Assert.Equal("VeldadexESDOPClearanceLandingMatrixMapInvalidParent", ex.Message);
            Assert.Equal(DataServiceLayerExceptionCode.PropertyValueInvalid, ex.ReasonCode);
            Assert.Equal(7, ex.Arguments[0]);
        }

        [Fact]
        public void ElevatorSystemNeedsAWellFormedPrimaryAddress()
        {
            var es = new VeldadexCCUREES();
            es.ServerIPAddress = string.Empty;
            // ValidateIPAddress signals failure by throwing. An empty string and an octet above
            // 255 are both refused with IPAddressNotValid, and a well-formed address returns
            // silently.
            Assert.Equal("IPAddressNotValid", Assert.Throws<DataServiceException>(() => es.ValidateIPAddress()).Message);
            es.ServerIPAddress = "127.0.0.300";
            Assert.Equal("IPAddressNotValid", Assert.Throws<DataServiceException>(() => es.ValidateIPAddress()).Message);
            es.ServerIPAddress = "127.0.0.1";
            es.ValidateIPAddress();
        }

        [Fact]
        public void ElevatorSystemNameMustBeUnique()
        {
            var first = new VeldadexCCUREES { Name = "Tower A" };
            Data.PersistObject(first);

            var second = new VeldadexCCUREES { Name = "Tower A" };
            // The second object is never saved, yet its name is checked against the stored "Tower
            // A". That refusal is a FailedBusinessRule, while a bad parent earlier was
            // PropertyValueInvalid.
            var ex = Assert.Throws<DataServiceException>(() => second.ValidateElevatorName());
            Assert.Equal("NameNotUnique", ex.Message);
            Assert.Equal(DataServiceLayerExceptionCode.FailedBusinessRule, ex.ReasonCode);
            new VeldadexCCUREES { Name = "Tower B" }.ValidateElevatorName();
        }

        [Fact]
        public void FloorStrategyNeverExecutesDirectlyNorManagesCauses()
        {
            // Reads the ObjectStrategyAttribute declared on the class itself, without inheritance.
            // Single fails if the attribute is missing or appears twice.
            var attr = typeof(VeldadexFloorStrategy).GetCustomAttributes(typeof(LanneDex.CrossFire.Server.EventServer.ObjectStrategyAttribute), false)
                .Cast<LanneDex.CrossFire.Server.EventServer.ObjectStrategyAttribute>().Single();
            Assert.Equal(typeof(VeldadexCCUREFloor), attr.ObjectType);
            var strategy = new VeldadexFloorStrategy();
            // Both flags are expected to be false even when no object is passed.
            Assert.False(strategy.CanDirectExecute(null));
            Assert.False(strategy.ManageCauseList(null));
        }

        /// <summary>
        /// Feeds the theory every concrete DsoLiteBase type in DopLite's assembly that has a public
        /// parameterless constructor, minus the listed ones. Types are sorted by name so cases come
        /// in a stable order, and each case is passed as its name.
        /// </summary>
        public static IEnumerable<object[]> LiteTypes()
        {
            return typeof(DopLite).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                // These are saved only under a parent or with a valid landing index: their stored objects' Validate refuses a lone row.
                .Where(t => !new[] { "DopClearanceLandingMatrixMapLite", "DopLandingMatrixMapLite", "ElevatorDirectDoorMapLite", "LandingLite", "LandingMatrixScheduleMapLite" }.Contains(t.Name))
                .OrderBy(t => t.Name)
                .Select(t => new object[] { t.Name });
        }

        /// <summary>
        /// Returns a value that differs from the current or default one and depends on seed, so
        /// each property gets a distinct value: the third property, if it is an int, gets 1003.
        /// bool is flipped, and object gets a byte array. null means the type is unsupported and
        /// the property is skipped.
        /// </summary>
        private static object SampleValue(Type type, object current, int seed)
        {
            if (type == typeof(int)) return 1000 + seed;
            if (type == typeof(string)) return "value " + seed;
            if (type == typeof(bool)) return !(bool)current;
            if (type == typeof(Guid)) return Guid.NewGuid();
            if (type == typeof(byte)) return (byte)(10 + seed);
            if (type == typeof(short)) return (short)(10 + seed);
            if (type == typeof(DateTime)) return new DateTime(2020, 1, 1).AddDays(seed);
            if (type == typeof(object)) return new byte[] { 1, 2, (byte)seed };
            // For an enum with only one member, current comes back unchanged, the set changes
            // nothing, and the property is then skipped by the change check.
            if (type.IsEnum) return Enum.GetValues(type).Cast<object>().FirstOrDefault(v => !v.Equals(current)) ?? current;
            return null;
        }

        /// <summary>A lite's values written into its data-service object, stored, and read back by a lite made over the stored object.</summary>
        [Theory]
        [MemberData(nameof(LiteTypes))]
        public void LiteValuesRoundTripThroughTheStoredObject(string liteName)
        {
            // The theory receives only the name, so the type is looked up again by that name.
            Type liteType = typeof(DopLite).Assembly.GetTypes().Single(t => t.Name == liteName);
            var lite = (TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase)Activator.CreateInstance(liteType);

            // written holds each checked property with the value written to it; keysOf holds the
            // core value keys that property's setter changed.
            var written = new Dictionary<PropertyInfo, object>();
            var keysOf = new Dictionary<PropertyInfo, List<string>>();
            int seed = 0;
            // Only public, settable, non-indexed properties are used. GroupBy keeps the first of
            // several properties that share a name.
            foreach (PropertyInfo p in liteType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name).Select(g => g.First()))
            {
                object current;
                // A getter that throws through reflection makes the property unusable, so it is
                // skipped.
                try { current = p.GetValue(lite, null); } catch (TargetInvocationException) { continue; }
                object value = SampleValue(p.PropertyType, current, ++seed);
                if (value == null) continue;
                // A copy of the core values taken before the set; comparing against it after the
                // set finds exactly the keys the setter touched.
                var before = new Dictionary<string, object>(Values(lite.GetCoreDso()));
                p.SetValue(lite, value, null);
                var changed = Values(lite.GetCoreDso()).Where(kv => !before.ContainsKey(kv.Key) || !Equals(before[kv.Key], kv.Value)).Select(kv => kv.Key).ToList();
                // A property whose setter leaves the core object untouched cannot survive a save,
                // so it is not checked.
                if (changed.Count == 0) continue;
                // When a later setter writes a key an earlier one also wrote, the earlier value
                // was overwritten. Its expectation is dropped, so only the last writer of each key
                // is checked.
                foreach (var earlier in keysOf.Where(k => k.Value.Intersect(changed).Any()).Select(k => k.Key).ToList()) { written.Remove(earlier); keysOf.Remove(earlier); }
                written[p] = value;
                keysOf[p] = changed;
            }
            // At least one property must have reached the core object, or the round trip would
            // prove nothing.
            Assert.NotEmpty(written);

            DataServiceObject stored = lite.GetCoreDso().ToDataServiceObject();
            Data.PersistObject(stored);
            // The stored row is found by its type's full name and ObjectID, then wrapped in a new
            // lite through the constructor that takes a CoreDSO.
            var found = (CoreDSO)Data.FindCoreDSO(stored.GetType().FullName, "ObjectID = ?", new object[] { stored.ObjectID }, false);
            var reloaded = Activator.CreateInstance(liteType, found);

            // Values are compared with Equals, except byte arrays, which are compared by content
            // because a reloaded array is a different instance.
            foreach (var kv in written)
                Assert.True(Equals(kv.Value, kv.Key.GetValue(reloaded, null)) || (kv.Value is byte[] b && b.SequenceEqual((byte[])kv.Key.GetValue(reloaded, null))),
                    liteName + "." + kv.Key.Name + " read back " + kv.Key.GetValue(reloaded, null) + " after " + kv.Value + " was written");
        }

        private static Dictionary<string, object> Values(CoreDSO dso)
        {
            // Reads the non-public Values property through reflection; callers copy the result
            // before changing the object.
            return (Dictionary<string, object>)typeof(CoreDSO).GetProperty("Values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dso, null);
        }
    }

    /// <summary>071: the Veldadex CrossFire client's elevator-system editor and its manual actions.</summary>
    public class VeldadexClientTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        public VeldadexClientTests() { ClientServerConnection.Reset(); }

        /// <summary>Saves a new elevator system through its editor (the client's editor window) with the primary address typed.</summary>
        private static bool SaveNewElevatorSystem(string name, string primaryAddress)
        {
            // The system is created through the data service and then edited in a form built from
            // the component's edit UI, as a user would edit it.
            var es = (VeldadexCCUREES)Data.CreateObject(typeof(VeldadexCCUREES));
            es.Name = name;
            var component = new BRAVEBEX.Enterprise.Client.Veldadex.VeldadexESClientComponent();
            using (var form = new LanneDex.CrossFire.Client.ClientComponentsFramework.ClientComponentForm(component.CreateEditUI(), es, false))
            {
                // Controls are found by name through the nested controls, and Single fails if a
                // name is missing or repeated.
                form.Editor.Controls.Find("txtGroupId", true).Single().Text = "1";
                form.Editor.Controls.Find("txtPolltime", true).Single().Text = "5";
                form.Editor.Controls.Find("txtServerIPAddress", true).Single().Text = primaryAddress;
                // Save returns false when validation refuses the entered values.
                return form.Save();
            }
        }

        [Fact]
        public void Elevator_system_editor_refuses_an_invalid_or_duplicate_primary_address()
        {
            var stored = (VeldadexCCUREES)Data.CreateObject(typeof(VeldadexCCUREES));
            stored.Name = "Stored";
            stored.ServerIPAddress = "127.0.0.2";
            stored.Template = true;
            Data.PersistObject(stored);

            // Covers three cases in turn: an octet above 255, an address equal to the stored
            // system's, and a fresh valid address.
            Assert.False(SaveNewElevatorSystem("Bad", "127.0.0.300"));
            Assert.False(SaveNewElevatorSystem("Twin", "127.0.0.2"));
            Assert.True(SaveNewElevatorSystem("Fine", "127.0.0.3"));
        }

        [Fact]
        public void Secure_and_unsecure_landing_actions_set_the_floor_status()
        {
            var floor = (VeldadexCCUREFloor)Data.CreateObject(typeof(VeldadexCCUREFloor));
            floor.Name = "Lobby";
            floor.LandingIndex = 1;
            Data.PersistObject(floor);
            var component = new BRAVEBEX.Enterprise.Client.Veldadex.VeldadexFloorClientComponent();
            // The secure and unsecure actions act on the component's DataObjects, so the stored
            // floor is added there first.
            component.DataObjects.Add(floor);

            new BRAVEBEX.Enterprise.Client.Veldadex.SecureInput { ClientComponent = component }.Execute(EventArgs.Empty);
            // The floor is fetched again through FindObject by its ObjectKey before its status is
            // checked.
            Assert.Equal(BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus.Secure, ((VeldadexCCUREFloor)Data.FindObject(floor.ObjectKey)).FloorStatus);

            new BRAVEBEX.Enterprise.Client.Veldadex.UnSecureInput { ClientComponent = component }.Execute(EventArgs.Empty);
            Assert.Equal(BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus.Unsecure, ((VeldadexCCUREFloor)Data.FindObject(floor.ObjectKey)).FloorStatus);
        }

        // 071's VeldadexESEditor: each open editor checks the addresses against its own system's stored ones.
        [Fact]
        public void An_elevator_system_editor_saves_its_stored_address_while_another_systems_editor_is_open()
        {
            var forms = new List<LanneDex.CrossFire.Client.ClientComponentsFramework.ClientComponentForm>();
            // Two systems with different addresses are stored, and each is opened in its own
            // editor through a host; both forms stay open together.
            foreach (var address in new[] { "127.0.0.11", "127.0.0.21" })
            {
                var es = (VeldadexCCUREES)Data.CreateObject(typeof(VeldadexCCUREES));
                es.Name = "VES-" + address;
                es.GroupID = 1;
                es.PollTime = 10;
                es.ServerIPAddress = address;
                Data.PersistObject(es);
                var host = new Host.ClientComponentHost(typeof(BRAVEBEX.Enterprise.Client.Veldadex.VeldadexESClientComponent).FullName);
                host.Select(es);
                forms.Add((LanneDex.CrossFire.Client.ClientComponentsFramework.ClientComponentForm)host.Run());
            }
            try
            {
                ((System.Windows.Forms.Button)forms[0].Controls.Find("saveButton", true).Single()).PerformClick();
                Assert.True(forms[0].Saved);
            }
            finally
            {
                // The forms are disposed in finally, so a failed assertion does not leave editor
                // windows open.
                forms.ForEach(f => f.Dispose());
            }
        }
    }
}
