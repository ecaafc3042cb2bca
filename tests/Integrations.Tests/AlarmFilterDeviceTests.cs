/*
 * Tests Common.GetDevices, which scans a folder's assemblies for types that implement
 * IAlarmFilterSupported. The test copies its own assembly, which holds AlarmCapablePanel, into a
 * fresh temporary folder. It expects exactly one device, named from TypeDescription, whose
 * DeviceType can be created and asked for its alarms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRAVEBEX.Enterprise.Common.AlarmFWCommonUILibrary;
using BRAVEBEX.Enterprise.Common.AlarmFWInterface;
using Xunit;

namespace Integrations.Tests
{
    public class AlarmCapablePanel : IAlarmFilterSupported
    {
        public string TypeDescription => "Test panel";

        public IEnumerable<SupportedAlarm> GetAllSupportedAlarms()
        {
            yield return new SupportedAlarm { Value = 1, Description = "Tamper" };
        }
    }

    public class AlarmFilterDeviceTests
    {
        [Fact]
        public void GetDevices_ListsEveryAlarmFilterSupportedTypeInTheFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "alarmfw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var self = typeof(AlarmCapablePanel).Assembly.Location;
                File.Copy(self, Path.Combine(folder, Path.GetFileName(self)));
                // A file with a .dll name but no assembly inside; the test expects the scan to
                // pass over it, otherwise Assert.Single would not see exactly one device.
                File.WriteAllText(Path.Combine(folder, "notanassembly.dll"), "junk");

                var devices = new Common().GetDevices(folder);

                var device = Assert.Single(devices);
                Assert.Equal("Test panel", device.Name);
                Assert.Equal(typeof(AlarmCapablePanel).FullName, device.DeviceType.FullName);
                var alarms = ((IAlarmFilterSupported)Activator.CreateInstance(device.DeviceType)).GetAllSupportedAlarms();
                Assert.Equal("Tamper", alarms.Single().Description);
                // A null folder must give an empty result rather than throw.
                Assert.Empty(new Common().GetDevices(null));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
