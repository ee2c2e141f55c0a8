using System.Data.SQLite;
using System.IO;

namespace LocalSaferServer
{
    /// <summary>
    /// The one open connection that every operation of the service shares.
    /// </summary>
    public static class Data
    {
        public static SQLiteConnection conn = Open();

        static SQLiteConnection Open()
        {
            Directory.CreateDirectory(Globals.appDataFolder);
            // The native library does not map the backslashes of appDataFolder, so the path is
            // turned into this system's form before it is handed over.
            string file = (Globals.appDataFolder + "LocalSaferServer.sqlite").Replace('\\', Path.DirectorySeparatorChar);
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + file);
            connection.Open();
            return connection;
        }
    }
}
