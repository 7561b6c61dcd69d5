/*
 * Defines a person record with first, middle and last names and lists of Org and Loc items, plus a
 * GU helper class of null-aware comparisons and list syncing. Equality compares the names and the
 * Org list, while the hash code comes from the name-only string form. Lookups match against
 * context.People by trimmed, case-insensitive names. FindAdd inserts a person when the lookup
 * misses. Persist copies changed Loc and Org lists onto the stored match instead.
 */
using System;
using System.Text;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace MyModel
{
    public class Person : MyBase
    {
        /// <summary>
        /// Backing lists start empty and are exposed through the read-only Org and Loc properties,
        /// so a newly built Person never has null lists.
        /// </summary>
        private IList<Org> Org1 = new List<Org>();
        private IList<Loc> Loc1 = new List<Loc>();

        public virtual int ID { get; set; }
        public virtual string First { get; set; }
        public virtual string Middle { get; set; }
        public virtual string Last { get; set; }
        public virtual IList<Org> Org { get { return Org1; } }
        public virtual IList<Loc> Loc { get { return Loc1; } }

        public Person() { }

        /// <summary>
        /// Sets dtCreate from the given date and stores the optional loc as the first Loc entry; a
        /// null loc leaves the list empty.
        /// </summary>
        public Person(DateTime dateCreated, string first, string middle, string last, Loc loc = null) : base()
        {
            dtCreate = dateCreated;
            First = first;
            Middle = middle;
            Last = last;
            if (loc != null) this.Loc.Add(loc);
        }

        /// <summary>
        /// Delegates to GU.AddIfNew, so duplicate detection goes through Person.Equals via
        /// list.Contains.
        /// </summary>
        public static bool AddIfNew(IList<Person> list, Person item)
        {
            return GU.AddIfNew(list, item);
        }

        public static bool AssignIfNotEqual(IList<Person> val1, IList<Person> val2)
        {
            return GU.AssignIfNotEqual(val1, val2);
        }

        public static bool NullEquals(IList<Person> val1, IList<Person> val2)
        {
            return GU.NullEquals(val1, val2);
        }

        public static bool NullEquals(Person val1, Person val2)
        {
            // Resolves to the generic GU.NullEquals<T>, so two non-null people are compared with
            // Person.Equals.
            return GU.NullEquals(val1, val2);
        }


        public override bool Equals(object obj)
        {
            var o = obj as Person;
            if (o == null) return false;

            // The explicit string type argument selects GU's generic overload, so names are
            // compared with the case-sensitive string.Equals rather than the OrdinalIgnoreCase
            // overload. Loc is not part of equality.
            return GU.NullEquals<string>(o.First, this.First)
                && GU.NullEquals<string>(o.Middle, this.Middle)
                && GU.NullEquals<string>(o.Last, this.Last)
                && MyModel.Org.NullEquals(o.Org, this.Org)
                ;
        }

        public override int GetHashCode()
        {
            // Uses depth 1, where no Org text is added, so the hash depends only on the name
            // parts.
            return ToString(this, 1).GetHashCode();
        }

        public override string ToString()
        {
            return ToString(this, 0);
        }

        /// <summary>
        /// Builds "First [Middle] Last" and appends the Org text only when DD exceeds 1. Example:
        /// First "Ann", Middle " ", Last "Lee" gives "Ann Lee", because a blank middle name is
        /// skipped. TrimEnd drops the trailing space left when Last or the Org text is empty.
        /// </summary>
        public override string ToString(int DD = 1)
        {
            var sb = new StringBuilder(this.First);
            if (!string.IsNullOrWhiteSpace(this.Middle))
            {
                sb.Append(" ");
                sb.Append(this.Middle);
            }
            sb.Append(" ");
            sb.Append(this.Last);
            if (DD > 1)
            {
                if (this.Org != null)
                {
                    sb.Append(" ");
                    sb.Append(MyModel.Org.ToString(this.Org, 0));
                }
            }
            return sb.ToString().TrimEnd();
        }

        // IMPORTANT: Need to make sure GetHashCode and ToString() on object with implicit DD  are consistant.
        //            I.e. call same function to make consistant.
        public static new string ToString(Person o, int DD = 1)
        {
            // A null person renders as an empty string, so callers can format nullable references
            // directly.
            if (o == null) return string.Empty;
            return o.ToString(DD);
        }

        /// <summary>
        /// Joins each person's text with single spaces. A null entry still adds a separator, so
        /// [Ann Lee, null, Bo Kim] gives "Ann Lee  Bo Kim" with two spaces.
        /// </summary>
        public static string ToString(IList<Person> os, int DD = 1)
        {
            if (os == null || os.Count <= 0) return string.Empty;
            var sb = new StringBuilder();
            foreach (var o in os)
            {
                sb.Append(Person.ToString(o, DD));
                sb.Append(" ");
            }
            return sb.ToString().TrimEnd();
        }


        public override MyBase Find(MyContext context, MyBase fi)
        {
            var fip = fi as Person;
            // Rejects any MyBase that is not a Person, so the static lookup always receives the
            // right type.
            if (fip == null) throw new ArgumentException("fi is not of the correct type");
            return Person.Find(context, fip);
        }

        public static Person Find(MyContext context, Person fi)
        {
            return Person.Find(context, fi.First, fi.Middle, fi.Last);
        }

        /// <summary>
        /// Whitespace-only inputs become null and others are trimmed, so "  Ann " matches a stored
        /// "Ann". A stored null Middle matches only a blank or null middle. SingleOrDefault returns
        /// null on no match and throws when more than one person matches.
        /// </summary>
        public static Person Find(MyContext context, string first, string middle, string last)
        {
            var fi_first = GU.NullTrim(first);
            var fi_middle = GU.NullTrim(middle);
            var fi_last = GU.NullTrim(last);

            return context.People.Where(d => d.First.Equals(fi_first, StringComparison.InvariantCultureIgnoreCase)
                                           && (d.Middle == null ? fi_middle == null : d.Middle.Equals(fi_middle, StringComparison.InvariantCultureIgnoreCase))
                                           && d.Last.Equals(fi_last, StringComparison.InvariantCultureIgnoreCase)
                                           ).SingleOrDefault();
        }


        public static Person FindAdd(MyContext context, Person fi)
        {
            // After saving a new person, the lookup is repeated so the returned object is the one
            // found through context.People.
            var p = Person.Find(context, fi);
            if (p == null)
            {
                context.Add(fi);
                context.SaveChanges();
                p = Person.Find(context, fi);
            }
            return p;
        }

        /// <summary>
        /// When no stored match exists, this returns true with both flags false and leaves the
        /// context untouched. Otherwise it marks fi_exists and syncs the Loc and Org lists into the
        /// stored person.
        /// </summary>
        public static bool Persist(MyContext context, Person fi, out bool fi_exists, out bool fi_updated, out string log_str)
        {

            log_str = null;
            fi_exists = fi_updated = false;

            var p = Person.Find(context, fi);

            if (p == null)
            {
                return true;
            }

            // If we are here, then the Item to be saved is already present in the DB.

            fi_exists = true;
            bool update = false;

            if (MyModel.Loc.AssignIfNotEqual(p.Loc, fi.Loc))
            {
                update = true;
            }

            if (MyModel.Org.AssignIfNotEqual(p.Org, fi.Org))
            {
                update = true;
            }

            // Only a changed list stamps dtUpdate from fi's creation date and re-adds p; no
            // SaveChanges is called here.
            if (update)
            {
                p.dtUpdate = fi.dtCreate;
                context.Add(p);
                fi_updated = true;
            }
            return true;
        }
    }

    public class GU
    {
        public static bool NullEquals(string a, string b, StringComparison sc = StringComparison.OrdinalIgnoreCase)
        {
            // Two nulls count as equal and one null as unequal; otherwise the strings are compared
            // with sc, which defaults to ordinal ignoring case.
            return (a == null && b == null) || (a != null && b != null && a.Equals(b, sc));
        }
        public static bool NullEquals(DateTime? a, DateTime? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(ushort? a, ushort? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(uint? a, uint? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(ulong? a, ulong? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(short? a, short? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(int? a, int? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(long? a, long? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(float? a, float? b)
        {
            // Because these use ==, two NaN values compare unequal.
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }
        public static bool NullEquals(double? a, double? b)
        {
            return (a == null && b == null) || (a != null && b != null && a.Value == b.Value);
        }


        /// <summary>
        /// Turns blank input into null so that empty and missing names are treated the same in
        /// lookups.
        /// </summary>
        public static string NullTrim(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            return value.Trim();
        }

        public static bool AddIfNew<T>(IList<T> list, T item)
        {
            // A null item is never added. Otherwise the item is added only if Contains, which
            // relies on the element's Equals, finds no match.
            if (item == null) return false;
            if (list.Contains(item)) return false;
            else list.Add(item);
            return true;
        }

        /// <summary>
        /// Treats the lists as multisets only loosely. It checks equal counts and that each val1
        /// element occurs in val2, ignoring order. For example, [a,a,b] and [a,b,b] count as equal.
        /// </summary>
        public static bool NullEquals<T>(IList<T> val1, IList<T> val2)
        {
            if (val1 == null) return (val2 == null);
            if (val2 == null) return false;

            if (val1.Count == val2.Count)
            {
                foreach (var v in val1)
                {
                    if (!val2.Contains(v))
                        return false;
                }
                return true;
            }
            else return false;
        }
        public static bool NullEquals<T>(T val1, T val2)
        {
            if (val1 == null) return (val2 == null);
            if (val2 == null) return false;
            return val1.Equals(val2);
        }

        /// <summary>
        /// Overwrites val1's contents with val2's items when the two differ by NullEquals, and
        /// returns true only when that replacement happened. The items themselves are shared, not
        /// copied.
        /// </summary>
        public static bool AssignIfNotEqual<T>(IList<T> val1, IList<T> val2)
        {
            if (NullEquals(val1, val2))
                return false;
            else
            {
                val1.Clear();
                foreach (var o in val2)
                    val1.Add(o);
                return true;
            }
        }

    }
}
