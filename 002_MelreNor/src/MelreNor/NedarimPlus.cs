/*
 * Connects the kiosk to a remote HTTP service at the configured NedarimPlusUrl. It handles
 * institution login, user login and refunding unused credit at logout. Each request first probes
 * the service host with a plain TCP connection on port 443, then sends a blocking GET whose query
 * string the caller builds. MosadLogin fills the shared CurrentMosad, which the cost helper and
 * the test and free logins read later, so it is expected to run before users log in.
 * NedarimPlusUserDetails tries a daily test password, then a configured free user, then the remote
 * service, and finally registers the user with the local server.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using MelreNor.LocalSeferServerReference;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Logging;
using KioskStartup;
using Hashing;
namespace MelreNor
{
    public static class NedarimPlus
    {
        /// <summary>
        /// Parsed from serverUrl on every access, so a malformed URL throws here, inside the
        /// caller's try block, rather than at startup.
        /// </summary>
        private static string serverHost { get { return new Uri(serverUrl).Host; } }
        private static string serverUrl { get { return KioskApp.AppSettings.NedarimPlusUrl; } }
        /// <summary>
        /// Shared, mutable state that MosadLogin replaces wholesale; until then it holds defaults,
        /// with MinuteCost 0 and an empty MosadName.
        /// </summary>
        public static MosadDetails CurrentMosad = new MosadDetails();

        /// <summary>
        /// Hides password values before query strings reach the log. The case-insensitive match
        /// runs from Password= up to the next ampersand; for example
        /// "&amp;user=a&amp;Password=xyz&amp;mosad=1" becomes
        /// "&amp;user=a&amp;Password=***&amp;mosad=1". Null input yields an empty string.
        /// </summary>
        private static string MaskPassword(string args)
        {
            return Regex.Replace(args ?? "", "(?i)(Password=)[^&]*", "$1***");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNedarimPlusServerAlive()
        {
            FileLogger.LogTimestamped("IsNedarimPlusServerAlive - התחלה");
            try
            {
                // Only the TCP handshake is attempted; no TLS or HTTP traffic is sent, so true
                // means the port accepts connections, not that the service answers requests.
                using (TcpClient tcpClient = new TcpClient())
                {
                    tcpClient.Connect(serverHost, 443);
                    FileLogger.LogTimestamped("IsNedarimPlusServerAlive - ניתן להתחבר");
                    return true;
                }
            }
            catch (SocketException)
            {
                // SocketException covers refused or unreachable connections; other exceptions,
                // such as an invalid URL from serverHost, are also logged in full below.
                FileLogger.LogTimestamped("IsNedarimPlusServerAlive - לא ניתן להתחבר לשרת נדרים פלוס");
                return false;
            }
            catch (Exception ex)
            {
                FileLogger.LogTimestamped("IsNedarimPlusServerAlive - לא ניתן להתחבר לשרת נדרים פלוס");
                FileLogger.LogException("IsNedarimPlusServerAlive - Exception", ex);
                return false;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SendGetRequest(string args, out string result)
        {
            
            // result is assigned before anything else, so callers see an empty string on every
            // failure path.
            result = "";
            // A failed probe returns false with no HTTP attempt and no exception logged.
            if (IsNedarimPlusServerAlive())
            {
                FileLogger.LogTimestamped("SendGetRequest - שליחת בקשה");
                try
                {
                    // Process-wide setting: it changes the protocols for every later HttpClient
                    // and WebRequest in the application, not just this call.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate};
                    using (var client = new HttpClient(handler))
                    {
                        client.BaseAddress = new Uri(serverUrl);
                        // args is used as a relative URI resolved against BaseAddress. .Result
                        // blocks until the response arrives; HTTP errors surface as an
                        // AggregateException and end up in the catch below.
                        result = client.GetStringAsync(args).Result;
                        FileLogger.LogDaily("SendGetRequest - תשובה:" + result);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // The query string may carry a password, so it passes through MaskPassword
                    // before logging.
                    FileLogger.LogException("SendGetRequest - Exception: " + MaskPassword(args), ex);
                    return false;
                }
            }
            return false;
            
        }

        /// <summary>
        /// Returns Allowed for a test institution without any network call. It returns ConnectFaild
        /// when the request cannot be made, and NotAllowed when the server answers "n" in any case
        /// or an exception occurs. Otherwise it returns Allowed. Minute and page costs always come
        /// from local settings; the server only supplies the name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConnectState MosadLogin(string mosadCode, bool isTestMosad)
        {
            try
            {
                if (isTestMosad)
                {
                    FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.MosadLogin - מוסד בדיקה מתחבר");
                    CurrentMosad = new MosadDetails
                      {
                          MosadCode = mosadCode,
                          MinuteCost = KioskApp.AppSettings.MinuteCost,
                          MosadName = "מוסד בדיקה",
                          PageCost = KioskApp.AppSettings.PageCost
                          
                      };
                    return ConnectState.Allowed;
                }
                else
                {
                    FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.MosadLogin - מתחבר למוסד - " + mosadCode);
                    //prepare parameters
                    string result = "";
                    // The MAC from GetMACAddress2 goes to the server alongside the institution
                    // code, which is appended unescaped.
                    string args = "&ActionType=MosadLogin&Mosad=" + mosadCode + "&MAC=" + GetMACAddress2();

                    //send request
                    if (!SendGetRequest(args, out result))
                    {
                        FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.MosadLogin - לא ניתן להתחבר למוסד - " + mosadCode);
                        return ConnectState.ConnectFaild;
                    }

                    //not found
                    if (result.ToLower() == "n")
                    {
                        FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.MosadLogin - קוד מוסד לא קיים  - " + mosadCode);
                        return ConnectState.NotAllowed;
                    }

                    // Any reply other than "n" is taken as the institution name, including an
                    // empty one.
                    FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.MosadLogin - מוסד - " + mosadCode);
                    FileLogger.LogTimestamped(result);
                    //save mosad details
                    CurrentMosad = new MosadDetails
                    {
                        MosadCode = mosadCode,
                        MinuteCost = KioskApp.AppSettings.MinuteCost,
                        MosadName = result,
                        PageCost = KioskApp.AppSettings.PageCost
                    };


                    FileLogger.LogDaily("NedarimPlus.MosadLogin - מוסד מתחבר - " + CurrentMosad.MosadName);
                    return ConnectState.Allowed;
                }
            }
            catch (Exception ex)
            {
                FileLogger.LogException("NedarimPlus.MosadLogin - Exception", ex);
                return ConnectState.NotAllowed;
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SendMosad(string MosadCode, string ClientID)
        {
            return true;
        }


        /// <summary>
        /// Uses the institution's minute cost. Example: 90 seconds at MinuteCost 2 gives 180 / 60.0
        /// = 3.0. The multiplication is done in int before the division.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetCostForTime(int Seconds)
        {
            return Seconds * CurrentMosad.MinuteCost / 60.0;
        }


        /// <summary>
        /// Inverse of GetCostForTime, but based on the logged-in user's profile cost rather than
        /// CurrentMosad. A zero cost returns the user's remaining time unchanged. Otherwise the
        /// result is truncated; Cost 5 at MinuteCost 2 gives 2.5 * 60 = 150 seconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTimeForCost(decimal Cost)
        {
            if (CurrentUserClass.CurrentUser.UserProfile.MinuteCost == 0) return CurrentUserClass.CurrentUser.TimeLeft;
            return (int)(Cost / (decimal)CurrentUserClass.CurrentUser.UserProfile.MinuteCost * 60);
        }

       
        /// <summary>
        /// Returns the first non-empty physical address in enumeration order. Adapters whose
        /// address string is empty are skipped, and an empty string is returned when none has one.
        /// Any exception yields a fixed fallback value instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMACAddress2()
        {
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                String sMacAddress = string.Empty;
                foreach (NetworkInterface adapter in nics)
                {
                    if (sMacAddress == string.Empty)
                    {
                        sMacAddress = adapter.GetPhysicalAddress().ToString();
                    }
                }

                return sMacAddress;
            }
            catch
            {
                return "aaaaaa";
            }
        }

       

        /// <summary>
        /// Snapshot of the active institution. MosadName is a field defaulting to empty; the costs
        /// are whole numbers per minute and per page.
        /// </summary>
        public class MosadDetails
        {
            public string MosadCode { get; set; }
            public string MosadName = "";
            public int MinuteCost { get; set; }
            public int PageCost { get; set; }
        }

        public class NedarimPlusUserDetails : UserDetails
        {
            /// <summary>
            /// Tries three paths in order: a daily test password, the configured free user, and the
            /// remote service. Only the remote path contacts the remote and local servers; the
            /// first two succeed without them.
            /// </summary>
            public override UserLoginState LoginUser()
            {
                //debug user
                string pass = UserPassword;
                string mosad = KioskApp.AppSettings.MosadCode;

                // Today's local midnight is converted to UTC and expressed as file time. The
                // expected hash therefore changes once per local day and depends on the configured
                // institution code.
                DateTime day = System.DateTime.Today;
                day = day.ToUniversalTime();
                if (pass == PasswordHasher.Hash(mosad + day.ToFileTimeUtc().ToString()))
                {
                    IsTest = true;
                    UserFirstName = "משתמש בדיקה";
                    Credit = 10000;
                    // Integer division: Credit 10000 at MinuteCost 3 gives 600000 / 3 = 200000
                    // seconds. When MinuteCost is positive but usage is not currently paid,
                    // TimeLeft keeps its previous value.
                    if (NedarimPlus.CurrentMosad.MinuteCost > 0 && KioskApp.IsPaidUsageNow())
                        TimeLeft = (int)(Credit * (decimal)60) / NedarimPlus.CurrentMosad.MinuteCost;
                    else if (NedarimPlus.CurrentMosad.MinuteCost == 0)
                        TimeLeft = KioskApp.AppSettings.TimeOut * 60;
                    return UserLoginState.Success;
                }
                else
                {
                    try
                    {
                        // Both settings must be non-null and non-empty, so an unset free user can
                        // never be matched by empty credentials.
                        if (KioskApp.AppSettings.FreeUserCode != null &&
                            KioskApp.AppSettings.FreeUserPassword != null &&
                            KioskApp.AppSettings.FreeUserCode.Length > 0 &&
                            KioskApp.AppSettings.FreeUserPassword.Length > 0 &&
                            UserPassword == KioskApp.AppSettings.FreeUserPassword &&
                            UserName == KioskApp.AppSettings.FreeUserCode)
                        {
                            FileLogger.LogTimestamped("LoginUser.NedarimPlusUserDetails - משתמש חינם");
                            IsTest = true;
                            UserFirstName = "משתמש חינם";
                            Credit = 10000;
                            if (NedarimPlus.CurrentMosad.MinuteCost > 0 && KioskApp.IsPaidUsageNow())
                                TimeLeft = (int)(Credit * (decimal)60) / NedarimPlus.CurrentMosad.MinuteCost;
                            else if (NedarimPlus.CurrentMosad.MinuteCost == 0)
                                TimeLeft = KioskApp.AppSettings.TimeOut * 60;
                            day = System.DateTime.Now;
                            FileLogger.LogDaily(day.ToString() + "- NedarimPlusUserDetails.LoginUser - Login using free user");
                            return UserLoginState.Success;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the free-user check is only logged, and login continues
                        // with the remote service.
                        FileLogger.LogException("LoginUser.NedarimPlusUserDetails - Exception:", ex);
                    }


                    string result = "";

                    // An unreachable host and a failed request both map to ConnactionError. A
                    // failure while building the client is only logged, which leaves result empty,
                    // so the login ends as InValid.
                    if (NedarimPlus.IsNedarimPlusServerAlive())
                    {
                        try
                        {
                            var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
                            using (var client = new HttpClient(handler))
                            {
                                client.BaseAddress = new Uri(NedarimPlus.serverUrl);
                                try
                                {
                                    // User name and password are escaped; the institution code is
                                    // taken from settings as is.
                                    string args = "&ActionType=KavL&user=" + Uri.EscapeDataString(UserName ?? "") + "&Password=" + Uri.EscapeDataString(UserPassword ?? "") + "&mosad=" +
                                    KioskApp.AppSettings.MosadCode;
                                    FileLogger.LogTimestamped(NedarimPlus.MaskPassword(args));
                                    result = client.GetStringAsync(args).Result;

                                }
                                catch
                                {
                                    return UserLoginState.ConnactionError;
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            FileLogger.LogException("MoCNCU - Exception", ex);
                        }

                    }
                    else
                    {
                        return UserLoginState.ConnactionError;
                    }

                    // Fixed replies are checked before JSON parsing: empty, "-1" and "n" mean
                    // invalid, and "y" means locked. A parsed reply with fewer than two entries
                    // then counts as unknown, even if one of those entries is UserFirstName or
                    // Credit.
                    if (result == "")
                        return UserLoginState.InValid;

                    if (result.ToLower() == "-1")
                        return UserLoginState.InValid;

                    if (result.ToLower() == "n")
                        return UserLoginState.InValid;
                    if (result.ToLower() == "y")
                        return UserLoginState.Lock;

                    //parse result to dictionary
                    var dict = JsonHelper.JsonParse(result);

                    //check if dictionary contains minimum values
                    if (dict.Count < 2) return UserLoginState.UnknownRespone;

                    //save user details
                    if (dict.Keys.Contains("UserFirstName"))
                        UserFirstName = dict["UserFirstName"].ToString();
                    int reportedCredit = 0;
                    if (dict.Keys.Contains("Credit"))
                        int.TryParse(dict["Credit"].ToString(), out reportedCredit);
                    // The service reports credit as an integer 200 times the kiosk's unit; a
                    // missing or non-integer "Credit" leaves reportedCredit at 0. Example: "1500" gives a
                    // Credit of 7.5.
                    Credit = (decimal)reportedCredit / 200;

                    FileLogger.LogTimestamped("NedarimPlus.LoginUser - יתרת כשקלים - " + Credit.ToString());
                    FileLogger.LogTimestamped("NedarimPlus.LoginUser - רישום המשתמש בשרת ");

                    int loginState = 0;

                    // Registers the user with the local server. Only loginState == 1 loads the profile and
                    // sets LoginUserDetails and TimeLeft; otherwise login still succeeds without
                    // them.
                    LoginUserDetails luser = KioskApp.SaferServer.LoginNedarimUser(out loginState, UserName, UserFirstName);
                    // luser may be null here, hence the null-conditional.
                    FileLogger.LogTimestamped("אשראי שקיבלתי מהשרת" + luser?.Credit.ToString());
                    if (loginState == 1)
                    {
                        UserProfiles prof = KioskApp.SaferServer.GetProfile(luser.Profile);
                        LoginUserDetails = luser;
                        UserProfile = prof;

                        // Example: Credit 7.5 at MinuteCost 2 gives 3.75 minutes, so TimeLeft is
                        // 225 seconds. A positive cost outside paid hours leaves TimeLeft
                        // unchanged.
                        if (UserProfile.MinuteCost > 0 && KioskApp.IsPaidUsageNow())
                        {
                            decimal minutes = Credit / (decimal)UserProfile.MinuteCost;
                            TimeLeft = (int)(minutes * 60);
                        }
                        else if (UserProfile.MinuteCost == 0)
                            TimeLeft = KioskApp.AppSettings.TimeOut * 60;
                        return UserLoginState.Success;
                    }
                    else
                    {
                        FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.LoginUser - משתמש - " + UserFirstName + " - " + PasswordHasher.HashForLog(UserName) + " - לא רשום כלקוח");
                        return UserLoginState.Success;
                    }
                }
            }




            public override bool RefreshCredit()
            {
                return true;
            }

            /// <summary>
            /// Users flagged IsTest, which covers both the test and free logins, get no refund
            /// request. For others the request runs on a new thread and the method returns true at
            /// once, whatever the outcome; the thread logs either success or the amount owed.
            /// </summary>
            public override bool LogoutUser()
            {
                //אם זה משתמש בדיקה אין צורך להחזיר אשראי
                if (IsTest)
                {
                    FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.LogoutUser - משתמש בדיקה עליו אשראי מוחזר - " + Convert.ToInt32(Debit * 2).ToString());
                    return true;
                }


                string result = "";

                // Amount is Debit * 200 converted to an int, the same scale by which login divides
                // the reported credit; Debit 7.5 gives 1500. Convert.ToInt32 rounds halves to the
                // nearest even number.
                string args = "&ActionType=RechargeKav&user=" + Uri.EscapeDataString(UserName ?? "") + "&Password=" + Uri.EscapeDataString(UserPassword ?? "") + "&Amount=" + Convert.ToInt32(Debit * 2 * 100).ToString() + "&mosad=" +
                    KioskApp.AppSettings.MosadCode;

                new Thread(() =>
                    {
                        if (NedarimPlus.SendGetRequest(args, out result))
                        {
                            // The local action record is created only after the remote refund
                            // request succeeds.
                            KioskApp.SaferServer.CreateActionForUser(LoginUserDetails.rowid, (double)Debit, TimeCount, PagesPrintedCount);
                            FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.LogoutUser - המשתמש בעת יציאה - " + UserFirstName);
                        }
                        else
                        {
                            FileLogger.LogDaily(DateTime.Now.ToString() + " - NedarimPlus.LogoutUser - ERROR, יש להחזיר למשתמש - " + UserName + " את הסכום - " + Debit.ToString());
                        }
                    }).Start();
            


                return true;
            }
        }

        /// <summary>
        /// MosadLogin produces NotAllowed, Allowed and ConnectFaild; WaitForAllow is not returned
        /// by the code here.
        /// </summary>
        public enum ConnectState
        {
            NotAllowed,
            Allowed,
            ConnectFaild, 
            WaitForAllow
        }

    }
}
