namespace MelreNor.LocalSeferServerReference {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LocalSeferServerReference.ILocalSaferServer")]
    public interface ILocalSaferServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/Echo", ReplyAction="http://tempuri.org/ILocalSaferServer/EchoResponse")]
        string Echo(string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetUsers", ReplyAction="http://tempuri.org/ILocalSaferServer/GetUsersResponse")]
        System.Data.DataTable GetUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/CreateUser", ReplyAction="http://tempuri.org/ILocalSaferServer/CreateUserResponse")]
        long CreateUser(UserDetails userDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/UpdateUser", ReplyAction="http://tempuri.org/ILocalSaferServer/UpdateUserResponse")]
        bool UpdateUser(UserDetails userDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/DeleteUser", ReplyAction="http://tempuri.org/ILocalSaferServer/DeleteUserResponse")]
        bool DeleteUser(long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetUserDetails", ReplyAction="http://tempuri.org/ILocalSaferServer/GetUserDetailsResponse")]
        UserDetails GetUserDetails(long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetUserCredit", ReplyAction="http://tempuri.org/ILocalSaferServer/GetUserCreditResponse")]
        double GetUserCredit(long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/CreatePaymentForUser", ReplyAction="http://tempuri.org/ILocalSaferServer/CreatePaymentForUserResponse")]
        bool CreatePaymentForUser(long userId, double amount, string PaymentMethodeName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/CreateActionForUser", ReplyAction="http://tempuri.org/ILocalSaferServer/CreateActionForUserResponse")]
        long CreateActionForUser(long userId, double amount, int Seconds, int Pages);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/UpdateActionForUser", ReplyAction="http://tempuri.org/ILocalSaferServer/UpdateActionForUserResponse")]
        bool UpdateActionForUser(long userId, double amount, long actionId, int Seconds, int Pages);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetUserPayments", ReplyAction="http://tempuri.org/ILocalSaferServer/GetUserPaymentsResponse")]
        System.Data.DataTable GetUserPayments(long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetUserActions", ReplyAction="http://tempuri.org/ILocalSaferServer/GetUserActionsResponse")]
        System.Data.DataTable GetUserActions(long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/LoginUser", ReplyAction="http://tempuri.org/ILocalSaferServer/LoginUserResponse")]
        LoginUserDetails LoginUser(out int state, string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/LoginNedarimUser", ReplyAction="http://tempuri.org/ILocalSaferServer/LoginNedarimUserResponse")]
        LoginUserDetails LoginNedarimUser(out int state, string userName, string Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetProfiles", ReplyAction="http://tempuri.org/ILocalSaferServer/GetProfilesResponse")]
        System.Data.DataTable GetProfiles();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/CreateProfile", ReplyAction="http://tempuri.org/ILocalSaferServer/CreateProfileResponse")]
        long CreateProfile(UserProfiles userProfiles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/UpdateProfile", ReplyAction="http://tempuri.org/ILocalSaferServer/UpdateProfileResponse")]
        bool UpdateProfile(UserProfiles userProfiles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetProfile", ReplyAction="http://tempuri.org/ILocalSaferServer/GetProfileResponse")]
        UserProfiles GetProfile(long id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetUserChips", ReplyAction="http://tempuri.org/ILocalSaferServer/GetUserChipsResponse")]
        System.Data.DataTable GetUserChips(long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/AddChipForUser", ReplyAction="http://tempuri.org/ILocalSaferServer/AddChipForUserResponse")]
        bool AddChipForUser(string Chip, long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/DeleteChipForUser", ReplyAction="http://tempuri.org/ILocalSaferServer/DeleteChipForUserResponse")]
        bool DeleteChipForUser(string Chip, long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/SaveChips", ReplyAction="http://tempuri.org/ILocalSaferServer/SaveChipsResponse")]
        bool SaveChips(string[] chips, long userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/LoginUserByChip", ReplyAction="http://tempuri.org/ILocalSaferServer/LoginUserByChipResponse")]
        LoginUserDetails LoginUserByChip(out int state, string chip);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetDataTable", ReplyAction="http://tempuri.org/ILocalSaferServer/GetDataTableResponse")]
        System.Data.DataTable GetDataTable(string sqlCommand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetDefaultNedarimProfile", ReplyAction="http://tempuri.org/ILocalSaferServer/GetDefaultNedarimProfileResponse")]
        int GetDefaultNedarimProfile();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/SetDefaultNedarimProfile", ReplyAction="http://tempuri.org/ILocalSaferServer/SetDefaultNedarimProfileResponse")]
        void SetDefaultNedarimProfile(int nreProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/SetProfileForUser", ReplyAction="http://tempuri.org/ILocalSaferServer/SetProfileForUserResponse")]
        bool SetProfileForUser(long userId, int profileId, System.DateTime expDate);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/GetSettings", ReplyAction="http://tempuri.org/ILocalSaferServer/GetSettingsResponse")]
        MelreNor.LocalSeferServerReference.Settings GetSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocalSaferServer/SetSettings", ReplyAction="http://tempuri.org/ILocalSaferServer/SetSettingsResponse")]
        void SetSettings(MelreNor.LocalSeferServerReference.Settings settings);
    }
}
