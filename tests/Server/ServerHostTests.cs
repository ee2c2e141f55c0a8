using System;
using System.Data;
using System.IO;
using System.ServiceModel;
using LocalSaferServer;
using Xunit;

namespace Tests.Server
{
    /// <summary>
    /// The server's jobs through a real ServiceHost on 127.0.0.1 and a ChannelFactory client, as the
    /// kiosk calls it.
    /// </summary>
    public class ServerHostTests : IDisposable
    {
        /// <summary>
        /// A fixed local port, public so other tests can connect to the same server.
        /// </summary>
        public const string Address = "127.0.0.1:18733";
        ServiceHost host;
        ChannelFactory<ILocalSaferServer> factory;

        public ServerHostTests()
        {
            // No settings file, so the server starts from defaults; the restart test expects
            // profile 1.
            File.Delete(Globals.FileSettings);
            Globals.SettingsInstance = new Settings();
            host = Program.Start(Address);
            factory = Connect();
        }

        public static ChannelFactory<ILocalSaferServer> Connect()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // 2 MiB (2097152 bytes) lets larger replies, such as query tables, through.
            binding.MaxReceivedMessageSize = 2097152;
            return new ChannelFactory<ILocalSaferServer>(binding, new EndpointAddress("http://" + Address + "/Services/LocalSaferServer.svc"));
        }

        public void Dispose()
        {
            factory.Close();
            host.Close();
            File.Delete(Globals.FileSettings);
            Globals.SettingsInstance = new Settings();
        }

        [Fact]
        public void EchoAnswers()
        {
            Assert.Equal("ping", factory.CreateChannel().Echo("ping"));
        }

        [Fact]
        public void SettingsSurviveARestart()
        {
            ILocalSaferServer server = factory.CreateChannel();
            Settings settings = server.GetSettings();
            Assert.Equal(1, settings.DefaultNedarimProfile);
            settings.DefaultNedarimProfile = 7;
            settings.AutoAllowNedarimUsers = false;
            server.SetSettings(settings);
            Assert.True(File.Exists(Globals.FileSettings));

            // Resetting the in-memory settings before the restart means the values read back can
            // only come from the file.
            host.Close();
            Globals.SettingsInstance = new Settings();
            host = Program.Start(Address);

            Settings loaded = factory.CreateChannel().GetSettings();
            Assert.Equal(7, loaded.DefaultNedarimProfile);
            Assert.False(loaded.AutoAllowNedarimUsers);
        }

        [Fact]
        public void DefaultNedarimProfileIsSetAndRead()
        {
            ILocalSaferServer server = factory.CreateChannel();
            server.SetDefaultNedarimProfile(4);
            Assert.Equal(4, server.GetDefaultNedarimProfile());
        }

        [Fact]
        public void SqlConsoleRunsTheGivenSql()
        {
            ILocalSaferServer server = factory.CreateChannel();
            // Dropping first keeps a table left by an earlier failed run from blocking the CREATE.
            server.GetDataTable("DROP TABLE IF EXISTS ConsoleTest");
            server.GetDataTable("CREATE TABLE ConsoleTest (Name TEXT, Pages INTEGER)");
            server.GetDataTable("INSERT INTO ConsoleTest VALUES ('a', 3), ('b', 5)");
            DataTable table = server.GetDataTable("SELECT Name, Pages FROM ConsoleTest ORDER BY Name");
            server.GetDataTable("DROP TABLE ConsoleTest");
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("b", table.Rows[1]["Name"]);
            // The INTEGER column comes back as long.
            Assert.Equal(5L, table.Rows[1]["Pages"]);
        }
    }
}
