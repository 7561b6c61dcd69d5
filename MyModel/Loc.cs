/*
 * Models a persisted street address that can be linked to organizations and people. Equality
 * compares the address fields and both relation lists. The hash code and the text form use only
 * the address fields. Lookups run a query over the context's Locs with case-insensitive matching;
 * FindAdd stores an unmatched address and then re-reads it. Persist looks up an existing stored
 * match and, where a field differs, stamps the update time and re-adds the stored row to the
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Telerik.OpenAccess;
using G = Telerik.OpenAccess.SPI;
using MyModel;

namespace MyModel { 
[Persistent]
public class Loc : MyBase
{
	#region C'tors
	public Loc() : base() { }
	/// <summary>
	/// Text fields pass through GU.NullTrim before being stored, and the optional org becomes the
	/// first entry of Orgs.
	/// </summary>
	public Loc(DateTime dateCreated, int streetNum, string streetName, string city, string state, string zip, Org org = null) {
		this.dtCreate = dateCreated;
		this.StreetNum = streetNum;
		this.StreetName = GU.NullTrim(streetName);
		this.City = GU.NullTrim(city);
		this.State = GU.NullTrim(state);
		this.Zip = GU.NullTrim(zip);
		// Orgs is backed by a list created at field initialisation, so Add can run here without a
		// null check.
		if(org != null) this.Orgs.Add(org);
	} //--------------------------------------------------------------------------
	
	#endregion C'tors ---------------------------------------------------------

	#region static methods
	public static bool AddIfNew(IList<Loc> list, Loc item) { 
		return GU.AddIfNew(list, item);
	} //----------------------------------------------------------------------
	public static bool AssignIfNotEqual(IList<Loc> val1, IList<Loc> val2) { 
		return GU.AssignIfNotEqual(val1, val2);
	} //----------------------------------------------------------------------
	public static bool NullEquals(IList<Loc> val1, IList<Loc> val2) {
		return GU.NullEquals(val1, val2);
	} //----------------------------------------------------------------------
	public static bool NullEquals(Loc val1, Loc val2) {
		return GU.NullEquals(val1, val2);
	} //----------------------------------------------------------------------
	#endregion static methods
	
	
	#region Methods
	public override bool Equals(object obj) {
		Loc that = obj as Loc;
		if(that == null) return false;
		// The relation lists take part in equality, so two addresses with the same fields but
		// different linked orgs or people are unequal.
		return GU.NullEquals(that.StreetNum, this.StreetNum) &&
			   GU.NullEquals(that.StreetName, this.StreetName) &&
			   GU.NullEquals(that.City, this.City) &&
			   GU.NullEquals(that.State, this.State) &&
			   GU.NullEquals(that.Zip, this.Zip) &&
			   MyModel.Org.NullEquals(that.Orgs, this.Orgs) &&
			   MyModel.Person.NullEquals(that.People, this.People);
	} //----------------------------------------------------------------------
	public override int GetHashCode() {
		// The hash uses only the address text, not the Orgs or People lists.
		return this.ToString(1).GetHashCode();
	} //----------------------------------------------------------------------
	public override string ToString() {
		return ToString(this, 0);
	} //----------------------------------------------------------------------
	/// <summary>
	/// Null text fields add nothing, so StreetNum 12, StreetName "Main", City null, State "NY" and
	/// Zip null build "12 Main  NY " and return "12 Main  NY" after TrimEnd.
	/// </summary>
	public override string ToString(int DD=1) {
		StringBuilder sb = new StringBuilder(this.StreetNum.ToString());
		sb.Append(" ");
		sb.Append(this.StreetName); sb.Append(" ");
		sb.Append(this.City); sb.Append(" ");
		sb.Append(this.State); sb.Append(" ");
		sb.Append(this.Zip);
		return sb.ToString().TrimEnd();
	} //----------------------------------------------------------------------
	public static string ToString(Loc o, int DD=1) {
		if(o == null) return string.Empty;
		return o.ToString(DD);
	} //----------------------------------------------------------------------
	public static string ToString(IList<Loc> os, int DD=1) { 
		// A null or empty list gives an empty string; a null item adds only its separating space.
		if(os == null || os.Count <= 0) return string.Empty;
		StringBuilder sb = new StringBuilder();
		foreach(Loc o in os) {
			sb.Append(ToString(o,DD)); sb.Append(" ");
		}
		return sb.ToString().TrimEnd();
	} //----------------------------------------------------------------------
	public override MyBase Find(MyContext context, MyBase fi) {
		Loc l = fi as Loc;
		// Any argument that is not a Loc, including null, is rejected here.
		if(l == null) 
			throw new ArgumentException("fi is not of the correct type");
		return Loc.Find(context, l);
	} //-----------------------------------------------------------------------
	public static Loc Find(MyContext context, Loc fi) {
		// SingleOrDefault gives null when nothing matches and throws when more than one stored row
		// matches.
		return FindAll(context,fi).SingleOrDefault();
	} //-----------------------------------------------------------------------
	public static Loc FindAdd(MyContext context, Loc fi) {
		Loc found = Find(context,fi);
		if(found == null) {
			context.Add(fi); 
			context.SaveChanges();
			// The query is run again after saving so that the caller gets the instance read back
			// through the context.
			found = Find(context, fi);
		}
		return found;
	} //----------------------------------------------------------------------
	public static IQueryable<Loc> FindAll(MyContext context, Loc fi) {
		// StreetName is compared without a null guard. A null City, State or Zip on a stored row
		// matches only a null value on fi. Zip is compared ordinally, while the other text fields
		// use invariant-culture case-insensitive comparison.
		IQueryable<Loc> qry = (from d in context.Locs
			where d.StreetNum == fi.StreetNum && d.StreetName.Equals(fi.StreetName,System.StringComparison.InvariantCultureIgnoreCase) &&
				  (d.City == null ? fi.City == null : 
				  d.City.Equals(fi.City, System.StringComparison.InvariantCultureIgnoreCase)) &&
				  (d.State == null ? fi.State == null : 
				  d.State.Equals(fi.State, System.StringComparison.InvariantCultureIgnoreCase)) &&
				  (d.Zip == null ? fi.Zip == null : 
				  d.Zip.Equals(fi.Zip, System.StringComparison.OrdinalIgnoreCase))
			  select d);
		return qry;
	} //-----------------------------------------------------------------------
	#endregion Methods
	
	public static bool Persist(MyContext context, Loc fi, out bool fi_exists, out bool fi_updated, out string log_str) {

		log_str = null; 
		fi_exists = fi_updated = false;
		Loc orig = Loc.Find(context, fi);
		// With no stored match, nothing is added, and the call returns true with both flags false.
		if(orig == null) {
			return true;
		}
		fi_exists = true;
		{ 
			bool updt = false;
			if(orig.StreetNum != fi.StreetNum) {
				orig.StreetNum	  = fi.StreetNum; updt=true;
			}
			
			if(updt) {
				// The update time is taken from the creation time of the incoming object.
				orig.dtUpdate = fi.dtCreate; 
				context.Add(orig);
				fi_updated = true;
			}		
		}
		return true;
	 
	} //-----------------------------------------------------------------------	
	#region Properties
 
	// Primary key column
	[Key(KeyColumnOptions.Explicit)]
	[FieldAlias("ID1")]
	public virtual int ID{get; set;}
        
	[FieldAlias("StreetNum1")]
	public virtual int StreetNum{get; set;}
		
	[FieldAlias("StreetName1")]
	public virtual string StreetName{get; set;}
		
	[FieldAlias("City1")]
	public virtual string City{get; set;}
		
	[FieldAlias("State1")]
	public virtual string State{get; set;}
		
	[FieldAlias("Zip1")]
	public virtual string Zip{get; set;}
	#endregion Properties
	
	#region Relations
	private IList<Person> Person = new List<Person>();
	/// <summary>
	/// People and Orgs expose the live backing lists, so callers add to and remove from the
	/// relations directly.
	/// </summary>
	public virtual IList<Person> People { get { return Person; } }
	
	private IList<Org> Org = new List<Org>();
	public virtual IList<Org> Orgs { get { return Org; } }
	#endregion Relations
    
} //========================================================================
} //========================================================================
