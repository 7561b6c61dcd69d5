/*
 * Defines the organization-type entity stored through MyContext, where each type is identified by
 * its abbreviation, and the built-in types use TypeEnum member names as abbreviations. Lookups
 * match the abbreviation ignoring case, and AddUpdate and Persist build on them to insert a type
 * or copy its name onto the stored one. AddDefaultData seeds the five enum types through AddUpdate
 * and then saves. Equality and hashing use abbreviation and name together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;

namespace MyModel
{
    public class OrgType
    {
        #region Enum
        public enum TypeEnum
        {
            Corp,
            NonProf,
            Private,
            Open,
            Closed,
        }
        #endregion

        #region Fields
        private int ID1;
        private string Name1;
        private string Abbrev1;
        /// <summary>
        /// Starts as an empty list and Orgs has no setter, so callers always read and add to this
        /// same instance.
        /// </summary>
        private IList<Org> Org = new List<Org>();
        #endregion

        #region Properties
        public virtual int ID
        {
            get { return this.ID1; }
            set { this.ID1 = value; }
        }
        public virtual string Name
        {
            get { return this.Name1; }
            set { this.Name1 = value; }
        }
        public virtual string Abbrev
        {
            get { return this.Abbrev1; }
            set { this.Abbrev1 = value; }
        }
        public virtual IList<Org> Orgs
        {
            get { return this.Org; }
        }
        #endregion

        #region Constructors
        public OrgType()
        {
        }
        public OrgType(string abbrev, string name)
        {
            this.Abbrev = GU.NullTrim(abbrev);
            this.Name = GU.NullTrim(name);
        }
        public OrgType(TypeEnum typeEnum, string name)
        {
            // The abbreviation is the enum member's name, e.g. TypeEnum.NonProf gives "NonProf",
            // which is what Find(context, TypeEnum) later searches for.
            this.Abbrev = typeEnum.ToString();
            this.Name = GU.NullTrim(name);
        }
        // Add default values here.
        public static void AddDefaultData(MyContext context)
        {
            AddUpdate(context, new OrgType(TypeEnum.Corp, "Corporation"));
            AddUpdate(context, new OrgType(TypeEnum.NonProf, "Non-Profit"));
            AddUpdate(context, new OrgType(TypeEnum.Private, "Private"));
            AddUpdate(context, new OrgType(TypeEnum.Open, "Open"));
            AddUpdate(context, new OrgType(TypeEnum.Closed, "Closed"));
            // AddUpdate saves new types itself, but name changes on existing ones are only written
            // by this call.
            context.SaveChanges();
        }
        public static string BuildAbbrev(TypeEnum typeAbbrev)
        {
            return typeAbbrev.ToString();
        }
        #endregion

        #region Static Expression Methods
        public static bool AddIfNew(IList<OrgType> list, OrgType item)
        {
            return GU.AddIfNew<OrgType>(list, item);
        }
        public static bool AssignIfNotEqual(IList<OrgType> val1, IList<OrgType> val2)
        {
            return GU.AssignIfNotEqual<OrgType>(val1, val2);
        }
        public static bool NullEquals(IList<OrgType> val1, IList<OrgType> val2)
        {
            return GU.NullEquals<OrgType>(val1, val2);
        }
        public static bool NullEquals(OrgType val1, OrgType val2)
        {
            return GU.NullEquals<OrgType>(val1, val2);
        }
        public override bool Equals(object obj)
        {
            OrgType obj2 = obj as OrgType;
            if (obj2 == null)
                return false;
            return (GU.NullEquals<string>(obj2.Abbrev, this.Abbrev)
                && GU.NullEquals<string>(obj2.Name, this.Name));
        }
        public override int GetHashCode()
        {
            // Built from the same abbreviation and name that Equals compares, e.g. "Corp
            // Corporation" for the Corp default.
            return this.ToString(1).GetHashCode();
        }
        #endregion

        #region String Conversion
        public override string ToString()
        {
            return this.ToString(0);
        }
        /// <summary>
        /// With DD of 0 only the abbreviation is written; above 0 a space and the name follow, so
        /// Corp gives "Corp Corporation", and a null name leaves "Corp " which TrimEnd cuts back to
        /// "Corp".
        /// </summary>
        public string ToString(int DD = 1)
        {
            StringBuilder sb = new StringBuilder(this.Abbrev);
            if (DD > 0)
            {
                sb.Append(" "); sb.Append(this.Name);
            }
            return sb.ToString().TrimEnd();
        }
        public static string ToString(OrgType o, int DD = 1)
        {
            if (o == null)
                return String.Empty;
            return o.ToString(DD);
        }
        /// <summary>
        /// Joins items with one space, e.g. Corp and Open with DD 0 give "Corp Open"; a null item
        /// in the middle adds an empty entry, leaving two spaces.
        /// </summary>
        public static string ToString(IList<OrgType> os, int DD = 1)
        {
            if (os == null || os.Count <= 0)
                return String.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (OrgType o in os)
            {
                sb.Append(OrgType.ToString(o, DD));
                sb.Append(" ");
            }
            return sb.ToString().TrimEnd();
        }
        #endregion

        #region Static Queries
        public static OrgType Find(MyContext context, OrgType fi)
        {
            return Find(context, fi.Abbrev);
        }

        public static OrgType Find(MyContext context, string abbrev)
        {
            OrgType found = null;
            if (found == null)
            {
                string fi_abbrev = GU.NullTrim(abbrev);
                // SingleOrDefault returns null when nothing matches and throws if more than one
                // row matches the abbreviation ignoring case.
                found = context.OrgTypes.Where(d => d.Abbrev.Equals(fi_abbrev, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();
            }
            return found;
        }

        public static OrgType Find(MyContext context, OrgType.TypeEnum typeEnum)
        {
            return OrgType.Find(context, typeEnum.ToString());
        }
        public static OrgType AddUpdate(MyContext context, OrgType fi)
        {
            // A type without an abbreviation cannot be looked up, so it is neither added nor
            // updated and null is returned.
            if (String.IsNullOrWhiteSpace(fi.Abbrev))
                return null;
            OrgType ret = Find(context, fi);
            if (ret == null)
            {
                // not found.
                context.Add(fi);
                context.SaveChanges();
                ret = OrgType.Find(context, fi); // find the new item.
            }
            else
            {
                // Only the name is copied onto the stored type; the change stays pending until the
                // caller saves.
                ret.Name = fi.Name;
                context.Add(ret);
            }
            return ret;
        }
        #endregion

        #region Persist data.
        // Conditionally replace or update property values.
        // This is the preferred method for update since it does not overwrite
        // missing information in the suppplied record.
        public static bool Persist(MyContext context, OrgType fi, out bool fi_exists, out bool fi_updated, out string log_str)
        {
            log_str = null;
            fi_exists = fi_updated = false;
            // An unknown abbreviation is not inserted: fi_exists stays false and the method still
            // returns true.
            OrgType found = OrgType.Find(context, fi);
            if (found == null)
            {
                // consider adding it here.
                return true;
            }
            fi_exists = true;


            bool needsUpdate = false;
            // The name is the only property compared, so a differing name is the only change that
            // can be written.
            if (!GU.NullEquals(found.Name, fi.Name)) { found.Name = fi.Name; needsUpdate = true; }

            // update the database!
            if (needsUpdate)
            {
                // Nothing is saved here; the caller must call SaveChanges on the context to write
                // the updated name.
                context.Add(found);
                fi_updated = true;
            }
            return true; // succeed
        }
        #endregion
    }
}
