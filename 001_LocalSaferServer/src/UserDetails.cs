/*
 * Three serializable data contracts: a full user record, a narrower login view that adds a Credit
 * balance, and a profile with per-minute and per-page costs, a price and a day count. Because each
 * class carries DataContractAttribute, the DataContractSerializer writes only members marked
 * DataMember, so a new property stays off the wire unless it is also marked. The classes hold only
 * auto-properties, with no methods or shared state.
 */
using System;
using System.Runtime.Serialization;

namespace LocalSaferServer
{
	/// <summary>
	/// No Order or Name is set, so members are written in alphabetical order under their property
	/// names, and renaming a property changes the element name that clients expect.
	/// </summary>
	[DataContractAttribute]
	public class UserDetails
	{
		[DataMember]
		public string FirstName { get; set; }
		[DataMember]
		public string LastName { get; set; }
		[DataMember]
		public string UserName { get; set; }
		[DataMember]
		public string Password { get; set; }
		[DataMember]
		public string PersonalID { get; set; }
		[DataMember]
		public long rowid { get; set; }
		[DataMember]
		public string City { get; set; }
		[DataMember]
		public string Address { get; set; }
		[DataMember]
		public string Phone1 { get; set; }
		[DataMember]
		public string Phone2 { get; set; }
		[DataMember]
		public string Email { get; set; }
		[DataMember]
		public bool PrePaid { get; set; }
		[DataMember]
		public bool Allowed { get; set; }
		[DataMember]
		public bool Active { get; set; }
		[DataMember]
		public int DayToDebiting { get; set; }
		[DataMember]
		public int Profile { get; set; }
		[DataMember]
		public DateTime CreateDate { get; set; }
		[DataMember]
		public UserType UserType { get; set; }
		[DataMember]
		public AccountType AccountType { get; set; }
		[DataMember]
		public DateTime ProfileExpDate { get; set; }
	}

	/// <summary>
	/// Repeats several UserDetails member names but has no credential or contact fields; Credit
	/// appears only here.
	/// </summary>
	[DataContractAttribute]
	public class LoginUserDetails
	{
		[DataMember]
		public string FirstName { get; set; }
		[DataMember]
		public string LastName { get; set; }
		[DataMember]
		public long rowid { get; set; }
		[DataMember]
		public bool Allowed { get; set; }
		[DataMember]
		public bool Active { get; set; }
		[DataMember]
		public int Profile { get; set; }
		[DataMember]
		public bool PrePaid { get; set; }
		[DataMember]
		public double Credit { get; set; }
		[DataMember]
		public UserType UserType { get; set; }
		[DataMember]
		public AccountType AccountType { get; set; }
		[DataMember]
		public DateTime ProfileExpDate { get; set; }
	}

	/// <summary>
	/// Costs are doubles, so totals over many pages or minutes can carry binary rounding error.
	/// </summary>
	[DataContractAttribute]
	public class UserProfiles
	{
		[DataMember]
		public long rowid { get; set; }
		[DataMember]
		public string ProfileName { get; set; }
		[DataMember]
		public double MinuteCost { get; set; }
		[DataMember]
		public double PageBwCost { get; set; }
		[DataMember]
		public double DuplexBwCost { get; set; }
		[DataMember]
		public double PageColorCost { get; set; }
		[DataMember]
		public double DuplexColorCost { get; set; }
		[DataMember]
		public double ProfileCost { get; set; }
		[DataMember]
		public int TotalDays { get; set; }
		[DataMember]
		public bool Allowed { get; set; }
		[DataMember]
		public bool AllowSelfBuy { get; set; }
	}
}
