/*
 * Runs the elevator-system objects against the in-memory data service singleton, which every test
 * shares. Save rules fail through DataServiceException, whose Message is the refusal key the tests
 * compare. The floor strategy's flags are checked directly. Every concrete lite type is
 * round-tripped by reflection: setters are matched to the store keys they change, then saved,
 * reloaded and read back. A WinForms test drives the elevator-system editor through save-refused
 * and save-accepted paths. Guid-based names and tags keep one test's saved objects from tripping
 * another test's uniqueness rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BRAVEBEX.Enterprise.Common.BelreRenStatergy;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// The BelreRen/TK ("ElleTia") objects: 114's C•CURE objects' save rules (run by the data service's
    /// save through Validate), 009's event-server strategy, and 107's lite records round-tripping their
    /// values through the stored 085/114 objects.
    /// </summary>
    public class BelreRenTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        /// <summary>
        /// Builds a floor that is not yet saved, fixed to elevator object 1, and leaves saving and
        /// any refusal to the caller.
        /// </summary>
        private static LanlaVelFloor NewFloor(Guid es, string name, int index)
        {
            var floor = (LanlaVelFloor)Data.CreateObject(typeof(LanlaVelFloor));
            floor.ElevatorGUID = es;
            floor.ElevatorObjectID = 1;
            floor.Name = name;
            floor.LandingIndex = index;
            return floor;
        }

        /// <summary>
        /// Fails the test if the save succeeds or throws another exception type; otherwise returns
        /// the refusal key.
        /// </summary>
        private static string Refusal(Action save)
        {
            return Assert.Throws<DataServiceException>(save).Message;
        }

        [Fact]
        public void EliAndRcgifLinkStatesSerializeUnderTheirDataContract()
        {
            // built in 056 (112's copies are left out of its build)
            foreach (string name in new[] { "EliPrimary", "EliBackup", "RcgifPrimary", "RcgifBackup" })
            {
                // Passing true to GetType makes a type that cannot be loaded fail the test instead
                // of yielding null.
                Type type = Type.GetType("BRAVEBEX.Enterprise.Objects.BelriBex." + name + "CommunicationStateEnum, BRAVEBEX.Enterprise", true);
                object online = Enum.Parse(type, "Online");
                var serializer = new System.Runtime.Serialization.DataContractSerializer(type);
                using (var stream = new System.IO.MemoryStream())
                {
                    serializer.WriteObject(stream, online);
                    // The stream is rewound so ReadObject reads what was just written, not from
                    // the end.
                    stream.Position = 0;
                    Assert.Equal(online, serializer.ReadObject(stream));
                }
            }
        }

        [Fact]
        public void FloorSaveRefusesAnIndexOutside1To128AndANameTakenInTheSameSystem()
        {
            // A fresh system pair per run keeps floors left by other runs out of the name check.
            Guid es = Guid.NewGuid(), otherEs = Guid.NewGuid();
            string name = "Lobby " + Guid.NewGuid();

            // 0 and 129 sit just outside the accepted range 1 to 128, so each bound is checked on
            // its refused side.
            Assert.Equal("TK_LandingIndexValidate", Refusal(() => Data.PersistObject(NewFloor(es, name, 0))));
            Assert.Equal("TK_LandingIndexValidate", Refusal(() => Data.PersistObject(NewFloor(es, name, 129))));

            // 128 is the highest accepted index, so saving it checks the upper bound on its
            // accepted side.
            var first = NewFloor(es, name, 128);
            Data.PersistObject(first);
            Assert.True(first.ObjectID > 0);
            // An unfiled floor is filed under its elevator system.
            Assert.Equal(1, first.FolderID);

            // Same system and same name with a valid, different index of 2, so only the name can
            // cause this refusal.
            Assert.Equal("LandingNotUnique", Refusal(() => Data.PersistObject(NewFloor(es, name, 2))));
            // The same name on another system's floor is allowed.
            Data.PersistObject(NewFloor(otherEs, name, 2));
        }

        [Fact]
        public void KioskSaveRefusesATakenNameAddressOrDoor()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Math.Abs of the remainder is 0 to 99999, and adding 1 gives an index in 1 to 100000
            // tied to this run's tag.
            int address = Math.Abs(tag.GetHashCode() % 100000) + 1;
            LanlaVelKiosk Kiosk(string name, int index, int door)
            {
                var k = (LanlaVelKiosk)Data.CreateObject(typeof(LanlaVelKiosk));
                k.Name = name; k.KioskIndex = index; k.DoorID = door;
                return k;
            }

            // The first kiosk uses the address as both its index and its door, so later kiosks can
            // collide on either one.
            Data.PersistObject(Kiosk("Kiosk " + tag, address, address));
            // Only the name is reused here; the index is new and the door is 0.
            Assert.Equal("KioskNotUnique", Refusal(() => Data.PersistObject(Kiosk("Kiosk " + tag, address + 1, 0))));
            // Only the index is reused; the name is new and the door is 0.
            Assert.Equal("TKKioskIndexNotUnique", Refusal(() => Data.PersistObject(Kiosk("Other " + tag, address, 0))));
            // Only the door is reused; the name and index are new.
            Assert.Equal("DoorNotUnique", Refusal(() => Data.PersistObject(Kiosk("Other " + tag, address + 1, address))));
            // No door (0) may be shared.
            Data.PersistObject(Kiosk("Other " + tag, address + 1, 0));
            // A second kiosk with door 0 also saves, showing that 0 is left out of the door
            // uniqueness check.
            Data.PersistObject(Kiosk("Third " + tag, address + 2, 0));
        }

        [Fact]
        public void ElevatorSystemAddressMustBeADottedQuad()
        {
            // The system is built directly and never saved; ValidateIPAddress is called on its
            // own, outside any save.
            var es = new LanlaVelES();
            // An unset address reads as the default one, which passes.
            es.ServerIPAddress = "";
            Assert.Equal("192.168.0.1", es.ServerIPAddress);
            es.ValidateIPAddress();
            // Three octets instead of four is refused.
            es.ServerIPAddress = "127.0.0";
            Assert.Equal("IPAddressNotValid", Assert.Throws<DataServiceException>(() => es.ValidateIPAddress()).Message);
            // Four octets, but 256 is above the 255 an octet can hold.
            es.ServerIPAddress = "127.0.0.256";
            Assert.Equal("IPAddressNotValid", Assert.Throws<DataServiceException>(() => es.ValidateIPAddress()).Message);
            es.ServerIPAddress = "127.0.0.1";
            es.ValidateIPAddress();
        }

        [Fact]
        public void FloorStrategyNeverDirectExecutesNorKeepsACauseList()
        {
            var strategy = new BelreRenFloorStrategy();
            var key = new ObjectKey(typeof(LanlaVelFloor), new object[] { 1 });
            Assert.False(strategy.CanDirectExecute(key));
            Assert.False(strategy.ManageCauseList(key));
        }

        [Fact]
        public void LandingMatrixScheduleMapIsSavedUnderItsKiosk()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var kiosk = (LanlaVelKiosk)Data.CreateObject(typeof(LanlaVelKiosk));
            kiosk.Name = "Kiosk " + tag;
            // Adding 200000 keeps this index clear of the 1 to 100000 range the kiosk test uses,
            // so the index rule cannot clash between them.
            kiosk.KioskIndex = Math.Abs(tag.GetHashCode() % 100000) + 200000;
            var map = (BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESLandingMatrixScheduleMap)Data.CreateObject(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESLandingMatrixScheduleMap));
            // 12345 is not the kiosk's id; after the save, the map's KioskObjectID equals the
            // kiosk's new ObjectID, so saving the parent rewrites it.
            map.KioskObjectID = 12345;
            kiosk.Container.Add(map);
            Data.PersistObject(kiosk);
            Assert.True(kiosk.ObjectID > 0);
            Assert.Equal(kiosk.ObjectID, map.KioskObjectID);
        }

        // The schedule/door/register-call map lites (their objects are saved only as children of a kiosk
        // or a call, see LandingMatrixScheduleMapIsSavedUnderItsKiosk) are left out of the round trip.
        private static readonly string[] ChildMapLites = { "BelreRenESLandingMatrixScheduleMapLite", "BelreRenEsDecOperationModeScheduleMapLite", "DRATENEXElevatorDirectDoorMapLite", "DRATENEXRegisterCallMapObjectLite" };

        public static IEnumerable<object[]> LiteTypes()
        {
            // Yields one theory row per concrete lite type with a parameterless constructor,
            // sorted by name; the test looks the type up again from its name.
            return typeof(BelreRenESFloorLite).Assembly.GetTypes()
                .Where(t => !ChildMapLites.Contains(t.Name) && !t.IsAbstract && typeof(TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.Name)
                .Select(t => new object[] { t.Name });
        }

        /// <summary>
        /// Returns a value that differs from the property's current one so the change shows in the
        /// store. Ints and bytes differ per seed, bools are flipped, and enums take the first
        /// member not equal to the current one. A single-member enum returns current, and other
        /// types return null; either way the property is skipped.
        /// </summary>
        private static object SampleValue(Type type, object current, int seed)
        {
            if (type == typeof(int)) return 1 + seed;
            if (type == typeof(string)) return "value " + seed;
            if (type == typeof(bool)) return !(bool)current;
            if (type == typeof(Guid)) return Guid.NewGuid();
            if (type == typeof(byte)) return (byte)(10 + seed);
            if (type.IsEnum) return Enum.GetValues(type).Cast<object>().FirstOrDefault(v => !v.Equals(current)) ?? current;
            return null;
        }

        [Theory]
        [MemberData(nameof(LiteTypes))]
        public void LiteValuesRoundTripThroughTheStoredObject(string liteName)
        {
            // Single also fails the test if two types in the assembly share the name.
            Type liteType = typeof(BelreRenESFloorLite).Assembly.GetTypes().Single(t => t.Name == liteName);
            var lite = (TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase)Activator.CreateInstance(liteType);

            // written maps each checked property to the value set on it; keysOf maps it to the
            // store keys its setter changed.
            var written = new Dictionary<PropertyInfo, object>();
            var keysOf = new Dictionary<PropertyInfo, List<string>>();
            int seed = 0;
            foreach (PropertyInfo p in liteType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name).Select(g => g.First()))
            {
                // The store dictionary is live, so it is copied before each setter to diff exactly
                // what that setter touched.
                var before = new Dictionary<string, object>(Values(lite.GetCoreDso()));
                object current;
                // Getters that throw on a blank lite are skipped rather than failing the test.
                try { current = p.GetValue(lite, null); } catch (TargetInvocationException) { continue; }
                object value = SampleValue(p.PropertyType, current, ++seed);
                if (value == null) continue;
                try { p.SetValue(lite, value, null); } catch (TargetInvocationException) { continue; }
                // Keys that are new or hold a different value after the set are the ones this
                // property writes.
                var changed = Values(lite.GetCoreDso()).Where(kv => !before.ContainsKey(kv.Key) || !Equals(before[kv.Key], kv.Value)).Select(kv => kv.Key).ToList();
                // A setter that never reaches the store cannot survive a save, so it is not
                // checked.
                if (changed.Count == 0) continue;
                // When a later property writes a key an earlier one also wrote, the earlier
                // expectation is dropped. For example, if A and then B both set key X, only B's
                // value should read back.
                foreach (var earlier in keysOf.Where(k => k.Value.Intersect(changed).Any()).Select(k => k.Key).ToList()) { written.Remove(earlier); keysOf.Remove(earlier); }
                written[p] = value;
                keysOf[p] = changed;
            }
            // At least one property must reach the store, or the round trip would check nothing.
            Assert.NotEmpty(written);

            DataServiceObject stored = lite.GetCoreDso().ToDataServiceObject();
            Data.PersistObject(stored);
            // Looking the object up by ObjectID reads it back from the data service, not from the
            // in-memory instance that was saved.
            var found = (CoreDSO)Data.FindCoreDSO(stored.GetType().FullName, "ObjectID = ?", new object[] { stored.ObjectID }, false);
            // Builds the lite through its constructor that takes the found CoreDSO, which is how
            // values reach the getters after reload.
            var reloaded = Activator.CreateInstance(liteType, found);

            foreach (var kv in written)
                Assert.True(Equals(kv.Value, kv.Key.GetValue(reloaded, null)),
                    liteName + "." + kv.Key.Name + " read back " + kv.Key.GetValue(reloaded, null) + " after " + kv.Value + " was written");
        }

        /// <summary>
        /// The store values are exposed only through a non-public property, so it is read by
        /// reflection; the live dictionary is returned, not a copy.
        /// </summary>
        private static Dictionary<string, object> Values(CoreDSO dso)
        {
            return (Dictionary<string, object>)typeof(CoreDSO).GetProperty("Values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dso, null);
        }
    }
}

namespace Integrations.Tests
{
    /// <summary>074's BelreRen elevator-system component in the CrossFire client stand-in: its edit executor opens
    /// BelreRenESEditor in the editor window over the in-memory data service (WinForms: run under xvfb-run).</summary>
    public class BelreRenClientTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        private static T Field<T>(System.Windows.Forms.Form form, string name) where T : System.Windows.Forms.Control
        {
            // Searches nested containers too; Single fails the test if the control is missing or
            // its name is used twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ES_editor_saves_the_elevator_system_and_refuses_an_invalid_address()
        {
            Data.PersistObject(new TKECCUREGlobalSettings { Name = "TK " + Guid.NewGuid(), CommunicationMode = BRAVEBEX.Enterprise.Common.IxteRex.CommunicationModeEnumClass.CommunicationModeEnum.Unicast });
            var es = new LanlaVelES { Name = "ES " + Guid.NewGuid(), GroupID = 1, ServerIPAddress = "127.0.0.1", ServerIPAddressSubnetMask = "255.255.255.0" };
            Data.PersistObject(es);
            // The host is built from the component's type name; Select and then Run open its
            // editor on this system.
            var host = new Host.ClientComponentHost(typeof(BRAVEBEX.Enterprise.Client.BelreRen.BelreRenESClientComponent).FullName);
            host.Select(es);

            using (var form = (LanneDex.CrossFire.Client.ClientComponentsFramework.ClientComponentForm)host.Run())
            {
                Assert.Equal("127.0.0.1", Field<System.Windows.Forms.TextBox>(form, "txtServerIPAddress").Text);
                Field<System.Windows.Forms.NumericUpDown>(form, "numGroupID").Value = 4;
                // The last octet 300 is above 255, so the address is invalid and this save must be
                // refused.
                Field<System.Windows.Forms.TextBox>(form, "txtIpAddress1").Text = "127.0.0.300";
                Field<System.Windows.Forms.Button>(form, "saveButton").PerformClick();
                Assert.False(form.Saved);
                // The refused save also drops the group change: the stored group is still 1, not
                // 4.
                Assert.Equal(1, ((LanlaVelES)Data.FindObject(es.ObjectKey)).GroupID);

                // On the same form the group is still 4, so this save writes both edits at once.
                Field<System.Windows.Forms.TextBox>(form, "txtIpAddress1").Text = "127.0.0.2";
                Field<System.Windows.Forms.Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            var saved = (LanlaVelES)Data.FindObject(es.ObjectKey);
            Assert.Equal(4, saved.GroupID);
            Assert.Equal("127.0.0.2", saved.IpAddress1);
            // The subnet mask was never edited and still holds its saved value, so saving the
            // editor leaves untouched fields as they were.
            Assert.Equal("255.255.255.0", saved.ServerIPAddressSubnetMask);
        }
    }
}
