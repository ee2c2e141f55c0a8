namespace MelreNor.LocalSeferServerReference {
    using System;
    using System.Runtime.Serialization;

    // The data types of the service reference: the server's data contracts (LocalSaferServer),
    // with the same member names and contract namespace, so that values cross the wire.

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/LocalSaferServer")]
    public enum UserType {
        /// <summary>
        /// Enum values cross the wire by member name, not number. Renaming a member breaks the
        /// contract, and a value that the other side lacks fails to deserialize.
        /// </summary>
        [EnumMember]
        User,
        [EnumMember]
        SuperUser,
        [EnumMember]
        Admin,
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/LocalSaferServer")]
    public enum AccountType {
        [EnumMember]
        Local,
        [EnumMember]
        NedarimPlus,
    }

    /// <summary>
    /// Member names must match the server's exactly, case included. A member that the incoming data
    /// lacks is left at its default value.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/LocalSaferServer")]
    public class UserDetails {
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string PersonalID { get; set; }
        /// <summary>
        /// Lowercase because the name must equal the server's contract member.
        /// </summary>
        [DataMember] public long rowid { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string Address { get; set; }
        [DataMember] public string Phone1 { get; set; }
        [DataMember] public string Phone2 { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public bool PrePaid { get; set; }
        [DataMember] public bool Allowed { get; set; }
        [DataMember] public bool Active { get; set; }
        [DataMember] public int DayToDebiting { get; set; }
        [DataMember] public int Profile { get; set; }
        /// <summary>
        /// A DateTime's Kind travels with it, so a local time stays local on the other side.
        /// </summary>
        [DataMember] public DateTime CreateDate { get; set; }
        [DataMember] public UserType UserType { get; set; }
        [DataMember] public AccountType AccountType { get; set; }
        [DataMember] public DateTime ProfileExpDate { get; set; }
    }

    /// <summary>
    /// The fields a client gets at login, together with Credit. Password and the contact details
    /// are not among them.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/LocalSaferServer")]
    public class LoginUserDetails {
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public long rowid { get; set; }
        [DataMember] public bool Allowed { get; set; }
        [DataMember] public bool Active { get; set; }
        [DataMember] public int Profile { get; set; }
        [DataMember] public bool PrePaid { get; set; }
        [DataMember] public double Credit { get; set; }
        [DataMember] public UserType UserType { get; set; }
        [DataMember] public AccountType AccountType { get; set; }
        [DataMember] public DateTime ProfileExpDate { get; set; }
    }

    /// <summary>
    /// Member names and types must stay in step with the server's profile contract. Renaming a cost
    /// field leaves it at 0 after deserialization.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/LocalSaferServer")]
    public class UserProfiles {
        [DataMember] public long rowid { get; set; }
        [DataMember] public string ProfileName { get; set; }
        [DataMember] public double MinuteCost { get; set; }
        [DataMember] public double PageBwCost { get; set; }
        [DataMember] public double DuplexBwCost { get; set; }
        [DataMember] public double PageColorCost { get; set; }
        [DataMember] public double DuplexColorCost { get; set; }
        [DataMember] public double ProfileCost { get; set; }
        [DataMember] public int TotalDays { get; set; }
        [DataMember] public bool Allowed { get; set; }
        [DataMember] public bool AllowSelfBuy { get; set; }
    }

    /// <summary>
    /// The server's settings as one object. A member missing from the incoming data arrives as 0 or
    /// false.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/LocalSaferServer")]
    public class Settings {
        [DataMember] public int DefaultNedarimProfile { get; set; }
        [DataMember] public bool AutoAllowNedarimUsers { get; set; }
    }
}
