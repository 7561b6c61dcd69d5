using System.Linq;
using MyLogic;
using Xunit;

// Every test shares the one in-memory database of the process, and MyContextManager.Initialize is not made
// for concurrent first calls: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    public class CompanyTests
    {
        [Fact]
        public void NewCompanySeedsTheDefaultOrgTypes()
        {
            var orgTypes = new Company().GetOrgTypes();

            Assert.Equal(new[] { "Corporation", "Non-Profit", "Private", "Open", "Closed" },
                new[] { "Corp", "NonProf", "Private", "Open", "Closed" }.Select(a => orgTypes.Single(t => t.Abbrev == a).Name));
        }
    }
}
