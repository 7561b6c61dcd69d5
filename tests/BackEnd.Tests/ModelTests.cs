/*
 * Tests the model classes' static FindAdd, Find, AddUpdate and Persist helpers, their equality and
 * their ToString detail levels, plus the GU helpers for nulls and lists. ModelTest opens one
 * context for each test instance; xUnit creates a new instance for every test and disposes it
 * afterwards. Persist reports through its out flags whether a stored match exists and whether that
 * match was changed. Every test uses names of its own, so Same and Single hold even though the
 * database is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyModel;
using Xunit;

namespace BackEnd.Tests
{
    // Each test opens the shared database of the process and uses names that no other test uses.
    public abstract class ModelTest : IDisposable
    {
        /// <summary>
        /// A fixed timestamp makes it possible to compare dtUpdate exactly after an update dated
        /// one day later.
        /// </summary>
        protected readonly DateTime asOf = new DateTime(2026, 1, 2);
        protected readonly MyContext ctx;
        /// <summary>
        /// These fields receive Persist's out results; each call overwrites them, so every
        /// assertion reads the latest call.
        /// </summary>
        protected bool exists, updated;
        protected string log;

        protected ModelTest()
        {
            MyContextManager.Initialize();
            ctx = new MyContext();
        }

        /// <summary>
        /// Returns the stored seeded type for the enum value, so that orgs reference a type row
        /// that already exists.
        /// </summary>
        protected OrgType Type(OrgType.TypeEnum type)
        {
            return OrgType.Find(ctx, type);
        }

        public void Dispose()
        {
            ctx.Dispose();
        }
    }

    public class PersonTests : ModelTest
    {
        [Fact]
        public void FindAddReturnsTheStoredPersonWithoutAMiddleName()
        {
            Person stored = Person.FindAdd(ctx, new Person(asOf, "Nomid", null, "Findadd"));

            // The match ignores case and surrounding spaces in first and last name and treats an
            // empty middle name like null, and FindAdd returns the instance stored earlier.
            Assert.Same(stored, Person.FindAdd(ctx, new Person(asOf, " nomid ", "", "FINDADD")));
            Assert.Single(ctx.People, p => p.Last == "Findadd");

            // A middle name that differs makes a separate person, so a second row is added.
            Person withMiddle = Person.FindAdd(ctx, new Person(asOf, "Nomid", "A", "Findadd"));
            Assert.NotSame(stored, withMiddle);
            Assert.Equal(2, ctx.People.Count(p => p.Last == "Findadd"));
        }

        [Fact]
        public void PersistUpdatesTheStoredPersonWhenItsLocationsChange()
        {
            Loc loc = new Loc(asOf, 1, "Person Lane", "Town", "ST", "1");
            Person stored = Person.FindAdd(ctx, new Person(asOf, "Perry", "P", "Persist", loc));

            // For a person with no stored match, Persist still returns true and reports that
            // nothing existed.
            Assert.True(Person.Persist(ctx, new Person(asOf, "Unknown", "U", "Persist"), out exists, out updated, out log));
            Assert.False(exists);
            Person.Persist(ctx, new Person(asOf, "Perry", "P", "Persist", loc), out exists, out updated, out log);
            Assert.True(exists);
            Assert.False(updated);
            Loc moved = new Loc(asOf, 2, "Moved Lane", "Town", "ST", "1");
            // Only the location differs, so the stored person is updated in place and takes the
            // incoming Loc object and the newer timestamp.
            Person.Persist(ctx, new Person(asOf.AddDays(1), "Perry", "P", "Persist", moved), out exists, out updated, out log);
            Assert.True(updated);
            Assert.Same(moved, stored.Loc.Single());
            Assert.Equal(asOf.AddDays(1), stored.dtUpdate);
        }

        [Fact]
        public void EqualsComparesNamesAndOrgs()
        {
            Person person = new Person(asOf, "Ed", null, "Equal");

            // Equality ignores the timestamp but compares the middle name and the org list.
            Assert.Equal(person, new Person(asOf.AddDays(1), "Ed", null, "Equal"));
            Assert.NotEqual(person, new Person(asOf, "Ed", "M", "Equal"));
            Person withOrg = new Person(asOf, "Ed", null, "Equal");
            withOrg.Org.Add(new Org(asOf, "Equal Org", null));
            Assert.NotEqual(person, withOrg);
        }

        [Fact]
        public void ToStringAddsTheOrgsAtDetailTwo()
        {
            Person person = new Person(asOf, "Tess", "T", "String");
            person.Org.Add(new Org(asOf, "String Org", new OrgType("Abv", "Name")));

            Assert.Equal("Tess T String", person.ToString(0));
            // Detail 2 appends each org in its own printed form, giving name, abbreviation and
            // type name.
            Assert.Equal("Tess T String String Org Abv Name", person.ToString(2));
            // A middle name made only of spaces is left out, so no double space appears.
            Assert.Equal("Tess String", new Person(asOf, "Tess", " ", "String").ToString(0));
        }
    }

    public class OrgTests : ModelTest
    {
        [Fact]
        public void FindAddReturnsTheStoredOrg()
        {
            Org stored = Org.FindAdd(ctx, new Org(asOf, "FindAdd Org", Type(OrgType.TypeEnum.Corp)));

            // Org names are matched without regard to case.
            Assert.Same(stored, Org.FindAdd(ctx, new Org(asOf, "findadd org", Type(OrgType.TypeEnum.Corp))));
            Assert.Single(ctx.Orgs, o => o.Name == "FindAdd Org");
        }

        [Fact]
        public void PersistUpdatesTheStoredOrgWhenItsTypeChanges()
        {
            Org stored = Org.FindAdd(ctx, new Org(asOf, "Persist Org", Type(OrgType.TypeEnum.Corp)));

            Org.Persist(ctx, new Org(asOf, "Unknown Org", Type(OrgType.TypeEnum.Corp)), out exists, out updated, out log);
            Assert.False(exists);
            Org.Persist(ctx, new Org(asOf, "Persist Org", Type(OrgType.TypeEnum.Corp)), out exists, out updated, out log);
            Assert.True(exists);
            Assert.False(updated);
            // Only the org type differs, so the stored org is updated and now points to the
            // NonProf type.
            Assert.True(Org.Persist(ctx, new Org(asOf, "Persist Org", Type(OrgType.TypeEnum.NonProf)), out exists, out updated, out log));
            Assert.True(updated);
            Assert.Equal("NonProf", stored.OrgType.Abbrev);
        }

        [Fact]
        public void EqualsComparesNameAndType()
        {
            Org org = new Org(asOf, "Equal Org", new OrgType("Abv", "Name"));

            Assert.Equal(org, new Org(asOf.AddDays(1), "Equal Org", new OrgType("Abv", "Name")));
            Assert.NotEqual(org, new Org(asOf, "Equal Org", new OrgType("Other", "Name")));
        }

        [Fact]
        public void ToStringAddsTheLocationsAtDetailTwo()
        {
            Org org = new Org(asOf, "String Org", new OrgType("Abv", "Name"));
            org.Loc.Add(new Loc(asOf, 5, "String Street", "Town", "ST", "9"));

            Assert.Equal("String Org Abv Name", org.ToString(0));
            // Detail 2 appends each location as number, street, city, state and zip.
            Assert.Equal("String Org Abv Name 5 String Street Town ST 9", org.ToString(2));
        }
    }

    public class LocTests : ModelTest
    {
        [Fact]
        public void FindAddReturnsTheStoredLocAtTheSameNumberOnly()
        {
            Loc stored = Loc.FindAdd(ctx, new Loc(asOf, 1, "FindAdd Street", "Town", null, "1"));

            // Street and city are matched without regard to case, and a null state matches a null
            // state.
            Assert.Same(stored, Loc.FindAdd(ctx, new Loc(asOf, 1, "findadd street", "TOWN", null, "1")));
            // A different street number makes a different location even when all other fields
            // match.
            Loc other = Loc.FindAdd(ctx, new Loc(asOf, 2, "FindAdd Street", "Town", null, "1"));
            Assert.NotSame(stored, other);
            Assert.Equal(new[] { 1, 2 }, ctx.Locs.Where(l => l.StreetName == "FindAdd Street").Select(l => l.StreetNum).OrderBy(n => n));
            Assert.Same(other, Loc.Find(ctx, new Loc(asOf, 2, "FindAdd Street", "Town", null, "1")));
            // A state of "ST" does not match the stored null state, so a new row is added.
            Assert.NotSame(stored, Loc.FindAdd(ctx, new Loc(asOf, 1, "FindAdd Street", "Town", "ST", "1")));
        }

        [Fact]
        public void PersistKnowsTheStoredLocByItsNumber()
        {
            Loc stored = Loc.FindAdd(ctx, new Loc(asOf, 1, "Persist Street", "Town", "ST", "1"));

            Loc.Persist(ctx, new Loc(asOf, 1, "Unknown Street", "Town", "ST", "1"), out exists, out updated, out log);
            Assert.False(exists);
            Loc.Persist(ctx, new Loc(asOf, 1, "Persist Street", "Town", "ST", "1"), out exists, out updated, out log);
            Assert.True(exists);
            Assert.False(updated);
            // Number 7 matches no stored location, so Persist adds a new one and leaves the stored
            // row at number 1.
            Assert.True(Loc.Persist(ctx, new Loc(asOf, 7, "Persist Street", "Town", "ST", "1"), out exists, out updated, out log));
            Assert.False(exists);
            Assert.Equal(1, stored.StreetNum);
        }

        [Fact]
        public void EqualsComparesEveryField()
        {
            Loc loc = new Loc(asOf, 5, "Equal Street", "Town", "ST", "9");

            Assert.Equal(loc, new Loc(asOf.AddDays(1), 5, "Equal Street", "Town", "ST", "9"));
            // Every address field counts, including a null state and the street number; only the
            // timestamp is ignored.
            Assert.NotEqual(loc, new Loc(asOf, 5, "Equal Street", "Town", null, "9"));
            Assert.NotEqual(loc, new Loc(asOf, 6, "Equal Street", "Town", "ST", "9"));
            Assert.Equal("5 Equal Street Town ST 9", loc.ToString(0));
        }
    }

    public class OrgTypeTests : ModelTest
    {
        [Fact]
        public void AddUpdateRenamesTheStoredTypeAndRefusesABlankAbbrev()
        {
            OrgType stored = OrgType.AddUpdate(ctx, new OrgType("AddUpd", "Before"));

            // Abbreviations are matched without regard to case, and AddUpdate renames the stored
            // type instead of adding a second one.
            Assert.Same(stored, OrgType.AddUpdate(ctx, new OrgType("addupd", "After")));
            Assert.Equal("After", stored.Name);
            // A blank abbreviation returns null.
            Assert.Null(OrgType.AddUpdate(ctx, new OrgType(" ", "Blank")));
        }

        [Fact]
        public void PersistUpdatesTheStoredTypeWhenItsNameChanges()
        {
            OrgType stored = OrgType.AddUpdate(ctx, new OrgType("PersistT", "Before"));

            OrgType.Persist(ctx, new OrgType("UnknownT", "Before"), out exists, out updated, out log);
            Assert.False(exists);
            OrgType.Persist(ctx, new OrgType("PersistT", "Before"), out exists, out updated, out log);
            Assert.True(exists);
            Assert.False(updated);
            Assert.True(OrgType.Persist(ctx, new OrgType("PersistT", "After"), out exists, out updated, out log));
            Assert.True(updated);
            Assert.Equal("After", stored.Name);
        }

        [Fact]
        public void EqualsAndToStringUseAbbrevAndName()
        {
            // The enum constructor sets the abbreviation to the enum's name, so it equals a type
            // built from the string "Open".
            OrgType type = new OrgType(OrgType.TypeEnum.Open, "Name");

            Assert.Equal(type, new OrgType("Open", "Name"));
            Assert.NotEqual(type, new OrgType("Open", "Other"));
            // Detail 0 prints the abbreviation alone; detail 1 adds the name.
            Assert.Equal("Open", type.ToString(0));
            Assert.Equal("Open Name", type.ToString(1));
        }
    }

    public class MyBaseTests : ModelTest
    {
        [Fact]
        public void FindGivenAnotherClassThrows()
        {
            // Find throws ArgumentException when the argument belongs to another model class.
            Assert.Throws<ArgumentException>(() => new Person().Find(ctx, new Loc()));
            Assert.Throws<ArgumentException>(() => new Org().Find(ctx, new Person()));
            Assert.Throws<ArgumentException>(() => new Loc().Find(ctx, new Org()));
        }
    }

    public class GUTests
    {
        [Fact]
        public void NullEqualsTreatsNullsCaseAndListOrder()
        {
            Assert.True(GU.NullEquals((string)null, null));
            Assert.False(GU.NullEquals(null, "a"));
            Assert.True(GU.NullEquals("A", "a", StringComparison.OrdinalIgnoreCase));
            Assert.False(GU.NullEquals("A", "a", StringComparison.Ordinal));
            Assert.False(GU.NullEquals((int?)1, null));
            IList<string> ab = new List<string> { "a", "b" };
            // Lists count as equal when they hold the same items in any order, but not when their
            // lengths differ or one of them is null.
            Assert.True(GU.NullEquals(ab, new List<string> { "b", "a" }));
            Assert.False(GU.NullEquals(ab, new List<string> { "a" }));
            Assert.False(GU.NullEquals(ab, null));
        }

        [Fact]
        public void AddIfNewAddsOnlyAMissingItem()
        {
            IList<string> list = new List<string> { "a" };

            // Null and an item already present are refused with false; a new item is appended at
            // the end.
            Assert.False(GU.AddIfNew(list, null));
            Assert.False(GU.AddIfNew(list, "a"));
            Assert.True(GU.AddIfNew(list, "b"));
            Assert.Equal(new[] { "a", "b" }, list);
        }

        [Fact]
        public void AssignIfNotEqualCopiesOnlyADifferentList()
        {
            IList<string> list = new List<string> { "a", "b" };

            // A list with the same items in another order counts as equal and is left untouched; a
            // different list replaces the contents in place.
            Assert.False(GU.AssignIfNotEqual(list, new List<string> { "b", "a" }));
            Assert.Equal(new[] { "a", "b" }, list);
            Assert.True(GU.AssignIfNotEqual(list, new List<string> { "c" }));
            Assert.Equal(new[] { "c" }, list);
        }
    }
}
