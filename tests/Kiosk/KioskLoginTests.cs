using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using KioskStartup;
using MelreNor;
using MelreNor.LocalSeferServerReference;
using NedarimPlusStandIn;
using Xunit;

namespace Tests.Kiosk
{
    /// <summary>
    /// The kiosk's login rules through its own classes: the Nedarim Plus stand-in on 127.0.0.1:443
    /// and the real server host on 127.0.0.1.
    /// </summary>
    public class KioskLoginTests : IDisposable
    {
        /// <summary>
        /// Tests in one xUnit class run one after another, so they can share this port and the
        /// static KioskApp state.
        /// </summary>
        const string ServerAddress = "127.0.0.1:18734";

        /// <summary>
        /// xUnit makes a new instance per test, so each starts with fresh settings and an empty
        /// institution.
        /// </summary>
        public KioskLoginTests()
        {
            KioskApp.AppSettings = new MelreNor.Settings();
            NedarimPlus.CurrentMosad = new NedarimPlus.MosadDetails();
        }

        /// <summary>
        /// The statics are reset so one test's server, user or settings cannot reach the next.
        /// </summary>
        public void Dispose()
        {
            KioskApp.CloseSaferChannel();
            KioskApp.SaferServer = null;
            KioskApp.AppSettings = new MelreNor.Settings();
            NedarimPlus.CurrentMosad = new NedarimPlus.MosadDetails();
            CurrentUserClass.CurrentUser = null;
        }

        static NedarimPlus.NedarimPlusUserDetails NedarimUser(string name, string password)
        {
            return new NedarimPlus.NedarimPlusUserDetails { UserName = name, UserPassword = password };
        }

        [Fact]
        public void FreeUserLogsInWithoutTheService()
        {
            KioskApp.AppSettings.FreeUserCode = "77";
            KioskApp.AppSettings.FreeUserPassword = "free";
            var user = NedarimUser("77", "free");
            Assert.Equal(UserLoginState.Success, user.LoginUser());
            Assert.True(user.IsTest);
            Assert.Equal(KioskApp.AppSettings.TimeOut * 60, user.TimeLeft);

            // A wrong password goes on to the service, which is not running here.
            Assert.Equal(UserLoginState.ConnactionError, NedarimUser("77", "Free").LoginUser());
        }

        [Fact]
        public void NedarimPlusLoginAndLogoutThroughTheStandIn()
        {
            var service = new NedarimPlusServer("http://127.0.0.1:443/");
            var host = LocalSaferServer.Program.Start(ServerAddress);
            try
            {
                KioskApp.AppSettings.SaferServerUrl = ServerAddress;
                Assert.True(KioskApp.ConnectToLocalSaferServer());

                // Unpaid until the test says otherwise: an unknown institution, an invalid user.
                Assert.Equal(NedarimPlus.ConnectState.NotAllowed, NedarimPlus.MosadLogin("986", false));
                Assert.Equal(UserLoginState.InValid, NedarimUser("5001", "pw").LoginUser());

                service.AddMosad("986", "Test institution");
                service.AddUser("986", "5001", "pw", "Dana", 1500);
                Assert.Equal(NedarimPlus.ConnectState.Allowed, NedarimPlus.MosadLogin("986", false));
                Assert.Equal("Test institution", NedarimPlus.CurrentMosad.MosadName);

                var user = NedarimUser("5001", "pw");
                Assert.Equal(UserLoginState.Success, user.LoginUser());
                Assert.Equal("Dana", user.UserFirstName);
                // 1500 in the service's unit is 1500 / 200 = 7.5 in the kiosk's.
                Assert.Equal(7.5m, user.Credit);
            }
            finally
            {
                host.Close();
                service.Stop();
            }
            // With the service gone the institution login cannot connect.
            Assert.Equal(NedarimPlus.ConnectState.ConnectFaild, NedarimPlus.MosadLogin("986", false));
        }

        [Fact]
        public void LocalUserLogsInThroughTheServer()
        {
            var host = LocalSaferServer.Program.Start(ServerAddress);
            try
            {
                KioskApp.AppSettings.SaferServerUrl = ServerAddress;
                KioskApp.ConnectToLocalSaferServer();
                // The reference's data types cross the wire (same contract namespace as the server's).
                Assert.Equal(LocalSaferServer.Globals.SettingsInstance.DefaultNedarimProfile, KioskApp.SaferServer.GetSettings().DefaultNedarimProfile);
                // Non-zero, so the equality above is not just two defaults.
                Assert.NotEqual(0, KioskApp.SaferServer.GetSettings().DefaultNedarimProfile);
                // The server finds no user (its SQL is hidden), so the login is refused.
                var user = new LocalSaferUserDetails { UserName = "dana", UserPassword = "pw" };
                Assert.Equal(UserLoginState.InValid, user.LoginUser());

                var test = new LocalSaferUserDetails { IsTest = true };
                Assert.Equal(UserLoginState.Success, test.LoginUser());
                Assert.Equal("TEST", test.LoginUserDetails.FirstName);
                Assert.Equal(3600, test.TimeLeft);
                test.TimeCount = 600;
                Assert.True(test.LogoutUser());

                // The server faults on the action (its SQL is hidden); the logout's own thread
                // logs that, and the kiosk goes on.
                Assert.True(new LocalSaferUserDetails { UserProfile = new UserProfiles(), LoginUserDetails = new LoginUserDetails { rowid = 3 } }.LogoutUser());
                // Gives the logout's thread time to reach the server and log its fault before the
                // host closes.
                Thread.Sleep(1000);
            }
            finally
            {
                host.Close();
            }
            // With the host closed the same login fails to connect instead of being refused.
            Assert.Equal(UserLoginState.ConnactionError, new LocalSaferUserDetails { UserName = "dana", UserPassword = "pw" }.LoginUser());
        }

        [Fact]
        public void LogoutChargesTheUser()
        {
            var server = new ServerDouble();
            // The transparent proxy sends every ILocalSaferServer call to Invoke, so no server
            // runs.
            KioskApp.SaferServer = (ILocalSaferServer)server.GetTransparentProxy();
            var service = new NedarimPlusServer("http://127.0.0.1:443/");
            try
            {
                service.AddUser("986", "5001", "pw", "Dana", 1500);
                var user = NedarimUser("5001", "pw");
                user.UserProfile = new UserProfiles { MinuteCost = 3 };
                user.LoginUserDetails = new LoginUserDetails { rowid = 4 };
                user.TimeCount = 60;
                user.PagesPrintedCount = 2;
                Assert.True(user.LogoutUser());
                // The arguments are rowid, charge, TimeCount and pages; 60 at 3 a minute is 3.0.
                Assert.Equal(new object[] { 4L, 3.0, 60, 2 }, server.NextAction());
                // The charge of 3.0 is taken from the service as 3.0 × 200 = 600.
                Assert.Equal(1500 - 600, service.GetCredit("986", "5001"));
            }
            finally
            {
                service.Stop();
            }

            var local = new LocalSaferUserDetails { UserProfile = new UserProfiles { MinuteCost = 2 }, LoginUserDetails = new LoginUserDetails { rowid = 9 } };
            local.TimeCount = 90;
            local.AddDebit(1.5m);
            Assert.True(local.LogoutUser());
            // 90 at 2 a minute is 3.0, plus the 1.5 debit, 4.5.
            Assert.Equal(new object[] { 9L, 4.5, 90, 0 }, server.NextAction());

            // A test user is charged nothing.
            var test = new LocalSaferUserDetails { IsTest = true };
            test.LoginUser();
            test.TimeCount = 600;
            Assert.True(test.LogoutUser());
            // Waits for any logout thread before checking that no call reached the server.
            Thread.Sleep(200);
            Assert.Null(server.NextAction(0));
        }

        /// <summary>
        /// Stands for the server where its hidden SQL would fault: records the calls the kiosk sends
        /// and the thread of the last, and answers each with zeros (a login: no user).
        /// </summary>
        internal class ServerDouble : RealProxy
        {
            /// <summary>
            /// A blocking collection lets NextAction wait for a call made on the logout's own
            /// thread.
            /// </summary>
            readonly BlockingCollection<object[]> actions = new BlockingCollection<object[]>();

            public int LastThread;

            public ServerDouble() : base(typeof(ILocalSaferServer)) { }

            public object[] NextAction(int timeout = 5000)
            {
                object[] action;
                return actions.TryTake(out action, timeout) ? action : null;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                actions.Add(call.Args);
                LastThread = Thread.CurrentThread.ManagedThreadId;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                // Each out parameter gets a new instance of its element type so the caller's out
                // variables are set; the other slots stay null.
                object[] outArgs = Array.ConvertAll(method.GetParameters(), p => p.IsOut ? Activator.CreateInstance(p.ParameterType.GetElementType()) : null);
                // Value-type results get their zero and reference types null, so a login finds no
                // user.
                return new ReturnMessage(method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null, outArgs, outArgs.Length, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void CostAndTimeConvert()
        {
            NedarimPlus.CurrentMosad.MinuteCost = 2;
            // 90 at 2 a minute is 3.0.
            Assert.Equal(3.0, NedarimPlus.GetCostForTime(90));

            CurrentUserClass.CurrentUser = new LocalSaferUserDetails { TimeLeft = 77, UserProfile = new UserProfiles { MinuteCost = 2 } };
            // A cost of 3 at 2 a minute buys 1.5 minutes, 90.
            Assert.Equal(90, NedarimPlus.GetTimeForCost(3));
            CurrentUserClass.CurrentUser.UserProfile.MinuteCost = 0;
            // With a zero minute cost the user's TimeLeft comes back in place of a division by
            // zero.
            Assert.Equal(77, NedarimPlus.GetTimeForCost(3));
        }

        [Fact]
        public void PaidUsageFollowsTheTimeWindows()
        {
            // The default settings count as always paid.
            Assert.True(KioskApp.IsPaidUsageNow());
            KioskApp.AppSettings.AlwaysPaidMode = false;
            Assert.False(KioskApp.IsPaidUsageNow());
            TimeSpan now = DateTime.Now.TimeOfDay;
            // A window that opens in 5 minutes does not cover now.
            KioskApp.AppSettings.PaidUsageTimes.Add(new FromToTime { From = now.Add(TimeSpan.FromMinutes(5)), To = now.Add(TimeSpan.FromMinutes(10)) });
            Assert.False(KioskApp.IsPaidUsageNow());
            KioskApp.AppSettings.PaidUsageTimes.Add(new FromToTime { From = now.Subtract(TimeSpan.FromMinutes(5)), To = now.Add(TimeSpan.FromMinutes(5)) });
            Assert.True(KioskApp.IsPaidUsageNow());
        }

        [Fact]
        public void FormatMinutesGivesHoursAndMinutes()
        {
            Assert.Equal("02:05", KioskApp.FormatMinutes(125));
            // Hours are not wrapped at 24, so 1500 minutes is 25:00.
            Assert.Equal("25:00", KioskApp.FormatMinutes(1500));
        }

        [Fact]
        public void SettingsAreSavedAndLoaded()
        {
            string savedFile = KioskApp.SettingsFilePath, savedFolder = KioskApp.DataFolderPath;
            string dir = Path.Combine(Path.GetTempPath(), "kiosk-settings-test");
            KioskApp.SettingsFilePath = Path.Combine(dir, "MelreNor.xml");
            KioskApp.DataFolderPath = dir + "/";
            try
            {
                // No file exists yet, so the defaults load, with MosadCode 986.
                KioskApp.LoadSettings();
                Assert.Equal("986", KioskApp.AppSettings.MosadCode);

                KioskApp.AppSettings.MosadCode = "1234";
                KioskApp.AppSettings.PaidUsageTimes.Add(new FromToTime { From = TimeSpan.FromHours(8), To = TimeSpan.FromHours(13) });
                KioskApp.EnsureDataFolder();
                // Cleared so the values below must come from the saved file.
                KioskApp.AppSettings = null;
                KioskApp.LoadSettings();
                Assert.Equal("1234", KioskApp.AppSettings.MosadCode);
                Assert.Equal(TimeSpan.FromHours(13), KioskApp.AppSettings.PaidUsageTimes[0].To);
            }
            finally
            {
                // The real paths are restored so later tests do not use the temp folder.
                KioskApp.SettingsFilePath = savedFile;
                KioskApp.DataFolderPath = savedFolder;
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }
    }
}
