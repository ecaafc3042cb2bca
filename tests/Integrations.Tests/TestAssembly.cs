using System.Collections.Generic;
using System.Linq;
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
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.Contains("Driver") || c.DisplayName.Contains("driver"))
                .ThenBy(c => c.DisplayName);
        }
    }
}
