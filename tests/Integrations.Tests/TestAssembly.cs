using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using Xunit.Abstractions;

// The stand-ins keep process-wide state (one in-memory data service, one journal), so test classes run one at a time,
// and the collections that start a whole driver (which leaves its threads running) come last.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Integrations.Tests.DriversLastOrderer", "Integrations.Tests")]

namespace Integrations.Tests
{
    public class DriversLastOrderer : ITestCollectionOrderer
    {
        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        private static IntPtr display;

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // Xvfb resets when its last client leaves and drops a connection made meanwhile. Mono's GDI+ opens and closes the
            // display just before WinForms opens its own, so on a loaded machine WinForms found no display and every form
            // test failed: a connection held for the whole run keeps the server from resetting.
            try { if (display == IntPtr.Zero) display = XOpenDisplay(IntPtr.Zero); }
            catch (DllNotFoundException) { }
            return testCollections.OrderBy(c => c.DisplayName.Contains("Driver") || c.DisplayName.Contains("driver"))
                .ThenBy(c => c.DisplayName);
        }
    }
}
