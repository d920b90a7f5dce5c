/*
 * Stores string settings by key in the LocalSetting_T table. A static SQLiteHelper built with no
 * path and no password serves every call until DatabaseSet replaces it with one that uses the
 * given password, so DatabaseSet must run before any access that needs the password. GetValue
 * reads one value, and both SetValue overloads update the key's row or insert one, stamping the
 * local time.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using Common.Properties;

namespace Common
{
    public class LocalSettingProvider
    {
        private static SQLiteHelper DbHelper = new SQLiteHelper(null, null);
        public static bool DatabaseSet(string dbPassword)
        {
            // The new helper opens its connection on first use; the method always returns true.
            DbHelper = new SQLiteHelper(null, dbPassword);
            return true;
        }
        public static string GetValue(string key)
        {
            try
            {
                // A missing key makes ExecuteScalar return null and ToString throw, and that
                // failure, like any other, becomes TipException 10010. A stored NULL Value comes
                // back as an empty string.
                return DbHelper.ExecuteScalar("Select Value from LocalSetting_T where key=@Key",
                                              new SQLiteParameter("@Key", key)).ToString();
            }
            catch
            {
                throw new TipException(10010);
            }
        }

        public static void SetValue(string key, string value)
        {
            // Selecting first keeps one row per key: an existing row is updated in place,
            // otherwise a row is inserted, with time written as yyyy-MM-dd HH:mm:ss in local time.
            DataTable ds = DbHelper.ExecuteDataTable("Select * from LocalSetting_T where key=@Key",
                new SQLiteParameter("@Key", key));
            if (ds != null && ds.Rows.Count > 0)
            {
                DbHelper.ExecuteNonQuery("Update LocalSetting_T set Value=@Value,time=@time where key=@Key",
                             new SQLiteParameter("@Value", value),
                             new SQLiteParameter("@Key", key),
                             new SQLiteParameter("@time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            }
            else
            {
                DbHelper.ExecuteNonQuery(
                    "insert into LocalSetting_T(Key,Value,time)values(@Key,@Value,@time)",
                    new SQLiteParameter("@Key", key),
                    new SQLiteParameter("@Value", value),
                    new SQLiteParameter("@time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            }
        }

        /// <summary>
        /// Works on the caller's connection and bypasses DbHelper, its lock and its timing. conn
        /// must already be open, because the adapter below opens and closes a closed connection by
        /// itself, and ExecuteNonQuery would then find it closed.
        /// </summary>
        internal static bool SetValue(SQLiteConnection conn, string key, string value)
        {
            var selectCmd = new SQLiteCommand("Select * from LocalSetting_T where key=@Key", conn);
            selectCmd.Parameters.Add(new SQLiteParameter("@Key", key));
            DataTable ds = new DataTable();
            new SQLiteDataAdapter(selectCmd).Fill(ds);
            SQLiteCommand cmd;
            if (ds != null && ds.Rows.Count > 0)
            {
                cmd = new SQLiteCommand("Update LocalSetting_T set Value=@Value,time=@time where key=@Key", conn);
            }
            else
            {
                cmd = new SQLiteCommand("insert into LocalSetting_T(Key,Value,time)values(@Key,@Value,@time)", conn);
            }
            // Both statements use all three parameter names, so one parameter set serves either;
            // the method returns true unless a call throws.
            cmd.Parameters.Add(new SQLiteParameter("@Key", key));
            cmd.Parameters.Add(new SQLiteParameter("@Value", value));
            cmd.Parameters.Add(new SQLiteParameter("@time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            cmd.ExecuteNonQuery();
            return true;
        }
    }
}
