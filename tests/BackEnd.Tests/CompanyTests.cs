using System.Linq;
using MyLogic;
using MyModel;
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

        [Fact]
        public void AddDefaultPeopleStoresTheSamplesOnce()
        {
            var company = new Company();
            company.AddDefaultPeople();

            Assert.Equal(3, company.InsertCount);
            var people = company.GetPeople();
            foreach (var (name, loc, org) in new[] {
                ("John Jay Smith", "123 Park Street NiceTown ST 12345", "Sample Org Open Open"),
                ("Mary Jane Smith", "123 Park Street NiceTown ST 12345", "Sample Org Open Open"),
                ("Tom Jones", "456 Main Street BigTown TS 67890", "Telerik Closed Closed") })
            {
                Person person = people.Single(p => p.ToString() == name);
                Assert.Equal(loc, Loc.ToString(person.Loc, 0));
                Assert.Equal(org, Org.ToString(person.Org, 0));
            }
            Assert.Single(company.GetOrgs(), o => o.Name == "Sample Org");
            Assert.Single(company.GetOrgs(), o => o.Name == "Telerik");
            Assert.Single(company.GetLocs(), l => l.StreetName == "Park Street");
            Assert.Single(company.GetLocs(), l => l.StreetName == "Main Street");

            int orgs = company.GetOrgs().Count, locs = company.GetLocs().Count;
            company.AddDefaultPeople();

            Assert.Equal(new[] { 0, 0, 3 }, new[] { company.InsertCount, company.UpdateCount, company.NoChangeCount });
            Assert.Equal(new[] { people.Count, orgs, locs }, new[] { company.GetPeople().Count, company.GetOrgs().Count, company.GetLocs().Count });
        }
    }
}
