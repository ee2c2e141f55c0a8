/*
 * Implements ILocalSaferServer as calls over one shared SQLite connection, Data.conn, covering
 * profiles, users, logins, payments and actions, chip records, and the settings held in
 * Globals.SettingsInstance. Query texts and parameter names are fetched from StringTable by
 * number, and methods that bind the same field reuse the same number, such as 6298 and 6320. Reads
 * either fill a named DataTable through SQLiteDataAdapter or map a first row to an object with
 * DataHelper.CreateItemFromRow. Inserts return their new id from a second scalar query. The login
 * methods all end in GetUserLoginDetails, which reads the user, may reset an expired profile, and
 * adds the balance from GetUserCredit.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Concurrent;

namespace LocalSaferServer
{
    /// <summary>
    /// Holds no fields of its own. All state lives in the static Data.conn connection and in
    /// Globals.SettingsInstance, so every method works on the same database and the same settings
    /// object.
    /// </summary>
    public class LocalSaferServer : ILocalSaferServer
    {
        #region Profiles
        #region Get

        /// <summary>
        /// Returns the input with a fixed prefix from the string table, so an empty input returns
        /// just that prefix.
        /// </summary>
        public string Echo(string text)
        {
            return StringTable.GetString(3806) + text;
        }

        public DataTable GetProfiles()
        {
            // The adapter opens and runs the query on the shared connection. Fill adds one DataRow
            // per result row, and an empty result still gives a table with columns and no rows.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetString(3822), Data.conn);
            DataTable resultTable = new DataTable();
            adapter.Fill(resultTable);
            // The table is named before it is returned, because callers get it across the service
            // boundary, where a DataTable needs a name.
            resultTable.TableName=StringTable.GetString(4158);
            return resultTable;
        }

        /// <summary>
        /// Returns null when the id matches no row; otherwise only the first row is mapped.
        /// SetProfileForUser and GetUserLoginDetails read TotalDays straight from the result, so a
        /// missing profile makes them throw.
        /// </summary>
        public UserProfiles GetProfile(long id)
        {
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetString(4178), Data.conn);
            // set the param and value
            adapter.SelectCommand.Parameters.AddWithValue(StringTable.GetString(4562), id);
            DataTable resultTable = new DataTable();
            adapter.Fill(resultTable);
            if (resultTable.Rows.Count > 0)
            {
                return DataHelper.CreateItemFromRow<UserProfiles>(resultTable.Rows[0]);
            }
            else
                return null;
        }

        #endregion

        #region Edit/Add/Remove
        /// <summary>
        /// Writes the profile to the database
        /// </summary>
        /// <param name="userProfiles"></param>
        /// <returns>Returns the id of created proflie on database</returns>
        public long CreateProfile(UserProfiles userProfiles)
        {
            // Sets no transaction, so the insert and the follow-up id query run as two separate
            // statements on the shared connection.
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(4572);
            cmd.CommandType = CommandType.Text;
            // The ten values bound here are bound again with the same name numbers in
            // UpdateProfile, so a new profile column has to be added in both places.
            cmd.Parameters.AddWithValue(StringTable.GetString(5174), userProfiles.ProfileName);
            cmd.Parameters.AddWithValue(StringTable.GetString(5202), userProfiles.MinuteCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5228), userProfiles.PageBwCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5254), userProfiles.DuplexBwCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5284), userProfiles.PageColorCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5316), userProfiles.DuplexColorCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5352), userProfiles.ProfileCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5380), userProfiles.TotalDays);
            cmd.Parameters.AddWithValue(StringTable.GetString(5404), userProfiles.Allowed);
            cmd.Parameters.AddWithValue(StringTable.GetString(5424), userProfiles.AllowSelfBuy);

            // Execute user profiles insertion to database
            cmd.ExecuteNonQuery();

            // The new id comes from this second scalar query, which CreateUser and
            // CreateActionForUser also use (text 5454). Its result is unboxed with (long), so it
            // must come back as a 64-bit integer or the cast throws.
            SQLiteCommand cmdRowId = new SQLiteCommand(StringTable.GetString(5454), Data.conn);

            return (long)cmdRowId.ExecuteScalar();
        }
        
        /// <summary>
        /// Updates an existing profile on the database
        /// </summary>
        /// <param name="userProfiles"></param>
        /// <returns></returns>
        public bool UpdateProfile(UserProfiles userProfiles)
        {
            // Binds the same ten fields as CreateProfile, plus rowid under name 6108, which picks
            // the row to change.
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);
            cmd.CommandText = StringTable.GetString(5510);
                
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue(StringTable.GetString(5174), userProfiles.ProfileName);
            cmd.Parameters.AddWithValue(StringTable.GetString(5202), userProfiles.MinuteCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5228), userProfiles.PageBwCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5254), userProfiles.DuplexBwCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5284), userProfiles.PageColorCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5316), userProfiles.DuplexColorCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5352), userProfiles.ProfileCost);
            cmd.Parameters.AddWithValue(StringTable.GetString(5380), userProfiles.TotalDays);
            cmd.Parameters.AddWithValue(StringTable.GetString(5404), userProfiles.Allowed);
            cmd.Parameters.AddWithValue(StringTable.GetString(5424), userProfiles.AllowSelfBuy);
            cmd.Parameters.AddWithValue(StringTable.GetString(6108), userProfiles.rowid);
            
            // Any exception during execution is swallowed and reported as false. A statement that
            // matches no row still returns true, because the affected-row count is not checked.
            try
            {
                cmd.ExecuteNonQuery();
                return true; 
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Checks if such profile with specific name is in the database 
        /// </summary>
        /// <param name="profileName"></param>
        /// <param name="userId">Id of user, set to 0 to ignore (for kiosks towards users)</param>
        /// <returns>True if profile exists, false otherwise</returns>
        public bool IsProfileExist(string profileName, long userId)
        {
            // A userId above 0 selects query 6124, which binds both the name and the id. Zero or a
            // negative id selects query 6338, which binds only the name, matching the documented
            // use of 0 to ignore the id.
            SQLiteCommand cmd;
            if (userId > 0)
            {
                cmd = new SQLiteCommand(StringTable.GetString(6124), Data.conn);
                cmd.Parameters.AddWithValue(StringTable.GetString(6298), profileName);
                cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);
            }
            else
            {
                cmd = new SQLiteCommand(StringTable.GetString(6338), Data.conn);
                cmd.Parameters.AddWithValue(StringTable.GetString(6298), profileName);
            }

            // The reader is disposed as soon as HasRows is read, so an existing profile is
            // reported without reading any row.
            using (SQLiteDataReader reader = cmd.ExecuteReader())
                return reader.HasRows;
        }

        /// <summary>
        /// Assign profile for user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="profileId"></param>
        /// <returns></returns>
        public bool SetProfileForUser(long userId, int profileId, DateTime expDate)
        {
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);
            cmd.CommandType = CommandType.Text;
            // The user id is appended to the command text, while the profile id and the expiry are
            // bound as parameters. The expDate argument plays no part in the stored value.
            cmd.CommandText = StringTable.GetString(6462) + userId;
            cmd.Parameters.AddWithValue(StringTable.GetString(6634), profileId);
            // The expiry is now plus the target profile's TotalDays, as a Unix timestamp. For
            // example, a profile with TotalDays 30 expires 30 days from this call. A profile id
            // with no row makes GetProfile return null, and reading TotalDays then throws.
            cmd.Parameters.AddWithValue(StringTable.GetString(6654), DataHelper.DateTimeToUnixTimeStamp(DateTime.Now.AddDays(GetProfile(profileId).TotalDays)));
            cmd.Prepare();
            // Returns true only when the update touched at least one row. GetUserLoginDetails
            // depends on this write to leave the expired-profile path.
            return (cmd.ExecuteNonQuery() > 0);
        }
        #endregion
        #endregion

        #region Users
        #region Get
        /// <summary>
        /// Gets a value indicates whether such user exists in database
        /// </summary>
        /// <param name="userName">Username must provide</param>
        /// <param name="userId">use 0 to ignore</param>
        /// <returns></returns>
        public bool IsUserNameExist(string userName, long userId, AccountType accountType)
        {
            // Uses the same split as IsProfileExist: a positive userId selects query 6688, which
            // also binds the id, and otherwise query 6960 binds only the name. The account type is
            // bound in both cases, so the same user name can exist under different account types.
            SQLiteCommand cmd;
            if (userId > 0)
            {
                cmd = new SQLiteCommand(StringTable.GetString(6688), Data.conn);
                cmd.Parameters.AddWithValue(StringTable.GetString(6298), userName);
                cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);
                cmd.Parameters.AddWithValue(StringTable.GetString(6932), (int)accountType);
            }
            else
            {
                cmd = new SQLiteCommand(StringTable.GetString(6960), Data.conn);
                cmd.Parameters.AddWithValue(StringTable.GetString(6298), userName);
                cmd.Parameters.AddWithValue(StringTable.GetString(6932), (int)accountType);
            }
            using (SQLiteDataReader reader = cmd.ExecuteReader())
                return reader.HasRows;
        }
        #endregion

        #region Edit/Add/Remove
        /// <summary>
        /// Creates a user based on provided data
        /// </summary>
        /// <param name="userDetails"></param>
        /// <returns>Returns the new user id, if username exist returns -2</returns>
        public long CreateUser(UserDetails userDetails)
        {
            // Passing 0 as the id selects the name-and-account-type query. Any match stops the
            // insert and returns -2, and LoginNedarimUser treats that value as a failure.
            if (IsUserNameExist(userDetails.UserName, 0, userDetails.AccountType))
                return -2;
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(7154);
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue(StringTable.GetString(7880), userDetails.LastName);
            cmd.Parameters.AddWithValue(StringTable.GetString(7902), userDetails.FirstName);
            cmd.Parameters.AddWithValue(StringTable.GetString(7926), userDetails.PersonalID);
            cmd.Parameters.AddWithValue(StringTable.GetString(7952), userDetails.Password);
            cmd.Parameters.AddWithValue(StringTable.GetString(5404), userDetails.Allowed);
            cmd.Parameters.AddWithValue(StringTable.GetString(6298), userDetails.UserName);
            // The creation time is always the server's current time, whatever the caller set.
            cmd.Parameters.AddWithValue(StringTable.GetString(7974), DataHelper.DateTimeToUnixTimeStamp(DateTime.Now));
            cmd.Parameters.AddWithValue(StringTable.GetString(8000), userDetails.Profile);
            cmd.Parameters.AddWithValue(StringTable.GetString(6932), (int)userDetails.AccountType);
            cmd.Parameters.AddWithValue(StringTable.GetString(8020), (int)userDetails.UserType);
            cmd.Parameters.AddWithValue(StringTable.GetString(8042), userDetails.Phone1);
            cmd.Parameters.AddWithValue(StringTable.GetString(8060), userDetails.Phone2);
            cmd.Parameters.AddWithValue(StringTable.GetString(8078), userDetails.Email);
            cmd.Parameters.AddWithValue(StringTable.GetString(8094), userDetails.Address);
            cmd.Parameters.AddWithValue(StringTable.GetString(8114), userDetails.City);
            // The expiry is converted from the caller's value. An object built without one, as
            // LoginNedarimUser builds it, passes the DateTime default.
            cmd.Parameters.AddWithValue(StringTable.GetString(6654), DataHelper.DateTimeToUnixTimeStamp(userDetails.ProfileExpDate));

            cmd.ExecuteNonQuery();

            SQLiteCommand cmdRowId = new SQLiteCommand(StringTable.GetString(5454), Data.conn);
            // Returns the id from the same follow-up scalar query that CreateProfile uses, so the
            // same 64-bit cast rule applies.
            return (long)cmdRowId.ExecuteScalar();
        }

        /// <summary>
        /// Updates an existing user, using the rowid to match
        /// </summary>
        /// <param name="userDetails"></param>
        /// <returns></returns>
        public bool UpdateUser(UserDetails userDetails)
        {
            // Passes the user's own rowid, which selects the query that also binds the id. A match
            // returns false before anything is written.
            if (IsUserNameExist(userDetails.UserName, userDetails.rowid, userDetails.AccountType))
                return false;

            SQLiteCommand cmd = new SQLiteCommand(Data.conn);
            cmd.CommandType = CommandType.Text;
            // The stored account type, not the one sent by the caller, decides which update runs.
            // A rowid with no user makes GetUserDetails return null, and the next line then
            // throws.
            UserDetails oldUserDetails = GetUserDetails(userDetails.rowid);

            // GetUserDetails only ever sets Local or NedarimPlus, so exactly one of these two
            // branches sets CommandText. Only the Local branch binds the name, password, personal
            // ID and prepaid fields.
            if (oldUserDetails.AccountType == AccountType.Local)
            {
                // The rowid is appended to the text instead of being bound as a parameter.
                cmd.CommandText = StringTable.GetString(8128) + userDetails.rowid;

                cmd.Parameters.AddWithValue(StringTable.GetString(7880), userDetails.LastName);
                cmd.Parameters.AddWithValue(StringTable.GetString(7902), userDetails.FirstName);
                cmd.Parameters.AddWithValue(StringTable.GetString(7926), userDetails.PersonalID);
                cmd.Parameters.AddWithValue(StringTable.GetString(7952), userDetails.Password);
                cmd.Parameters.AddWithValue(StringTable.GetString(6298), userDetails.UserName);
                cmd.Parameters.AddWithValue(StringTable.GetString(8698), userDetails.PrePaid);
            }

            if (oldUserDetails.AccountType == AccountType.NedarimPlus) // keep data intact for NedarimPlus user
                cmd.CommandText = StringTable.GetString(8718) + userDetails.rowid;

            // These five values are bound for both account types, after the branch-specific ones,
            // so every command text has to accept them.
            cmd.Parameters.AddWithValue(StringTable.GetString(5404), userDetails.Allowed);
            cmd.Parameters.AddWithValue(StringTable.GetString(8000), userDetails.Profile);
            cmd.Parameters.AddWithValue(StringTable.GetString(8020), (int)userDetails.UserType);
            cmd.Parameters.AddWithValue(StringTable.GetString(8968), userDetails.DayToDebiting);
            cmd.Parameters.AddWithValue(StringTable.GetString(6654), DataHelper.DateTimeToUnixTimeStamp(userDetails.ProfileExpDate));
            cmd.Prepare();
            // Returns true whenever execution does not throw, even if no row changed.
            cmd.ExecuteNonQuery();
            return true;
        }


        /// <summary>
        /// Deletes a user by the user id
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool DeleteUser(long userId)
        {
            // Reads the user first, so a missing id returns false without running any delete.
            UserDetails userDet = GetUserDetails(userId);

            if (userDet == null || userDet.rowid < 1)
                return false;

            SQLiteCommand cmd = new SQLiteCommand(StringTable.GetString(9000) + userId, Data.conn);
            // Only this first statement's affected-row count decides the result. The three
            // statements after it run no matter what that count is.
            bool deleted = (cmd.ExecuteNonQuery() > 0);
            // Each later statement is built from a different string-table text with the user id
            // appended. They share the connection, but no transaction, so a failure partway leaves
            // the earlier statements applied.
            cmd = new SQLiteCommand(StringTable.GetString(9076) + userId, Data.conn);
            cmd.ExecuteNonQuery();
            cmd = new SQLiteCommand(StringTable.GetString(9166) + userId, Data.conn);
            cmd.ExecuteNonQuery();
            cmd = new SQLiteCommand(StringTable.GetString(9252) + userId, Data.conn);
            cmd.ExecuteNonQuery();

            return deleted;
        }

        #endregion

        #endregion

        /// <summary>
        /// Runs the caller's SQL text exactly as given, on the shared connection, and returns
        /// whatever columns it yields.
        /// </summary>
        public DataTable GetDataTable(string sqlCommand)
        {
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqlCommand, Data.conn);
            // The table name comes from the string table at creation. The check below gives a
            // fixed fallback when that lookup yields an empty name.
            DataTable resultTable = new DataTable(StringTable.GetString(9318));
            adapter.Fill(resultTable);
            // A DataTable crosses the wire only with a name, and the hidden name may be empty.
            if (resultTable.TableName.Length == 0)
                resultTable.TableName = "Table";
            return resultTable;
        }

        /// <summary>
        /// Internal method to get user details
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        LoginUserDetails GetUserLoginDetails(long UserId)
        {
            // Returns null when no user row exists, so the login methods can return null for an id
            // whose user row is gone.
            var userDet = GetUserDetails(UserId);
            if (userDet == null)
                return null;

            // Expiry applies only to a user not already on profile 1, whose expiry time has
            // passed, and whose profile has TotalDays above 0. A profile with TotalDays 0 never
            // expires here.
            if ((userDet.Profile != 1) && (userDet.ProfileExpDate < DateTime.Now) && (GetProfile(userDet.Profile).TotalDays > 0))
            {
                // Moves the user to profile 1, with a new expiry of now plus profile 1's
                // TotalDays. The recursive call then rereads the user, and with Profile equal to 1
                // the test above fails, so the second pass builds the result. For example, a user
                // on profile 3 that expired yesterday comes back on profile 1.
                SetProfileForUser(UserId, 1, DateTime.Now); // set user to default profile
                return GetUserLoginDetails(UserId);
            }

            // Credit is computed on every login from payments minus actions, not read from a
            // stored column.
            return new LoginUserDetails
            {
                AccountType = userDet.AccountType,
                Allowed = userDet.Allowed,
                Credit = GetUserCredit(UserId),
                FirstName = userDet.FirstName,
                LastName = userDet.LastName,
                Profile = userDet.Profile,
                ProfileExpDate = userDet.ProfileExpDate,
                UserType = userDet.UserType,
                rowid = UserId
            };
        }

        public LoginUserDetails LoginUserByChip(string chip, out int state)
        {
            // State stays 0 and the method returns null when no chip matches. State becomes 1 as
            // soon as a user id is found, even if GetUserLoginDetails then returns null.
            state = 0;
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(9340);
            cmd.Parameters.AddWithValue(StringTable.GetString(9584), chip);

            object result = cmd.ExecuteScalar();
            if (result == null || result == DBNull.Value)
                return null;
            state = 1;
            // Parses the scalar's text form, so any result type that prints as an integer is
            // accepted. LoginUser instead unboxes the result directly.
            long userId = Int64.Parse(result.ToString());
            return GetUserLoginDetails(userId);
        }

        /// <summary>
        /// Login user taking username and password and returns:
        /// state = 0 - invalid user/password
        /// state = 1 - user found
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public LoginUserDetails LoginUser(string userName, string password, out int state)
        {
            // The user name and password are bound as parameters of query 9598, and the first
            // column of the first row found gives the user id.
            state = 0;
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(9598);
            cmd.Parameters.AddWithValue(StringTable.GetString(6298), userName);
            cmd.Parameters.AddWithValue(StringTable.GetString(7952), password);

            object result = cmd.ExecuteScalar();
            if (result == null || result == DBNull.Value)
                return null;

            state = 1;
            // A direct unbox, so the scalar must be a boxed Int64 or the cast throws.
            long userId = (Int64)result;

            return GetUserLoginDetails(userId);
        }

        /// <summary>
        /// Login user taking username(ID), the user is created if not found
        /// state = 0 - error
        /// state = 1 - user found
        /// </summary>
        /// <param name="userName">user ID</param>
        /// <param name="Name">user full name (if need to be created)</param>
        /// <param name="state"></param>
        /// <returns></returns>
        public LoginUserDetails LoginNedarimUser(string userName, string Name, out int state)
        {
            // Each step of this path writes a log line, which lets the create-then-retry path
            // below be traced.
            Logger.Log(StringTable.GetString(9848));
            state = 0;
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(9896);
            cmd.Parameters.AddWithValue(StringTable.GetString(6298), userName);

            object result = cmd.ExecuteScalar();
            Logger.Log(StringTable.GetString(10086) + userName);
            // No match means this is the first login: a user is built with AccountType
            // NedarimPlus, the name as both UserName and PersonalID, and the default profile and
            // allowed flag taken from the shared settings.
            if (result == null || result == DBNull.Value) // => the user does not exist "create a new user"
            {
                Logger.Log(StringTable.GetString(10112));
                var newUser = new UserDetails
                {
                    AccountType = AccountType.NedarimPlus,
                    LastName = Name,
                    UserName = userName,
                    PersonalID = userName,
                    Profile = Globals.SettingsInstance.DefaultNedarimProfile,
                    Allowed = Globals.SettingsInstance.AutoAllowNedarimUsers
                };
                // CreateUser returns -2 if the name already exists for this account type. In that
                // case, or for any other result of 0 or less, control falls through to return null
                // with state 0.
                long userId = CreateUser(newUser);
                if (userId > 0)
                {
                    // After a successful insert, calls itself again so that the normal lookup
                    // branch finds the new row, sets state to 1 and returns its details. The
                    // method has no retry limit of its own.
                    return LoginNedarimUser(userName, Name, out state);
                }
            }
            else
            {
                Logger.Log(StringTable.GetString(10142) + result.ToString());
                state = 1;
                long userId = (Int64)result;
                Logger.Log(StringTable.GetString(10164) + userId);
                return GetUserLoginDetails(userId);
            }
            return null;
        }




        /// <summary>
        /// Returns a datatable of the users
        /// </summary>
        /// <returns></returns>
        public DataTable GetUsers()
        {
            // Unlike GetProfiles, this fill is logged on both success and failure.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetString(11288), Data.conn);
            DataTable resultTable = new DataTable();
            try
            {
                adapter.Fill(resultTable);
                Logger.Log(StringTable.GetString(13004));
            } catch (Exception ex)
            {
                Logger.LogError(StringTable.GetString(13038), ex);
                // A bare throw rethrows the same exception with its original stack trace after
                // logging it.
                throw;
            }
            resultTable.TableName=StringTable.GetString(13060);
            return resultTable;
        }
        #region Payment and Actions
        /// <summary>
        /// Saves payment per user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="amount"></param>
        public bool CreatePaymentForUser(long userId, double amount, string PaymentMethodeName)
        {
            // Binds only the user id, the amount and the current time. The payment method name is
            // not bound here.
            SQLiteCommand cmd = new SQLiteCommand(StringTable.GetString(13074), Data.conn);

            cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);
            cmd.Parameters.AddWithValue(StringTable.GetString(13258), amount);
            cmd.Parameters.AddWithValue(StringTable.GetString(13276), DataHelper.DateTimeToUnixTimeStamp(DateTime.Now));

            // Returns true whenever the insert does not throw.
            cmd.ExecuteNonQuery();

            return true;
        }
        
        /// <summary>
        /// Saves user action to the data
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="amount"></param>
        /// <param name="Seconds"></param>
        /// <param name="Pages"></param>
        /// <returns>Return the action id</returns>
        public long CreateActionForUser(long userId, double amount, int Seconds, int Pages)
        {
            // Writes the raw amount to the console before the insert.
            Console.WriteLine(amount);
            SQLiteCommand cmd = new SQLiteCommand(StringTable.GetString(13304), Data.conn);
            cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);
            cmd.Parameters.AddWithValue(StringTable.GetString(13258), amount);
            cmd.Parameters.AddWithValue(StringTable.GetString(13588), Pages);
            cmd.Parameters.AddWithValue(StringTable.GetString(13614), Seconds);
            // The action's time is the server's current time as a Unix timestamp. GetUserCredit
            // later subtracts these amounts from the payments.
            cmd.Parameters.AddWithValue(StringTable.GetString(13644), DataHelper.DateTimeToUnixTimeStamp(DateTime.Now));

            cmd.ExecuteNonQuery();

            SQLiteCommand cmdRowId = new SQLiteCommand(StringTable.GetString(5454), Data.conn);

            // Returns the action id from the same follow-up scalar query as the other inserts. A
            // caller keeps this id to pass to UpdateActionForUser.
            return (long)cmdRowId.ExecuteScalar();
        }

        /// <summary>
        /// Rewrites the amount, pages and seconds for the action matched by actionId under
        /// parameter 13836, and binds the user id as well.
        /// </summary>
        public bool UpdateActionForUser(long userId, double amount, long actionId, int Seconds, int Pages)
        {
            SQLiteCommand cmd = new SQLiteCommand(StringTable.GetString(13670), Data.conn);
            cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);
            cmd.Parameters.AddWithValue(StringTable.GetString(13258), amount);
            cmd.Parameters.AddWithValue(StringTable.GetString(13836), actionId);
            cmd.Parameters.AddWithValue(StringTable.GetString(13588), Pages);
            cmd.Parameters.AddWithValue(StringTable.GetString(13614), Seconds);

            // Returns true whenever execution does not throw, even if no action matched.
            cmd.ExecuteNonQuery();

            return true;
        }

        /// <summary>
        /// Gets the user payments from the database
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public DataTable GetUserPayments(long userId)
        {
            // The user id is appended to the command text, and the resulting table is named for
            // transfer.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetString(13852) + userId, Data.conn);
            DataTable resultTable = new DataTable();
            adapter.Fill(resultTable);
            resultTable.TableName=StringTable.GetString(14080);
            return resultTable;
        }
        /// <summary>
        /// gets the user actions 
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public DataTable GetUserActions(long userId)
        {
            // Built the same way as GetUserPayments, with its own query and table name.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetString(14100) + userId, Data.conn);
            DataTable resultTable = new DataTable();
            adapter.Fill(resultTable);
            resultTable.TableName=StringTable.GetString(14434);
            return resultTable;
        }

        public UserDetails GetUserDetails(long userId)
        {
            // The user id is placed between two string-table fragments to form the query.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetString(14452) + userId + StringTable.GetString(14932), Data.conn);
            DataTable resultTable = new DataTable();
            adapter.Fill(resultTable);
            // A user id not in the database has no row: null, as the callers check.
            if (resultTable.Rows.Count == 0)
                return null;
            UserDetails userDetails = DataHelper.CreateItemFromRow<UserDetails>(resultTable.Rows[0]);

            // AccountType starts as Local and changes only when the column holds NedarimPlus. A
            // null column, or any other value, leaves it Local.
            userDetails.AccountType = AccountType.Local;
            // The (int) unbox needs the column value to be a boxed int. A value of any other boxed
            // type throws here.
            if (resultTable.Rows[0][StringTable.GetString(14954)] != DBNull.Value)
                if ((int)resultTable.Rows[0][StringTable.GetString(14954)] == (int)AccountType.NedarimPlus)
                    userDetails.AccountType = AccountType.NedarimPlus;

            // Only Local User has rights to change his data
            userDetails.UserType = UserType.User;
            // UserType starts as User, becomes SuperUser on a match, and becomes Admin through the
            // separate check below. Any other stored value stays User.
            if (resultTable.Rows[0][StringTable.GetString(14980)] != DBNull.Value)
                if ((int)resultTable.Rows[0][StringTable.GetString(14980)] == (int)UserType.SuperUser)
                    userDetails.UserType = UserType.SuperUser;

            if (resultTable.Rows[0][StringTable.GetString(14980)] != DBNull.Value && (int)resultTable.Rows[0][StringTable.GetString(14980)] == (int)UserType.Admin)
                userDetails.UserType = UserType.Admin;

            return userDetails;
        }

        /// <summary>
        /// Calculates the credit of the user according to the amount of the payments -
        /// actions from the beginning of the time until now
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public double GetUserCredit(long userId)
        {
            // Each sum defaults to 0 when the query returns DBNull, which is what a sum over no
            // rows gives. A user with no actions and no payments therefore has credit 0.
            double creditActions = 0;
            SQLiteCommand cmd = new SQLiteCommand(StringTable.GetString(15000) + userId, Data.conn);
            object queryResult = cmd.ExecuteScalar();
            if (queryResult != DBNull.Value)
            {
                // An unbox, so the summed value must arrive as a boxed double.
                creditActions = (double)queryResult;
            }

            double creditPayments = 0;
            cmd = new SQLiteCommand(StringTable.GetString(15126) + userId, Data.conn);
            queryResult = cmd.ExecuteScalar();
            if (queryResult != DBNull.Value)
            {
                creditPayments = (double)queryResult;
            }
            // For example, payments of 50 and actions of 12.5 give a credit of 37.5. Spending more
            // than was paid gives a negative result.
            return creditPayments - creditActions;
        }
        #endregion

        #region Chips
        public DataTable GetUserChips(long userId)
        {
            // The user id is appended to the command text, and the table is named for transfer
            // like the other reads.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetString(15258) + userId, Data.conn);
            DataTable resultTable = new DataTable();
            adapter.Fill(resultTable);
            resultTable.TableName=StringTable.GetString(15352);
            return resultTable;
        }

        /// <summary>
        /// Returns true only when at least one row changed, so a user with no chips returns false.
        /// </summary>
        public bool ResetChips(long userId)
        {
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(15366);
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);

            return (cmd.ExecuteNonQuery() > 0);
        }

        public bool SaveChips(string[] chips, long userId)
        {
            int changes = 0;
            // Runs the reset first and ignores its result. An empty array therefore leaves the
            // user with no chips and returns false.
            ResetChips(userId);
            // One command object is reused for every chip, with its text switched between the
            // lookup and the insert on each pass.
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);
            foreach (string chip in chips)
            {
                cmd.CommandText = StringTable.GetString(15448);
                cmd.Parameters.AddWithValue(StringTable.GetString(9584), chip);

                object queryResult = cmd.ExecuteScalar();
                // Only a chip whose lookup returns no row at all is inserted. A chip that still
                // matches a row after the reset is skipped and does not count as a change.
                if (queryResult == null)
                {
                    cmd.CommandText = StringTable.GetString(15534);
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue(StringTable.GetString(9584), chip);
                    cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);

                    changes += cmd.ExecuteNonQuery();
                }
                else
                {
                    //it exists 
                }
            }
            // True when at least one insert changed a row.
            return changes > 0;
        }

        /// <summary>
        /// Inserts with the same text and parameter names that SaveChips uses, but does no
        /// existence check first.
        /// </summary>
        public bool AddChipForUser(string Chip, long userId)
        {
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(15534);
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue(StringTable.GetString(9584), Chip);
            cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);

            return (cmd.ExecuteNonQuery() > 0);
        }

        /// <summary>
        /// Returns true only when a row matching both the chip and the user changed.
        /// </summary>
        public bool DeleteChipForUser(string Chip, long userId)
        {
            SQLiteCommand cmd = new SQLiteCommand(Data.conn);

            cmd.CommandText = StringTable.GetString(15648);
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue(StringTable.GetString(9584), Chip);
            cmd.Parameters.AddWithValue(StringTable.GetString(6320), userId);

            return (cmd.ExecuteNonQuery() > 0);
        }
#endregion

        #region settings
        public int GetDefaultNedarimProfile()
        {
            // Reads the value that LoginNedarimUser gives to users it creates.
            return Globals.SettingsInstance.DefaultNedarimProfile;
        }

        /// <summary>
        /// Changes only the in-memory settings object. Globals.SaveSettings is called only from
        /// SetSettings.
        /// </summary>
        public void SetDefaultNedarimProfile(int newProfile)
        {
            Globals.SettingsInstance.DefaultNedarimProfile = newProfile;
        }

        /// <summary>
        /// Returns the shared instance itself, not a copy, so changes the caller makes to it apply
        /// to the live settings.
        /// </summary>
        public Settings GetSettings()
        {
            return Globals.SettingsInstance;
        }

        public void SetSettings(Settings settings)
        {
            // Replaces the whole shared settings object, so every later read, including the
            // defaults used by LoginNedarimUser, sees the new values before they are saved.
            Globals.SettingsInstance = settings;
            Globals.SaveSettings();
        }


#endregion

    }//end class LocalSaferServer

}//end namespace LocalSaferServer
