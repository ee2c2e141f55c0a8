namespace MelreNor.LocalSeferServerReference {

    [System.Diagnostics.DebuggerStepThroughAttribute()] [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")] public class LocalSaferServerClient : System.ServiceModel.ClientBase<ILocalSaferServer>, ILocalSaferServer {
        public LocalSaferServerClient() {
        }
        
        public LocalSaferServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LocalSaferServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LocalSaferServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LocalSaferServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Echo(string text) {
            return base.Channel.Echo(text);
        }
        
        public System.Data.DataTable GetUsers() {
            return base.Channel.GetUsers();
        }
        
        public long CreateUser(UserDetails userDetails) {
            return base.Channel.CreateUser(userDetails);
        }
        
        public bool UpdateUser(UserDetails userDetails) {
            return base.Channel.UpdateUser(userDetails);
        }
        
        public bool DeleteUser(long userId) {
            return base.Channel.DeleteUser(userId);
        }
        
        public UserDetails GetUserDetails(long userId) {
            return base.Channel.GetUserDetails(userId);
        }
        
        public double GetUserCredit(long userId) {
            return base.Channel.GetUserCredit(userId);
        }
        
        public bool CreatePaymentForUser(long userId, double amount, string PaymentMethodeName) {
            return base.Channel.CreatePaymentForUser(userId, amount, PaymentMethodeName);
        }
        
        public long CreateActionForUser(long userId, double amount, int Seconds, int Pages) {
            return base.Channel.CreateActionForUser(userId, amount, Seconds, Pages);
        }
        
        public bool UpdateActionForUser(long userId, double amount, long actionId, int Seconds, int Pages) {
            return base.Channel.UpdateActionForUser(userId, amount, actionId, Seconds, Pages);
        }
        
        public System.Data.DataTable GetUserPayments(long userId) {
            return base.Channel.GetUserPayments(userId);
        }
        
        public System.Data.DataTable GetUserActions(long userId) {
            return base.Channel.GetUserActions(userId);
        }
        
        public LoginUserDetails LoginUser(out int state, string userName, string password) {
            return base.Channel.LoginUser(out state, userName, password);
        }
        
        public LoginUserDetails LoginNedarimUser(out int state, string userName, string Name) {
            return base.Channel.LoginNedarimUser(out state, userName, Name);
        }
        
        public System.Data.DataTable GetProfiles() {
            return base.Channel.GetProfiles();
        }
        
        public long CreateProfile(UserProfiles userProfiles) {
            return base.Channel.CreateProfile(userProfiles);
        }
        
        public bool UpdateProfile(UserProfiles userProfiles) {
            return base.Channel.UpdateProfile(userProfiles);
        }
        
        public UserProfiles GetProfile(long id) {
            return base.Channel.GetProfile(id);
        }
        
        public System.Data.DataTable GetUserChips(long userId) {
            return base.Channel.GetUserChips(userId);
        }
        
        public bool AddChipForUser(string Chip, long userId) {
            return base.Channel.AddChipForUser(Chip, userId);
        }
        
        public bool DeleteChipForUser(string Chip, long userId) {
            return base.Channel.DeleteChipForUser(Chip, userId);
        }
        
        public bool SaveChips(string[] chips, long userId) {
            return base.Channel.SaveChips(chips, userId);
        }
        
        public LoginUserDetails LoginUserByChip(out int state, string chip) {
            return base.Channel.LoginUserByChip(out state, chip);
        }
        
        public System.Data.DataTable GetDataTable(string sqlCommand) {
            return base.Channel.GetDataTable(sqlCommand);
        }
        
        public int GetDefaultNedarimProfile() {
            return base.Channel.GetDefaultNedarimProfile();
        }
        
        public void SetDefaultNedarimProfile(int nreProfile) {
            base.Channel.SetDefaultNedarimProfile(nreProfile);
        }
        
        public bool SetProfileForUser(long userId, int profileId, System.DateTime expDate) {
            return base.Channel.SetProfileForUser(userId, profileId, expDate);
        }
        
        public Settings GetSettings() {
            return base.Channel.GetSettings();
        }
        
        public void SetSettings(Settings settings) {
            base.Channel.SetSettings(settings);
        }
    }
}
