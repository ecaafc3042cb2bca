using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 096's lite records of the Telmerio elevator objects, as the Telmerio add-ins (034, 042, 045,
    /// 092-095) use them: a lite's values written into its data-service object, the object stored, and
    /// a lite made over the stored object reading the same values back.
    /// </summary>
    public class TelmerioLiteTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        public static IEnumerable<object[]> LiteTypes()
        {
            return typeof(OtisEsLite).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase).IsAssignableFrom(t))
                // The schedule map is saved only under its kiosk: 044's map reads its ObjectID before it has one.
                .Where(t => t.Name != "OtisEsLandingMatrixScheduleMapLite")
                .OrderBy(t => t.Name)
                .Select(t => new object[] { t.Name });
        }

        /// <summary>A value of the property's type that differs from what a fresh lite reads.</summary>
        private static object SampleValue(Type type, object current, int seed)
        {
            if (type == typeof(int)) return 1000 + seed;
            if (type == typeof(string)) return "value " + seed;
            if (type == typeof(bool)) return !(bool)current;
            if (type == typeof(Guid)) return Guid.NewGuid();
            if (type == typeof(byte)) return (byte)(10 + seed);
            if (type == typeof(object)) return new byte[] { 1, 2, (byte)seed };
            if (type.IsEnum) return Enum.GetValues(type).Cast<object>().First(v => !v.Equals(current));
            throw new NotSupportedException(type.FullName);
        }

        [Theory]
        [MemberData(nameof(LiteTypes))]
        public void LiteValuesRoundTripThroughTheStoredObject(string liteName)
        {
            Type liteType = typeof(OtisEsLite).Assembly.GetTypes().Single(t => t.Name == liteName);
            var lite = (TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase)Activator.CreateInstance(liteType);

            // The stored properties: those whose setter writes into the lite's data object (derived
            // names with empty setters and client-only flags are left out).
            var written = new Dictionary<PropertyInfo, object>();
            var keysOf = new Dictionary<PropertyInfo, List<string>>();
            int seed = 0;
            foreach (PropertyInfo p in liteType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name).Select(g => g.First()))
            {
                var before = new Dictionary<string, object>(Values(lite.GetCoreDso()));
                object value = SampleValue(p.PropertyType, p.GetValue(lite, null), ++seed);
                p.SetValue(lite, value, null);
                var changed = Values(lite.GetCoreDso()).Where(kv => !before.ContainsKey(kv.Key) || !Equals(before[kv.Key], kv.Value)).Select(kv => kv.Key).ToList();
                if (changed.Count == 0) continue;
                // A property sharing its stored field with one set later (a display variant) is checked through that one.
                foreach (var earlier in keysOf.Where(k => k.Value.Intersect(changed).Any()).Select(k => k.Key).ToList()) { written.Remove(earlier); keysOf.Remove(earlier); }
                written[p] = value;
                keysOf[p] = changed;
            }
            Assert.NotEmpty(written);

            DataServiceObject stored = lite.GetCoreDso().ToDataServiceObject();
            Data.PersistObject(stored);
            var found = (CoreDSO)Data.FindCoreDSO(stored.GetType().FullName, "ObjectID = ?", new object[] { stored.ObjectID }, false);
            var reloaded = Activator.CreateInstance(liteType, found);

            foreach (var kv in written)
                Assert.True(Equals(kv.Value, kv.Key.GetValue(reloaded, null)) || (kv.Value is byte[] b && b.SequenceEqual((byte[])kv.Key.GetValue(reloaded, null))),
                    liteName + "." + kv.Key.Name + " read back " + kv.Key.GetValue(reloaded, null) + " after " + kv.Value + " was written");
        }

        private static Dictionary<string, object> Values(CoreDSO dso)
        {
            return (Dictionary<string, object>)typeof(CoreDSO).GetProperty("Values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dso, null);
        }

        [Fact]
        public void ElevatorSystemHealthShowsAProblemOnEitherServer()
        {
            var es = new OtisEsLite { CommunicationStatus = CommunicationStateEnum.Online, BackupCommunicationStatus = CommunicationStateEnum.Online };
            Assert.Equal(JALBERIO.Unified.Client.Core.Misc.HealthStates.Normal, es.HealthStatus);
            es.BackupCommunicationStatus = CommunicationStateEnum.Offline;
            Assert.Equal(JALBERIO.Unified.Client.Core.Misc.HealthStates.DeviceAlert, es.HealthStatus);
            es.BackupCommunicationStatus = CommunicationStateEnum.Online;
            es.CommunicationStatus = CommunicationStateEnum.Offline;
            Assert.Equal(JALBERIO.Unified.Client.Core.Misc.HealthStates.DeviceAlert, es.HealthStatus);
        }
    }
}
