/*
 * Builds a kiosk user session from a server reached through KioskApp.SaferServer, filling in
 * credit, profile, display name and the seconds of use allowed. An instance is filled either by
 * the constructor from login details already fetched, or by LoginUser from the stored UserName and
 * UserPassword, and both apply the same time-left rule. In test mode, login and logout skip the
 * server and use a fixed credit and one hour. LogoutUser sends the session's debit, time and page
 * counts to the server on a background thread.
 */
using System;
using KioskStartup;
using Logging;
using MelreNor.LocalSeferServerReference;

namespace MelreNor
{
    public class LocalSaferUserDetails : UserDetails
    {
        #region Ctor

        public LocalSaferUserDetails()
        {
        }

        public LocalSaferUserDetails(LoginUserDetails userDetails)
        {
            UserProfiles userProfile = KioskApp.SaferServer.GetProfile(userDetails.Profile);
            LocalSeferServerReference.UserDetails ud = KioskApp.SaferServer.GetUserDetails(userDetails.rowid);
            // Writes the server's user type onto the passed-in object, so the caller's instance is
            // changed as well.
            userDetails.UserType = ud.UserType;
            LoginUserDetails = userDetails;
            Credit = (decimal) LoginUserDetails.Credit;
            UserProfile = userProfile;
            // From here UserName holds the display name, not the login name.
            UserName = LoginUserDetails.FirstName+ " " + LoginUserDetails.LastName;
            // Paid time is credit divided by minute cost, times 60 and truncated to seconds:
            // credit 10 at 0.5 per minute gives 20 minutes, so 1200. If the profile has a cost but
            // paid usage is not active now, TimeLeft keeps its earlier value.
            if (UserProfile.MinuteCost > 0 && KioskApp.IsPaidUsageNow())
            {
                var minuteCost = (decimal) UserProfile.MinuteCost;
                var minutes = (Credit/minuteCost);
                TimeLeft = (int) (minutes*60.0m);
            }
            else if(UserProfile.MinuteCost == 0)
            {
                // A free profile gets the TimeOut setting times 60, the same seconds unit as the
                // paid branch.
                TimeLeft = KioskApp.AppSettings.TimeOut*60;
            }
        }
        #endregion

        #region Methods

        public void ConnectToLocalServer()
        {
        }

        public override bool RefreshCredit()
        {
            return true;
        }

        #region Overrides of UserDetails

        public override UserLoginState LoginUser()
        {
            // Filled by the server call as a result code; only 1 counts as a successful login.
            int ret = 0;
            if (IsTest)
            {
                Credit = 1000;
                UserProfile = new UserProfiles()
                                  {
                                      Allowed = true,
                                      DuplexBwCost = 0,
                                      DuplexColorCost = 0,
                                      MinuteCost = 0,
                                      PageBwCost = 0,
                                      PageColorCost = 0
                                  };
                LoginUserDetails = new LoginUserDetails(){FirstName = "TEST",UserType = LocalSeferServerReference.UserType.User};
                TimeLeft = 3600;
                return UserLoginState.Success;
            }
                try
                {
                    FileLogger.LogTimestamped("Login Attempt!");
                    // Uses UserName and UserPassword as set before the call; on success UserName
                    // is replaced below.
                    LoginUserDetails ud = KioskApp.SaferServer.LoginUser(out ret, UserName,UserPassword);
                    FileLogger.LogTimestamped("Login Attempt answered!");
                    if (ret == 1)
                    {
                        UserProfiles userProfile = KioskApp.SaferServer.GetProfile(ud.Profile);
                        LoginUserDetails = ud;
                        Credit = (decimal) LoginUserDetails.Credit;
                        UserProfile = userProfile;
                        UserName = LoginUserDetails.FirstName + " " + LoginUserDetails.LastName;
                        if (UserProfile.MinuteCost > 0 && KioskApp.IsPaidUsageNow())
                        {
                            var minuteCost = (decimal) UserProfile.MinuteCost;
                            var minutes = (Credit/minuteCost);
                            TimeLeft = (int) (minutes*60.0m);
                        }
                        else if (UserProfile.MinuteCost == 0)
                        {
                            TimeLeft = KioskApp.AppSettings.TimeOut*60;
                        }
                        return UserLoginState.Success;

                    }
                    
                    // Any result code other than 1 means the credentials were rejected.
                    return UserLoginState.InValid;
                }

                catch (System.ServiceModel.EndpointNotFoundException ex)
                {
                    // Only an unreachable endpoint is turned into a connection error; any other
                    // exception leaves this method.
                    FileLogger.LogException("Connection to Server Error time: ", ex);
                    return UserLoginState.ConnactionError;
                }
            
        }

        public override bool LogoutUser()
        {
            if(IsTest)
            {
                // Saving data to local log
                FileLogger.LogDaily(DateTime.Now.ToString() + " Chanage credit of test user to debit = " + Convert.ToInt32(Debit).ToString());
                return true;
            }
            // The server call runs on its own thread, so true is returned before the debit is
            // recorded, and a failure there is only logged.
            var thLogout = new System.Threading.Thread(LogoutUserThread);
            thLogout.Start();
            return true;
            
        }
        public static bool IsLocalServerAlive()
        {
            return true;
        }

        #endregion

        #region Threads

        /// <summary>
        /// Catches everything because an exception left unhandled on this thread would end the
        /// process.
        /// </summary>
        private void LogoutUserThread()
        {
            try
            {
                KioskApp.SaferServer.CreateActionForUser(LoginUserDetails.rowid, (double)Debit, TimeCount, PagesPrintedCount);
            }
            catch (Exception ex)
            {
                FileLogger.LogException("Logout action was not recorded on the server", ex);
            }
        }

        #endregion

        #endregion
    }
}
