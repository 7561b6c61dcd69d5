/*
 * Drives the Company API from a console: it attaches console writers to the LogEvent and SumStatus
 * events, calls AddDefaultPeople, builds one new org and two people with addresses, passes both
 * people to Persist in one call, prints the counters after each stage, and then lists people,
 * orgs, locations, org types and the table names that MyContextManager reports.
 */
namespace Example
{
    using MyLogic;
    using MyModel;
    using System;
    using System.Collections.Generic;

    public class Program
    {
        public static void Main()
        {
            Company company = new Company();
            // Both handlers are attached before any other call on company, so messages raised
            // during AddDefaultPeople and Persist reach the console; the Sum handler reads the
            // counters at the moment the event fires, not from its arguments.
            company.LogEvent += (sender, e) => Console.WriteLine("Log: " + e.message + " " + e.exception);
            company.SumStatus += (sender, e) => Console.WriteLine("Sum: " + company.PersistCount + " of " + company.TotalCount + " persisted");

            company.AddDefaultPeople();
            Console.WriteLine("Default people: inserted " + company.InsertCount + ", unchanged " + company.NoChangeCount);

            // One timestamp is shared by every object built below.
            DateTime asOf = DateTime.UtcNow;
            // List.Find gives null when no org is named "Sample Org", and that null then goes into
            // John's location and org list unchecked.
            Org sampleOrg = company.GetOrgs().Find(o => o.Name == "Sample Org");
            Org newOrg = new Org(asOf, "Acme", company.GetOrgTypes().Find(t => t.Abbrev == "Corp"));
            // Ann's location and, on the next line, her org list refer to the same newOrg
            // instance.
            Person newPerson = new Person(asOf, "Ann", null, "Lee", new Loc(asOf, 789, "Oak Avenue", "OldTown", "OT", "13579", newOrg));
            newPerson.Org.Add(newOrg);
            Person john = new Person(asOf, "John", "Jay", "Smith", new Loc(asOf, 321, "Elm Road", "NiceTown", "ST", "12345", sampleOrg));
            john.Org.Add(sampleOrg);
            bool success = company.Persist(new List<Person> { newPerson, john });
            Console.WriteLine("Persist " + (success ? "succeeded" : "failed") + ": inserted " + company.InsertCount
                + ", updated " + company.UpdateCount + ", unchanged " + company.NoChangeCount + ", total " + company.TotalCount);

            company.GetPeople().ForEach(p => Console.WriteLine("Person: " + p.ToString(2) + ", at " + Loc.ToString(p.Loc, 0)));
            company.GetOrgs().ForEach(o => Console.WriteLine("Org: " + o));
            company.GetLocs().ForEach(l => Console.WriteLine("Loc: " + l));
            company.GetOrgTypes().ForEach(t => Console.WriteLine("Org type: " + t.ToString(1)));
            Console.WriteLine("Tables: " + string.Join(", ", MyContextManager.Tables().ConvertAll(t => t.Name)));
        }
    }
}
