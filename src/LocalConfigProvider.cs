/*
 * Stores string configuration by key in LocalConfig_T. It uses the same static-helper setup as
 * LocalSettingProvider: a SQLiteHelper without path or password until DatabaseSet supplies the
 * password. Reads turn errors into a default value, and writes update or insert the key's row with
 * the local time.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using Common.Properties;

namespace Common
{
    public class LocalConfigProvider
    {
        private static SQLiteHelper DbHelper = new SQLiteHelper(null, null);
        public static bool DatabaseSet(string dbPassword)
        {
            DbHelper = new SQLiteHelper(null, dbPassword);
            return true;
        }
        public static string GetValue(string key, string defalutValue = "")
        {
            try
            {
                // A missing key, a database error or any other exception returns defalutValue, but
                // a stored NULL Value returns an empty string rather than the default.
                return DbHelper.ExecuteScalar("Select Value from LocalConfig_T where key=@Key",
                                              new SQLiteParameter("@Key", key)).ToString();
            }
            catch (Exception)
            {

                return defalutValue;
            }
        }
        public static bool SetValue(string key, string value)
        {
            // Updates the existing row for the key or inserts one; returns true whenever no
            // exception is thrown.
            DataTable dt = DbHelper.ExecuteDataTable("Select * from LocalConfig_T where key=@Key",
                    new SQLiteParameter("@Key", key));
            if (dt != null && dt.Rows.Count > 0)
            {
                DbHelper.ExecuteNonQuery("Update LocalConfig_T set Value=@Value,time=@time where key=@Key",
                            new SQLiteParameter("@Value", value),
                            new SQLiteParameter("@Key", key),
                            new SQLiteParameter("@time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            }
            else
            {
                DbHelper.ExecuteNonQuery(
                   "insert into LocalConfig_T(Key,Value,time)values(@Key,@Value,@time)",
                   new SQLiteParameter("@Key", key),
                   new SQLiteParameter("@Value", value),
                   new SQLiteParameter("@time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            }
            return true;
        }
    }
}
