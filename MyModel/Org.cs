/*
 * Adds construction, equality, text rendering and name-based lookup to Org, whose stored fields
 * are kept in the other partial half. Equals compares only Name and OrgType, and GetHashCode
 * hashes the level-1 text, which is also built from just those two. Find matches a trimmed name
 * case-insensitively. FindAdd inserts and saves when nothing matches, then looks up again. Persist
 * only changes an Org that already exists and never calls SaveChanges itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyModel
{
    public partial class Org : MyBase
    {
        public Org() { }

        /// <summary>
        /// The dtCreate set here is what Persist later copies into the stored Org's dtUpdate.
        /// </summary>
        public Org(DateTime dateCreated, string name, OrgType orgType)
        {
            this.dtCreate = dateCreated;
            this.Name = name;
            this.OrgType = orgType;
        }

        public static bool AddIfNew(IList<Org> list, Org item)
        {
            return GU.AddIfNew<Org>(list, item);
        }
        public static bool AssignIfNotEqual(IList<Org> val1, IList<Org> val2)
        {
            return GU.AssignIfNotEqual<Org>(val1, val2);
        }
        public static bool NullEquals(IList<Org> val1, IList<Org> val2)
        {
            return GU.NullEquals<Org>(val1, val2);
        }
        public static bool NullEquals(Org val1, Org val2)
        {
            return GU.NullEquals<Org>(val1, val2);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Org;
            if (other == null) return false;
            // ID and Loc are left out, so two Orgs with different keys but the same name and type
            // count as equal.
            return GU.NullEquals(other.Name, this.Name)
                && OrgType.NullEquals(other.OrgType, this.OrgType);
        }
        public override int GetHashCode()
        {
            return ToString(this, 1).GetHashCode();
        }

        #region ToString methods
        public override string ToString() { return ToString(this, 0); }
        /// <summary>
        /// Levels 0 and 1 give the name plus the type's level-1 text, and any level above 1 also
        /// appends the Loc list at level 0. A null Name starts an empty builder, so a null Name
        /// with a null OrgType gives "". TrimEnd drops the space left before an empty part.
        /// </summary>
        public override string ToString(int DD = 1)
        {
            var sb = new System.Text.StringBuilder(this.Name);
            if (this.OrgType != null)
            {
                sb.Append(" ");
                sb.Append(this.OrgType.ToString(1));
            }
            if (DD > 1)
            {
                sb.Append(" ");
                sb.Append(MyModel.Loc.ToString(this.Loc, 0));
            }
            return sb.ToString().TrimEnd();
        }
        public static string ToString(Org o, int DD = 1)
        {
            if (o == null) return string.Empty;
            return o.ToString(DD);
        }
        public static string ToString(IList<Org> os, int DD = 1)
        {
            // A null or empty list gives an empty string. Otherwise items are joined by single
            // spaces, and a null item adds only a space.
            if (os == null || os.Count <= 0) return string.Empty;
            var sb = new System.Text.StringBuilder();
            foreach (var o in os)
            {
                sb.Append(Org.ToString(o, DD));
                sb.Append(" ");
            }
            return sb.ToString().TrimEnd();
        }
        #endregion ToString methods

        #region Find methods
        public override MyBase Find(MyContext context, MyBase fi)
        {
            var mfi = fi as Org;
            // A wrong type throws instead of returning null.
            if (mfi == null) throw new ArgumentException("fi is not of the correct type");
            return Find(context, mfi);
        }
        public static Org Find(MyContext context, Org fi)
        {
            return Org.Find(context, fi.Name);
        }
        public static Org Find(MyContext context, string name)
        {
            // SingleOrDefault throws if more than one stored Org matches the name.
            var fi_name = GU.NullTrim(name);
            return context.Orgs
                          .Where(o => o.Name.Equals(fi_name, StringComparison.InvariantCultureIgnoreCase))
                          .SingleOrDefault();
        }
        public static Org FindAdd(MyContext context, Org fi)
        {
            var sobj = Org.Find(context, fi);
            if (sobj == null)
            {
                // Saving before the second Find lets the lookup see the new row, so the caller
                // gets back the found Org rather than fi.
                context.Add(fi);
                context.SaveChanges();
                sobj = Org.Find(context, fi);
            }
            return sobj;
        }
        /// <summary>
        /// Updates the stored Org matching the given one, if it exists.
        /// Returns true on success.
        /// </summary>
        /// <param name="context">Context to look up and update in</param>
        /// <param name="fi">Org to compare with the stored one</param>
        /// <param name="fi_exists">Does this Org already exist in the db?</param>
        /// <param name="fi_updated">Has the existing Org been updated?</param>
        /// <param name="log_str">String with error or warning information to be logged by user</param>
        /// <returns>Returns true on success</returns>
        public static bool Persist(MyContext context, Org fi,
                                   out bool fi_exists, out bool fi_updated, out string log_str)
        {
            log_str = null;
            fi_exists = fi_updated = false;

            var sobj = Org.Find(context, fi);
            if (sobj == null)
            {
                // With no match, Persist adds nothing and still reports success, with fi_exists
                // left false.
                return true;
            }
            fi_exists = true;

            var update = false;
            // Name is never copied, because the match was made on it.
            if (MyModel.Loc.AssignIfNotEqual(sobj.Loc, fi.Loc)) { update = true; }
            if (!OrgType.NullEquals(sobj.OrgType, fi.OrgType))
            {
                sobj.OrgType = fi.OrgType;
                update = true;
            }

            if (update)
            {
                // The incoming creation time becomes the update time. The changes are only added
                // to the context and are not saved here.
                sobj.dtUpdate = fi.dtCreate;
                context.Add(sobj);
                fi_updated = true;
            }

            return true;
        }
        #endregion Find methods
    }
}
