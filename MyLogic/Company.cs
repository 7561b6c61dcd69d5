/*
 * Saves lists of Person records and reads back full tables of people, locations, organizations and
 * organization types, each operation using its own MyContext. Persist hands every person to
 * Person.Persist in parallel, sorts the result into insert, update and unchanged counters, and
 * saves each context separately. Each counter change raises GuiStatus at most about once per 1.1
 * seconds, and one SumStatus follows each Persist run. LogEvent carries messages and exceptions to
 * subscribers. The constructor calls MyContextManager.Initialize, so contexts are only created
 * after that call.
 */
#pragma warning disable 1591

namespace MyLogic
{
    using MyModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class Company
    {
        #region Counters

        /// <summary>
        /// Backing counters for the properties below; Persist updates them from parallel threads
        /// only while holding _countLock.
        /// </summary>
        private int _InsertCount;

        private int _UpdateCount;

        private int _NoChangeCount;

        private int _TotalCount;

        /// <summary>
        /// Shared by all parallel Persist iterations so each read, increment and write of a counter
        /// completes before another thread changes it.
        /// </summary>
        private readonly object _countLock = new object();

        public int PersistCount
        {
            // Counts only rows written: 4 inserts and 3 updates give 7, while unchanged people are
            // left out.
            get { return _InsertCount + _UpdateCount; }
        }

        public int InsertCount
        {
            get { return _InsertCount; }
            set
            {
                // Every assignment, including each increment and each reset to zero, asks for a
                // GUI update, which FireGuiStatus may drop.
                _InsertCount = value;
                FireGuiStatus();
            }
        }

        public int UpdateCount
        {
            get { return _UpdateCount; }
            set
            {
                _UpdateCount = value;
                FireGuiStatus();
            }
        }

        public int NoChangeCount
        {
            get { return _NoChangeCount; }
            set
            {
                _NoChangeCount = value;
                FireGuiStatus();
            }
        }

        public int TotalCount
        {
            get { return _TotalCount; }
            set
            {
                _TotalCount = value;
                FireGuiStatus();
            }
        }

        /// <summary>
        /// Handler for SumStatus event.
        /// </summary>
        public delegate void SumStatusHandler(Object sender, EventArgs e);
        /// <summary>
        /// This event is intended to notify of persistence summary (should invoke once per run).
        /// </summary>
        public event SumStatusHandler SumStatus = null;
        /// <summary>
        /// Used for GUI status update, if configured to do so.
        /// </summary>
        private DateTime _Last_FireSumStatus = DateTime.MinValue;
        /// <summary>
        /// Fire this event.
        /// </summary>
        protected void FireSumStatus()
        {
            if (SumStatus != null)
            {
                // Throttle: the first call always passes because the last time starts at MinValue,
                // and a later call within 2.2 seconds of the previous event is skipped, so a
                // second Persist finishing that soon raises no summary.
                if ((DateTime.Now - _Last_FireSumStatus).TotalSeconds > 2.2)
                {
                    _Last_FireSumStatus = DateTime.Now;
                    SumStatus(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Handler for GuiStatus event.
        /// </summary>
        public delegate void GuiStatusHandler(Object sender, EventArgs e);
        /// <summary>
        /// This event is intended to notify of current progress on GUI (UI) (should invoke frequently).
        /// </summary>
        public event GuiStatusHandler GuiStatus = null;
        /// <summary>
        /// Used for GUI status update, if configured to do so.
        /// </summary>
        private DateTime _Last_FireGuiStatus = DateTime.MinValue;
        /// <summary>
        /// Fire this event.
        /// </summary>
        protected void FireGuiStatus()
        {
            if (GuiStatus != null)
            {
                // With 500 counter changes in half a second, only the first change after a 1.1
                // second gap raises the event, so subscribers should read the counters rather than
                // count events.
                if ((DateTime.Now - _Last_FireGuiStatus).TotalSeconds > 1.1)
                {
                    _Last_FireGuiStatus = DateTime.Now;
                    GuiStatus(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Class for LogEvent arguments.
        /// </summary>
        public class LogEventArgs : EventArgs
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="message">Log message.</param>
            /// <param name="exception">Exception, if any.</param>
            public LogEventArgs(string message, Exception exception = null)
            {
                this.message = message;
                this.exception = exception;
            }
            /// <summary>
            /// Log message.
            /// </summary>
            public string message { get; set; }
            /// <summary>
            /// Exception, if any.
            /// </summary>
            public Exception exception { get; set; }
        }
        /// <summary>
        /// Handler for LogEvent event.
        /// </summary>
        public delegate void LogEventHandler(Object sender, LogEventArgs e);
        /// <summary>
        /// This event is intended to notify of an event for logging (should invoke infrequently).
        /// </summary>
        public event LogEventHandler LogEvent = null;
        /// <summary>
        /// Fire this event.
        /// </summary>
        public bool FireLogEvent(string message, Exception exception = null)
        {
            if (LogEvent != null)
            {
                // The event runs on the calling thread, so during Persist handlers can run on
                // several worker threads at once.
                LogEvent(this, new LogEventArgs(message, exception));
                return true;
            }
            // False tells the caller that nobody received the message.
            return false;
        }
        #endregion Counters

        /// <summary>
        /// Constructor
        /// </summary>
        public Company()
        {
            MyModel.MyContextManager.Initialize();
        }

        /// <summary>
        /// Persists the specified people.
        /// </summary>
        /// <param name="people">The people.</param>
        public bool Persist(List<Person> people)
        {
            // Null or empty input returns before the counters are reset, so counts from an earlier
            // run stay visible.
            if (people == null || people.Count <= 0)
            {
                return false;
            }

            bool success = true;
            // The chained assignment resets all three counters to zero, and each assignment
            // triggers its own GUI status check.
            UpdateCount = InsertCount = NoChangeCount = 0;
            TotalCount = people.Count;
            ParallelOptions parallelOptions = new ParallelOptions();
            // Uses three quarters of the processors, rounded down: 8 give 6, and 1 gives 0, which
            // Math.Max raises to 1.
            parallelOptions.MaxDegreeOfParallelism = Math.Max(1, Environment.ProcessorCount * 3 / 4);
            Parallel.ForEach(people, parallelOptions, person =>
            {
                try
                {
                    // Each person gets its own context, which is created and disposed within that
                    // iteration and never shared across threads.
                    using (MyContext ctx = new MyContext())
                    {
                        bool isExist, isChanged;
                        string messageString;
                        // A true result means Person.Persist handled the person, and isExist and
                        // isChanged decide which counter grows. A non-blank message is logged even
                        // on success.
                        if (Person.Persist(ctx, person, out isExist, out isChanged, out messageString))
                        {
                            if (!string.IsNullOrWhiteSpace(messageString))
                            {
                                FireLogEvent(messageString);
                            }
                            if (isExist)
                            {
                                if (isChanged)
                                {
                                    // The increment sits inside the lock because ++ on a property
                                    // is a separate get and set that another thread could
                                    // interleave.
                                    lock (_countLock) { UpdateCount++; }
                                }
                                else
                                {
                                    lock (_countLock) { NoChangeCount++; }
                                }
                            }
                            else
                            {
                                lock (_countLock) { InsertCount++; }
                                // Only new people are attached to the context here, so the
                                // SaveChanges below inserts them.
                                ctx.Add(person);
                            }
                        }
                        else
                        {
                            // A false result increments no counter, so Total can exceed the sum of
                            // the three counters.
                            success = false;
                        }
                        // Runs for every outcome, including a false result from Person.Persist.
                        ctx.SaveChanges();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged with a null message and marks the run failed, while
                    // the other people keep being processed.
                    FireLogEvent(null, ex);
                    success = false;
                }
            });
            // Parallel.ForEach returns only after every person is done, so the summary sees final
            // counts.
            FireSumStatus();
            return success;
        }

        /// <summary>
        /// Gets the people.
        /// </summary>
        public List<Person> GetPeople()
        {
            List<Person> people;
            using (MyContext ctx = new MyContext())
            {
                // ToList loads the whole table into memory before the context is disposed, so the
                // list can be used after the using block ends.
                people = ctx.People.Select(d => d).ToList();
            }
            return people;
        }

        /// <summary>
        /// Gets the locs.
        /// </summary>
        public List<Loc> GetLocs()
        {
            List<Loc> locs;
            using (MyContext ctx = new MyContext())
            {
                // Same pattern as GetPeople: the full Locs table is loaded into a list before the
                // context closes.
                locs = ctx.Locs.Select(d => d).ToList();
            }
            return locs;
        }

        /// <summary>
        /// Gets the orgs.
        /// </summary>
        public List<Org> GetOrgs()
        {
            List<Org> orgs;
            using (MyContext ctx = new MyContext())
            {
                orgs = ctx.Orgs.Select(d => d).ToList();
            }
            return orgs;
        }

        /// <summary>
        /// Gets the org types.
        /// </summary>
        public List<OrgType> GetOrgTypes()
        {
            List<OrgType> orgTypes;
            using (MyContext ctx = new MyContext())
            {
                orgTypes = ctx.OrgTypes.Select(d => d).ToList();
            }
            return orgTypes;
        }

        /// <summary>
        /// Adds the default people.
        /// </summary>
        public void AddDefaultPeople()
        {
            // TotalCount is fixed at 3 to match the three sample people below.
            UpdateCount = InsertCount = NoChangeCount = 0;
            TotalCount = 3;
            using (MyContext ctx = new MyContext())
            {
                DateTime asOf = DateTime.UtcNow;
                // Both organization types are looked up in this one context, so the orgs,
                // locations and people below use entities from the same context.
                OrgType orgTypeOpen = OrgType.Find(ctx, OrgType.TypeEnum.Open);
                OrgType orgTypeClosed = OrgType.Find(ctx, OrgType.TypeEnum.Closed);
                Org org1 = Org.FindAdd(ctx, new Org(asOf, "Sample Org", orgTypeOpen));
                Org org2 = Org.FindAdd(ctx, new Org(asOf, "Telerik", orgTypeClosed));
                Loc loc1 = Loc.FindAdd(ctx, new Loc(asOf, 123, "Park Street", "NiceTown", "ST", "12345", org1));
                Loc loc2 = Loc.FindAdd(ctx, new Loc(asOf, 456, "Main Street", "BigTown", "TS", "67890", org2));
                Person person1 = Person.FindAdd(ctx, new Person(asOf, "John", "Jay", "Smith", loc1));
                // The person counts as inserted only when not yet linked to org1. It is then
                // linked, added and saved at once, otherwise it counts as unchanged.
                if (!person1.Org.Contains(org1))
                {
                    InsertCount++;
                    person1.Org.Add(org1);
                    ctx.Add(person1);
                    ctx.SaveChanges();
                }
                else
                {
                    NoChangeCount++;
                }
                Person person2 = Person.FindAdd(ctx, new Person(asOf, "Mary", "Jane", "Smith", loc1));
                if (!person2.Org.Contains(org1))
                {
                    InsertCount++;
                    person2.Org.Add(org1);
                    ctx.Add(person2);
                    ctx.SaveChanges();
                }
                else
                {
                    NoChangeCount++;
                }
                // Passes null for the middle name, so Person must accept a missing middle name.
                Person person3 = Person.FindAdd(ctx, new Person(asOf, "Tom", null, "Jones", loc2));
                // Checked against org2, the organization whose location this person was created
                // with.
                if (!person3.Org.Contains(org2))
                {
                    InsertCount++;
                    person3.Org.Add(org2);
                    ctx.Add(person3);
                    ctx.SaveChanges();
                }
                else
                {
                    NoChangeCount++;
                }
            }
        }
    }
}
