using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Tests.CollectionOrder", "Tests")]

namespace Tests
{
    /// <summary>
    /// The test classes run one after another in one process (NativeStandIn); they run in the order of their names, the
    /// same on every machine, so a run that passed here is the run CI makes.
    /// </summary>
    public class CollectionOrder : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
            => testCollections.OrderBy(collection => collection.DisplayName, System.StringComparer.Ordinal);
    }
}
