using System;
using System.Data;
using System.Reflection;

namespace LocalSaferServer
{
    public static class DataHelper
    {
        static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Creates a T and fills each of its properties from the column of the same name. Dates are
        /// stored as Unix times; numbers are converted to the type of the property.
        /// </summary>
        public static T CreateItemFromRow<T>(DataRow row) where T : new()
        {
            T item = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (!property.CanWrite || !row.Table.Columns.Contains(property.Name))
                    continue;
                object value = row[property.Name];
                if (value == DBNull.Value)
                    continue;
                Type type = property.PropertyType;
                if (type == typeof(DateTime) && !(value is DateTime))
                    value = UnixTimeStampToDateTime(Convert.ToDouble(value));
                else if (type.IsEnum)
                    value = Enum.ToObject(type, Convert.ToInt64(value));
                else
                    value = Convert.ChangeType(value, type);
                property.SetValue(item, value, null);
            }
            return item;
        }

        public static long DateTimeToUnixTimeStamp(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
        {
            return UnixEpoch.AddSeconds(unixTimeStamp).ToLocalTime();
        }
    }
}
