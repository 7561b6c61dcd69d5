/*
 * Tests the Company logic layer against the database that the whole process shares: seeding of
 * default org types, idempotent sample data, batch Persist with its counters and SumStatus event,
 * and the LogEvent path when a lookup fails. Each test builds its own Company, but rows left by
 * earlier tests stay visible. For that reason the assertions pick rows by distinctive names with
 * Single rather than counting whole tables.
 */
using System;
using System.Collections.Generic;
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

            // Each abbreviation is resolved with Single, so a missing or duplicated abbreviation
            // throws instead of failing the comparison; "Corp" must resolve to "Corporation", and
            // so on.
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
                // Person.ToString with no argument yields first, middle and last name, so the
                // expected full name picks the stored person.
                Person person = people.Single(p => p.ToString() == name);
                Assert.Equal(loc, Loc.ToString(person.Loc, 0));
                // At detail 0 an org prints its name, then its type's abbreviation and name, so
                // "Sample Org" of type Open/Open gives "Sample Org Open Open".
                Assert.Equal(org, Org.ToString(person.Org, 0));
            }
            // Several samples share one org and one location, so Single shows that each shared
            // object was stored once rather than once per person.
            Assert.Single(company.GetOrgs(), o => o.Name == "Sample Org");
            Assert.Single(company.GetOrgs(), o => o.Name == "Telerik");
            Assert.Single(company.GetLocs(), l => l.StreetName == "Park Street");
            Assert.Single(company.GetLocs(), l => l.StreetName == "Main Street");

            // These counts are taken before the rerun, so the next assertion can show that the
            // second call added no rows.
            int orgs = company.GetOrgs().Count, locs = company.GetLocs().Count;
            company.AddDefaultPeople();

            // The counters describe only the latest call: InsertCount drops from 3 to 0 and all
            // three samples count as unchanged.
            Assert.Equal(new[] { 0, 0, 3 }, new[] { company.InsertCount, company.UpdateCount, company.NoChangeCount });
            Assert.Equal(new[] { people.Count, orgs, locs }, new[] { company.GetPeople().Count, company.GetOrgs().Count, company.GetLocs().Count });
        }

        [Fact]
        public void PersistInsertsNewPeopleUpdatesChangedOnesAndSumsOnce()
        {
            var company = new Company();
            DateTime asOf = DateTime.UtcNow;
            OrgType corp = company.GetOrgTypes().Single(t => t.Abbrev == "Corp");
            Org org = new Org(asOf, "Persist Co", corp), newOrg = new Org(asOf, "New Co", corp);
            Loc home = new Loc(asOf, 1, "Persist Way", "Town", "ST", "1", org);
            // Every person built here has the same middle and last name, so the first name alone
            // tells the records apart across the two batches.
            Func<string, Loc, Org, Person> person = (first, loc, o) =>
            {
                var p = new Person(asOf, first, "Q", "Persistence", loc);
                p.Org.Add(o);
                return p;
            };
            Assert.True(company.Persist(new List<Person> { person("Amy", home, org), person("Bob", home, org) }));
            int sums = 0;
            // The handler is added after the first batch, so only the second Persist call is
            // counted.
            company.SumStatus += (sender, e) => sums++;

            // Cal is new and should be inserted, Amy has moved and should be updated, and Bob is
            // unchanged.
            Assert.True(company.Persist(new List<Person> {
                person("Cal", new Loc(asOf, 3, "New Way", "Town", "ST", "1", newOrg), newOrg),
                person("Amy", new Loc(asOf, 2, "Moved Way", "Town", "ST", "1", org), org),
                person("Bob", home, org) }));

            // InsertCount, UpdateCount, NoChangeCount and TotalCount cover the second call only,
            // 1+1+1=3, while PersistCount reaches 2 across both calls.
            Assert.Equal(new[] { 1, 1, 1, 3, 2 },
                new[] { company.InsertCount, company.UpdateCount, company.NoChangeCount, company.TotalCount, company.PersistCount });
            // SumStatus is raised once per Persist call, not once per person.
            Assert.Equal(1, sums);
            Assert.Single(company.GetPeople(), p => p.First == "Cal");
            Assert.Single(company.GetLocs(), l => l.StreetName == "New Way");
            Assert.Single(company.GetOrgs(), o => o.Name == "New Co");
            // Amy's old location is replaced, not kept beside the new one, so Single finds only
            // the moved street.
            Assert.Equal("Moved Way", company.GetPeople().Single(p => p.First == "Amy").Loc.Single().StreetName);
        }

        [Fact]
        public void PersistOfNoPeopleReturnsFalse()
        {
            var company = new Company();
            int people = company.GetPeople().Count;

            // Both null and an empty list are refused with false, and no row is written.
            Assert.False(company.Persist(null));
            Assert.False(company.Persist(new List<Person>()));
            Assert.Equal(people, company.GetPeople().Count);
        }

        [Fact]
        public void PersistLogsAFailingFind()
        {
            var company = new Company();
            // A raw context stores two equal people directly, which FindAdd would never allow, so
            // that a later lookup meets two matches.
            using (var ctx = new MyContext())
            {
                ctx.Add(new Person(DateTime.UtcNow, "Dup", null, "Twice"));
                ctx.Add(new Person(DateTime.UtcNow, "Dup", null, "Twice"));
                ctx.SaveChanges();
            }
            Exception logged = null;
            company.LogEvent += (sender, e) => logged = e.exception;

            // The lookup for a third equal person fails on the duplicates; Persist returns false
            // and hands the exception to LogEvent instead of throwing it.
            Assert.False(company.Persist(new List<Person> { new Person(DateTime.UtcNow, "Dup", null, "Twice") }));
            Assert.IsType<InvalidOperationException>(logged);
        }
    }
}
