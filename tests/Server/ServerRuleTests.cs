using System;
using System.Data;
using LocalSaferServer;
using Xunit;

namespace Tests.Server
{
    public class ServerRuleTests
    {
        [Fact]
        public void CreateItemFromRowConvertsStoredValues()
        {
            DateTime expires = new DateTime(2026, 3, 1, 10, 30, 0, DateTimeKind.Local);
            DataTable table = new DataTable();
            table.Columns.Add("rowid", typeof(long));
            table.Columns.Add("Profile", typeof(long));
            table.Columns.Add("Allowed", typeof(long));
            table.Columns.Add("UserType", typeof(long));
            table.Columns.Add("ProfileExpDate", typeof(long));
            table.Columns.Add("FirstName", typeof(string));
            table.Columns.Add("City", typeof(string));
            // Everything is stored as long or text: the date as a Unix timestamp, City as DBNull.
            table.Rows.Add(12L, 3L, 1L, 2L, DataHelper.DateTimeToUnixTimeStamp(expires), "Dan", DBNull.Value);

            UserDetails user = DataHelper.CreateItemFromRow<UserDetails>(table.Rows[0]);

            Assert.Equal(12L, user.rowid);
            Assert.Equal(3, user.Profile);
            Assert.True(user.Allowed);
            // Stored 2 maps to UserType.Admin, as stored 1 maps to true above.
            Assert.Equal(UserType.Admin, user.UserType);
            // The local time survives the round trip through the timestamp to the second.
            Assert.Equal(expires, user.ProfileExpDate);
            Assert.Equal("Dan", user.FirstName);
            Assert.Null(user.City);
        }
    }
}
