using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Data;
using System.Data.SQLite;

namespace LocalSaferServer
{
    /// <summary>
    /// Because the enum carries DataContract, WCF serializes only members marked EnumMember, by
    /// name, so a role added without that attribute cannot cross the service boundary.
    /// </summary>
    [DataContract]
    public enum UserType
    {
        [EnumMember]
        User,
        [EnumMember]
        SuperUser,
        [EnumMember]
        Admin,
    };
    /// <summary>
    /// The same rule holds here: each account kind sent to or from clients needs its own EnumMember
    /// attribute.
    /// </summary>
    [DataContract]
    public enum AccountType
    {
        [EnumMember]
        Local,
        [EnumMember]
        NedarimPlus
    };
    /// <summary>
    /// Only methods marked OperationContract are exposed to WCF clients, and renaming a method or
    /// parameter changes the message shape those clients depend on.
    /// </summary>
    [ServiceContract]
    public interface ILocalSaferServer
    {
        [OperationContract]
        string Echo(string text);
        [OperationContract]
        DataTable GetUsers();
        [OperationContract]
        long CreateUser(UserDetails userDetails);
        [OperationContract]
        bool UpdateUser(UserDetails userDetails);
        [OperationContract]
        bool DeleteUser(long userId);
        [OperationContract]
        UserDetails GetUserDetails(long userId);
        [OperationContract]
        double GetUserCredit(long userId);
        [OperationContract]
        bool CreatePaymentForUser(long userId, double amount, string PaymentMethodeName);
        /// <summary>
        /// The returned long identifies the new action; UpdateActionForUser takes it back as
        /// actionId, together with the same user.
        /// </summary>
        [OperationContract]
        long CreateActionForUser(long userId, double amount, int Seconds, int Pages);
        [OperationContract]
        bool UpdateActionForUser(long userId, double amount, long actionId, int Seconds, int Pages);
        [OperationContract]
        DataTable GetUserPayments(long userId);
        [OperationContract]
        DataTable GetUserActions(long userId);
        /// <summary>
        /// The out parameter makes state travel in the reply alongside the returned details, so
        /// clients read both from one call.
        /// </summary>
        [OperationContract]
        LoginUserDetails LoginUser(string userName, string password, out int state);
        [OperationContract]
        LoginUserDetails LoginNedarimUser(string userName, string Name, out int state);
        [OperationContract]
        DataTable GetProfiles();
        [OperationContract]
        long CreateProfile(UserProfiles userProfiles);
        [OperationContract]
        bool UpdateProfile(UserProfiles userProfiles);
        [OperationContract]
        UserProfiles GetProfile(long id);
        [OperationContract]
        DataTable GetUserChips(long userId);
        [OperationContract]
        bool AddChipForUser(string Chip, long userId);
        [OperationContract]
        bool DeleteChipForUser(string Chip, long userId);
        [OperationContract]
        bool SaveChips(string[] chips, long userId);
        /// <summary>
        /// Chip login returns the same LoginUserDetails and out state as the two name-based logins,
        /// so callers can handle all three results alike.
        /// </summary>
        [OperationContract]
        LoginUserDetails LoginUserByChip(string chip, out int state);
        /// <summary>
        /// The command is passed as raw text, and the result comes back as a DataTable, like the
        /// listing operations.
        /// </summary>
        [OperationContract]
        DataTable GetDataTable(string sqlCommand);
        [OperationContract]
        int GetDefaultNedarimProfile();
        [OperationContract]
        void SetDefaultNedarimProfile(int nreProfile);
        [OperationContract]
        bool SetProfileForUser(long userId, int profileId, DateTime expDate);
        /// <summary>
        /// The contract has no per-field setter, so a client changes one setting by reading the
        /// whole Settings object, editing it and passing it to SetSettings.
        /// </summary>
        [OperationContract]
        Settings GetSettings();
        [OperationContract]
        void SetSettings(Settings settings);
    }
}
