/*
 * Round-trips alarm-filter records between the stored data-service objects and their lite wrappers
 * through the shared ClientServerConnection. Each test persists objects under a GUID-based name so
 * runs do not collide. It wraps those objects, or fresh lites, in CoreDSO and persists a lite's
 * object through GetCoreDso().ToDataServiceObject(). It then reloads by ObjectID or AlarmFilterID
 * and compares the fields.
 */
using System;
using System.Linq;
using BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects;
using BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects;
using BRAVEBEX.Enterprise.Common.AlarmFWObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 068's lite records over the alarm-filter data-service objects (076 CCureAlarmFilter, 078
    /// AlarmType/AlarmFilterMapping), as 066's editor uses them: a stored object read into a lite,
    /// edited through the lite and written back; new lites stored as new objects.
    /// </summary>
    public class AlarmFilterLiteTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        /// <summary>
        /// Fetches the stored object of type T with this ObjectID through a parameterised query;
        /// Single() fails the test if no object or several objects match.
        /// </summary>
        private static T Reload<T>(int objectId) where T : DataServiceObject
        {
            return ((DataServiceCollection)Data.FindCollection(typeof(T), "ObjectID = ?", new object[] { objectId }))
                .Cast<T>().Single();
        }

        [Fact]
        public void StoredFilterIsReadAndEditedThroughItsLiteAndWrittenBack()
        {
            string name = "Filter " + Guid.NewGuid();
            var stored = (CCureAlarmFilter)Data.CreateObject(typeof(CCureAlarmFilter));
            stored.Name = name;
            stored.Description = "panel troubles";
            stored.FilterType = "ITV2 Panel";
            stored.Enabled = true;
            stored.SendToDB = true;
            stored.SendToJournal = false;
            Data.PersistObject(stored);

            // The lite is built from a freshly reloaded copy, not from stored, so every value it
            // shows must have come back from the persisted record.
            var lite = new AlarmFilterLite(new CoreDSO(Reload<CCureAlarmFilter>(stored.ObjectID)));
            Assert.Equal(stored.ObjectID, lite.ObjectID);
            Assert.Equal(name, lite.Name);
            Assert.Equal("panel troubles", lite.Description);
            Assert.Equal("ITV2 Panel", lite.FilterType);
            Assert.True(lite.Enabled);
            Assert.True(lite.SendToDB);
            Assert.False(lite.SendToJournal);

            lite.SendToDB = false;
            lite.SendToJournal = true;
            lite.FilterType = "Galaxy Panel";
            // Writing the lite's object back must update the record under the same ObjectID: the
            // reload checks that the three edited fields changed and that the untouched Name
            // survived.
            Data.PersistObject(lite.GetCoreDso().ToDataServiceObject());

            var reloaded = Reload<CCureAlarmFilter>(stored.ObjectID);
            Assert.False(reloaded.SendToDB);
            Assert.True(reloaded.SendToJournal);
            Assert.Equal("Galaxy Panel", reloaded.FilterType);
            Assert.Equal(name, reloaded.Name);
        }

        [Fact]
        public void NewAlarmTypeAndMappingLitesAreStoredAsTheirDataServiceObjects()
        {
            var filter = (CCureAlarmFilter)Data.CreateObject(typeof(CCureAlarmFilter));
            filter.Name = "Filter " + Guid.NewGuid();
            Data.PersistObject(filter);

            // New lites carry only the foreign key AlarmFilterID to the filter persisted above;
            // the type checks confirm that each lite converts to its own data-service class before
            // it is stored.
            var alarmType = new AlarmTypeLite { AlarmFilterID = filter.ObjectID, Alarm = 7, AlarmDescription = "Line Fail" };
            var mapping = new AlarmFilterMappingLite { AlarmFilterID = filter.ObjectID, DeviceID = 42 };
            Assert.IsType<AlarmType>(alarmType.GetCoreDso().ToDataServiceObject());
            Assert.IsType<AlarmFilterMapping>(mapping.GetCoreDso().ToDataServiceObject());
            Data.PersistObject(alarmType.GetCoreDso().ToDataServiceObject());
            Data.PersistObject(mapping.GetCoreDso().ToDataServiceObject());

            // Both lookups go by AlarmFilterID, which belongs only to this test's new filter, so
            // Single() expects exactly one stored row of each type.
            var args = new object[] { filter.ObjectID };
            var storedType = ((DataServiceCollection)Data.FindCollection(typeof(AlarmType), "AlarmFilterID = ?", args)).Cast<AlarmType>().Single();
            Assert.Equal(7, storedType.Alarm);
            Assert.Equal("Line Fail", storedType.AlarmDescription);
            var storedMapping = ((DataServiceCollection)Data.FindCollection(typeof(AlarmFilterMapping), "AlarmFilterID = ?", args)).Cast<AlarmFilterMapping>().Single();
            Assert.Equal(42, storedMapping.DeviceID);

            // Read back into lites, as 066's editor does for a stored filter.
            var typeLite = new AlarmTypeLite(new CoreDSO(storedType));
            var mappingLite = new AlarmFilterMappingLite(new CoreDSO(storedMapping));
            Assert.Equal(filter.ObjectID, typeLite.AlarmFilterID);
            Assert.Equal("Line Fail", typeLite.AlarmDescription);
            Assert.Equal(42, mappingLite.DeviceID);
        }
    }
}
